/*
 * Binds the Java dialog class and its nested OnColorChangedListener interface, with calls going in
 * both directions. When managed code holds a Java listener, IOnColorChangedListenerInvoker wraps
 * it, and its OnColorChanged calls onColorChanged by JNI. When Java calls onColorChanged on a
 * listener written in managed code, the runtime gets n_OnColorChanged_I from
 * GetOnColorChanged_IHandler. That method finds the managed object and calls its OnColorChanged
 * with the same int. The Register strings tie these names together, so renaming a type, a method
 * or the assembly breaks the link.
 */
namespace Net.Brarorel.Preference.Colorpicker
{
	using System;

	using Android.Runtime;

	/// <summary>
	/// The colour picker dialog that ColorPickerPreference opens. The Java class must already
	/// exist in the app with this exact name; nothing on it is called from managed code.
	/// </summary>
	[Register ("net/brarorel/preference/colorpicker/ColorPickerDialog", DoNotGenerateAcw = true)]
	public class ColorPickerDialog : global::Android.App.Dialog
	{
		internal static IntPtr java_class_handle;

		internal static IntPtr class_ref
		{
			get { return JNIEnv.FindClass ("net/brarorel/preference/colorpicker/ColorPickerDialog", ref java_class_handle); }
		}

		protected override IntPtr ThresholdClass
		{
			get { return class_ref; }
		}

		protected override Type ThresholdType
		{
			get { return typeof (ColorPickerDialog); }
		}

		/// <summary>
		/// Protected and the only constructor, so managed code gets instances only by wrapping Java
		/// objects or through a subclass.
		/// </summary>
		protected ColorPickerDialog (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Told of the colour the user picked in the dialog.
		/// </summary>
		[Register ("net/brarorel/preference/colorpicker/ColorPickerDialog$OnColorChangedListener", "", "Net.Brarorel.Preference.Colorpicker.ColorPickerDialog/IOnColorChangedListenerInvoker")]
		public interface IOnColorChangedListener : IJavaObject
		{
			/// <summary>
			/// The third part names the handler method, then the type that declares it and its
			/// assembly, which is how the runtime finds them when a managed class implements the
			/// listener.
			/// </summary>
			[Register ("onColorChanged", "(I)V", "GetOnColorChanged_IHandler:Net.Brarorel.Preference.Colorpicker.ColorPickerDialog/IOnColorChangedListenerInvoker, NetBrarorelPreferenceColorpicker")]
			void OnColorChanged (int color);
		}

		/// <summary>
		/// Wraps a Java object that implements OnColorChangedListener, so managed code can call it.
		/// </summary>
		[Register ("net/brarorel/preference/colorpicker/ColorPickerDialog$OnColorChangedListener", DoNotGenerateAcw = true)]
		internal class IOnColorChangedListenerInvoker : global::Java.Lang.Object, IOnColorChangedListener
		{
			static IntPtr java_class_ref = JNIEnv.FindClass ("net/brarorel/preference/colorpicker/ColorPickerDialog$OnColorChangedListener");
			static Delegate cb_onColorChanged_I;
			/// <summary>
			/// The wrapped object's own class, held as a global reference. It is taken in the
			/// constructor so it stays valid across calls, and it is released in Dispose.
			/// </summary>
			IntPtr class_ref;
			IntPtr id_onColorChanged_I;

			public IOnColorChangedListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
				this.class_ref = JNIEnv.NewGlobalRef (local_ref);
				JNIEnv.DeleteLocalRef (local_ref);
			}

			protected override IntPtr ThresholdClass
			{
				get { return class_ref; }
			}

			protected override Type ThresholdType
			{
				get { return typeof (IOnColorChangedListenerInvoker); }
			}

			static IntPtr Validate (IntPtr handle)
			{
				if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				{
					throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.", JNIEnv.GetClassNameFromInstance (handle), "net.brarorel.preference.colorpicker.ColorPickerDialog.OnColorChangedListener"));
				}

				return handle;
			}

			protected override void Dispose (bool disposing)
			{
				if (this.class_ref != IntPtr.Zero)
				{
					JNIEnv.DeleteGlobalRef (this.class_ref);
				}

				this.class_ref = IntPtr.Zero;
				base.Dispose (disposing);
			}

			static Delegate GetOnColorChanged_IHandler ()
			{
				if (cb_onColorChanged_I == null)
				{
					// Made once and kept in a static field, so every registration gets the same
					// delegate.
					cb_onColorChanged_I = JNINativeWrapper.CreateDelegate (new Action<IntPtr, IntPtr, int> (n_OnColorChanged_I));
				}

				return cb_onColorChanged_I;
			}

			static void n_OnColorChanged_I (IntPtr jnienv, IntPtr native__this, int color)
			{
				// DoNotTransfer is used because native__this belongs to the JNI call; color is
				// passed through unchanged.
				Java.Lang.Object.GetObject<IOnColorChangedListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).OnColorChanged (color);
			}

			public unsafe void OnColorChanged (int color)
			{
				if (id_onColorChanged_I == IntPtr.Zero)
				{
					id_onColorChanged_I = JNIEnv.GetMethodID (class_ref, "onColorChanged", "(I)V");
				}

				JValue* args = stackalloc JValue[1];
				args[0] = new JValue (color);
				JNIEnv.CallVoidMethod (Handle, id_onColorChanged_I, args);
			}
		}
	}
}
