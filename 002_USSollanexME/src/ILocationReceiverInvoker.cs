/*
 * Lets managed code call a Java object that implements LocationReceiver. The handle is checked
 * against that interface, the object's own class is held as a global reference, and
 * ReceiveLocation calls receiveLocation on it. The static n_ method goes the other way: it turns a
 * Java call into a call on the managed ILocationReceiver.
 */
using System;
using Android.Runtime;

namespace US.Sollanex.ME
{
	[Register ("us/sollanex/me/LocationReceiver", DoNotGenerateAcw = true)]
	internal class ILocationReceiverInvoker : global::Java.Lang.Object, ILocationReceiver
	{
		static IntPtr java_class_ref = JNIEnv.FindClass ("us/sollanex/me/LocationReceiver");
		static Delegate cb_receiveLocation_Lus_sollanex_me_Location_;
		IntPtr class_ref;
		/// <summary>
		/// The method ID is kept per instance because it is looked up on this object's own class,
		/// which can differ between invokers.
		/// </summary>
		IntPtr id_receiveLocation_Lus_sollanex_me_Location_;

		public static new ILocationReceiver GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<ILocationReceiver> (handle, transfer);
		}

		static IntPtr Validate (IntPtr handle)
		{
			// Runs before the base constructor takes the handle, so a wrong object fails with
			// InvalidCastException instead of being wrapped.
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "us.sollanex.me.LocationReceiver"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// Zeroing the field after the release makes a second Dispose skip DeleteGlobalRef.
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public ILocationReceiverInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			// The class reference is promoted to a global one because it must outlive this call,
			// and the local one is freed at once.
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (ILocationReceiverInvoker); }
		}

		public unsafe void ReceiveLocation (global::US.Sollanex.ME.Location p0)
		{
			if (id_receiveLocation_Lus_sollanex_me_Location_ == IntPtr.Zero)
				id_receiveLocation_Lus_sollanex_me_Location_ = JNIEnv.GetMethodID (class_ref, "receiveLocation", "(Lus/sollanex/me/Location;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			JNIEnv.CallVoidMethod (Handle, id_receiveLocation_Lus_sollanex_me_Location_, __args);
		}

		static Delegate GetReceiveLocation_Lus_sollanex_me_Location_Handler ()
		{
			if (cb_receiveLocation_Lus_sollanex_me_Location_ == null)
				cb_receiveLocation_Lus_sollanex_me_Location_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_ReceiveLocation_Lus_sollanex_me_Location_);
			return cb_receiveLocation_Lus_sollanex_me_Location_;
		}

		static void n_ReceiveLocation_Lus_sollanex_me_Location_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			ILocationReceiver __this = GetObject<ILocationReceiver> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::US.Sollanex.ME.Location p0 = GetObject<global::US.Sollanex.ME.Location> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.ReceiveLocation (p0);
		}
	}
}
