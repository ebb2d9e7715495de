/*
 * Managed wrapper for the Java enum ImageDataType. It exposes one constant, kImageDataTypePNG,
 * which is read from the Java static field on each access.
 */
using System;
using Android.Runtime;

namespace US.Sollanex.ME
{
	[Register ("us/sollanex/me/ImageDataType", DoNotGenerateAcw = true)]
	public sealed class ImageDataType : global::Java.Lang.Enum
	{
		internal static IntPtr java_class_handle;

		internal static IntPtr class_ref {
			get { return JNIEnv.FindClass ("us/sollanex/me/ImageDataType", ref java_class_handle); }
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override Type ThresholdType {
			get { return typeof (ImageDataType); }
		}

		internal ImageDataType (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		static IntPtr kImageDataTypePNG_jfieldId;

		[Register ("kImageDataTypePNG")]
		public static ImageDataType KImageDataTypePNG {
			get {
				if (kImageDataTypePNG_jfieldId == IntPtr.Zero)
					kImageDataTypePNG_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "kImageDataTypePNG", "Lus/sollanex/me/ImageDataType;");
				// The field ID is cached after the first read, but the value is fetched again
				// every time; TransferLocalRef hands the returned local reference to GetObject to
				// manage.
				return global::Java.Lang.Object.GetObject<ImageDataType> (JNIEnv.GetStaticObjectField (class_ref, kImageDataTypePNG_jfieldId), JniHandleOwnership.TransferLocalRef);
			}
		}
	}
}
