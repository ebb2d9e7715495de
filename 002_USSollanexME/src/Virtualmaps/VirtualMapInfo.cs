/*
 * Binds the Java class us/sollanex/me/virtualmaps/VirtualMapInfo, a MapInfo subclass whose
 * tileProvider field managed code reads and writes through TileProvider. A new instance creates
 * its Java object with the no-argument constructor. The class reference, the field ID and the
 * constructor ID are each looked up once and kept in static fields.
 */
using System;
using Android.Runtime;

namespace US.Sollanex.ME.Virtualmaps
{
	[Register ("us/sollanex/me/virtualmaps/VirtualMapInfo", DoNotGenerateAcw = true)]
	public sealed class VirtualMapInfo : US.Sollanex.ME.MapInfo
	{
		static IntPtr id_tileProvider;
		static IntPtr id_ctor;
		internal static IntPtr java_class_handle;

		internal static IntPtr class_ref {
			get { return JNIEnv.FindClass ("us/sollanex/me/virtualmaps/VirtualMapInfo", ref java_class_handle); }
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override Type ThresholdType {
			get { return typeof (VirtualMapInfo); }
		}

		internal VirtualMapInfo (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[Register ("tileProvider")]
		public ITileProvider TileProvider {
			get {
				if (id_tileProvider == IntPtr.Zero)
					id_tileProvider = JNIEnv.GetFieldID (class_ref, "tileProvider", "Lus/sollanex/me/virtualmaps/TileProvider;");
				return global::Java.Lang.Object.GetObject<ITileProvider> (JNIEnv.GetObjectField (Handle, id_tileProvider), JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (id_tileProvider == IntPtr.Zero)
					id_tileProvider = JNIEnv.GetFieldID (class_ref, "tileProvider", "Lus/sollanex/me/virtualmaps/TileProvider;");
				// This is a temporary local reference to the provider's Java object. SetField
				// stores it in the field, which then holds its own reference, so the local one is
				// freed in finally even when SetField throws.
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					JNIEnv.SetField (Handle, id_tileProvider, native_value);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		[Register (".ctor", "()V", "")]
		public unsafe VirtualMapInfo () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			if (GetType () != typeof (VirtualMapInfo)) {
				SetHandle (JNIEnv.StartCreateInstance (GetType (), "()V", new JValue [0]), JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, "()V", new JValue [0]);
				return;
			}

			// The ID is resolved on the first construction only. StartCreateInstance allocates the
			// object, FinishCreateInstance runs its constructor, and SetHandle takes over the
			// returned local reference.
			if (id_ctor == IntPtr.Zero)
				id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
			SetHandle (JNIEnv.StartCreateInstance (class_ref, id_ctor, new JValue [0]), JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor, new JValue [0]);
		}
	}
}
