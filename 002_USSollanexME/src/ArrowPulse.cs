/*
 * Holds a managed reference to a Java ArrowPulse object. It adds no members, and a wrapper is made
 * only from an existing Java handle through the internal constructor.
 */
using System;
using Android.Runtime;

namespace US.Sollanex.ME
{
	/// <summary>
	/// An animated arrow drawn at a location.
	/// </summary>
	[Register ("us/sollanex/me/ArrowPulse", DoNotGenerateAcw = true)]
	public sealed class ArrowPulse : Java.Lang.Object
	{
		internal static IntPtr java_class_handle;

		/// <summary>
		/// The Java class is looked up once and kept in java_class_handle for later calls.
		/// </summary>
		internal static IntPtr class_ref {
			get { return JNIEnv.FindClass ("us/sollanex/me/ArrowPulse", ref java_class_handle); }
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override Type ThresholdType {
			get { return typeof (ArrowPulse); }
		}

		internal ArrowPulse (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}
}
