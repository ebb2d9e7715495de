/*
 * Wraps a Java map-info object for dynamic markers, a subtype of MapInfo, and exposes its
 * delegate, fade and hit-testing fields as C# properties read and written through JNI. Field IDs
 * are looked up on first use against class_ref and cached in statics. Object fields pass as
 * temporary local references, while boolean and double fields are copied directly. A new instance
 * can be created with no arguments or from another DynamicMarkerMapInfo, and every property then
 * operates on that instance's Handle.
 */
using System;
using Android.Runtime;

namespace US.Sollanex.ME.Markers
{
	// Metadata.xml XPath class reference: path="/android-sources/package[@name='us.sollanex.me.markers']/class[@name='DynamicMarkerMapInfo']"
	[global::Android.Runtime.Register ("us/sollanex/me/markers/DynamicMarkerMapInfo", DoNotGenerateAcw=true)]
	public sealed class DynamicMarkerMapInfo : US.Sollanex.ME.MapInfo
	{

		/// <summary>
		/// Field ID for delegate. Its descriptor names the Java interface, which the property
		/// exposes as IDynamicMarkerMapDelegate.
		/// </summary>
		static IntPtr delegate_jfieldId;

		// Metadata.xml XPath field reference: path="/android-sources/package[@name='us.sollanex.me.markers']/class[@name='DynamicMarkerMapInfo']/field[@name='delegate']"
		[Register ("delegate")]
		public US.Sollanex.ME.Markers.IDynamicMarkerMapDelegate Delegate {
			get {
				if (delegate_jfieldId == IntPtr.Zero)
					delegate_jfieldId = JNIEnv.GetFieldID (class_ref, "delegate", "Lus/sollanex/me/markers/DynamicMarkerMapDelegate;");
				// The returned local reference is resolved to a managed object of the interface
				// type, which takes ownership of it.
				return global::Java.Lang.Object.GetObject<US.Sollanex.ME.Markers.IDynamicMarkerMapDelegate> (JNIEnv.GetObjectField (Handle, delegate_jfieldId), JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (delegate_jfieldId == IntPtr.Zero)
					delegate_jfieldId = JNIEnv.GetFieldID (class_ref, "delegate", "Lus/sollanex/me/markers/DynamicMarkerMapDelegate;");
				// The value's handle becomes a temporary local reference, released in finally once
				// the Java field holds it, even if SetField fails.
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					JNIEnv.SetField (Handle, delegate_jfieldId, native_value);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		static IntPtr fadeEnabled_jfieldId;

		// Metadata.xml XPath field reference: path="/android-sources/package[@name='us.sollanex.me.markers']/class[@name='DynamicMarkerMapInfo']/field[@name='fadeEnabled']"
		[Register ("fadeEnabled")]
		public bool FadeEnabled {
			get {
				if (fadeEnabled_jfieldId == IntPtr.Zero)
					fadeEnabled_jfieldId = JNIEnv.GetFieldID (class_ref, "fadeEnabled", "Z");
				// Z is JNI's boolean code, so the value is read straight from the field with
				// nothing to release.
				return JNIEnv.GetBooleanField (Handle, fadeEnabled_jfieldId);
			}
			set {
				if (fadeEnabled_jfieldId == IntPtr.Zero)
					fadeEnabled_jfieldId = JNIEnv.GetFieldID (class_ref, "fadeEnabled", "Z");
				JNIEnv.SetField (Handle, fadeEnabled_jfieldId, value);
			}
		}

		static IntPtr fadeInTime_jfieldId;

		// Metadata.xml XPath field reference: path="/android-sources/package[@name='us.sollanex.me.markers']/class[@name='DynamicMarkerMapInfo']/field[@name='fadeInTime']"
		[Register ("fadeInTime")]
		public double FadeInTime {
			get {
				if (fadeInTime_jfieldId == IntPtr.Zero)
					fadeInTime_jfieldId = JNIEnv.GetFieldID (class_ref, "fadeInTime", "D");
				return JNIEnv.GetDoubleField (Handle, fadeInTime_jfieldId);
			}
			set {
				if (fadeInTime_jfieldId == IntPtr.Zero)
					fadeInTime_jfieldId = JNIEnv.GetFieldID (class_ref, "fadeInTime", "D");
				JNIEnv.SetField (Handle, fadeInTime_jfieldId, value);
			}
		}

		/// <summary>
		/// Cached ID for fadeOutTime, resolved the same way as fadeInTime.
		/// </summary>
		static IntPtr fadeOutTime_jfieldId;

		// Metadata.xml XPath field reference: path="/android-sources/package[@name='us.sollanex.me.markers']/class[@name='DynamicMarkerMapInfo']/field[@name='fadeOutTime']"
		[Register ("fadeOutTime")]
		public double FadeOutTime {
			get {
				if (fadeOutTime_jfieldId == IntPtr.Zero)
					fadeOutTime_jfieldId = JNIEnv.GetFieldID (class_ref, "fadeOutTime", "D");
				return JNIEnv.GetDoubleField (Handle, fadeOutTime_jfieldId);
			}
			set {
				if (fadeOutTime_jfieldId == IntPtr.Zero)
					fadeOutTime_jfieldId = JNIEnv.GetFieldID (class_ref, "fadeOutTime", "D");
				JNIEnv.SetField (Handle, fadeOutTime_jfieldId, value);
			}
		}

		static IntPtr hitTestingEnabled_jfieldId;

		// Metadata.xml XPath field reference: path="/android-sources/package[@name='us.sollanex.me.markers']/class[@name='DynamicMarkerMapInfo']/field[@name='hitTestingEnabled']"
		[Register ("hitTestingEnabled")]
		public bool HitTestingEnabled {
			get {
				if (hitTestingEnabled_jfieldId == IntPtr.Zero)
					hitTestingEnabled_jfieldId = JNIEnv.GetFieldID (class_ref, "hitTestingEnabled", "Z");
				// Read directly as a boolean, like FadeEnabled.
				return JNIEnv.GetBooleanField (Handle, hitTestingEnabled_jfieldId);
			}
			set {
				if (hitTestingEnabled_jfieldId == IntPtr.Zero)
					hitTestingEnabled_jfieldId = JNIEnv.GetFieldID (class_ref, "hitTestingEnabled", "Z");
				JNIEnv.SetField (Handle, hitTestingEnabled_jfieldId, value);
			}
		}

		internal static IntPtr class_ref {
			get {
				// The lookup uses this class rather than the MapInfo base, and its reference is
				// cached in java_class_handle after the first FindClass.
				return JNIEnv.FindClass ("us/sollanex/me/markers/DynamicMarkerMapInfo", ref java_class_handle);
			}
		}

		/// <summary>
		/// Tells the Java.Lang.Object base which Java class and managed type this wrapper binds.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (DynamicMarkerMapInfo); }
		}

		internal static IntPtr java_class_handle;

		/// <summary>
		/// Wraps an existing Java reference, and transfer says whether this wrapper takes ownership
		/// of it.
		/// </summary>
		internal DynamicMarkerMapInfo (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Method ID of the no-argument Java constructor, cached after the first construction.
		/// </summary>
		static IntPtr id_ctor;
		// Metadata.xml XPath constructor reference: path="/android-sources/package[@name='us.sollanex.me.markers']/class[@name='DynamicMarkerMapInfo']/constructor[@name='DynamicMarkerMapInfo' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public DynamicMarkerMapInfo () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A Handle that is already set means a Java object exists for this wrapper, so nothing
			// more is created.
			if (Handle != IntPtr.Zero)
				return;

			if (GetType () != typeof (DynamicMarkerMapInfo)) {
				SetHandle (global::Android.Runtime.JNIEnv.StartCreateInstance (GetType (), "()V"),
						JniHandleOwnership.TransferLocalRef);
				global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle, "()V");
				return;
			}

			// The ID is looked up once. SetHandle then takes over the new object's local
			// reference, and FinishCreateInstance completes construction on it.
			if (id_ctor == IntPtr.Zero)
				id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
			SetHandle (global::Android.Runtime.JNIEnv.StartCreateInstance (class_ref, id_ctor), JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor);
		}

		/// <summary>
		/// Method ID of the constructor that takes another DynamicMarkerMapInfo.
		/// </summary>
		static IntPtr id_ctor_Lus_sollanex_me_markers_DynamicMarkerMapInfo_;
		// Metadata.xml XPath constructor reference: path="/android-sources/package[@name='us.sollanex.me.markers']/class[@name='DynamicMarkerMapInfo']/constructor[@name='DynamicMarkerMapInfo' and count(parameter)=1 and parameter[1][@type='us.sollanex.me.markers.DynamicMarkerMapInfo']]"
		[Register (".ctor", "(Lus/sollanex/me/markers/DynamicMarkerMapInfo;)V", "")]
		public unsafe DynamicMarkerMapInfo (US.Sollanex.ME.Markers.DynamicMarkerMapInfo p0) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			// The source object is passed as its Java handle in a one-element JValue array on the
			// stack.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			if (GetType () != typeof (DynamicMarkerMapInfo)) {
				SetHandle (global::Android.Runtime.JNIEnv.StartCreateInstance (GetType (), "(Lus/sollanex/me/markers/DynamicMarkerMapInfo;)V", __args),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, "(Lus/sollanex/me/markers/DynamicMarkerMapInfo;)V", __args);
				return;
			}

			// Same one-time ID lookup and two-step creation as the no-argument constructor, now
			// with the source object as argument.
			if (id_ctor_Lus_sollanex_me_markers_DynamicMarkerMapInfo_ == IntPtr.Zero)
				id_ctor_Lus_sollanex_me_markers_DynamicMarkerMapInfo_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Lus/sollanex/me/markers/DynamicMarkerMapInfo;)V");
			SetHandle (global::Android.Runtime.JNIEnv.StartCreateInstance (class_ref, id_ctor_Lus_sollanex_me_markers_DynamicMarkerMapInfo_, __args),
					JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Lus_sollanex_me_markers_DynamicMarkerMapInfo_, __args);
		}

	}
}
