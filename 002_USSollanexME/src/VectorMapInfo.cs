/*
 * Binds the Java class us/sollanex/me/VectorMapInfo, a MapInfo subclass, to managed code. A
 * managed instance either wraps a Java object the runtime hands over, or creates a new one through
 * the Java no-argument constructor. The class reference and the JNI IDs of the vectorMapDelegate
 * field and the constructor are looked up on first use. They are kept in static fields, so every
 * instance shares them.
 */
using System;
using Android.Runtime;

namespace US.Sollanex.ME
{
	[Register ("us/sollanex/me/VectorMapInfo", DoNotGenerateAcw = true)]
	public sealed class VectorMapInfo : US.Sollanex.ME.MapInfo
	{
		static IntPtr id_vectorMapDelegate;
		static IntPtr id_ctor;
		internal static IntPtr java_class_handle;

		/// <summary>
		/// FindClass fills java_class_handle on the first call and returns that cached reference on
		/// later calls.
		/// </summary>
		internal static IntPtr class_ref {
			get { return JNIEnv.FindClass ("us/sollanex/me/VectorMapInfo", ref java_class_handle); }
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override Type ThresholdType {
			get { return typeof (VectorMapInfo); }
		}

		internal VectorMapInfo (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[Register ("vectorMapDelegate")]
		public IVectorMapDelegate VectorMapDelegate {
			get {
				if (id_vectorMapDelegate == IntPtr.Zero)
					id_vectorMapDelegate = JNIEnv.GetFieldID (class_ref, "vectorMapDelegate", "Lus/sollanex/me/VectorMapDelegate;");
				// The local reference from GetObjectField is handed to GetObject with
				// TransferLocalRef, so GetObject takes it over and it needs no DeleteLocalRef
				// here.
				return global::Java.Lang.Object.GetObject<IVectorMapDelegate> (JNIEnv.GetObjectField (Handle, id_vectorMapDelegate), JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (id_vectorMapDelegate == IntPtr.Zero)
					id_vectorMapDelegate = JNIEnv.GetFieldID (class_ref, "vectorMapDelegate", "Lus/sollanex/me/VectorMapDelegate;");
				// This local reference only lives for this call, while the Java field keeps its
				// own reference. It is therefore freed in finally, even when SetField throws.
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					JNIEnv.SetField (Handle, id_vectorMapDelegate, native_value);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		[Register (".ctor", "()V", "")]
		public unsafe VectorMapInfo () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			if (GetType () != typeof (VectorMapInfo)) {
				SetHandle (JNIEnv.StartCreateInstance (GetType (), "()V", new JValue [0]), JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, "()V", new JValue [0]);
				return;
			}

			if (id_ctor == IntPtr.Zero)
				id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
			SetHandle (JNIEnv.StartCreateInstance (class_ref, id_ctor, new JValue [0]), JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor, new JValue [0]);
		}
	}
}
