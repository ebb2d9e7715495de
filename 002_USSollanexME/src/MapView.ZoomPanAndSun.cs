/*
 * Binds the Java map view's setters for zoom limits, panning, zoom and stars switches, the sun
 * image and position, color bars, polygon styles, the rendering thread and dynamic markers to
 * managed methods, and works in both directions. A managed call caches a JNI method ID, packs its
 * arguments into a stack-allocated JValue array in signature order, and invokes the Java method on
 * Handle. A Java call of the same method arrives through a cached connector delegate. That
 * delegate's static n_ callback wraps the raw handles as managed objects and calls the virtual
 * managed method. The cb_ and id_ statics are filled on first use and then reused.
 */
using System;
using Javax.Microedition.Khronos.Opengles;
using Android.Opengl;
using Java.Lang;
using Android.Content;
using Android.Views;
using Android.Graphics;
using Android.Runtime;


namespace US.Sollanex.ME{
	public partial class MapView
	{
#pragma warning disable 0169
		/// <summary>
		/// Connector named as the third argument of the Register attribute on SetMarkerMapColorBar.
		/// The runtime asks for it when it registers a managed override, so that Java calls of
		/// setMarkerMapColorBar end up in
		/// n_SetMarkerMapColorBar_Ljava_lang_String_Lus_sollanex_me_ColorBar_.
		/// </summary>
		static Delegate GetSetMarkerMapColorBar_Ljava_lang_String_Lus_sollanex_me_ColorBar_Handler ()
		{
			// A null field means the delegate has not been built yet.
			// JNINativeWrapper.CreateDelegate wraps the callback so that managed exceptions are
			// handled at the JNI boundary instead of unwinding through Java frames.
			if (cb_setMarkerMapColorBar_Ljava_lang_String_Lus_sollanex_me_ColorBar_ == null)
				cb_setMarkerMapColorBar_Ljava_lang_String_Lus_sollanex_me_ColorBar_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetMarkerMapColorBar_Ljava_lang_String_Lus_sollanex_me_ColorBar_);
			return cb_setMarkerMapColorBar_Ljava_lang_String_Lus_sollanex_me_ColorBar_;
		}

		/// <summary>
		/// Java calls this with the JNI environment, the receiver and the raw argument handles. The
		/// four IntPtr parameters must match the Action&lt;IntPtr, IntPtr, IntPtr, IntPtr&gt; cast
		/// in the connector, so changing one without the other breaks the callback.
		/// </summary>
		static void n_SetMarkerMapColorBar_Ljava_lang_String_Lus_sollanex_me_ColorBar_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			// DoNotTransfer leaves the reference owned by the Java caller: the managed wrapper is
			// found or created, and the handle is not deleted afterwards.
			global::US.Sollanex.ME.MapView __this = global::Java.Lang.Object.GetObject<global::US.Sollanex.ME.MapView> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// Turns the Java string handle into a managed string before the managed method sees
			// it.
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// Resolves the ColorBar handle to its managed wrapper under the same ownership rule as
			// the receiver.
			global::US.Sollanex.ME.ColorBar p1 = global::Java.Lang.Object.GetObject<global::US.Sollanex.ME.ColorBar> (native_p1, JniHandleOwnership.DoNotTransfer);

			
				// Dispatch is virtual, so a managed override of SetMarkerMapColorBar runs here.
				// Java is reached again only if that override calls the base method.
				__this.SetMarkerMapColorBar (p0, p1);
				
			
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='us.sollanex.me']/class[@name='MapView']/method[@name='setMarkerMapColorBar' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='us.sollanex.me.ColorBar']]"
		[Register ("setMarkerMapColorBar", "(Ljava/lang/String;Lus/sollanex/me/ColorBar;)V", "GetSetMarkerMapColorBar_Ljava_lang_String_Lus_sollanex_me_ColorBar_Handler")]
		public unsafe virtual void SetMarkerMapColorBar (string p0, global::US.Sollanex.ME.ColorBar p1)
		{
			// IntPtr.Zero means the ID has not been looked up yet. It is resolved once against
			// class_ref, and the signature string must match the Java declaration exactly or
			// GetMethodID fails.
			if (id_setMarkerMapColorBar_Ljava_lang_String_Lus_sollanex_me_ColorBar_ == IntPtr.Zero)
				id_setMarkerMapColorBar_Ljava_lang_String_Lus_sollanex_me_ColorBar_ = JNIEnv.GetMethodID (class_ref, "setMarkerMapColorBar", "(Ljava/lang/String;Lus/sollanex/me/ColorBar;)V");
			// Creates a JNI local reference for p0; the finally block below releases it.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			// Slots must follow the order of the JNI signature
			// "(Ljava/lang/String;Lus/sollanex/me/ColorBar;)V": the string handle first, the
			// ColorBar second.
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (native_p0);
			// An object argument goes into its slot as its JNI handle, not as a copy of its
			// contents.
			__args [1] = new JValue (p1);
			// The try wraps only the Java call, so the string reference is freed whether
			// setMarkerMapColorBar returns or throws.
			try {
				// When the runtime type is exactly the bound type, a normal virtual JNI call is
				// made. For a managed subclass the call is nonvirtual against ThresholdClass. A
				// virtual call there would dispatch to the subclass's Java override, which calls
				// back into the managed override, and a base call from that override would then
				// recurse without end.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_setMarkerMapColorBar_Ljava_lang_String_Lus_sollanex_me_ColorBar_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setMarkerMapColorBar", "(Ljava/lang/String;Lus/sollanex/me/ColorBar;)V"), __args);
			} finally {
				// Each native frame can hold only a limited number of local references, so the
				// string handle is dropped as soon as the call ends.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

#pragma warning disable 0169
		static Delegate GetSetMaxVirtualMapParentSearchDepth_IHandler ()
		{
			if (cb_setMaxVirtualMapParentSearchDepth_I == null)
				cb_setMaxVirtualMapParentSearchDepth_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetMaxVirtualMapParentSearchDepth_I);
			return cb_setMaxVirtualMapParentSearchDepth_I;
		}

		/// <summary>
		/// The int arrives by value, so only the receiver needs a handle lookup.
		/// </summary>
		static void n_SetMaxVirtualMapParentSearchDepth_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::US.Sollanex.ME.MapView __this = global::Java.Lang.Object.GetObject<global::US.Sollanex.ME.MapView> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			
				// Hands the depth unchanged to the virtual managed setter. Any range check belongs
				// to the Java implementation, since none happens here.
				__this.SetMaxVirtualMapParentSearchDepth (p0);
				
			
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='us.sollanex.me']/class[@name='MapView']/method[@name='setMaxVirtualMapParentSearchDepth' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setMaxVirtualMapParentSearchDepth", "(I)V", "GetSetMaxVirtualMapParentSearchDepth_IHandler")]
		public unsafe virtual void SetMaxVirtualMapParentSearchDepth (int p0)
		{
			// Every setter here keeps its own id_ field, so method IDs are never shared between
			// methods.
			if (id_setMaxVirtualMapParentSearchDepth_I == IntPtr.Zero)
				id_setMaxVirtualMapParentSearchDepth_I = JNIEnv.GetMethodID (class_ref, "setMaxVirtualMapParentSearchDepth", "(I)V");
			JValue* __args = stackalloc JValue [1];
			// For SetMaxVirtualMapParentSearchDepth(3) the single slot holds the jint 3.
			__args [0] = new JValue (p0);
			// With no local reference to release, this setter needs no try/finally around the
			// call.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod (Handle, id_setMaxVirtualMapParentSearchDepth_I, __args);
			else
				JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setMaxVirtualMapParentSearchDepth", "(I)V"), __args);
		}

#pragma warning disable 0169
		/// <summary>
		/// (D)V uses D, the JNI code for double, which is matched by the double parameter in the
		/// delegate type.
		/// </summary>
		static Delegate GetSetMaximumZoom_DHandler ()
		{
			if (cb_setMaximumZoom_D == null)
				cb_setMaximumZoom_D = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, double>) n_SetMaximumZoom_D);
			return cb_setMaximumZoom_D;
		}

		/// <summary>
		/// The double is received by value; only the receiver handle is converted.
		/// </summary>
		static void n_SetMaximumZoom_D (IntPtr jnienv, IntPtr native__this, double p0)
		{
			global::US.Sollanex.ME.MapView __this = global::Java.Lang.Object.GetObject<global::US.Sollanex.ME.MapView> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			
				__this.SetMaximumZoom (p0);
				
			
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='us.sollanex.me']/class[@name='MapView']/method[@name='setMaximumZoom' and count(parameter)=1 and parameter[1][@type='double']]"
		[Register ("setMaximumZoom", "(D)V", "GetSetMaximumZoom_DHandler")]
		public unsafe virtual void SetMaximumZoom (double p0)
		{
			// Cached like every other id_ field; the lookup cost is paid on the first
			// SetMaximumZoom call only.
			if (id_setMaximumZoom_D == IntPtr.Zero)
				id_setMaximumZoom_D = JNIEnv.GetMethodID (class_ref, "setMaximumZoom", "(D)V");
			JValue* __args = stackalloc JValue [1];
			// SetMaximumZoom(20.0) stores 20.0 in the slot, and it reaches setMaximumZoom without
			// any conversion.
			__args [0] = new JValue (p0);
			// In the nonvirtual branch, GetMethodID runs on every call because the ID taken from
			// ThresholdClass is not cached.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod (Handle, id_setMaximumZoom_D, __args);
			else
				JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setMaximumZoom", "(D)V"), __args);
		}

#pragma warning disable 0169
		/// <summary>
		/// Has the same (D)V shape as the maximum-zoom binding. The two limits are sent
		/// independently, and nothing on the managed side checks one against the other.
		/// </summary>
		static Delegate GetSetMinimumZoom_DHandler ()
		{
			if (cb_setMinimumZoom_D == null)
				cb_setMinimumZoom_D = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, double>) n_SetMinimumZoom_D);
			return cb_setMinimumZoom_D;
		}

		static void n_SetMinimumZoom_D (IntPtr jnienv, IntPtr native__this, double p0)
		{
			// Only the receiver is wrapped; the double needs no marshaling.
			global::US.Sollanex.ME.MapView __this = global::Java.Lang.Object.GetObject<global::US.Sollanex.ME.MapView> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			
				__this.SetMinimumZoom (p0);
				
			
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='us.sollanex.me']/class[@name='MapView']/method[@name='setMinimumZoom' and count(parameter)=1 and parameter[1][@type='double']]"
		[Register ("setMinimumZoom", "(D)V", "GetSetMinimumZoom_DHandler")]
		public unsafe virtual void SetMinimumZoom (double p0)
		{
			// Its own cached ID: a failed lookup of setMaximumZoom does not affect this one, and
			// the reverse holds too.
			if (id_setMinimumZoom_D == IntPtr.Zero)
				id_setMinimumZoom_D = JNIEnv.GetMethodID (class_ref, "setMinimumZoom", "(D)V");
			JValue* __args = stackalloc JValue [1];
			// For SetMinimumZoom(2.0) the slot holds 2.0.
			__args [0] = new JValue (p0);
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod (Handle, id_setMinimumZoom_D, __args);
			else
				JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setMinimumZoom", "(D)V"), __args);
		}

#pragma warning disable 0169
		/// <summary>
		/// (Z)V uses Z, the JNI boolean, which reaches n_SetMultithreaded_Z already converted to
		/// bool.
		/// </summary>
		static Delegate GetSetMultithreaded_ZHandler ()
		{
			if (cb_setMultithreaded_Z == null)
				cb_setMultithreaded_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetMultithreaded_Z);
			return cb_setMultithreaded_Z;
		}

		static void n_SetMultithreaded_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			// The flag itself is passed straight to the managed setter after the receiver lookup.
			global::US.Sollanex.ME.MapView __this = global::Java.Lang.Object.GetObject<global::US.Sollanex.ME.MapView> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			
				__this.SetMultithreaded (p0);
				
			
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='us.sollanex.me']/class[@name='MapView']/method[@name='setMultithreaded' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("setMultithreaded", "(Z)V", "GetSetMultithreaded_ZHandler")]
		public unsafe virtual void SetMultithreaded (bool p0)
		{
			if (id_setMultithreaded_Z == IntPtr.Zero)
				id_setMultithreaded_Z = JNIEnv.GetMethodID (class_ref, "setMultithreaded", "(Z)V");
			JValue* __args = stackalloc JValue [1];
			// The bool becomes a jboolean slot: true is sent as 1 and false as 0.
			__args [0] = new JValue (p0);
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod (Handle, id_setMultithreaded_Z, __args);
			else
				JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setMultithreaded", "(Z)V"), __args);
		}

#pragma warning disable 0169
		/// <summary>
		/// (F)V takes a 32-bit float, so the delegate and the managed parameter use float. A double
		/// here would not match the Java signature.
		/// </summary>
		static Delegate GetSetPanAcceleration_FHandler ()
		{
			if (cb_setPanAcceleration_F == null)
				cb_setPanAcceleration_F = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, float>) n_SetPanAcceleration_F);
			return cb_setPanAcceleration_F;
		}

		static void n_SetPanAcceleration_F (IntPtr jnienv, IntPtr native__this, float p0)
		{
			// Only the receiver is resolved; the float is passed through.
			global::US.Sollanex.ME.MapView __this = global::Java.Lang.Object.GetObject<global::US.Sollanex.ME.MapView> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			
				__this.SetPanAcceleration (p0);
				
			
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='us.sollanex.me']/class[@name='MapView']/method[@name='setPanAcceleration' and count(parameter)=1 and parameter[1][@type='float']]"
		[Register ("setPanAcceleration", "(F)V", "GetSetPanAcceleration_FHandler")]
		public unsafe virtual void SetPanAcceleration (float p0)
		{
			if (id_setPanAcceleration_F == IntPtr.Zero)
				id_setPanAcceleration_F = JNIEnv.GetMethodID (class_ref, "setPanAcceleration", "(F)V");
			JValue* __args = stackalloc JValue [1];
			// SetPanAcceleration(1.5f) stores the jfloat 1.5 in the only slot.
			__args [0] = new JValue (p0);
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod (Handle, id_setPanAcceleration_F, __args);
			else
				JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setPanAcceleration", "(F)V"), __args);
		}

#pragma warning disable 0169
		/// <summary>
		/// Boolean connector of the same shape as setMultithreaded, with its own cached delegate.
		/// </summary>
		static Delegate GetSetPanEnabled_ZHandler ()
		{
			if (cb_setPanEnabled_Z == null)
				cb_setPanEnabled_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetPanEnabled_Z);
			return cb_setPanEnabled_Z;
		}

		static void n_SetPanEnabled_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			// Looks up the managed wrapper for the Java receiver and forwards the flag.
			global::US.Sollanex.ME.MapView __this = global::Java.Lang.Object.GetObject<global::US.Sollanex.ME.MapView> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			
				__this.SetPanEnabled (p0);
				
			
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='us.sollanex.me']/class[@name='MapView']/method[@name='setPanEnabled' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("setPanEnabled", "(Z)V", "GetSetPanEnabled_ZHandler")]
		public unsafe virtual void SetPanEnabled (bool p0)
		{
			if (id_setPanEnabled_Z == IntPtr.Zero)
				id_setPanEnabled_Z = JNIEnv.GetMethodID (class_ref, "setPanEnabled", "(Z)V");
			JValue* __args = stackalloc JValue [1];
			// A single jboolean slot carries the enabled state.
			__args [0] = new JValue (p0);
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod (Handle, id_setPanEnabled_Z, __args);
			else
				JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setPanEnabled", "(Z)V"), __args);
		}

#pragma warning disable 0169
		/// <summary>
		/// Float connector like setPanAcceleration, cached in cb_setPanVelocityScale_F.
		/// </summary>
		static Delegate GetSetPanVelocityScale_FHandler ()
		{
			if (cb_setPanVelocityScale_F == null)
				cb_setPanVelocityScale_F = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, float>) n_SetPanVelocityScale_F);
			return cb_setPanVelocityScale_F;
		}

		static void n_SetPanVelocityScale_F (IntPtr jnienv, IntPtr native__this, float p0)
		{
			// Resolves the receiver only; the scale value is a primitive.
			global::US.Sollanex.ME.MapView __this = global::Java.Lang.Object.GetObject<global::US.Sollanex.ME.MapView> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			
				__this.SetPanVelocityScale (p0);
				
			
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='us.sollanex.me']/class[@name='MapView']/method[@name='setPanVelocityScale' and count(parameter)=1 and parameter[1][@type='float']]"
		[Register ("setPanVelocityScale", "(F)V", "GetSetPanVelocityScale_FHandler")]
		public unsafe virtual void SetPanVelocityScale (float p0)
		{
			if (id_setPanVelocityScale_F == IntPtr.Zero)
				id_setPanVelocityScale_F = JNIEnv.GetMethodID (class_ref, "setPanVelocityScale", "(F)V");
			JValue* __args = stackalloc JValue [1];
			// SetPanVelocityScale(0.5f) places the jfloat 0.5 in slot 0.
			__args [0] = new JValue (p0);
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod (Handle, id_setPanVelocityScale_F, __args);
			else
				JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setPanVelocityScale", "(F)V"), __args);
		}

#pragma warning disable 0169
		/// <summary>
		/// The five delegate parameters are the environment, the receiver, the string handle, the
		/// int by value and the style handle. They follow the order of
		/// (Ljava/lang/String;ILus/sollanex/me/styles/PolygonStyle;)V.
		/// </summary>
		static Delegate GetSetPolygonStyleOnVectorMap_Ljava_lang_String_ILus_sollanex_me_styles_PolygonStyle_Handler ()
		{
			if (cb_setPolygonStyleOnVectorMap_Ljava_lang_String_ILus_sollanex_me_styles_PolygonStyle_ == null)
				cb_setPolygonStyleOnVectorMap_Ljava_lang_String_ILus_sollanex_me_styles_PolygonStyle_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, int, IntPtr>) n_SetPolygonStyleOnVectorMap_Ljava_lang_String_ILus_sollanex_me_styles_PolygonStyle_);
			return cb_setPolygonStyleOnVectorMap_Ljava_lang_String_ILus_sollanex_me_styles_PolygonStyle_;
		}

		/// <summary>
		/// The int p1 comes by value between the two handles, so the parameter order here must not
		/// be rearranged.
		/// </summary>
		static void n_SetPolygonStyleOnVectorMap_Ljava_lang_String_ILus_sollanex_me_styles_PolygonStyle_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1, IntPtr native_p2)
		{
			global::US.Sollanex.ME.MapView __this = global::Java.Lang.Object.GetObject<global::US.Sollanex.ME.MapView> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// The first argument is turned into a managed string.
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// The PolygonStyle handle is wrapped without taking ownership, like the receiver.
			global::US.Sollanex.ME.Styles.PolygonStyle p2 = global::Java.Lang.Object.GetObject<global::US.Sollanex.ME.Styles.PolygonStyle> (native_p2, JniHandleOwnership.DoNotTransfer);

			
				// Forwards all three arguments to the virtual method in the order Java passed
				// them.
				__this.SetPolygonStyleOnVectorMap (p0, p1, p2);
				
			
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='us.sollanex.me']/class[@name='MapView']/method[@name='setPolygonStyleOnVectorMap' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='int'] and parameter[3][@type='us.sollanex.me.styles.PolygonStyle']]"
		[Register ("setPolygonStyleOnVectorMap", "(Ljava/lang/String;ILus/sollanex/me/styles/PolygonStyle;)V", "GetSetPolygonStyleOnVectorMap_Ljava_lang_String_ILus_sollanex_me_styles_PolygonStyle_Handler")]
		public unsafe virtual void SetPolygonStyleOnVectorMap (string p0, int p1, global::US.Sollanex.ME.Styles.PolygonStyle p2)
		{
			// The full three-parameter signature has to match the Java method character for
			// character for the lookup to succeed.
			if (id_setPolygonStyleOnVectorMap_Ljava_lang_String_ILus_sollanex_me_styles_PolygonStyle_ == IntPtr.Zero)
				id_setPolygonStyleOnVectorMap_Ljava_lang_String_ILus_sollanex_me_styles_PolygonStyle_ = JNIEnv.GetMethodID (class_ref, "setPolygonStyleOnVectorMap", "(Ljava/lang/String;ILus/sollanex/me/styles/PolygonStyle;)V");
			// The only local reference this method creates; the int and the style need none.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			// Three slots, in the order of
			// "(Ljava/lang/String;ILus/sollanex/me/styles/PolygonStyle;)V": string handle, int,
			// PolygonStyle handle.
			JValue* __args = stackalloc JValue [3];
			__args [0] = new JValue (native_p0);
			__args [1] = new JValue (p1);
			__args [2] = new JValue (p2);
			// The finally block releases only native_p0, because the other slots hold a primitive
			// and a handle this method does not own.
			try {
				// Same exact-type test as the other setters, which keeps managed overrides from
				// recursing through Java.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_setPolygonStyleOnVectorMap_Ljava_lang_String_ILus_sollanex_me_styles_PolygonStyle_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setPolygonStyleOnVectorMap", "(Ljava/lang/String;ILus/sollanex/me/styles/PolygonStyle;)V"), __args);
			} finally {
				// Runs even if setPolygonStyleOnVectorMap throws, so the string reference is not
				// left behind.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// The Java Thread argument travels as an object handle, which adds one IntPtr after the
		/// receiver in the delegate type.
		/// </summary>
		static Delegate GetSetRenderingThread_Ljava_lang_Thread_Handler ()
		{
			if (cb_setRenderingThread_Ljava_lang_Thread_ == null)
				cb_setRenderingThread_Ljava_lang_Thread_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetRenderingThread_Ljava_lang_Thread_);
			return cb_setRenderingThread_Ljava_lang_Thread_;
		}

		static void n_SetRenderingThread_Ljava_lang_Thread_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::US.Sollanex.ME.MapView __this = global::Java.Lang.Object.GetObject<global::US.Sollanex.ME.MapView> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// The Thread handle is wrapped as a Java.Lang.Thread proxy before the managed setter
			// is called.
			global::Java.Lang.Thread p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.Thread> (native_p0, JniHandleOwnership.DoNotTransfer);

			
				// The managed override, or the base binding, receives the proxy.
				__this.SetRenderingThread (p0);
				
			
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='us.sollanex.me']/class[@name='MapView']/method[@name='setRenderingThread' and count(parameter)=1 and parameter[1][@type='java.lang.Thread']]"
		[Register ("setRenderingThread", "(Ljava/lang/Thread;)V", "GetSetRenderingThread_Ljava_lang_Thread_Handler")]
		public unsafe virtual void SetRenderingThread (global::Java.Lang.Thread p0)
		{
			if (id_setRenderingThread_Ljava_lang_Thread_ == IntPtr.Zero)
				id_setRenderingThread_Ljava_lang_Thread_ = JNIEnv.GetMethodID (class_ref, "setRenderingThread", "(Ljava/lang/Thread;)V");
			JValue* __args = stackalloc JValue [1];
			// The thread is passed to Java by its JNI handle.
			__args [0] = new JValue (p0);
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod (Handle, id_setRenderingThread_Ljava_lang_Thread_, __args);
			else
				JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setRenderingThread", "(Ljava/lang/Thread;)V"), __args);
		}

#pragma warning disable 0169
		/// <summary>
		/// A separate binding from setStarsEnabledNative, with its own cb_ and id_ statics. Both
		/// take a boolean, but they reach different Java methods, and nothing here links them.
		/// </summary>
		static Delegate GetSetStarsEnabled_ZHandler ()
		{
			if (cb_setStarsEnabled_Z == null)
				cb_setStarsEnabled_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetStarsEnabled_Z);
			return cb_setStarsEnabled_Z;
		}

		static void n_SetStarsEnabled_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			// Resolves the receiver and forwards the flag to SetStarsEnabled.
			global::US.Sollanex.ME.MapView __this = global::Java.Lang.Object.GetObject<global::US.Sollanex.ME.MapView> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			
				__this.SetStarsEnabled (p0);
				
			
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='us.sollanex.me']/class[@name='MapView']/method[@name='setStarsEnabled' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("setStarsEnabled", "(Z)V", "GetSetStarsEnabled_ZHandler")]
		public unsafe virtual void SetStarsEnabled (bool p0)
		{
			if (id_setStarsEnabled_Z == IntPtr.Zero)
				id_setStarsEnabled_Z = JNIEnv.GetMethodID (class_ref, "setStarsEnabled", "(Z)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod (Handle, id_setStarsEnabled_Z, __args);
			else
				JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setStarsEnabled", "(Z)V"), __args);
		}

#pragma warning disable 0169
		/// <summary>
		/// Connector for the Native-suffixed variant; its delegate field is kept apart from
		/// cb_setStarsEnabled_Z.
		/// </summary>
		static Delegate GetSetStarsEnabledNative_ZHandler ()
		{
			if (cb_setStarsEnabledNative_Z == null)
				cb_setStarsEnabledNative_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetStarsEnabledNative_Z);
			return cb_setStarsEnabledNative_Z;
		}

		static void n_SetStarsEnabledNative_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			// Calls SetStarsEnabledNative, not SetStarsEnabled. Mixing the two up here would route
			// Java calls to the wrong method.
			global::US.Sollanex.ME.MapView __this = global::Java.Lang.Object.GetObject<global::US.Sollanex.ME.MapView> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			
				__this.SetStarsEnabledNative (p0);
				
			
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='us.sollanex.me']/class[@name='MapView']/method[@name='setStarsEnabledNative' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("setStarsEnabledNative", "(Z)V", "GetSetStarsEnabledNative_ZHandler")]
		public unsafe virtual void SetStarsEnabledNative (bool p0)
		{
			// The lookup uses the name setStarsEnabledNative, so it resolves a different Java
			// method from the one behind id_setStarsEnabled_Z.
			if (id_setStarsEnabledNative_Z == IntPtr.Zero)
				id_setStarsEnabledNative_Z = JNIEnv.GetMethodID (class_ref, "setStarsEnabledNative", "(Z)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod (Handle, id_setStarsEnabledNative_Z, __args);
			else
				JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setStarsEnabledNative", "(Z)V"), __args);
		}

#pragma warning disable 0169
		/// <summary>
		/// Boolean connector for the sun image switch; setSunImageEnabledNative has a separate
		/// pair.
		/// </summary>
		static Delegate GetSetSunImageEnabled_ZHandler ()
		{
			if (cb_setSunImageEnabled_Z == null)
				cb_setSunImageEnabled_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetSunImageEnabled_Z);
			return cb_setSunImageEnabled_Z;
		}

		static void n_SetSunImageEnabled_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			// Receiver lookup, then the flag goes to SetSunImageEnabled.
			global::US.Sollanex.ME.MapView __this = global::Java.Lang.Object.GetObject<global::US.Sollanex.ME.MapView> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			
				__this.SetSunImageEnabled (p0);
				
			
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='us.sollanex.me']/class[@name='MapView']/method[@name='setSunImageEnabled' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("setSunImageEnabled", "(Z)V", "GetSetSunImageEnabled_ZHandler")]
		public unsafe virtual void SetSunImageEnabled (bool p0)
		{
			if (id_setSunImageEnabled_Z == IntPtr.Zero)
				id_setSunImageEnabled_Z = JNIEnv.GetMethodID (class_ref, "setSunImageEnabled", "(Z)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			// One jboolean slot; the branch below decides between virtual and nonvirtual dispatch.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod (Handle, id_setSunImageEnabled_Z, __args);
			else
				JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setSunImageEnabled", "(Z)V"), __args);
		}

#pragma warning disable 0169
		/// <summary>
		/// Connector for the Native-suffixed sun image switch, cached in
		/// cb_setSunImageEnabledNative_Z.
		/// </summary>
		static Delegate GetSetSunImageEnabledNative_ZHandler ()
		{
			if (cb_setSunImageEnabledNative_Z == null)
				cb_setSunImageEnabledNative_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetSunImageEnabledNative_Z);
			return cb_setSunImageEnabledNative_Z;
		}

		static void n_SetSunImageEnabledNative_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			// Forwards to SetSunImageEnabledNative specifically.
			global::US.Sollanex.ME.MapView __this = global::Java.Lang.Object.GetObject<global::US.Sollanex.ME.MapView> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			
				__this.SetSunImageEnabledNative (p0);
				
			
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='us.sollanex.me']/class[@name='MapView']/method[@name='setSunImageEnabledNative' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("setSunImageEnabledNative", "(Z)V", "GetSetSunImageEnabledNative_ZHandler")]
		public unsafe virtual void SetSunImageEnabledNative (bool p0)
		{
			// Resolved by the Native-suffixed name, so it is independent of
			// id_setSunImageEnabled_Z.
			if (id_setSunImageEnabledNative_Z == IntPtr.Zero)
				id_setSunImageEnabledNative_Z = JNIEnv.GetMethodID (class_ref, "setSunImageEnabledNative", "(Z)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod (Handle, id_setSunImageEnabledNative_Z, __args);
			else
				JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setSunImageEnabledNative", "(Z)V"), __args);
		}

#pragma warning disable 0169
		/// <summary>
		/// Two object handles, Location then LocationType, in signature order.
		/// </summary>
		static Delegate GetSetSunLocation_Lus_sollanex_me_Location_Lus_sollanex_me_LocationType_Handler ()
		{
			if (cb_setSunLocation_Lus_sollanex_me_Location_Lus_sollanex_me_LocationType_ == null)
				cb_setSunLocation_Lus_sollanex_me_Location_Lus_sollanex_me_LocationType_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetSunLocation_Lus_sollanex_me_Location_Lus_sollanex_me_LocationType_);
			return cb_setSunLocation_Lus_sollanex_me_Location_Lus_sollanex_me_LocationType_;
		}

		static void n_SetSunLocation_Lus_sollanex_me_Location_Lus_sollanex_me_LocationType_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::US.Sollanex.ME.MapView __this = global::Java.Lang.Object.GetObject<global::US.Sollanex.ME.MapView> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// The first handle is wrapped as a Location.
			global::US.Sollanex.ME.Location p0 = global::Java.Lang.Object.GetObject<global::US.Sollanex.ME.Location> (native_p0, JniHandleOwnership.DoNotTransfer);
			// The second handle is wrapped as a LocationType; neither wrapper takes ownership of
			// the Java reference.
			global::US.Sollanex.ME.LocationType p1 = global::Java.Lang.Object.GetObject<global::US.Sollanex.ME.LocationType> (native_p1, JniHandleOwnership.DoNotTransfer);

			
				// Passes both wrappers to the virtual method in the order Java sent them.
				__this.SetSunLocation (p0, p1);
				
			
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='us.sollanex.me']/class[@name='MapView']/method[@name='setSunLocation' and count(parameter)=2 and parameter[1][@type='us.sollanex.me.Location'] and parameter[2][@type='us.sollanex.me.LocationType']]"
		[Register ("setSunLocation", "(Lus/sollanex/me/Location;Lus/sollanex/me/LocationType;)V", "GetSetSunLocation_Lus_sollanex_me_Location_Lus_sollanex_me_LocationType_Handler")]
		public unsafe virtual void SetSunLocation (global::US.Sollanex.ME.Location p0, global::US.Sollanex.ME.LocationType p1)
		{
			if (id_setSunLocation_Lus_sollanex_me_Location_Lus_sollanex_me_LocationType_ == IntPtr.Zero)
				id_setSunLocation_Lus_sollanex_me_Location_Lus_sollanex_me_LocationType_ = JNIEnv.GetMethodID (class_ref, "setSunLocation", "(Lus/sollanex/me/Location;Lus/sollanex/me/LocationType;)V");
			JValue* __args = stackalloc JValue [2];
			// Location goes in slot 0 and LocationType in slot 1, matching
			// (Lus/sollanex/me/Location;Lus/sollanex/me/LocationType;)V.
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod (Handle, id_setSunLocation_Lus_sollanex_me_Location_Lus_sollanex_me_LocationType_, __args);
			else
				JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setSunLocation", "(Lus/sollanex/me/Location;Lus/sollanex/me/LocationType;)V"), __args);
		}

#pragma warning disable 0169
		/// <summary>
		/// (DDI)V means two doubles followed by an int, which is mirrored by Action&lt;IntPtr,
		/// IntPtr, double, double, int&gt;.
		/// </summary>
		static Delegate GetSetSunLocationNative_DDIHandler ()
		{
			if (cb_setSunLocationNative_DDI == null)
				cb_setSunLocationNative_DDI = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, double, double, int>) n_SetSunLocationNative_DDI);
			return cb_setSunLocationNative_DDI;
		}

		static void n_SetSunLocationNative_DDI (IntPtr jnienv, IntPtr native__this, double p0, double p1, int p2)
		{
			// All three arguments are primitives, so only the receiver needs resolving.
			global::US.Sollanex.ME.MapView __this = global::Java.Lang.Object.GetObject<global::US.Sollanex.ME.MapView> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			
				// Keeps the argument order exactly as received.
				__this.SetSunLocationNative (p0, p1, p2);
				
			
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='us.sollanex.me']/class[@name='MapView']/method[@name='setSunLocationNative' and count(parameter)=3 and parameter[1][@type='double'] and parameter[2][@type='double'] and parameter[3][@type='int']]"
		[Register ("setSunLocationNative", "(DDI)V", "GetSetSunLocationNative_DDIHandler")]
		public unsafe virtual void SetSunLocationNative (double p0, double p1, int p2)
		{
			if (id_setSunLocationNative_DDI == IntPtr.Zero)
				id_setSunLocationNative_DDI = JNIEnv.GetMethodID (class_ref, "setSunLocationNative", "(DDI)V");
			// For SetSunLocationNative(1.0, 2.0, 3) the slots hold 1.0, 2.0 and 3 in that order.
			// Swapping the two doubles would send them to the wrong Java parameters without any
			// error.
			JValue* __args = stackalloc JValue [3];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			__args [2] = new JValue (p2);
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod (Handle, id_setSunLocationNative_DDI, __args);
			else
				JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setSunLocationNative", "(DDI)V"), __args);
		}

#pragma warning disable 0169
		/// <summary>
		/// Takes the ColorBar handle first and the int second, matching
		/// (Lus/sollanex/me/ColorBar;I)V.
		/// </summary>
		static Delegate GetSetTerrainColorBar_Lus_sollanex_me_ColorBar_IHandler ()
		{
			if (cb_setTerrainColorBar_Lus_sollanex_me_ColorBar_I == null)
				cb_setTerrainColorBar_Lus_sollanex_me_ColorBar_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, int>) n_SetTerrainColorBar_Lus_sollanex_me_ColorBar_I);
			return cb_setTerrainColorBar_Lus_sollanex_me_ColorBar_I;
		}
#pragma warning restore 0169

		/// <summary>
		/// The bound method comes after its connector and before its callback, but Register links
		/// them by name, so their order in the file does not matter.
		/// </summary>
		[Register ("setTerrainColorBar", "(Lus/sollanex/me/ColorBar;I)V", "GetSetTerrainColorBar_Lus_sollanex_me_ColorBar_IHandler")]
		public virtual unsafe void SetTerrainColorBar (ColorBar p0, int p1)
		{
			if (id_setTerrainColorBar_Lus_sollanex_me_ColorBar_I == IntPtr.Zero)
				id_setTerrainColorBar_Lus_sollanex_me_ColorBar_I = JNIEnv.GetMethodID (class_ref, "setTerrainColorBar", "(Lus/sollanex/me/ColorBar;I)V");
			JValue* __args = stackalloc JValue [2];
			// ColorBar is slot 0 and the int is slot 1, in signature order.
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod (Handle, id_setTerrainColorBar_Lus_sollanex_me_ColorBar_I, __args);
			else
				JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setTerrainColorBar", "(Lus/sollanex/me/ColorBar;I)V"), __args);
		}

		/// <summary>
		/// Callback for setTerrainColorBar; its parameters must line up with Action&lt;IntPtr,
		/// IntPtr, IntPtr, int&gt; in the connector.
		/// </summary>
		static void n_SetTerrainColorBar_Lus_sollanex_me_ColorBar_I (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1)
		{
			// GetObject is the inherited Java.Lang.Object helper, the same call the callbacks
			// above write with its full namespace.
			MapView __this = GetObject<MapView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Wraps the ColorBar handle without taking ownership.
			ColorBar p0 = GetObject<ColorBar> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetTerrainColorBar (p0, p1);
		}

		/// <summary>
		/// The connector is named in Register and defined just below; the method and the connector
		/// are tied together only by that string.
		/// </summary>
		[Register ("setTrackUpForwardDistance", "(D)V", "GetSetTrackUpForwardDistance_DHandler")]
		public virtual unsafe void SetTrackUpForwardDistance (double p0)
		{
			if (id_setTrackUpForwardDistance_D == IntPtr.Zero)
				id_setTrackUpForwardDistance_D = JNIEnv.GetMethodID (class_ref, "setTrackUpForwardDistance", "(D)V");
			JValue* __args = stackalloc JValue [1];
			// SetTrackUpForwardDistance(100.0) puts the double 100.0 in the only slot.
			__args [0] = new JValue (p0);
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod (Handle, id_setTrackUpForwardDistance_D, __args);
			else
				JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setTrackUpForwardDistance", "(D)V"), __args);
		}

		/// <summary>
		/// Builds the double callback delegate once and caches it in
		/// cb_setTrackUpForwardDistance_D.
		/// </summary>
		static Delegate GetSetTrackUpForwardDistance_DHandler ()
		{
			if (cb_setTrackUpForwardDistance_D == null)
				cb_setTrackUpForwardDistance_D = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, double>) n_SetTrackUpForwardDistance_D);
			return cb_setTrackUpForwardDistance_D;
		}

		/// <summary>
		/// Receives the double by value and forwards it after the receiver lookup.
		/// </summary>
		static void n_SetTrackUpForwardDistance_D (IntPtr jnienv, IntPtr native__this, double p0)
		{
			MapView __this = GetObject<MapView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetTrackUpForwardDistance (p0);
		}

		/// <summary>
		/// Boolean setter whose connector and callback follow it, linked through the Register
		/// attribute.
		/// </summary>
		[Register ("setZoomEnabled", "(Z)V", "GetSetZoomEnabled_ZHandler")]
		public virtual unsafe void SetZoomEnabled (bool p0)
		{
			if (id_setZoomEnabled_Z == IntPtr.Zero)
				id_setZoomEnabled_Z = JNIEnv.GetMethodID (class_ref, "setZoomEnabled", "(Z)V");
			JValue* __args = stackalloc JValue [1];
			// A single jboolean slot: 1 for true, 0 for false.
			__args [0] = new JValue (p0);
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod (Handle, id_setZoomEnabled_Z, __args);
			else
				JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setZoomEnabled", "(Z)V"), __args);
		}

		/// <summary>
		/// Cached connector for setZoomEnabled, built on first request.
		/// </summary>
		static Delegate GetSetZoomEnabled_ZHandler ()
		{
			if (cb_setZoomEnabled_Z == null)
				cb_setZoomEnabled_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetZoomEnabled_Z);
			return cb_setZoomEnabled_Z;
		}

		/// <summary>
		/// Resolves the receiver and calls the virtual SetZoomEnabled.
		/// </summary>
		static void n_SetZoomEnabled_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			MapView __this = GetObject<MapView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetZoomEnabled (p0);
		}

		/// <summary>
		/// Takes two string arguments. Both become JNI local references for the duration of the
		/// call, and both are freed afterwards.
		/// </summary>
		[Register ("showDynamicMarker", "(Ljava/lang/String;Ljava/lang/String;)V", "GetShowDynamicMarker_Ljava_lang_String_Ljava_lang_String_Handler")]
		public virtual unsafe void ShowDynamicMarker (string p0, string p1)
		{
			if (id_showDynamicMarker_Ljava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
				id_showDynamicMarker_Ljava_lang_String_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "showDynamicMarker", "(Ljava/lang/String;Ljava/lang/String;)V");
			// Both conversions happen before the try, so the finally block deletes references that
			// already exist.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				// stackalloc inside the try is still released only when the method returns, not at
				// the end of the block.
				JValue* __args = stackalloc JValue [2];
				// native_p0 goes in slot 0 and native_p1 in slot 1, following
				// (Ljava/lang/String;Ljava/lang/String;)V.
				__args [0] = new JValue (native_p0);
				__args [1] = new JValue (native_p1);
				// Same exact-type dispatch rule as every other setter here.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_showDynamicMarker_Ljava_lang_String_Ljava_lang_String_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "showDynamicMarker", "(Ljava/lang/String;Ljava/lang/String;)V"), __args);
			} finally {
				// Each string handle is deleted once; JNI lets local references be deleted in any
				// order.
				JNIEnv.DeleteLocalRef (native_p0);
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}

		/// <summary>
		/// The callback takes two string handles, so the delegate type has four IntPtr parameters.
		/// </summary>
		static Delegate GetShowDynamicMarker_Ljava_lang_String_Ljava_lang_String_Handler ()
		{
			if (cb_showDynamicMarker_Ljava_lang_String_Ljava_lang_String_ == null)
				cb_showDynamicMarker_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_ShowDynamicMarker_Ljava_lang_String_Ljava_lang_String_);
			return cb_showDynamicMarker_Ljava_lang_String_Ljava_lang_String_;
		}

		/// <summary>
		/// Both string arguments arrive as handles owned by the Java caller.
		/// </summary>
		static void n_ShowDynamicMarker_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			MapView __this = GetObject<MapView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The first handle becomes a managed string; the reference itself is not deleted here.
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// The second handle is converted the same way, independently of the first.
			string p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			// Forwards both strings to the virtual method, so a managed override receives them
			// already converted.
			__this.ShowDynamicMarker (p0, p1);
		}
	}
}
