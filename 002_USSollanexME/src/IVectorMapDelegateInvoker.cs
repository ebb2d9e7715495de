/*
 * Bridges the Java VectorMapDelegate interface and its two callbacks, lineSegmentHitDetected and
 * vertexHitDetected. Managed calls on an invoker turn the two strings into Java strings, pass the
 * Android Location and the ints unchanged, and call the Java method. Java calls on a managed
 * implementation arrive through the static n_ methods, which convert the arguments back and call
 * the interface method. Each callback has its own cached delegate and its own per-instance method
 * ID.
 */
using System;
using Android.Runtime;

namespace US.Sollanex.ME
{
	[Register ("us/sollanex/me/VectorMapDelegate", DoNotGenerateAcw = true)]
	internal class IVectorMapDelegateInvoker : global::Java.Lang.Object, IVectorMapDelegate
	{
		static IntPtr java_class_ref = JNIEnv.FindClass ("us/sollanex/me/VectorMapDelegate");
		/// <summary>
		/// There is one delegate per callback because their native signatures differ: five
		/// arguments after this for the line segment, four for the vertex.
		/// </summary>
		static Delegate cb_lineSegmentHitDetected_Ljava_lang_String_Ljava_lang_String_Landroid_location_Location_II;
		static Delegate cb_vertexHitDetected_Ljava_lang_String_Ljava_lang_String_Landroid_location_Location_I;
		IntPtr class_ref;
		/// <summary>
		/// These are instance fields because each ID is looked up on class_ref, the class of the
		/// wrapped object.
		/// </summary>
		IntPtr id_lineSegmentHitDetected_Ljava_lang_String_Ljava_lang_String_Landroid_location_Location_II;
		IntPtr id_vertexHitDetected_Ljava_lang_String_Ljava_lang_String_Landroid_location_Location_I;

		public static new IVectorMapDelegate GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<IVectorMapDelegate> (handle, transfer);
		}

		static IntPtr Validate (IntPtr handle)
		{
			// Throws InvalidCastException naming the actual Java class when the handle does not
			// implement VectorMapDelegate.
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "us.sollanex.me.VectorMapDelegate"));
			return handle;
		}

		/// <summary>
		/// Releases the class reference held since construction before the base disposal runs.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		/// <summary>
		/// Validate runs inside the base-constructor argument, so the handle is checked before the
		/// base class takes it and before GetObjectClass is called on it.
		/// </summary>
		public IVectorMapDelegateInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (IVectorMapDelegateInvoker); }
		}

		/// <summary>
		/// Parameters follow the Java order: two strings, an Android Location, then two ints.
		/// </summary>
		public unsafe void LineSegmentHitDetected (string p0, string p1, global::Android.Locations.Location p2, int p3, int p4)
		{
			if (id_lineSegmentHitDetected_Ljava_lang_String_Ljava_lang_String_Landroid_location_Location_II == IntPtr.Zero)
				id_lineSegmentHitDetected_Ljava_lang_String_Ljava_lang_String_Landroid_location_Location_II = JNIEnv.GetMethodID (class_ref, "lineSegmentHitDetected", "(Ljava/lang/String;Ljava/lang/String;Landroid/location/Location;II)V");
			// Each string becomes a new Java local reference, while the Location goes by its
			// existing handle and needs no release.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				JValue* __args = stackalloc JValue [5];
				__args [0] = new JValue (native_p0);
				__args [1] = new JValue (native_p1);
				__args [2] = new JValue (p2);
				__args [3] = new JValue (p3);
				__args [4] = new JValue (p4);
				JNIEnv.CallVoidMethod (Handle, id_lineSegmentHitDetected_Ljava_lang_String_Ljava_lang_String_Landroid_location_Location_II, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}

		static Delegate GetLineSegmentHitDetected_Ljava_lang_String_Ljava_lang_String_Landroid_location_Location_IIHandler ()
		{
			if (cb_lineSegmentHitDetected_Ljava_lang_String_Ljava_lang_String_Landroid_location_Location_II == null)
				cb_lineSegmentHitDetected_Ljava_lang_String_Ljava_lang_String_Landroid_location_Location_II = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, int, int>) n_LineSegmentHitDetected_Ljava_lang_String_Ljava_lang_String_Landroid_location_Location_II);
			return cb_lineSegmentHitDetected_Ljava_lang_String_Ljava_lang_String_Landroid_location_Location_II;
		}

		/// <summary>
		/// Runs when Java calls lineSegmentHitDetected on an object backed by managed code. The
		/// strings are copied into managed strings, and the Location wrapper is found without
		/// taking its reference.
		/// </summary>
		static void n_LineSegmentHitDetected_Ljava_lang_String_Ljava_lang_String_Landroid_location_Location_II (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2, int p3, int p4)
		{
			IVectorMapDelegate __this = GetObject<IVectorMapDelegate> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			string p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			global::Android.Locations.Location p2 = GetObject<global::Android.Locations.Location> (native_p2, JniHandleOwnership.DoNotTransfer);
			__this.LineSegmentHitDetected (p0, p1, p2, p3, p4);
		}

		/// <summary>
		/// Follows the same path as LineSegmentHitDetected with one int fewer, so it uses four
		/// JValues instead of five.
		/// </summary>
		public unsafe void VertexHitDetected (string p0, string p1, global::Android.Locations.Location p2, int p3)
		{
			if (id_vertexHitDetected_Ljava_lang_String_Ljava_lang_String_Landroid_location_Location_I == IntPtr.Zero)
				id_vertexHitDetected_Ljava_lang_String_Ljava_lang_String_Landroid_location_Location_I = JNIEnv.GetMethodID (class_ref, "vertexHitDetected", "(Ljava/lang/String;Ljava/lang/String;Landroid/location/Location;I)V");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				JValue* __args = stackalloc JValue [4];
				__args [0] = new JValue (native_p0);
				__args [1] = new JValue (native_p1);
				__args [2] = new JValue (p2);
				__args [3] = new JValue (p3);
				JNIEnv.CallVoidMethod (Handle, id_vertexHitDetected_Ljava_lang_String_Ljava_lang_String_Landroid_location_Location_I, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}

		static Delegate GetVertexHitDetected_Ljava_lang_String_Ljava_lang_String_Landroid_location_Location_IHandler ()
		{
			// The cast's type list must match n_VertexHitDetected exactly: JNIEnv, this, three
			// object references and one int.
			if (cb_vertexHitDetected_Ljava_lang_String_Ljava_lang_String_Landroid_location_Location_I == null)
				cb_vertexHitDetected_Ljava_lang_String_Ljava_lang_String_Landroid_location_Location_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, int>) n_VertexHitDetected_Ljava_lang_String_Ljava_lang_String_Landroid_location_Location_I);
			return cb_vertexHitDetected_Ljava_lang_String_Ljava_lang_String_Landroid_location_Location_I;
		}

		static void n_VertexHitDetected_Ljava_lang_String_Ljava_lang_String_Landroid_location_Location_I (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2, int p3)
		{
			// All references are borrowed from the Java caller, so nothing is deleted here.
			IVectorMapDelegate __this = GetObject<IVectorMapDelegate> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			string p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			global::Android.Locations.Location p2 = GetObject<global::Android.Locations.Location> (native_p2, JniHandleOwnership.DoNotTransfer);
			__this.VertexHitDetected (p0, p1, p2, p3);
		}
	}
}
