/*
 * Lets C# code use the Java enum us/sollanex/me/MapType through JNI. Each constant is a static
 * property that looks up the matching Java static field once, caches its field ID, and on every
 * read fetches the Java object and wraps it in a managed MapType. Every lookup goes through
 * class_ref, which keeps the Java class handle in java_class_handle after the first call. ValueOf
 * and Values call the enum's static Java methods in the same way, caching their method IDs. No
 * Java constant is created here: managed wrappers come only from references handed back by the
 * Java side.
 */
using Android.Runtime;
using Java.Lang;
using System;

namespace US.Sollanex.ME
{
    /// <summary>
    /// DoNotGenerateAcw = true tells the Xamarin.Android build not to emit a Java callable wrapper,
    /// because the Java class us/sollanex/me/MapType already exists. The string in Register must
    /// match that Java class name exactly.
    /// </summary>
    [Android.Runtime.Register ("us/sollanex/me/MapType", DoNotGenerateAcw = true)]
    public sealed class MapType : global::Java.Lang.Enum
    {
        /// <summary>
        /// Cached JNI field ID for the Java constant. Zero means it has not been looked up yet, and
        /// the first getter call fills it in.
        /// </summary>
        static IntPtr kMapTypeDynamicMarker_jfieldId;

        [Android.Runtime.Register ("kMapTypeDynamicMarker")]
        public static US.Sollanex.ME.MapType KMapTypeDynamicMarker {
			// Each read goes through JNI again, so the value is not cached on the managed side.
			// Only the field ID is reused.
			get {
				// The field name and the type signature "Lus/sollanex/me/MapType;" must match the
				// Java declaration, or the lookup fails when the property is first read.
				if (kMapTypeDynamicMarker_jfieldId == IntPtr.Zero)
					kMapTypeDynamicMarker_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "kMapTypeDynamicMarker", "Lus/sollanex/me/MapType;");
				// GetStaticObjectField returns a JNI local reference. TransferLocalRef passes
				// ownership to GetObject, which wraps the Java object and releases the local
				// reference, so callers have nothing to free.
				return Java.Lang.Object.GetObject<US.Sollanex.ME.MapType> (JNIEnv.GetStaticObjectField (class_ref, kMapTypeDynamicMarker_jfieldId), JniHandleOwnership.TransferLocalRef);
			}
		}

		static IntPtr kMapTypeDynamicVector_jfieldId;

		[Android.Runtime.Register ("kMapTypeDynamicVector")]
		public static US.Sollanex.ME.MapType KMapTypeDynamicVector {
			get {
				if (kMapTypeDynamicVector_jfieldId == IntPtr.Zero)
					kMapTypeDynamicVector_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "kMapTypeDynamicVector", "Lus/sollanex/me/MapType;");
				return Java.Lang.Object.GetObject<US.Sollanex.ME.MapType> (JNIEnv.GetStaticObjectField (class_ref, kMapTypeDynamicVector_jfieldId), JniHandleOwnership.TransferLocalRef);
			}
		}

		static IntPtr kMapTypeFileMBTiles_jfieldId;

		[Android.Runtime.Register ("kMapTypeFileMBTiles")]
		public static US.Sollanex.ME.MapType KMapTypeFileMBTiles {
			get {
				if (kMapTypeFileMBTiles_jfieldId == IntPtr.Zero)
					kMapTypeFileMBTiles_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "kMapTypeFileMBTiles", "Lus/sollanex/me/MapType;");
				return Java.Lang.Object.GetObject<US.Sollanex.ME.MapType> (JNIEnv.GetStaticObjectField (class_ref, kMapTypeFileMBTiles_jfieldId), JniHandleOwnership.TransferLocalRef);
			}
		}

		static IntPtr kMapTypeFileMarker_jfieldId;

		[Android.Runtime.Register ("kMapTypeFileMarker")]
		public static US.Sollanex.ME.MapType KMapTypeFileMarker {
			get {
				if (kMapTypeFileMarker_jfieldId == IntPtr.Zero)
					kMapTypeFileMarker_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "kMapTypeFileMarker", "Lus/sollanex/me/MapType;");
				return Java.Lang.Object.GetObject<US.Sollanex.ME.MapType> (JNIEnv.GetStaticObjectField (class_ref, kMapTypeFileMarker_jfieldId), JniHandleOwnership.TransferLocalRef);
			}
		}

		static IntPtr kMapTypeFileMarkerCreate_jfieldId;

		[Android.Runtime.Register ("kMapTypeFileMarkerCreate")]
		public static US.Sollanex.ME.MapType KMapTypeFileMarkerCreate {
			get {
				if (kMapTypeFileMarkerCreate_jfieldId == IntPtr.Zero)
					kMapTypeFileMarkerCreate_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "kMapTypeFileMarkerCreate", "Lus/sollanex/me/MapType;");
				return Java.Lang.Object.GetObject<US.Sollanex.ME.MapType> (JNIEnv.GetStaticObjectField (class_ref, kMapTypeFileMarkerCreate_jfieldId), JniHandleOwnership.TransferLocalRef);
			}
		}

		static IntPtr kMapTypeFileRaster_jfieldId;

		[Android.Runtime.Register ("kMapTypeFileRaster")]
		public static US.Sollanex.ME.MapType KMapTypeFileRaster {
			get {
				if (kMapTypeFileRaster_jfieldId == IntPtr.Zero)
					kMapTypeFileRaster_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "kMapTypeFileRaster", "Lus/sollanex/me/MapType;");
				return Java.Lang.Object.GetObject<US.Sollanex.ME.MapType> (JNIEnv.GetStaticObjectField (class_ref, kMapTypeFileRaster_jfieldId), JniHandleOwnership.TransferLocalRef);
			}
		}

		static IntPtr kMapTypeFileRasterPVR_jfieldId;

		[Android.Runtime.Register ("kMapTypeFileRasterPVR")]
		public static US.Sollanex.ME.MapType KMapTypeFileRasterPVR {
			get {
				if (kMapTypeFileRasterPVR_jfieldId == IntPtr.Zero)
					kMapTypeFileRasterPVR_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "kMapTypeFileRasterPVR", "Lus/sollanex/me/MapType;");
				return Java.Lang.Object.GetObject<US.Sollanex.ME.MapType> (JNIEnv.GetStaticObjectField (class_ref, kMapTypeFileRasterPVR_jfieldId), JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// The Java field name keeps its underscore (kMapTypeFileRasterPVR_RAW), while the C#
		/// property below drops it (KMapTypeFileRasterPVRRAW). Lookups use the Java name in the
		/// string, so renaming the C# property does not affect them.
		/// </summary>
		static IntPtr kMapTypeFileRasterPVR_RAW_jfieldId;

		[Android.Runtime.Register ("kMapTypeFileRasterPVR_RAW")]
		public static US.Sollanex.ME.MapType KMapTypeFileRasterPVRRAW {
			get {
				if (kMapTypeFileRasterPVR_RAW_jfieldId == IntPtr.Zero)
					kMapTypeFileRasterPVR_RAW_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "kMapTypeFileRasterPVR_RAW", "Lus/sollanex/me/MapType;");
				return Java.Lang.Object.GetObject<US.Sollanex.ME.MapType> (JNIEnv.GetStaticObjectField (class_ref, kMapTypeFileRasterPVR_RAW_jfieldId), JniHandleOwnership.TransferLocalRef);
			}
		}

		static IntPtr kMapTypeFileTerrain_jfieldId;

		[Android.Runtime.Register ("kMapTypeFileTerrain")]
		public static US.Sollanex.ME.MapType KMapTypeFileTerrain {
			get {
				if (kMapTypeFileTerrain_jfieldId == IntPtr.Zero)
					kMapTypeFileTerrain_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "kMapTypeFileTerrain", "Lus/sollanex/me/MapType;");
				return Java.Lang.Object.GetObject<US.Sollanex.ME.MapType> (JNIEnv.GetStaticObjectField (class_ref, kMapTypeFileTerrain_jfieldId), JniHandleOwnership.TransferLocalRef);
			}
		}

		static IntPtr kMapTypeFileTerrain3D_jfieldId;

		[Android.Runtime.Register ("kMapTypeFileTerrain3D")]
		public static US.Sollanex.ME.MapType KMapTypeFileTerrain3D {
			get {
				if (kMapTypeFileTerrain3D_jfieldId == IntPtr.Zero)
					kMapTypeFileTerrain3D_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "kMapTypeFileTerrain3D", "Lus/sollanex/me/MapType;");
				return Java.Lang.Object.GetObject<US.Sollanex.ME.MapType> (JNIEnv.GetStaticObjectField (class_ref, kMapTypeFileTerrain3D_jfieldId), JniHandleOwnership.TransferLocalRef);
			}
		}

		static IntPtr kMapTypeFileTerrainTAWS_jfieldId;

		[Android.Runtime.Register ("kMapTypeFileTerrainTAWS")]
		public static US.Sollanex.ME.MapType KMapTypeFileTerrainTAWS {
			get {
				if (kMapTypeFileTerrainTAWS_jfieldId == IntPtr.Zero)
					kMapTypeFileTerrainTAWS_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "kMapTypeFileTerrainTAWS", "Lus/sollanex/me/MapType;");
				return Java.Lang.Object.GetObject<US.Sollanex.ME.MapType> (JNIEnv.GetStaticObjectField (class_ref, kMapTypeFileTerrainTAWS_jfieldId), JniHandleOwnership.TransferLocalRef);
			}
		}

		static IntPtr kMapTypeFileVector_jfieldId;

		[Android.Runtime.Register ("kMapTypeFileVector")]
		public static US.Sollanex.ME.MapType KMapTypeFileVector {
			get {
				if (kMapTypeFileVector_jfieldId == IntPtr.Zero)
					kMapTypeFileVector_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "kMapTypeFileVector", "Lus/sollanex/me/MapType;");
				return Java.Lang.Object.GetObject<US.Sollanex.ME.MapType> (JNIEnv.GetStaticObjectField (class_ref, kMapTypeFileVector_jfieldId), JniHandleOwnership.TransferLocalRef);
			}
		}

		static IntPtr kMapTypeMemoryMarker_jfieldId;

		[Android.Runtime.Register ("kMapTypeMemoryMarker")]
		public static US.Sollanex.ME.MapType KMapTypeMemoryMarker {
			get {
				if (kMapTypeMemoryMarker_jfieldId == IntPtr.Zero)
					kMapTypeMemoryMarker_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "kMapTypeMemoryMarker", "Lus/sollanex/me/MapType;");
				return Java.Lang.Object.GetObject<US.Sollanex.ME.MapType> (JNIEnv.GetStaticObjectField (class_ref, kMapTypeMemoryMarker_jfieldId), JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Same lazy field-ID pattern as the constants above. Only the Java field name passed to
		/// GetStaticFieldID differs.
		/// </summary>
		static IntPtr kMapTypeUnknown_jfieldId;

		[Android.Runtime.Register ("kMapTypeUnknown")]
		public static US.Sollanex.ME.MapType KMapTypeUnknown {
			get {
				if (kMapTypeUnknown_jfieldId == IntPtr.Zero)
					kMapTypeUnknown_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "kMapTypeUnknown", "Lus/sollanex/me/MapType;");
				return Java.Lang.Object.GetObject<US.Sollanex.ME.MapType> (JNIEnv.GetStaticObjectField (class_ref, kMapTypeUnknown_jfieldId), JniHandleOwnership.TransferLocalRef);
			}
		}

		static IntPtr kMapTypeVirtualMarker_jfieldId;

		[Android.Runtime.Register ("kMapTypeVirtualMarker")]
		public static US.Sollanex.ME.MapType KMapTypeVirtualMarker {
			get {
				if (kMapTypeVirtualMarker_jfieldId == IntPtr.Zero)
					kMapTypeVirtualMarker_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "kMapTypeVirtualMarker", "Lus/sollanex/me/MapType;");
				return Java.Lang.Object.GetObject<US.Sollanex.ME.MapType> (JNIEnv.GetStaticObjectField (class_ref, kMapTypeVirtualMarker_jfieldId), JniHandleOwnership.TransferLocalRef);
			}
		}

		static IntPtr kMapTypeVirtualRaster_jfieldId;

		[Android.Runtime.Register ("kMapTypeVirtualRaster")]
		public static US.Sollanex.ME.MapType KMapTypeVirtualRaster {
			get {
				if (kMapTypeVirtualRaster_jfieldId == IntPtr.Zero)
					kMapTypeVirtualRaster_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "kMapTypeVirtualRaster", "Lus/sollanex/me/MapType;");
				return Java.Lang.Object.GetObject<US.Sollanex.ME.MapType> (JNIEnv.GetStaticObjectField (class_ref, kMapTypeVirtualRaster_jfieldId), JniHandleOwnership.TransferLocalRef);
			}
		}

		static IntPtr kMapTypeVirtualRasterAnimated_jfieldId;

		[Android.Runtime.Register ("kMapTypeVirtualRasterAnimated")]
		public static US.Sollanex.ME.MapType KMapTypeVirtualRasterAnimated {
			get {
				if (kMapTypeVirtualRasterAnimated_jfieldId == IntPtr.Zero)
					kMapTypeVirtualRasterAnimated_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "kMapTypeVirtualRasterAnimated", "Lus/sollanex/me/MapType;");
				return Java.Lang.Object.GetObject<US.Sollanex.ME.MapType> (JNIEnv.GetStaticObjectField (class_ref, kMapTypeVirtualRasterAnimated_jfieldId), JniHandleOwnership.TransferLocalRef);
			}
		}

		static IntPtr kMapTypeVirtualTerrain_jfieldId;

		[Android.Runtime.Register ("kMapTypeVirtualTerrain")]
		public static US.Sollanex.ME.MapType KMapTypeVirtualTerrain {
			get {
				if (kMapTypeVirtualTerrain_jfieldId == IntPtr.Zero)
					kMapTypeVirtualTerrain_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "kMapTypeVirtualTerrain", "Lus/sollanex/me/MapType;");
				return Java.Lang.Object.GetObject<US.Sollanex.ME.MapType> (JNIEnv.GetStaticObjectField (class_ref, kMapTypeVirtualTerrain_jfieldId), JniHandleOwnership.TransferLocalRef);
			}
		}

		static IntPtr kMapTypeVirtualVector_jfieldId;

		[Android.Runtime.Register ("kMapTypeVirtualVector")]
		public static US.Sollanex.ME.MapType KMapTypeVirtualVector {
			get {
				if (kMapTypeVirtualVector_jfieldId == IntPtr.Zero)
					kMapTypeVirtualVector_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "kMapTypeVirtualVector", "Lus/sollanex/me/MapType;");
				return Java.Lang.Object.GetObject<US.Sollanex.ME.MapType> (JNIEnv.GetStaticObjectField (class_ref, kMapTypeVirtualVector_jfieldId), JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Holds the Java class handle once FindClass has resolved it. It is passed by ref so the
		/// first lookup stores the handle and later calls reuse it.
		/// </summary>
		internal static IntPtr java_class_handle;
		/// <summary>
		/// Every field and method lookup in this type depends on this property, so the Java class
		/// name here must match the one in the Register attribute on the class.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return global::Android.Runtime.JNIEnv.FindClass ("us/sollanex/me/MapType", ref java_class_handle);
			}
		}

		/// <summary>
		/// ThresholdClass and ThresholdType let the Java.Lang.Object base tell whether a call
		/// targets this bound Java class itself or a managed subclass. Because MapType is sealed,
		/// they always name this class.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (US.Sollanex.ME.MapType); }
		}

		/// <summary>
		/// The only constructor takes an existing JNI reference and an ownership mode, and
		/// GetObject uses it to wrap objects returned from Java. It is internal, so code outside
		/// the assembly cannot make new MapType values.
		/// </summary>
		internal MapType (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Cached method ID for the Java enum's static valueOf(String). Zero until the first
		/// ValueOf call.
		/// </summary>
		static IntPtr id_valueOf_Ljava_lang_String_;
		[Android.Runtime.Register ("valueOf", "(Ljava/lang/String;)Lus/sollanex/me/MapType;", "")]
		public static unsafe US.Sollanex.ME.MapType ValueOf (string p0)
		{
			// The signature string says valueOf takes a java.lang.String and returns this enum
			// type. It must match the Java method for GetStaticMethodID to succeed.
			if (id_valueOf_Ljava_lang_String_ == IntPtr.Zero)
				id_valueOf_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "valueOf", "(Ljava/lang/String;)Lus/sollanex/me/MapType;");
			// The managed string is copied into a new Java string behind a local reference, which
			// this method must release itself.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			// The finally block deletes native_p0 even when the Java call throws, for example when
			// Java's valueOf rejects a name that matches no constant.
			try {
				// Java's valueOf takes one argument, so one JValue slot on the stack is enough.
				// stackalloc is why the method is marked unsafe.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				// Java matches the argument against the Java constant names, such as
				// "kMapTypeFileRasterPVR_RAW", not the C# property names. The returned local
				// reference is handed to GetObject in the same way the constant getters do.
				return Java.Lang.Object.GetObject<US.Sollanex.ME.MapType> (JNIEnv.CallStaticObjectMethod  (class_ref, id_valueOf_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Cached method ID for the Java enum's static values(). Zero until the first Values call.
		/// </summary>
		static IntPtr id_values;
		[Android.Runtime.Register ("values", "()[Lus/sollanex/me/MapType;", "")]
		public static US.Sollanex.ME.MapType[] Values ()
		{
			if (id_values == IntPtr.Zero)
				id_values = JNIEnv.GetStaticMethodID (class_ref, "values", "()[Lus/sollanex/me/MapType;");
			// values() returns a new Java array of the constants in declaration order. GetArray
			// copies it into a managed MapType[], wrapping each element, and TransferLocalRef
			// releases the array's local reference afterwards.
			return (US.Sollanex.ME.MapType[]) JNIEnv.GetArray (JNIEnv.CallStaticObjectMethod  (class_ref, id_values), JniHandleOwnership.TransferLocalRef, typeof (US.Sollanex.ME.MapType));
		}

	}
}
