// Stand-in for Xamarin.Android's Android.Runtime: the attributes, JValue and JNIEnv that the
// generated bindings call. JNIEnv works on the in-process Java side (JavaSide.cs), not on a JVM.
using System;
using System.Runtime.InteropServices;

namespace Android.Runtime
{
	public enum JniHandleOwnership
	{
		DoNotTransfer = 0,
		TransferLocalRef = 1,
		TransferGlobalRef = 2,
	}

	public interface IJavaObject : IDisposable
	{
		IntPtr Handle { get; }
	}

	[AttributeUsage (AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Method | AttributeTargets.Constructor | AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
	public sealed class RegisterAttribute : Attribute
	{
		public RegisterAttribute (string name)
		{
			Name = name;
		}

		public RegisterAttribute (string name, string signature, string connector) : this (name)
		{
			Signature = signature;
			Connector = connector;
		}

		public string Name { get; }
		public string Signature { get; }
		public string Connector { get; }
		public bool DoNotGenerateAcw { get; set; }
	}

	[StructLayout (LayoutKind.Explicit)]
	public struct JValue
	{
		[FieldOffset (0)] internal long j;
		[FieldOffset (0)] internal int i;
		[FieldOffset (0)] internal float f;
		[FieldOffset (0)] internal double d;
		[FieldOffset (0)] internal IntPtr l;

		/// <summary>
		/// Xamarin.Android's JValue keeps a bool in its own bool field and also has byte, char and
		/// short fields with constructors for them. This stub has none of those and stores a bool
		/// as a 0 or 1 in the int field.
		/// </summary>
		public JValue (bool value) : this () { i = value ? 1 : 0; }
		public JValue (int value) : this () { i = value; }
		public JValue (long value) : this () { j = value; }
		public JValue (float value) : this () { f = value; }
		public JValue (double value) : this () { d = value; }
		public JValue (IntPtr value) : this () { l = value; }
		public JValue (IJavaObject value) : this () { l = value == null ? IntPtr.Zero : value.Handle; }
	}

	public static class JNINativeWrapper
	{
		// Java reaches managed code by reflection over [Register] names here, so the delegate is
		// handed back as it is.
		public static Delegate CreateDelegate (Delegate dlg)
		{
			// Xamarin.Android wraps the delegate so that a managed exception is caught and raised
			// on the Java side. Here nothing is wrapped, so an exception thrown by a managed
			// callback reaches its caller unchanged.
			return dlg;
		}
	}

	/// <summary>
	/// Both members are inert in this stub. RegisterPackages keeps nothing, and LookupTypeMapping
	/// always returns null. In Xamarin.Android the first records the package lookups and the second
	/// searches the mapping table for the Java type.
	/// </summary>
	public static class TypeManager
	{
		public static void RegisterPackages (string[] packages, Converter<string, Type>[] lookups)
		{
		}

		public static string LookupTypeMapping (string[] mappings, string javaType)
		{
			return null;
		}
	}

	public static unsafe class JNIEnv
	{
		public static IntPtr FindClass (string classname)
		{
			return JavaSide.ClassHandle (classname);
		}

		public static IntPtr FindClass (string classname, ref IntPtr cachedJniClassHandle)
		{
			if (cachedJniClassHandle == IntPtr.Zero)
				cachedJniClassHandle = FindClass (classname);
			return cachedJniClassHandle;
		}

		public static IntPtr GetMethodID (IntPtr kls, string name, string signature) => JavaSide.MemberHandle (kls, name, signature);
		public static IntPtr GetStaticMethodID (IntPtr kls, string name, string signature) => JavaSide.MemberHandle (kls, name, signature);
		public static IntPtr GetFieldID (IntPtr kls, string name, string signature) => JavaSide.MemberHandle (kls, name, signature);
		public static IntPtr GetStaticFieldID (IntPtr kls, string name, string signature) => JavaSide.MemberHandle (kls, name, signature);

		public static IntPtr GetObjectClass (IntPtr jobject) => JavaSide.ClassHandle (JavaSide.Object (jobject).ClassName);
		public static string GetClassNameFromInstance (IntPtr jobject) => JavaSide.Object (jobject).ClassName.Replace ('/', '.');
		public static bool IsInstanceOf (IntPtr obj, IntPtr clazz) => JavaSide.IsInstanceOf (JavaSide.Object (obj), JavaSide.Class (clazz));
		/// <summary>
		/// In JNI, NewGlobalRef makes a new reference that stays valid until DeleteGlobalRef frees
		/// it. Here the same handle comes back and DeleteGlobalRef does nothing, so a
		/// DeleteLocalRef on that handle also releases the one held as the global reference.
		/// </summary>
		public static IntPtr NewGlobalRef (IntPtr jobject) => jobject;
		public static void DeleteGlobalRef (IntPtr jobject) { }
		public static void DeleteLocalRef (IntPtr jobject) => JavaSide.Release (jobject);
		public static IntPtr ToLocalJniHandle (IJavaObject value) => value == null ? IntPtr.Zero : value.Handle;

		// Object creation: Start makes the Java object, Finish runs its constructor.
		public static IntPtr StartCreateInstance (Type type, string jniCtorSignature, JValue* constructorParameters) => JavaSide.New (type).Handle;
		public static IntPtr StartCreateInstance (Type type, string jniCtorSignature, params JValue[] constructorParameters) => JavaSide.New (type).Handle;
		public static IntPtr StartCreateInstance (IntPtr jclass, IntPtr constructorId, JValue* constructorParameters) => JavaSide.New (JavaSide.Class (jclass).Name).Handle;
		public static IntPtr StartCreateInstance (IntPtr jclass, IntPtr constructorId, params JValue[] constructorParameters) => JavaSide.New (JavaSide.Class (jclass).Name).Handle;

		public static void FinishCreateInstance (IntPtr instance, string jniCtorSignature, JValue* constructorParameters) => JavaSide.Construct (instance, jniCtorSignature, constructorParameters);
		public static void FinishCreateInstance (IntPtr instance, string jniCtorSignature, params JValue[] constructorParameters)
		{
			fixed (JValue* p = constructorParameters)
				JavaSide.Construct (instance, jniCtorSignature, p);
		}
		public static void FinishCreateInstance (IntPtr instance, IntPtr jclass, IntPtr constructorId, JValue* constructorParameters) => JavaSide.Construct (instance, JavaSide.Member (constructorId).Signature, constructorParameters);
		public static void FinishCreateInstance (IntPtr instance, IntPtr jclass, IntPtr constructorId, params JValue[] constructorParameters)
		{
			fixed (JValue* p = constructorParameters)
				FinishCreateInstance (instance, jclass, constructorId, p);
		}

		// Instance calls. A virtual call reaches a managed override first; a non-virtual one goes
		// straight to the Java side.
		public static void CallVoidMethod (IntPtr jobject, IntPtr jmethod, JValue* parms) => JavaSide.Call (jobject, jmethod, parms, false);
		public static void CallVoidMethod (IntPtr jobject, IntPtr jmethod) => JavaSide.Call (jobject, jmethod, null, false);
		/// <summary>
		/// The jclass argument is ignored in every nonvirtual call here. In JNI it chooses which
		/// class's implementation runs; here only the flag passed to JavaSide.Call marks the call
		/// as nonvirtual.
		/// </summary>
		public static void CallNonvirtualVoidMethod (IntPtr jobject, IntPtr jclass, IntPtr jmethod, JValue* parms) => JavaSide.Call (jobject, jmethod, parms, true);
		public static void CallNonvirtualVoidMethod (IntPtr jobject, IntPtr jclass, IntPtr jmethod) => JavaSide.Call (jobject, jmethod, null, true);
		public static IntPtr CallObjectMethod (IntPtr jobject, IntPtr jmethod, JValue* parms) => JavaSide.ToHandle (JavaSide.Call (jobject, jmethod, parms, false));
		public static IntPtr CallObjectMethod (IntPtr jobject, IntPtr jmethod) => CallObjectMethod (jobject, jmethod, null);
		public static IntPtr CallNonvirtualObjectMethod (IntPtr jobject, IntPtr jclass, IntPtr jmethod, JValue* parms) => JavaSide.ToHandle (JavaSide.Call (jobject, jmethod, parms, true));
		public static IntPtr CallNonvirtualObjectMethod (IntPtr jobject, IntPtr jclass, IntPtr jmethod) => CallNonvirtualObjectMethod (jobject, jclass, jmethod, null);
		public static bool CallBooleanMethod (IntPtr jobject, IntPtr jmethod, JValue* parms) => Convert.ToBoolean (JavaSide.Call (jobject, jmethod, parms, false) ?? false);
		public static bool CallBooleanMethod (IntPtr jobject, IntPtr jmethod) => CallBooleanMethod (jobject, jmethod, null);
		public static bool CallNonvirtualBooleanMethod (IntPtr jobject, IntPtr jclass, IntPtr jmethod, JValue* parms) => Convert.ToBoolean (JavaSide.Call (jobject, jmethod, parms, true) ?? false);
		public static bool CallNonvirtualBooleanMethod (IntPtr jobject, IntPtr jclass, IntPtr jmethod) => CallNonvirtualBooleanMethod (jobject, jclass, jmethod, null);
		public static int CallIntMethod (IntPtr jobject, IntPtr jmethod, JValue* parms) => Convert.ToInt32 (JavaSide.Call (jobject, jmethod, parms, false) ?? 0);
		public static int CallIntMethod (IntPtr jobject, IntPtr jmethod) => CallIntMethod (jobject, jmethod, null);
		public static int CallNonvirtualIntMethod (IntPtr jobject, IntPtr jclass, IntPtr jmethod, JValue* parms) => Convert.ToInt32 (JavaSide.Call (jobject, jmethod, parms, true) ?? 0);
		public static int CallNonvirtualIntMethod (IntPtr jobject, IntPtr jclass, IntPtr jmethod) => CallNonvirtualIntMethod (jobject, jclass, jmethod, null);
		public static float CallFloatMethod (IntPtr jobject, IntPtr jmethod, JValue* parms) => Convert.ToSingle (JavaSide.Call (jobject, jmethod, parms, false) ?? 0f);
		public static float CallFloatMethod (IntPtr jobject, IntPtr jmethod) => CallFloatMethod (jobject, jmethod, null);
		public static float CallNonvirtualFloatMethod (IntPtr jobject, IntPtr jclass, IntPtr jmethod, JValue* parms) => Convert.ToSingle (JavaSide.Call (jobject, jmethod, parms, true) ?? 0f);
		public static float CallNonvirtualFloatMethod (IntPtr jobject, IntPtr jclass, IntPtr jmethod) => CallNonvirtualFloatMethod (jobject, jclass, jmethod, null);
		public static double CallDoubleMethod (IntPtr jobject, IntPtr jmethod, JValue* parms) => Convert.ToDouble (JavaSide.Call (jobject, jmethod, parms, false) ?? 0d);
		public static double CallDoubleMethod (IntPtr jobject, IntPtr jmethod) => CallDoubleMethod (jobject, jmethod, null);
		public static double CallNonvirtualDoubleMethod (IntPtr jobject, IntPtr jclass, IntPtr jmethod, JValue* parms) => Convert.ToDouble (JavaSide.Call (jobject, jmethod, parms, true) ?? 0d);
		public static double CallNonvirtualDoubleMethod (IntPtr jobject, IntPtr jclass, IntPtr jmethod) => CallNonvirtualDoubleMethod (jobject, jclass, jmethod, null);

		// Static calls go to the static members of the class's stand-in.
		public static IntPtr CallStaticObjectMethod (IntPtr jclass, IntPtr jmethod, JValue* parms) => JavaSide.ToHandle (JavaSide.CallStatic (jclass, jmethod, parms));
		public static IntPtr CallStaticObjectMethod (IntPtr jclass, IntPtr jmethod) => CallStaticObjectMethod (jclass, jmethod, (JValue*) null);
		public static IntPtr CallStaticObjectMethod (IntPtr jclass, IntPtr jmethod, params JValue[] parms)
		{
			fixed (JValue* p = parms)
				return CallStaticObjectMethod (jclass, jmethod, p);
		}
		public static int CallStaticIntMethod (IntPtr jclass, IntPtr jmethod, JValue* parms) => Convert.ToInt32 (JavaSide.CallStatic (jclass, jmethod, parms));
		public static double CallStaticDoubleMethod (IntPtr jclass, IntPtr jmethod, JValue* parms) => Convert.ToDouble (JavaSide.CallStatic (jclass, jmethod, parms));
		public static double CallStaticDoubleMethod (IntPtr jclass, IntPtr jmethod) => CallStaticDoubleMethod (jclass, jmethod, null);

		// Fields of a Java object are kept by name on its Java side.
		public static IntPtr GetObjectField (IntPtr jobject, IntPtr jfieldID) => JavaSide.ToHandle (JavaSide.GetField (jobject, jfieldID));
		public static int GetIntField (IntPtr jobject, IntPtr jfieldID) => Convert.ToInt32 (JavaSide.GetField (jobject, jfieldID) ?? 0);
		public static float GetFloatField (IntPtr jobject, IntPtr jfieldID) => Convert.ToSingle (JavaSide.GetField (jobject, jfieldID) ?? 0f);
		public static double GetDoubleField (IntPtr jobject, IntPtr jfieldID) => Convert.ToDouble (JavaSide.GetField (jobject, jfieldID) ?? 0d);
		public static bool GetBooleanField (IntPtr jobject, IntPtr jfieldID) => Convert.ToBoolean (JavaSide.GetField (jobject, jfieldID) ?? false);
		public static void SetField (IntPtr jobject, IntPtr jfieldID, int val) => JavaSide.SetField (jobject, jfieldID, val);
		public static void SetField (IntPtr jobject, IntPtr jfieldID, float val) => JavaSide.SetField (jobject, jfieldID, val);
		public static void SetField (IntPtr jobject, IntPtr jfieldID, double val) => JavaSide.SetField (jobject, jfieldID, val);
		public static void SetField (IntPtr jobject, IntPtr jfieldID, bool val) => JavaSide.SetField (jobject, jfieldID, val);
		public static void SetField (IntPtr jobject, IntPtr jfieldID, IntPtr val) => JavaSide.SetField (jobject, jfieldID, JavaSide.Resolve (val));
		public static IntPtr GetStaticObjectField (IntPtr jclass, IntPtr jfieldID) => JavaSide.ToHandle (JavaSide.GetStatic (jclass, jfieldID));
		public static double GetStaticDoubleField (IntPtr jclass, IntPtr jfieldID) => Convert.ToDouble (JavaSide.GetStatic (jclass, jfieldID) ?? 0d);
		public static int GetStaticIntField (IntPtr jclass, IntPtr jfieldID) => Convert.ToInt32 (JavaSide.GetStatic (jclass, jfieldID) ?? 0);
		public static void SetStaticField (IntPtr jclass, IntPtr jfieldID, int val) => JavaSide.SetStatic (jclass, jfieldID, val);

		// Strings and arrays are handed over as local references that the caller frees.
		public static IntPtr NewString (string text) => text == null ? IntPtr.Zero : JavaSide.Add (text);

		public static string GetString (IntPtr value, JniHandleOwnership transfer)
		{
			var text = (string) JavaSide.Resolve (value);
			if (transfer != JniHandleOwnership.DoNotTransfer)
				JavaSide.Release (value);
			return text;
		}

		public static IntPtr NewArray (byte[] array) => JavaSide.ToHandle (array);
		public static IntPtr NewArray<T> (T[] array) => JavaSide.ToHandle (array);

		public static Array GetArray (IntPtr array_ptr, JniHandleOwnership transfer, Type element_type)
		{
			var value = JavaSide.Adapt (JavaSide.Resolve (array_ptr), element_type.MakeArrayType ());
			if (transfer != JniHandleOwnership.DoNotTransfer)
				JavaSide.Release (array_ptr);
			return (Array) value;
		}

		public static void CopyArray (byte[] src, IntPtr dest) => JavaSide.CopyArray (src, dest);
		public static void CopyArray (IntPtr src, byte[] dest) => JavaSide.CopyArray (src, dest);
		public static void CopyArray<T> (T[] src, IntPtr dest) => JavaSide.CopyArray (src, dest);
		public static void CopyArray<T> (IntPtr src, T[] dest) => JavaSide.CopyArray (src, dest);
	}
}
