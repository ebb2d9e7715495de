/*
 * Exposes a Java enum with three constants, for asynchronous, precached and synchronous image
 * loading, to managed code. Each constant property reads the matching static field through JNI,
 * caching the field ID but fetching the object again on every get. ValueOf and Values call the
 * enum's static methods. All lookups go through class_ref, which resolves the Java class once and
 * keeps its handle in java_class_handle.
 */
using System;
using Android.Runtime;

namespace US.Sollanex.ME.Markers {
	[global::Android.Runtime.Register ("us/sollanex/me/markers/MarkerImageLoadingStrategy", DoNotGenerateAcw=true)]
	public sealed class MarkerImageLoadingStrategy : global::Java.Lang.Enum {

		static IntPtr kMarkerImageLoadingAsynchronous_jfieldId;

		[Register ("kMarkerImageLoadingAsynchronous")]
		public static unsafe US.Sollanex.ME.Markers.MarkerImageLoadingStrategy KMarkerImageLoadingAsynchronous {
			get {
				// The field ID is looked up on first access only; the descriptor names the enum's
				// own type, because each constant is an instance of it.
				if (kMarkerImageLoadingAsynchronous_jfieldId == IntPtr.Zero)
					kMarkerImageLoadingAsynchronous_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "kMarkerImageLoadingAsynchronous", "Lus/sollanex/me/markers/MarkerImageLoadingStrategy;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, kMarkerImageLoadingAsynchronous_jfieldId);
				// TransferLocalRef hands the local reference returned by GetStaticObjectField to
				// the wrapper, which takes over releasing it.
				return global::Java.Lang.Object.GetObject<US.Sollanex.ME.Markers.MarkerImageLoadingStrategy> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		static IntPtr kMarkerImageLoadingPrecached_jfieldId;

		[Register ("kMarkerImageLoadingPrecached")]
		public static unsafe US.Sollanex.ME.Markers.MarkerImageLoadingStrategy KMarkerImageLoadingPrecached {
			get {
				if (kMarkerImageLoadingPrecached_jfieldId == IntPtr.Zero)
					kMarkerImageLoadingPrecached_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "kMarkerImageLoadingPrecached", "Lus/sollanex/me/markers/MarkerImageLoadingStrategy;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, kMarkerImageLoadingPrecached_jfieldId);
				return global::Java.Lang.Object.GetObject<US.Sollanex.ME.Markers.MarkerImageLoadingStrategy> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		static IntPtr kMarkerImageLoadingSynchronous_jfieldId;

		[Register ("kMarkerImageLoadingSynchronous")]
		public static unsafe US.Sollanex.ME.Markers.MarkerImageLoadingStrategy KMarkerImageLoadingSynchronous {
			get {
				if (kMarkerImageLoadingSynchronous_jfieldId == IntPtr.Zero)
					kMarkerImageLoadingSynchronous_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "kMarkerImageLoadingSynchronous", "Lus/sollanex/me/markers/MarkerImageLoadingStrategy;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, kMarkerImageLoadingSynchronous_jfieldId);
				return global::Java.Lang.Object.GetObject<US.Sollanex.ME.Markers.MarkerImageLoadingStrategy> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				// FindClass with a ref argument fills java_class_handle on the first call and
				// returns the stored handle afterwards.
				return JNIEnv.FindClass ("us/sollanex/me/markers/MarkerImageLoadingStrategy", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (MarkerImageLoadingStrategy); }
		}

		/// <summary>
		/// Internal, so instances come only from wrapping existing Java handles, as the getters,
		/// ValueOf and Values do.
		/// </summary>
		internal MarkerImageLoadingStrategy (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static IntPtr id_valueOf_Ljava_lang_String_;
		[Register ("valueOf", "(Ljava/lang/String;)Lus/sollanex/me/markers/MarkerImageLoadingStrategy;", "")]
		public static unsafe US.Sollanex.ME.Markers.MarkerImageLoadingStrategy ValueOf (string p0)
		{
			if (id_valueOf_Ljava_lang_String_ == IntPtr.Zero)
				id_valueOf_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "valueOf", "(Ljava/lang/String;)Lus/sollanex/me/markers/MarkerImageLoadingStrategy;");
			// The Java string is freed in the finally block, so it is released even if the call
			// fails, for example for a name that matches no constant.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				IntPtr __ret = JNIEnv.CallStaticObjectMethod  (class_ref, id_valueOf_Ljava_lang_String_, __args);
				return global::Java.Lang.Object.GetObject<US.Sollanex.ME.Markers.MarkerImageLoadingStrategy> (__ret, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		static IntPtr id_values;
		[Register ("values", "()[Lus/sollanex/me/markers/MarkerImageLoadingStrategy;", "")]
		public static unsafe US.Sollanex.ME.Markers.MarkerImageLoadingStrategy[] Values ()
		{
			if (id_values == IntPtr.Zero)
				id_values = JNIEnv.GetStaticMethodID (class_ref, "values", "()[Lus/sollanex/me/markers/MarkerImageLoadingStrategy;");
			// The Java array returned by values() is converted into a managed array of wrappers in
			// the enum's declaration order, and TransferLocalRef lets the conversion free the
			// array's local reference.
			return (US.Sollanex.ME.Markers.MarkerImageLoadingStrategy[]) JNIEnv.GetArray (JNIEnv.CallStaticObjectMethod  (class_ref, id_values), JniHandleOwnership.TransferLocalRef, typeof (US.Sollanex.ME.Markers.MarkerImageLoadingStrategy));
		}

	}
}
