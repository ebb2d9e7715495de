/*
 * Wraps the Java enum MapContentType so it can be used from C#. Its two constants are named
 * kZoomDependent and kZoomIndependent. The static properties read those constants, ValueOf maps a
 * name to a constant, and Values lists them all. Each of these goes through the cached class
 * reference class_ref and a JNI ID that is resolved on first use and then stored in a static
 * field.
 */
using System;
using Android.Runtime;

namespace US.Sollanex.ME {
	/// <java-name>
	/// us/sollanex/me/MapContentType
	/// </java-name>
	[global::Android.Runtime.Register("us/sollanex/me/MapContentType", DoNotGenerateAcw=true)]
	public sealed class MapContentType : global::Java.Lang.Enum {
		/// <summary>
		/// Holds IntPtr.Zero until KZoomDependent is first read; after that the resolved field ID
		/// is reused.
		/// </summary>
		static IntPtr kZoomDependent_jfieldId;

		/// <java-name>
		/// kZoomDependent
		/// </java-name>
		[global::Android.Runtime.Register ("kZoomDependent")]
		public static global::US.Sollanex.ME.MapContentType KZoomDependent {
			get {
				if (kZoomDependent_jfieldId == IntPtr.Zero)
					kZoomDependent_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "kZoomDependent", "Lus/sollanex/me/MapContentType;");
				// The static field is read again on each access and wrapped, with the wrapper
				// owning the local reference.
				return global::Java.Lang.Object.GetObject<US.Sollanex.ME.MapContentType> (JNIEnv.GetStaticObjectField (class_ref, kZoomDependent_jfieldId), JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Uses the same first-use caching as kZoomDependent_jfieldId, but for the other constant.
		/// </summary>
		static IntPtr kZoomIndependent_jfieldId;

		/// <java-name>
		/// kZoomIndependent
		/// </java-name>
		[global::Android.Runtime.Register ("kZoomIndependent")]
		public static global::US.Sollanex.ME.MapContentType KZoomIndependent {
			get {
				if (kZoomIndependent_jfieldId == IntPtr.Zero)
					kZoomIndependent_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "kZoomIndependent", "Lus/sollanex/me/MapContentType;");
				return global::Java.Lang.Object.GetObject<US.Sollanex.ME.MapContentType> (JNIEnv.GetStaticObjectField (class_ref, kZoomIndependent_jfieldId), JniHandleOwnership.TransferLocalRef);
			}
		}
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				// Fills java_class_handle on the first call, so later accesses skip the lookup by
				// class name.
				return JNIEnv.FindClass ("us/sollanex/me/MapContentType", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		/// <summary>
		/// Gives the base class MapContentType as the managed type for this wrapper.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return typeof (MapContentType); }
		}

		/// <summary>
		/// Internal, so code outside this assembly cannot create instances; it only wraps an
		/// existing Java reference under the given ownership.
		/// </summary>
		internal MapContentType (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		static IntPtr id_valueOf_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='us.sollanex.me']/enum[@name='MapContentType']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("valueOf", "(Ljava/lang/String;)Lus/sollanex/me/MapContentType;", "")]
		
		public static unsafe global::US.Sollanex.ME.MapContentType ValueOf (string p0)
		{
			// The method ID is resolved only on the first call and reused on later ones.
			if (id_valueOf_Ljava_lang_String_ == IntPtr.Zero)
				id_valueOf_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "valueOf", "(Ljava/lang/String;)Lus/sollanex/me/MapContentType;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				// A single stack-allocated JValue holds the one string argument for the JNI call.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				return global::Java.Lang.Object.GetObject<US.Sollanex.ME.MapContentType> (JNIEnv.CallStaticObjectMethod  (class_ref, id_valueOf_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
			} finally {
				// Deletes the local string reference whether valueOf returns normally or throws.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		static IntPtr id_values;
		// Metadata.xml XPath method reference: path="/api/package[@name='us.sollanex.me']/enum[@name='MapContentType']/method[@name='values' and count(parameter)=0]"
		[global::Android.Runtime.Register ("values", "()[Lus/sollanex/me/MapContentType;", "")]
		
		public static global::US.Sollanex.ME.MapContentType[] Values ()
		{
			if (id_values == IntPtr.Zero)
				id_values = JNIEnv.GetStaticMethodID (class_ref, "values", "()[Lus/sollanex/me/MapContentType;");
			// Each call goes into Java and builds a new managed array holding the constants.
			return (US.Sollanex.ME.MapContentType[]) JNIEnv.GetArray (JNIEnv.CallStaticObjectMethod  (class_ref, id_values), JniHandleOwnership.TransferLocalRef, typeof (US.Sollanex.ME.MapContentType));
		}

	}
}
