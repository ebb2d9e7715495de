// Stand-in for Android.Opengl and the Khronos EGL/GL interfaces. Nothing is drawn here: the map
// engine's stand-in keeps what it is handed instead (JavaSide/MapEngine.cs).
using System;
using Android.Content;
using Android.Runtime;
using Javax.Microedition.Khronos.Egl;
using Javax.Microedition.Khronos.Opengles;

namespace Android.Opengl
{
	public class GLSurfaceView : Android.Views.View
	{
		public GLSurfaceView (Context context) : base (context)
		{
		}

		protected GLSurfaceView (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// OnPause and OnResume do nothing in this stub, where Android's GLSurfaceView stops and
		/// restarts its rendering thread; this stub also keeps no renderer to call.
		/// </summary>
		public void OnPause ()
		{
		}

		public void OnResume ()
		{
		}

		public interface IRenderer : IJavaObject
		{
			void OnDrawFrame (IGL10 gl);
			void OnSurfaceChanged (IGL10 gl, int width, int height);
			void OnSurfaceCreated (IGL10 gl, EGLConfig config);
		}

		public interface IEGLContextFactory : IJavaObject
		{
			EGLContext CreateContext (IEGL10 egl, EGLDisplay display, EGLConfig eglConfig);
			void DestroyContext (IEGL10 egl, EGLDisplay display, EGLContext context);
		}
	}
}

namespace Javax.Microedition.Khronos.Egl
{
	public interface IEGL10 : IJavaObject
	{
	}

	public class EGLDisplay : Java.Lang.Object
	{
		protected EGLDisplay (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}

	public class EGLConfig : Java.Lang.Object
	{
		protected EGLConfig (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}

	public class EGLContext : Java.Lang.Object
	{
		protected EGLContext (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}
}

namespace Javax.Microedition.Khronos.Opengles
{
	public interface IGL10 : IJavaObject
	{
	}
}
