/*
 * Exposes a Java map view to managed code as a GLSurfaceView subclass that also takes gesture and
 * scale-gesture callbacks, and forwards each property and method across JNI. Outgoing calls use
 * method IDs that are looked up against the Java class on first use and then cached. When the
 * managed object is a subclass, calls go non-virtually to the Java base implementation. Java calls
 * into managed overrides through the static n_ methods, which the runtime reaches through
 * delegates built by the Get...Handler methods. Strings and arrays sent out are copied into new
 * Java objects whose local references are released in finally blocks, and arrays are copied back
 * so changes on one side show on the other. The class handle, method IDs, field ID and callback
 * delegates are static and shared by every instance.
 */
using System;
using Java.Interop;
using Java.Lang;
using Android.Runtime;
using Android.Content;
using Android.Util;
using Android.Opengl;
using Android.Graphics;

namespace US.Sollanex.ME
{
	[Register ("us/sollanex/me/MapView", DoNotGenerateAcw=true)]
	public partial class MapView : GLSurfaceView, Android.Views.GestureDetector.IOnGestureListener, Android.Views.ScaleGestureDetector.IOnScaleGestureListener
	{
	    #region Java Native Interface

	    /// <summary>
	    /// Method IDs (id_) and the delegates Java calls back through (cb_), looked up and built on
	    /// first use; zero or null means not yet.
	    /// </summary>
	    static IntPtr id_addArrowPulse_Lus_sollanex_me_ArrowPulse_;
	    static IntPtr id_addCachedImage_Ljava_lang_String_Landroid_graphics_Bitmap_Z;
	    static IntPtr id_addCachedPngImage_Ljava_lang_String_arrayBZ;
	    static IntPtr id_addDynamicLineToVectorMap_Ljava_lang_String_Ljava_lang_String_arrayLus_sollanex_me_Location_Lus_sollanex_me_styles_LineStyle_;
	    static IntPtr id_addDynamicMarkerToMap_Ljava_lang_String_Lus_sollanex_me_markers_DynamicMarker_;
	    static IntPtr id_addHaloPulse_Lus_sollanex_me_HaloPulse_;
	    static IntPtr id_addLineToVectorMap_Ljava_lang_String_arrayLus_sollanex_me_Location_Lus_sollanex_me_styles_LineStyle_;
	    static IntPtr id_addMBTilesMap_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Lus_sollanex_me_ImageDataType_ZILus_sollanex_me_MapLoadingStrategy_;
	    static IntPtr id_addMapUsingMapInfo_Lus_sollanex_me_MapInfo_;
	    static IntPtr id_addPackagedMap_Ljava_lang_String_Ljava_lang_String_;
	    static IntPtr id_addPolygonToVectorMap_Ljava_lang_String_Ljava_lang_String_arrayLus_sollanex_me_Location_Lus_sollanex_me_styles_PolygonStyle_;
	    static IntPtr id_addPolygonToVectorMap_Ljava_lang_String_arrayLus_sollanex_me_Location_Lus_sollanex_me_styles_PolygonStyle_;
	    static IntPtr id_addReadyListener_Lus_sollanex_me_ReadyListener_;
	    static IntPtr id_addStreamingRasterMap_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_IIIZZ;
	    static IntPtr id_clearDynamicGeometryFromMap_Ljava_lang_String_;
	    static IntPtr id_ctor_Landroid_content_Context_Landroid_util_AttributeSet_;
	    static IntPtr id_getAltitude;
	    static IntPtr id_getCenterCoordinate;
	    static IntPtr id_getDeviceScale;
	    static IntPtr id_getLocation3D;
	    static IntPtr id_getLocationForPoint_Landroid_graphics_PointF_Lus_sollanex_me_LocationReceiver_;
	    static IntPtr id_getVersionHash;
	    static IntPtr id_getVersionTag;
	    static IntPtr id_hideDynamicMarker_Ljava_lang_String_Ljava_lang_String_;
	    static IntPtr id_onDown_Landroid_view_MotionEvent_;
	    static IntPtr id_onFling_Landroid_view_MotionEvent_Landroid_view_MotionEvent_FF;
	    static IntPtr id_onLongPress_Landroid_view_MotionEvent_;
	    static IntPtr id_onScaleBegin_Landroid_view_ScaleGestureDetector_;
	    static IntPtr id_onScaleEnd_Landroid_view_ScaleGestureDetector_;
	    static IntPtr id_onScale_Landroid_view_ScaleGestureDetector_;
	    static IntPtr id_onScroll_Landroid_view_MotionEvent_Landroid_view_MotionEvent_FF;
	    static IntPtr id_onShowPress_Landroid_view_MotionEvent_;
	    static IntPtr id_onSingleTapUp_Landroid_view_MotionEvent_;
	    static IntPtr id_removeDynamicMarkerFromMap_Ljava_lang_String_Ljava_lang_String_;
	    static IntPtr id_removeHaloPulse_Ljava_lang_String_;
	    static IntPtr id_removeMap_Ljava_lang_String_Z;
	    static IntPtr id_setArrowPulseLocation_Ljava_lang_String_Lus_sollanex_me_Location_;
	    static IntPtr id_setArrowPulseLocation_Ljava_lang_String_Lus_sollanex_me_Location_D;
	    static IntPtr id_setCameraAltitude_DD;
	    static IntPtr id_setCameraOrientation_DDDD;
	    static IntPtr id_setDisplayListMode_I;
	    static IntPtr id_setDynamicColorBarOffset_D;
	    static IntPtr id_setDynamicMarkerAnchorPoint_Ljava_lang_String_Ljava_lang_String_Landroid_graphics_PointF_;
	    static IntPtr id_setDynamicMarkerImage_Ljava_lang_String_Ljava_lang_String_Landroid_graphics_Bitmap_;
	    static IntPtr id_setDynamicMarkerLocation_Ljava_lang_String_Ljava_lang_String_Lus_sollanex_me_Location_;
	    static IntPtr id_setDynamicMarkerLocation_Ljava_lang_String_Ljava_lang_String_Lus_sollanex_me_Location_D;
	    static IntPtr id_setDynamicMarkerMapColorBar_Ljava_lang_String_Lus_sollanex_me_ColorBar_;
	    static IntPtr id_setDynamicMarkerOffset_Ljava_lang_String_Ljava_lang_String_Landroid_graphics_PointF_;
	    static IntPtr id_setDynamicMarkerRotation_Ljava_lang_String_Ljava_lang_String_DD;
	    static IntPtr id_setDynamicTerrainColorBar_Lus_sollanex_me_ColorBar_;
	    static IntPtr id_setExposureAtmosphereRayleigh_FFF;
	    static IntPtr id_setHaloPulseLocation_Ljava_lang_String_Lus_sollanex_me_Location_;
	    static IntPtr id_setHaloPulseLocation_Ljava_lang_String_Lus_sollanex_me_Location_D;
	    static IntPtr id_setLicenseKey_Ljava_lang_String_;
	    static IntPtr id_setLightWavelengths_FFF;
	    static IntPtr id_setLightingType_Lus_sollanex_me_LightingType_;
	    static IntPtr id_setLineStyleOnVectorMap_Ljava_lang_String_ILus_sollanex_me_styles_LineStyle_;
	    static IntPtr id_setLocation3D_Lus_sollanex_me_Location3D_;
	    static IntPtr id_setLocation3D_Lus_sollanex_me_Location3D_D;
	    static IntPtr id_setLocation_Lus_sollanex_me_Location_;
	    static IntPtr id_setLocation_Lus_sollanex_me_Location_D;
	    static IntPtr id_setMapAlpha_Ljava_lang_String_F;
	    static IntPtr id_setMapIsVisible_Ljava_lang_String_Z;
	    static IntPtr id_setMapLighting_Ljava_lang_String_IZ;
	    static IntPtr id_setMapPriority_Ljava_lang_String_I;
	    static IntPtr id_setMapZOrder_Ljava_lang_String_I;
	    static IntPtr id_setMarkerMapColorBar_Ljava_lang_String_Lus_sollanex_me_ColorBar_;
	    static IntPtr id_setMaxVirtualMapParentSearchDepth_I;
	    static IntPtr id_setMaximumZoom_D;
	    static IntPtr id_setMinimumZoom_D;
	    static IntPtr id_setMultithreaded_Z;
	    static IntPtr id_setPanAcceleration_F;
	    static IntPtr id_setPanEnabled_Z;
	    static IntPtr id_setPanVelocityScale_F;
	    static IntPtr id_setPolygonStyleOnVectorMap_Ljava_lang_String_ILus_sollanex_me_styles_PolygonStyle_;
	    static IntPtr id_setRenderingThread_Ljava_lang_Thread_;
	    static IntPtr id_setStarsEnabledNative_Z;
	    static IntPtr id_setStarsEnabled_Z;
	    static IntPtr id_setSunImageEnabledNative_Z;
	    static IntPtr id_setSunImageEnabled_Z;
	    static IntPtr id_setSunLocationNative_DDI;
	    static IntPtr id_setSunLocation_Lus_sollanex_me_Location_Lus_sollanex_me_LocationType_;
	    static IntPtr id_setTerrainColorBar_Lus_sollanex_me_ColorBar_I;
	    static IntPtr id_setTrackUpForwardDistance_D;
	    static IntPtr id_setZoomEnabled_Z;
	    static IntPtr id_showDynamicMarker_Ljava_lang_String_Ljava_lang_String_;
	    /// <summary>
	    /// Once a delegate is created it stays in its static field. Later registrations reuse the
	    /// same instance, and the delegate stays reachable from managed code for as long as Java
	    /// may call through it.
	    /// </summary>
	    static Delegate cb_addArrowPulse_Lus_sollanex_me_ArrowPulse_;
	    static Delegate cb_addCachedImage_Ljava_lang_String_Landroid_graphics_Bitmap_Z;
	    static Delegate cb_addCachedPngImage_Ljava_lang_String_arrayBZ;
	    static Delegate cb_addDynamicLineToVectorMap_Ljava_lang_String_Ljava_lang_String_arrayLus_sollanex_me_Location_Lus_sollanex_me_styles_LineStyle_;
	    static Delegate cb_addDynamicMarkerToMap_Ljava_lang_String_Lus_sollanex_me_markers_DynamicMarker_;
	    static Delegate cb_addHaloPulse_Lus_sollanex_me_HaloPulse_;
	    static Delegate cb_addLineToVectorMap_Ljava_lang_String_arrayLus_sollanex_me_Location_Lus_sollanex_me_styles_LineStyle_;
	    static Delegate cb_addMBTilesMap_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Lus_sollanex_me_ImageDataType_ZILus_sollanex_me_MapLoadingStrategy_;
	    static Delegate cb_addMapUsingMapInfo_Lus_sollanex_me_MapInfo_;
	    static Delegate cb_addPackagedMap_Ljava_lang_String_Ljava_lang_String_;
	    static Delegate cb_addPolygonToVectorMap_Ljava_lang_String_Ljava_lang_String_arrayLus_sollanex_me_Location_Lus_sollanex_me_styles_PolygonStyle_;
	    static Delegate cb_addPolygonToVectorMap_Ljava_lang_String_arrayLus_sollanex_me_Location_Lus_sollanex_me_styles_PolygonStyle_;
	    static Delegate cb_addReadyListener_Lus_sollanex_me_ReadyListener_;
	    static Delegate cb_addStreamingRasterMap_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_IIIZZ;
	    static Delegate cb_clearDynamicGeometryFromMap_Ljava_lang_String_;
	    static Delegate cb_getAltitude;
	    static Delegate cb_getCenterCoordinate;
	    static Delegate cb_getDeviceScale;
	    static Delegate cb_getLocation3D;
	    static Delegate cb_getLocationForPoint_Landroid_graphics_PointF_Lus_sollanex_me_LocationReceiver_;
	    static Delegate cb_getVersionHash;
	    static Delegate cb_getVersionTag;
	    static Delegate cb_hideDynamicMarker_Ljava_lang_String_Ljava_lang_String_;
	    static Delegate cb_onDown_Landroid_view_MotionEvent_;
	    static Delegate cb_onFling_Landroid_view_MotionEvent_Landroid_view_MotionEvent_FF;
	    static Delegate cb_onLongPress_Landroid_view_MotionEvent_;
	    static Delegate cb_onScaleBegin_Landroid_view_ScaleGestureDetector_;
	    static Delegate cb_onScaleEnd_Landroid_view_ScaleGestureDetector_;
	    static Delegate cb_onScale_Landroid_view_ScaleGestureDetector_;
	    static Delegate cb_onScroll_Landroid_view_MotionEvent_Landroid_view_MotionEvent_FF;
	    static Delegate cb_onShowPress_Landroid_view_MotionEvent_;
	    static Delegate cb_onSingleTapUp_Landroid_view_MotionEvent_;
	    static Delegate cb_removeDynamicMarkerFromMap_Ljava_lang_String_Ljava_lang_String_;
	    static Delegate cb_removeHaloPulse_Ljava_lang_String_;
	    static Delegate cb_removeMap_Ljava_lang_String_Z;
	    static Delegate cb_setArrowPulseLocation_Ljava_lang_String_Lus_sollanex_me_Location_;
	    static Delegate cb_setArrowPulseLocation_Ljava_lang_String_Lus_sollanex_me_Location_D;
	    static Delegate cb_setCameraAltitude_DD;
	    static Delegate cb_setCameraOrientation_DDDD;
	    static Delegate cb_setDisplayListMode_I;
	    static Delegate cb_setDynamicColorBarOffset_D;
	    static Delegate cb_setDynamicMarkerAnchorPoint_Ljava_lang_String_Ljava_lang_String_Landroid_graphics_PointF_;
	    static Delegate cb_setDynamicMarkerImage_Ljava_lang_String_Ljava_lang_String_Landroid_graphics_Bitmap_;
	    static Delegate cb_setDynamicMarkerLocation_Ljava_lang_String_Ljava_lang_String_Lus_sollanex_me_Location_;
	    static Delegate cb_setDynamicMarkerLocation_Ljava_lang_String_Ljava_lang_String_Lus_sollanex_me_Location_D;
	    static Delegate cb_setDynamicMarkerMapColorBar_Ljava_lang_String_Lus_sollanex_me_ColorBar_;
	    static Delegate cb_setDynamicMarkerOffset_Ljava_lang_String_Ljava_lang_String_Landroid_graphics_PointF_;
	    static Delegate cb_setDynamicMarkerRotation_Ljava_lang_String_Ljava_lang_String_DD;
	    static Delegate cb_setDynamicTerrainColorBar_Lus_sollanex_me_ColorBar_;
	    static Delegate cb_setExposureAtmosphereRayleigh_FFF;
	    static Delegate cb_setHaloPulseLocation_Ljava_lang_String_Lus_sollanex_me_Location_;
	    static Delegate cb_setHaloPulseLocation_Ljava_lang_String_Lus_sollanex_me_Location_D;
	    static Delegate cb_setLicenseKey_Ljava_lang_String_;
	    static Delegate cb_setLightWavelengths_FFF;
	    static Delegate cb_setLightingType_Lus_sollanex_me_LightingType_;
	    static Delegate cb_setLineStyleOnVectorMap_Ljava_lang_String_ILus_sollanex_me_styles_LineStyle_;
	    static Delegate cb_setLocation3D_Lus_sollanex_me_Location3D_;
	    static Delegate cb_setLocation3D_Lus_sollanex_me_Location3D_D;
	    static Delegate cb_setLocation_Lus_sollanex_me_Location_;
	    static Delegate cb_setLocation_Lus_sollanex_me_Location_D;
	    static Delegate cb_setMapAlpha_Ljava_lang_String_F;
	    static Delegate cb_setMapIsVisible_Ljava_lang_String_Z;
	    static Delegate cb_setMapLighting_Ljava_lang_String_IZ;
	    static Delegate cb_setMapPriority_Ljava_lang_String_I;
	    static Delegate cb_setMapZOrder_Ljava_lang_String_I;
	    static Delegate cb_setMarkerMapColorBar_Ljava_lang_String_Lus_sollanex_me_ColorBar_;
	    static Delegate cb_setMaxVirtualMapParentSearchDepth_I;
	    static Delegate cb_setMaximumZoom_D;
	    static Delegate cb_setMinimumZoom_D;
	    static Delegate cb_setMultithreaded_Z;
	    static Delegate cb_setPanAcceleration_F;
	    static Delegate cb_setPanEnabled_Z;
	    static Delegate cb_setPanVelocityScale_F;
	    static Delegate cb_setPolygonStyleOnVectorMap_Ljava_lang_String_ILus_sollanex_me_styles_PolygonStyle_;
	    static Delegate cb_setRenderingThread_Ljava_lang_Thread_;
	    static Delegate cb_setStarsEnabledNative_Z;
	    static Delegate cb_setStarsEnabled_Z;
	    static Delegate cb_setSunImageEnabledNative_Z;
	    static Delegate cb_setSunImageEnabled_Z;
	    static Delegate cb_setSunLocationNative_DDI;
	    static Delegate cb_setSunLocation_Lus_sollanex_me_Location_Lus_sollanex_me_LocationType_;
	    static Delegate cb_setTerrainColorBar_Lus_sollanex_me_ColorBar_I;
	    static Delegate cb_setTrackUpForwardDistance_D;
	    static Delegate cb_setZoomEnabled_Z;
	    static Delegate cb_showDynamicMarker_Ljava_lang_String_Ljava_lang_String_;
	    /// <summary>
	    /// JNI field ID of the Java static int field cachesize. It is zero until the Cachesize
	    /// property first runs, after which the getter and setter both reuse it.
	    /// </summary>
	    static IntPtr cachesize_jfieldId;
	    /// <summary>
	    /// Java class reference that JNIEnv.FindClass writes through its ref parameter on the first
	    /// lookup. It is zero before that.
	    /// </summary>
	    internal static IntPtr java_class_handle;

	    /// <summary>
	    /// FindClass takes the cached handle by ref. When the handle is zero it looks the class up
	    /// and stores it; otherwise it returns the stored handle. This makes class_ref cheap for
	    /// every member below.
	    /// </summary>
	    internal static IntPtr class_ref {
	        get { return JNIEnv.FindClass ("us/sollanex/me/MapView", ref java_class_handle); }
	    }

	    /// <summary>
	    /// The Java class used for non-virtual calls. Whenever the runtime type is not exactly
	    /// MapView, members call this class's implementation directly.
	    /// </summary>
	    protected override IntPtr ThresholdClass {
	        get { return class_ref; }
	    }

	    /// <summary>
	    /// Only an instance whose runtime type is exactly MapView passes the GetType() ==
	    /// ThresholdType checks and gets virtual Java dispatch. Any managed subclass takes the
	    /// non-virtual branch instead.
	    /// </summary>
	    protected override global::System.Type ThresholdType {
	        get { return typeof (MapView); }
	    }

	    /// <summary>
	    /// Size of the engine's tile cache, shared by every map view.
	    /// </summary>
	    [Register ("cachesize")]
	    public static int Cachesize {
	        // Looks up the field ID once, then reads the static field straight from the Java
	        // class. No Handle is used, so this works even when no MapView instance exists yet.
	        get {
	            if (cachesize_jfieldId == IntPtr.Zero)
	                cachesize_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "cachesize", "I");
	            return JNIEnv.GetStaticIntField (class_ref, cachesize_jfieldId);
	        }
	        // Writes the Java static field directly, so every later read from Java or managed code
	        // sees the new value. The same lazy field-ID lookup as the getter runs here in case
	        // set is called before get.
	        set {
	            if (cachesize_jfieldId == IntPtr.Zero)
	                cachesize_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "cachesize", "I");
	            JNIEnv.SetStaticField (class_ref, cachesize_jfieldId, value);
	        }
	    }

	    /// <summary>
	    /// Wraps an existing Java object instead of creating a new one. The transfer argument says
	    /// whether the wrapper takes over the JNI reference it is given or leaves that reference
	    /// with the caller.
	    /// </summary>
	    protected MapView (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
	    {
	    }

	    [Register (".ctor", "(Landroid/content/Context;Landroid/util/AttributeSet;)V", "")]
	    public unsafe MapView (Android.Content.Context p0, Android.Util.IAttributeSet p1) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
	    {
	        // A non-zero Handle here means a Java object is already attached to this managed peer,
	        // for example because Java itself built the view. Creating a second Java instance must
	        // then be skipped, or the peer would point at the wrong object.
	        if (Handle != IntPtr.Zero)
	            return;

	        // The argument block lives on the stack only for this constructor call. Each JValue
	        // carries the Java handle of the context or attribute set.
	        JValue* args = stackalloc JValue [2];
	        args [0] = new JValue (p0);
	        args [1] = new JValue (p1);
	        // For a managed subclass, the Java object is created from the Java type registered for
	        // GetType() rather than from class_ref. That type's overrides route back into managed
	        // code; a plain MapView would never reach them.
	        if (GetType () != typeof (MapView)) {
	            // StartCreateInstance allocates the Java object, and SetHandle takes ownership of
	            // the local reference it returns. FinishCreateInstance then runs the Java
	            // constructor with the same arguments. Splitting these steps means Handle is
	            // already set if the constructor calls back into managed code.
	            SetHandle (JNIEnv.StartCreateInstance (GetType (), "(Landroid/content/Context;Landroid/util/AttributeSet;)V", args), JniHandleOwnership.TransferLocalRef);
	            JNIEnv.FinishCreateInstance (Handle, "(Landroid/content/Context;Landroid/util/AttributeSet;)V", args);
	            return;
	        }

	        // For an exact MapView, the <init> method ID is resolved against class_ref once and
	        // reused by every later construction.
	        if (id_ctor_Landroid_content_Context_Landroid_util_AttributeSet_ == IntPtr.Zero)
	            id_ctor_Landroid_content_Context_Landroid_util_AttributeSet_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Landroid/content/Context;Landroid/util/AttributeSet;)V");
	        SetHandle (JNIEnv.StartCreateInstance (class_ref, id_ctor_Landroid_content_Context_Landroid_util_AttributeSet_, args), JniHandleOwnership.TransferLocalRef);
	        JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Landroid_content_Context_Landroid_util_AttributeSet_, args);
	    }

	    /// <summary>
	    /// The name of this method appears in the Register attribute on Altitude. It supplies the
	    /// native implementation of getAltitude for a managed subclass's Java type, building the
	    /// delegate once and returning the cached one afterwards.
	    /// </summary>
	    static Delegate GetGetAltitudeHandler ()
	    {
	        if (cb_getAltitude == null)
	            cb_getAltitude = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, double>) n_GetAltitude);
	        return cb_getAltitude;
	    }

	    /// <summary>
	    /// Entry point when Java calls getAltitude on a subclass instance. It recovers the managed
	    /// peer with DoNotTransfer because the reference belongs to the Java caller. It then reads
	    /// the virtual property so that any managed override runs.
	    /// </summary>
	    static double n_GetAltitude (IntPtr jnienv, IntPtr native__this)
	    {
	        MapView self = Java.Lang.Object.GetObject<MapView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
	        return self.Altitude;
	    }

	    public virtual double Altitude {
	        [Register ("getAltitude", "()D", "GetGetAltitudeHandler")]
	        get {
	            if (id_getAltitude == IntPtr.Zero)
	                id_getAltitude = JNIEnv.GetMethodID (class_ref, "getAltitude", "()D");
	            // An exact MapView uses normal virtual dispatch. For a subclass, a virtual call
	            // could land in the Java override, which calls n_GetAltitude and the managed
	            // override again. If that override calls base.Altitude, the calls would never end,
	            // so the Java base method is called non-virtually instead.
	            if (GetType () == ThresholdType)
	                return JNIEnv.CallDoubleMethod (Handle, id_getAltitude);
	            return JNIEnv.CallNonvirtualDoubleMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getAltitude", "()D"));
	        }
	    }

	    static Delegate GetGetCenterCoordinateHandler ()
	    {
	        if (cb_getCenterCoordinate == null)
	            cb_getCenterCoordinate = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetCenterCoordinate);
	        return cb_getCenterCoordinate;
	    }

	    /// <summary>
	    /// Same route as n_GetAltitude, but the result is an object.
	    /// </summary>
	    static IntPtr n_GetCenterCoordinate (IntPtr jnienv, IntPtr native__this)
	    {
	        MapView self = Java.Lang.Object.GetObject<MapView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
	        // ToLocalJniHandle returns a new local reference to the Java object behind the managed
	        // Location, and Java receives it as the return value of getCenterCoordinate.
	        return JNIEnv.ToLocalJniHandle (self.CenterCoordinate);
	    }

	    public virtual Location CenterCoordinate {
	        [Register ("getCenterCoordinate", "()Lus/sollanex/me/Location;", "GetGetCenterCoordinateHandler")]
	        get {
	            if (id_getCenterCoordinate == IntPtr.Zero)
	                id_getCenterCoordinate = JNIEnv.GetMethodID (class_ref, "getCenterCoordinate", "()Lus/sollanex/me/Location;");
	            if (GetType () == ThresholdType)
	                return Java.Lang.Object.GetObject<Location> (JNIEnv.CallObjectMethod (Handle, id_getCenterCoordinate), JniHandleOwnership.TransferLocalRef);
	            return Java.Lang.Object.GetObject<Location> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getCenterCoordinate", "()Lus/sollanex/me/Location;")), JniHandleOwnership.TransferLocalRef);
	        }
	    }

	    static Delegate GetGetDeviceScaleHandler ()
	    {
	        if (cb_getDeviceScale == null)
	            cb_getDeviceScale = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, float>) n_GetDeviceScale);
	        return cb_getDeviceScale;
	    }

	    static float n_GetDeviceScale (IntPtr jnienv, IntPtr native__this)
	    {
	        // Recovers the managed peer for a Java call to getDeviceScale and returns the virtual
	        // property, so a subclass override decides the value Java receives.
	        MapView self = Java.Lang.Object.GetObject<MapView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
	        return self.DeviceScale;
	    }

	    public virtual float DeviceScale {
	        [Register ("getDeviceScale", "()F", "GetGetDeviceScaleHandler")]
	        get {
	            if (id_getDeviceScale == IntPtr.Zero)
	                id_getDeviceScale = JNIEnv.GetMethodID (class_ref, "getDeviceScale", "()F");
	            // Uses the same virtual/non-virtual split as Altitude and passes the Java float
	            // through unchanged.
	            if (GetType () == ThresholdType)
	                return JNIEnv.CallFloatMethod (Handle, id_getDeviceScale);
	            return JNIEnv.CallNonvirtualFloatMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getDeviceScale", "()F"));
	        }
	    }

	    /// <summary>
	    /// Builds the callback that lets a subclass's Java type answer getLocation3D from managed
	    /// code. The getter and the setter below each have their own handler.
	    /// </summary>
	    static Delegate GetGetLocation3DHandler ()
	    {
	        if (cb_getLocation3D == null)
	            cb_getLocation3D = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetLocation3D);
	        return cb_getLocation3D;
	    }

	    static IntPtr n_GetLocation3D (IntPtr jnienv, IntPtr native__this)
	    {
	        // The managed Location3D returned by the property, which may be an override, is turned
	        // into a new local reference for the Java caller.
	        MapView self = Java.Lang.Object.GetObject<MapView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
	        return JNIEnv.ToLocalJniHandle (self.Location3D);
	    }

	    /// <summary>
	    /// Handler for the setter. It is registered separately from the getter, so Java can reach
	    /// the setLocation3D override independently of getLocation3D.
	    /// </summary>
	    static Delegate GetSetLocation3D_Lus_sollanex_me_Location3D_Handler ()
	    {
	        if (cb_setLocation3D_Lus_sollanex_me_Location3D_ == null)
	            cb_setLocation3D_Lus_sollanex_me_Location3D_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetLocation3D_Lus_sollanex_me_Location3D_);
	        return cb_setLocation3D_Lus_sollanex_me_Location3D_;
	    }

	    /// <summary>
	    /// Java passes the new value as a reference it still owns, so it is wrapped with
	    /// DoNotTransfer. Assigning through the virtual property lets a managed setter override see
	    /// it.
	    /// </summary>
	    static void n_SetLocation3D_Lus_sollanex_me_Location3D_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
	    {
	        MapView self = Java.Lang.Object.GetObject<MapView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
	        Location3D location = Java.Lang.Object.GetObject<Location3D> (native_p0, JniHandleOwnership.DoNotTransfer);
	        self.Location3D = location;
	    }

	    public virtual unsafe Location3D Location3D {
	        [Register ("getLocation3D", "()Lus/sollanex/me/Location3D;", "GetGetLocation3DHandler")]
	        get {
	            if (id_getLocation3D == IntPtr.Zero)
	                id_getLocation3D = JNIEnv.GetMethodID (class_ref, "getLocation3D", "()Lus/sollanex/me/Location3D;");
	            // For an exact MapView, getLocation3D runs with virtual dispatch and the returned
	            // object's local reference is handed to the wrapper.
	            if (GetType () == ThresholdType)
	                return Java.Lang.Object.GetObject<Location3D> (JNIEnv.CallObjectMethod (Handle, id_getLocation3D), JniHandleOwnership.TransferLocalRef);
	            return Java.Lang.Object.GetObject<Location3D> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getLocation3D", "()Lus/sollanex/me/Location3D;")), JniHandleOwnership.TransferLocalRef);
	        }

	        [Register ("setLocation3D", "(Lus/sollanex/me/Location3D;)V", "GetSetLocation3D_Lus_sollanex_me_Location3D_Handler")]
	        set {
	            if (id_setLocation3D_Lus_sollanex_me_Location3D_ == IntPtr.Zero)
	                id_setLocation3D_Lus_sollanex_me_Location3D_ = JNIEnv.GetMethodID (class_ref, "setLocation3D", "(Lus/sollanex/me/Location3D;)V");
	            // One stack slot is enough. JValue(value) passes the Java handle of the managed
	            // Location3D.
	            JValue* args = stackalloc JValue [1];
	            args [0] = new JValue (value);
	            // The same split applies to the setter: virtual for an exact MapView, and
	            // non-virtual to the base Java setter for subclasses to avoid re-entering the
	            // override.
	            if (GetType () == ThresholdType) {
	                JNIEnv.CallVoidMethod (Handle, id_setLocation3D_Lus_sollanex_me_Location3D_, args);
	                return;
	            }
	            JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setLocation3D", "(Lus/sollanex/me/Location3D;)V"), args);
	        }
	    }

	    static Delegate GetGetVersionHashHandler ()
	    {
	        if (cb_getVersionHash == null)
	            cb_getVersionHash = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetVersionHash);
	        return cb_getVersionHash;
	    }

	    /// <summary>
	    /// The managed string from the virtual property, possibly overridden, is copied into a new
	    /// Java string, and that string's local reference is returned to Java as the result.
	    /// </summary>
	    static IntPtr n_GetVersionHash (IntPtr jnienv, IntPtr native__this)
	    {
	        MapView self = Java.Lang.Object.GetObject<MapView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
	        return JNIEnv.NewString (self.VersionHash);
	    }

	    public virtual string VersionHash {
	        [Register ("getVersionHash", "()Ljava/lang/String;", "GetGetVersionHashHandler")]
	        get {
	            if (id_getVersionHash == IntPtr.Zero)
	                id_getVersionHash = JNIEnv.GetMethodID (class_ref, "getVersionHash", "()Ljava/lang/String;");
	            if (GetType () == ThresholdType)
	                return JNIEnv.GetString (JNIEnv.CallObjectMethod (Handle, id_getVersionHash), JniHandleOwnership.TransferLocalRef);
	            return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getVersionHash", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
	        }
	    }

	    static Delegate GetGetVersionTagHandler ()
	    {
	        if (cb_getVersionTag == null)
	            cb_getVersionTag = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetVersionTag);
	        return cb_getVersionTag;
	    }

	    /// <summary>
	    /// Same shape as n_GetVersionHash: the peer is recovered, the virtual VersionTag is read,
	    /// and the value is returned as a new Java string.
	    /// </summary>
	    static IntPtr n_GetVersionTag (IntPtr jnienv, IntPtr native__this)
	    {
	        MapView self = Java.Lang.Object.GetObject<MapView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
	        return JNIEnv.NewString (self.VersionTag);
	    }

	    public virtual string VersionTag {
	        [Register ("getVersionTag", "()Ljava/lang/String;", "GetGetVersionTagHandler")]
	        get {
	            if (id_getVersionTag == IntPtr.Zero)
	                id_getVersionTag = JNIEnv.GetMethodID (class_ref, "getVersionTag", "()Ljava/lang/String;");
	            // Converts the Java result exactly as VersionHash does, through GetString with
	            // ownership of the local reference transferred.
	            if (GetType () == ThresholdType)
	                return JNIEnv.GetString (JNIEnv.CallObjectMethod (Handle, id_getVersionTag), JniHandleOwnership.TransferLocalRef);
	            return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getVersionTag", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
	        }
	    }

	    /// <summary>
	    /// Supplies the native implementation of addArrowPulse for subclass Java types. The
	    /// delegate is created on the first request and then cached.
	    /// </summary>
	    static Delegate GetAddArrowPulse_Lus_sollanex_me_ArrowPulse_Handler ()
	    {
	        if (cb_addArrowPulse_Lus_sollanex_me_ArrowPulse_ == null)
	            cb_addArrowPulse_Lus_sollanex_me_ArrowPulse_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_AddArrowPulse_Lus_sollanex_me_ArrowPulse_);
	        return cb_addArrowPulse_Lus_sollanex_me_ArrowPulse_;
	    }

	    /// <summary>
	    /// Wraps both the view and the pulse without taking their references, which stay with the
	    /// Java caller, then calls the virtual AddArrowPulse so an override runs.
	    /// </summary>
	    static void n_AddArrowPulse_Lus_sollanex_me_ArrowPulse_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
	    {
	        MapView self = Java.Lang.Object.GetObject<MapView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
	        ArrowPulse pulse = Java.Lang.Object.GetObject<ArrowPulse> (native_p0, JniHandleOwnership.DoNotTransfer);
	        self.AddArrowPulse (pulse);
	    }

	    [Register ("addArrowPulse", "(Lus/sollanex/me/ArrowPulse;)V", "GetAddArrowPulse_Lus_sollanex_me_ArrowPulse_Handler")]
	    public virtual unsafe void AddArrowPulse (ArrowPulse p0)
	    {
	        if (id_addArrowPulse_Lus_sollanex_me_ArrowPulse_ == IntPtr.Zero)
	            id_addArrowPulse_Lus_sollanex_me_ArrowPulse_ = JNIEnv.GetMethodID (class_ref, "addArrowPulse", "(Lus/sollanex/me/ArrowPulse;)V");
	        // The pulse goes to Java as its own Java reference. No new local reference is created,
	        // so this method has no finally block to clean up.
	        JValue* args = stackalloc JValue [1];
	        args [0] = new JValue (p0);
	        // An exact MapView gets a virtual call. A subclass gets the Java base addArrowPulse,
	        // called non-virtually, so its managed override can call base without looping.
	        if (GetType () == ThresholdType) {
	            JNIEnv.CallVoidMethod (Handle, id_addArrowPulse_Lus_sollanex_me_ArrowPulse_, args);
	            return;
	        }
	        JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "addArrowPulse", "(Lus/sollanex/me/ArrowPulse;)V"), args);
	    }

	    static Delegate GetAddCachedImage_Ljava_lang_String_Landroid_graphics_Bitmap_ZHandler ()
	    {
	        if (cb_addCachedImage_Ljava_lang_String_Landroid_graphics_Bitmap_Z == null)
	            cb_addCachedImage_Ljava_lang_String_Landroid_graphics_Bitmap_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr, bool>) n_AddCachedImage_Ljava_lang_String_Landroid_graphics_Bitmap_Z);
	        return cb_addCachedImage_Ljava_lang_String_Landroid_graphics_Bitmap_Z;
	    }

	    /// <summary>
	    /// Both the name and the bitmap arrive as references owned by the Java caller. GetString
	    /// copies the text, and the bitmap is wrapped without taking over its reference, before all
	    /// three values reach the virtual method.
	    /// </summary>
	    static void n_AddCachedImage_Ljava_lang_String_Landroid_graphics_Bitmap_Z (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, bool p2)
	    {
	        MapView self = Java.Lang.Object.GetObject<MapView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
	        string name = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
	        Bitmap image = Java.Lang.Object.GetObject<Bitmap> (native_p1, JniHandleOwnership.DoNotTransfer);
	        self.AddCachedImage (name, image, p2);
	    }

	    [Register ("addCachedImage", "(Ljava/lang/String;Landroid/graphics/Bitmap;Z)V", "GetAddCachedImage_Ljava_lang_String_Landroid_graphics_Bitmap_ZHandler")]
	    public virtual unsafe void AddCachedImage (string p0, Bitmap p1, bool p2)
	    {
	        if (id_addCachedImage_Ljava_lang_String_Landroid_graphics_Bitmap_Z == IntPtr.Zero)
	            id_addCachedImage_Ljava_lang_String_Landroid_graphics_Bitmap_Z = JNIEnv.GetMethodID (class_ref, "addCachedImage", "(Ljava/lang/String;Landroid/graphics/Bitmap;Z)V");
	        // The Java string for the name is created before the try, so the finally block can
	        // release it whichever branch returns and even if the Java call throws.
	        IntPtr nativeName = JNIEnv.NewString (p0);
	        try {
	            JValue* args = stackalloc JValue [3];
	            args [0] = new JValue (nativeName);
	            // Passes the bitmap's existing Java reference. Unlike the name, it needs no
	            // cleanup afterwards.
	            args [1] = new JValue (p1);
	            args [2] = new JValue (p2);
	            if (GetType () == ThresholdType) {
	                JNIEnv.CallVoidMethod (Handle, id_addCachedImage_Ljava_lang_String_Landroid_graphics_Bitmap_Z, args);
	                return;
	            }
	            JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "addCachedImage", "(Ljava/lang/String;Landroid/graphics/Bitmap;Z)V"), args);
	        } finally {
	            // Releases the name's local reference. Without this step, each call would leave
	            // one local reference in the current JNI frame.
	            JNIEnv.DeleteLocalRef (nativeName);
	        }
	    }

	    static Delegate GetAddCachedPngImage_Ljava_lang_String_arrayBZHandler ()
	    {
	        if (cb_addCachedPngImage_Ljava_lang_String_arrayBZ == null)
	            cb_addCachedPngImage_Ljava_lang_String_arrayBZ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr, bool>) n_AddCachedPngImage_Ljava_lang_String_arrayBZ);
	        return cb_addCachedPngImage_Ljava_lang_String_arrayBZ;
	    }

	    /// <summary>
	    /// GetArray copies the Java byte[] into a new managed array before the managed call.
	    /// </summary>
	    static void n_AddCachedPngImage_Ljava_lang_String_arrayBZ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, bool p2)
	    {
	        MapView self = Java.Lang.Object.GetObject<MapView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
	        string name = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
	        byte[] data = (byte[]) JNIEnv.GetArray (native_p1, JniHandleOwnership.DoNotTransfer, typeof (byte));
	        // The call receives the managed copy. Any change it makes to the bytes would stay
	        // invisible to Java without the copy-back below.
	        self.AddCachedPngImage (name, data, p2);
	        // Copies the managed bytes back into the Java array so the Java caller sees edits made
	        // by an override. The null check skips this when there is no array.
	        if (data != null)
	            JNIEnv.CopyArray (data, native_p1);
	    }

	    [Register ("addCachedPngImage", "(Ljava/lang/String;[BZ)V", "GetAddCachedPngImage_Ljava_lang_String_arrayBZHandler")]
	    public virtual unsafe void AddCachedPngImage (string p0, byte[] p1, bool p2)
	    {
	        if (id_addCachedPngImage_Ljava_lang_String_arrayBZ == IntPtr.Zero)
	            id_addCachedPngImage_Ljava_lang_String_arrayBZ = JNIEnv.GetMethodID (class_ref, "addCachedPngImage", "(Ljava/lang/String;[BZ)V");
	        // Both JNI objects are created before the try so that the finally block can release
	        // them after either call branch.
	        IntPtr nativeName = JNIEnv.NewString (p0);
	        // NewArray copies p1 into a new Java byte[]. With p1 = {1, 2, 3}, Java receives a
	        // byte[3] holding 1, 2 and 3.
	        IntPtr nativeData = JNIEnv.NewArray (p1);
	        try {
	            JValue* args = stackalloc JValue [3];
	            args [0] = new JValue (nativeName);
	            args [1] = new JValue (nativeData);
	            args [2] = new JValue (p2);
	            if (GetType () == ThresholdType) {
	                JNIEnv.CallVoidMethod (Handle, id_addCachedPngImage_Ljava_lang_String_arrayBZ, args);
	                return;
	            }
	            JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "addCachedPngImage", "(Ljava/lang/String;[BZ)V"), args);
	        } finally {
	            JNIEnv.DeleteLocalRef (nativeName);
	            // The copy-back and release run only for a non-null p1. If Java set element 0 to
	            // 9, p1 reads {9, 2, 3} after the call returns.
	            if (p1 != null) {
	                JNIEnv.CopyArray (nativeData, p1);
	                JNIEnv.DeleteLocalRef (nativeData);
	            }
	        }
	    }

	    static Delegate GetAddDynamicLineToVectorMap_Ljava_lang_String_Ljava_lang_String_arrayLus_sollanex_me_Location_Lus_sollanex_me_styles_LineStyle_Handler ()
	    {
	        if (cb_addDynamicLineToVectorMap_Ljava_lang_String_Ljava_lang_String_arrayLus_sollanex_me_Location_Lus_sollanex_me_styles_LineStyle_ == null)
	            cb_addDynamicLineToVectorMap_Ljava_lang_String_Ljava_lang_String_arrayLus_sollanex_me_Location_Lus_sollanex_me_styles_LineStyle_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_AddDynamicLineToVectorMap_Ljava_lang_String_Ljava_lang_String_arrayLus_sollanex_me_Location_Lus_sollanex_me_styles_LineStyle_);
	        return cb_addDynamicLineToVectorMap_Ljava_lang_String_Ljava_lang_String_arrayLus_sollanex_me_Location_Lus_sollanex_me_styles_LineStyle_;
	    }

	    /// <summary>
	    /// Converts four Java arguments: two names copied into managed strings, the point array
	    /// copied into a managed Location[], and the style wrapped without taking its reference.
	    /// </summary>
	    static void n_AddDynamicLineToVectorMap_Ljava_lang_String_Ljava_lang_String_arrayLus_sollanex_me_Location_Lus_sollanex_me_styles_LineStyle_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2, IntPtr native_p3)
	    {
	        MapView self = Java.Lang.Object.GetObject<MapView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
	        string mapName = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
	        string lineId = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
	        Location[] points = (Location[]) JNIEnv.GetArray (native_p2, JniHandleOwnership.DoNotTransfer, typeof (Location));
	        US.Sollanex.ME.Styles.LineStyle style = Java.Lang.Object.GetObject<US.Sollanex.ME.Styles.LineStyle> (native_p3, JniHandleOwnership.DoNotTransfer);
	        self.AddDynamicLineToVectorMap (mapName, lineId, points, style);
	        // Writes each element of the managed array back into the Java array, so an override
	        // that replaces a point in points changes what the Java caller's array holds.
	        if (points != null)
	            JNIEnv.CopyArray<Location> (points, native_p2);
	    }

	    [Register ("addDynamicLineToVectorMap", "(Ljava/lang/String;Ljava/lang/String;[Lus/sollanex/me/Location;Lus/sollanex/me/styles/LineStyle;)V", "GetAddDynamicLineToVectorMap_Ljava_lang_String_Ljava_lang_String_arrayLus_sollanex_me_Location_Lus_sollanex_me_styles_LineStyle_Handler")]
	    public virtual unsafe void AddDynamicLineToVectorMap (string p0, string p1, Location[] p2, US.Sollanex.ME.Styles.LineStyle p3)
	    {
	        if (id_addDynamicLineToVectorMap_Ljava_lang_String_Ljava_lang_String_arrayLus_sollanex_me_Location_Lus_sollanex_me_styles_LineStyle_ == IntPtr.Zero)
	            id_addDynamicLineToVectorMap_Ljava_lang_String_Ljava_lang_String_arrayLus_sollanex_me_Location_Lus_sollanex_me_styles_LineStyle_ = JNIEnv.GetMethodID (class_ref, "addDynamicLineToVectorMap", "(Ljava/lang/String;Ljava/lang/String;[Lus/sollanex/me/Location;Lus/sollanex/me/styles/LineStyle;)V");
	        // Two Java strings and one Java array are created here, and all three are released in
	        // the finally block below.
	        IntPtr nativeMapName = JNIEnv.NewString (p0);
	        IntPtr nativeLineId = JNIEnv.NewString (p1);
	        // NewArray<Location> builds a Java Location[] holding the Java references of p2's
	        // elements. For a three-point line, Java receives an array of length 3.
	        IntPtr nativePoints = JNIEnv.NewArray<Location> (p2);
	        try {
	            JValue* args = stackalloc JValue [4];
	            args [0] = new JValue (nativeMapName);
	            args [1] = new JValue (nativeLineId);
	            args [2] = new JValue (nativePoints);
	            // The style is passed by its own Java reference, so unlike the strings and the
	            // array it needs no release.
	            args [3] = new JValue (p3);
	            if (GetType () == ThresholdType) {
	                JNIEnv.CallVoidMethod (Handle, id_addDynamicLineToVectorMap_Ljava_lang_String_Ljava_lang_String_arrayLus_sollanex_me_Location_Lus_sollanex_me_styles_LineStyle_, args);
	                return;
	            }
	            JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "addDynamicLineToVectorMap", "(Ljava/lang/String;Ljava/lang/String;[Lus/sollanex/me/Location;Lus/sollanex/me/styles/LineStyle;)V"), args);
	        } finally {
	            JNIEnv.DeleteLocalRef (nativeMapName);
	            JNIEnv.DeleteLocalRef (nativeLineId);
	            // After the call, each slot of the Java array is read back into p2 before the
	            // array's local reference is released. If Java replaced element 2, p2[2] now
	            // refers to that replacement Location.
	            if (p2 != null) {
	                JNIEnv.CopyArray<Location> (nativePoints, p2);
	                JNIEnv.DeleteLocalRef (nativePoints);
	            }
	        }
	    }

	    static Delegate GetAddDynamicMarkerToMap_Ljava_lang_String_Lus_sollanex_me_markers_DynamicMarker_Handler ()
	    {
	        if (cb_addDynamicMarkerToMap_Ljava_lang_String_Lus_sollanex_me_markers_DynamicMarker_ == null)
	            cb_addDynamicMarkerToMap_Ljava_lang_String_Lus_sollanex_me_markers_DynamicMarker_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_AddDynamicMarkerToMap_Ljava_lang_String_Lus_sollanex_me_markers_DynamicMarker_);
	        return cb_addDynamicMarkerToMap_Ljava_lang_String_Lus_sollanex_me_markers_DynamicMarker_;
	    }

	    /// <summary>
	    /// Copies the map name into a managed string and wraps the marker without taking over its
	    /// reference, then calls the virtual AddDynamicMarkerToMap.
	    /// </summary>
	    static void n_AddDynamicMarkerToMap_Ljava_lang_String_Lus_sollanex_me_markers_DynamicMarker_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
	    {
	        MapView self = Java.Lang.Object.GetObject<MapView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
	        string mapName = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
	        US.Sollanex.ME.Markers.DynamicMarker marker = Java.Lang.Object.GetObject<US.Sollanex.ME.Markers.DynamicMarker> (native_p1, JniHandleOwnership.DoNotTransfer);
	        self.AddDynamicMarkerToMap (mapName, marker);
	    }

	    [Register ("addDynamicMarkerToMap", "(Ljava/lang/String;Lus/sollanex/me/markers/DynamicMarker;)V", "GetAddDynamicMarkerToMap_Ljava_lang_String_Lus_sollanex_me_markers_DynamicMarker_Handler")]
	    public virtual unsafe void AddDynamicMarkerToMap (string p0, US.Sollanex.ME.Markers.DynamicMarker p1)
	    {
	        if (id_addDynamicMarkerToMap_Ljava_lang_String_Lus_sollanex_me_markers_DynamicMarker_ == IntPtr.Zero)
	            id_addDynamicMarkerToMap_Ljava_lang_String_Lus_sollanex_me_markers_DynamicMarker_ = JNIEnv.GetMethodID (class_ref, "addDynamicMarkerToMap", "(Ljava/lang/String;Lus/sollanex/me/markers/DynamicMarker;)V");
	        // Only the name needs a new Java object here. The marker goes across as its existing
	        // Java reference.
	        IntPtr nativeMapName = JNIEnv.NewString (p0);
	        try {
	            JValue* args = stackalloc JValue [2];
	            args [0] = new JValue (nativeMapName);
	            args [1] = new JValue (p1);
	            // For an exact MapView the call is virtual. Otherwise the Java base
	            // addDynamicMarkerToMap is called non-virtually so a managed override can call
	            // base without re-entering itself.
	            if (GetType () == ThresholdType) {
	                JNIEnv.CallVoidMethod (Handle, id_addDynamicMarkerToMap_Ljava_lang_String_Lus_sollanex_me_markers_DynamicMarker_, args);
	                return;
	            }
	            JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "addDynamicMarkerToMap", "(Ljava/lang/String;Lus/sollanex/me/markers/DynamicMarker;)V"), args);
	        } finally {
	            // Releases the name's local reference even if the Java call throws.
	            JNIEnv.DeleteLocalRef (nativeMapName);
	        }
	    }

	    /// <summary>
	    /// Supplies the native implementation of addHaloPulse for subclass Java types. The delegate
	    /// is created on the first request and reused for every later registration.
	    /// </summary>
	    static Delegate GetAddHaloPulse_Lus_sollanex_me_HaloPulse_Handler ()
	    {
	        if (cb_addHaloPulse_Lus_sollanex_me_HaloPulse_ == null)
	            cb_addHaloPulse_Lus_sollanex_me_HaloPulse_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_AddHaloPulse_Lus_sollanex_me_HaloPulse_);
	        return cb_addHaloPulse_Lus_sollanex_me_HaloPulse_;
	    }

	    /// <summary>
	    /// Entry point for Java's addHaloPulse on a subclass instance. Both references stay owned
	    /// by the Java caller.
	    /// </summary>
	    static void n_AddHaloPulse_Lus_sollanex_me_HaloPulse_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
	    {
	        MapView self = Java.Lang.Object.GetObject<MapView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
	        HaloPulse pulse = Java.Lang.Object.GetObject<HaloPulse> (native_p0, JniHandleOwnership.DoNotTransfer);
	        // Calls the virtual AddHaloPulse so a managed override receives the pulse.
	        self.AddHaloPulse (pulse);
	    }

	    #endregion

	}

}
