// Stand-in for Java.Lang of Xamarin.Android: the managed peer of a Java object, over the
// in-process Java side (Android/Runtime/JavaSide.cs).
using System;
using System.Reflection;
using Android.Runtime;

namespace Java.Lang
{
	public class Object : IJavaObject, IDisposable
	{
		IntPtr handle;

		/// <summary>A managed object made in C# gets its own Java object at once.</summary>
		public Object ()
		{
			handle = JavaSide.Attach (this);
		}

		/// <summary>Wraps an existing Java object; a zero handle leaves it to the binding to make one.</summary>
		public Object (IntPtr handle, JniHandleOwnership transfer)
		{
			if (handle != IntPtr.Zero)
				SetHandle (handle, transfer);
		}

		public IntPtr Handle => handle;

		protected virtual IntPtr ThresholdClass => JNIEnv.FindClass (JavaSide.JavaName (GetType ()));

		protected virtual Type ThresholdType => typeof (Object);

		protected void SetHandle (IntPtr value, JniHandleOwnership transfer)
		{
			handle = value;
			JavaSide.SetPeer (value, this);
		}

		public void Dispose ()
		{
			Dispose (true);
		}

		protected virtual void Dispose (bool disposing)
		{
		}

		public static T GetObject<T> (IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject
		{
			return (T) GetObject (handle, transfer, typeof (T));
		}

		public static T GetObject<T> (IntPtr jnienv, IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject
		{
			return GetObject<T> (handle, transfer);
		}

		/// <summary>The managed peer of a Java object as the given type: its own peer where that
		/// fits, else a new one of the binding type (or, for an interface, its invoker).</summary>
		public static IJavaObject GetObject (IntPtr handle, JniHandleOwnership transfer, Type type)
		{
			if (!(JavaSide.Resolve (handle) is JavaObject obj))
				return null;
			if (obj.Peer != null && type.IsInstanceOfType (obj.Peer))
				return obj.Peer;
			var wrapper = JavaSide.BoundType (obj.ClassName);
			if (wrapper == null || !type.IsAssignableFrom (wrapper)) {
				wrapper = type;
				if (type.IsInterface) {
					var reg = type.GetCustomAttribute<RegisterAttribute> (false) ?? throw new InvalidCastException (obj.ClassName + " to " + type);
					wrapper = type.Assembly.GetType (reg.Connector.Split (',') [0].Replace ('/', '+'), true);
				}
			}
			return (IJavaObject) Activator.CreateInstance (wrapper, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { handle, JniHandleOwnership.DoNotTransfer }, null);
		}

		public static implicit operator Object (string value) => value == null ? null : new String (value);

		public T JavaCast<T> () where T : class, IJavaObject => (T) GetObject (handle, JniHandleOwnership.DoNotTransfer, typeof (T));
	}

	public interface ICharSequence : IJavaObject
	{
	}

	public sealed class String : Object, ICharSequence
	{
		readonly string value;

		public String (string value)
		{
			this.value = value;
		}

		public override string ToString () => value;
	}

	public abstract class Enum : Object
	{
		protected Enum (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		public string Name () => JavaSide.Object (Handle).Get<string> ("name");

		public override string ToString () => Name ();
	}

	public static class Math
	{
		public static double Atan2 (double y, double x) => System.Math.Atan2 (y, x);

		public static double ToDegrees (double angrad) => angrad * 180 / System.Math.PI;
	}

	public class Thread : Object
	{
	}

	public class Throwable : System.Exception
	{
		public Throwable (string message) : base (message)
		{
		}
	}

	public class IllegalArgumentException : Throwable
	{
		public IllegalArgumentException (string message) : base (message)
		{
		}
	}
}
