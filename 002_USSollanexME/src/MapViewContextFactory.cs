/*
 * Binds an existing Java class that implements GLSurfaceView.EGLContextFactory, so managed code
 * can build it from a MapView and a flag and call its createContext and destroyContext. Calls run
 * both ways. Each public method forwards to the Java code over JNI, and each static n_ callback
 * lets Java reach a managed override. JNI IDs and callback delegates live in static fields that
 * all instances share and that are filled on first use.
 */
using System;
using Android.Runtime;
using Android.Opengl;
using Javax.Microedition.Khronos.Egl;

namespace US.Sollanex.ME
{
    /// <summary>
    /// DoNotGenerateAcw means no Java wrapper is built for this type, so the Java class named here
    /// must already exist in the app.
    /// </summary>
    [Register("us/sollanex/me/MapViewContextFactory", DoNotGenerateAcw = true)]
    public class MapViewContextFactory : Java.Lang.Object, GLSurfaceView.IEGLContextFactory
    {
        /// <summary>
        /// Holds the JNI class reference, filled by FindClass the first time class_ref is read and
        /// reused after that.
        /// </summary>
        internal static IntPtr java_class_handle;
        static IntPtr id_ctor_Lus_sollanex_me_MapView_Z;
        /// <summary>
        /// Each cb_ field holds the delegate Java calls for an overridden method, and each id_
        /// field holds a method ID that stays zero until its first lookup.
        /// </summary>
        static Delegate cb_createContext;
        static IntPtr id_createContext;
        static Delegate cb_destroyContext;
        static IntPtr id_destroyContext;

        const string CreateContextSignature = "(Ljavax/microedition/khronos/egl/EGL10;Ljavax/microedition/khronos/egl/EGLDisplay;Ljavax/microedition/khronos/egl/EGLConfig;)Ljavax/microedition/khronos/egl/EGLContext;";
        const string DestroyContextSignature = "(Ljavax/microedition/khronos/egl/EGL10;Ljavax/microedition/khronos/egl/EGLDisplay;Ljavax/microedition/khronos/egl/EGLContext;)V";

        internal static IntPtr class_ref
        {
            get { return JNIEnv.FindClass("us/sollanex/me/MapViewContextFactory", ref java_class_handle); }
        }

        /// <summary>
        /// Methods compare GetType() with ThresholdType and use ThresholdClass to pick a virtual or
        /// a nonvirtual Java call.
        /// </summary>
        protected override IntPtr ThresholdClass
        {
            get { return class_ref; }
        }

        protected override Type ThresholdType
        {
            get { return typeof(MapViewContextFactory); }
        }

        /// <summary>
        /// The runtime uses this to wrap a Java object that already exists, such as the receiver in
        /// n_CreateContext, and it creates no new Java instance.
        /// </summary>
        protected MapViewContextFactory(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        [Register(".ctor", "(Lus/sollanex/me/MapView;Z)V", "")]
        public unsafe MapViewContextFactory(MapView mapView, bool useOpenglEs11) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // Handle is already set when Java made the object first and the runtime is now
            // building its managed peer.
            if (Handle != IntPtr.Zero)
                return;

            JValue* args = stackalloc JValue[2];
            args[0] = new JValue(mapView);
            args[1] = new JValue(useOpenglEs11);

            // A managed subclass has its own Java type, so that type is created through the same
            // constructor signature instead of the cached ID of the bound class.
            if (GetType() != typeof(MapViewContextFactory))
            {
                SetHandle(JNIEnv.StartCreateInstance(GetType(), "(Lus/sollanex/me/MapView;Z)V", args), JniHandleOwnership.TransferLocalRef);
                JNIEnv.FinishCreateInstance(Handle, "(Lus/sollanex/me/MapView;Z)V", args);
                return;
            }

            if (id_ctor_Lus_sollanex_me_MapView_Z == IntPtr.Zero)
                id_ctor_Lus_sollanex_me_MapView_Z = JNIEnv.GetMethodID(class_ref, "<init>", "(Lus/sollanex/me/MapView;Z)V");

            SetHandle(JNIEnv.StartCreateInstance(class_ref, id_ctor_Lus_sollanex_me_MapView_Z, args), JniHandleOwnership.TransferLocalRef);
            JNIEnv.FinishCreateInstance(Handle, class_ref, id_ctor_Lus_sollanex_me_MapView_Z, args);
        }

        static Delegate GetCreateContext_Ljavax_microedition_khronos_egl_EGL10_Ljavax_microedition_khronos_egl_EGLDisplay_Ljavax_microedition_khronos_egl_EGLConfig_Handler()
        {
            if (cb_createContext == null)
                cb_createContext = JNINativeWrapper.CreateDelegate(new Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>(n_CreateContext));
            return cb_createContext;
        }

        /// <summary>
        /// Java calls this. DoNotTransfer leaves the argument references with the Java caller, and
        /// ToLocalJniHandle gives Java a fresh local reference to the returned context.
        /// </summary>
        static IntPtr n_CreateContext(IntPtr jnienv, IntPtr native_this, IntPtr native_egl, IntPtr native_display, IntPtr native_eglConfig)
        {
            MapViewContextFactory factory = Java.Lang.Object.GetObject<MapViewContextFactory>(jnienv, native_this, JniHandleOwnership.DoNotTransfer);
            IEGL10 egl = Java.Lang.Object.GetObject<IEGL10>(native_egl, JniHandleOwnership.DoNotTransfer);
            EGLDisplay display = Java.Lang.Object.GetObject<EGLDisplay>(native_display, JniHandleOwnership.DoNotTransfer);
            EGLConfig eglConfig = Java.Lang.Object.GetObject<EGLConfig>(native_eglConfig, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.ToLocalJniHandle(factory.CreateContext(egl, display, eglConfig));
        }

        [Register("createContext", CreateContextSignature, "GetCreateContext_Ljavax_microedition_khronos_egl_EGL10_Ljavax_microedition_khronos_egl_EGLDisplay_Ljavax_microedition_khronos_egl_EGLConfig_Handler")]
        public virtual unsafe EGLContext CreateContext(IEGL10 egl, EGLDisplay display, EGLConfig eglConfig)
        {
            if (id_createContext == IntPtr.Zero)
                id_createContext = JNIEnv.GetMethodID(class_ref, "createContext", CreateContextSignature);

            JValue* args = stackalloc JValue[3];
            args[0] = new JValue(egl);
            args[1] = new JValue(display);
            args[2] = new JValue(eglConfig);

            EGLContext eglContext;
            // An exact instance can call virtually. A subclass instead calls the bound class
            // nonvirtually, so base.CreateContext inside an override runs the Java code and does
            // not loop back into the override. The nonvirtual method ID is looked up again on
            // every call.
            if (GetType() == ThresholdType)
                eglContext = Java.Lang.Object.GetObject<EGLContext>(JNIEnv.CallObjectMethod(Handle, id_createContext, args), JniHandleOwnership.TransferLocalRef);
            else
                eglContext = Java.Lang.Object.GetObject<EGLContext>(JNIEnv.CallNonvirtualObjectMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "createContext", CreateContextSignature), args), JniHandleOwnership.TransferLocalRef);
            return eglContext;
        }

        static Delegate GetDestroyContext_Ljavax_microedition_khronos_egl_EGL10_Ljavax_microedition_khronos_egl_EGLDisplay_Ljavax_microedition_khronos_egl_EGLContext_Handler()
        {
            if (cb_destroyContext == null)
                cb_destroyContext = JNINativeWrapper.CreateDelegate(new Action<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>(n_DestroyContext));
            return cb_destroyContext;
        }

        /// <summary>
        /// Works like n_CreateContext but for destroyContext, and returns nothing.
        /// </summary>
        static void n_DestroyContext(IntPtr jnienv, IntPtr native_this, IntPtr native_egl, IntPtr native_display, IntPtr native_eglContext)
        {
            MapViewContextFactory factory = Java.Lang.Object.GetObject<MapViewContextFactory>(jnienv, native_this, JniHandleOwnership.DoNotTransfer);
            IEGL10 egl = Java.Lang.Object.GetObject<IEGL10>(native_egl, JniHandleOwnership.DoNotTransfer);
            EGLDisplay display = Java.Lang.Object.GetObject<EGLDisplay>(native_display, JniHandleOwnership.DoNotTransfer);
            EGLContext eglContext = Java.Lang.Object.GetObject<EGLContext>(native_eglContext, JniHandleOwnership.DoNotTransfer);
            factory.DestroyContext(egl, display, eglContext);
        }

        [Register("destroyContext", DestroyContextSignature, "GetDestroyContext_Ljavax_microedition_khronos_egl_EGL10_Ljavax_microedition_khronos_egl_EGLDisplay_Ljavax_microedition_khronos_egl_EGLContext_Handler")]
        public virtual unsafe void DestroyContext(IEGL10 egl, EGLDisplay display, EGLContext eglContext)
        {
            if (id_destroyContext == IntPtr.Zero)
                id_destroyContext = JNIEnv.GetMethodID(class_ref, "destroyContext", DestroyContextSignature);

            JValue* args = stackalloc JValue[3];
            args[0] = new JValue(egl);
            args[1] = new JValue(display);
            args[2] = new JValue(eglContext);

            // Chooses between a virtual and a nonvirtual call the same way CreateContext does.
            if (GetType() == ThresholdType)
            {
                JNIEnv.CallVoidMethod(Handle, id_destroyContext, args);
                return;
            }
            JNIEnv.CallNonvirtualVoidMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "destroyContext", DestroyContextSignature), args);
        }
    }
}
