/*
 * Exposes removal, camera, display-list and dynamic-marker operations of a Java map view class to
 * .NET, and lets Java-side calls reach .NET overrides. Each public method looks up a JNI method ID
 * once and caches it, turns string arguments into Java local references, packs all arguments into
 * a stack-allocated JValue array, calls the Java method, then frees those string references in a
 * finally block. In the other direction, each Get…Handler named in a Register attribute builds a
 * delegate around a static n_ method and caches it. That n_ method wraps the incoming Java handles
 * as .NET objects and calls the matching virtual method. The cached method IDs and delegates are
 * kept in fields of the class and reused across calls.
 */
using System;
using Android.Runtime;
using Android.Content;
using Android.Util;
using Android.Opengl;
using Android.Graphics;
using Android.Views;
using Javax.Microedition.Khronos.Egl;
using Javax.Microedition.Khronos.Opengles;

namespace US.Sollanex.ME
{
    public partial class MapView
    {
	    /// <summary>
	    /// Binds the Java removeHaloPulse(String) so .NET code can call it, and Java calls can
	    /// reach a .NET override through the handler named here.
	    /// </summary>
	    [Register("removeHaloPulse", "(Ljava/lang/String;)V", "GetRemoveHaloPulse_Ljava_lang_String_Handler")]
        public virtual unsafe void RemoveHaloPulse(string p0)
		{
		    // The method ID is looked up only while the cached field is still IntPtr.Zero, so the
		    // lookup by name and descriptor happens once and later calls reuse it. The descriptor
		    // (Ljava/lang/String;)V means one String parameter and a void result.
		    if (id_removeHaloPulse_Ljava_lang_String_ == IntPtr.Zero)
		        id_removeHaloPulse_Ljava_lang_String_ = JNIEnv.GetMethodID(class_ref, "removeHaloPulse", "(Ljava/lang/String;)V");
		    // NewString creates the Java string as a JNI local reference, which has to be released
		    // below. Local references pile up until they are deleted, so a long run of calls could
		    // otherwise exhaust the local reference table.
		    IntPtr native_p0 = JNIEnv.NewString(p0);
		    try {
		        // The argument buffer lives on the stack, and its pointer is valid only until this
		        // method returns. Its length matches the parameter count in the descriptor, here
		        // one.
		        JValue* __args = stackalloc JValue[1];
		        __args[0] = new JValue(native_p0);
		        // When the object's runtime type is exactly the bound type, a normal virtual JNI
		        // call is made. For a .NET subclass, a virtual call could route back into the .NET
		        // override, so the base Java implementation is invoked nonvirtually on
		        // ThresholdClass instead. That method ID is looked up on every such call rather
		        // than cached.
		        if (GetType() == ThresholdType)
		            JNIEnv.CallVoidMethod(Handle, id_removeHaloPulse_Ljava_lang_String_, __args);
		        else
		            JNIEnv.CallNonvirtualVoidMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "removeHaloPulse", "(Ljava/lang/String;)V"), __args);
		    } finally {
		        // This runs even when the Java call throws, so the string reference is released on
		        // both paths.
		        JNIEnv.DeleteLocalRef(native_p0);
		    }
		}

	    /// <summary>
	    /// Same pattern as RemoveHaloPulse with a second, boolean parameter; Z is the JNI
	    /// descriptor code for boolean.
	    /// </summary>
	    [Register("removeMap", "(Ljava/lang/String;Z)V", "GetRemoveMap_Ljava_lang_String_ZHandler")]
        public virtual unsafe void RemoveMap(string p0, bool p1)
		{
		    // This ID is cached in its own field because a JNI method ID belongs to one exact name
		    // and descriptor pair.
		    if (id_removeMap_Ljava_lang_String_Z == IntPtr.Zero)
		        id_removeMap_Ljava_lang_String_Z = JNIEnv.GetMethodID(class_ref, "removeMap", "(Ljava/lang/String;Z)V");
		    // Only the string needs a local reference; the bool is carried by value inside its
		    // JValue.
		    IntPtr native_p0 = JNIEnv.NewString(p0);
		    try {
		        JValue* __args = stackalloc JValue[2];
		        __args[0] = new JValue(native_p0);
		        __args[1] = new JValue(p1);
		        if (GetType() == ThresholdType)
		            JNIEnv.CallVoidMethod(Handle, id_removeMap_Ljava_lang_String_Z, __args);
		        else
		            JNIEnv.CallNonvirtualVoidMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "removeMap", "(Ljava/lang/String;Z)V"), __args);
		    } finally {
		        // Only native_p0 is freed here, since p1 is a primitive and holds no reference.
		        JNIEnv.DeleteLocalRef(native_p0);
		    }
		}

	    /// <summary>
	    /// Binds the two-argument overload. Lus/sollanex/me/Location; names the Java class of the
	    /// second parameter in JNI descriptor form.
	    /// </summary>
	    [Register("setArrowPulseLocation", "(Ljava/lang/String;Lus/sollanex/me/Location;)V", "GetSetArrowPulseLocation_Ljava_lang_String_Lus_sollanex_me_Location_Handler")]
        public virtual unsafe void SetArrowPulseLocation(string p0, Location p1)
		{
		    // This overload and the one taking a trailing double have different descriptors, so
		    // each caches its method ID in a separate field.
		    if (id_setArrowPulseLocation_Ljava_lang_String_Lus_sollanex_me_Location_ == IntPtr.Zero)
		        id_setArrowPulseLocation_Ljava_lang_String_Lus_sollanex_me_Location_ = JNIEnv.GetMethodID(class_ref, "setArrowPulseLocation", "(Ljava/lang/String;Lus/sollanex/me/Location;)V");
		    IntPtr native_p0 = JNIEnv.NewString(p0);
		    try {
		        JValue* __args = stackalloc JValue[2];
		        __args[0] = new JValue(native_p0);
		        // The Location is passed through its wrapper rather than converted, so the finally
		        // block releases only the string reference.
		        __args[1] = new JValue(p1);
		        if (GetType() == ThresholdType)
		            JNIEnv.CallVoidMethod(Handle, id_setArrowPulseLocation_Ljava_lang_String_Lus_sollanex_me_Location_, __args);
		        else
		            JNIEnv.CallNonvirtualVoidMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "setArrowPulseLocation", "(Ljava/lang/String;Lus/sollanex/me/Location;)V"), __args);
		    } finally {
		        JNIEnv.DeleteLocalRef(native_p0);
		    }
		}

	    /// <summary>
	    /// Overload with a trailing double, where D is the JNI code for double: (String, Location,
	    /// double) returning void.
	    /// </summary>
	    [Register("setArrowPulseLocation", "(Ljava/lang/String;Lus/sollanex/me/Location;D)V", "GetSetArrowPulseLocation_Ljava_lang_String_Lus_sollanex_me_Location_DHandler")]
        public virtual unsafe void SetArrowPulseLocation(string p0, Location p1, double p2)
		{
		    if (id_setArrowPulseLocation_Ljava_lang_String_Lus_sollanex_me_Location_D == IntPtr.Zero)
		        id_setArrowPulseLocation_Ljava_lang_String_Lus_sollanex_me_Location_D = JNIEnv.GetMethodID(class_ref, "setArrowPulseLocation", "(Ljava/lang/String;Lus/sollanex/me/Location;D)V");
		    IntPtr native_p0 = JNIEnv.NewString(p0);
		    try {
		        // The three slots follow the descriptor's parameter order, because JNI reads the
		        // array by position.
		        JValue* __args = stackalloc JValue[3];
		        __args[0] = new JValue(native_p0);
		        __args[1] = new JValue(p1);
		        __args[2] = new JValue(p2);
		        if (GetType() == ThresholdType)
		            JNIEnv.CallVoidMethod(Handle, id_setArrowPulseLocation_Ljava_lang_String_Lus_sollanex_me_Location_D, __args);
		        else
		            JNIEnv.CallNonvirtualVoidMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "setArrowPulseLocation", "(Ljava/lang/String;Lus/sollanex/me/Location;D)V"), __args);
		    } finally {
		        JNIEnv.DeleteLocalRef(native_p0);
		    }
		}

	    /// <summary>
	    /// Both arguments are doubles and nothing is allocated that must be freed, so there is no
	    /// try/finally here.
	    /// </summary>
	    [Register("setCameraAltitude", "(DD)V", "GetSetCameraAltitude_DDHandler")]
        public virtual unsafe void SetCameraAltitude(double p0, double p1)
		{
		    if (id_setCameraAltitude_DD == IntPtr.Zero)
		        id_setCameraAltitude_DD = JNIEnv.GetMethodID(class_ref, "setCameraAltitude", "(DD)V");
		    JValue* __args = stackalloc JValue[2];
		    __args[0] = new JValue(p0);
		    __args[1] = new JValue(p1);
		    if (GetType() == ThresholdType)
		        JNIEnv.CallVoidMethod(Handle, id_setCameraAltitude_DD, __args);
		    else
		        JNIEnv.CallNonvirtualVoidMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "setCameraAltitude", "(DD)V"), __args);
		}

	    /// <summary>
	    /// Four double parameters, descriptor (DDDD)V.
	    /// </summary>
	    [Register("setCameraOrientation", "(DDDD)V", "GetSetCameraOrientation_DDDDHandler")]
        public virtual unsafe void SetCameraOrientation(double p0, double p1, double p2, double p3)
		{
		    if (id_setCameraOrientation_DDDD == IntPtr.Zero)
		        id_setCameraOrientation_DDDD = JNIEnv.GetMethodID(class_ref, "setCameraOrientation", "(DDDD)V");
		    // Slots 0 to 3 carry p0 to p3 in order. All four have the same type, so swapping two
		    // would still compile but hand values to the wrong Java parameters.
		    JValue* __args = stackalloc JValue[4];
		    __args[0] = new JValue(p0);
		    __args[1] = new JValue(p1);
		    __args[2] = new JValue(p2);
		    __args[3] = new JValue(p3);
		    if (GetType() == ThresholdType)
		        JNIEnv.CallVoidMethod(Handle, id_setCameraOrientation_DDDD, __args);
		    else
		        JNIEnv.CallNonvirtualVoidMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "setCameraOrientation", "(DDDD)V"), __args);
		}

	    [Register("setDisplayListMode", "(I)V", "GetSetDisplayListMode_IHandler")]
        public virtual unsafe void SetDisplayListMode(int p0)
		{
		    if (id_setDisplayListMode_I == IntPtr.Zero)
		        id_setDisplayListMode_I = JNIEnv.GetMethodID(class_ref, "setDisplayListMode", "(I)V");
		    JValue* __args = stackalloc JValue[1];
		    __args[0] = new JValue(p0);
		    if (GetType() == ThresholdType)
		        JNIEnv.CallVoidMethod(Handle, id_setDisplayListMode_I, __args);
		    else
		        JNIEnv.CallNonvirtualVoidMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "setDisplayListMode", "(I)V"), __args);
		}

	    /// <summary>
	    /// A single double parameter, with the same lookup and dispatch as the other methods that
	    /// take only primitives.
	    /// </summary>
	    [Register("setDynamicColorBarOffset", "(D)V", "GetSetDynamicColorBarOffset_DHandler")]
        public virtual unsafe void SetDynamicColorBarOffset(double p0)
		{
		    if (id_setDynamicColorBarOffset_D == IntPtr.Zero)
		        id_setDynamicColorBarOffset_D = JNIEnv.GetMethodID(class_ref, "setDynamicColorBarOffset", "(D)V");
		    JValue* __args = stackalloc JValue[1];
		    __args[0] = new JValue(p0);
		    if (GetType() == ThresholdType)
		        JNIEnv.CallVoidMethod(Handle, id_setDynamicColorBarOffset_D, __args);
		    else
		        JNIEnv.CallNonvirtualVoidMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "setDynamicColorBarOffset", "(D)V"), __args);
		}

	    /// <summary>
	    /// Takes two strings and an Android PointF; each string gets its own local reference.
	    /// </summary>
	    [Register("setDynamicMarkerAnchorPoint", "(Ljava/lang/String;Ljava/lang/String;Landroid/graphics/PointF;)V", "GetSetDynamicMarkerAnchorPoint_Ljava_lang_String_Ljava_lang_String_Landroid_graphics_PointF_Handler")]
        public virtual unsafe void SetDynamicMarkerAnchorPoint(string p0, string p1, Android.Graphics.PointF p2)
		{
		    if (id_setDynamicMarkerAnchorPoint_Ljava_lang_String_Ljava_lang_String_Landroid_graphics_PointF_ == IntPtr.Zero)
		        id_setDynamicMarkerAnchorPoint_Ljava_lang_String_Ljava_lang_String_Landroid_graphics_PointF_ = JNIEnv.GetMethodID(class_ref, "setDynamicMarkerAnchorPoint", "(Ljava/lang/String;Ljava/lang/String;Landroid/graphics/PointF;)V");
		    IntPtr native_p0 = JNIEnv.NewString(p0);
		    IntPtr native_p1 = JNIEnv.NewString(p1);
		    try {
		        JValue* __args = stackalloc JValue[3];
		        __args[0] = new JValue(native_p0);
		        __args[1] = new JValue(native_p1);
		        // The PointF is an Android Java object and is passed through its wrapper, like
		        // Location.
		        __args[2] = new JValue(p2);
		        if (GetType() == ThresholdType)
		            JNIEnv.CallVoidMethod(Handle, id_setDynamicMarkerAnchorPoint_Ljava_lang_String_Ljava_lang_String_Landroid_graphics_PointF_, __args);
		        else
		            JNIEnv.CallNonvirtualVoidMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "setDynamicMarkerAnchorPoint", "(Ljava/lang/String;Ljava/lang/String;Landroid/graphics/PointF;)V"), __args);
		    } finally {
		        // Both string references are released in finally, whether the call returned or
		        // threw.
		        JNIEnv.DeleteLocalRef(native_p0);
		        JNIEnv.DeleteLocalRef(native_p1);
		    }
		}

	    /// <summary>
	    /// Same shape as SetDynamicMarkerAnchorPoint, with an Android Bitmap as the third argument.
	    /// </summary>
	    [Register("setDynamicMarkerImage", "(Ljava/lang/String;Ljava/lang/String;Landroid/graphics/Bitmap;)V", "GetSetDynamicMarkerImage_Ljava_lang_String_Ljava_lang_String_Landroid_graphics_Bitmap_Handler")]
        public virtual unsafe void SetDynamicMarkerImage(string p0, string p1, Android.Graphics.Bitmap p2)
		{
		    if (id_setDynamicMarkerImage_Ljava_lang_String_Ljava_lang_String_Landroid_graphics_Bitmap_ == IntPtr.Zero)
		        id_setDynamicMarkerImage_Ljava_lang_String_Ljava_lang_String_Landroid_graphics_Bitmap_ = JNIEnv.GetMethodID(class_ref, "setDynamicMarkerImage", "(Ljava/lang/String;Ljava/lang/String;Landroid/graphics/Bitmap;)V");
		    IntPtr native_p0 = JNIEnv.NewString(p0);
		    IntPtr native_p1 = JNIEnv.NewString(p1);
		    try {
		        JValue* __args = stackalloc JValue[3];
		        __args[0] = new JValue(native_p0);
		        __args[1] = new JValue(native_p1);
		        __args[2] = new JValue(p2);
		        if (GetType() == ThresholdType)
		            JNIEnv.CallVoidMethod(Handle, id_setDynamicMarkerImage_Ljava_lang_String_Ljava_lang_String_Landroid_graphics_Bitmap_, __args);
		        else
		            JNIEnv.CallNonvirtualVoidMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "setDynamicMarkerImage", "(Ljava/lang/String;Ljava/lang/String;Landroid/graphics/Bitmap;)V"), __args);
		    } finally {
		        JNIEnv.DeleteLocalRef(native_p0);
		        JNIEnv.DeleteLocalRef(native_p1);
		    }
		}

		/// <summary>
		/// The two-strings-and-Location form. The overload below adds a trailing double and has its
		/// own descriptor and cached ID.
		/// </summary>
		[Register ("setDynamicMarkerLocation", "(Ljava/lang/String;Ljava/lang/String;Lus/sollanex/me/Location;)V", "GetSetDynamicMarkerLocation_Ljava_lang_String_Ljava_lang_String_Lus_sollanex_me_Location_Handler")]
		public virtual unsafe void SetDynamicMarkerLocation (string p0, string p1, Location p2)
		{
			if (id_setDynamicMarkerLocation_Ljava_lang_String_Ljava_lang_String_Lus_sollanex_me_Location_ == IntPtr.Zero)
				id_setDynamicMarkerLocation_Ljava_lang_String_Ljava_lang_String_Lus_sollanex_me_Location_ = JNIEnv.GetMethodID (class_ref, "setDynamicMarkerLocation", "(Ljava/lang/String;Ljava/lang/String;Lus/sollanex/me/Location;)V");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				JValue* __args = stackalloc JValue [3];
				__args [0] = new JValue (native_p0);
				__args [1] = new JValue (native_p1);
				__args [2] = new JValue (p2);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_setDynamicMarkerLocation_Ljava_lang_String_Ljava_lang_String_Lus_sollanex_me_Location_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setDynamicMarkerLocation", "(Ljava/lang/String;Ljava/lang/String;Lus/sollanex/me/Location;)V"), __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}

	    /// <summary>
	    /// The (String, String, Location, double) overload.
	    /// </summary>
	    [Register("setDynamicMarkerLocation", "(Ljava/lang/String;Ljava/lang/String;Lus/sollanex/me/Location;D)V", "GetSetDynamicMarkerLocation_Ljava_lang_String_Ljava_lang_String_Lus_sollanex_me_Location_DHandler")]
        public virtual unsafe void SetDynamicMarkerLocation(string p0, string p1, Location p2, double p3)
		{
		    if (id_setDynamicMarkerLocation_Ljava_lang_String_Ljava_lang_String_Lus_sollanex_me_Location_D == IntPtr.Zero)
		        id_setDynamicMarkerLocation_Ljava_lang_String_Ljava_lang_String_Lus_sollanex_me_Location_D = JNIEnv.GetMethodID(class_ref, "setDynamicMarkerLocation", "(Ljava/lang/String;Ljava/lang/String;Lus/sollanex/me/Location;D)V");
		    IntPtr native_p0 = JNIEnv.NewString(p0);
		    IntPtr native_p1 = JNIEnv.NewString(p1);
		    try {
		        // Four slots: two string references, the Location wrapper and the double value.
		        JValue* __args = stackalloc JValue[4];
		        __args[0] = new JValue(native_p0);
		        __args[1] = new JValue(native_p1);
		        __args[2] = new JValue(p2);
		        __args[3] = new JValue(p3);
		        if (GetType() == ThresholdType)
		            JNIEnv.CallVoidMethod(Handle, id_setDynamicMarkerLocation_Ljava_lang_String_Ljava_lang_String_Lus_sollanex_me_Location_D, __args);
		        else
		            JNIEnv.CallNonvirtualVoidMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "setDynamicMarkerLocation", "(Ljava/lang/String;Ljava/lang/String;Lus/sollanex/me/Location;D)V"), __args);
		    } finally {
		        JNIEnv.DeleteLocalRef(native_p0);
		        JNIEnv.DeleteLocalRef(native_p1);
		    }
		}

	    /// <summary>
	    /// Takes one string and a ColorBar, whose Java class is us/sollanex/me/ColorBar per the
	    /// descriptor.
	    /// </summary>
	    [Register("setDynamicMarkerMapColorBar", "(Ljava/lang/String;Lus/sollanex/me/ColorBar;)V", "GetSetDynamicMarkerMapColorBar_Ljava_lang_String_Lus_sollanex_me_ColorBar_Handler")]
        public virtual unsafe void SetDynamicMarkerMapColorBar(string p0, ColorBar p1)
		{
		    if (id_setDynamicMarkerMapColorBar_Ljava_lang_String_Lus_sollanex_me_ColorBar_ == IntPtr.Zero)
		        id_setDynamicMarkerMapColorBar_Ljava_lang_String_Lus_sollanex_me_ColorBar_ = JNIEnv.GetMethodID(class_ref, "setDynamicMarkerMapColorBar", "(Ljava/lang/String;Lus/sollanex/me/ColorBar;)V");
		    IntPtr native_p0 = JNIEnv.NewString(p0);
		    try {
		        JValue* __args = stackalloc JValue[2];
		        __args[0] = new JValue(native_p0);
		        __args[1] = new JValue(p1);
		        if (GetType() == ThresholdType)
		            JNIEnv.CallVoidMethod(Handle, id_setDynamicMarkerMapColorBar_Ljava_lang_String_Lus_sollanex_me_ColorBar_, __args);
		        else
		            JNIEnv.CallNonvirtualVoidMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "setDynamicMarkerMapColorBar", "(Ljava/lang/String;Lus/sollanex/me/ColorBar;)V"), __args);
		    } finally {
		        JNIEnv.DeleteLocalRef(native_p0);
		    }
		}

		/// <summary>
		/// Returns the delegate named in the Register attribute on RemoveHaloPulse, so a Java call
		/// to removeHaloPulse can reach n_RemoveHaloPulse_Ljava_lang_String_. The delegate is
		/// created on first request and kept in a static field, which keeps it reachable for as
		/// long as the field holds it.
		/// </summary>
		static Delegate GetRemoveHaloPulse_Ljava_lang_String_Handler ()
		{
			// The Action type arguments are the JNI environment pointer, the Java this reference
			// and one IntPtr for the string handle.
			if (cb_removeHaloPulse_Ljava_lang_String_ == null)
				cb_removeHaloPulse_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_RemoveHaloPulse_Ljava_lang_String_);
			return cb_removeHaloPulse_Ljava_lang_String_;
		}

		/// <summary>
		/// Entry point for calls coming from Java. The handles belong to the calling JNI frame,
		/// hence DoNotTransfer: the wrappers do not take ownership of them or delete them.
		/// </summary>
		static void n_RemoveHaloPulse_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			// Resolves the Java this reference to its .NET MapView peer.
			MapView __this = GetObject<MapView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Copies the Java string's contents into a .NET string.
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// This virtual call runs any subclass override. If that override calls the base, the
			// base sees a subclass type and calls Java nonvirtually, so control does not loop back
			// into this callback.
			__this.RemoveHaloPulse (p0);
		}

	    /// <summary>
	    /// Action&lt;IntPtr, IntPtr, IntPtr, bool&gt; mirrors (Ljava/lang/String;Z)V: environment,
	    /// this, the string handle and the boolean by value.
	    /// </summary>
	    static Delegate GetRemoveMap_Ljava_lang_String_ZHandler() {
	        if (cb_removeMap_Ljava_lang_String_Z == null)
	            cb_removeMap_Ljava_lang_String_Z = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, IntPtr, bool>) n_RemoveMap_Ljava_lang_String_Z);
	        return cb_removeMap_Ljava_lang_String_Z;
	    }

	    static void n_RemoveMap_Ljava_lang_String_Z(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, bool p1)
	    {
	        // The boolean needs no conversion; only the object and string handles are wrapped.
	        MapView __this = GetObject<MapView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
	        string p0 = JNIEnv.GetString(native_p0, JniHandleOwnership.DoNotTransfer);
	        __this.RemoveMap(p0, p1);
	    }

	    /// <summary>
	    /// There are four IntPtr type arguments because both the string and the Location arrive as
	    /// JNI handles.
	    /// </summary>
	    static Delegate GetSetArrowPulseLocation_Ljava_lang_String_Lus_sollanex_me_Location_Handler() {
	        if (cb_setArrowPulseLocation_Ljava_lang_String_Lus_sollanex_me_Location_ == null)
	            cb_setArrowPulseLocation_Ljava_lang_String_Lus_sollanex_me_Location_ = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetArrowPulseLocation_Ljava_lang_String_Lus_sollanex_me_Location_);
	        return cb_setArrowPulseLocation_Ljava_lang_String_Lus_sollanex_me_Location_;
	    }

	    static void n_SetArrowPulseLocation_Ljava_lang_String_Lus_sollanex_me_Location_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
	    {
	        MapView __this = GetObject<MapView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
	        string p0 = JNIEnv.GetString(native_p0, JniHandleOwnership.DoNotTransfer);
	        // GetObject resolves the Location handle to a .NET peer without taking ownership of
	        // it.
	        Location p1 = GetObject<Location>(native_p1, JniHandleOwnership.DoNotTransfer);
	        __this.SetArrowPulseLocation(p0, p1);
	    }

	    /// <summary>
	    /// Extends the previous handler's delegate type with a trailing double, matching the D in
	    /// this overload's descriptor.
	    /// </summary>
	    static Delegate GetSetArrowPulseLocation_Ljava_lang_String_Lus_sollanex_me_Location_DHandler() {
	        if (cb_setArrowPulseLocation_Ljava_lang_String_Lus_sollanex_me_Location_D == null)
	            cb_setArrowPulseLocation_Ljava_lang_String_Lus_sollanex_me_Location_D = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, IntPtr, IntPtr, double>) n_SetArrowPulseLocation_Ljava_lang_String_Lus_sollanex_me_Location_D);
	        return cb_setArrowPulseLocation_Ljava_lang_String_Lus_sollanex_me_Location_D;
	    }

	    static void n_SetArrowPulseLocation_Ljava_lang_String_Lus_sollanex_me_Location_D(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, double p2)
	    {
	        MapView __this = GetObject<MapView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
	        string p0 = JNIEnv.GetString(native_p0, JniHandleOwnership.DoNotTransfer);
	        Location p1 = GetObject<Location>(native_p1, JniHandleOwnership.DoNotTransfer);
	        __this.SetArrowPulseLocation(p0, p1, p2);
	    }

	    /// <summary>
	    /// The doubles arrive as plain values, so the callback only has to resolve this before
	    /// forwarding.
	    /// </summary>
	    static Delegate GetSetCameraAltitude_DDHandler() {
	        if (cb_setCameraAltitude_DD == null)
	            cb_setCameraAltitude_DD = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, double, double>) n_SetCameraAltitude_DD);
	        return cb_setCameraAltitude_DD;
	    }

	    static void n_SetCameraAltitude_DD(IntPtr jnienv, IntPtr native__this, double p0, double p1)
	    {
	        MapView __this = GetObject<MapView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
	        __this.SetCameraAltitude(p0, p1);
	    }

	    /// <summary>
	    /// Six type arguments: the two handles plus one for each of the four doubles.
	    /// </summary>
	    static Delegate GetSetCameraOrientation_DDDDHandler() {
	        if (cb_setCameraOrientation_DDDD == null)
	            cb_setCameraOrientation_DDDD = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, double, double, double, double>) n_SetCameraOrientation_DDDD);
	        return cb_setCameraOrientation_DDDD;
	    }

	    static void n_SetCameraOrientation_DDDD(IntPtr jnienv, IntPtr native__this, double p0, double p1, double p2, double p3)
	    {
	        MapView __this = GetObject<MapView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
	        __this.SetCameraOrientation(p0, p1, p2, p3);
	    }

	    /// <summary>
	    /// The int is passed through unchanged.
	    /// </summary>
	    static Delegate GetSetDisplayListMode_IHandler() {
	        if (cb_setDisplayListMode_I == null)
	            cb_setDisplayListMode_I = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, int>) n_SetDisplayListMode_I);
	        return cb_setDisplayListMode_I;
	    }

	    static void n_SetDisplayListMode_I(IntPtr jnienv, IntPtr native__this, int p0)
	    {
	        MapView __this = GetObject<MapView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
	        __this.SetDisplayListMode(p0);
	    }

	    /// <summary>
	    /// A single double follows the two handles.
	    /// </summary>
	    static Delegate GetSetDynamicColorBarOffset_DHandler() {
	        if (cb_setDynamicColorBarOffset_D == null)
	            cb_setDynamicColorBarOffset_D = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, double>) n_SetDynamicColorBarOffset_D);
	        return cb_setDynamicColorBarOffset_D;
	    }

	    static void n_SetDynamicColorBarOffset_D(IntPtr jnienv, IntPtr native__this, double p0)
	    {
	        MapView __this = GetObject<MapView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
	        __this.SetDynamicColorBarOffset(p0);
	    }

	    /// <summary>
	    /// Five IntPtr arguments: environment, this, two string handles and the PointF handle.
	    /// </summary>
	    static Delegate GetSetDynamicMarkerAnchorPoint_Ljava_lang_String_Ljava_lang_String_Landroid_graphics_PointF_Handler() {
	        if (cb_setDynamicMarkerAnchorPoint_Ljava_lang_String_Ljava_lang_String_Landroid_graphics_PointF_ == null)
	            cb_setDynamicMarkerAnchorPoint_Ljava_lang_String_Ljava_lang_String_Landroid_graphics_PointF_ = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_SetDynamicMarkerAnchorPoint_Ljava_lang_String_Ljava_lang_String_Landroid_graphics_PointF_);
	        return cb_setDynamicMarkerAnchorPoint_Ljava_lang_String_Ljava_lang_String_Landroid_graphics_PointF_;
	    }

	    static void n_SetDynamicMarkerAnchorPoint_Ljava_lang_String_Ljava_lang_String_Landroid_graphics_PointF_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2)
	    {
	        MapView __this = GetObject<MapView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
	        string p0 = JNIEnv.GetString(native_p0, JniHandleOwnership.DoNotTransfer);
	        string p1 = JNIEnv.GetString(native_p1, JniHandleOwnership.DoNotTransfer);
	        // Wraps the PointF handle as its .NET type, borrowing rather than owning it.
	        Android.Graphics.PointF p2 = GetObject<Android.Graphics.PointF>(native_p2, JniHandleOwnership.DoNotTransfer);
	        __this.SetDynamicMarkerAnchorPoint(p0, p1, p2);
	    }

	    /// <summary>
	    /// Same delegate shape as the anchor-point handler; the delegate type does not tell PointF
	    /// and Bitmap apart, only the n_ method's GetObject call does.
	    /// </summary>
	    static Delegate GetSetDynamicMarkerImage_Ljava_lang_String_Ljava_lang_String_Landroid_graphics_Bitmap_Handler() {
	        if (cb_setDynamicMarkerImage_Ljava_lang_String_Ljava_lang_String_Landroid_graphics_Bitmap_ == null)
	            cb_setDynamicMarkerImage_Ljava_lang_String_Ljava_lang_String_Landroid_graphics_Bitmap_ = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_SetDynamicMarkerImage_Ljava_lang_String_Ljava_lang_String_Landroid_graphics_Bitmap_);
	        return cb_setDynamicMarkerImage_Ljava_lang_String_Ljava_lang_String_Landroid_graphics_Bitmap_;
	    }

	    static void n_SetDynamicMarkerImage_Ljava_lang_String_Ljava_lang_String_Landroid_graphics_Bitmap_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2)
	    {
	        MapView __this = GetObject<MapView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
	        string p0 = JNIEnv.GetString(native_p0, JniHandleOwnership.DoNotTransfer);
	        string p1 = JNIEnv.GetString(native_p1, JniHandleOwnership.DoNotTransfer);
	        // The Bitmap handle is wrapped the same way as the PointF above.
	        Android.Graphics.Bitmap p2 = GetObject<Android.Graphics.Bitmap>(native_p2, JniHandleOwnership.DoNotTransfer);
	        __this.SetDynamicMarkerImage(p0, p1, p2);
	    }

		/// <summary>
		/// Handler for the three-argument SetDynamicMarkerLocation; it needs its own cached
		/// delegate because the overload below has a different descriptor.
		/// </summary>
		static Delegate GetSetDynamicMarkerLocation_Ljava_lang_String_Ljava_lang_String_Lus_sollanex_me_Location_Handler ()
		{
			if (cb_setDynamicMarkerLocation_Ljava_lang_String_Ljava_lang_String_Lus_sollanex_me_Location_ == null)
				cb_setDynamicMarkerLocation_Ljava_lang_String_Ljava_lang_String_Lus_sollanex_me_Location_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_SetDynamicMarkerLocation_Ljava_lang_String_Ljava_lang_String_Lus_sollanex_me_Location_);
			return cb_setDynamicMarkerLocation_Ljava_lang_String_Ljava_lang_String_Lus_sollanex_me_Location_;
		}

		/// <summary>
		/// Converts both strings, then wraps the Location before calling the virtual method.
		/// </summary>
		static void n_SetDynamicMarkerLocation_Ljava_lang_String_Ljava_lang_String_Lus_sollanex_me_Location_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2)
		{
			MapView __this = GetObject<MapView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			string p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			Location p2 = GetObject<Location> (native_p2, JniHandleOwnership.DoNotTransfer);
			__this.SetDynamicMarkerLocation (p0, p1, p2);
		}

	    /// <summary>
	    /// Adds a trailing double to the previous delegate type to match the overload with four
	    /// parameters.
	    /// </summary>
	    static Delegate GetSetDynamicMarkerLocation_Ljava_lang_String_Ljava_lang_String_Lus_sollanex_me_Location_DHandler() {
	        if (cb_setDynamicMarkerLocation_Ljava_lang_String_Ljava_lang_String_Lus_sollanex_me_Location_D == null)
	            cb_setDynamicMarkerLocation_Ljava_lang_String_Ljava_lang_String_Lus_sollanex_me_Location_D = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, double>) n_SetDynamicMarkerLocation_Ljava_lang_String_Ljava_lang_String_Lus_sollanex_me_Location_D);
	        return cb_setDynamicMarkerLocation_Ljava_lang_String_Ljava_lang_String_Lus_sollanex_me_Location_D;
	    }

	    /// <summary>
	    /// Forwards the trailing double unchanged after converting the strings and wrapping the
	    /// Location.
	    /// </summary>
	    static void n_SetDynamicMarkerLocation_Ljava_lang_String_Ljava_lang_String_Lus_sollanex_me_Location_D(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2, double p3)
	    {
	        MapView __this = GetObject<MapView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
	        string p0 = JNIEnv.GetString(native_p0, JniHandleOwnership.DoNotTransfer);
	        string p1 = JNIEnv.GetString(native_p1, JniHandleOwnership.DoNotTransfer);
	        Location p2 = GetObject<Location>(native_p2, JniHandleOwnership.DoNotTransfer);
	        __this.SetDynamicMarkerLocation(p0, p1, p2, p3);
	    }

	    /// <summary>
	    /// One string handle and one ColorBar handle follow the environment and this pointers.
	    /// </summary>
	    static Delegate GetSetDynamicMarkerMapColorBar_Ljava_lang_String_Lus_sollanex_me_ColorBar_Handler() {
	        if (cb_setDynamicMarkerMapColorBar_Ljava_lang_String_Lus_sollanex_me_ColorBar_ == null)
	            cb_setDynamicMarkerMapColorBar_Ljava_lang_String_Lus_sollanex_me_ColorBar_ = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetDynamicMarkerMapColorBar_Ljava_lang_String_Lus_sollanex_me_ColorBar_);
	        return cb_setDynamicMarkerMapColorBar_Ljava_lang_String_Lus_sollanex_me_ColorBar_;
	    }

	    static void n_SetDynamicMarkerMapColorBar_Ljava_lang_String_Lus_sollanex_me_ColorBar_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
	    {
	        MapView __this = GetObject<MapView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
	        string p0 = JNIEnv.GetString(native_p0, JniHandleOwnership.DoNotTransfer);
	        // GetObject wraps the ColorBar handle as its .NET peer without taking ownership.
	        ColorBar p1 = GetObject<ColorBar>(native_p1, JniHandleOwnership.DoNotTransfer);
	        __this.SetDynamicMarkerMapColorBar(p0, p1);
	    }
    }
}
