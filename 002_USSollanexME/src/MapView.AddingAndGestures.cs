/*
 * Binds Java MapView methods that add halo pulses, lines, polygons, ready listeners and MBTiles,
 * packaged, streaming-raster or MapInfo maps. It also binds methods that clear geometry, hide or
 * remove markers, turn a screen point into a location, and handle touch and scale gestures. Each
 * public virtual method turns its arguments into JValues, caches its method ID in a static field
 * on first use, calls Java, and frees any local references it made. Each Get...Handler returns a
 * cached delegate to a static n_ method. That n_ method is how a Java call reaches a managed
 * override: it wraps the incoming references without taking ownership and calls the virtual
 * method.
 */
using System;
using Android.Runtime;
using Android.Util;
using Android.Graphics;
using Android.Content;
using Android.Views;
using US.Sollanex.ME.Styles;

namespace US.Sollanex.ME
{
	public partial class MapView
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
			// p0 is passed by the Java handle its wrapper already holds. Unlike a string or array
			// argument, it creates no local reference, so the method needs no try/finally to
			// release anything.
			args[0] = new JValue(p0);
			// When the runtime type is exactly the bound type, a normal virtual call is used; for
			// a managed subclass, a nonvirtual call on ThresholdClass reaches the Java
			// implementation directly, so the call does not dispatch back into the managed
			// override and recurse.
			if (GetType() == ThresholdType)
			{
				// This cached ID was resolved on class_ref and is used only on this branch; the
				// subclass branch below never reads it, so the static cache serves only the
				// exact-type path.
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
			// The Action's five IntPtr parameters are, in order, the JNIEnv, the Java this, the
			// name string, the location array and the style. n_AddLineToVectorMap must keep
			// exactly that parameter list, or the delegate construction does not compile.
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
			// GetObject returns the managed MapView for the Java this, so the call below
			// dispatches to that object's override.
			MapView view = Java.Lang.Object.GetObject<MapView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string name = JNIEnv.GetString(native_p0, JniHandleOwnership.DoNotTransfer);
			// GetArray returns a plain Array, hence the cast. Passing typeof(Location) makes each
			// element a Location wrapper, so a Java array of three locations becomes a
			// Location[3].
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
			// Looked up once on class_ref with the full descriptor, where the array parameter is
			// written [Lus/sollanex/me/Location; and any mismatched character makes GetMethodID
			// fail.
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
				// Slot order mirrors the signature: first the name's new local reference, then the
				// array's, then the style.
				args[0] = new JValue(nativeName);
				args[1] = new JValue(nativeLocations);
				// The style is passed by its existing Java handle, so no local reference is
				// created for it and none is deleted.
				args[2] = new JValue(p2);
				if (GetType() == ThresholdType)
				{
					JNIEnv.CallVoidMethod(Handle, id_addLineToVectorMap_Ljava_lang_String_arrayLus_sollanex_me_Location_Lus_sollanex_me_styles_LineStyle_, args);
					// Returning from inside try still runs the finally block, so on this branch
					// too the name string is deleted and the array is copied back and deleted.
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
					// Because the copy sits in finally, it runs after either call branch and after
					// an exception. For a three-element p1, each of the three slots is refilled
					// from the Java array's element at the same index.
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
			// As in every n_ method here, the MapView is recovered from the Java this before any
			// argument is converted.
			MapView view = Java.Lang.Object.GetObject<MapView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string first = JNIEnv.GetString(native_p0, JniHandleOwnership.DoNotTransfer);
			string second = JNIEnv.GetString(native_p1, JniHandleOwnership.DoNotTransfer);
			string third = JNIEnv.GetString(native_p2, JniHandleOwnership.DoNotTransfer);
			// The strategy is read from native_p6, not native_p4, because positions p4 and p5 hold
			// the bool and the int that the Java signature places before it.
			ImageDataType imageDataType = Java.Lang.Object.GetObject<ImageDataType>(native_p3, JniHandleOwnership.DoNotTransfer);
			MapLoadingStrategy loadingStrategy = Java.Lang.Object.GetObject<MapLoadingStrategy>(native_p6, JniHandleOwnership.DoNotTransfer);
			view.AddMBTilesMap(first, second, third, imageDataType, p4, p5, loadingStrategy);
		}

		[Register("addMBTilesMap", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Lus/sollanex/me/ImageDataType;ZILus/sollanex/me/MapLoadingStrategy;)V", "GetAddMBTilesMap_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Lus_sollanex_me_ImageDataType_ZILus_sollanex_me_MapLoadingStrategy_Handler")]
		public virtual unsafe void AddMBTilesMap(string p0, string p1, string p2, ImageDataType p3, bool p4, int p5, MapLoadingStrategy p6)
		{
			// The signature has seven parameters, and this ID is kept in its own static field like
			// every other method's here.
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
				// p3 is an ImageDataType wrapper, such as the value of
				// ImageDataType.KImageDataTypePNG, and goes by its existing handle; only the three
				// strings became new local references.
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
			// The MapInfo goes by its existing Java handle, so this method makes no local
			// references and, unlike the string-taking methods, has no finally block.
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
			// GetString copies the Java text into a managed string, so first and second stay valid
			// after this callback returns and the Java caller releases its references.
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
				// The exact-type test chooses between the cached-ID call and the nonvirtual call,
				// as in AddHaloPulse. Both calls sit inside try, so the two strings are freed
				// after either one.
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
			// native_p0 and native_p1 are the two leading strings, native_p2 is the location array
			// and native_p3 is the style, in the order of the four-argument Java overload.
			MapView view = Java.Lang.Object.GetObject<MapView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string first = JNIEnv.GetString(native_p0, JniHandleOwnership.DoNotTransfer);
			string second = JNIEnv.GetString(native_p1, JniHandleOwnership.DoNotTransfer);
			Location[] locations = (Location[])JNIEnv.GetArray(native_p2, JniHandleOwnership.DoNotTransfer, typeof(Location));
			PolygonStyle style = Java.Lang.Object.GetObject<PolygonStyle>(native_p3, JniHandleOwnership.DoNotTransfer);
			// Four arguments select the four-argument AddPolygonToVectorMap overload, the managed
			// counterpart of the Java method that called in.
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
			// Three local references are made here, two strings and the array, and all three are
			// released in finally.
			IntPtr nativeFirst = JNIEnv.NewString(p0);
			IntPtr nativeSecond = JNIEnv.NewString(p1);
			// NewArray creates a Java array whose elements are the Java objects behind p2's
			// Location wrappers, so the Java method works on those same Location objects.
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
			// This is the three-argument overload's delegate: JNIEnv, this, the name string, the
			// location array and the style. That makes five IntPtr parameters, against six for the
			// four-argument form.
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
			// Three arguments pick the three-argument overload; the write-back below matches the
			// one in the four-argument handler.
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
				// Three slots hold the name, the location array and the style; the four-argument
				// overload needs a fourth slot for its extra leading string.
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
			// Built on the first request and kept in a static field. Its three IntPtr parameters
			// are JNIEnv, this and the listener.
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
			// The listener goes by the handle its wrapper holds, so, as in AddHaloPulse, nothing
			// is allocated or released around the call.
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
			// The three ints and two booleans arrive as plain JNI values and are forwarded
			// unchanged as the sixth to tenth arguments of the managed call.
			view.AddStreamingRasterMap(first, second, third, fourth, fifth, p5, p6, p7, p8, p9);
		}

		[Register ("addStreamingRasterMap", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;IIIZZ)V", "GetAddStreamingRasterMap_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_IIIZZHandler")]
		public virtual unsafe void AddStreamingRasterMap (string p0, string p1, string p2, string p3, string p4, int p5, int p6, int p7, bool p8, bool p9)
		{
			if (id_addStreamingRasterMap_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_IIIZZ == IntPtr.Zero)
				id_addStreamingRasterMap_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_IIIZZ = JNIEnv.GetMethodID (class_ref, "addStreamingRasterMap", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;IIIZZ)V");
			// Five Java strings are created, one for each of p0 to p4, and each is deleted in the
			// finally block once the call has returned or thrown.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewString (p1);
			IntPtr native_p2 = JNIEnv.NewString (p2);
			IntPtr native_p3 = JNIEnv.NewString (p3);
			IntPtr native_p4 = JNIEnv.NewString (p4);
			try {
				// Ten slots in signature order: 0 to 4 hold the strings, 5 to 7 the ints (III),
				// and 8 and 9 the booleans (ZZ). The JValues carry no type, so Java reads each
				// slot as the signature says.
				JValue* __args = stackalloc JValue [10];
				__args [0] = new JValue (native_p0);
				__args [1] = new JValue (native_p1);
				__args [2] = new JValue (native_p2);
				__args [3] = new JValue (native_p3);
				__args [4] = new JValue (native_p4);
				__args [5] = new JValue (p5);
				__args [6] = new JValue (p6);
				__args [7] = new JValue (p7);
				__args [8] = new JValue (p8);
				__args [9] = new JValue (p9);
				// Here if/else replaces the early return used in the methods above; either way
				// exactly one of the two Java calls runs.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_addStreamingRasterMap_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_IIIZZ, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "addStreamingRasterMap", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;IIIZZ)V"), __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				JNIEnv.DeleteLocalRef (native_p1);
				JNIEnv.DeleteLocalRef (native_p2);
				JNIEnv.DeleteLocalRef (native_p3);
				JNIEnv.DeleteLocalRef (native_p4);
			}
		}

		[Register ("clearDynamicGeometryFromMap", "(Ljava/lang/String;)V", "GetClearDynamicGeometryFromMap_Ljava_lang_String_Handler")]
		public virtual unsafe void ClearDynamicGeometryFromMap (string p0)
		{
			if (id_clearDynamicGeometryFromMap_Ljava_lang_String_ == IntPtr.Zero)
				id_clearDynamicGeometryFromMap_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "clearDynamicGeometryFromMap", "(Ljava/lang/String;)V");
			// The single string becomes one local reference, which is freed in finally whether the
			// Java method returns or throws.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				// The subclass branch looks up clearDynamicGeometryFromMap on ThresholdClass at
				// each call, so the static ID is used only for MapView itself.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_clearDynamicGeometryFromMap_Ljava_lang_String_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "clearDynamicGeometryFromMap", "(Ljava/lang/String;)V"), __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		static Delegate GetClearDynamicGeometryFromMap_Ljava_lang_String_Handler ()
		{
			// An Action with three IntPtr parameters: JNIEnv, this and the single string reference
			// that n_ClearDynamicGeometryFromMap converts.
			if (cb_clearDynamicGeometryFromMap_Ljava_lang_String_ == null)
				cb_clearDynamicGeometryFromMap_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_ClearDynamicGeometryFromMap_Ljava_lang_String_);
			return cb_clearDynamicGeometryFromMap_Ljava_lang_String_;
		}

		static void n_ClearDynamicGeometryFromMap_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			MapView __this = GetObject<MapView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The override receives this managed copy; native_p0 stays owned by the Java caller
			// and is not deleted.
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.ClearDynamicGeometryFromMap (p0);
		}

		/// <summary>
		/// The Java method returns void, so the caller gets no location from this call itself; any
		/// result has to come through p1, whose receiveLocation takes a us.sollanex.me.Location.
		/// </summary>
		[Register ("getLocationForPoint", "(Landroid/graphics/PointF;Lus/sollanex/me/LocationReceiver;)V", "GetGetLocationForPoint_Landroid_graphics_PointF_Lus_sollanex_me_LocationReceiver_Handler")]
		public virtual unsafe void GetLocationForPoint (PointF p0, ILocationReceiver p1)
		{
			// Cached on first use. The descriptor names android/graphics/PointF and
			// us/sollanex/me/LocationReceiver, which is the Java interface that ILocationReceiver
			// binds.
			if (id_getLocationForPoint_Landroid_graphics_PointF_Lus_sollanex_me_LocationReceiver_ == IntPtr.Zero)
				id_getLocationForPoint_Landroid_graphics_PointF_Lus_sollanex_me_LocationReceiver_ = JNIEnv.GetMethodID (class_ref, "getLocationForPoint", "(Landroid/graphics/PointF;Lus/sollanex/me/LocationReceiver;)V");
			// Both arguments, the PointF and the receiver, are existing wrapped objects, so the
			// two JValues hold their handles and no local references need freeing.
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod (Handle, id_getLocationForPoint_Landroid_graphics_PointF_Lus_sollanex_me_LocationReceiver_, __args);
			else
				JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getLocationForPoint", "(Landroid/graphics/PointF;Lus/sollanex/me/LocationReceiver;)V"), __args);
		}

		static Delegate GetGetLocationForPoint_Landroid_graphics_PointF_Lus_sollanex_me_LocationReceiver_Handler ()
		{
			if (cb_getLocationForPoint_Landroid_graphics_PointF_Lus_sollanex_me_LocationReceiver_ == null)
				cb_getLocationForPoint_Landroid_graphics_PointF_Lus_sollanex_me_LocationReceiver_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_GetLocationForPoint_Landroid_graphics_PointF_Lus_sollanex_me_LocationReceiver_);
			return cb_getLocationForPoint_Landroid_graphics_PointF_Lus_sollanex_me_LocationReceiver_;
		}

		static void n_GetLocationForPoint_Landroid_graphics_PointF_Lus_sollanex_me_LocationReceiver_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			MapView __this = GetObject<MapView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The PointF arrives as a Java object and is wrapped as Android.Graphics.PointF
			// without taking ownership.
			PointF p0 = GetObject<PointF> (native_p0, JniHandleOwnership.DoNotTransfer);
			// GetObject gives an ILocationReceiver for native_p1, so the override can call
			// ReceiveLocation on it whether the receiver is implemented in Java or in managed
			// code.
			ILocationReceiver p1 = GetObject<ILocationReceiver> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.GetLocationForPoint (p0, p1);
		}

		[Register ("hideDynamicMarker", "(Ljava/lang/String;Ljava/lang/String;)V", "GetHideDynamicMarker_Ljava_lang_String_Ljava_lang_String_Handler")]
		public virtual unsafe void HideDynamicMarker (string p0, string p1)
		{
			if (id_hideDynamicMarker_Ljava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
				id_hideDynamicMarker_Ljava_lang_String_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "hideDynamicMarker", "(Ljava/lang/String;Ljava/lang/String;)V");
			// Two strings become two local references, deleted together in finally. The order p0
			// then p1 must match the Java parameters, because both are strings and a swap would
			// not be caught.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (native_p0);
				__args [1] = new JValue (native_p1);
				// As in ClearDynamicGeometryFromMap, the call branch is chosen inside try, so both
				// strings are freed after either branch.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_hideDynamicMarker_Ljava_lang_String_Ljava_lang_String_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "hideDynamicMarker", "(Ljava/lang/String;Ljava/lang/String;)V"), __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}

		static Delegate GetHideDynamicMarker_Ljava_lang_String_Ljava_lang_String_Handler ()
		{
			// Four parameters: JNIEnv, this and the two string references of hideDynamicMarker.
			if (cb_hideDynamicMarker_Ljava_lang_String_Ljava_lang_String_ == null)
				cb_hideDynamicMarker_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_HideDynamicMarker_Ljava_lang_String_Ljava_lang_String_);
			return cb_hideDynamicMarker_Ljava_lang_String_Ljava_lang_String_;
		}

		static void n_HideDynamicMarker_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			// Recovers the MapView for the Java this, then copies both strings before calling the
			// override.
			MapView __this = GetObject<MapView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			string p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.HideDynamicMarker (p0, p1);
		}

		/// <summary>
		/// The Z after the parameter list marks a boolean result, so both branches use the boolean
		/// call forms and return Java's value unchanged.
		/// </summary>
		[Register ("onDown", "(Landroid/view/MotionEvent;)Z", "GetOnDown_Landroid_view_MotionEvent_Handler")]
		public virtual unsafe bool OnDown (Android.Views.MotionEvent p0)
		{
			if (id_onDown_Landroid_view_MotionEvent_ == IntPtr.Zero)
				id_onDown_Landroid_view_MotionEvent_ = JNIEnv.GetMethodID (class_ref, "onDown", "(Landroid/view/MotionEvent;)Z");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			if (GetType () == ThresholdType)
				return JNIEnv.CallBooleanMethod (Handle, id_onDown_Landroid_view_MotionEvent_, __args);
			return JNIEnv.CallNonvirtualBooleanMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "onDown", "(Landroid/view/MotionEvent;)Z"), __args);
		}

		static Delegate GetOnDown_Landroid_view_MotionEvent_Handler ()
		{
			// A Func whose bool result carries the override's answer back to the Java onDown call.
			if (cb_onDown_Landroid_view_MotionEvent_ == null)
				cb_onDown_Landroid_view_MotionEvent_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, bool>) n_OnDown_Landroid_view_MotionEvent_);
			return cb_onDown_Landroid_view_MotionEvent_;
		}

		static bool n_OnDown_Landroid_view_MotionEvent_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			MapView __this = GetObject<MapView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			Android.Views.MotionEvent p0 = GetObject<Android.Views.MotionEvent> (native_p0, JniHandleOwnership.DoNotTransfer);
			// The override's boolean goes back to Java as the result of onDown.
			return __this.OnDown (p0);
		}

		/// <summary>
		/// Its parameters have the shape of onFling in Android's GestureDetector.OnGestureListener:
		/// two MotionEvents, then two floats, placed in four JValues in that order.
		/// </summary>
		[Register ("onFling", "(Landroid/view/MotionEvent;Landroid/view/MotionEvent;FF)Z", "GetOnFling_Landroid_view_MotionEvent_Landroid_view_MotionEvent_FFHandler")]
		public virtual unsafe bool OnFling (Android.Views.MotionEvent p0, Android.Views.MotionEvent p1, float p2, float p3)
		{
			if (id_onFling_Landroid_view_MotionEvent_Landroid_view_MotionEvent_FF == IntPtr.Zero)
				id_onFling_Landroid_view_MotionEvent_Landroid_view_MotionEvent_FF = JNIEnv.GetMethodID (class_ref, "onFling", "(Landroid/view/MotionEvent;Landroid/view/MotionEvent;FF)Z");
			JValue* __args = stackalloc JValue [4];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			__args [2] = new JValue (p2);
			__args [3] = new JValue (p3);
			// On the exact type the cached ID is used. Otherwise onFling is resolved on
			// ThresholdClass and called nonvirtually, and either way Java's boolean is returned.
			if (GetType () == ThresholdType)
				return JNIEnv.CallBooleanMethod (Handle, id_onFling_Landroid_view_MotionEvent_Landroid_view_MotionEvent_FF, __args);
			return JNIEnv.CallNonvirtualBooleanMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "onFling", "(Landroid/view/MotionEvent;Landroid/view/MotionEvent;FF)Z"), __args);
		}

		static Delegate GetOnFling_Landroid_view_MotionEvent_Landroid_view_MotionEvent_FFHandler ()
		{
			// A Func rather than an Action, because onFling returns a boolean; the last two
			// parameters stay float to match the FF in the signature.
			if (cb_onFling_Landroid_view_MotionEvent_Landroid_view_MotionEvent_FF == null)
				cb_onFling_Landroid_view_MotionEvent_Landroid_view_MotionEvent_FF = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, float, float, bool>) n_OnFling_Landroid_view_MotionEvent_Landroid_view_MotionEvent_FF);
			return cb_onFling_Landroid_view_MotionEvent_Landroid_view_MotionEvent_FF;
		}

		static bool n_OnFling_Landroid_view_MotionEvent_Landroid_view_MotionEvent_FF (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, float p2, float p3)
		{
			MapView __this = GetObject<MapView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Both events are wrapped without taking ownership, and the floats need no conversion.
			Android.Views.MotionEvent p0 = GetObject<Android.Views.MotionEvent> (native_p0, JniHandleOwnership.DoNotTransfer);
			Android.Views.MotionEvent p1 = GetObject<Android.Views.MotionEvent> (native_p1, JniHandleOwnership.DoNotTransfer);
			return __this.OnFling (p0, p1, p2, p3);
		}

		/// <summary>
		/// The signature ends in V, so the void call forms are used and nothing is returned; the
		/// event goes by its existing handle.
		/// </summary>
		[Register ("onLongPress", "(Landroid/view/MotionEvent;)V", "GetOnLongPress_Landroid_view_MotionEvent_Handler")]
		public virtual unsafe void OnLongPress (Android.Views.MotionEvent p0)
		{
			if (id_onLongPress_Landroid_view_MotionEvent_ == IntPtr.Zero)
				id_onLongPress_Landroid_view_MotionEvent_ = JNIEnv.GetMethodID (class_ref, "onLongPress", "(Landroid/view/MotionEvent;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod (Handle, id_onLongPress_Landroid_view_MotionEvent_, __args);
			else
				JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "onLongPress", "(Landroid/view/MotionEvent;)V"), __args);
		}

		static Delegate GetOnLongPress_Landroid_view_MotionEvent_Handler ()
		{
			// An Action, since onLongPress returns nothing.
			if (cb_onLongPress_Landroid_view_MotionEvent_ == null)
				cb_onLongPress_Landroid_view_MotionEvent_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnLongPress_Landroid_view_MotionEvent_);
			return cb_onLongPress_Landroid_view_MotionEvent_;
		}

		static void n_OnLongPress_Landroid_view_MotionEvent_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			// Wraps the event without taking ownership and forwards it to the managed OnLongPress.
			MapView __this = GetObject<MapView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			Android.Views.MotionEvent p0 = GetObject<Android.Views.MotionEvent> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnLongPress (p0);
		}

		/// <summary>
		/// onScale, onScaleBegin and onScaleEnd have the shape of Android's
		/// ScaleGestureDetector.OnScaleGestureListener methods. Each takes a detector; the first
		/// two return a boolean and onScaleEnd returns nothing.
		/// </summary>
		[Register ("onScale", "(Landroid/view/ScaleGestureDetector;)Z", "GetOnScale_Landroid_view_ScaleGestureDetector_Handler")]
		public virtual unsafe bool OnScale (Android.Views.ScaleGestureDetector p0)
		{
			if (id_onScale_Landroid_view_ScaleGestureDetector_ == IntPtr.Zero)
				id_onScale_Landroid_view_ScaleGestureDetector_ = JNIEnv.GetMethodID (class_ref, "onScale", "(Landroid/view/ScaleGestureDetector;)Z");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			if (GetType () == ThresholdType)
				return JNIEnv.CallBooleanMethod (Handle, id_onScale_Landroid_view_ScaleGestureDetector_, __args);
			return JNIEnv.CallNonvirtualBooleanMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "onScale", "(Landroid/view/ScaleGestureDetector;)Z"), __args);
		}

		static Delegate GetOnScale_Landroid_view_ScaleGestureDetector_Handler ()
		{
			// A Func with a bool result for onScale; the detector comes in as one IntPtr after
			// JNIEnv and this.
			if (cb_onScale_Landroid_view_ScaleGestureDetector_ == null)
				cb_onScale_Landroid_view_ScaleGestureDetector_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, bool>) n_OnScale_Landroid_view_ScaleGestureDetector_);
			return cb_onScale_Landroid_view_ScaleGestureDetector_;
		}

		static bool n_OnScale_Landroid_view_ScaleGestureDetector_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			MapView __this = GetObject<MapView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			Android.Views.ScaleGestureDetector p0 = GetObject<Android.Views.ScaleGestureDetector> (native_p0, JniHandleOwnership.DoNotTransfer);
			// The detector is wrapped without taking ownership, and the override's boolean becomes
			// the result Java receives.
			return __this.OnScale (p0);
		}

		[Register ("onScaleBegin", "(Landroid/view/ScaleGestureDetector;)Z", "GetOnScaleBegin_Landroid_view_ScaleGestureDetector_Handler")]
		public virtual unsafe bool OnScaleBegin (Android.Views.ScaleGestureDetector p0)
		{
			// onScaleBegin has the same signature as onScale but is another Java method, so it
			// needs its own cached ID; sharing one would call the wrong method.
			if (id_onScaleBegin_Landroid_view_ScaleGestureDetector_ == IntPtr.Zero)
				id_onScaleBegin_Landroid_view_ScaleGestureDetector_ = JNIEnv.GetMethodID (class_ref, "onScaleBegin", "(Landroid/view/ScaleGestureDetector;)Z");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			if (GetType () == ThresholdType)
				return JNIEnv.CallBooleanMethod (Handle, id_onScaleBegin_Landroid_view_ScaleGestureDetector_, __args);
			return JNIEnv.CallNonvirtualBooleanMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "onScaleBegin", "(Landroid/view/ScaleGestureDetector;)Z"), __args);
		}

		static Delegate GetOnScaleBegin_Landroid_view_ScaleGestureDetector_Handler ()
		{
			// Kept apart from onScale's delegate even though the delegate type is the same,
			// because each one points at its own n_ method.
			if (cb_onScaleBegin_Landroid_view_ScaleGestureDetector_ == null)
				cb_onScaleBegin_Landroid_view_ScaleGestureDetector_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, bool>) n_OnScaleBegin_Landroid_view_ScaleGestureDetector_);
			return cb_onScaleBegin_Landroid_view_ScaleGestureDetector_;
		}

		static bool n_OnScaleBegin_Landroid_view_ScaleGestureDetector_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			// The same wrapping as the onScale handler, but the call goes to OnScaleBegin, whose
			// boolean becomes Java's result.
			MapView __this = GetObject<MapView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			Android.Views.ScaleGestureDetector p0 = GetObject<Android.Views.ScaleGestureDetector> (native_p0, JniHandleOwnership.DoNotTransfer);
			return __this.OnScaleBegin (p0);
		}

		/// <summary>
		/// Returns nothing, so unlike onScale and onScaleBegin it uses CallVoidMethod and its
		/// nonvirtual form.
		/// </summary>
		[Register ("onScaleEnd", "(Landroid/view/ScaleGestureDetector;)V", "GetOnScaleEnd_Landroid_view_ScaleGestureDetector_Handler")]
		public virtual unsafe void OnScaleEnd (Android.Views.ScaleGestureDetector p0)
		{
			if (id_onScaleEnd_Landroid_view_ScaleGestureDetector_ == IntPtr.Zero)
				id_onScaleEnd_Landroid_view_ScaleGestureDetector_ = JNIEnv.GetMethodID (class_ref, "onScaleEnd", "(Landroid/view/ScaleGestureDetector;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod (Handle, id_onScaleEnd_Landroid_view_ScaleGestureDetector_, __args);
			else
				JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "onScaleEnd", "(Landroid/view/ScaleGestureDetector;)V"), __args);
		}

		static Delegate GetOnScaleEnd_Landroid_view_ScaleGestureDetector_Handler ()
		{
			// An Action with JNIEnv, this and the detector, matching the void onScaleEnd.
			if (cb_onScaleEnd_Landroid_view_ScaleGestureDetector_ == null)
				cb_onScaleEnd_Landroid_view_ScaleGestureDetector_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnScaleEnd_Landroid_view_ScaleGestureDetector_);
			return cb_onScaleEnd_Landroid_view_ScaleGestureDetector_;
		}

		static void n_OnScaleEnd_Landroid_view_ScaleGestureDetector_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			// Borrows the detector reference from Java, and returns nothing because onScaleEnd is
			// void.
			MapView __this = GetObject<MapView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			Android.Views.ScaleGestureDetector p0 = GetObject<Android.Views.ScaleGestureDetector> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnScaleEnd (p0);
		}

		/// <summary>
		/// Same shape as OnFling, with two events and two floats and a boolean result, but a
		/// separate Java method with its own ID, delegate and n_ handler.
		/// </summary>
		[Register ("onScroll", "(Landroid/view/MotionEvent;Landroid/view/MotionEvent;FF)Z", "GetOnScroll_Landroid_view_MotionEvent_Landroid_view_MotionEvent_FFHandler")]
		public virtual unsafe bool OnScroll (Android.Views.MotionEvent p0, Android.Views.MotionEvent p1, float p2, float p3)
		{
			// Its descriptor matches onFling's apart from the method name, so the two IDs are
			// looked up separately.
			if (id_onScroll_Landroid_view_MotionEvent_Landroid_view_MotionEvent_FF == IntPtr.Zero)
				id_onScroll_Landroid_view_MotionEvent_Landroid_view_MotionEvent_FF = JNIEnv.GetMethodID (class_ref, "onScroll", "(Landroid/view/MotionEvent;Landroid/view/MotionEvent;FF)Z");
			JValue* __args = stackalloc JValue [4];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			__args [2] = new JValue (p2);
			__args [3] = new JValue (p3);
			if (GetType () == ThresholdType)
				return JNIEnv.CallBooleanMethod (Handle, id_onScroll_Landroid_view_MotionEvent_Landroid_view_MotionEvent_FF, __args);
			return JNIEnv.CallNonvirtualBooleanMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "onScroll", "(Landroid/view/MotionEvent;Landroid/view/MotionEvent;FF)Z"), __args);
		}

		static Delegate GetOnScroll_Landroid_view_MotionEvent_Landroid_view_MotionEvent_FFHandler ()
		{
			// A Func with two float parameters and a boolean result, the same delegate type as
			// onFling's but a separate cached instance.
			if (cb_onScroll_Landroid_view_MotionEvent_Landroid_view_MotionEvent_FF == null)
				cb_onScroll_Landroid_view_MotionEvent_Landroid_view_MotionEvent_FF = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, float, float, bool>) n_OnScroll_Landroid_view_MotionEvent_Landroid_view_MotionEvent_FF);
			return cb_onScroll_Landroid_view_MotionEvent_Landroid_view_MotionEvent_FF;
		}

		static bool n_OnScroll_Landroid_view_MotionEvent_Landroid_view_MotionEvent_FF (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, float p2, float p3)
		{
			MapView __this = GetObject<MapView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			Android.Views.MotionEvent p0 = GetObject<Android.Views.MotionEvent> (native_p0, JniHandleOwnership.DoNotTransfer);
			Android.Views.MotionEvent p1 = GetObject<Android.Views.MotionEvent> (native_p1, JniHandleOwnership.DoNotTransfer);
			// The override gets the arguments in Java's order: first event, second event, then the
			// two floats.
			return __this.OnScroll (p0, p1, p2, p3);
		}

		/// <summary>
		/// A void call with one event, passed by its existing handle, so nothing is allocated or
		/// freed around it.
		/// </summary>
		[Register ("onShowPress", "(Landroid/view/MotionEvent;)V", "GetOnShowPress_Landroid_view_MotionEvent_Handler")]
		public virtual unsafe void OnShowPress (Android.Views.MotionEvent p0)
		{
			if (id_onShowPress_Landroid_view_MotionEvent_ == IntPtr.Zero)
				id_onShowPress_Landroid_view_MotionEvent_ = JNIEnv.GetMethodID (class_ref, "onShowPress", "(Landroid/view/MotionEvent;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod (Handle, id_onShowPress_Landroid_view_MotionEvent_, __args);
			else
				JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "onShowPress", "(Landroid/view/MotionEvent;)V"), __args);
		}

		static Delegate GetOnShowPress_Landroid_view_MotionEvent_Handler ()
		{
			if (cb_onShowPress_Landroid_view_MotionEvent_ == null)
				cb_onShowPress_Landroid_view_MotionEvent_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnShowPress_Landroid_view_MotionEvent_);
			return cb_onShowPress_Landroid_view_MotionEvent_;
		}

		static void n_OnShowPress_Landroid_view_MotionEvent_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			MapView __this = GetObject<MapView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			Android.Views.MotionEvent p0 = GetObject<Android.Views.MotionEvent> (native_p0, JniHandleOwnership.DoNotTransfer);
			// Forwards Java's onShowPress on a managed subclass to the override, borrowing the
			// event reference.
			__this.OnShowPress (p0);
		}

		/// <summary>
		/// Returns the Java method's boolean. As elsewhere, the subclass branch looks the method up
		/// on ThresholdClass at every call.
		/// </summary>
		[Register ("onSingleTapUp", "(Landroid/view/MotionEvent;)Z", "GetOnSingleTapUp_Landroid_view_MotionEvent_Handler")]
		public virtual unsafe bool OnSingleTapUp (Android.Views.MotionEvent p0)
		{
			if (id_onSingleTapUp_Landroid_view_MotionEvent_ == IntPtr.Zero)
				id_onSingleTapUp_Landroid_view_MotionEvent_ = JNIEnv.GetMethodID (class_ref, "onSingleTapUp", "(Landroid/view/MotionEvent;)Z");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			if (GetType () == ThresholdType)
				return JNIEnv.CallBooleanMethod (Handle, id_onSingleTapUp_Landroid_view_MotionEvent_, __args);
			return JNIEnv.CallNonvirtualBooleanMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "onSingleTapUp", "(Landroid/view/MotionEvent;)Z"), __args);
		}

		static Delegate GetOnSingleTapUp_Landroid_view_MotionEvent_Handler ()
		{
			// A Func rather than an Action, since onSingleTapUp returns a boolean.
			if (cb_onSingleTapUp_Landroid_view_MotionEvent_ == null)
				cb_onSingleTapUp_Landroid_view_MotionEvent_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, bool>) n_OnSingleTapUp_Landroid_view_MotionEvent_);
			return cb_onSingleTapUp_Landroid_view_MotionEvent_;
		}

		static bool n_OnSingleTapUp_Landroid_view_MotionEvent_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			// Recovers the MapView and the event, both borrowed from the Java caller.
			MapView __this = GetObject<MapView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			Android.Views.MotionEvent p0 = GetObject<Android.Views.MotionEvent> (native_p0, JniHandleOwnership.DoNotTransfer);
			// The boolean from the managed override becomes the value Java receives.
			return __this.OnSingleTapUp (p0);
		}

		/// <summary>
		/// Takes two strings like HideDynamicMarker and follows the same convert, call and release
		/// steps, but calls a different Java method with its own ID.
		/// </summary>
		[Register ("removeDynamicMarkerFromMap", "(Ljava/lang/String;Ljava/lang/String;)V", "GetRemoveDynamicMarkerFromMap_Ljava_lang_String_Ljava_lang_String_Handler")]
		public virtual unsafe void RemoveDynamicMarkerFromMap (string p0, string p1)
		{
			// This is the cached ID for removeDynamicMarkerFromMap; its descriptor matches
			// hideDynamicMarker's apart from the name.
			if (id_removeDynamicMarkerFromMap_Ljava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
				id_removeDynamicMarkerFromMap_Ljava_lang_String_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "removeDynamicMarkerFromMap", "(Ljava/lang/String;Ljava/lang/String;)V");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (native_p0);
				__args [1] = new JValue (native_p1);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_removeDynamicMarkerFromMap_Ljava_lang_String_Ljava_lang_String_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "removeDynamicMarkerFromMap", "(Ljava/lang/String;Ljava/lang/String;)V"), __args);
			} finally {
				// Both deletes run even when the Java call throws, so a failing removal leaves no
				// local references behind.
				JNIEnv.DeleteLocalRef (native_p0);
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}

		static Delegate GetRemoveDynamicMarkerFromMap_Ljava_lang_String_Ljava_lang_String_Handler ()
		{
			// Four parameters: JNIEnv, this and the two string references.
			if (cb_removeDynamicMarkerFromMap_Ljava_lang_String_Ljava_lang_String_ == null)
				cb_removeDynamicMarkerFromMap_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_RemoveDynamicMarkerFromMap_Ljava_lang_String_Ljava_lang_String_);
			return cb_removeDynamicMarkerFromMap_Ljava_lang_String_Ljava_lang_String_;
		}

		static void n_RemoveDynamicMarkerFromMap_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			MapView __this = GetObject<MapView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			string p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			// The override gets the two strings in the order Java sent them.
			__this.RemoveDynamicMarkerFromMap (p0, p1);
		}
	}
}
