/*
 * Exposes a Java marker object's public fields and its setImage method to C#. Every property reads
 * or writes the Java field directly through JNI, so the wrapper keeps no managed copy and a change
 * made on either side is seen at once by the other. The Java class reference and each field or
 * method ID are looked up on first use and cached in static fields shared by all instances, where
 * a zero value means the lookup has not happened yet.
 */
using System;
using Android.Runtime;

namespace US.Sollanex.ME.Markers
{
	[Register ("us/sollanex/me/markers/MarkerInfo", DoNotGenerateAcw = true)]
	public sealed class MarkerInfo : Java.Lang.Object
	{
		/// <summary>
		/// Cached JNI IDs, each filled by the first accessor that needs it and reused by every
		/// later call on any instance.
		/// </summary>
		static IntPtr id_anchorPoint;
		static IntPtr id_location;
		static IntPtr id_metaData;
		static IntPtr id_minimumLevel;
		static IntPtr id_weight;
		static IntPtr id_ctor;
		static IntPtr id_setImage_Landroid_graphics_Bitmap_;
		/// <summary>
		/// Global class reference, filled by JNIEnv.FindClass through class_ref on its first access
		/// and reused after that.
		/// </summary>
		internal static IntPtr java_class_handle;

		internal static IntPtr class_ref {
			get { return JNIEnv.FindClass ("us/sollanex/me/markers/MarkerInfo", ref java_class_handle); }
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override Type ThresholdType {
			get { return typeof (MarkerInfo); }
		}

		/// <summary>
		/// Wraps an existing Java instance when one reaches C# from Java; transfer says whether
		/// this wrapper takes over the given reference.
		/// </summary>
		internal MarkerInfo (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[Register ("anchorPoint")]
		public Android.Graphics.PointF AnchorPoint {
			get {
				if (id_anchorPoint == IntPtr.Zero)
					id_anchorPoint = JNIEnv.GetFieldID (class_ref, "anchorPoint", "Landroid/graphics/PointF;");
				// GetObjectField returns a local reference, and TransferLocalRef hands it to
				// GetObject so it is released rather than piling up with each read.
				return global::Java.Lang.Object.GetObject<Android.Graphics.PointF> (JNIEnv.GetObjectField (Handle, id_anchorPoint), JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (id_anchorPoint == IntPtr.Zero)
					id_anchorPoint = JNIEnv.GetFieldID (class_ref, "anchorPoint", "Landroid/graphics/PointF;");
				// A temporary local reference to the value is made and then deleted in finally,
				// even if SetField throws; the Java field keeps its own reference to the object.
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					JNIEnv.SetField (Handle, id_anchorPoint, native_value);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		[Register ("location")]
		public US.Sollanex.ME.Location Location {
			get {
				if (id_location == IntPtr.Zero)
					id_location = JNIEnv.GetFieldID (class_ref, "location", "Lus/sollanex/me/Location;");
				return global::Java.Lang.Object.GetObject<US.Sollanex.ME.Location> (JNIEnv.GetObjectField (Handle, id_location), JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (id_location == IntPtr.Zero)
					id_location = JNIEnv.GetFieldID (class_ref, "location", "Lus/sollanex/me/Location;");
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					JNIEnv.SetField (Handle, id_location, native_value);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		[Register ("metaData")]
		public string MetaData {
			get {
				if (id_metaData == IntPtr.Zero)
					id_metaData = JNIEnv.GetFieldID (class_ref, "metaData", "Ljava/lang/String;");
				// The Java string is converted to a managed string, and its local reference is
				// freed by the TransferLocalRef ownership.
				return JNIEnv.GetString (JNIEnv.GetObjectField (Handle, id_metaData), JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (id_metaData == IntPtr.Zero)
					id_metaData = JNIEnv.GetFieldID (class_ref, "metaData", "Ljava/lang/String;");
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					JNIEnv.SetField (Handle, id_metaData, native_value);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		[Register ("minimumLevel")]
		public int MinimumLevel {
			get {
				if (id_minimumLevel == IntPtr.Zero)
					id_minimumLevel = JNIEnv.GetFieldID (class_ref, "minimumLevel", "I");
				// Primitive fields, "I" here and "F" for Weight, come back by value, so there is
				// no local reference to release and no try/finally.
				return JNIEnv.GetIntField (Handle, id_minimumLevel);
			}
			set {
				if (id_minimumLevel == IntPtr.Zero)
					id_minimumLevel = JNIEnv.GetFieldID (class_ref, "minimumLevel", "I");
				JNIEnv.SetField (Handle, id_minimumLevel, value);
			}
		}

		[Register ("weight")]
		public float Weight {
			get {
				if (id_weight == IntPtr.Zero)
					id_weight = JNIEnv.GetFieldID (class_ref, "weight", "F");
				return JNIEnv.GetFloatField (Handle, id_weight);
			}
			set {
				if (id_weight == IntPtr.Zero)
					id_weight = JNIEnv.GetFieldID (class_ref, "weight", "F");
				JNIEnv.SetField (Handle, id_weight, value);
			}
		}

		[Register (".ctor", "()V", "")]
		public unsafe MarkerInfo () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A nonzero handle means this wrapper is already bound to a Java object, so creating a
			// second Java instance must be skipped.
			if (Handle != IntPtr.Zero)
				return;

			if (GetType () != typeof (MarkerInfo)) {
				SetHandle (JNIEnv.StartCreateInstance (GetType (), "()V", new JValue [0]), JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, "()V", new JValue [0]);
				return;
			}

			if (id_ctor == IntPtr.Zero)
				id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
			// Creation is split in two: the object is allocated and its handle stored first, and
			// only then does the Java constructor run, so the wrapper is already registered while
			// constructor code executes.
			SetHandle (JNIEnv.StartCreateInstance (class_ref, id_ctor, new JValue [0]), JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor, new JValue [0]);
		}

		[Register ("setImage", "(Landroid/graphics/Bitmap;)V", "")]
		public unsafe void SetImage (Android.Graphics.Bitmap p0)
		{
			if (id_setImage_Landroid_graphics_Bitmap_ == IntPtr.Zero)
				id_setImage_Landroid_graphics_Bitmap_ = JNIEnv.GetMethodID (class_ref, "setImage", "(Landroid/graphics/Bitmap;)V");
			// The argument block lives on the stack and is valid only for this call; the JValue
			// carries p0's Java handle, not a copy of the bitmap.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			JNIEnv.CallVoidMethod (Handle, id_setImage_Landroid_graphics_Bitmap_, __args);
		}
	}
}
