/*
 * Exposes the fields of a Java marker object to C# as properties, reading and writing each field
 * through JNI on the wrapped instance's Handle. Every property follows one pattern. A static field
 * ID is looked up on first use against the class from class_ref and reused afterwards.
 * Object-valued fields cross as local references that are either handed to a wrapper or released.
 * Primitive fields such as booleans and floats are read and written directly. An instance either
 * wraps an existing Java reference or creates a new Java object from a DynamicMarker, and every
 * property call then works on that object.
 */
using System;
using Android.Runtime;

namespace US.Sollanex.ME.Markers
{
	// Metadata.xml XPath class reference: path="/android-sources/package[@name='us.sollanex.me.markers']/class[@name='DynamicMarkerInternal']"
	[global::Android.Runtime.Register ("us/sollanex/me/markers/DynamicMarkerInternal", DoNotGenerateAcw=true)]
	public sealed class DynamicMarkerInternal : global::Java.Lang.Object
	{

		/// <summary>
		/// JNI field ID for anchorPoint, zero until the first get or set looks it up. It is static
		/// because a field ID belongs to the class, not to one object, so all instances share it.
		/// </summary>
		static IntPtr anchorPoint_jfieldId;

		// Metadata.xml XPath field reference: path="/android-sources/package[@name='us.sollanex.me.markers']/class[@name='DynamicMarkerInternal']/field[@name='anchorPoint']"
		[Register ("anchorPoint")]
		public global::Android.Graphics.PointF AnchorPoint {
			// The descriptor Landroid/graphics/PointF; must match the Java field's declared type
			// exactly, or GetFieldID finds no field.
			get {
				if (anchorPoint_jfieldId == IntPtr.Zero)
					anchorPoint_jfieldId = JNIEnv.GetFieldID (class_ref, "anchorPoint", "Landroid/graphics/PointF;");
				// GetObjectField returns a fresh local reference. TransferLocalRef makes the
				// PointF wrapper, not this getter, responsible for releasing it.
				return global::Java.Lang.Object.GetObject<global::Android.Graphics.PointF> (JNIEnv.GetObjectField (Handle, anchorPoint_jfieldId), JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (anchorPoint_jfieldId == IntPtr.Zero)
					anchorPoint_jfieldId = JNIEnv.GetFieldID (class_ref, "anchorPoint", "Landroid/graphics/PointF;");
				// The value becomes a temporary local reference. Once SetField stores it, the Java
				// field holds its own reference, so the temporary is deleted in finally even if
				// SetField throws, which keeps repeated sets from filling the local reference
				// table.
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					JNIEnv.SetField (Handle, anchorPoint_jfieldId, native_value);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Cached field ID for bitmapSimple, resolved lazily like every other field ID in this
		/// class.
		/// </summary>
		static IntPtr bitmapSimple_jfieldId;

		// Metadata.xml XPath field reference: path="/android-sources/package[@name='us.sollanex.me.markers']/class[@name='DynamicMarkerInternal']/field[@name='bitmapSimple']"
		[Register ("bitmapSimple")]
		public US.Sollanex.ME.BitmapSimple BitmapSimple {
			get {
				if (bitmapSimple_jfieldId == IntPtr.Zero)
					bitmapSimple_jfieldId = JNIEnv.GetFieldID (class_ref, "bitmapSimple", "Lus/sollanex/me/BitmapSimple;");
				// Wraps the returned local reference as a BitmapSimple and passes ownership of
				// that reference to the wrapper.
				return global::Java.Lang.Object.GetObject<US.Sollanex.ME.BitmapSimple> (JNIEnv.GetObjectField (Handle, bitmapSimple_jfieldId), JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (bitmapSimple_jfieldId == IntPtr.Zero)
					bitmapSimple_jfieldId = JNIEnv.GetFieldID (class_ref, "bitmapSimple", "Lus/sollanex/me/BitmapSimple;");
				// Same temporary-reference pattern as AnchorPoint: converted, stored in the field,
				// then released in finally.
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					JNIEnv.SetField (Handle, bitmapSimple_jfieldId, native_value);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		static IntPtr cachedImageName_jfieldId;

		// Metadata.xml XPath field reference: path="/android-sources/package[@name='us.sollanex.me.markers']/class[@name='DynamicMarkerInternal']/field[@name='cachedImageName']"
		[Register ("cachedImageName")]
		public string CachedImageName {
			get {
				if (cachedImageName_jfieldId == IntPtr.Zero)
					cachedImageName_jfieldId = JNIEnv.GetFieldID (class_ref, "cachedImageName", "Ljava/lang/String;");
				// Strings are not wrapped. GetString copies the Java string into a managed string,
				// and TransferLocalRef lets it dispose of the local reference it was given.
				return JNIEnv.GetString (JNIEnv.GetObjectField (Handle, cachedImageName_jfieldId), JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (cachedImageName_jfieldId == IntPtr.Zero)
					cachedImageName_jfieldId = JNIEnv.GetFieldID (class_ref, "cachedImageName", "Ljava/lang/String;");
				// NewString builds a new Java string from the managed value and returns a local
				// reference, which can be deleted once the field holds the string.
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					JNIEnv.SetField (Handle, cachedImageName_jfieldId, native_value);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		static IntPtr compressTexture_jfieldId;

		// Metadata.xml XPath field reference: path="/android-sources/package[@name='us.sollanex.me.markers']/class[@name='DynamicMarkerInternal']/field[@name='compressTexture']"
		[Register ("compressTexture")]
		public bool CompressTexture {
			get {
				if (compressTexture_jfieldId == IntPtr.Zero)
					compressTexture_jfieldId = JNIEnv.GetFieldID (class_ref, "compressTexture", "Z");
				return JNIEnv.GetBooleanField (Handle, compressTexture_jfieldId);
			}
			set {
				if (compressTexture_jfieldId == IntPtr.Zero)
					compressTexture_jfieldId = JNIEnv.GetFieldID (class_ref, "compressTexture", "Z");
				JNIEnv.SetField (Handle, compressTexture_jfieldId, value);
			}
		}

		/// <summary>
		/// Cached ID for hitTestSize, a PointF field handled like anchorPoint and offset.
		/// </summary>
		static IntPtr hitTestSize_jfieldId;

		// Metadata.xml XPath field reference: path="/android-sources/package[@name='us.sollanex.me.markers']/class[@name='DynamicMarkerInternal']/field[@name='hitTestSize']"
		[Register ("hitTestSize")]
		public global::Android.Graphics.PointF HitTestSize {
			get {
				if (hitTestSize_jfieldId == IntPtr.Zero)
					hitTestSize_jfieldId = JNIEnv.GetFieldID (class_ref, "hitTestSize", "Landroid/graphics/PointF;");
				return global::Java.Lang.Object.GetObject<global::Android.Graphics.PointF> (JNIEnv.GetObjectField (Handle, hitTestSize_jfieldId), JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (hitTestSize_jfieldId == IntPtr.Zero)
					hitTestSize_jfieldId = JNIEnv.GetFieldID (class_ref, "hitTestSize", "Landroid/graphics/PointF;");
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					JNIEnv.SetField (Handle, hitTestSize_jfieldId, native_value);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Cached ID for location. Its descriptor names the Java Location class, so the getter
		/// wraps the reference as the managed Location type.
		/// </summary>
		static IntPtr location_jfieldId;

		// Metadata.xml XPath field reference: path="/android-sources/package[@name='us.sollanex.me.markers']/class[@name='DynamicMarkerInternal']/field[@name='location']"
		[Register ("location")]
		public US.Sollanex.ME.Location Location {
			get {
				if (location_jfieldId == IntPtr.Zero)
					location_jfieldId = JNIEnv.GetFieldID (class_ref, "location", "Lus/sollanex/me/Location;");
				return global::Java.Lang.Object.GetObject<US.Sollanex.ME.Location> (JNIEnv.GetObjectField (Handle, location_jfieldId), JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (location_jfieldId == IntPtr.Zero)
					location_jfieldId = JNIEnv.GetFieldID (class_ref, "location", "Lus/sollanex/me/Location;");
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					JNIEnv.SetField (Handle, location_jfieldId, native_value);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		static IntPtr name_jfieldId;

		// Metadata.xml XPath field reference: path="/android-sources/package[@name='us.sollanex.me.markers']/class[@name='DynamicMarkerInternal']/field[@name='name']"
		[Register ("name")]
		public string Name {
			get {
				if (name_jfieldId == IntPtr.Zero)
					name_jfieldId = JNIEnv.GetFieldID (class_ref, "name", "Ljava/lang/String;");
				// Same string handling as CachedImageName: copied into a managed string, local
				// reference given up.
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

		/// <summary>
		/// Cached ID for offset, another PointF field with the same reference handling as
		/// anchorPoint.
		/// </summary>
		static IntPtr offset_jfieldId;

		// Metadata.xml XPath field reference: path="/android-sources/package[@name='us.sollanex.me.markers']/class[@name='DynamicMarkerInternal']/field[@name='offset']"
		[Register ("offset")]
		public global::Android.Graphics.PointF Offset {
			get {
				if (offset_jfieldId == IntPtr.Zero)
					offset_jfieldId = JNIEnv.GetFieldID (class_ref, "offset", "Landroid/graphics/PointF;");
				return global::Java.Lang.Object.GetObject<global::Android.Graphics.PointF> (JNIEnv.GetObjectField (Handle, offset_jfieldId), JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (offset_jfieldId == IntPtr.Zero)
					offset_jfieldId = JNIEnv.GetFieldID (class_ref, "offset", "Landroid/graphics/PointF;");
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					JNIEnv.SetField (Handle, offset_jfieldId, native_value);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		static IntPtr rotation_jfieldId;

		// Metadata.xml XPath field reference: path="/android-sources/package[@name='us.sollanex.me.markers']/class[@name='DynamicMarkerInternal']/field[@name='rotation']"
		[Register ("rotation")]
		public float Rotation {
			get {
				if (rotation_jfieldId == IntPtr.Zero)
					rotation_jfieldId = JNIEnv.GetFieldID (class_ref, "rotation", "F");
				// F is the JNI code for float. The value is returned as stored, with no conversion
				// or range check.
				return JNIEnv.GetFloatField (Handle, rotation_jfieldId);
			}
			set {
				if (rotation_jfieldId == IntPtr.Zero)
					rotation_jfieldId = JNIEnv.GetFieldID (class_ref, "rotation", "F");
				JNIEnv.SetField (Handle, rotation_jfieldId, value);
			}
		}

		/// <summary>
		/// rotationType is declared as an object type, not an int, so it is read as a reference and
		/// wrapped rather than fetched with a primitive getter.
		/// </summary>
		static IntPtr rotationType_jfieldId;

		// Metadata.xml XPath field reference: path="/android-sources/package[@name='us.sollanex.me.markers']/class[@name='DynamicMarkerInternal']/field[@name='rotationType']"
		[Register ("rotationType")]
		public US.Sollanex.ME.Markers.MarkerRotationType RotationType {
			get {
				if (rotationType_jfieldId == IntPtr.Zero)
					rotationType_jfieldId = JNIEnv.GetFieldID (class_ref, "rotationType", "Lus/sollanex/me/markers/MarkerRotationType;");
				// The local reference goes to the MarkerRotationType wrapper under
				// TransferLocalRef.
				return global::Java.Lang.Object.GetObject<US.Sollanex.ME.Markers.MarkerRotationType> (JNIEnv.GetObjectField (Handle, rotationType_jfieldId), JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (rotationType_jfieldId == IntPtr.Zero)
					rotationType_jfieldId = JNIEnv.GetFieldID (class_ref, "rotationType", "Lus/sollanex/me/markers/MarkerRotationType;");
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					JNIEnv.SetField (Handle, rotationType_jfieldId, native_value);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		static IntPtr weight_jfieldId;

		// Metadata.xml XPath field reference: path="/android-sources/package[@name='us.sollanex.me.markers']/class[@name='DynamicMarkerInternal']/field[@name='weight']"
		[Register ("weight")]
		public float Weight {
			get {
				if (weight_jfieldId == IntPtr.Zero)
					weight_jfieldId = JNIEnv.GetFieldID (class_ref, "weight", "F");
				// Weight is a plain float field, read and written without any reference to
				// release.
				return JNIEnv.GetFloatField (Handle, weight_jfieldId);
			}
			set {
				if (weight_jfieldId == IntPtr.Zero)
					weight_jfieldId = JNIEnv.GetFieldID (class_ref, "weight", "F");
				JNIEnv.SetField (Handle, weight_jfieldId, value);
			}
		}

		/// <summary>
		/// FindClass caches the class reference in java_class_handle after the first lookup, so
		/// later calls reuse it. Every field ID and constructor ID in this class is resolved
		/// against this class.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("us/sollanex/me/markers/DynamicMarkerInternal", ref java_class_handle);
			}
		}

		/// <summary>
		/// ThresholdClass and ThresholdType tell the Java.Lang.Object base which Java class and
		/// managed type this wrapper binds.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (DynamicMarkerInternal); }
		}

		/// <summary>
		/// Backing store for class_ref, zero until the first lookup.
		/// </summary>
		internal static IntPtr java_class_handle;

		/// <summary>
		/// Wraps a Java object that already exists. transfer decides whether this wrapper takes
		/// over the given reference or leaves it with the caller.
		/// </summary>
		internal DynamicMarkerInternal (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Method ID of &lt;init&gt;(DynamicMarker), looked up once and reused for every new
		/// instance.
		/// </summary>
		static IntPtr id_ctor_Lus_sollanex_me_markers_DynamicMarker_;
		// Metadata.xml XPath constructor reference: path="/android-sources/package[@name='us.sollanex.me.markers']/class[@name='DynamicMarkerInternal']/constructor[@name='DynamicMarkerInternal' and count(parameter)=1 and parameter[1][@type='us.sollanex.me.markers.DynamicMarker']]"
		[Register (".ctor", "(Lus/sollanex/me/markers/DynamicMarker;)V", "")]
		public unsafe DynamicMarkerInternal (US.Sollanex.ME.Markers.DynamicMarker p0) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero Handle means a Java object is already attached to this wrapper, so no
			// second one is created.
			if (Handle != IntPtr.Zero)
				return;

			// The single argument is packed into a stack-allocated JValue array, and JValue(p0)
			// carries the Java handle of the DynamicMarker wrapper.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			if (GetType () != typeof (DynamicMarkerInternal)) {
				SetHandle (global::Android.Runtime.JNIEnv.StartCreateInstance (GetType (), "(Lus/sollanex/me/markers/DynamicMarker;)V", __args),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, "(Lus/sollanex/me/markers/DynamicMarker;)V", __args);
				return;
			}

			// Creation is split between two calls. SetHandle takes over the local reference
			// returned by StartCreateInstance. FinishCreateInstance then completes construction on
			// that handle with the same constructor ID and arguments.
			if (id_ctor_Lus_sollanex_me_markers_DynamicMarker_ == IntPtr.Zero)
				id_ctor_Lus_sollanex_me_markers_DynamicMarker_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Lus/sollanex/me/markers/DynamicMarker;)V");
			SetHandle (global::Android.Runtime.JNIEnv.StartCreateInstance (class_ref, id_ctor_Lus_sollanex_me_markers_DynamicMarker_, __args),
					JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Lus_sollanex_me_markers_DynamicMarker_, __args);
		}

	}
}
