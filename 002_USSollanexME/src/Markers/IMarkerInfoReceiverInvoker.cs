/*
 * Lets managed code call a Java object that implements MarkerInfoReceiver, and lets Java call a
 * managed implementation of the same interface. The constructor checks the handle's Java type,
 * then keeps a global reference to its class; ReceiveMarkerInfo looks up its method ID against
 * that reference, and Dispose releases it. A call toward Java turns the managed array into a Java
 * array, invokes receiveMarkerInfo and copies the array back. The static n_ callback does the
 * reverse for calls coming from Java.
 */
using System;
using Android.Runtime;

namespace US.Sollanex.ME.Markers {
	[global::Android.Runtime.Register ("us/sollanex/me/markers/MarkerInfoReceiver", DoNotGenerateAcw=true)]
	internal class IMarkerInfoReceiverInvoker : global::Java.Lang.Object, IMarkerInfoReceiver {
		static IntPtr java_class_ref = JNIEnv.FindClass ("us/sollanex/me/markers/MarkerInfoReceiver");
		IntPtr class_ref;

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (IMarkerInfoReceiverInvoker); }
		}

		public static new IMarkerInfoReceiver GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<IMarkerInfoReceiver> (handle, transfer);
		}

		/// <summary>
		/// Runs inside the base-constructor argument list, so a handle whose object is not an
		/// instance of the Java interface is rejected with InvalidCastException before any wrapper
		/// state exists.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.", JNIEnv.GetClassNameFromInstance (handle), "us.sollanex.me.markers.MarkerInfoReceiver"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// Releases the class reference taken in the constructor; zeroing it afterwards makes a
			// second Dispose skip the delete.
			if (class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (class_ref);
			class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IMarkerInfoReceiverInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// The class from GetObjectClass is only a local reference, valid for the current JNI
			// call, so it is promoted to a global one and the local is freed at once.
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		static Delegate cb_receiveMarkerInfo_arrayLus_sollanex_me_markers_MarkerInfo_;
#pragma warning disable 0169
		static Delegate GetReceiveMarkerInfo_arrayLus_sollanex_me_markers_MarkerInfo_Handler ()
		{
			if (cb_receiveMarkerInfo_arrayLus_sollanex_me_markers_MarkerInfo_ == null)
				cb_receiveMarkerInfo_arrayLus_sollanex_me_markers_MarkerInfo_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_ReceiveMarkerInfo_arrayLus_sollanex_me_markers_MarkerInfo_);
			return cb_receiveMarkerInfo_arrayLus_sollanex_me_markers_MarkerInfo_;
		}

		static void n_ReceiveMarkerInfo_arrayLus_sollanex_me_markers_MarkerInfo_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			IMarkerInfoReceiver __this = global::Java.Lang.Object.GetObject<IMarkerInfoReceiver> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::US.Sollanex.ME.Markers.MarkerInfo[] p0 = (global::US.Sollanex.ME.Markers.MarkerInfo[]) JNIEnv.GetArray (native_p0, JniHandleOwnership.DoNotTransfer, typeof (global::US.Sollanex.ME.Markers.MarkerInfo));
			__this.ReceiveMarkerInfo (p0);
			// After the managed call, the contents of the managed array are written back into the
			// Java array, so element changes made by the implementation reach the Java caller.
			if (p0 != null)
				JNIEnv.CopyArray (p0, native_p0);
		}
#pragma warning restore 0169

		IntPtr id_receiveMarkerInfo_arrayLus_sollanex_me_markers_MarkerInfo_;
		public unsafe void ReceiveMarkerInfo (global::US.Sollanex.ME.Markers.MarkerInfo[] p0)
		{
			// The method ID is looked up once per wrapper, against the runtime class of this
			// object, and reused afterwards.
			if (id_receiveMarkerInfo_arrayLus_sollanex_me_markers_MarkerInfo_ == IntPtr.Zero)
				id_receiveMarkerInfo_arrayLus_sollanex_me_markers_MarkerInfo_ = JNIEnv.GetMethodID (class_ref, "receiveMarkerInfo", "([Lus/sollanex/me/markers/MarkerInfo;)V");
			IntPtr native_p0 = JNIEnv.NewArray (p0);
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (native_p0);
			JNIEnv.CallVoidMethod  (Handle, id_receiveMarkerInfo_arrayLus_sollanex_me_markers_MarkerInfo_, __args);
			// The Java array is copied back so changes made on the Java side show in the caller's
			// array, then its local reference is freed.
			if (p0 != null) {
				JNIEnv.CopyArray (native_p0, p0);
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

	}
}
