/*
 * Wraps a Java object implementing MarkerMapDelegate so managed code can call its tapOnMarker and
 * updateMarkerInfo methods, and routes calls from Java to a managed implementation through the
 * static n_ callbacks. Construction validates the Java type and holds a global reference to the
 * object's class. Both public methods resolve their method IDs against that reference on first use
 * and cache them in instance fields. Outgoing calls pack arguments into a stack-allocated JValue
 * array whose order must match the JNI signature string, while incoming callbacks unwrap each
 * argument into its managed form before calling the implementation.
 */
using System;
using Android.Runtime;

namespace US.Sollanex.ME.Markers {
	[global::Android.Runtime.Register ("us/sollanex/me/markers/MarkerMapDelegate", DoNotGenerateAcw=true)]
	internal class IMarkerMapDelegateInvoker : global::Java.Lang.Object, IMarkerMapDelegate {
		static IntPtr java_class_ref = JNIEnv.FindClass ("us/sollanex/me/markers/MarkerMapDelegate");
		IntPtr class_ref;

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (IMarkerMapDelegateInvoker); }
		}

		public static new IMarkerMapDelegate GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<IMarkerMapDelegate> (handle, transfer);
		}

		/// <summary>
		/// Called inside the base-constructor argument list, so an object that is not a
		/// MarkerMapDelegate fails with InvalidCastException before the wrapper is built.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.", JNIEnv.GetClassNameFromInstance (handle), "us.sollanex.me.markers.MarkerMapDelegate"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// Frees the global class reference once; after zeroing, repeated disposal skips the
			// delete.
			if (class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (class_ref);
			class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IMarkerMapDelegateInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass yields a local reference that JNI frees when the current native frame
			// ends; the global copy keeps the class usable for later method-ID lookups.
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		static Delegate cb_tapOnMarker_Ljava_lang_String_ILjava_lang_String_FLandroid_graphics_PointF_Landroid_graphics_PointF_Landroid_graphics_PointF_;
#pragma warning disable 0169
		static Delegate GetTapOnMarker_Ljava_lang_String_ILjava_lang_String_FLandroid_graphics_PointF_Landroid_graphics_PointF_Landroid_graphics_PointF_Handler ()
		{
			// The delegate is created on the first request, and the same instance is returned on
			// every later one.
			if (cb_tapOnMarker_Ljava_lang_String_ILjava_lang_String_FLandroid_graphics_PointF_Landroid_graphics_PointF_Landroid_graphics_PointF_ == null)
				cb_tapOnMarker_Ljava_lang_String_ILjava_lang_String_FLandroid_graphics_PointF_Landroid_graphics_PointF_Landroid_graphics_PointF_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, int, IntPtr, float, IntPtr, IntPtr, IntPtr>) n_TapOnMarker_Ljava_lang_String_ILjava_lang_String_FLandroid_graphics_PointF_Landroid_graphics_PointF_Landroid_graphics_PointF_);
			return cb_tapOnMarker_Ljava_lang_String_ILjava_lang_String_FLandroid_graphics_PointF_Landroid_graphics_PointF_Landroid_graphics_PointF_;
		}

		/// <summary>
		/// After the JNI environment and the receiving object, the arguments follow the Java
		/// signature: string, int, string, float and three PointF handles.
		/// </summary>
		static void n_TapOnMarker_Ljava_lang_String_ILjava_lang_String_FLandroid_graphics_PointF_Landroid_graphics_PointF_Landroid_graphics_PointF_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1, IntPtr native_p2, float p3, IntPtr native_p4, IntPtr native_p5, IntPtr native_p6)
		{
			IMarkerMapDelegate __this = global::Java.Lang.Object.GetObject<IMarkerMapDelegate> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// DoNotTransfer leaves the incoming references owned by the Java caller, so the
			// conversions neither free nor keep them.
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			string p2 = JNIEnv.GetString (native_p2, JniHandleOwnership.DoNotTransfer);
			global::Android.Graphics.PointF p4 = global::Java.Lang.Object.GetObject<global::Android.Graphics.PointF> (native_p4, JniHandleOwnership.DoNotTransfer);
			global::Android.Graphics.PointF p5 = global::Java.Lang.Object.GetObject<global::Android.Graphics.PointF> (native_p5, JniHandleOwnership.DoNotTransfer);
			global::Android.Graphics.PointF p6 = global::Java.Lang.Object.GetObject<global::Android.Graphics.PointF> (native_p6, JniHandleOwnership.DoNotTransfer);
			__this.TapOnMarker (p0, p1, p2, p3, p4, p5, p6);
		}
#pragma warning restore 0169

		IntPtr id_tapOnMarker_Ljava_lang_String_ILjava_lang_String_FLandroid_graphics_PointF_Landroid_graphics_PointF_Landroid_graphics_PointF_;
		public unsafe void TapOnMarker (string p0, int p1, string p2, float p3, global::Android.Graphics.PointF p4, global::Android.Graphics.PointF p5, global::Android.Graphics.PointF p6)
		{
			if (id_tapOnMarker_Ljava_lang_String_ILjava_lang_String_FLandroid_graphics_PointF_Landroid_graphics_PointF_Landroid_graphics_PointF_ == IntPtr.Zero)
				id_tapOnMarker_Ljava_lang_String_ILjava_lang_String_FLandroid_graphics_PointF_Landroid_graphics_PointF_Landroid_graphics_PointF_ = JNIEnv.GetMethodID (class_ref, "tapOnMarker", "(Ljava/lang/String;ILjava/lang/String;FLandroid/graphics/PointF;Landroid/graphics/PointF;Landroid/graphics/PointF;)V");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p2 = JNIEnv.NewString (p2);
			// The seven slots must stay in the descriptor's order; the PointF values are passed as
			// the handles of their existing Java objects, while the two strings need fresh Java
			// strings.
			JValue* __args = stackalloc JValue [7];
			__args [0] = new JValue (native_p0);
			__args [1] = new JValue (p1);
			__args [2] = new JValue (native_p2);
			__args [3] = new JValue (p3);
			__args [4] = new JValue (p4);
			__args [5] = new JValue (p5);
			__args [6] = new JValue (p6);
			JNIEnv.CallVoidMethod  (Handle, id_tapOnMarker_Ljava_lang_String_ILjava_lang_String_FLandroid_graphics_PointF_Landroid_graphics_PointF_Landroid_graphics_PointF_, __args);
			// Only the two Java strings created above are freed; the PointF handles belong to
			// their managed wrappers.
			JNIEnv.DeleteLocalRef (native_p0);
			JNIEnv.DeleteLocalRef (native_p2);
		}

		static Delegate cb_updateMarkerInfo_Lus_sollanex_me_markers_MarkerInfo_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetUpdateMarkerInfo_Lus_sollanex_me_markers_MarkerInfo_Ljava_lang_String_Handler ()
		{
			if (cb_updateMarkerInfo_Lus_sollanex_me_markers_MarkerInfo_Ljava_lang_String_ == null)
				cb_updateMarkerInfo_Lus_sollanex_me_markers_MarkerInfo_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_UpdateMarkerInfo_Lus_sollanex_me_markers_MarkerInfo_Ljava_lang_String_);
			return cb_updateMarkerInfo_Lus_sollanex_me_markers_MarkerInfo_Ljava_lang_String_;
		}

		static void n_UpdateMarkerInfo_Lus_sollanex_me_markers_MarkerInfo_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			IMarkerMapDelegate __this = global::Java.Lang.Object.GetObject<IMarkerMapDelegate> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The MarkerInfo is wrapped around the existing Java object rather than copied, while
			// the string is converted into a managed string.
			global::US.Sollanex.ME.Markers.MarkerInfo p0 = global::Java.Lang.Object.GetObject<global::US.Sollanex.ME.Markers.MarkerInfo> (native_p0, JniHandleOwnership.DoNotTransfer);
			string p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.UpdateMarkerInfo (p0, p1);
		}
#pragma warning restore 0169

		IntPtr id_updateMarkerInfo_Lus_sollanex_me_markers_MarkerInfo_Ljava_lang_String_;
		public unsafe void UpdateMarkerInfo (global::US.Sollanex.ME.Markers.MarkerInfo p0, string p1)
		{
			if (id_updateMarkerInfo_Lus_sollanex_me_markers_MarkerInfo_Ljava_lang_String_ == IntPtr.Zero)
				id_updateMarkerInfo_Lus_sollanex_me_markers_MarkerInfo_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "updateMarkerInfo", "(Lus/sollanex/me/markers/MarkerInfo;Ljava/lang/String;)V");
			IntPtr native_p1 = JNIEnv.NewString (p1);
			JValue* __args = stackalloc JValue [2];
			// The MarkerInfo goes across as its existing Java handle, so only the string needs a
			// local reference that is freed after the call.
			__args [0] = new JValue (p0);
			__args [1] = new JValue (native_p1);
			JNIEnv.CallVoidMethod  (Handle, id_updateMarkerInfo_Lus_sollanex_me_markers_MarkerInfo_Ljava_lang_String_, __args);
			JNIEnv.DeleteLocalRef (native_p1);
		}

	}
}
