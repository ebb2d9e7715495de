// Stand-in for the colour picker library's Java side (net/brarorel/preference/colorpicker/…), a
// small working replacement: the preference persists its colour as an int under its key and shows
// it; a click shows the picker dialog (a hue slider, the alpha slider when enabled, hex entry when
// enabled); the colour chosen with OK reaches onColorChanged and is saved; an open dialog
// survives a save/restore of the preference's state.
using System;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Preferences;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace net.brarorel.preference.colorpicker
{
	public class ColorPickerPreference : JavaObject
	{
		const string SavedStateClass = "net/brarorel/preference/colorpicker/ColorPickerPreference$SavedState";
		int value = unchecked ((int) 0xFF000000);
		bool alphaSliderEnabled, hexValueEnabled;
		ColorPickerDialog dialog;

		Preference Preference => As<Preference> ();

		public void init (Context context) => init (context, null);

		public void init (Context context, IAttributeSet attrs, int defStyle) => init (context, attrs);

		public void init (Context context, IAttributeSet attrs)
		{
			Preference.Init (context, attrs);
			Preference.OnPreferenceClickListener = As<Preference.IOnPreferenceClickListener> ();
			alphaSliderEnabled = attrs?.GetAttributeBooleanValue (null, "alphaSlider", false) ?? false;
			hexValueEnabled = attrs?.GetAttributeBooleanValue (null, "hexValue", false) ?? false;
			var defaultValue = Preference.DefaultValue;
			if (defaultValue != null && defaultValue.StartsWith ("#"))
				value = convertToColorInt (defaultValue);
			else if (int.TryParse (defaultValue, out var number))
				value = number;
			if (Preference.Key != null)
				value = Preference.GetPersistedInt (value);
			Preference.Widget = convertToARGB (value);
		}

		public bool onPreferenceClick (Preference preference)
		{
			Call ("showDialog", "(Landroid/os/Bundle;)V", new object [] { null });
			return false;
		}

		public void showDialog (Bundle state)
		{
			dialog = (ColorPickerDialog) JavaSide.New ("net/brarorel/preference/colorpicker/ColorPickerDialog", "(Landroid/content/Context;I)V", Preference.Context, value);
			dialog.setOnColorChangedListener (this);
			dialog.setAlphaSliderVisible (alphaSliderEnabled);
			dialog.setHexValueEnabled (hexValueEnabled);
			if (state != null)
				dialog.onRestoreInstanceState (state);
			dialog.show ();
		}

		public void onColorChanged (int color)
		{
			value = color;
			if (Preference.Key != null)
				Preference.PersistInt (color);
			Preference.Widget = convertToARGB (color);
		}

		public void setAlphaSliderEnabled (bool enabled) => alphaSliderEnabled = enabled;

		public void setHexValueEnabled (bool enabled) => hexValueEnabled = enabled;

		public object onSaveInstanceState ()
		{
			var superState = Preference.OnSaveInstanceState ();
			if (dialog == null || !dialog.isShowing ())
				return superState;
			var state = JavaSide.New (SavedStateClass, "(Landroid/os/Parcelable;)V", superState);
			state.Set ("dialogBundle", dialog.onSaveInstanceState ());
			return state;
		}

		public void onRestoreInstanceState (JavaObject state)
		{
			if (!(state is SavedState)) {
				Preference.OnRestoreInstanceState (state.As<IParcelable> ());
				return;
			}
			Preference.OnRestoreInstanceState (state.Get<IParcelable> ("superState"));
			Call ("showDialog", "(Landroid/os/Bundle;)V", state.Get<Bundle> ("dialogBundle"));
		}

		public static string convertToARGB (int color) => "#" + ((uint) color).ToString ("X8");

		public static string convertToRGB (int color) => "#" + (color & 0xFFFFFF).ToString ("X6");

		public static int convertToColorInt (string argb) => Color.Parse (argb);

		public class SavedState : JavaObject
		{
			public static readonly IParcelableCreator CREATOR = new Creator ();

			public void init (IParcelable superState) => Set ("superState", superState);

			public void init (Parcel source)
			{
				Set ("superState", source.ReadValue ());
				Set ("dialogBundle", source.ReadValue ());
			}

			public void writeToParcel (Parcel dest, int flags)
			{
				dest.WriteValue (Get<Java.Lang.Object> ("superState"));
				dest.WriteValue (Get<Bundle> ("dialogBundle"));
			}

			sealed class Creator : Java.Lang.Object, IParcelableCreator
			{
				public Java.Lang.Object CreateFromParcel (Parcel source) => JavaSide.New (SavedStateClass, "(Landroid/os/Parcel;)V", source).As<Java.Lang.Object> ();
			}
		}
	}

	public class ColorPickerDialog : JavaObject
	{
		int color;
		JavaObject listener;
		bool alphaSliderVisible, hexValueEnabled, updating;
		SeekBar hue, alpha;
		EditText hex;

		Dialog Dialog => As<Dialog> ();

		public void init (Context context, int initialColor)
		{
			color = initialColor;
			Dialog.Context = context;
			var content = new LinearLayout (context);
			content.AddView (hue = new SeekBar (context) { IdName = "hue", Max = 359 });
			content.AddView (alpha = new SeekBar (context) { IdName = "alpha", Max = 255 });
			content.AddView (hex = new EditText (context) { IdName = "hex" });
			hue.ProgressChanged += (sender, e) => Update ((int) (color & 0xFF000000) | FromHue (e.Progress));
			alpha.ProgressChanged += (sender, e) => Update (e.Progress << 24 | (color & 0xFFFFFF));
			hex.TextChanged += (sender, e) => {
				try {
					Update (ColorPickerPreference.convertToColorInt (hex.Text));
				} catch (Java.Lang.IllegalArgumentException) {
					// Not a colour (yet): the colour stays as it was.
				}
			};
			Dialog.SetContentView (content);
			Dialog.SetButton (DialogButtonType.Positive, "OK", () => listener?.Call ("onColorChanged", "(I)V", color));
			Dialog.SetButton (DialogButtonType.Negative, "Cancel", null);
			Refresh ();
		}

		public void setOnColorChangedListener (JavaObject value) => listener = value;

		public void setAlphaSliderVisible (bool visible)
		{
			alphaSliderVisible = visible;
			Refresh ();
		}

		public void setHexValueEnabled (bool enabled)
		{
			hexValueEnabled = enabled;
			Refresh ();
		}

		public void show () => Dialog.Show ();

		public bool isShowing () => Dialog.IsShowing;

		public Bundle onSaveInstanceState ()
		{
			var state = new Bundle ();
			state.PutInt ("color", color);
			return state;
		}

		public void onRestoreInstanceState (Bundle state)
		{
			Update (state.GetInt ("color", color));
		}

		void Update (int value)
		{
			if (updating)
				return;
			color = alphaSliderVisible ? value : value | unchecked ((int) 0xFF000000);
			Refresh ();
		}

		void Refresh ()
		{
			updating = true;
			alpha.Progress = (color >> 24) & 0xFF;
			alpha.Visibility = alphaSliderVisible ? ViewStates.Visible : ViewStates.Gone;
			hex.Visibility = hexValueEnabled ? ViewStates.Visible : ViewStates.Gone;
			hex.Text = alphaSliderVisible ? ColorPickerPreference.convertToARGB (color) : ColorPickerPreference.convertToRGB (color);
			updating = false;
		}

		/// <summary>The fully saturated, full-value colour of a hue in degrees.</summary>
		static int FromHue (int degrees)
		{
			var x = 1 - Math.Abs (degrees / 60f % 2 - 1);
			var (r, g, b) = (degrees / 60) switch { 0 => (1f, x, 0f), 1 => (x, 1f, 0f), 2 => (0f, 1f, x), 3 => (0f, x, 1f), 4 => (x, 0f, 1f), _ => (1f, 0f, x) };
			return (int) (r * 255 + 0.5f) << 16 | (int) (g * 255 + 0.5f) << 8 | (int) (b * 255 + 0.5f);
		}
	}
}
