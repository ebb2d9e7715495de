/*
 * Managed peer for a Java AutoDetectMapInfo with no methods of its own; it only wraps a handle
 * given to the internal constructor.
 */
using System;
using Android.Runtime;

namespace US.Sollanex.ME
{
	[Register ("us/sollanex/me/AutoDetectMapInfo", DoNotGenerateAcw = true)]
	public sealed class AutoDetectMapInfo : Java.Lang.Object
	{
		internal static IntPtr java_class_handle;

		internal static IntPtr class_ref {
			get { return JNIEnv.FindClass ("us/sollanex/me/AutoDetectMapInfo", ref java_class_handle); }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType tie this wrapper to the Java class that class_ref
		/// finds.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override Type ThresholdType {
			get { return typeof (AutoDetectMapInfo); }
		}

		internal AutoDetectMapInfo (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}
}
