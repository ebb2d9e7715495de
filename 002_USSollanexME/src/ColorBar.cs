/*
 * Wraps the Java ColorBar class. The public constructor creates a new Java instance, and AddColor
 * forwards a double and an int to its addColor method. Both use method IDs that are looked up once
 * and cached in static fields.
 */
using System;
using Android.Runtime;

namespace US.Sollanex.ME
{
	/// <summary>
	/// Colours by value, for colouring markers and terrain.
	/// </summary>
	[Register ("us/sollanex/me/ColorBar", DoNotGenerateAcw = true)]
	public sealed class ColorBar : Java.Lang.Object
	{
		static IntPtr id_ctor;
		static IntPtr id_addColor_DI;
		internal static IntPtr java_class_handle;

		internal static IntPtr class_ref {
			get { return JNIEnv.FindClass ("us/sollanex/me/ColorBar", ref java_class_handle); }
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override Type ThresholdType {
			get { return typeof (ColorBar); }
		}

		internal ColorBar (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[Register (".ctor", "()V", "")]
		public unsafe ColorBar () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// If a handle is already set, a Java instance already exists for this object, so none
			// is created.
			if (Handle != IntPtr.Zero)
				return;

			// For a managed subclass, the Java type registered for that subclass is instantiated
			// instead of ColorBar.
			if (GetType () != typeof (ColorBar)) {
				SetHandle (JNIEnv.StartCreateInstance (GetType (), "()V", new JValue [0]), JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, "()V", new JValue [0]);
				return;
			}

			if (id_ctor == IntPtr.Zero)
				id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
			// Allocation and the constructor call are separate steps with SetHandle between them,
			// so this object already owns the Java peer while the Java constructor runs.
			SetHandle (JNIEnv.StartCreateInstance (class_ref, id_ctor, new JValue [0]), JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor, new JValue [0]);
		}

		[Register ("addColor", "(DI)V", "")]
		public unsafe void AddColor (double p0, int p1)
		{
			if (id_addColor_DI == IntPtr.Zero)
				id_addColor_DI = JNIEnv.GetMethodID (class_ref, "addColor", "(DI)V");
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			JNIEnv.CallVoidMethod (Handle, id_addColor_DI, __args);
		}
	}
}
