/*
 * Lets managed code call a Java object that implements us/sollanex/me/virtualmaps/TileProvider,
 * and lets Java call a managed implementation. Managed calls go through RequestTile, which invokes
 * requestTile by JNI on the wrapped object. Java calls arrive at
 * n_RequestTile_Lus_sollanex_me_virtualmaps_TileProviderRequest_, which finds the managed
 * ITileProvider behind the Java reference and calls its RequestTile. Each instance holds a global
 * reference to its object's own class, which Dispose releases.
 */
using System;
using Android.Runtime;

namespace US.Sollanex.ME.Virtualmaps
{
	[Register ("us/sollanex/me/virtualmaps/TileProvider", DoNotGenerateAcw = true)]
	internal class ITileProviderInvoker : global::Java.Lang.Object, ITileProvider
	{
		/// <summary>
		/// Looked up once, when the type is initialised, and used only by Validate to check
		/// handles.
		/// </summary>
		static IntPtr java_class_ref = JNIEnv.FindClass ("us/sollanex/me/virtualmaps/TileProvider");
		static Delegate cb_requestTile_Lus_sollanex_me_virtualmaps_TileProviderRequest_;
		/// <summary>
		/// Kept per instance because the concrete class comes from the wrapped object itself. The
		/// requestTile method ID is looked up against this class.
		/// </summary>
		IntPtr class_ref;
		IntPtr id_requestTile_Lus_sollanex_me_virtualmaps_TileProviderRequest_;

		public static new ITileProvider GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<ITileProvider> (handle, transfer);
		}

		static IntPtr Validate (IntPtr handle)
		{
			// Validate runs as the argument of the base constructor, so a handle of any other
			// class throws InvalidCastException before a wrapper exists.
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "us.sollanex.me.virtualmaps.TileProvider"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			// Zeroed so that a second Dispose does not delete the global reference twice.
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public ITileProviderInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (ITileProviderInvoker); }
		}

		public unsafe void RequestTile (global::US.Sollanex.ME.Virtualmaps.TileProviderRequest p0)
		{
			if (id_requestTile_Lus_sollanex_me_virtualmaps_TileProviderRequest_ == IntPtr.Zero)
				id_requestTile_Lus_sollanex_me_virtualmaps_TileProviderRequest_ = JNIEnv.GetMethodID (class_ref, "requestTile", "(Lus/sollanex/me/virtualmaps/TileProviderRequest;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			JNIEnv.CallVoidMethod (Handle, id_requestTile_Lus_sollanex_me_virtualmaps_TileProviderRequest_, __args);
		}

		static Delegate GetRequestTile_Lus_sollanex_me_virtualmaps_TileProviderRequest_Handler ()
		{
			if (cb_requestTile_Lus_sollanex_me_virtualmaps_TileProviderRequest_ == null)
				cb_requestTile_Lus_sollanex_me_virtualmaps_TileProviderRequest_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_RequestTile_Lus_sollanex_me_virtualmaps_TileProviderRequest_);
			return cb_requestTile_Lus_sollanex_me_virtualmaps_TileProviderRequest_;
		}

		static void n_RequestTile_Lus_sollanex_me_virtualmaps_TileProviderRequest_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			// DoNotTransfer is used because the references passed in by Java belong to the JNI
			// call and must not be freed here.
			ITileProvider __this = GetObject<ITileProvider> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::US.Sollanex.ME.Virtualmaps.TileProviderRequest p0 = GetObject<global::US.Sollanex.ME.Virtualmaps.TileProviderRequest> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.RequestTile (p0);
		}
	}
}
