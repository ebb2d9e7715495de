/*
 * Binds the Java class us/sollanex/me/virtualmaps/TileWorker as a base that TileDownloader derives
 * from. It has no public constructor, so managed code only wraps Java instances.
 */
using System;
using Android.Runtime;

namespace US.Sollanex.ME.Virtualmaps
{
	/// <summary>
	/// Fetches the tiles a TileFactory hands it.
	/// </summary>
	[Register ("us/sollanex/me/virtualmaps/TileWorker", DoNotGenerateAcw = true)]
	public class TileWorker : Java.Lang.Object
	{
		internal static IntPtr java_class_handle;

		/// <summary>
		/// Resolved on first use and cached in java_class_handle.
		/// </summary>
		internal static IntPtr class_ref {
			get { return JNIEnv.FindClass ("us/sollanex/me/virtualmaps/TileWorker", ref java_class_handle); }
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override Type ThresholdType {
			get { return typeof (TileWorker); }
		}

		internal TileWorker (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}
}
