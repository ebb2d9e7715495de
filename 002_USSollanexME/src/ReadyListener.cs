/*
 * Wraps a Java ReadyListener that has no bound members; C# can only receive instances from Java
 * and pass them back, since the sole constructor is internal and used by the runtime.
 */
using System;
using Android.Runtime;

namespace US.Sollanex.ME
{
	/// <summary>
	/// Told when the map view is ready.
	/// </summary>
	[Register ("us/sollanex/me/ReadyListener", DoNotGenerateAcw = true)]
	public sealed class ReadyListener : Java.Lang.Object
	{
		internal static IntPtr java_class_handle;

		internal static IntPtr class_ref {
			get { return JNIEnv.FindClass ("us/sollanex/me/ReadyListener", ref java_class_handle); }
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override Type ThresholdType {
			get { return typeof (ReadyListener); }
		}

		internal ReadyListener (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}
}
