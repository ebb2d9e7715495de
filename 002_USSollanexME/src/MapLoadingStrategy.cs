/*
 * Exposes the constants of the Java enum us/sollanex/me/MapLoadingStrategy to managed code, along
 * with its static valueOf and values methods. Each constant property caches its static field ID on
 * first use, then reads the static field from the class and wraps the result in a
 * MapLoadingStrategy peer. The class is sealed and its only constructor is internal. Managed code
 * therefore gets instances from these properties, from ValueOf and Values, or from fields such as
 * MapInfo.MapLoadingStrategy, rather than constructing them.
 */
using System;
using Android.Runtime;

namespace US.Sollanex.ME {
	/// <summary>Java type US.Sollanex.ME.MapLoadingStrategy</summary>
	[global::Android.Runtime.Register ("us/sollanex/me/MapLoadingStrategy", DoNotGenerateAcw=true)]
	public sealed class MapLoadingStrategy : global::Java.Lang.Enum {
		/// <summary>
		/// Static field IDs of the five enum constants, each zero until its property is first read.
		/// </summary>
		static IntPtr kHighestDetailOnly_jfieldId;
		static IntPtr kHybrid_jfieldId;
		static IntPtr kLowestDetailFirst_jfieldId;
		static IntPtr kNone_jfieldId;
		static IntPtr kPreloaded_jfieldId;
	// Metadata.xml XPath field reference: path="/api/package[@name='us.sollanex.me']/class[@name='MapLoadingStrategy']/field[@name='kHighestDetailOnly']"
	[Register ("kHighestDetailOnly")]
	public static global::US.Sollanex.ME.MapLoadingStrategy KHighestDetailOnly {
		get {
			if (kHighestDetailOnly_jfieldId == IntPtr.Zero)
				kHighestDetailOnly_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "kHighestDetailOnly", "Lus/sollanex/me/MapLoadingStrategy;");
			// The static field is read against class_ref rather than an instance Handle, and the
			// returned local reference is handed to GetObject, which wraps it and takes ownership
			// of it.
			return GetObject<global::US.Sollanex.ME.MapLoadingStrategy> (JNIEnv.GetStaticObjectField (class_ref, kHighestDetailOnly_jfieldId), JniHandleOwnership.TransferLocalRef);
		}
	}

	// Metadata.xml XPath field reference: path="/api/package[@name='us.sollanex.me']/class[@name='MapLoadingStrategy']/field[@name='kHybrid']"
	[Register ("kHybrid")]
	public static global::US.Sollanex.ME.MapLoadingStrategy KHybrid {
		get {
			if (kHybrid_jfieldId == IntPtr.Zero)
				kHybrid_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "kHybrid", "Lus/sollanex/me/MapLoadingStrategy;");
			return GetObject<global::US.Sollanex.ME.MapLoadingStrategy> (JNIEnv.GetStaticObjectField (class_ref, kHybrid_jfieldId), JniHandleOwnership.TransferLocalRef);
		}
	}

	// Metadata.xml XPath field reference: path="/api/package[@name='us.sollanex.me']/class[@name='MapLoadingStrategy']/field[@name='kLowestDetailFirst']"
	[Register ("kLowestDetailFirst")]
	public static global::US.Sollanex.ME.MapLoadingStrategy KLowestDetailFirst {
		get {
			if (kLowestDetailFirst_jfieldId == IntPtr.Zero)
				kLowestDetailFirst_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "kLowestDetailFirst", "Lus/sollanex/me/MapLoadingStrategy;");
			return GetObject<global::US.Sollanex.ME.MapLoadingStrategy> (JNIEnv.GetStaticObjectField (class_ref, kLowestDetailFirst_jfieldId), JniHandleOwnership.TransferLocalRef);
		}
	}

	// Metadata.xml XPath field reference: path="/api/package[@name='us.sollanex.me']/class[@name='MapLoadingStrategy']/field[@name='kNone']"
	[Register ("kNone")]
	public static global::US.Sollanex.ME.MapLoadingStrategy KNone {
		get {
			if (kNone_jfieldId == IntPtr.Zero)
				kNone_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "kNone", "Lus/sollanex/me/MapLoadingStrategy;");
			return GetObject<global::US.Sollanex.ME.MapLoadingStrategy> (JNIEnv.GetStaticObjectField (class_ref, kNone_jfieldId), JniHandleOwnership.TransferLocalRef);
		}
	}

	// Metadata.xml XPath field reference: path="/api/package[@name='us.sollanex.me']/class[@name='MapLoadingStrategy']/field[@name='kPreloaded']"
	[Register ("kPreloaded")]
	public static global::US.Sollanex.ME.MapLoadingStrategy KPreloaded {
		get {
			if (kPreloaded_jfieldId == IntPtr.Zero)
				kPreloaded_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "kPreloaded", "Lus/sollanex/me/MapLoadingStrategy;");
			return GetObject<global::US.Sollanex.ME.MapLoadingStrategy> (JNIEnv.GetStaticObjectField (class_ref, kPreloaded_jfieldId), JniHandleOwnership.TransferLocalRef);
		}
	}

		/// <summary>
		/// Class reference that FindClass resolves once and then reuses, shared by every constant
		/// property and by both static methods.
		/// </summary>
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("us/sollanex/me/MapLoadingStrategy", ref java_class_handle);
			}
		}

		/// <summary>
		/// Reports the Java class this binding wraps to the Java.Lang.Object base.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (MapLoadingStrategy); }
		}

		/// <summary>
		/// Internal, so code outside this assembly cannot create these wrappers, and instances come
		/// from wrapping existing Java enum objects.
		/// </summary>
		internal MapLoadingStrategy (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static IntPtr id_valueOf_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='us.sollanex.me']/class[@name='MapLoadingStrategy']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("valueOf", "(Ljava/lang/String;)Lus/sollanex/me/MapLoadingStrategy;", "")]
		public static unsafe global::US.Sollanex.ME.MapLoadingStrategy ValueOf (string p0)
		{
			// The name is turned into a local Java string and passed to the Java enum's valueOf,
			// and that local reference is freed in finally whether or not the call throws. A name
			// that matches no constant makes the Java valueOf throw, which surfaces here as an
			// exception.
			if (id_valueOf_Ljava_lang_String_ == IntPtr.Zero)
				id_valueOf_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "valueOf", "(Ljava/lang/String;)Lus/sollanex/me/MapLoadingStrategy;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				// The returned constant arrives as a local reference that GetObject takes over
				// while building the managed wrapper.
				global::US.Sollanex.ME.MapLoadingStrategy __ret = GetObject<global::US.Sollanex.ME.MapLoadingStrategy> (JNIEnv.CallStaticObjectMethod  (class_ref, id_valueOf_Ljava_lang_String_, new JValue (native_p0)), JniHandleOwnership.TransferLocalRef);
				return __ret;
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		static IntPtr id_values;
		// Metadata.xml XPath method reference: path="/api/package[@name='us.sollanex.me']/class[@name='MapLoadingStrategy']/method[@name='values' and count(parameter)=0]"
		[Register ("values", "()[Lus/sollanex/me/MapLoadingStrategy;", "")]
		public static unsafe global::US.Sollanex.ME.MapLoadingStrategy[] Values ()
		{
			if (id_values == IntPtr.Zero)
				id_values = JNIEnv.GetStaticMethodID (class_ref, "values", "()[Lus/sollanex/me/MapLoadingStrategy;");
			// The Java values call returns an array. GetArray copies its elements into a managed
			// array and, through TransferLocalRef, releases the array reference, and the cast is
			// needed because GetArray returns an untyped Array.
			return (global::US.Sollanex.ME.MapLoadingStrategy[]) JNIEnv.GetArray (JNIEnv.CallStaticObjectMethod  (class_ref, id_values), JniHandleOwnership.TransferLocalRef, typeof (global::US.Sollanex.ME.MapLoadingStrategy));
		}

	}
}
