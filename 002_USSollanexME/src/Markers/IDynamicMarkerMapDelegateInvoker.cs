/*
 * Lets managed code call tapOnMarker on a Java object that implements the marker-map delegate
 * interface, and routes calls from Java back to a managed implementation. Construction first
 * checks the handle's class. It then keeps a global reference to the object's runtime class, and
 * the tapOnMarker method ID is resolved against that class on the first call. Dispose frees the
 * class reference. The static n_TapOnMarker callback converts JNI arguments to managed strings and
 * PointF wrappers before calling TapOnMarker on the managed object.
 */
using System;
using Android.Runtime;

namespace US.Sollanex.ME.Markers
{
	// Metadata.xml XPath interface reference: path="/android-sources/package[@name='us.sollanex.me.markers']/interface[@name='DynamicMarkerMapDelegate']"
	[global::Android.Runtime.Register ("us/sollanex/me/markers/DynamicMarkerMapDelegate", DoNotGenerateAcw=true)]
	internal class IDynamicMarkerMapDelegateInvoker : global::Java.Lang.Object, US.Sollanex.ME.Markers.IDynamicMarkerMapDelegate {

		/// <summary>
		/// Global reference to this instance's own runtime class, so method lookups find the
		/// concrete implementation. It is deleted in Dispose.
		/// </summary>
		IntPtr class_ref;

		static Delegate cb_tapOnMarker_Ljava_lang_String_Ljava_lang_String_Landroid_graphics_PointF_Landroid_graphics_PointF_;
#pragma warning disable 0169
		/// <summary>
		/// Creates the native-callable delegate for n_TapOnMarker on first request and returns the
		/// cached one after that.
		/// </summary>
		static Delegate GetTapOnMarker_Ljava_lang_String_Ljava_lang_String_Landroid_graphics_PointF_Landroid_graphics_PointF_Handler ()
		{
			if (cb_tapOnMarker_Ljava_lang_String_Ljava_lang_String_Landroid_graphics_PointF_Landroid_graphics_PointF_ == null)
				cb_tapOnMarker_Ljava_lang_String_Ljava_lang_String_Landroid_graphics_PointF_Landroid_graphics_PointF_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_TapOnMarker_Ljava_lang_String_Ljava_lang_String_Landroid_graphics_PointF_Landroid_graphics_PointF_);
			return cb_tapOnMarker_Ljava_lang_String_Ljava_lang_String_Landroid_graphics_PointF_Landroid_graphics_PointF_;
		}

		static void n_TapOnMarker_Ljava_lang_String_Ljava_lang_String_Landroid_graphics_PointF_Landroid_graphics_PointF_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2, IntPtr native_p3)
		{
			// The argument references belong to the Java caller, so each one is read with
			// DoNotTransfer and none is deleted here.
			US.Sollanex.ME.Markers.IDynamicMarkerMapDelegate __this = global::Java.Lang.Object.GetObject<US.Sollanex.ME.Markers.IDynamicMarkerMapDelegate> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			string p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			global::Android.Graphics.PointF p2 = global::Java.Lang.Object.GetObject<global::Android.Graphics.PointF> (native_p2, JniHandleOwnership.DoNotTransfer);
			global::Android.Graphics.PointF p3 = global::Java.Lang.Object.GetObject<global::Android.Graphics.PointF> (native_p3, JniHandleOwnership.DoNotTransfer);
			__this.TapOnMarker (p0, p1, p2, p3);
		}
#pragma warning restore 0169

		/// <summary>
		/// Per-instance method ID, because it is resolved against this instance's class_ref. The
		/// descriptor means two strings and two PointF objects in, void out.
		/// </summary>
		IntPtr id_tapOnMarker_Ljava_lang_String_Ljava_lang_String_Landroid_graphics_PointF_Landroid_graphics_PointF_;
		public unsafe void TapOnMarker (string p0, string p1, global::Android.Graphics.PointF p2, global::Android.Graphics.PointF p3)
		{
			if (id_tapOnMarker_Ljava_lang_String_Ljava_lang_String_Landroid_graphics_PointF_Landroid_graphics_PointF_ == IntPtr.Zero)
				id_tapOnMarker_Ljava_lang_String_Ljava_lang_String_Landroid_graphics_PointF_Landroid_graphics_PointF_ = JNIEnv.GetMethodID (class_ref, "tapOnMarker", "(Ljava/lang/String;Ljava/lang/String;Landroid/graphics/PointF;Landroid/graphics/PointF;)V");
			// Each string becomes a new local reference, deleted after the call. The PointF
			// arguments use their wrappers' existing handles and need no cleanup.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewString (p1);
			JValue* __args = stackalloc JValue [4];
			__args [0] = new JValue (native_p0);
			__args [1] = new JValue (native_p1);
			__args [2] = new JValue (p2);
			__args [3] = new JValue (p3);
			JNIEnv.CallVoidMethod  (Handle, id_tapOnMarker_Ljava_lang_String_Ljava_lang_String_Landroid_graphics_PointF_Landroid_graphics_PointF_, __args);
			JNIEnv.DeleteLocalRef (native_p0);
			JNIEnv.DeleteLocalRef (native_p1);
		}

		/// <summary>
		/// Interface class looked up once, when the type is first used, for Validate to check
		/// handles against.
		/// </summary>
		static IntPtr java_class_ref = JNIEnv.FindClass ("us/sollanex/me/markers/DynamicMarkerMapDelegate");

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (IDynamicMarkerMapDelegateInvoker); }
		}

		public static US.Sollanex.ME.Markers.IDynamicMarkerMapDelegate GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			// Returns the managed object for a handle, applying the ownership transfer the caller
			// asked for.
			return global::Java.Lang.Object.GetObject<US.Sollanex.ME.Markers.IDynamicMarkerMapDelegate> (handle, transfer);
		}

		static IntPtr Validate (IntPtr handle)
		{
			// Throws InvalidCastException naming the object's actual Java class when the handle
			// does not implement the interface, before any wrapper is built.
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "us.sollanex.me.markers.DynamicMarkerMapDelegate"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// Deleting the global class reference and zeroing the field keeps a second Dispose
			// from deleting it again.
			if (class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (class_ref);
			class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		/// <summary>
		/// Validate runs inside the base-constructor call, so an incompatible handle fails before
		/// this wrapper takes it. The class from GetObjectClass is a local reference, so it is
		/// promoted to a global one that outlives this constructor and then released.
		/// </summary>
		public IDynamicMarkerMapDelegateInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}
	}
}
