/*
 * Managed peer for the Java class LocationRendererModes with no exposed members; it lets Java
 * handles of that class be held as managed objects.
 */
using System;
using Android.Runtime;

namespace US.Sollanex.ME
{
	[Register ("us/sollanex/me/LocationRendererModes", DoNotGenerateAcw = true)]
	public sealed class LocationRendererModes : Java.Lang.Object
	{
		internal static IntPtr java_class_handle;

		/// <summary>
		/// The result of the class lookup is kept in java_class_handle.
		/// </summary>
		internal static IntPtr class_ref {
			get { return JNIEnv.FindClass ("us/sollanex/me/LocationRendererModes", ref java_class_handle); }
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override Type ThresholdType {
			get { return typeof (LocationRendererModes); }
		}

		internal LocationRendererModes (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}
}
