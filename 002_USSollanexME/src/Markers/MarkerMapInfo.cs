/*
 * Binds a Java marker-map settings object, derived from MapInfo, so C# can read and write its
 * cluster distance, fade and hit-testing flags, image-loading strategy, delegate and marker list.
 * Each property goes straight to the Java field through JNI, with field IDs looked up lazily and
 * cached in statics shared by every instance. Object-valued properties return wrappers around the
 * same Java objects, while the Markers array is copied across the boundary in both directions.
 */
using System;
using Android.Runtime;

namespace US.Sollanex.ME.Markers
{
	[Register ("us/sollanex/me/markers/MarkerMapInfo", DoNotGenerateAcw = true)]
	public sealed class MarkerMapInfo : US.Sollanex.ME.MapInfo
	{
		/// <summary>
		/// Lazily cached JNI IDs; zero means not yet resolved, and once set they are reused for all
		/// instances.
		/// </summary>
		static IntPtr id_clusterDistance;
		static IntPtr id_fadeEnabled;
		static IntPtr id_hitTestingEnabled;
		static IntPtr id_markerImageLoadingStrategy;
		static IntPtr id_markerMapDelegate;
		static IntPtr id_markers;
		static IntPtr id_ctor;
		internal static IntPtr java_class_handle;

		internal static IntPtr class_ref {
			get { return JNIEnv.FindClass ("us/sollanex/me/markers/MarkerMapInfo", ref java_class_handle); }
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override Type ThresholdType {
			get { return typeof (MarkerMapInfo); }
		}

		/// <summary>
		/// Used when a Java MarkerMapInfo is handed to C#; transfer decides whether this wrapper
		/// owns the incoming reference.
		/// </summary>
		internal MarkerMapInfo (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[Register ("clusterDistance")]
		public float ClusterDistance {
			get {
				if (id_clusterDistance == IntPtr.Zero)
					id_clusterDistance = JNIEnv.GetFieldID (class_ref, "clusterDistance", "F");
				return JNIEnv.GetFloatField (Handle, id_clusterDistance);
			}
			set {
				if (id_clusterDistance == IntPtr.Zero)
					id_clusterDistance = JNIEnv.GetFieldID (class_ref, "clusterDistance", "F");
				JNIEnv.SetField (Handle, id_clusterDistance, value);
			}
		}

		[Register ("fadeEnabled")]
		public bool FadeEnabled {
			get {
				if (id_fadeEnabled == IntPtr.Zero)
					id_fadeEnabled = JNIEnv.GetFieldID (class_ref, "fadeEnabled", "Z");
				// JNI "Z" booleans map directly to C# bool, and primitive fields need no local
				// reference handling.
				return JNIEnv.GetBooleanField (Handle, id_fadeEnabled);
			}
			set {
				if (id_fadeEnabled == IntPtr.Zero)
					id_fadeEnabled = JNIEnv.GetFieldID (class_ref, "fadeEnabled", "Z");
				JNIEnv.SetField (Handle, id_fadeEnabled, value);
			}
		}

		[Register ("hitTestingEnabled")]
		public bool HitTestingEnabled {
			get {
				if (id_hitTestingEnabled == IntPtr.Zero)
					id_hitTestingEnabled = JNIEnv.GetFieldID (class_ref, "hitTestingEnabled", "Z");
				return JNIEnv.GetBooleanField (Handle, id_hitTestingEnabled);
			}
			set {
				if (id_hitTestingEnabled == IntPtr.Zero)
					id_hitTestingEnabled = JNIEnv.GetFieldID (class_ref, "hitTestingEnabled", "Z");
				JNIEnv.SetField (Handle, id_hitTestingEnabled, value);
			}
		}

		[Register ("markerImageLoadingStrategy")]
		public MarkerImageLoadingStrategy MarkerImageLoadingStrategy {
			get {
				if (id_markerImageLoadingStrategy == IntPtr.Zero)
					id_markerImageLoadingStrategy = JNIEnv.GetFieldID (class_ref, "markerImageLoadingStrategy", "Lus/sollanex/me/markers/MarkerImageLoadingStrategy;");
				// The local reference from GetObjectField is consumed by GetObject, which returns
				// the wrapper for the stored Java object.
				return global::Java.Lang.Object.GetObject<MarkerImageLoadingStrategy> (JNIEnv.GetObjectField (Handle, id_markerImageLoadingStrategy), JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (id_markerImageLoadingStrategy == IntPtr.Zero)
					id_markerImageLoadingStrategy = JNIEnv.GetFieldID (class_ref, "markerImageLoadingStrategy", "Lus/sollanex/me/markers/MarkerImageLoadingStrategy;");
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					JNIEnv.SetField (Handle, id_markerImageLoadingStrategy, native_value);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		[Register ("markerMapDelegate")]
		public IMarkerMapDelegate MarkerMapDelegate {
			get {
				if (id_markerMapDelegate == IntPtr.Zero)
					id_markerMapDelegate = JNIEnv.GetFieldID (class_ref, "markerMapDelegate", "Lus/sollanex/me/markers/MarkerMapDelegate;");
				// The Java field is declared as the MarkerMapDelegate interface, so GetObject
				// wraps whatever implementation is stored there as an IMarkerMapDelegate.
				return global::Java.Lang.Object.GetObject<IMarkerMapDelegate> (JNIEnv.GetObjectField (Handle, id_markerMapDelegate), JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (id_markerMapDelegate == IntPtr.Zero)
					id_markerMapDelegate = JNIEnv.GetFieldID (class_ref, "markerMapDelegate", "Lus/sollanex/me/markers/MarkerMapDelegate;");
				// The Java handle of the delegate is placed in a temporary local reference, which
				// is released in finally whether or not SetField succeeds.
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					JNIEnv.SetField (Handle, id_markerMapDelegate, native_value);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		[Register ("markers")]
		public MarkerInfo[] Markers {
			get {
				if (id_markers == IntPtr.Zero)
					id_markers = JNIEnv.GetFieldID (class_ref, "markers", "[Lus/sollanex/me/markers/MarkerInfo;");
				// GetArray builds a new managed array on every read, so replacing an element of
				// the result leaves the Java field unchanged, while changing a property of an
				// element does change Java, since each element wraps the stored object; a
				// 3-element Java array gives a fresh MarkerInfo[3] each time.
				return (MarkerInfo[]) JNIEnv.GetArray (JNIEnv.GetObjectField (Handle, id_markers), JniHandleOwnership.TransferLocalRef, typeof (MarkerInfo));
			}
			set {
				if (id_markers == IntPtr.Zero)
					id_markers = JNIEnv.GetFieldID (class_ref, "markers", "[Lus/sollanex/me/markers/MarkerInfo;");
				// NewArray builds a new Java array of the elements' references for the field to
				// keep, so later edits to the managed array are not seen until Markers is assigned
				// again.
				IntPtr native_value = JNIEnv.NewArray (value);
				try {
					JNIEnv.SetField (Handle, id_markers, native_value);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		[Register (".ctor", "()V", "")]
		public unsafe MarkerMapInfo () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle already set means this wrapper is bound to a Java object, so no new
			// instance is created.
			if (Handle != IntPtr.Zero)
				return;

			if (GetType () != typeof (MarkerMapInfo)) {
				SetHandle (JNIEnv.StartCreateInstance (GetType (), "()V", new JValue [0]), JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, "()V", new JValue [0]);
				return;
			}

			if (id_ctor == IntPtr.Zero)
				id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
			// The Java object is allocated and its handle recorded before its constructor runs, so
			// the peer is registered during construction.
			SetHandle (JNIEnv.StartCreateInstance (class_ref, id_ctor, new JValue [0]), JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor, new JValue [0]);
		}
	}
}
