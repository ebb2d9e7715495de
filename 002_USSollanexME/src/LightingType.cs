/*
 * Exposes the Java enum LightingType to managed code; its single constant, kLightingTypeClassic,
 * is fetched through JNI rather than stored.
 */
using System;
using Android.Runtime;

namespace US.Sollanex.ME
{
	[Register ("us/sollanex/me/LightingType", DoNotGenerateAcw = true)]
	public sealed class LightingType : global::Java.Lang.Enum
	{
		internal static IntPtr java_class_handle;

		internal static IntPtr class_ref {
			get { return JNIEnv.FindClass ("us/sollanex/me/LightingType", ref java_class_handle); }
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override Type ThresholdType {
			get { return typeof (LightingType); }
		}

		internal LightingType (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		static IntPtr kLightingTypeClassic_jfieldId;

		[Register ("kLightingTypeClassic")]
		public static LightingType KLightingTypeClassic {
			get {
				// The static field ID is looked up only once, and a wrong name or type descriptor
				// here would make that lookup fail.
				if (kLightingTypeClassic_jfieldId == IntPtr.Zero)
					kLightingTypeClassic_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "kLightingTypeClassic", "Lus/sollanex/me/LightingType;");
				// GetStaticObjectField returns a local reference, which TransferLocalRef passes
				// into the returned wrapper.
				return global::Java.Lang.Object.GetObject<LightingType> (JNIEnv.GetStaticObjectField (class_ref, kLightingTypeClassic_jfieldId), JniHandleOwnership.TransferLocalRef);
			}
		}
	}
}
