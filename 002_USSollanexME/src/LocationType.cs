/*
 * Exposes the Java enum LocationType to C# as a sealed wrapper with two constants, a lookup by
 * name and the full list. Every member reaches Java through class_ref, which finds the Java class
 * once and reuses the handle afterwards. Each field or method ID is also looked up on first use
 * and kept in a static field, so later calls skip the lookup.
 */
using System;
using Android.Runtime;

namespace US.Sollanex.ME {
	/// <java-name>
	/// us/sollanex/me/LocationType
	/// </java-name>
	[global::Android.Runtime.Register("us/sollanex/me/LocationType", DoNotGenerateAcw=true)]
	public sealed class LocationType : global::Java.Lang.Enum {
		/// <summary>
		/// Zero until KLocationTypeAbsolute is first read; it then holds the JNI field ID.
		/// </summary>
		static IntPtr kLocationTypeAbsolute_jfieldId;

		/// <java-name>
		/// kLocationTypeAbsolute
		/// </java-name>
		[global::Android.Runtime.Register ("kLocationTypeAbsolute")]
		public static global::US.Sollanex.ME.LocationType KLocationTypeAbsolute {
			get {
				// Only the field ID is cached, so the constant itself is fetched from Java on
				// every read.
				if (kLocationTypeAbsolute_jfieldId == IntPtr.Zero)
					kLocationTypeAbsolute_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "kLocationTypeAbsolute", "Lus/sollanex/me/LocationType;");
				// TransferLocalRef gives the local reference from GetStaticObjectField to the
				// wrapper, so the caller does not have to delete it.
				return global::Java.Lang.Object.GetObject<US.Sollanex.ME.LocationType> (JNIEnv.GetStaticObjectField (class_ref, kLocationTypeAbsolute_jfieldId), JniHandleOwnership.TransferLocalRef);
			}
		}

		static IntPtr kLocationTypeRelative_jfieldId;

		/// <java-name>
		/// kLocationTypeRelative
		/// </java-name>
		[global::Android.Runtime.Register ("kLocationTypeRelative")]
		public static global::US.Sollanex.ME.LocationType KLocationTypeRelative {
			get {
				if (kLocationTypeRelative_jfieldId == IntPtr.Zero)
					kLocationTypeRelative_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "kLocationTypeRelative", "Lus/sollanex/me/LocationType;");
				return global::Java.Lang.Object.GetObject<US.Sollanex.ME.LocationType> (JNIEnv.GetStaticObjectField (class_ref, kLocationTypeRelative_jfieldId), JniHandleOwnership.TransferLocalRef);
			}
		}
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				// FindClass stores the handle in java_class_handle on the first call and returns
				// the stored handle after that.
				return JNIEnv.FindClass ("us/sollanex/me/LocationType", ref java_class_handle);
			}
		}

		/// <summary>
		/// ThresholdClass and ThresholdType tell the Java.Lang.Object base which Java class and
		/// managed type this wrapper stands for.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (LocationType); }
		}

		/// <summary>
		/// Wraps an existing Java handle; transfer says whether the wrapper takes over that
		/// reference.
		/// </summary>
		internal LocationType (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		static IntPtr id_valueOf_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='us.sollanex.me']/enum[@name='LocationType']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("valueOf", "(Ljava/lang/String;)Lus/sollanex/me/LocationType;", "")]
		
		public static unsafe global::US.Sollanex.ME.LocationType ValueOf (string p0)
		{
			if (id_valueOf_Ljava_lang_String_ == IntPtr.Zero)
				id_valueOf_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "valueOf", "(Ljava/lang/String;)Lus/sollanex/me/LocationType;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				return global::Java.Lang.Object.GetObject<US.Sollanex.ME.LocationType> (JNIEnv.CallStaticObjectMethod  (class_ref, id_valueOf_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
			} finally {
				// Runs even when valueOf throws, for example for a name that matches no constant,
				// so the Java string is always freed.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		static IntPtr id_values;
		// Metadata.xml XPath method reference: path="/api/package[@name='us.sollanex.me']/enum[@name='LocationType']/method[@name='values' and count(parameter)=0]"
		[global::Android.Runtime.Register ("values", "()[Lus/sollanex/me/LocationType;", "")]
		
		public static global::US.Sollanex.ME.LocationType[] Values ()
		{
			if (id_values == IntPtr.Zero)
				id_values = JNIEnv.GetStaticMethodID (class_ref, "values", "()[Lus/sollanex/me/LocationType;");
			// Java values() returns a new array, which GetArray turns into a managed LocationType
			// array, so changing the result does not affect the constants.
			return (US.Sollanex.ME.LocationType[]) JNIEnv.GetArray (JNIEnv.CallStaticObjectMethod  (class_ref, id_values), JniHandleOwnership.TransferLocalRef, typeof (US.Sollanex.ME.LocationType));
		}

	}
}
