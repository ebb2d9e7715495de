/*
 * Lets managed code create and drive a Java colour-picker preference, and lets Java call back into
 * managed overrides of its methods. Every member resolves its JNI class handle, method ID or
 * callback delegate on first use, stores it in a static field, and reuses it afterwards. Calls
 * made from managed code go through JNIEnv. Virtual calls are used when the object is exactly this
 * type; otherwise the call is made non-virtually to the Java implementation. Each overridable
 * method pairs a Get…Handler, which builds one delegate, with an n_ callback that finds the
 * managed peer and calls the virtual method. The nested SavedState wrapper applies the same scheme
 * to its own Java class.
 */
namespace Net.Brarorel.Preference.Colorpicker
{
	using System;

	using Android.Runtime;

	/// <summary>
	/// DoNotGenerateAcw = true maps this type onto the existing Java class named here, so no Java
	/// callable wrapper is produced for this exact type.
	/// </summary>
	[Register ("net/brarorel/preference/colorpicker/ColorPickerPreference", DoNotGenerateAcw = true)]
	public class ColorPickerPreference : global::Android.Preferences.Preference, global::Android.Preferences.Preference.IOnPreferenceClickListener, ColorPickerDialog.IOnColorChangedListener
	{
		/// <summary>
		/// Filled through the ref argument by JNIEnv.FindClass the first time class_ref is read; it
		/// stays IntPtr.Zero until then and is shared by every member of this class.
		/// </summary>
		internal static IntPtr java_class_handle;

		/// <summary>
		/// Each id_ field is IntPtr.Zero until its member first runs, then holds the resolved JNI
		/// method ID for the rest of the process; each cb_ field holds the single delegate returned
		/// to the runtime for Java-to-managed calls.
		/// </summary>
		static IntPtr id_ctor_Context_AttributeSet_I;
		static IntPtr id_ctor_Context_AttributeSet;
		static IntPtr id_ctor_Context;
		static IntPtr id_convertToARGB_I;
		static IntPtr id_convertToColorInt_String;
		static IntPtr id_convertToRGB_I;
		static Delegate cb_onColorChanged_I;
		static IntPtr id_onColorChanged_I;
		static Delegate cb_onPreferenceClick_Preference;
		static IntPtr id_onPreferenceClick_Preference;
		static Delegate cb_setAlphaSliderEnabled_Z;
		static IntPtr id_setAlphaSliderEnabled_Z;
		static Delegate cb_setHexValueEnabled_Z;
		static IntPtr id_setHexValueEnabled_Z;
		static Delegate cb_showDialog_Bundle;
		static IntPtr id_showDialog_Bundle;

		internal static IntPtr class_ref
		{
			get { return JNIEnv.FindClass ("net/brarorel/preference/colorpicker/ColorPickerPreference", ref java_class_handle); }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType are what the instance methods compare against to choose
		/// between virtual and non-virtual Java dispatch.
		/// </summary>
		protected override IntPtr ThresholdClass
		{
			get { return class_ref; }
		}

		protected override Type ThresholdType
		{
			get { return typeof (ColorPickerPreference); }
		}

		/// <summary>
		/// Used when the runtime wraps a Java object that already exists; transfer tells the base
		/// class whether the wrapper takes ownership of javaReference.
		/// </summary>
		protected ColorPickerPreference (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <param name="context"> The context to use.
		/// </param>
		/// <param name="attrs"> AttributeSet </param>
		/// <param name="defStyle"> A custom defStyle. </param>
		[Register (".ctor", "(Landroid/content/Context;Landroid/util/AttributeSet;I)V", "")]
		public unsafe ColorPickerPreference (global::Android.Content.Context context, global::Android.Util.IAttributeSet attrs, int defStyle) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero Handle means a Java instance is already attached, for example when the
			// Java side created the object and the managed peer is being activated; making a
			// second Java instance here would orphan one of them.
			if (Handle != IntPtr.Zero)
			{
				return;
			}

			// The stackalloc buffer lives only for this constructor call, so the arguments are
			// valid only while the Java constructor runs.
			JValue* args = stackalloc JValue[3];
			args[0] = new JValue (context);
			args[1] = new JValue (attrs);
			args[2] = new JValue (defStyle);
			// A managed subclass needs an instance of its own Java peer type so that Java calls on
			// it reach its overrides; the constructor is therefore found on GetType() by signature
			// rather than through the cached ID of the base class.
			if (GetType () != typeof (ColorPickerPreference))
			{
				SetHandle (JNIEnv.StartCreateInstance (GetType (), "(Landroid/content/Context;Landroid/util/AttributeSet;I)V", args), JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, "(Landroid/content/Context;Landroid/util/AttributeSet;I)V", args);
				return;
			}

			// Only an exact ColorPickerPreference reaches this point, so the ID cached against
			// class_ref is the correct constructor.
			if (id_ctor_Context_AttributeSet_I == IntPtr.Zero)
			{
				id_ctor_Context_AttributeSet_I = JNIEnv.GetMethodID (class_ref, "<init>", "(Landroid/content/Context;Landroid/util/AttributeSet;I)V");
			}

			// StartCreateInstance allocates the Java object and FinishCreateInstance runs its
			// constructor; TransferLocalRef hands the returned local reference to this wrapper to
			// manage.
			SetHandle (JNIEnv.StartCreateInstance (class_ref, id_ctor_Context_AttributeSet_I, args), JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Context_AttributeSet_I, args);
		}

		/// <summary>
		/// Same three-path flow as the three-argument constructor, using the (Context,
		/// AttributeSet) Java signature and its own cached ID.
		/// </summary>
		[Register (".ctor", "(Landroid/content/Context;Landroid/util/AttributeSet;)V", "")]
		public unsafe ColorPickerPreference (global::Android.Content.Context context, global::Android.Util.IAttributeSet attrs) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
			{
				return;
			}

			JValue* args = stackalloc JValue[2];
			args[0] = new JValue (context);
			args[1] = new JValue (attrs);
			if (GetType () != typeof (ColorPickerPreference))
			{
				SetHandle (JNIEnv.StartCreateInstance (GetType (), "(Landroid/content/Context;Landroid/util/AttributeSet;)V", args), JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, "(Landroid/content/Context;Landroid/util/AttributeSet;)V", args);
				return;
			}

			if (id_ctor_Context_AttributeSet == IntPtr.Zero)
			{
				id_ctor_Context_AttributeSet = JNIEnv.GetMethodID (class_ref, "<init>", "(Landroid/content/Context;Landroid/util/AttributeSet;)V");
			}

			SetHandle (JNIEnv.StartCreateInstance (class_ref, id_ctor_Context_AttributeSet, args), JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Context_AttributeSet, args);
		}

		/// <summary>
		/// Same flow again, keyed on the Context-only signature.
		/// </summary>
		[Register (".ctor", "(Landroid/content/Context;)V", "")]
		public unsafe ColorPickerPreference (global::Android.Content.Context context) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
			{
				return;
			}

			JValue* args = stackalloc JValue[1];
			args[0] = new JValue (context);
			if (GetType () != typeof (ColorPickerPreference))
			{
				SetHandle (JNIEnv.StartCreateInstance (GetType (), "(Landroid/content/Context;)V", args), JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, "(Landroid/content/Context;)V", args);
				return;
			}

			if (id_ctor_Context == IntPtr.Zero)
			{
				id_ctor_Context = JNIEnv.GetMethodID (class_ref, "<init>", "(Landroid/content/Context;)V");
			}

			SetHandle (JNIEnv.StartCreateInstance (class_ref, id_ctor_Context, args), JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Context, args);
		}

		/// <summary>
		/// Static Java call; the string comes back as a local reference that JNIEnv.GetString
		/// converts and, because of TransferLocalRef, releases.
		/// </summary>
		[Register ("convertToARGB", "(I)Ljava/lang/String;", "")]
		public static unsafe string ConvertToARGB (int color)
		{
			if (id_convertToARGB_I == IntPtr.Zero)
			{
				id_convertToARGB_I = JNIEnv.GetStaticMethodID (class_ref, "convertToARGB", "(I)Ljava/lang/String;");
			}

			JValue* args = stackalloc JValue[1];
			args[0] = new JValue (color);
			return JNIEnv.GetString (JNIEnv.CallStaticObjectMethod (class_ref, id_convertToARGB_I, args), JniHandleOwnership.TransferLocalRef);
		}

		[Register ("convertToColorInt", "(Ljava/lang/String;)I", "")]
		public static unsafe int ConvertToColorInt (string argb)
		{
			if (id_convertToColorInt_String == IntPtr.Zero)
			{
				id_convertToColorInt_String = JNIEnv.GetStaticMethodID (class_ref, "convertToColorInt", "(Ljava/lang/String;)I");
			}

			// NewString creates a Java string local reference that the call needs; the finally
			// block deletes it even when the Java call throws, so repeated calls do not accumulate
			// local references.
			IntPtr nativeArgb = JNIEnv.NewString (argb);
			try
			{
				JValue* args = stackalloc JValue[1];
				args[0] = new JValue (nativeArgb);
				return JNIEnv.CallStaticIntMethod (class_ref, id_convertToColorInt_String, args);
			}
			finally
			{
				JNIEnv.DeleteLocalRef (nativeArgb);
			}
		}

		/// <summary>
		/// Same shape as ConvertToARGB, but calls the Java convertToRGB method with the same
		/// (I)String signature.
		/// </summary>
		[Register ("convertToRGB", "(I)Ljava/lang/String;", "")]
		public static unsafe string ConvertToRGB (int color)
		{
			if (id_convertToRGB_I == IntPtr.Zero)
			{
				id_convertToRGB_I = JNIEnv.GetStaticMethodID (class_ref, "convertToRGB", "(I)Ljava/lang/String;");
			}

			JValue* args = stackalloc JValue[1];
			args[0] = new JValue (color);
			return JNIEnv.GetString (JNIEnv.CallStaticObjectMethod (class_ref, id_convertToRGB_I, args), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// The Register attribute on OnColorChanged names this method; it builds the JNI-callable
		/// delegate once and returns the cached instance on later calls.
		/// </summary>
		static Delegate GetOnColorChanged_IHandler ()
		{
			if (cb_onColorChanged_I == null)
			{
				cb_onColorChanged_I = JNINativeWrapper.CreateDelegate (new Action<IntPtr, IntPtr, int> (n_OnColorChanged_I));
			}

			return cb_onColorChanged_I;
		}

		/// <summary>
		/// Entry point when Java invokes onColorChanged: it finds the managed peer for native__this
		/// without taking ownership, then calls the virtual OnColorChanged so a managed override
		/// runs.
		/// </summary>
		static void n_OnColorChanged_I (IntPtr jnienv, IntPtr native__this, int color)
		{
			Java.Lang.Object.GetObject<ColorPickerPreference> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).OnColorChanged (color);
		}

		[Register ("onColorChanged", "(I)V", "GetOnColorChanged_IHandler")]
		public virtual unsafe void OnColorChanged (int color)
		{
			if (id_onColorChanged_I == IntPtr.Zero)
			{
				id_onColorChanged_I = JNIEnv.GetMethodID (class_ref, "onColorChanged", "(I)V");
			}

			JValue* args = stackalloc JValue[1];
			args[0] = new JValue (color);
			// Example: a subclass overrides OnColorChanged and calls base.OnColorChanged(c).
			// GetType() then differs from ThresholdType, so the call goes non-virtually to the
			// Java implementation. A virtual call would dispatch to the subclass's Java peer,
			// which calls n_OnColorChanged_I and the override again, looping without end.
			if (GetType () == ThresholdType)
			{
				JNIEnv.CallVoidMethod (Handle, id_onColorChanged_I, args);
				return;
			}

			// This method ID is looked up on every non-virtual call and is not cached in
			// id_onColorChanged_I.
			JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "onColorChanged", "(I)V"), args);
		}

		static Delegate GetOnPreferenceClick_PreferenceHandler ()
		{
			if (cb_onPreferenceClick_Preference == null)
			{
				cb_onPreferenceClick_Preference = JNINativeWrapper.CreateDelegate (new Func<IntPtr, IntPtr, IntPtr, bool> (n_OnPreferenceClick_Preference));
			}

			return cb_onPreferenceClick_Preference;
		}

		/// <summary>
		/// Both the receiver and the clicked preference are wrapped with DoNotTransfer, because the
		/// references belong to the Java caller for the duration of the callback.
		/// </summary>
		static bool n_OnPreferenceClick_Preference (IntPtr jnienv, IntPtr native__this, IntPtr native_preference)
		{
			ColorPickerPreference self = Java.Lang.Object.GetObject<ColorPickerPreference> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Preferences.Preference preference = Java.Lang.Object.GetObject<global::Android.Preferences.Preference> (native_preference, JniHandleOwnership.DoNotTransfer);
			return self.OnPreferenceClick (preference);
		}

		[Register ("onPreferenceClick", "(Landroid/preference/Preference;)Z", "GetOnPreferenceClick_PreferenceHandler")]
		public virtual unsafe bool OnPreferenceClick (global::Android.Preferences.Preference preference)
		{
			if (id_onPreferenceClick_Preference == IntPtr.Zero)
			{
				id_onPreferenceClick_Preference = JNIEnv.GetMethodID (class_ref, "onPreferenceClick", "(Landroid/preference/Preference;)Z");
			}

			JValue* args = stackalloc JValue[1];
			args[0] = new JValue (preference);
			if (GetType () == ThresholdType)
			{
				return JNIEnv.CallBooleanMethod (Handle, id_onPreferenceClick_Preference, args);
			}

			return JNIEnv.CallNonvirtualBooleanMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "onPreferenceClick", "(Landroid/preference/Preference;)Z"), args);
		}

		static Delegate GetSetAlphaSliderEnabled_ZHandler ()
		{
			if (cb_setAlphaSliderEnabled_Z == null)
			{
				cb_setAlphaSliderEnabled_Z = JNINativeWrapper.CreateDelegate (new Action<IntPtr, IntPtr, bool> (n_SetAlphaSliderEnabled_Z));
			}

			return cb_setAlphaSliderEnabled_Z;
		}

		static void n_SetAlphaSliderEnabled_Z (IntPtr jnienv, IntPtr native__this, bool enabled)
		{
			Java.Lang.Object.GetObject<ColorPickerPreference> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).SetAlphaSliderEnabled (enabled);
		}

		[Register ("setAlphaSliderEnabled", "(Z)V", "GetSetAlphaSliderEnabled_ZHandler")]
		public virtual unsafe void SetAlphaSliderEnabled (bool enabled)
		{
			if (id_setAlphaSliderEnabled_Z == IntPtr.Zero)
			{
				id_setAlphaSliderEnabled_Z = JNIEnv.GetMethodID (class_ref, "setAlphaSliderEnabled", "(Z)V");
			}

			JValue* args = stackalloc JValue[1];
			args[0] = new JValue (enabled);
			if (GetType () == ThresholdType)
			{
				JNIEnv.CallVoidMethod (Handle, id_setAlphaSliderEnabled_Z, args);
				return;
			}

			JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setAlphaSliderEnabled", "(Z)V"), args);
		}

		static Delegate GetSetHexValueEnabled_ZHandler ()
		{
			if (cb_setHexValueEnabled_Z == null)
			{
				cb_setHexValueEnabled_Z = JNINativeWrapper.CreateDelegate (new Action<IntPtr, IntPtr, bool> (n_SetHexValueEnabled_Z));
			}

			return cb_setHexValueEnabled_Z;
		}

		static void n_SetHexValueEnabled_Z (IntPtr jnienv, IntPtr native__this, bool enabled)
		{
			Java.Lang.Object.GetObject<ColorPickerPreference> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).SetHexValueEnabled (enabled);
		}

		[Register ("setHexValueEnabled", "(Z)V", "GetSetHexValueEnabled_ZHandler")]
		public virtual unsafe void SetHexValueEnabled (bool enabled)
		{
			if (id_setHexValueEnabled_Z == IntPtr.Zero)
			{
				id_setHexValueEnabled_Z = JNIEnv.GetMethodID (class_ref, "setHexValueEnabled", "(Z)V");
			}

			JValue* args = stackalloc JValue[1];
			args[0] = new JValue (enabled);
			if (GetType () == ThresholdType)
			{
				JNIEnv.CallVoidMethod (Handle, id_setHexValueEnabled_Z, args);
				return;
			}

			JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setHexValueEnabled", "(Z)V"), args);
		}

		static Delegate GetShowDialog_BundleHandler ()
		{
			if (cb_showDialog_Bundle == null)
			{
				cb_showDialog_Bundle = JNINativeWrapper.CreateDelegate (new Action<IntPtr, IntPtr, IntPtr> (n_ShowDialog_Bundle));
			}

			return cb_showDialog_Bundle;
		}

		static void n_ShowDialog_Bundle (IntPtr jnienv, IntPtr native__this, IntPtr native_state)
		{
			ColorPickerPreference self = Java.Lang.Object.GetObject<ColorPickerPreference> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.OS.Bundle state = Java.Lang.Object.GetObject<global::Android.OS.Bundle> (native_state, JniHandleOwnership.DoNotTransfer);
			self.ShowDialog (state);
		}

		[Register ("showDialog", "(Landroid/os/Bundle;)V", "GetShowDialog_BundleHandler")]
		protected virtual unsafe void ShowDialog (global::Android.OS.Bundle state)
		{
			if (id_showDialog_Bundle == IntPtr.Zero)
			{
				id_showDialog_Bundle = JNIEnv.GetMethodID (class_ref, "showDialog", "(Landroid/os/Bundle;)V");
			}

			JValue* args = stackalloc JValue[1];
			args[0] = new JValue (state);
			if (GetType () == ThresholdType)
			{
				JNIEnv.CallVoidMethod (Handle, id_showDialog_Bundle, args);
				return;
			}

			JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "showDialog", "(Landroid/os/Bundle;)V"), args);
		}

		/// <summary>
		/// Wraps the Java nested SavedState class. It declares its own java_class_handle, class_ref
		/// and constructor IDs, which hide the outer class's members of the same names inside this
		/// type.
		/// </summary>
		[Register ("net/brarorel/preference/colorpicker/ColorPickerPreference$SavedState", DoNotGenerateAcw = true)]
		public class SavedState : global::Android.Preferences.Preference.BaseSavedState
		{
			static IntPtr CREATOR_jfieldId;
			internal static IntPtr java_class_handle;
			static IntPtr id_ctor_Parcelable;
			static IntPtr id_ctor_Parcel;

			/// <summary>
			/// Exposes the Java static CREATOR field; only the field ID is cached, and the field
			/// value is read from Java on every get.
			/// </summary>
			[Register ("CREATOR")]
			public static global::Android.OS.IParcelableCreator Creator
			{
				get
				{
					if (CREATOR_jfieldId == IntPtr.Zero)
					{
						CREATOR_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "CREATOR", "Landroid/os/Parcelable$Creator;");
					}

					// GetStaticObjectField returns a new local reference, and TransferLocalRef
					// lets the returned wrapper take it over.
					return Java.Lang.Object.GetObject<global::Android.OS.IParcelableCreator> (JNIEnv.GetStaticObjectField (class_ref, CREATOR_jfieldId), JniHandleOwnership.TransferLocalRef);
				}
			}

			internal static IntPtr class_ref
			{
				get { return JNIEnv.FindClass ("net/brarorel/preference/colorpicker/ColorPickerPreference$SavedState", ref java_class_handle); }
			}

			protected override IntPtr ThresholdClass
			{
				get { return class_ref; }
			}

			protected override Type ThresholdType
			{
				get { return typeof (SavedState); }
			}

			protected SavedState (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			/// <summary>
			/// Wraps a parent state object, following the same existing-handle, subclass and
			/// exact-type paths as the outer constructors.
			/// </summary>
			[Register (".ctor", "(Landroid/os/Parcelable;)V", "")]
			public unsafe SavedState (global::Android.OS.IParcelable superState) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				if (Handle != IntPtr.Zero)
				{
					return;
				}

				JValue* args = stackalloc JValue[1];
				args[0] = new JValue (superState);
				if (GetType () != typeof (SavedState))
				{
					SetHandle (JNIEnv.StartCreateInstance (GetType (), "(Landroid/os/Parcelable;)V", args), JniHandleOwnership.TransferLocalRef);
					JNIEnv.FinishCreateInstance (Handle, "(Landroid/os/Parcelable;)V", args);
					return;
				}

				if (id_ctor_Parcelable == IntPtr.Zero)
				{
					id_ctor_Parcelable = JNIEnv.GetMethodID (class_ref, "<init>", "(Landroid/os/Parcelable;)V");
				}

				SetHandle (JNIEnv.StartCreateInstance (class_ref, id_ctor_Parcelable, args), JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Parcelable, args);
			}

			/// <summary>
			/// Rebuilds the state from a Parcel through the Java (Parcel) constructor, using the
			/// same three paths.
			/// </summary>
			[Register (".ctor", "(Landroid/os/Parcel;)V", "")]
			public unsafe SavedState (global::Android.OS.Parcel source) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				if (Handle != IntPtr.Zero)
				{
					return;
				}

				JValue* args = stackalloc JValue[1];
				args[0] = new JValue (source);
				if (GetType () != typeof (SavedState))
				{
					SetHandle (JNIEnv.StartCreateInstance (GetType (), "(Landroid/os/Parcel;)V", args), JniHandleOwnership.TransferLocalRef);
					JNIEnv.FinishCreateInstance (Handle, "(Landroid/os/Parcel;)V", args);
					return;
				}

				if (id_ctor_Parcel == IntPtr.Zero)
				{
					id_ctor_Parcel = JNIEnv.GetMethodID (class_ref, "<init>", "(Landroid/os/Parcel;)V");
				}

				SetHandle (JNIEnv.StartCreateInstance (class_ref, id_ctor_Parcel, args), JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Parcel, args);
			}
		}
	}

}
