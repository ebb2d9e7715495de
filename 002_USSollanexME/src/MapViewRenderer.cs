/*
 * Binds an existing Java class that implements GLSurfaceView.Renderer and is built from a MapView,
 * so managed code can create it and call its rendering callbacks. GLSurfaceView calls
 * onSurfaceCreated when its EGL surface is made, onSurfaceChanged when the size changes and
 * onDrawFrame for each frame, all on its render thread. Each callback has a public method that
 * forwards to the Java code over JNI and a static n_ entry point through which Java reaches a
 * managed override. Method IDs and delegates are cached in static fields that all instances share.
 */
using System;
using Android.Runtime;
using Android.Opengl;
using Javax.Microedition.Khronos.Opengles;
using Javax.Microedition.Khronos.Egl;

namespace US.Sollanex.ME
{
    /// <summary>
    /// With DoNotGenerateAcw set, no Java wrapper is generated, and the Java class named here is
    /// expected to exist already.
    /// </summary>
    [Register("us/sollanex/me/MapViewRenderer", DoNotGenerateAcw = true)]
    public class MapViewRenderer : Java.Lang.Object, GLSurfaceView.IRenderer
    {
        /// <summary>
        /// Holds the class reference cached by FindClass on the first read of class_ref.
        /// </summary>
        internal static IntPtr java_class_handle;
        static IntPtr id_ctor_Lus_sollanex_me_MapView_;
        /// <summary>
        /// Each cb_ delegate is built once by its Get…Handler method, and each id_ method ID stays
        /// zero until its first lookup.
        /// </summary>
        static Delegate cb_onDrawFrame;
        static IntPtr id_onDrawFrame;
        static Delegate cb_onSurfaceChanged;
        static IntPtr id_onSurfaceChanged;
        static Delegate cb_onSurfaceCreated;
        static IntPtr id_onSurfaceCreated;

        internal static IntPtr class_ref
        {
            get { return JNIEnv.FindClass("us/sollanex/me/MapViewRenderer", ref java_class_handle); }
        }

        protected override IntPtr ThresholdClass
        {
            get { return class_ref; }
        }

        /// <summary>
        /// When GetType() equals ThresholdType, the methods call virtually. Otherwise they call the
        /// bound Java class nonvirtually.
        /// </summary>
        protected override Type ThresholdType
        {
            get { return typeof(MapViewRenderer); }
        }

        /// <summary>
        /// The runtime calls this to wrap a Java renderer that already exists, as GetObject does in
        /// each n_ method.
        /// </summary>
        protected MapViewRenderer(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        [Register(".ctor", "(Lus/sollanex/me/MapView;)V", "")]
        public unsafe MapViewRenderer(MapView mapView) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // A non-zero Handle means Java created the object first, so no second Java instance
            // may be made.
            if (Handle != IntPtr.Zero)
                return;

            JValue* args = stackalloc JValue[1];
            args[0] = new JValue(mapView);

            // A managed subclass is instantiated as its own Java type, using the same constructor
            // signature.
            if (GetType() != typeof(MapViewRenderer))
            {
                SetHandle(JNIEnv.StartCreateInstance(GetType(), "(Lus/sollanex/me/MapView;)V", args), JniHandleOwnership.TransferLocalRef);
                JNIEnv.FinishCreateInstance(Handle, "(Lus/sollanex/me/MapView;)V", args);
                return;
            }

            if (id_ctor_Lus_sollanex_me_MapView_ == IntPtr.Zero)
                id_ctor_Lus_sollanex_me_MapView_ = JNIEnv.GetMethodID(class_ref, "<init>", "(Lus/sollanex/me/MapView;)V");

            // TransferLocalRef hands the new local reference to this object, and
            // FinishCreateInstance then runs the Java constructor with the MapView argument.
            SetHandle(JNIEnv.StartCreateInstance(class_ref, id_ctor_Lus_sollanex_me_MapView_, args), JniHandleOwnership.TransferLocalRef);
            JNIEnv.FinishCreateInstance(Handle, class_ref, id_ctor_Lus_sollanex_me_MapView_, args);
        }

        /// <summary>
        /// This handler is named in the Register attribute on OnDrawFrame, and the runtime uses it
        /// to bind Java's onDrawFrame to n_OnDrawFrame when a subclass overrides it.
        /// </summary>
        static Delegate GetOnDrawFrame_Ljavax_microedition_khronos_opengles_GL10_Handler()
        {
            if (cb_onDrawFrame == null)
                cb_onDrawFrame = JNINativeWrapper.CreateDelegate(new Action<IntPtr, IntPtr, IntPtr>(n_OnDrawFrame));
            return cb_onDrawFrame;
        }

        /// <summary>
        /// This runs once per frame. DoNotTransfer keeps ownership of the references with the Java
        /// caller.
        /// </summary>
        static void n_OnDrawFrame(IntPtr jnienv, IntPtr native_this, IntPtr native_gl)
        {
            MapViewRenderer renderer = Java.Lang.Object.GetObject<MapViewRenderer>(jnienv, native_this, JniHandleOwnership.DoNotTransfer);
            IGL10 gl = Java.Lang.Object.GetObject<IGL10>(native_gl, JniHandleOwnership.DoNotTransfer);
            renderer.OnDrawFrame(gl);
        }

        [Register("onDrawFrame", "(Ljavax/microedition/khronos/opengles/GL10;)V", "GetOnDrawFrame_Ljavax_microedition_khronos_opengles_GL10_Handler")]
        public virtual unsafe void OnDrawFrame(IGL10 gl)
        {
            if (id_onDrawFrame == IntPtr.Zero)
                id_onDrawFrame = JNIEnv.GetMethodID(class_ref, "onDrawFrame", "(Ljavax/microedition/khronos/opengles/GL10;)V");

            JValue* args = stackalloc JValue[1];
            args[0] = new JValue(gl);

            // Calling the bound class nonvirtually from a subclass lets an override call
            // base.OnDrawFrame and reach the Java drawing code without recursing. That path looks
            // the method ID up again on every call.
            if (GetType() == ThresholdType)
            {
                JNIEnv.CallVoidMethod(Handle, id_onDrawFrame, args);
                return;
            }
            JNIEnv.CallNonvirtualVoidMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "onDrawFrame", "(Ljavax/microedition/khronos/opengles/GL10;)V"), args);
        }

        static Delegate GetOnSurfaceChanged_Ljavax_microedition_khronos_opengles_GL10_IIHandler()
        {
            if (cb_onSurfaceChanged == null)
                cb_onSurfaceChanged = JNINativeWrapper.CreateDelegate(new Action<IntPtr, IntPtr, IntPtr, int, int>(n_OnSurfaceChanged));
            return cb_onSurfaceChanged;
        }

        /// <summary>
        /// Width and height arrive as plain JNI ints and pass through unchanged.
        /// </summary>
        static void n_OnSurfaceChanged(IntPtr jnienv, IntPtr native_this, IntPtr native_gl, int width, int height)
        {
            MapViewRenderer renderer = Java.Lang.Object.GetObject<MapViewRenderer>(jnienv, native_this, JniHandleOwnership.DoNotTransfer);
            IGL10 gl = Java.Lang.Object.GetObject<IGL10>(native_gl, JniHandleOwnership.DoNotTransfer);
            renderer.OnSurfaceChanged(gl, width, height);
        }

        [Register("onSurfaceChanged", "(Ljavax/microedition/khronos/opengles/GL10;II)V", "GetOnSurfaceChanged_Ljavax_microedition_khronos_opengles_GL10_IIHandler")]
        public virtual unsafe void OnSurfaceChanged(IGL10 gl, int width, int height)
        {
            if (id_onSurfaceChanged == IntPtr.Zero)
                id_onSurfaceChanged = JNIEnv.GetMethodID(class_ref, "onSurfaceChanged", "(Ljavax/microedition/khronos/opengles/GL10;II)V");

            // JValue slots follow the order of the JNI signature (GL10, int, int), so reordering
            // them would break the call.
            JValue* args = stackalloc JValue[3];
            args[0] = new JValue(gl);
            args[1] = new JValue(width);
            args[2] = new JValue(height);

            if (GetType() == ThresholdType)
            {
                JNIEnv.CallVoidMethod(Handle, id_onSurfaceChanged, args);
                return;
            }
            JNIEnv.CallNonvirtualVoidMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "onSurfaceChanged", "(Ljavax/microedition/khronos/opengles/GL10;II)V"), args);
        }

        static Delegate GetOnSurfaceCreated_Ljavax_microedition_khronos_opengles_GL10_Ljavax_microedition_khronos_egl_EGLConfig_Handler()
        {
            if (cb_onSurfaceCreated == null)
                cb_onSurfaceCreated = JNINativeWrapper.CreateDelegate(new Action<IntPtr, IntPtr, IntPtr, IntPtr>(n_OnSurfaceCreated));
            return cb_onSurfaceCreated;
        }

        /// <summary>
        /// Wraps both the GL object and the EGL config before handing them to the managed
        /// OnSurfaceCreated.
        /// </summary>
        static void n_OnSurfaceCreated(IntPtr jnienv, IntPtr native_this, IntPtr native_gl, IntPtr native_config)
        {
            MapViewRenderer renderer = Java.Lang.Object.GetObject<MapViewRenderer>(jnienv, native_this, JniHandleOwnership.DoNotTransfer);
            IGL10 gl = Java.Lang.Object.GetObject<IGL10>(native_gl, JniHandleOwnership.DoNotTransfer);
            EGLConfig config = Java.Lang.Object.GetObject<EGLConfig>(native_config, JniHandleOwnership.DoNotTransfer);
            renderer.OnSurfaceCreated(gl, config);
        }

        [Register("onSurfaceCreated", "(Ljavax/microedition/khronos/opengles/GL10;Ljavax/microedition/khronos/egl/EGLConfig;)V", "GetOnSurfaceCreated_Ljavax_microedition_khronos_opengles_GL10_Ljavax_microedition_khronos_egl_EGLConfig_Handler")]
        public virtual unsafe void OnSurfaceCreated(IGL10 gl, EGLConfig config)
        {
            if (id_onSurfaceCreated == IntPtr.Zero)
                id_onSurfaceCreated = JNIEnv.GetMethodID(class_ref, "onSurfaceCreated", "(Ljavax/microedition/khronos/opengles/GL10;Ljavax/microedition/khronos/egl/EGLConfig;)V");

            JValue* args = stackalloc JValue[2];
            args[0] = new JValue(gl);
            args[1] = new JValue(config);

            // Chooses between a virtual and a nonvirtual call the same way as the other callbacks.
            if (GetType() == ThresholdType)
            {
                JNIEnv.CallVoidMethod(Handle, id_onSurfaceCreated, args);
                return;
            }
            JNIEnv.CallNonvirtualVoidMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "onSurfaceCreated", "(Ljavax/microedition/khronos/opengles/GL10;Ljavax/microedition/khronos/egl/EGLConfig;)V"), args);
        }
    }
}
