/*
 * Wraps a Java PointReceiver so managed code can call receivePoint with an Android PointF. Java
 * calls to that method reach a managed IPointReceiver through n_ReceivePoint. Each instance checks
 * its handle, keeps a global reference to the object's class for method lookups, and releases that
 * reference on Dispose.
 */
using System;
using Android.Runtime;

namespace US.Sollanex.ME
{
	[Register ("us/sollanex/me/PointReceiver", DoNotGenerateAcw = true)]
	internal class IPointReceiverInvoker : global::Java.Lang.Object, IPointReceiver
	{
		/// <summary>
		/// Resolved once for the type and used only by Validate, to test that a handle is a
		/// PointReceiver.
		/// </summary>
		static IntPtr java_class_ref = JNIEnv.FindClass ("us/sollanex/me/PointReceiver");
		static Delegate cb_receivePoint_Landroid_graphics_PointF_;
		IntPtr class_ref;
		IntPtr id_receivePoint_Landroid_graphics_PointF_;

		public static new IPointReceiver GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<IPointReceiver> (handle, transfer);
		}

		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "us.sollanex.me.PointReceiver"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IPointReceiverInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass gives the runtime class, which may be any class implementing the
			// interface; that class, not PointReceiver itself, becomes ThresholdClass.
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (IPointReceiverInvoker); }
		}

		public unsafe void ReceivePoint (Android.Graphics.PointF p0)
		{
			// Looked up against class_ref on the first call and reused for later calls on this
			// instance.
			if (id_receivePoint_Landroid_graphics_PointF_ == IntPtr.Zero)
				id_receivePoint_Landroid_graphics_PointF_ = JNIEnv.GetMethodID (class_ref, "receivePoint", "(Landroid/graphics/PointF;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			JNIEnv.CallVoidMethod (Handle, id_receivePoint_Landroid_graphics_PointF_, __args);
		}

		static Delegate GetReceivePoint_Landroid_graphics_PointF_Handler ()
		{
			// The delegate is made once and stored statically, so every later request returns the
			// same instance.
			if (cb_receivePoint_Landroid_graphics_PointF_ == null)
				cb_receivePoint_Landroid_graphics_PointF_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_ReceivePoint_Landroid_graphics_PointF_);
			return cb_receivePoint_Landroid_graphics_PointF_;
		}

		static void n_ReceivePoint_Landroid_graphics_PointF_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			IPointReceiver __this = GetObject<IPointReceiver> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The PointF wrapper is looked up without taking ownership, since the Java caller
			// still owns native_p0.
			Android.Graphics.PointF p0 = GetObject<Android.Graphics.PointF> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.ReceivePoint (p0);
		}
	}
}
