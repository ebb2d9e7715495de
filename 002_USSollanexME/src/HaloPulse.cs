/*
 * Exposes the fields of a Java object of class us/sollanex/me/HaloPulse to C# through JNI, with
 * each property reading or writing one Java field directly on the wrapped instance's Handle. Field
 * IDs are looked up by name and JNI type signature on first access, then cached in static fields
 * shared by all instances. All lookups resolve against the class reference cached in
 * java_class_handle. Object and string setters make a temporary local reference and delete it once
 * the field is written, while the two constructors create and attach the Java instance.
 */
using Android.Runtime;
using Java.Lang;
using System;
namespace US.Sollanex.ME
{
	[global::Android.Runtime.Register ("us/sollanex/me/HaloPulse", DoNotGenerateAcw=true)]
	public sealed class HaloPulse : global::Java.Lang.Object {
		/// <summary>
		/// Zero until the matching property is first used; a JNI field ID stays valid while the
		/// class is loaded, so one lookup serves every instance.
		/// </summary>
		static IntPtr animationDuration_jfieldId;
		static IntPtr fade_jfieldId;
		static IntPtr fadeDelay_jfieldId;
		static IntPtr lineStyle_jfieldId;
		static IntPtr location_jfieldId;
		static IntPtr maxRadius_jfieldId;
		static IntPtr minRadius_jfieldId;
		static IntPtr name_jfieldId;
		static IntPtr repeatDelay_jfieldId;
		static IntPtr segmentCount_jfieldId;
		static IntPtr useWorldSpace_jfieldId;
		static IntPtr zOrder_jfieldId;
		[global::Android.Runtime.Register ("animationDuration")]
		public float AnimationDuration {
			get {
				// Lazy lookup: "F" is the JNI signature for float, and it must match the Java
				// field's declared type or GetFieldID fails.
				if (animationDuration_jfieldId == IntPtr.Zero)
					animationDuration_jfieldId = JNIEnv.GetFieldID (class_ref, "animationDuration", "F");
				// Reads the Java field itself, not a getter, so each call sees the current
				// Java-side value and nothing is cached in managed memory.
				return JNIEnv.GetFloatField (Handle, animationDuration_jfieldId);
			}
			set {
				if (animationDuration_jfieldId == IntPtr.Zero)
					animationDuration_jfieldId = JNIEnv.GetFieldID (class_ref, "animationDuration", "F");
				JNIEnv.SetField (Handle, animationDuration_jfieldId, value);
			}
		}

		[global::Android.Runtime.Register ("fade")]
		public bool Fade {
			get {
				if (fade_jfieldId == IntPtr.Zero)
					fade_jfieldId = JNIEnv.GetFieldID (class_ref, "fade", "Z");
				return JNIEnv.GetBooleanField (Handle, fade_jfieldId);
			}
			set {
				if (fade_jfieldId == IntPtr.Zero)
					fade_jfieldId = JNIEnv.GetFieldID (class_ref, "fade", "Z");
				JNIEnv.SetField (Handle, fade_jfieldId, value);
			}
		}

		[global::Android.Runtime.Register ("fadeDelay")]
		public float FadeDelay {
			get {
				if (fadeDelay_jfieldId == IntPtr.Zero)
					fadeDelay_jfieldId = JNIEnv.GetFieldID (class_ref, "fadeDelay", "F");
				return JNIEnv.GetFloatField (Handle, fadeDelay_jfieldId);
			}
			set {
				if (fadeDelay_jfieldId == IntPtr.Zero)
					fadeDelay_jfieldId = JNIEnv.GetFieldID (class_ref, "fadeDelay", "F");
				JNIEnv.SetField (Handle, fadeDelay_jfieldId, value);
			}
		}

		[global::Android.Runtime.Register ("lineStyle")]
		public global::US.Sollanex.ME.Styles.LineStyle LineStyle {
			get {
				if (lineStyle_jfieldId == IntPtr.Zero)
					lineStyle_jfieldId = JNIEnv.GetFieldID (class_ref, "lineStyle", "Lus/sollanex/me/styles/LineStyle;");
				// GetObjectField returns a new local reference, and TransferLocalRef hands its
				// ownership to GetObject, which wraps it in a managed LineStyle peer.
				return global::Java.Lang.Object.GetObject<global::US.Sollanex.ME.Styles.LineStyle> (JNIEnv.GetObjectField (Handle, lineStyle_jfieldId), JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (lineStyle_jfieldId == IntPtr.Zero)
					lineStyle_jfieldId = JNIEnv.GetFieldID (class_ref, "lineStyle", "Lus/sollanex/me/styles/LineStyle;");
				// ToLocalJniHandle makes a local reference to the peer; the finally deletes it
				// after SetField, because the Java field keeps the object reachable on its own and
				// undeleted local references pile up when setters run in a loop.
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					JNIEnv.SetField (Handle, lineStyle_jfieldId, native_value);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		[global::Android.Runtime.Register ("location")]
		public global::US.Sollanex.ME.Location Location {
			get {
				if (location_jfieldId == IntPtr.Zero)
					location_jfieldId = JNIEnv.GetFieldID (class_ref, "location", "Lus/sollanex/me/Location;");
				// Same ownership rule as LineStyle: the local reference from GetObjectField passes
				// to the Location wrapper.
				return global::Java.Lang.Object.GetObject<global::US.Sollanex.ME.Location> (JNIEnv.GetObjectField (Handle, location_jfieldId), JniHandleOwnership.TransferLocalRef);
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

		[global::Android.Runtime.Register ("maxRadius")]
		public float MaxRadius {
			get {
				if (maxRadius_jfieldId == IntPtr.Zero)
					maxRadius_jfieldId = JNIEnv.GetFieldID (class_ref, "maxRadius", "F");
				return JNIEnv.GetFloatField (Handle, maxRadius_jfieldId);
			}
			set {
				if (maxRadius_jfieldId == IntPtr.Zero)
					maxRadius_jfieldId = JNIEnv.GetFieldID (class_ref, "maxRadius", "F");
				JNIEnv.SetField (Handle, maxRadius_jfieldId, value);
			}
		}

		[global::Android.Runtime.Register ("minRadius")]
		public float MinRadius {
			get {
				if (minRadius_jfieldId == IntPtr.Zero)
					minRadius_jfieldId = JNIEnv.GetFieldID (class_ref, "minRadius", "F");
				return JNIEnv.GetFloatField (Handle, minRadius_jfieldId);
			}
			set {
				if (minRadius_jfieldId == IntPtr.Zero)
					minRadius_jfieldId = JNIEnv.GetFieldID (class_ref, "minRadius", "F");
				JNIEnv.SetField (Handle, minRadius_jfieldId, value);
			}
		}

		[global::Android.Runtime.Register ("name")]
		public string Name {
			get {
				if (name_jfieldId == IntPtr.Zero)
					name_jfieldId = JNIEnv.GetFieldID (class_ref, "name", "Ljava/lang/String;");
				// GetString copies the java.lang.String into a .NET string and, with
				// TransferLocalRef, takes over releasing the local reference.
				return JNIEnv.GetString (JNIEnv.GetObjectField (Handle, name_jfieldId), JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (name_jfieldId == IntPtr.Zero)
					name_jfieldId = JNIEnv.GetFieldID (class_ref, "name", "Ljava/lang/String;");
				// NewString builds a fresh Java string from value; it is a local reference, so it
				// is deleted in the finally once the field holds it.
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					JNIEnv.SetField (Handle, name_jfieldId, native_value);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		[global::Android.Runtime.Register ("repeatDelay")]
		public float RepeatDelay {
			get {
				if (repeatDelay_jfieldId == IntPtr.Zero)
					repeatDelay_jfieldId = JNIEnv.GetFieldID (class_ref, "repeatDelay", "F");
				return JNIEnv.GetFloatField (Handle, repeatDelay_jfieldId);
			}
			set {
				if (repeatDelay_jfieldId == IntPtr.Zero)
					repeatDelay_jfieldId = JNIEnv.GetFieldID (class_ref, "repeatDelay", "F");
				JNIEnv.SetField (Handle, repeatDelay_jfieldId, value);
			}
		}

		[global::Android.Runtime.Register ("segmentCount")]
		public int SegmentCount {
			get {
				if (segmentCount_jfieldId == IntPtr.Zero)
					segmentCount_jfieldId = JNIEnv.GetFieldID (class_ref, "segmentCount", "I");
				// "I" is the JNI signature for a 32-bit int, matching the C# int.
				return JNIEnv.GetIntField (Handle, segmentCount_jfieldId);
			}
			set {
				if (segmentCount_jfieldId == IntPtr.Zero)
					segmentCount_jfieldId = JNIEnv.GetFieldID (class_ref, "segmentCount", "I");
				JNIEnv.SetField (Handle, segmentCount_jfieldId, value);
			}
		}

		[global::Android.Runtime.Register ("useWorldSpace")]
		public bool UseWorldSpace {
			get {
				if (useWorldSpace_jfieldId == IntPtr.Zero)
					useWorldSpace_jfieldId = JNIEnv.GetFieldID (class_ref, "useWorldSpace", "Z");
				return JNIEnv.GetBooleanField (Handle, useWorldSpace_jfieldId);
			}
			set {
				if (useWorldSpace_jfieldId == IntPtr.Zero)
					useWorldSpace_jfieldId = JNIEnv.GetFieldID (class_ref, "useWorldSpace", "Z");
				JNIEnv.SetField (Handle, useWorldSpace_jfieldId, value);
			}
		}

		[global::Android.Runtime.Register ("zOrder")]
		public int ZOrder {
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
		/// Filled by FindClass on first use of class_ref and reused by every field and constructor
		/// lookup afterward.
		/// </summary>
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				// FindClass searches for the class only while java_class_handle is zero and stores
				// the result through the ref argument, so later calls return the cached handle.
				return JNIEnv.FindClass ("us/sollanex/me/HaloPulse", ref java_class_handle);
			}
		}

		/// <summary>
		/// Paired with ThresholdType below, this tells the base Java.Lang.Object which Java class
		/// and managed type this binding corresponds to.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (HaloPulse); }
		}

		/// <summary>
		/// Wraps an existing Java reference; transfer says whether this wrapper takes ownership of
		/// that reference or leaves it with the caller.
		/// </summary>
		internal HaloPulse (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static IntPtr id_ctor;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='us.sollanex.me']/class[@name='HaloPulse']/constructor[@name='HaloPulse' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe HaloPulse () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Returns early when a Java instance is already attached, so a second Java object is
			// not created over it.
			if (Handle != IntPtr.Zero)
				return;

			if (GetType () != typeof (HaloPulse)) {
				SetHandle (
						JNIEnv.StartCreateInstance (GetType (), "()V"),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, "()V");
				return;
			}

			// Cached once per process; "<init>" is JNI's name for a constructor, and "()V" means
			// no arguments and a void return.
			if (id_ctor == IntPtr.Zero)
				id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
			// StartCreateInstance allocates the Java object and SetHandle adopts its local
			// reference before FinishCreateInstance runs the Java constructor, so the managed
			// wrapper is already bound to the object while that constructor executes.
			SetHandle (
					JNIEnv.StartCreateInstance (class_ref, id_ctor),
					JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor);
		}

		static IntPtr id_ctor_Lus_sollanex_me_HaloPulse_;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='us.sollanex.me']/class[@name='HaloPulse']/constructor[@name='HaloPulse' and count(parameter)=1 and parameter[1][@type='us.sollanex.me.HaloPulse']]"
		[Register (".ctor", "(Lus/sollanex/me/HaloPulse;)V", "")]
		public unsafe HaloPulse (global::US.Sollanex.ME.HaloPulse p0) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			// A one-element argument array on the stack carries p0 to the Java constructor; it
			// exists only for the duration of this call.
			JValue* __args = stackalloc JValue [1];
			// The JValue holds p0's Java reference, so p0 must stay alive until
			// FinishCreateInstance has returned.
			__args [0] = new JValue (p0);
			if (GetType () != typeof (HaloPulse)) {
				SetHandle (
						JNIEnv.StartCreateInstance (GetType (), "(Lus/sollanex/me/HaloPulse;)V", __args),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, "(Lus/sollanex/me/HaloPulse;)V", __args);
				return;
			}

			// Looked up separately from the no-argument constructor because its signature takes
			// one us/sollanex/me/HaloPulse argument; the ID is cached in its own static field.
			if (id_ctor_Lus_sollanex_me_HaloPulse_ == IntPtr.Zero)
				id_ctor_Lus_sollanex_me_HaloPulse_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Lus/sollanex/me/HaloPulse;)V");
			SetHandle (
					JNIEnv.StartCreateInstance (class_ref, id_ctor_Lus_sollanex_me_HaloPulse_, __args),
					JniHandleOwnership.TransferLocalRef);
			// Runs the one-argument Java constructor on the object already attached by SetHandle,
			// passing __args so p0 reaches it.
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Lus_sollanex_me_HaloPulse_, __args);
		}
	}
}
