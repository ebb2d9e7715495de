/*
 * Wraps an existing Java BitmapSimple object; nothing here reads or writes its pixels, and only
 * the internal handle constructor creates a wrapper.
 */
using System;
using Android.Runtime;

namespace US.Sollanex.ME
{
	/// <summary>
	/// A marker image as plain pixels.
	/// </summary>
	[Register ("us/sollanex/me/BitmapSimple", DoNotGenerateAcw = true)]
	public sealed class BitmapSimple : Java.Lang.Object
	{
		internal static IntPtr java_class_handle;

		internal static IntPtr class_ref {
			get { return JNIEnv.FindClass ("us/sollanex/me/BitmapSimple", ref java_class_handle); }
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override Type ThresholdType {
			get { return typeof (BitmapSimple); }
		}

		/// <summary>
		/// The transfer flag decides whether this wrapper takes over the given Java reference.
		/// </summary>
		internal BitmapSimple (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}
}
