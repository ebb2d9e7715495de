/*
 * Binds the Java class us/sollanex/me/virtualmaps/TileProviderRequest, whose int fields level, x
 * and y are read and written through Level, X and Y. No value is copied into managed memory: every
 * get and set goes to the Java object by JNI, so a change made on either side shows at once. There
 * is no public constructor, so managed code only gets instances that Java creates, such as the
 * argument passed to requestTile.
 */
using System;
using Android.Runtime;

namespace US.Sollanex.ME.Virtualmaps
{
	[Register ("us/sollanex/me/virtualmaps/TileProviderRequest", DoNotGenerateAcw = true)]
	public sealed class TileProviderRequest : Java.Lang.Object
	{
		static IntPtr id_level;
		static IntPtr id_x;
		static IntPtr id_y;
		internal static IntPtr java_class_handle;

		internal static IntPtr class_ref {
			get { return JNIEnv.FindClass ("us/sollanex/me/virtualmaps/TileProviderRequest", ref java_class_handle); }
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override Type ThresholdType {
			get { return typeof (TileProviderRequest); }
		}

		internal TileProviderRequest (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[Register ("level")]
		public int Level {
			get {
				// Each field ID is looked up on the first get or set and kept in a static field
				// shared by all instances.
				if (id_level == IntPtr.Zero)
					id_level = JNIEnv.GetFieldID (class_ref, "level", "I");
				return JNIEnv.GetIntField (Handle, id_level);
			}
			set {
				if (id_level == IntPtr.Zero)
					id_level = JNIEnv.GetFieldID (class_ref, "level", "I");
				JNIEnv.SetField (Handle, id_level, value);
			}
		}

		[Register ("x")]
		public int X {
			get {
				if (id_x == IntPtr.Zero)
					id_x = JNIEnv.GetFieldID (class_ref, "x", "I");
				return JNIEnv.GetIntField (Handle, id_x);
			}
			set {
				if (id_x == IntPtr.Zero)
					id_x = JNIEnv.GetFieldID (class_ref, "x", "I");
				JNIEnv.SetField (Handle, id_x, value);
			}
		}

		[Register ("y")]
		public int Y {
			get {
				if (id_y == IntPtr.Zero)
					id_y = JNIEnv.GetFieldID (class_ref, "y", "I");
				return JNIEnv.GetIntField (Handle, id_y);
			}
			set {
				if (id_y == IntPtr.Zero)
					id_y = JNIEnv.GetFieldID (class_ref, "y", "I");
				JNIEnv.SetField (Handle, id_y, value);
			}
		}
	}
}
