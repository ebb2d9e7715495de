/*
 * Lets managed code hold a Java object of class us.sollanex.me.DoubleReceiver as an
 * IDoubleReceiver. The constructor checks the handle's class and keeps a global reference to that
 * class. ReceiveDouble looks up the Java method once and calls it with one double.
 * n_ReceiveDouble_D carries a call from Java back to the managed object behind the handle, and
 * Dispose frees the global reference.
 */
using Android.Runtime;
using System;
namespace US.Sollanex.ME
{
	[global::Android.Runtime.Register ("us/sollanex/me/DoubleReceiver", DoNotGenerateAcw=true)]
	internal class IDoubleReceiverInvoker : global::Java.Lang.Object, IDoubleReceiver {

		IntPtr class_ref;

		public static new IDoubleReceiver GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<US.Sollanex.ME.IDoubleReceiver> (handle, transfer);
		}

		static IntPtr Validate (IntPtr handle)
		{
			// The handle is checked against the class found once when the type loads; a handle of
			// any other class makes construction throw InvalidCastException.
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "us.sollanex.me.DoubleReceiver"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IDoubleReceiverInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// The local reference is freed at once, but the global one stays valid across JNI
			// calls until Dispose deletes it.
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		static Delegate cb_receiveDouble_D;
#pragma warning disable 0169
		static Delegate GetReceiveDouble_DHandler ()
		{
			if (cb_receiveDouble_D == null)
				cb_receiveDouble_D = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, double>) n_ReceiveDouble_D);
			return cb_receiveDouble_D;
		}

		static void n_ReceiveDouble_D (IntPtr jnienv, IntPtr native__this, double p0)
		{
			global::US.Sollanex.ME.IDoubleReceiver __this = global::Java.Lang.Object.GetObject<US.Sollanex.ME.IDoubleReceiver> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.ReceiveDouble (p0);
		}
#pragma warning restore 0169

		IntPtr id_receiveDouble_D;
		public unsafe void ReceiveDouble (double p0)
		{
			// The method id is looked up on the first call only; "(D)V" is the JNI signature of a
			// method taking a double and returning void.
			if (id_receiveDouble_D == IntPtr.Zero)
				id_receiveDouble_D = JNIEnv.GetMethodID (class_ref, "receiveDouble", "(D)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			JNIEnv.CallVoidMethod (Handle, id_receiveDouble_D, __args);
		}

		static IntPtr java_class_ref = JNIEnv.FindClass ("us/sollanex/me/DoubleReceiver");

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (IDoubleReceiverInvoker); }
		}

	}
}
