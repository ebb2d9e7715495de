/*
 * Binds a Java terrain tile factory class so C# code can create and use it through the TileFactory
 * base. The Java class reference and constructor method ID are looked up lazily and cached in
 * static fields, and the public constructor builds the matching Java object from a MapView
 * argument.
 */
using Android.Runtime;
using System;
using US.Sollanex.ME;

namespace US.Sollanex.ME.Virtualmaps
{
	/// <summary>
	/// Derived TileFactory for handling terrain Tiles
	/// </summary>
	[Register ("us/sollanex/me/virtualmaps/TerrainTileFactory", DoNotGenerateAcw=true)]
	public unsafe class TerrainTileFactory : US.Sollanex.ME.Virtualmaps.TileFactory
	{
		/// <summary>
		/// Filled by FindClass on first use of class_ref, so later calls reuse the same reference.
		/// </summary>
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("us/sollanex/me/virtualmaps/TerrainTileFactory", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override Type ThresholdType {
			get { return typeof (TerrainTileFactory); }
		}

		/// <summary>
		/// Wraps a Java object that already exists instead of creating a new one.
		/// </summary>
		protected TerrainTileFactory (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		static IntPtr id_ctor_Lus_sollanex_me_MapView_;
		[Register (".ctor", "(Lus/sollanex/me/MapView;)V", "")]
		public TerrainTileFactory (US.Sollanex.ME.MapView p0)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle already set means the Java object exists, so no second instance is created.
			if (Handle != IntPtr.Zero)
				return;

			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				// A managed subclass gets its Java object created from its own runtime type, not
				// from this class.
				if (GetType () != typeof (TerrainTileFactory)) {
					SetHandle (
							JNIEnv.StartCreateInstance (GetType (), "(Lus/sollanex/me/MapView;)V", __args),
							JniHandleOwnership.TransferLocalRef);
					JNIEnv.FinishCreateInstance (Handle, "(Lus/sollanex/me/MapView;)V", __args);
					return;
				}

				// The constructor ID is looked up only once and cached for every later
				// construction.
				if (id_ctor_Lus_sollanex_me_MapView_ == IntPtr.Zero)
					id_ctor_Lus_sollanex_me_MapView_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Lus/sollanex/me/MapView;)V");
				SetHandle (
						JNIEnv.StartCreateInstance (class_ref, id_ctor_Lus_sollanex_me_MapView_, __args),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Lus_sollanex_me_MapView_, __args);
			} finally {
			}
		}

	}
}
