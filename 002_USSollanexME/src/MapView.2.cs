using System;
using System.Text;
using Android.Runtime;
using Android.Util;
using Android.Graphics;
using Android.OS;
using Android.Opengl;
using Android.Content;
using Android.Views;
using US.Sollanex.ME.Styles;

namespace US.Sollanex.ME
{
	public partial class MapView : GLSurfaceView, ScaleGestureDetector.IOnScaleGestureListener, GestureDetector.IOnGestureListener
	{
		/// <summary>
		/// Binds the Java addHaloPulse method; the third Register argument names the static handler
		/// Java uses to reach a managed override.
		/// </summary>
		[Register("addHaloPulse", "(Lus/sollanex/me/HaloPulse;)V", "GetAddHaloPulse_Lus_sollanex_me_HaloPulse_Handler")]
		public virtual unsafe void AddHaloPulse(HaloPulse p0)
		{
			// The method ID is resolved once and cached in a static field; the JNI signature
			// string must match the Java method exactly or the lookup fails.
			if (id_addHaloPulse_Lus_sollanex_me_HaloPulse_ == IntPtr.Zero)
				id_addHaloPulse_Lus_sollanex_me_HaloPulse_ = JNIEnv.GetMethodID(class_ref, "addHaloPulse", "(Lus/sollanex/me/HaloPulse;)V");
			// One JValue per Java parameter, in declaration order; the stack buffer is only valid
			// for the duration of this call.
			JValue* args = stackalloc JValue[1];
			args[0] = new JValue(p0);
			// When the runtime type is exactly the bound type, a normal virtual call is used; for
			// a managed subclass, a nonvirtual call on ThresholdClass reaches the Java
			// implementation directly, so the call does not dispatch back into the managed
			// override and recurse.
			if (GetType() == ThresholdType)
			{
				JNIEnv.CallVoidMethod(Handle, id_addHaloPulse_Lus_sollanex_me_HaloPulse_, args);
				return;
			}
			// This method ID is looked up on every call rather than cached, because ThresholdClass
			// can differ between subclasses while the cached ID belongs to class_ref.
			JNIEnv.CallNonvirtualVoidMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "addHaloPulse", "(Lus/sollanex/me/HaloPulse;)V"), args);
		}

		/// <summary>
		/// Creates the marshalling delegate on first use and caches it in a static field so the
		/// same delegate instance stays alive for as long as Java can call it.
		/// </summary>
		static Delegate GetAddLineToVectorMap_Ljava_lang_String_arrayLus_sollanex_me_Location_Lus_sollanex_me_styles_LineStyle_Handler()
		{
			if (cb_addLineToVectorMap_Ljava_lang_String_arrayLus_sollanex_me_Location_Lus_sollanex_me_styles_LineStyle_ == null)
				cb_addLineToVectorMap_Ljava_lang_String_arrayLus_sollanex_me_Location_Lus_sollanex_me_styles_LineStyle_ = JNINativeWrapper.CreateDelegate(new Action<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>(n_AddLineToVectorMap_Ljava_lang_String_arrayLus_sollanex_me_Location_Lus_sollanex_me_styles_LineStyle_));
			return cb_addLineToVectorMap_Ljava_lang_String_arrayLus_sollanex_me_Location_Lus_sollanex_me_styles_LineStyle_;
		}

		/// <summary>
		/// Entry point Java calls when addLineToVectorMap is overridden in managed code;
		/// DoNotTransfer leaves ownership of every incoming reference with the caller, so none is
		/// released here.
		/// </summary>
		static void n_AddLineToVectorMap_Ljava_lang_String_arrayLus_sollanex_me_Location_Lus_sollanex_me_styles_LineStyle_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2)
		{
			MapView view = Java.Lang.Object.GetObject<MapView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string name = JNIEnv.GetString(native_p0, JniHandleOwnership.DoNotTransfer);
			Location[] locations = (Location[])JNIEnv.GetArray(native_p1, JniHandleOwnership.DoNotTransfer, typeof(Location));
			LineStyle style = Java.Lang.Object.GetObject<LineStyle>(native_p2, JniHandleOwnership.DoNotTransfer);
			view.AddLineToVectorMap(name, locations, style);
			// JNIEnv.GetArray builds a managed copy, so edits the managed override makes to
			// elements would be lost without this write-back into the Java array; a null Java
			// array yields null here, and the write-back is skipped.
			if (locations != null)
				JNIEnv.CopyArray<Location>(locations, native_p1);
		}

		[Register("addLineToVectorMap", "(Ljava/lang/String;[Lus/sollanex/me/Location;Lus/sollanex/me/styles/LineStyle;)V", "GetAddLineToVectorMap_Ljava_lang_String_arrayLus_sollanex_me_Location_Lus_sollanex_me_styles_LineStyle_Handler")]
		public virtual unsafe void AddLineToVectorMap(string p0, Location[] p1, LineStyle p2)
		{
			if (id_addLineToVectorMap_Ljava_lang_String_arrayLus_sollanex_me_Location_Lus_sollanex_me_styles_LineStyle_ == IntPtr.Zero)
				id_addLineToVectorMap_Ljava_lang_String_arrayLus_sollanex_me_Location_Lus_sollanex_me_styles_LineStyle_ = JNIEnv.GetMethodID(class_ref, "addLineToVectorMap", "(Ljava/lang/String;[Lus/sollanex/me/Location;Lus/sollanex/me/styles/LineStyle;)V");
			// Local references created for the string and array must be freed in the finally
			// block, including when the Java call throws, or they can exhaust the JNI local
			// reference table in a long-lived view.
			IntPtr nativeName = JNIEnv.NewString(p0);
			IntPtr nativeLocations = JNIEnv.NewArray<Location>(p1);
			try
			{
				JValue* args = stackalloc JValue[3];
				args[0] = new JValue(nativeName);
				args[1] = new JValue(nativeLocations);
				// The style is passed by its existing Java handle, so no local reference is
				// created for it and none is deleted.
				args[2] = new JValue(p2);
				if (GetType() == ThresholdType)
				{
					JNIEnv.CallVoidMethod(Handle, id_addLineToVectorMap_Ljava_lang_String_arrayLus_sollanex_me_Location_Lus_sollanex_me_styles_LineStyle_, args);
					return;
				}
				JNIEnv.CallNonvirtualVoidMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "addLineToVectorMap", "(Ljava/lang/String;[Lus/sollanex/me/Location;Lus/sollanex/me/styles/LineStyle;)V"), args);
			}
			finally
			{
				JNIEnv.DeleteLocalRef(nativeName);
				// NewArray returns no local reference for a null array, so both the copy-back and
				// the DeleteLocalRef only run when the caller passed an array; copying back lets
				// changes the Java side made to the elements reach the caller's managed array.
				if (p1 != null)
				{
					JNIEnv.CopyArray<Location>(nativeLocations, p1);
					JNIEnv.DeleteLocalRef(nativeLocations);
				}
			}
		}

		static Delegate GetAddMBTilesMap_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Lus_sollanex_me_ImageDataType_ZILus_sollanex_me_MapLoadingStrategy_Handler()
		{
			if (cb_addMBTilesMap_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Lus_sollanex_me_ImageDataType_ZILus_sollanex_me_MapLoadingStrategy_ == null)
				cb_addMBTilesMap_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Lus_sollanex_me_ImageDataType_ZILus_sollanex_me_MapLoadingStrategy_ = JNINativeWrapper.CreateDelegate(new Action<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, bool, int, IntPtr>(n_AddMBTilesMap_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Lus_sollanex_me_ImageDataType_ZILus_sollanex_me_MapLoadingStrategy_));
			return cb_addMBTilesMap_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Lus_sollanex_me_ImageDataType_ZILus_sollanex_me_MapLoadingStrategy_;
		}

		/// <summary>
		/// The bool and int parameters arrive as plain values and need no conversion; only
		/// reference parameters go through GetString or GetObject.
		/// </summary>
		static void n_AddMBTilesMap_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Lus_sollanex_me_ImageDataType_ZILus_sollanex_me_MapLoadingStrategy_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2, IntPtr native_p3, bool p4, int p5, IntPtr native_p6)
		{
			MapView view = Java.Lang.Object.GetObject<MapView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string first = JNIEnv.GetString(native_p0, JniHandleOwnership.DoNotTransfer);
			string second = JNIEnv.GetString(native_p1, JniHandleOwnership.DoNotTransfer);
			string third = JNIEnv.GetString(native_p2, JniHandleOwnership.DoNotTransfer);
			ImageDataType imageDataType = Java.Lang.Object.GetObject<ImageDataType>(native_p3, JniHandleOwnership.DoNotTransfer);
			MapLoadingStrategy loadingStrategy = Java.Lang.Object.GetObject<MapLoadingStrategy>(native_p6, JniHandleOwnership.DoNotTransfer);
			view.AddMBTilesMap(first, second, third, imageDataType, p4, p5, loadingStrategy);
		}

		[Register("addMBTilesMap", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Lus/sollanex/me/ImageDataType;ZILus/sollanex/me/MapLoadingStrategy;)V", "GetAddMBTilesMap_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Lus_sollanex_me_ImageDataType_ZILus_sollanex_me_MapLoadingStrategy_Handler")]
		public virtual unsafe void AddMBTilesMap(string p0, string p1, string p2, ImageDataType p3, bool p4, int p5, MapLoadingStrategy p6)
		{
			if (id_addMBTilesMap_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Lus_sollanex_me_ImageDataType_ZILus_sollanex_me_MapLoadingStrategy_ == IntPtr.Zero)
				id_addMBTilesMap_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Lus_sollanex_me_ImageDataType_ZILus_sollanex_me_MapLoadingStrategy_ = JNIEnv.GetMethodID(class_ref, "addMBTilesMap", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Lus/sollanex/me/ImageDataType;ZILus/sollanex/me/MapLoadingStrategy;)V");
			// All three strings are converted before the try, so a failure while creating a later
			// string leaves the earlier local references undeleted.
			IntPtr nativeFirst = JNIEnv.NewString(p0);
			IntPtr nativeSecond = JNIEnv.NewString(p1);
			IntPtr nativeThird = JNIEnv.NewString(p2);
			try
			{
				JValue* args = stackalloc JValue[7];
				args[0] = new JValue(nativeFirst);
				args[1] = new JValue(nativeSecond);
				args[2] = new JValue(nativeThird);
				args[3] = new JValue(p3);
				// Argument order must follow the JNI signature: three strings, ImageDataType, then
				// Z (boolean), I (int) and MapLoadingStrategy.
				args[4] = new JValue(p4);
				args[5] = new JValue(p5);
				args[6] = new JValue(p6);
				if (GetType() == ThresholdType)
				{
					JNIEnv.CallVoidMethod(Handle, id_addMBTilesMap_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Lus_sollanex_me_ImageDataType_ZILus_sollanex_me_MapLoadingStrategy_, args);
					return;
				}
				JNIEnv.CallNonvirtualVoidMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "addMBTilesMap", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Lus/sollanex/me/ImageDataType;ZILus/sollanex/me/MapLoadingStrategy;)V"), args);
			}
			finally
			{
				// Each string reference is released here whether the call returns normally or
				// throws.
				JNIEnv.DeleteLocalRef(nativeFirst);
				JNIEnv.DeleteLocalRef(nativeSecond);
				JNIEnv.DeleteLocalRef(nativeThird);
			}
		}

		static Delegate GetAddMapUsingMapInfo_Lus_sollanex_me_MapInfo_Handler()
		{
			if (cb_addMapUsingMapInfo_Lus_sollanex_me_MapInfo_ == null)
				cb_addMapUsingMapInfo_Lus_sollanex_me_MapInfo_ = JNINativeWrapper.CreateDelegate(new Action<IntPtr, IntPtr, IntPtr>(n_AddMapUsingMapInfo_Lus_sollanex_me_MapInfo_));
			return cb_addMapUsingMapInfo_Lus_sollanex_me_MapInfo_;
		}

		/// <summary>
		/// Forwards Java's call to the managed override; the MapInfo wrapper is looked up or
		/// created without taking ownership of its handle.
		/// </summary>
		static void n_AddMapUsingMapInfo_Lus_sollanex_me_MapInfo_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			MapView view = Java.Lang.Object.GetObject<MapView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			MapInfo mapInfo = Java.Lang.Object.GetObject<MapInfo>(native_p0, JniHandleOwnership.DoNotTransfer);
			view.AddMapUsingMapInfo(mapInfo);
		}

		[Register("addMapUsingMapInfo", "(Lus/sollanex/me/MapInfo;)V", "GetAddMapUsingMapInfo_Lus_sollanex_me_MapInfo_Handler")]
		public virtual unsafe void AddMapUsingMapInfo(MapInfo p0)
		{
			if (id_addMapUsingMapInfo_Lus_sollanex_me_MapInfo_ == IntPtr.Zero)
				id_addMapUsingMapInfo_Lus_sollanex_me_MapInfo_ = JNIEnv.GetMethodID(class_ref, "addMapUsingMapInfo", "(Lus/sollanex/me/MapInfo;)V");
			JValue* args = stackalloc JValue[1];
			args[0] = new JValue(p0);
			if (GetType() == ThresholdType)
			{
				JNIEnv.CallVoidMethod(Handle, id_addMapUsingMapInfo_Lus_sollanex_me_MapInfo_, args);
				return;
			}
			JNIEnv.CallNonvirtualVoidMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "addMapUsingMapInfo", "(Lus/sollanex/me/MapInfo;)V"), args);
		}

		static Delegate GetAddPackagedMap_Ljava_lang_String_Ljava_lang_String_Handler()
		{
			if (cb_addPackagedMap_Ljava_lang_String_Ljava_lang_String_ == null)
				cb_addPackagedMap_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate(new Action<IntPtr, IntPtr, IntPtr, IntPtr>(n_AddPackagedMap_Ljava_lang_String_Ljava_lang_String_));
			return cb_addPackagedMap_Ljava_lang_String_Ljava_lang_String_;
		}

		static void n_AddPackagedMap_Ljava_lang_String_Ljava_lang_String_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			MapView view = Java.Lang.Object.GetObject<MapView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string first = JNIEnv.GetString(native_p0, JniHandleOwnership.DoNotTransfer);
			string second = JNIEnv.GetString(native_p1, JniHandleOwnership.DoNotTransfer);
			view.AddPackagedMap(first, second);
		}

		[Register("addPackagedMap", "(Ljava/lang/String;Ljava/lang/String;)V", "GetAddPackagedMap_Ljava_lang_String_Ljava_lang_String_Handler")]
		public virtual unsafe void AddPackagedMap(string p0, string p1)
		{
			if (id_addPackagedMap_Ljava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
				id_addPackagedMap_Ljava_lang_String_Ljava_lang_String_ = JNIEnv.GetMethodID(class_ref, "addPackagedMap", "(Ljava/lang/String;Ljava/lang/String;)V");
			// Both package strings become Java local references that the finally block releases.
			IntPtr nativeFirst = JNIEnv.NewString(p0);
			IntPtr nativeSecond = JNIEnv.NewString(p1);
			try
			{
				JValue* args = stackalloc JValue[2];
				args[0] = new JValue(nativeFirst);
				args[1] = new JValue(nativeSecond);
				if (GetType() == ThresholdType)
				{
					JNIEnv.CallVoidMethod(Handle, id_addPackagedMap_Ljava_lang_String_Ljava_lang_String_, args);
					return;
				}
				JNIEnv.CallNonvirtualVoidMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "addPackagedMap", "(Ljava/lang/String;Ljava/lang/String;)V"), args);
			}
			finally
			{
				JNIEnv.DeleteLocalRef(nativeFirst);
				JNIEnv.DeleteLocalRef(nativeSecond);
			}
		}

		/// <summary>
		/// This handler and the one below serve two Java overloads of addPolygonToVectorMap; their
		/// delegate fields and method IDs are kept separate because the signatures differ by the
		/// extra leading string.
		/// </summary>
		static Delegate GetAddPolygonToVectorMap_Ljava_lang_String_Ljava_lang_String_arrayLus_sollanex_me_Location_Lus_sollanex_me_styles_PolygonStyle_Handler()
		{
			if (cb_addPolygonToVectorMap_Ljava_lang_String_Ljava_lang_String_arrayLus_sollanex_me_Location_Lus_sollanex_me_styles_PolygonStyle_ == null)
				cb_addPolygonToVectorMap_Ljava_lang_String_Ljava_lang_String_arrayLus_sollanex_me_Location_Lus_sollanex_me_styles_PolygonStyle_ = JNINativeWrapper.CreateDelegate(new Action<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>(n_AddPolygonToVectorMap_Ljava_lang_String_Ljava_lang_String_arrayLus_sollanex_me_Location_Lus_sollanex_me_styles_PolygonStyle_));
			return cb_addPolygonToVectorMap_Ljava_lang_String_Ljava_lang_String_arrayLus_sollanex_me_Location_Lus_sollanex_me_styles_PolygonStyle_;
		}

		static void n_AddPolygonToVectorMap_Ljava_lang_String_Ljava_lang_String_arrayLus_sollanex_me_Location_Lus_sollanex_me_styles_PolygonStyle_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2, IntPtr native_p3)
		{
			MapView view = Java.Lang.Object.GetObject<MapView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string first = JNIEnv.GetString(native_p0, JniHandleOwnership.DoNotTransfer);
			string second = JNIEnv.GetString(native_p1, JniHandleOwnership.DoNotTransfer);
			Location[] locations = (Location[])JNIEnv.GetArray(native_p2, JniHandleOwnership.DoNotTransfer, typeof(Location));
			PolygonStyle style = Java.Lang.Object.GetObject<PolygonStyle>(native_p3, JniHandleOwnership.DoNotTransfer);
			view.AddPolygonToVectorMap(first, second, locations, style);
			// Writes any element changes made by the managed override back into the Java array
			// passed in.
			if (locations != null)
				JNIEnv.CopyArray<Location>(locations, native_p2);
		}

		[Register("addPolygonToVectorMap", "(Ljava/lang/String;Ljava/lang/String;[Lus/sollanex/me/Location;Lus/sollanex/me/styles/PolygonStyle;)V", "GetAddPolygonToVectorMap_Ljava_lang_String_Ljava_lang_String_arrayLus_sollanex_me_Location_Lus_sollanex_me_styles_PolygonStyle_Handler")]
		public virtual unsafe void AddPolygonToVectorMap(string p0, string p1, Location[] p2, PolygonStyle p3)
		{
			if (id_addPolygonToVectorMap_Ljava_lang_String_Ljava_lang_String_arrayLus_sollanex_me_Location_Lus_sollanex_me_styles_PolygonStyle_ == IntPtr.Zero)
				id_addPolygonToVectorMap_Ljava_lang_String_Ljava_lang_String_arrayLus_sollanex_me_Location_Lus_sollanex_me_styles_PolygonStyle_ = JNIEnv.GetMethodID(class_ref, "addPolygonToVectorMap", "(Ljava/lang/String;Ljava/lang/String;[Lus/sollanex/me/Location;Lus/sollanex/me/styles/PolygonStyle;)V");
			IntPtr nativeFirst = JNIEnv.NewString(p0);
			IntPtr nativeSecond = JNIEnv.NewString(p1);
			IntPtr nativeLocations = JNIEnv.NewArray<Location>(p2);
			try
			{
				JValue* args = stackalloc JValue[4];
				args[0] = new JValue(nativeFirst);
				args[1] = new JValue(nativeSecond);
				args[2] = new JValue(nativeLocations);
				args[3] = new JValue(p3);
				if (GetType() == ThresholdType)
				{
					JNIEnv.CallVoidMethod(Handle, id_addPolygonToVectorMap_Ljava_lang_String_Ljava_lang_String_arrayLus_sollanex_me_Location_Lus_sollanex_me_styles_PolygonStyle_, args);
					return;
				}
				JNIEnv.CallNonvirtualVoidMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "addPolygonToVectorMap", "(Ljava/lang/String;Ljava/lang/String;[Lus/sollanex/me/Location;Lus/sollanex/me/styles/PolygonStyle;)V"), args);
			}
			finally
			{
				JNIEnv.DeleteLocalRef(nativeFirst);
				JNIEnv.DeleteLocalRef(nativeSecond);
				// The array is copied back to the caller before its local reference is deleted;
				// deleting first would invalidate the handle CopyArray reads.
				if (p2 != null)
				{
					JNIEnv.CopyArray<Location>(nativeLocations, p2);
					JNIEnv.DeleteLocalRef(nativeLocations);
				}
			}
		}

		static Delegate GetAddPolygonToVectorMap_Ljava_lang_String_arrayLus_sollanex_me_Location_Lus_sollanex_me_styles_PolygonStyle_Handler()
		{
			if (cb_addPolygonToVectorMap_Ljava_lang_String_arrayLus_sollanex_me_Location_Lus_sollanex_me_styles_PolygonStyle_ == null)
				cb_addPolygonToVectorMap_Ljava_lang_String_arrayLus_sollanex_me_Location_Lus_sollanex_me_styles_PolygonStyle_ = JNINativeWrapper.CreateDelegate(new Action<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>(n_AddPolygonToVectorMap_Ljava_lang_String_arrayLus_sollanex_me_Location_Lus_sollanex_me_styles_PolygonStyle_));
			return cb_addPolygonToVectorMap_Ljava_lang_String_arrayLus_sollanex_me_Location_Lus_sollanex_me_styles_PolygonStyle_;
		}

		static void n_AddPolygonToVectorMap_Ljava_lang_String_arrayLus_sollanex_me_Location_Lus_sollanex_me_styles_PolygonStyle_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2)
		{
			MapView view = Java.Lang.Object.GetObject<MapView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string name = JNIEnv.GetString(native_p0, JniHandleOwnership.DoNotTransfer);
			Location[] locations = (Location[])JNIEnv.GetArray(native_p1, JniHandleOwnership.DoNotTransfer, typeof(Location));
			PolygonStyle style = Java.Lang.Object.GetObject<PolygonStyle>(native_p2, JniHandleOwnership.DoNotTransfer);
			view.AddPolygonToVectorMap(name, locations, style);
			if (locations != null)
				JNIEnv.CopyArray<Location>(locations, native_p1);
		}

		[Register("addPolygonToVectorMap", "(Ljava/lang/String;[Lus/sollanex/me/Location;Lus/sollanex/me/styles/PolygonStyle;)V", "GetAddPolygonToVectorMap_Ljava_lang_String_arrayLus_sollanex_me_Location_Lus_sollanex_me_styles_PolygonStyle_Handler")]
		public virtual unsafe void AddPolygonToVectorMap(string p0, Location[] p1, PolygonStyle p2)
		{
			// Uses the three-argument signature, so this ID must not be shared with the
			// four-argument overload above.
			if (id_addPolygonToVectorMap_Ljava_lang_String_arrayLus_sollanex_me_Location_Lus_sollanex_me_styles_PolygonStyle_ == IntPtr.Zero)
				id_addPolygonToVectorMap_Ljava_lang_String_arrayLus_sollanex_me_Location_Lus_sollanex_me_styles_PolygonStyle_ = JNIEnv.GetMethodID(class_ref, "addPolygonToVectorMap", "(Ljava/lang/String;[Lus/sollanex/me/Location;Lus/sollanex/me/styles/PolygonStyle;)V");
			IntPtr nativeName = JNIEnv.NewString(p0);
			IntPtr nativeLocations = JNIEnv.NewArray<Location>(p1);
			try
			{
				JValue* args = stackalloc JValue[3];
				args[0] = new JValue(nativeName);
				args[1] = new JValue(nativeLocations);
				args[2] = new JValue(p2);
				if (GetType() == ThresholdType)
				{
					JNIEnv.CallVoidMethod(Handle, id_addPolygonToVectorMap_Ljava_lang_String_arrayLus_sollanex_me_Location_Lus_sollanex_me_styles_PolygonStyle_, args);
					return;
				}
				JNIEnv.CallNonvirtualVoidMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "addPolygonToVectorMap", "(Ljava/lang/String;[Lus/sollanex/me/Location;Lus/sollanex/me/styles/PolygonStyle;)V"), args);
			}
			finally
			{
				JNIEnv.DeleteLocalRef(nativeName);
				if (p1 != null)
				{
					JNIEnv.CopyArray<Location>(nativeLocations, p1);
					JNIEnv.DeleteLocalRef(nativeLocations);
				}
			}
		}

		static Delegate GetAddReadyListener_Lus_sollanex_me_ReadyListener_Handler()
		{
			if (cb_addReadyListener_Lus_sollanex_me_ReadyListener_ == null)
				cb_addReadyListener_Lus_sollanex_me_ReadyListener_ = JNINativeWrapper.CreateDelegate(new Action<IntPtr, IntPtr, IntPtr>(n_AddReadyListener_Lus_sollanex_me_ReadyListener_));
			return cb_addReadyListener_Lus_sollanex_me_ReadyListener_;
		}

		/// <summary>
		/// Java calls this for a managed override of addReadyListener; the listener is wrapped
		/// without transferring ownership of its reference.
		/// </summary>
		static void n_AddReadyListener_Lus_sollanex_me_ReadyListener_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			MapView view = Java.Lang.Object.GetObject<MapView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			ReadyListener listener = Java.Lang.Object.GetObject<ReadyListener>(native_p0, JniHandleOwnership.DoNotTransfer);
			view.AddReadyListener(listener);
		}

		[Register("addReadyListener", "(Lus/sollanex/me/ReadyListener;)V", "GetAddReadyListener_Lus_sollanex_me_ReadyListener_Handler")]
		public virtual unsafe void AddReadyListener(ReadyListener p0)
		{
			if (id_addReadyListener_Lus_sollanex_me_ReadyListener_ == IntPtr.Zero)
				id_addReadyListener_Lus_sollanex_me_ReadyListener_ = JNIEnv.GetMethodID(class_ref, "addReadyListener", "(Lus/sollanex/me/ReadyListener;)V");
			JValue* args = stackalloc JValue[1];
			args[0] = new JValue(p0);
			if (GetType() == ThresholdType)
			{
				JNIEnv.CallVoidMethod(Handle, id_addReadyListener_Lus_sollanex_me_ReadyListener_, args);
				return;
			}
			JNIEnv.CallNonvirtualVoidMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "addReadyListener", "(Lus/sollanex/me/ReadyListener;)V"), args);
		}

		/// <summary>
		/// Delegate parameter types must match the native signature: five object references, three
		/// ints (III) and two booleans (ZZ), after the JNIEnv and this pointers.
		/// </summary>
		static Delegate GetAddStreamingRasterMap_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_IIIZZHandler()
		{
			if (cb_addStreamingRasterMap_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_IIIZZ == null)
				cb_addStreamingRasterMap_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_IIIZZ = JNINativeWrapper.CreateDelegate(new Action<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, int, int, int, bool, bool>(n_AddStreamingRasterMap_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_IIIZZ));
			return cb_addStreamingRasterMap_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_IIIZZ;
		}

		/// <summary>
		/// The five incoming strings are copied into managed strings; the Java references stay
		/// owned by the caller.
		/// </summary>
		static void n_AddStreamingRasterMap_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_IIIZZ(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2, IntPtr native_p3, IntPtr native_p4, int p5, int p6, int p7, bool p8, bool p9)
		{
			MapView view = Java.Lang.Object.GetObject<MapView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string first = JNIEnv.GetString(native_p0, JniHandleOwnership.DoNotTransfer);
			string second = JNIEnv.GetString(native_p1, JniHandleOwnership.DoNotTransfer);
			string third = JNIEnv.GetString(native_p2, JniHandleOwnership.DoNotTransfer);
			string fourth = JNIEnv.GetString(native_p3, JniHandleOwnership.DoNotTransfer);
			string fifth = JNIEnv.GetString(native_p4, JniHandleOwnership.DoNotTransfer);
			view.AddStreamingRasterMap(first, second, third, fourth, fifth, p5, p6, p7, p8, p9);
		}
	}
}
