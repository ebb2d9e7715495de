/*
 * Forwards a group of setter calls on the map view from managed code to the Java object behind it
 * through JNI, and routes the same calls back from Java when a managed subclass overrides them.
 * Each setter has three parts. A public virtual method packs its arguments into JValue slots and
 * invokes the Java method. A static n_ callback turns raw JNI handles back into managed objects
 * and calls that virtual method. A Get...Handler connector builds the delegate for the callback
 * once and caches it. Method IDs and delegates live in static fields filled on first use and
 * shared by every instance. Strings are the only arguments that need a new Java object, and each
 * one's local reference is released in a finally block.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using US.Sollanex.ME.Styles;
using Java.Interop;
using Java.Lang;

namespace US.Sollanex.ME {
public partial class MapView
{
	#pragma warning disable 0169
	/// <summary>
	/// Connector named in the Register attribute below, used when the Java method is bound to
	/// native code for a managed subclass. It returns the same cached delegate on every call.
	/// </summary>
	static Delegate GetSetDynamicMarkerOffset_Ljava_lang_String_Ljava_lang_String_Landroid_graphics_PointF_Handler ()
	{
		// The delegate is created only once. Keeping it in a static field also keeps it reachable,
		// so the garbage collector cannot reclaim it while native code still holds a pointer to
		// it.
		if (cb_setDynamicMarkerOffset_Ljava_lang_String_Ljava_lang_String_Landroid_graphics_PointF_ == null)
			cb_setDynamicMarkerOffset_Ljava_lang_String_Ljava_lang_String_Landroid_graphics_PointF_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_SetDynamicMarkerOffset_Ljava_lang_String_Ljava_lang_String_Landroid_graphics_PointF_);
		// JNINativeWrapper.CreateDelegate wraps the callback so that a managed exception raised
		// inside it is passed to Java rather than unwinding through native frames.
		return cb_setDynamicMarkerOffset_Ljava_lang_String_Ljava_lang_String_Landroid_graphics_PointF_;
	}

	/// <summary>
	/// Entry point from Java. The five IntPtr parameters are the JNI environment, the Java this,
	/// two java.lang.String references and a PointF reference, in the order of the signature
	/// (Ljava/lang/String;Ljava/lang/String;Landroid/graphics/PointF;)V.
	/// </summary>
	static void n_SetDynamicMarkerOffset_Ljava_lang_String_Ljava_lang_String_Landroid_graphics_PointF_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2)
	{
		// DoNotTransfer, because the incoming references belong to the JNI call frame; the managed
		// side only looks up or creates a peer for them and must not delete them.
		global::US.Sollanex.ME.MapView __this = global::Java.Lang.Object.GetObject<global::US.Sollanex.ME.MapView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		// Copies the Java string into a managed string. The JNI reference itself stays owned by
		// the caller.
		string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
		string p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
		// GetObject returns the managed peer already registered for this Java PointF, or wraps the
		// handle in a new one.
		global::Android.Graphics.PointF p2 = global::Java.Lang.Object.GetObject<global::Android.Graphics.PointF> (native_p2, JniHandleOwnership.DoNotTransfer);
		// Calls the virtual method, so a managed override runs; the base implementation would then
		// go back to Java by the non-virtual path.
		__this.SetDynamicMarkerOffset (p0, p1, p2);
	}
	#pragma warning restore 0169

	// Metadata.xml XPath method reference: path="/api/package[@name='us.sollanex.me']/class[@name='MapView']/method[@name='setDynamicMarkerOffset' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='android.graphics.PointF']]"
	[global::Android.Runtime.Register ("setDynamicMarkerOffset", "(Ljava/lang/String;Ljava/lang/String;Landroid/graphics/PointF;)V", "GetSetDynamicMarkerOffset_Ljava_lang_String_Ljava_lang_String_Landroid_graphics_PointF_Handler")]
	public unsafe virtual void SetDynamicMarkerOffset (string p0, string p1, global::Android.Graphics.PointF p2)
	{
		// The method ID is looked up on the first call only and reused afterwards. A zero value
		// means it has not been resolved yet.
		if (id_setDynamicMarkerOffset_Ljava_lang_String_Ljava_lang_String_Landroid_graphics_PointF_ == IntPtr.Zero)
			id_setDynamicMarkerOffset_Ljava_lang_String_Ljava_lang_String_Landroid_graphics_PointF_ = JNIEnv.GetMethodID (class_ref, "setDynamicMarkerOffset", "(Ljava/lang/String;Ljava/lang/String;Landroid/graphics/PointF;)V");
		// NewString creates a Java string and returns a local reference to it. That reference is
		// freed in the finally block below, so it does not pile up across repeated calls.
		IntPtr native_p0 = JNIEnv.NewString (p0);
		IntPtr native_p1 = JNIEnv.NewString (p1);
		// The try begins only after both strings exist, so the finally block always deletes two
		// references that were actually created.
		try {
			// stackalloc puts the three argument slots on the stack. They need no
			// garbage-collected allocation and last only until the method returns, which is long
			// enough for the synchronous JNI call.
			JValue* __args = stackalloc JValue [3];
			__args [0] = new JValue (native_p0);
			__args [1] = new JValue (native_p1);
			// The PointF is passed as its Java handle, in slot 2 to match the third parameter of
			// the signature.
			__args [2] = new JValue (p2);
			// When the runtime type is exactly the bound type, a normal virtual call is enough. A
			// managed subclass instead gets a non-virtual call on the bound class. A virtual call
			// there would reach the Java override that calls back into n_SetDynamicMarkerOffset
			// and from there into this method again, without end.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_setDynamicMarkerOffset_Ljava_lang_String_Ljava_lang_String_Landroid_graphics_PointF_, __args);
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setDynamicMarkerOffset", "(Ljava/lang/String;Ljava/lang/String;Landroid/graphics/PointF;)V"), __args);
		} finally {
			// Runs whether the Java call returns normally or throws, so neither string reference
			// survives the call.
			JNIEnv.DeleteLocalRef (native_p0);
			JNIEnv.DeleteLocalRef (native_p1);
		}
	}
	#pragma warning restore 0169

	#pragma warning disable 0169
	/// <summary>
	/// Connector for the two-string, two-double overload. The delegate's parameter list (IntPtr,
	/// IntPtr, IntPtr, IntPtr, double, double) must match the callback exactly.
	/// </summary>
	static Delegate GetSetDynamicMarkerRotation_Ljava_lang_String_Ljava_lang_String_DDHandler ()
	{
		if (cb_setDynamicMarkerRotation_Ljava_lang_String_Ljava_lang_String_DD == null)
			cb_setDynamicMarkerRotation_Ljava_lang_String_Ljava_lang_String_DD = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr, double, double>) n_SetDynamicMarkerRotation_Ljava_lang_String_Ljava_lang_String_DD);
		return cb_setDynamicMarkerRotation_Ljava_lang_String_Ljava_lang_String_DD;
	}

	/// <summary>
	/// Java doubles arrive as plain double values, so only the two string handles need converting;
	/// p2 and p3 go straight through.
	/// </summary>
	static void n_SetDynamicMarkerRotation_Ljava_lang_String_Ljava_lang_String_DD (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, double p2, double p3)
	{
		global::US.Sollanex.ME.MapView __this = global::Java.Lang.Object.GetObject<global::US.Sollanex.ME.MapView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
		string p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
		__this.SetDynamicMarkerRotation (p0, p1, p2, p3);
	}
	#pragma warning restore 0169

	// Metadata.xml XPath method reference: path="/api/package[@name='us.sollanex.me']/class[@name='MapView']/method[@name='setDynamicMarkerRotation' and count(parameter)=4 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='double'] and parameter[4][@type='double']]"
	[global::Android.Runtime.Register ("setDynamicMarkerRotation", "(Ljava/lang/String;Ljava/lang/String;DD)V", "GetSetDynamicMarkerRotation_Ljava_lang_String_Ljava_lang_String_DDHandler")]
	public unsafe virtual void SetDynamicMarkerRotation (string p0, string p1, double p2, double p3)
	{
		// The signature (Ljava/lang/String;Ljava/lang/String;DD)V reads as two strings, two
		// doubles, returning void. GetMethodID needs this exact text, or the lookup fails.
		if (id_setDynamicMarkerRotation_Ljava_lang_String_Ljava_lang_String_DD == IntPtr.Zero)
			id_setDynamicMarkerRotation_Ljava_lang_String_Ljava_lang_String_DD = JNIEnv.GetMethodID (class_ref, "setDynamicMarkerRotation", "(Ljava/lang/String;Ljava/lang/String;DD)V");
		IntPtr native_p0 = JNIEnv.NewString (p0);
		IntPtr native_p1 = JNIEnv.NewString (p1);
		try {
			// Four slots, one for each parameter, in signature order: two string references, then
			// the two doubles.
			JValue* __args = stackalloc JValue [4];
			__args [0] = new JValue (native_p0);
			__args [1] = new JValue (native_p1);
			__args [2] = new JValue (p2);
			// A JValue built from a double fills the JNI double field. Putting the values in the
			// wrong slot order would pass the wrong values without any error.
			__args [3] = new JValue (p3);
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_setDynamicMarkerRotation_Ljava_lang_String_Ljava_lang_String_DD, __args);
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setDynamicMarkerRotation", "(Ljava/lang/String;Ljava/lang/String;DD)V"), __args);
		} finally {
			// Both string references are released whichever branch made the call.
			JNIEnv.DeleteLocalRef (native_p0);
			JNIEnv.DeleteLocalRef (native_p1);
		}
	}
	#pragma warning restore 0169

	#pragma warning disable 0169
	/// <summary>
	/// Connector for the single ColorBar argument. This method has no string to convert and so no
	/// cleanup.
	/// </summary>
	static Delegate GetSetDynamicTerrainColorBar_Lus_sollanex_me_ColorBar_Handler ()
	{
		if (cb_setDynamicTerrainColorBar_Lus_sollanex_me_ColorBar_ == null)
			cb_setDynamicTerrainColorBar_Lus_sollanex_me_ColorBar_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetDynamicTerrainColorBar_Lus_sollanex_me_ColorBar_);
		return cb_setDynamicTerrainColorBar_Lus_sollanex_me_ColorBar_;
	}

	/// <summary>
	/// The one object argument arrives as a handle and is turned into its managed peer before the
	/// virtual call.
	/// </summary>
	static void n_SetDynamicTerrainColorBar_Lus_sollanex_me_ColorBar_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
	{
		global::US.Sollanex.ME.MapView __this = global::Java.Lang.Object.GetObject<global::US.Sollanex.ME.MapView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		// DoNotTransfer leaves deletion of the ColorBar reference to the JNI frame that passed it
		// in.
		global::US.Sollanex.ME.ColorBar p0 = global::Java.Lang.Object.GetObject<global::US.Sollanex.ME.ColorBar> (native_p0, JniHandleOwnership.DoNotTransfer);
		__this.SetDynamicTerrainColorBar (p0);
	}
	#pragma warning restore 0169

	// Metadata.xml XPath method reference: path="/api/package[@name='us.sollanex.me']/class[@name='MapView']/method[@name='setDynamicTerrainColorBar' and count(parameter)=1 and parameter[1][@type='us.sollanex.me.ColorBar']]"
	[global::Android.Runtime.Register ("setDynamicTerrainColorBar", "(Lus/sollanex/me/ColorBar;)V", "GetSetDynamicTerrainColorBar_Lus_sollanex_me_ColorBar_Handler")]
	public unsafe virtual void SetDynamicTerrainColorBar (global::US.Sollanex.ME.ColorBar p0)
	{
		// The method ID is cached per signature. Every overload in this file keeps its own field.
		if (id_setDynamicTerrainColorBar_Lus_sollanex_me_ColorBar_ == IntPtr.Zero)
			id_setDynamicTerrainColorBar_Lus_sollanex_me_ColorBar_ = JNIEnv.GetMethodID (class_ref, "setDynamicTerrainColorBar", "(Lus/sollanex/me/ColorBar;)V");
		// One slot holding the ColorBar's Java handle. No try/finally is needed, because nothing
		// here creates a new local reference.
		JValue* __args = stackalloc JValue [1];
		__args [0] = new JValue (p0);
		// Same choice between a virtual and a non-virtual call as in the other setters. In the
		// non-virtual branch the method ID is looked up again on every call, not cached.
		if (GetType () == ThresholdType)
			JNIEnv.CallVoidMethod  (Handle, id_setDynamicTerrainColorBar_Lus_sollanex_me_ColorBar_, __args);
		else
			JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setDynamicTerrainColorBar", "(Lus/sollanex/me/ColorBar;)V"), __args);
	}
	#pragma warning restore 0169

	#pragma warning disable 0169
	/// <summary>
	/// Connector for a method taking three floats, signature (FFF)V.
	/// </summary>
	static Delegate GetSetExposureAtmosphereRayleigh_FFFHandler ()
	{
		if (cb_setExposureAtmosphereRayleigh_FFF == null)
			cb_setExposureAtmosphereRayleigh_FFF = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, float, float, float>) n_SetExposureAtmosphereRayleigh_FFF);
		return cb_setExposureAtmosphereRayleigh_FFF;
	}

	/// <summary>
	/// The float arguments arrive as native values and are forwarded without conversion.
	/// </summary>
	static void n_SetExposureAtmosphereRayleigh_FFF (IntPtr jnienv, IntPtr native__this, float p0, float p1, float p2)
	{
		global::US.Sollanex.ME.MapView __this = global::Java.Lang.Object.GetObject<global::US.Sollanex.ME.MapView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		__this.SetExposureAtmosphereRayleigh (p0, p1, p2);
	}
	#pragma warning restore 0169

	// Metadata.xml XPath method reference: path="/api/package[@name='us.sollanex.me']/class[@name='MapView']/method[@name='setExposureAtmosphereRayleigh' and count(parameter)=3 and parameter[1][@type='float'] and parameter[2][@type='float'] and parameter[3][@type='float']]"
	[global::Android.Runtime.Register ("setExposureAtmosphereRayleigh", "(FFF)V", "GetSetExposureAtmosphereRayleigh_FFFHandler")]
	public unsafe virtual void SetExposureAtmosphereRayleigh (float p0, float p1, float p2)
	{
		// The method ID is resolved once, against class_ref, for the signature (FFF)V.
		if (id_setExposureAtmosphereRayleigh_FFF == IntPtr.Zero)
			id_setExposureAtmosphereRayleigh_FFF = JNIEnv.GetMethodID (class_ref, "setExposureAtmosphereRayleigh", "(FFF)V");
		// Three float slots in parameter order; no local references are created.
		JValue* __args = stackalloc JValue [3];
		__args [0] = new JValue (p0);
		__args [1] = new JValue (p1);
		__args [2] = new JValue (p2);
		if (GetType () == ThresholdType)
			JNIEnv.CallVoidMethod  (Handle, id_setExposureAtmosphereRayleigh_FFF, __args);
		else
			JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setExposureAtmosphereRayleigh", "(FFF)V"), __args);
	}
	#pragma warning restore 0169

	#pragma warning disable 0169
	/// <summary>
	/// Connector for the two-argument SetHaloPulseLocation. The three-argument overload has its own
	/// connector, delegate and method ID, because JNI tells the two apart only by signature.
	/// </summary>
	static Delegate GetSetHaloPulseLocation_Ljava_lang_String_Lus_sollanex_me_Location_Handler ()
	{
		if (cb_setHaloPulseLocation_Ljava_lang_String_Lus_sollanex_me_Location_ == null)
			cb_setHaloPulseLocation_Ljava_lang_String_Lus_sollanex_me_Location_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetHaloPulseLocation_Ljava_lang_String_Lus_sollanex_me_Location_);
		return cb_setHaloPulseLocation_Ljava_lang_String_Lus_sollanex_me_Location_;
	}

	/// <summary>
	/// Converts the string and the Location handle, then calls the two-argument virtual overload.
	/// </summary>
	static void n_SetHaloPulseLocation_Ljava_lang_String_Lus_sollanex_me_Location_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
	{
		global::US.Sollanex.ME.MapView __this = global::Java.Lang.Object.GetObject<global::US.Sollanex.ME.MapView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
		global::US.Sollanex.ME.Location p1 = global::Java.Lang.Object.GetObject<global::US.Sollanex.ME.Location> (native_p1, JniHandleOwnership.DoNotTransfer);
		__this.SetHaloPulseLocation (p0, p1);
	}
	#pragma warning restore 0169

	// Metadata.xml XPath method reference: path="/api/package[@name='us.sollanex.me']/class[@name='MapView']/method[@name='setHaloPulseLocation' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='us.sollanex.me.Location']]"
	[global::Android.Runtime.Register ("setHaloPulseLocation", "(Ljava/lang/String;Lus/sollanex/me/Location;)V", "GetSetHaloPulseLocation_Ljava_lang_String_Lus_sollanex_me_Location_Handler")]
	public unsafe virtual void SetHaloPulseLocation (string p0, global::US.Sollanex.ME.Location p1)
	{
		// The cached ID belongs to the (Ljava/lang/String;Lus/sollanex/me/Location;)V signature
		// only. Sharing one ID with the overload that adds a double would call the wrong Java
		// method.
		if (id_setHaloPulseLocation_Ljava_lang_String_Lus_sollanex_me_Location_ == IntPtr.Zero)
			id_setHaloPulseLocation_Ljava_lang_String_Lus_sollanex_me_Location_ = JNIEnv.GetMethodID (class_ref, "setHaloPulseLocation", "(Ljava/lang/String;Lus/sollanex/me/Location;)V");
		IntPtr native_p0 = JNIEnv.NewString (p0);
		try {
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (native_p0);
			// The Location goes in as its existing Java handle; only the string needed a new
			// reference.
			__args [1] = new JValue (p1);
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_setHaloPulseLocation_Ljava_lang_String_Lus_sollanex_me_Location_, __args);
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setHaloPulseLocation", "(Ljava/lang/String;Lus/sollanex/me/Location;)V"), __args);
		} finally {
			// Releases the string reference on both the normal path and the exception path.
			JNIEnv.DeleteLocalRef (native_p0);
		}
	}
	#pragma warning restore 0169

	#pragma warning disable 0169
	/// <summary>
	/// Connector for the overload that adds a trailing double.
	/// </summary>
	static Delegate GetSetHaloPulseLocation_Ljava_lang_String_Lus_sollanex_me_Location_DHandler ()
	{
		if (cb_setHaloPulseLocation_Ljava_lang_String_Lus_sollanex_me_Location_D == null)
			cb_setHaloPulseLocation_Ljava_lang_String_Lus_sollanex_me_Location_D = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr, double>) n_SetHaloPulseLocation_Ljava_lang_String_Lus_sollanex_me_Location_D);
		return cb_setHaloPulseLocation_Ljava_lang_String_Lus_sollanex_me_Location_D;
	}

	/// <summary>
	/// The double needs no conversion. The string and the Location are turned from handles into
	/// managed values.
	/// </summary>
	static void n_SetHaloPulseLocation_Ljava_lang_String_Lus_sollanex_me_Location_D (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, double p2)
	{
		global::US.Sollanex.ME.MapView __this = global::Java.Lang.Object.GetObject<global::US.Sollanex.ME.MapView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
		global::US.Sollanex.ME.Location p1 = global::Java.Lang.Object.GetObject<global::US.Sollanex.ME.Location> (native_p1, JniHandleOwnership.DoNotTransfer);
		__this.SetHaloPulseLocation (p0, p1, p2);
	}
	#pragma warning restore 0169

	// Metadata.xml XPath method reference: path="/api/package[@name='us.sollanex.me']/class[@name='MapView']/method[@name='setHaloPulseLocation' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='us.sollanex.me.Location'] and parameter[3][@type='double']]"
	[global::Android.Runtime.Register ("setHaloPulseLocation", "(Ljava/lang/String;Lus/sollanex/me/Location;D)V", "GetSetHaloPulseLocation_Ljava_lang_String_Lus_sollanex_me_Location_DHandler")]
	public unsafe virtual void SetHaloPulseLocation (string p0, global::US.Sollanex.ME.Location p1, double p2)
	{
		// The signature ends in D before the closing parenthesis, which is what tells this
		// overload apart from the two-argument one.
		if (id_setHaloPulseLocation_Ljava_lang_String_Lus_sollanex_me_Location_D == IntPtr.Zero)
			id_setHaloPulseLocation_Ljava_lang_String_Lus_sollanex_me_Location_D = JNIEnv.GetMethodID (class_ref, "setHaloPulseLocation", "(Ljava/lang/String;Lus/sollanex/me/Location;D)V");
		IntPtr native_p0 = JNIEnv.NewString (p0);
		try {
			JValue* __args = stackalloc JValue [3];
			__args [0] = new JValue (native_p0);
			__args [1] = new JValue (p1);
			// The double takes slot 2, after the string and the Location, in signature order.
			__args [2] = new JValue (p2);
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_setHaloPulseLocation_Ljava_lang_String_Lus_sollanex_me_Location_D, __args);
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setHaloPulseLocation", "(Ljava/lang/String;Lus/sollanex/me/Location;D)V"), __args);
		} finally {
			JNIEnv.DeleteLocalRef (native_p0);
		}
	}
	#pragma warning restore 0169

	#pragma warning disable 0169
	/// <summary>
	/// Connector for the single-string setter (Ljava/lang/String;)V.
	/// </summary>
	static Delegate GetSetLicenseKey_Ljava_lang_String_Handler ()
	{
		if (cb_setLicenseKey_Ljava_lang_String_ == null)
			cb_setLicenseKey_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetLicenseKey_Ljava_lang_String_);
		return cb_setLicenseKey_Ljava_lang_String_;
	}

	/// <summary>
	/// The string is copied out of the Java reference before the virtual call, so the managed
	/// method never sees a raw handle.
	/// </summary>
	static void n_SetLicenseKey_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
	{
		global::US.Sollanex.ME.MapView __this = global::Java.Lang.Object.GetObject<global::US.Sollanex.ME.MapView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
		__this.SetLicenseKey (p0);
	}
	#pragma warning restore 0169

	// Metadata.xml XPath method reference: path="/api/package[@name='us.sollanex.me']/class[@name='MapView']/method[@name='setLicenseKey' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
	[global::Android.Runtime.Register ("setLicenseKey", "(Ljava/lang/String;)V", "GetSetLicenseKey_Ljava_lang_String_Handler")]
	public unsafe virtual void SetLicenseKey (string p0)
	{
		// Resolves the method ID once for all instances.
		if (id_setLicenseKey_Ljava_lang_String_ == IntPtr.Zero)
			id_setLicenseKey_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setLicenseKey", "(Ljava/lang/String;)V");
		// The string is handed to Java as a new local reference, which the finally block below
		// frees after the call.
		IntPtr native_p0 = JNIEnv.NewString (p0);
		try {
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (native_p0);
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_setLicenseKey_Ljava_lang_String_, __args);
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setLicenseKey", "(Ljava/lang/String;)V"), __args);
		} finally {
			// Frees the only reference this method created.
			JNIEnv.DeleteLocalRef (native_p0);
		}
	}
	#pragma warning restore 0169

	#pragma warning disable 0169
	/// <summary>
	/// Connector for a second three-float setter. Its delegate type matches the Rayleigh setter,
	/// but it wraps a different callback.
	/// </summary>
	static Delegate GetSetLightWavelengths_FFFHandler ()
	{
		if (cb_setLightWavelengths_FFF == null)
			cb_setLightWavelengths_FFF = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, float, float, float>) n_SetLightWavelengths_FFF);
		return cb_setLightWavelengths_FFF;
	}

	/// <summary>
	/// Forwards the three floats unchanged to the virtual method.
	/// </summary>
	static void n_SetLightWavelengths_FFF (IntPtr jnienv, IntPtr native__this, float p0, float p1, float p2)
	{
		global::US.Sollanex.ME.MapView __this = global::Java.Lang.Object.GetObject<global::US.Sollanex.ME.MapView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		__this.SetLightWavelengths (p0, p1, p2);
	}
	#pragma warning restore 0169

	// Metadata.xml XPath method reference: path="/api/package[@name='us.sollanex.me']/class[@name='MapView']/method[@name='setLightWavelengths' and count(parameter)=3 and parameter[1][@type='float'] and parameter[2][@type='float'] and parameter[3][@type='float']]"
	[global::Android.Runtime.Register ("setLightWavelengths", "(FFF)V", "GetSetLightWavelengths_FFFHandler")]
	public unsafe virtual void SetLightWavelengths (float p0, float p1, float p2)
	{
		// Looked up by name and signature. Two methods with the same (FFF)V signature are told
		// apart by name alone.
		if (id_setLightWavelengths_FFF == IntPtr.Zero)
			id_setLightWavelengths_FFF = JNIEnv.GetMethodID (class_ref, "setLightWavelengths", "(FFF)V");
		JValue* __args = stackalloc JValue [3];
		__args [0] = new JValue (p0);
		__args [1] = new JValue (p1);
		__args [2] = new JValue (p2);
		if (GetType () == ThresholdType)
			JNIEnv.CallVoidMethod  (Handle, id_setLightWavelengths_FFF, __args);
		else
			JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setLightWavelengths", "(FFF)V"), __args);
	}
	#pragma warning restore 0169

	#pragma warning disable 0169
	/// <summary>
	/// Connector for the setter that takes a single LightingType object.
	/// </summary>
	static Delegate GetSetLightingType_Lus_sollanex_me_LightingType_Handler ()
	{
		if (cb_setLightingType_Lus_sollanex_me_LightingType_ == null)
			cb_setLightingType_Lus_sollanex_me_LightingType_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetLightingType_Lus_sollanex_me_LightingType_);
		return cb_setLightingType_Lus_sollanex_me_LightingType_;
	}

	static void n_SetLightingType_Lus_sollanex_me_LightingType_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
	{
		global::US.Sollanex.ME.MapView __this = global::Java.Lang.Object.GetObject<global::US.Sollanex.ME.MapView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		// LightingType arrives as a Java object handle and is wrapped or matched to its existing
		// managed peer, like any other bound class.
		global::US.Sollanex.ME.LightingType p0 = global::Java.Lang.Object.GetObject<global::US.Sollanex.ME.LightingType> (native_p0, JniHandleOwnership.DoNotTransfer);
		__this.SetLightingType (p0);
	}
	#pragma warning restore 0169

	// Metadata.xml XPath method reference: path="/api/package[@name='us.sollanex.me']/class[@name='MapView']/method[@name='setLightingType' and count(parameter)=1 and parameter[1][@type='us.sollanex.me.LightingType']]"
	[global::Android.Runtime.Register ("setLightingType", "(Lus/sollanex/me/LightingType;)V", "GetSetLightingType_Lus_sollanex_me_LightingType_Handler")]
	public unsafe virtual void SetLightingType (global::US.Sollanex.ME.LightingType p0)
	{
		// The method ID is cached per signature.
		if (id_setLightingType_Lus_sollanex_me_LightingType_ == IntPtr.Zero)
			id_setLightingType_Lus_sollanex_me_LightingType_ = JNIEnv.GetMethodID (class_ref, "setLightingType", "(Lus/sollanex/me/LightingType;)V");
		JValue* __args = stackalloc JValue [1];
		__args [0] = new JValue (p0);
		if (GetType () == ThresholdType)
			JNIEnv.CallVoidMethod  (Handle, id_setLightingType_Lus_sollanex_me_LightingType_, __args);
		else
			JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setLightingType", "(Lus/sollanex/me/LightingType;)V"), __args);
	}
	#pragma warning restore 0169

	#pragma warning disable 0169
	/// <summary>
	/// Connector for a setter whose parameters mix reference and primitive types: string, int,
	/// LineStyle.
	/// </summary>
	static Delegate GetSetLineStyleOnVectorMap_Ljava_lang_String_ILus_sollanex_me_styles_LineStyle_Handler ()
	{
		if (cb_setLineStyleOnVectorMap_Ljava_lang_String_ILus_sollanex_me_styles_LineStyle_ == null)
			cb_setLineStyleOnVectorMap_Ljava_lang_String_ILus_sollanex_me_styles_LineStyle_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, int, IntPtr>) n_SetLineStyleOnVectorMap_Ljava_lang_String_ILus_sollanex_me_styles_LineStyle_);
		return cb_setLineStyleOnVectorMap_Ljava_lang_String_ILus_sollanex_me_styles_LineStyle_;
	}

	/// <summary>
	/// The int arrives as a plain value between the two handles; only the string and the LineStyle
	/// need converting.
	/// </summary>
	static void n_SetLineStyleOnVectorMap_Ljava_lang_String_ILus_sollanex_me_styles_LineStyle_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1, IntPtr native_p2)
	{
		global::US.Sollanex.ME.MapView __this = global::Java.Lang.Object.GetObject<global::US.Sollanex.ME.MapView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
		global::US.Sollanex.ME.Styles.LineStyle p2 = global::Java.Lang.Object.GetObject<global::US.Sollanex.ME.Styles.LineStyle> (native_p2, JniHandleOwnership.DoNotTransfer);
		__this.SetLineStyleOnVectorMap (p0, p1, p2);
	}
	#pragma warning restore 0169

	// Metadata.xml XPath method reference: path="/api/package[@name='us.sollanex.me']/class[@name='MapView']/method[@name='setLineStyleOnVectorMap' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='int'] and parameter[3][@type='us.sollanex.me.styles.LineStyle']]"
	[global::Android.Runtime.Register ("setLineStyleOnVectorMap", "(Ljava/lang/String;ILus/sollanex/me/styles/LineStyle;)V", "GetSetLineStyleOnVectorMap_Ljava_lang_String_ILus_sollanex_me_styles_LineStyle_Handler")]
	public unsafe virtual void SetLineStyleOnVectorMap (string p0, int p1, global::US.Sollanex.ME.Styles.LineStyle p2)
	{
		if (id_setLineStyleOnVectorMap_Ljava_lang_String_ILus_sollanex_me_styles_LineStyle_ == IntPtr.Zero)
			id_setLineStyleOnVectorMap_Ljava_lang_String_ILus_sollanex_me_styles_LineStyle_ = JNIEnv.GetMethodID (class_ref, "setLineStyleOnVectorMap", "(Ljava/lang/String;ILus/sollanex/me/styles/LineStyle;)V");
		IntPtr native_p0 = JNIEnv.NewString (p0);
		try {
			// Slot order is string, int, LineStyle, as in the signature
			// (Ljava/lang/String;ILus/sollanex/me/styles/LineStyle;)V.
			JValue* __args = stackalloc JValue [3];
			__args [0] = new JValue (native_p0);
			__args [1] = new JValue (p1);
			__args [2] = new JValue (p2);
			// The virtual/non-virtual choice here follows the same rule as in every other setter
			// in this file.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_setLineStyleOnVectorMap_Ljava_lang_String_ILus_sollanex_me_styles_LineStyle_, __args);
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setLineStyleOnVectorMap", "(Ljava/lang/String;ILus/sollanex/me/styles/LineStyle;)V"), __args);
		} finally {
			JNIEnv.DeleteLocalRef (native_p0);
		}
	}
	#pragma warning restore 0169

	#pragma warning disable 0169
	/// <summary>
	/// Connector for SetLocation3D, which takes a Location3D and a double.
	/// </summary>
	static Delegate GetSetLocation3D_Lus_sollanex_me_Location3D_DHandler ()
	{
		if (cb_setLocation3D_Lus_sollanex_me_Location3D_D == null)
			cb_setLocation3D_Lus_sollanex_me_Location3D_D = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, double>) n_SetLocation3D_Lus_sollanex_me_Location3D_D);
		return cb_setLocation3D_Lus_sollanex_me_Location3D_D;
	}

	/// <summary>
	/// Converts the Location3D handle and forwards the double as it is.
	/// </summary>
	static void n_SetLocation3D_Lus_sollanex_me_Location3D_D (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, double p1)
	{
		global::US.Sollanex.ME.MapView __this = global::Java.Lang.Object.GetObject<global::US.Sollanex.ME.MapView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		global::US.Sollanex.ME.Location3D p0 = global::Java.Lang.Object.GetObject<global::US.Sollanex.ME.Location3D> (native_p0, JniHandleOwnership.DoNotTransfer);
		__this.SetLocation3D (p0, p1);
	}
	#pragma warning restore 0169

	// Metadata.xml XPath method reference: path="/api/package[@name='us.sollanex.me']/class[@name='MapView']/method[@name='setLocation3D' and count(parameter)=2 and parameter[1][@type='us.sollanex.me.Location3D'] and parameter[2][@type='double']]"
	[global::Android.Runtime.Register ("setLocation3D", "(Lus/sollanex/me/Location3D;D)V", "GetSetLocation3D_Lus_sollanex_me_Location3D_DHandler")]
	public unsafe virtual void SetLocation3D (global::US.Sollanex.ME.Location3D p0, double p1)
	{
		// Resolves (Lus/sollanex/me/Location3D;D)V once and reuses it.
		if (id_setLocation3D_Lus_sollanex_me_Location3D_D == IntPtr.Zero)
			id_setLocation3D_Lus_sollanex_me_Location3D_D = JNIEnv.GetMethodID (class_ref, "setLocation3D", "(Lus/sollanex/me/Location3D;D)V");
		// Two slots: the object handle, then the double. No local reference is created, so no
		// cleanup is needed.
		JValue* __args = stackalloc JValue [2];
		__args [0] = new JValue (p0);
		__args [1] = new JValue (p1);
		if (GetType () == ThresholdType)
			JNIEnv.CallVoidMethod  (Handle, id_setLocation3D_Lus_sollanex_me_Location3D_D, __args);
		else
			JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setLocation3D", "(Lus/sollanex/me/Location3D;D)V"), __args);
	}
	#pragma warning restore 0169

	#pragma warning disable 0169
	/// <summary>
	/// Connector for the one-argument SetLocation. The overload with a trailing double is
	/// registered separately under its own signature.
	/// </summary>
	static Delegate GetSetLocation_Lus_sollanex_me_Location_Handler ()
	{
		if (cb_setLocation_Lus_sollanex_me_Location_ == null)
			cb_setLocation_Lus_sollanex_me_Location_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetLocation_Lus_sollanex_me_Location_);
		return cb_setLocation_Lus_sollanex_me_Location_;
	}

	/// <summary>
	/// Wraps the Location handle and calls the one-argument virtual overload.
	/// </summary>
	static void n_SetLocation_Lus_sollanex_me_Location_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
	{
		global::US.Sollanex.ME.MapView __this = global::Java.Lang.Object.GetObject<global::US.Sollanex.ME.MapView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		global::US.Sollanex.ME.Location p0 = global::Java.Lang.Object.GetObject<global::US.Sollanex.ME.Location> (native_p0, JniHandleOwnership.DoNotTransfer);
		__this.SetLocation (p0);
	}
	#pragma warning restore 0169

	// Metadata.xml XPath method reference: path="/api/package[@name='us.sollanex.me']/class[@name='MapView']/method[@name='setLocation' and count(parameter)=1 and parameter[1][@type='us.sollanex.me.Location']]"
	[global::Android.Runtime.Register ("setLocation", "(Lus/sollanex/me/Location;)V", "GetSetLocation_Lus_sollanex_me_Location_Handler")]
	public unsafe virtual void SetLocation (global::US.Sollanex.ME.Location p0)
	{
		// This ID belongs to (Lus/sollanex/me/Location;)V alone and is not shared with the
		// two-argument overload.
		if (id_setLocation_Lus_sollanex_me_Location_ == IntPtr.Zero)
			id_setLocation_Lus_sollanex_me_Location_ = JNIEnv.GetMethodID (class_ref, "setLocation", "(Lus/sollanex/me/Location;)V");
		JValue* __args = stackalloc JValue [1];
		__args [0] = new JValue (p0);
		if (GetType () == ThresholdType)
			JNIEnv.CallVoidMethod  (Handle, id_setLocation_Lus_sollanex_me_Location_, __args);
		else
			JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setLocation", "(Lus/sollanex/me/Location;)V"), __args);
	}
	#pragma warning restore 0169

	#pragma warning disable 0169
	/// <summary>
	/// Connector for SetLocation with a trailing double. Its callback is declared below the public
	/// method rather than above it, but the lookup works by name, so the order does not matter.
	/// </summary>
	static Delegate GetSetLocation_Lus_sollanex_me_Location_DHandler ()
	{
		if (cb_setLocation_Lus_sollanex_me_Location_D == null)
			cb_setLocation_Lus_sollanex_me_Location_D = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, double>) n_SetLocation_Lus_sollanex_me_Location_D);
		return cb_setLocation_Lus_sollanex_me_Location_D;
	}

		/// <summary>
		/// The third Register argument names the connector above; Android finds that method by this
		/// string when it binds the native callback.
		/// </summary>
		[Register ("setLocation", "(Lus/sollanex/me/Location;D)V", "GetSetLocation_Lus_sollanex_me_Location_DHandler")]
		public virtual unsafe void SetLocation (Location p0, double p1)
		{
			// Cached ID for the (Lus/sollanex/me/Location;D)V signature.
			if (id_setLocation_Lus_sollanex_me_Location_D == IntPtr.Zero)
				id_setLocation_Lus_sollanex_me_Location_D = JNIEnv.GetMethodID (class_ref, "setLocation", "(Lus/sollanex/me/Location;D)V");
			// Location handle in slot 0, double in slot 1, as in the signature.
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			// A managed subclass is called through the bound class's implementation so that its
			// override is not entered again from Java.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod (Handle, id_setLocation_Lus_sollanex_me_Location_D, __args);
			else
				JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setLocation", "(Lus/sollanex/me/Location;D)V"), __args);
		}

		/// <summary>
		/// Callback for the two-argument SetLocation. GetObject is reached here without a type
		/// qualifier because MapView inherits it from Java.Lang.Object.
		/// </summary>
		static void n_SetLocation_Lus_sollanex_me_Location_D (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, double p1)
		{
			// The view itself is resolved with the JNI environment pointer; the argument handles
			// below are resolved without it.
			MapView __this = GetObject<MapView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			Location p0 = GetObject<Location> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetLocation (p0, p1);
		}

		/// <summary>
		/// Setter taking a string and a float; signature (Ljava/lang/String;F)V.
		/// </summary>
		[Register ("setMapAlpha", "(Ljava/lang/String;F)V", "GetSetMapAlpha_Ljava_lang_String_FHandler")]
		public virtual unsafe void SetMapAlpha (string p0, float p1)
		{
			if (id_setMapAlpha_Ljava_lang_String_F == IntPtr.Zero)
				id_setMapAlpha_Ljava_lang_String_F = JNIEnv.GetMethodID (class_ref, "setMapAlpha", "(Ljava/lang/String;F)V");
			// Creates the Java string before the try. If this call fails, there is nothing to
			// release yet.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				// The string reference goes in slot 0 and the float in slot 1.
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (native_p0);
				__args [1] = new JValue (p1);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_setMapAlpha_Ljava_lang_String_F, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setMapAlpha", "(Ljava/lang/String;F)V"), __args);
			} finally {
				// Releases the string reference after the call, even if Java threw.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Connector for SetMapAlpha. The delegate takes the float as its last parameter, matching
		/// the callback below.
		/// </summary>
		static Delegate GetSetMapAlpha_Ljava_lang_String_FHandler ()
		{
			if (cb_setMapAlpha_Ljava_lang_String_F == null)
				cb_setMapAlpha_Ljava_lang_String_F = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, float>) n_SetMapAlpha_Ljava_lang_String_F);
			return cb_setMapAlpha_Ljava_lang_String_F;
		}

		/// <summary>
		/// Converts the string handle and forwards the float unchanged.
		/// </summary>
		static void n_SetMapAlpha_Ljava_lang_String_F (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, float p1)
		{
			MapView __this = GetObject<MapView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetMapAlpha (p0, p1);
		}

		/// <summary>
		/// Setter taking a string and a boolean; Z in the signature is the Java boolean.
		/// </summary>
		[Register ("setMapIsVisible", "(Ljava/lang/String;Z)V", "GetSetMapIsVisible_Ljava_lang_String_ZHandler")]
		public virtual unsafe void SetMapIsVisible (string p0, bool p1)
		{
			if (id_setMapIsVisible_Ljava_lang_String_Z == IntPtr.Zero)
				id_setMapIsVisible_Ljava_lang_String_Z = JNIEnv.GetMethodID (class_ref, "setMapIsVisible", "(Ljava/lang/String;Z)V");
			// A local reference for the string, released in the finally below.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (native_p0);
				// A JValue built from a bool fills the JNI boolean field, which is what the Z
				// parameter expects.
				__args [1] = new JValue (p1);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_setMapIsVisible_Ljava_lang_String_Z, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setMapIsVisible", "(Ljava/lang/String;Z)V"), __args);
			} finally {
				// Frees the string reference on every exit path.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Connector for SetMapIsVisible. Its delegate declares the last parameter as bool, so the
		/// JNI boolean is marshalled into a managed bool.
		/// </summary>
		static Delegate GetSetMapIsVisible_Ljava_lang_String_ZHandler ()
		{
			if (cb_setMapIsVisible_Ljava_lang_String_Z == null)
				cb_setMapIsVisible_Ljava_lang_String_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, bool>) n_SetMapIsVisible_Ljava_lang_String_Z);
			return cb_setMapIsVisible_Ljava_lang_String_Z;
		}

		/// <summary>
		/// Copies the string out and passes the bool through to the virtual method.
		/// </summary>
		static void n_SetMapIsVisible_Ljava_lang_String_Z (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, bool p1)
		{
			MapView __this = GetObject<MapView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetMapIsVisible (p0, p1);
		}

		/// <summary>
		/// Setter taking a string, an int and a boolean, signature (Ljava/lang/String;IZ)V.
		/// </summary>
		[Register ("setMapLighting", "(Ljava/lang/String;IZ)V", "GetSetMapLighting_Ljava_lang_String_IZHandler")]
		public virtual unsafe void SetMapLighting (string p0, int p1, bool p2)
		{
			if (id_setMapLighting_Ljava_lang_String_IZ == IntPtr.Zero)
				id_setMapLighting_Ljava_lang_String_IZ = JNIEnv.GetMethodID (class_ref, "setMapLighting", "(Ljava/lang/String;IZ)V");
			// Only the string needs a Java object; the int and the bool are passed by value.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				// Three slots, in order: string reference, int, boolean.
				JValue* __args = stackalloc JValue [3];
				__args [0] = new JValue (native_p0);
				__args [1] = new JValue (p1);
				// The bool goes last, matching the trailing Z of the signature.
				__args [2] = new JValue (p2);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_setMapLighting_Ljava_lang_String_IZ, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setMapLighting", "(Ljava/lang/String;IZ)V"), __args);
			} finally {
				// Releases the one reference created above.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Connector for SetMapLighting. Its delegate lists int before bool, in the same order as
		/// the signature.
		/// </summary>
		static Delegate GetSetMapLighting_Ljava_lang_String_IZHandler ()
		{
			if (cb_setMapLighting_Ljava_lang_String_IZ == null)
				cb_setMapLighting_Ljava_lang_String_IZ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, int, bool>) n_SetMapLighting_Ljava_lang_String_IZ);
			return cb_setMapLighting_Ljava_lang_String_IZ;
		}

		/// <summary>
		/// Converts only the string handle; the int and the bool arrive as values.
		/// </summary>
		static void n_SetMapLighting_Ljava_lang_String_IZ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1, bool p2)
		{
			MapView __this = GetObject<MapView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetMapLighting (p0, p1, p2);
		}

		/// <summary>
		/// Setter taking a string and an int; signature (Ljava/lang/String;I)V.
		/// </summary>
		[Register ("setMapPriority", "(Ljava/lang/String;I)V", "GetSetMapPriority_Ljava_lang_String_IHandler")]
		public virtual unsafe void SetMapPriority (string p0, int p1)
		{
			// Cached per signature. SetMapZOrder below has the same parameter types but a
			// different name, so it needs its own lookup and field.
			if (id_setMapPriority_Ljava_lang_String_I == IntPtr.Zero)
				id_setMapPriority_Ljava_lang_String_I = JNIEnv.GetMethodID (class_ref, "setMapPriority", "(Ljava/lang/String;I)V");
			// The string reference is created here and freed in the finally below.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (native_p0);
				__args [1] = new JValue (p1);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_setMapPriority_Ljava_lang_String_I, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setMapPriority", "(Ljava/lang/String;I)V"), __args);
			} finally {
				// Frees the string reference whether or not the Java call threw.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Connector for SetMapPriority. The delegate shape (IntPtr, IntPtr, IntPtr, int) is the
		/// same as for SetMapZOrder, but the two wrap different callbacks.
		/// </summary>
		static Delegate GetSetMapPriority_Ljava_lang_String_IHandler ()
		{
			if (cb_setMapPriority_Ljava_lang_String_I == null)
				cb_setMapPriority_Ljava_lang_String_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, int>) n_SetMapPriority_Ljava_lang_String_I);
			return cb_setMapPriority_Ljava_lang_String_I;
		}

		/// <summary>
		/// Copies the string and forwards the int to the virtual method.
		/// </summary>
		static void n_SetMapPriority_Ljava_lang_String_I (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1)
		{
			MapView __this = GetObject<MapView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetMapPriority (p0, p1);
		}

		/// <summary>
		/// Setter taking a string and an int. Its Java name is the only thing that sets it apart
		/// from SetMapPriority.
		/// </summary>
		[Register ("setMapZOrder", "(Ljava/lang/String;I)V", "GetSetMapZOrder_Ljava_lang_String_IHandler")]
		public virtual unsafe void SetMapZOrder (string p0, int p1)
		{
			// Method ID for setMapZOrder, resolved on the first call only.
			if (id_setMapZOrder_Ljava_lang_String_I == IntPtr.Zero)
				id_setMapZOrder_Ljava_lang_String_I = JNIEnv.GetMethodID (class_ref, "setMapZOrder", "(Ljava/lang/String;I)V");
			// A local reference for the string argument, released after the call.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (native_p0);
				__args [1] = new JValue (p1);
				// Virtual call for the bound type itself; a non-virtual call on the bound class
				// for managed subclasses.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_setMapZOrder_Ljava_lang_String_I, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setMapZOrder", "(Ljava/lang/String;I)V"), __args);
			} finally {
				// Releases the string reference on both the normal path and the exception path.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Connector that builds and caches the SetMapZOrder callback delegate.
		/// </summary>
		static Delegate GetSetMapZOrder_Ljava_lang_String_IHandler ()
		{
			if (cb_setMapZOrder_Ljava_lang_String_I == null)
				cb_setMapZOrder_Ljava_lang_String_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, int>) n_SetMapZOrder_Ljava_lang_String_I);
			return cb_setMapZOrder_Ljava_lang_String_I;
		}

		/// <summary>
		/// Callback from Java: converts the string handle, passes the int through and calls the
		/// virtual SetMapZOrder.
		/// </summary>
		static void n_SetMapZOrder_Ljava_lang_String_I (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1)
		{
			MapView __this = GetObject<MapView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetMapZOrder (p0, p1);
		}
}

}
