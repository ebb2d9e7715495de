/*
 * Exposes a Java enum from the marker package to .NET through JNI, so managed code can look up a
 * constant by name, list all constants, or read the two named constants directly. Every member
 * reaches the Java class through class_ref, then caches a method or field ID in a static field on
 * first use and reuses it afterward. Java local references returned by these calls are handed over
 * with TransferLocalRef, so the wrapper takes ownership and releases them.
 */
using System;
using Android.Runtime;

namespace US.Sollanex.ME.Markers
{
	// Metadata.xml XPath class reference: path="/api/package[@name='us.sollanex.me.markers']/class[@name='MarkerRotationType']"
	[global::Android.Runtime.Register ("us/sollanex/me/markers/MarkerRotationType", DoNotGenerateAcw=true)]
	public sealed class MarkerRotationType : global::Java.Lang.Enum {
		/// <summary>
		/// Cached class handle that FindClass fills in on the first access to class_ref and reuses
		/// afterward.
		/// </summary>
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("us/sollanex/me/markers/MarkerRotationType", ref java_class_handle);
			}
		}
	
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}
	
		protected override global::System.Type ThresholdType {
			get { return typeof (MarkerRotationType); }
		}
	
		static IntPtr id_valueOf_Ljava_lang_String_;
	
		/// <summary>
		/// Wraps an existing Java object handle; transfer states who owns and must release that
		/// reference.
		/// </summary>
		internal MarkerRotationType (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	
		// Metadata.xml XPath method reference: path="/api/package[@name='us.sollanex.me.markers']/class[@name='MarkerRotationType']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("valueOf", "(Ljava/lang/String;)Lus/sollanex/me/markers/MarkerRotationType;", "")]
		public static unsafe global::US.Sollanex.ME.Markers.MarkerRotationType ValueOf (string p0)
		{
			// IntPtr.Zero means the ID has not been looked up yet, so the lookup runs only on the
			// first call.
			if (id_valueOf_Ljava_lang_String_ == IntPtr.Zero)
				id_valueOf_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "valueOf", "(Ljava/lang/String;)Lus/sollanex/me/markers/MarkerRotationType;");
			// The string becomes a JNI local reference that the finally block deletes whether or
			// not the call throws.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				// A name with no matching constant makes Java's valueOf throw, which surfaces here
				// as an exception.
				return Java.Lang.Object.GetObject<global::US.Sollanex.ME.Markers.MarkerRotationType> (JNIEnv.CallStaticObjectMethod  (class_ref, id_valueOf_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}
	
		static IntPtr id_values;
		// Metadata.xml XPath method reference: path="/api/package[@name='us.sollanex.me.markers']/class[@name='MarkerRotationType']/method[@name='values' and count(parameter)=0]"
		[Register ("values", "()[Lus/sollanex/me/markers/MarkerRotationType;", "")]
		public static unsafe global::US.Sollanex.ME.Markers.MarkerRotationType[] Values ()
		{
			if (id_values == IntPtr.Zero)
				id_values = JNIEnv.GetStaticMethodID (class_ref, "values", "()[Lus/sollanex/me/markers/MarkerRotationType;");
			// GetArray copies the Java array into a managed array of the given element type and
			// takes ownership of the array reference.
			return (MarkerRotationType[]) JNIEnv.GetArray (JNIEnv.CallStaticObjectMethod  (class_ref, id_values), JniHandleOwnership.TransferLocalRef, typeof (global::US.Sollanex.ME.Markers.MarkerRotationType));
		}
	
		static IntPtr id_kMarkerRotationScreenEdgeAligned;
		// Metadata.xml XPath field reference: path="/api/package[@name='us.sollanex.me.markers']/class[@name='MarkerRotationType']/field[@name='kMarkerRotationScreenEdgeAligned']"
		[Register ("kMarkerRotationScreenEdgeAligned")]
		public static US.Sollanex.ME.Markers.MarkerRotationType KMarkerRotationScreenEdgeAligned {
			get {
				// Field IDs are cached like method IDs, but each getter call reads the static
				// field again and wraps the result.
				if (id_kMarkerRotationScreenEdgeAligned == IntPtr.Zero)
					id_kMarkerRotationScreenEdgeAligned = JNIEnv.GetStaticFieldID (class_ref, "kMarkerRotationScreenEdgeAligned", "Lus/sollanex/me/markers/MarkerRotationType;");
				return Java.Lang.Object.GetObject<US.Sollanex.ME.Markers.MarkerRotationType> (JNIEnv.GetStaticObjectField (class_ref, id_kMarkerRotationScreenEdgeAligned), JniHandleOwnership.TransferLocalRef);
			}
		}
	
		static IntPtr id_kMarkerRotationTrueNorthAligned;
		// Metadata.xml XPath field reference: path="/api/package[@name='us.sollanex.me.markers']/class[@name='MarkerRotationType']/field[@name='kMarkerRotationTrueNorthAligned']"
		[Register ("kMarkerRotationTrueNorthAligned")]
		public static US.Sollanex.ME.Markers.MarkerRotationType KMarkerRotationTrueNorthAligned {
			get {
				if (id_kMarkerRotationTrueNorthAligned == IntPtr.Zero)
					id_kMarkerRotationTrueNorthAligned = JNIEnv.GetStaticFieldID (class_ref, "kMarkerRotationTrueNorthAligned", "Lus/sollanex/me/markers/MarkerRotationType;");
				// Same pattern as the other constant, with its own cached field ID.
				return Java.Lang.Object.GetObject<US.Sollanex.ME.Markers.MarkerRotationType> (JNIEnv.GetStaticObjectField (class_ref, id_kMarkerRotationTrueNorthAligned), JniHandleOwnership.TransferLocalRef);
			}
		}
	
	}
}
