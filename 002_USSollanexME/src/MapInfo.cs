/*
 * Wraps a Java object of class us/sollanex/me/MapInfo so managed code can read and write its
 * public fields through JNI. Each property looks up its JNI field ID the first time either
 * accessor runs, caches it in a static field, and then reads or writes that field on the wrapped
 * object's Handle. Primitive fields go straight through typed get and set calls. String and
 * enum-typed fields are turned into temporary local references that are released after each write.
 * Every lookup depends on class_ref, which resolves and caches the Java class, and the two
 * constructors create either a plain Java MapInfo or an instance of a managed subclass's Java
 * type.
 */
using System;
using Android.Runtime;

namespace US.Sollanex.ME {
	/// <summary>Java type US.Sollanex.ME.MapInfo</summary>
	[global::Android.Runtime.Register ("us/sollanex/me/MapInfo", DoNotGenerateAcw=true)]
	public class MapInfo : Java.Lang.Object {
		/// <summary>
		/// Cached JNI field IDs, one per Java field, where zero means not yet looked up. A field ID
		/// belongs to the class rather than to an object, so each one is shared by every MapInfo
		/// instance.
		/// </summary>
		static IntPtr alpha_jfieldId;
		static IntPtr borderPixelCount_jfieldId;
		static IntPtr compressTextures_jfieldId;
		static IntPtr dataFileName_jfieldId;
		static IntPtr defaultTileName_jfieldId;
		static IntPtr isVisible_jfieldId;
		static IntPtr mapLoadingStrategy_jfieldId;
		static IntPtr mapType_jfieldId;
		static IntPtr maxLevel_jfieldId;
		static IntPtr maxX_jfieldId;
		static IntPtr maxY_jfieldId;
		static IntPtr minX_jfieldId;
		static IntPtr minY_jfieldId;
		static IntPtr name_jfieldId;
		static IntPtr sqliteFileName_jfieldId;
		static IntPtr tableNamePrefix_jfieldId;
		static IntPtr zOrder_jfieldId;
	// Metadata.xml XPath field reference: path="/api/package[@name='us.sollanex.me']/class[@name='MapInfo']/field[@name='alpha']"
	[Register ("alpha")]
	public  float Alpha {
		// The lookup uses the JNI signature "F" (float), which must match the Java field's
		// declared type or the lookup fails, so changing the property type also means changing the
		// signature in both accessors.
		get {
			if (alpha_jfieldId == IntPtr.Zero)
				alpha_jfieldId = JNIEnv.GetFieldID (class_ref, "alpha", "F");
			return JNIEnv.GetFloatField (Handle, alpha_jfieldId);
		}
		set {
			if (alpha_jfieldId == IntPtr.Zero)
				alpha_jfieldId = JNIEnv.GetFieldID (class_ref, "alpha", "F");
			// The SetField overload is picked by the C# type of value, so this float value writes
			// a float field.
			JNIEnv.SetField (Handle, alpha_jfieldId, value);
		}
	}
	// Metadata.xml XPath field reference: path="/api/package[@name='us.sollanex.me']/class[@name='MapInfo']/field[@name='borderPixelCount']"
	[Register ("borderPixelCount")]
	public  int BorderPixelCount {
		get {
			if (borderPixelCount_jfieldId == IntPtr.Zero)
				borderPixelCount_jfieldId = JNIEnv.GetFieldID (class_ref, "borderPixelCount", "I");
			// GetIntField returns the value itself, so primitive reads need no reference cleanup,
			// unlike the string and object properties below.
			return JNIEnv.GetIntField (Handle, borderPixelCount_jfieldId);
		}
		set {
			if (borderPixelCount_jfieldId == IntPtr.Zero)
				borderPixelCount_jfieldId = JNIEnv.GetFieldID (class_ref, "borderPixelCount", "I");
			JNIEnv.SetField (Handle, borderPixelCount_jfieldId, value);
		}
	}
	// Metadata.xml XPath field reference: path="/api/package[@name='us.sollanex.me']/class[@name='MapInfo']/field[@name='compressTextures']"
	[Register ("compressTextures")]
	public  bool CompressTextures {
		get {
			if (compressTextures_jfieldId == IntPtr.Zero)
				compressTextures_jfieldId = JNIEnv.GetFieldID (class_ref, "compressTextures", "Z");
			return JNIEnv.GetBooleanField (Handle, compressTextures_jfieldId);
		}
		set {
			if (compressTextures_jfieldId == IntPtr.Zero)
				compressTextures_jfieldId = JNIEnv.GetFieldID (class_ref, "compressTextures", "Z");
			JNIEnv.SetField (Handle, compressTextures_jfieldId, value);
		}
	}

	// Metadata.xml XPath field reference: path="/api/package[@name='us.sollanex.me']/class[@name='MapInfo']/field[@name='dataFileName']"
	[Register ("dataFileName")]
	public  string DataFileName {
		get {
			if (dataFileName_jfieldId == IntPtr.Zero)
				dataFileName_jfieldId = JNIEnv.GetFieldID (class_ref, "dataFileName", "Ljava/lang/String;");
			// GetObjectField returns a new local reference, and TransferLocalRef lets GetString
			// take ownership of it and release it after copying the characters into a managed
			// string, so repeated reads do not pile up references.
			return JNIEnv.GetString (JNIEnv.GetObjectField (Handle, dataFileName_jfieldId), JniHandleOwnership.TransferLocalRef);
		}
		set {
			if (dataFileName_jfieldId == IntPtr.Zero)
				dataFileName_jfieldId = JNIEnv.GetFieldID (class_ref, "dataFileName", "Ljava/lang/String;");
			// NewString creates a Java string as a local reference that this setter owns.
			IntPtr native_value = JNIEnv.NewString (value);
			try {
				JNIEnv.SetField (Handle, dataFileName_jfieldId, native_value);
			} finally {
				// Deleting the local reference in finally keeps the local reference table from
				// growing when the setter is called often or SetField throws, while the field
				// itself keeps the string reachable on the Java side.
				JNIEnv.DeleteLocalRef (native_value);
			}
		}
	}

	// Metadata.xml XPath field reference: path="/api/package[@name='us.sollanex.me']/class[@name='MapInfo']/field[@name='defaultTileName']"
	[Register ("defaultTileName")]
	public  string DefaultTileName {
		get {
			if (defaultTileName_jfieldId == IntPtr.Zero)
				defaultTileName_jfieldId = JNIEnv.GetFieldID (class_ref, "defaultTileName", "Ljava/lang/String;");
			return JNIEnv.GetString (JNIEnv.GetObjectField (Handle, defaultTileName_jfieldId), JniHandleOwnership.TransferLocalRef);
		}
		set {
			if (defaultTileName_jfieldId == IntPtr.Zero)
				defaultTileName_jfieldId = JNIEnv.GetFieldID (class_ref, "defaultTileName", "Ljava/lang/String;");
			IntPtr native_value = JNIEnv.NewString (value);
			try {
				JNIEnv.SetField (Handle, defaultTileName_jfieldId, native_value);
			} finally {
				JNIEnv.DeleteLocalRef (native_value);
			}
		}
	}
	// Metadata.xml XPath field reference: path="/api/package[@name='us.sollanex.me']/class[@name='MapInfo']/field[@name='isVisible']"
	[Register ("isVisible")]
	public  bool IsVisible {
		get {
			if (isVisible_jfieldId == IntPtr.Zero)
				isVisible_jfieldId = JNIEnv.GetFieldID (class_ref, "isVisible", "Z");
			return JNIEnv.GetBooleanField (Handle, isVisible_jfieldId);
		}
		set {
			if (isVisible_jfieldId == IntPtr.Zero)
				isVisible_jfieldId = JNIEnv.GetFieldID (class_ref, "isVisible", "Z");
			JNIEnv.SetField (Handle, isVisible_jfieldId, value);
		}
	}

	// Metadata.xml XPath field reference: path="/api/package[@name='us.sollanex.me']/class[@name='MapInfo']/field[@name='mapLoadingStrategy']"
	[Register ("mapLoadingStrategy")]
	public  global::US.Sollanex.ME.MapLoadingStrategy MapLoadingStrategy {
		get {
			if (mapLoadingStrategy_jfieldId == IntPtr.Zero)
				mapLoadingStrategy_jfieldId = JNIEnv.GetFieldID (class_ref, "mapLoadingStrategy", "Lus/sollanex/me/MapLoadingStrategy;");
			// GetObject wraps the returned local reference in a MapLoadingStrategy peer and takes
			// ownership of that reference.
			return GetObject<global::US.Sollanex.ME.MapLoadingStrategy> (JNIEnv.GetObjectField (Handle, mapLoadingStrategy_jfieldId), JniHandleOwnership.TransferLocalRef);
		}
		set {
			if (mapLoadingStrategy_jfieldId == IntPtr.Zero)
				mapLoadingStrategy_jfieldId = JNIEnv.GetFieldID (class_ref, "mapLoadingStrategy", "Lus/sollanex/me/MapLoadingStrategy;");
			// ToLocalJniHandle hands out a fresh local reference to the value's Java object, which
			// is why it is deleted after the write in the same way as in the string setters.
			IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
			try {
				JNIEnv.SetField (Handle, mapLoadingStrategy_jfieldId, native_value);
			} finally {
				JNIEnv.DeleteLocalRef (native_value);
			}
		}
	}

	// Metadata.xml XPath field reference: path="/api/package[@name='us.sollanex.me']/class[@name='MapInfo']/field[@name='mapType']"
	[Register ("mapType")]
	public  global::US.Sollanex.ME.MapType MapType {
		get {
			if (mapType_jfieldId == IntPtr.Zero)
				mapType_jfieldId = JNIEnv.GetFieldID (class_ref, "mapType", "Lus/sollanex/me/MapType;");
			// Uses the same wrapping and ownership transfer as the MapLoadingStrategy getter, here
			// with the MapType class signature.
			return GetObject<global::US.Sollanex.ME.MapType> (JNIEnv.GetObjectField (Handle, mapType_jfieldId), JniHandleOwnership.TransferLocalRef);
		}
		set {
			if (mapType_jfieldId == IntPtr.Zero)
				mapType_jfieldId = JNIEnv.GetFieldID (class_ref, "mapType", "Lus/sollanex/me/MapType;");
			IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
			try {
				JNIEnv.SetField (Handle, mapType_jfieldId, native_value);
			} finally {
				JNIEnv.DeleteLocalRef (native_value);
			}
		}
	}
	// Metadata.xml XPath field reference: path="/api/package[@name='us.sollanex.me']/class[@name='MapInfo']/field[@name='maxLevel']"
	[Register ("maxLevel")]
	public  int MaxLevel {
		get {
			if (maxLevel_jfieldId == IntPtr.Zero)
				maxLevel_jfieldId = JNIEnv.GetFieldID (class_ref, "maxLevel", "I");
			return JNIEnv.GetIntField (Handle, maxLevel_jfieldId);
		}
		set {
			if (maxLevel_jfieldId == IntPtr.Zero)
				maxLevel_jfieldId = JNIEnv.GetFieldID (class_ref, "maxLevel", "I");
			JNIEnv.SetField (Handle, maxLevel_jfieldId, value);
		}
	}
	// Metadata.xml XPath field reference: path="/api/package[@name='us.sollanex.me']/class[@name='MapInfo']/field[@name='maxX']"
	[Register ("maxX")]
	public  float MaxX {
		get {
			if (maxX_jfieldId == IntPtr.Zero)
				maxX_jfieldId = JNIEnv.GetFieldID (class_ref, "maxX", "F");
			return JNIEnv.GetFloatField (Handle, maxX_jfieldId);
		}
		set {
			if (maxX_jfieldId == IntPtr.Zero)
				maxX_jfieldId = JNIEnv.GetFieldID (class_ref, "maxX", "F");
			JNIEnv.SetField (Handle, maxX_jfieldId, value);
		}
	}
	// Metadata.xml XPath field reference: path="/api/package[@name='us.sollanex.me']/class[@name='MapInfo']/field[@name='maxY']"
	[Register ("maxY")]
	public  float MaxY {
		get {
			if (maxY_jfieldId == IntPtr.Zero)
				maxY_jfieldId = JNIEnv.GetFieldID (class_ref, "maxY", "F");
			return JNIEnv.GetFloatField (Handle, maxY_jfieldId);
		}
		set {
			if (maxY_jfieldId == IntPtr.Zero)
				maxY_jfieldId = JNIEnv.GetFieldID (class_ref, "maxY", "F");
			JNIEnv.SetField (Handle, maxY_jfieldId, value);
		}
	}
	// Metadata.xml XPath field reference: path="/api/package[@name='us.sollanex.me']/class[@name='MapInfo']/field[@name='minX']"
	[Register ("minX")]
	public  float MinX {
		get {
			if (minX_jfieldId == IntPtr.Zero)
				minX_jfieldId = JNIEnv.GetFieldID (class_ref, "minX", "F");
			return JNIEnv.GetFloatField (Handle, minX_jfieldId);
		}
		set {
			if (minX_jfieldId == IntPtr.Zero)
				minX_jfieldId = JNIEnv.GetFieldID (class_ref, "minX", "F");
			JNIEnv.SetField (Handle, minX_jfieldId, value);
		}
	}
	// Metadata.xml XPath field reference: path="/api/package[@name='us.sollanex.me']/class[@name='MapInfo']/field[@name='minY']"
	[Register ("minY")]
	public  float MinY {
		get {
			if (minY_jfieldId == IntPtr.Zero)
				minY_jfieldId = JNIEnv.GetFieldID (class_ref, "minY", "F");
			return JNIEnv.GetFloatField (Handle, minY_jfieldId);
		}
		set {
			if (minY_jfieldId == IntPtr.Zero)
				minY_jfieldId = JNIEnv.GetFieldID (class_ref, "minY", "F");
			JNIEnv.SetField (Handle, minY_jfieldId, value);
		}
	}

	// Metadata.xml XPath field reference: path="/api/package[@name='us.sollanex.me']/class[@name='MapInfo']/field[@name='name']"
	[Register ("name")]
	public  string Name {
		get {
			if (name_jfieldId == IntPtr.Zero)
				name_jfieldId = JNIEnv.GetFieldID (class_ref, "name", "Ljava/lang/String;");
			return JNIEnv.GetString (JNIEnv.GetObjectField (Handle, name_jfieldId), JniHandleOwnership.TransferLocalRef);
		}
		set {
			if (name_jfieldId == IntPtr.Zero)
				name_jfieldId = JNIEnv.GetFieldID (class_ref, "name", "Ljava/lang/String;");
			IntPtr native_value = JNIEnv.NewString (value);
			try {
				JNIEnv.SetField (Handle, name_jfieldId, native_value);
			} finally {
				JNIEnv.DeleteLocalRef (native_value);
			}
		}
	}

	// Metadata.xml XPath field reference: path="/api/package[@name='us.sollanex.me']/class[@name='MapInfo']/field[@name='sqliteFileName']"
	[Register ("sqliteFileName")]
	public  string SqliteFileName {
		get {
			if (sqliteFileName_jfieldId == IntPtr.Zero)
				sqliteFileName_jfieldId = JNIEnv.GetFieldID (class_ref, "sqliteFileName", "Ljava/lang/String;");
			return JNIEnv.GetString (JNIEnv.GetObjectField (Handle, sqliteFileName_jfieldId), JniHandleOwnership.TransferLocalRef);
		}
		set {
			if (sqliteFileName_jfieldId == IntPtr.Zero)
				sqliteFileName_jfieldId = JNIEnv.GetFieldID (class_ref, "sqliteFileName", "Ljava/lang/String;");
			IntPtr native_value = JNIEnv.NewString (value);
			try {
				JNIEnv.SetField (Handle, sqliteFileName_jfieldId, native_value);
			} finally {
				JNIEnv.DeleteLocalRef (native_value);
			}
		}
	}

	// Metadata.xml XPath field reference: path="/api/package[@name='us.sollanex.me']/class[@name='MapInfo']/field[@name='tableNamePrefix']"
	[Register ("tableNamePrefix")]
	public  string TableNamePrefix {
		get {
			if (tableNamePrefix_jfieldId == IntPtr.Zero)
				tableNamePrefix_jfieldId = JNIEnv.GetFieldID (class_ref, "tableNamePrefix", "Ljava/lang/String;");
			return JNIEnv.GetString (JNIEnv.GetObjectField (Handle, tableNamePrefix_jfieldId), JniHandleOwnership.TransferLocalRef);
		}
		set {
			if (tableNamePrefix_jfieldId == IntPtr.Zero)
				tableNamePrefix_jfieldId = JNIEnv.GetFieldID (class_ref, "tableNamePrefix", "Ljava/lang/String;");
			IntPtr native_value = JNIEnv.NewString (value);
			try {
				JNIEnv.SetField (Handle, tableNamePrefix_jfieldId, native_value);
			} finally {
				JNIEnv.DeleteLocalRef (native_value);
			}
		}
	}
	// Metadata.xml XPath field reference: path="/api/package[@name='us.sollanex.me']/class[@name='MapInfo']/field[@name='zOrder']"
	[Register ("zOrder")]
	public  int ZOrder {
		get {
			if (zOrder_jfieldId == IntPtr.Zero)
				zOrder_jfieldId = JNIEnv.GetFieldID (class_ref, "zOrder", "I");
			return JNIEnv.GetIntField (Handle, zOrder_jfieldId);
		}
		set {
			if (zOrder_jfieldId == IntPtr.Zero)
				zOrder_jfieldId = JNIEnv.GetFieldID (class_ref, "zOrder", "I");
			JNIEnv.SetField (Handle, zOrder_jfieldId, value);
		}
	}
		/// <summary>
		/// Class reference that FindClass fills in on first use and then reuses, and every field
		/// and method lookup in this class goes through class_ref.
		/// </summary>
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				// FindClass stores the resolved class in java_class_handle on the first call and
				// returns that cached value afterwards.
				return JNIEnv.FindClass ("us/sollanex/me/MapInfo", ref java_class_handle);
			}
		}

		/// <summary>
		/// ThresholdClass and ThresholdType tell the Java.Lang.Object base which Java class and
		/// which managed type this binding stands for.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (MapInfo); }
		}

		/// <summary>
		/// Wraps an existing Java reference, and transfer says whether the wrapper takes over that
		/// reference or leaves it with the caller.
		/// </summary>
		protected MapInfo (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Cached method ID of the Java constructor that takes no arguments.
		/// </summary>
		static IntPtr id_ctor;

		// Metadata.xml XPath constructor reference: path="/api/package[@name='us.sollanex.me']/class[@name='MapInfo']/constructor[@name='MapInfo' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public MapInfo () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle can already be present when this peer is being attached to an existing Java
			// object, and in that case no new Java object is made.
			if (Handle != IntPtr.Zero)
				return;

			// For a managed subclass, the Java object is created from the subclass's own type by
			// signature, so its Java counterpart is instantiated instead of a plain MapInfo.
			if (GetType () != typeof (MapInfo)) {
				SetHandle (
						JNIEnv.StartCreateInstance (GetType (), "()V"),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, "()V");
				return;
			}

			// The method ID is only needed on the direct path, because the subclass path resolves
			// its constructor by signature.
			if (id_ctor == IntPtr.Zero)
				id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
			// Creation is split in two steps: StartCreateInstance allocates the object, SetHandle
			// ties it to this wrapper, and FinishCreateInstance runs the Java constructor, so the
			// managed peer is already attached before the constructor body runs.
			SetHandle (
					JNIEnv.StartCreateInstance (class_ref, id_ctor),
					JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor);
		}

		/// <summary>
		/// Cached method ID of the Java constructor that takes another MapInfo.
		/// </summary>
		static IntPtr id_ctor_Lus_sollanex_me_MapInfo_;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='us.sollanex.me']/class[@name='MapInfo']/constructor[@name='MapInfo' and count(parameter)=1 and parameter[1][@type='us.sollanex.me.MapInfo']]"
		[Register (".ctor", "(Lus/sollanex/me/MapInfo;)V", "")]
		public unsafe MapInfo (global::US.Sollanex.ME.MapInfo p0) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// As in the parameterless constructor, an already attached handle means there is
			// nothing to create.
			if (Handle != IntPtr.Zero)
				return;

			if (GetType () != typeof (MapInfo)) {
				// p0 is passed as a JValue built from its wrapper, so the Java constructor
				// receives the underlying Java MapInfo object.
				SetHandle (
						JNIEnv.StartCreateInstance (GetType (), "(Lus/sollanex/me/MapInfo;)V", new JValue (p0)),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, "(Lus/sollanex/me/MapInfo;)V", new JValue (p0));
				return;
			}

			if (id_ctor_Lus_sollanex_me_MapInfo_ == IntPtr.Zero)
				id_ctor_Lus_sollanex_me_MapInfo_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Lus/sollanex/me/MapInfo;)V");
			SetHandle (
					JNIEnv.StartCreateInstance (class_ref, id_ctor_Lus_sollanex_me_MapInfo_, new JValue (p0)),
					JniHandleOwnership.TransferLocalRef);

			// The same argument is passed again because FinishCreateInstance is the call that
			// actually invokes the constructor on the allocated object.
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Lus_sollanex_me_MapInfo_, new JValue (p0));
		}

	}
}
