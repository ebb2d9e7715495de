/*
 * Drives the colour picker preference end to end: Create builds a preference from an attribute
 * set, a click opens its dialog, TopDialog and Type reach into the dialog's views, and a dialog
 * button either commits or discards the colour. Committed colours go to the default shared
 * preferences under the preference's key, so each test uses its own key to keep stored values
 * apart. The last test checks the static conversions between hex text and colour ints on their
 * own.
 */
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Preferences;
using Android.Util;
using Android.Widget;
using Net.Brarorel.Preference.Colorpicker;
using Xunit;

namespace ColorPicker.Tests
{
	public class ColorPickerPreferenceTests
	{
		/// <summary>The app's data folder (Environment.SpecialFolder.Personal), new for the run.</summary>
		[System.Runtime.CompilerServices.ModuleInitializer]
		internal static void Init () => System.Environment.SetEnvironmentVariable ("XDG_DOCUMENTS_DIR", System.IO.Directory.CreateDirectory (System.IO.Path.Combine (System.IO.Path.GetTempPath (), "colorpicker-test-" + System.Guid.NewGuid ().ToString ("N"))).FullName);

		/// <summary>
		/// Every preference starts from red with the hex field on; only the key and whether the
		/// alpha slider is offered change between tests.
		/// </summary>
		static ColorPickerPreference Create (string key, bool alphaSlider)
		{
			var attrs = new AttributeSet (new Dictionary<string, string> { ["key"] = key, ["defaultValue"] = "#FF0000", ["alphaSlider"] = alphaSlider.ToString (), ["hexValue"] = "true" });
			return new ColorPickerPreference (Application.Context, attrs);
		}

		/// <summary>
		/// The most recently shown dialog; LINQ's Last throws when no dialog is showing, so use it
		/// only after a click or a restore has opened one.
		/// </summary>
		static Dialog TopDialog => Dialog.Showing.Last ();

		static void Type (Dialog dialog, string id, string text) => ((EditText) dialog.ContentView.FindViewByIdName (id)).Text = text;

		[Fact]
		public void ClickPickAndSaveAColour ()
		{
			var preference = Create ("pickerTrackColor", true);
			// With the alpha slider on, the red default reads back in eight-digit form with an
			// opaque alpha.
			Assert.Equal ("#FFFF0000", preference.Widget);

			preference.PerformClick ();
			var dialog = TopDialog;
			Assert.IsType<ColorPickerDialog> (dialog);
			Type (dialog, "hex", "#8000FF00");
			dialog.PerformButton (DialogButtonType.Positive);

			Assert.False (dialog.IsShowing);
			// The unchecked cast keeps the bit pattern: 0x8000FF00 is above int.MaxValue, so it is
			// stored as a negative int carrying alpha 0x80 and green 0xFF.
			Assert.Equal (unchecked ((int) 0x8000FF00), PreferenceManager.GetDefaultSharedPreferences (Application.Context).GetInt ("pickerTrackColor", 0));
			// A fresh preference with the same key shows the saved value, not its red default.
			Assert.Equal ("#8000FF00", Create ("pickerTrackColor", true).Widget);
		}

		[Fact]
		public void WithoutAlphaSliderTheColourIsOpaqueAndCancelKeepsIt ()
		{
			var preference = Create ("pickerRouteColor", false);
			preference.PerformClick ();
			Assert.Equal (Android.Views.ViewStates.Gone, TopDialog.ContentView.FindViewByIdName ("alpha").Visibility);
			((SeekBar) TopDialog.ContentView.FindViewByIdName ("hue")).Progress = 240;
			// Moving the hue from red's 0 to 240 gives blue, and without the alpha slider the
			// field shows six digits.
			Assert.Equal ("#0000FF", ((EditText) TopDialog.ContentView.FindViewByIdName ("hex")).Text);
			TopDialog.PerformButton (DialogButtonType.Negative);
			Assert.False (PreferenceManager.GetDefaultSharedPreferences (Application.Context).Contains ("pickerRouteColor"));

			preference.PerformClick ();
			((SeekBar) TopDialog.ContentView.FindViewByIdName ("hue")).Progress = 240;
			TopDialog.PerformButton (DialogButtonType.Positive);
			// Saved without the alpha slider, the colour gets a full 0xFF alpha.
			Assert.Equal (unchecked ((int) 0xFF0000FF), PreferenceManager.GetDefaultSharedPreferences (Application.Context).GetInt ("pickerRouteColor", 0));
		}

		[Fact]
		public void AnOpenDialogSurvivesSaveAndRestore ()
		{
			var preference = Create ("pickerHudColor", true);
			var closed = new Bundle ();
			preference.SaveHierarchyState (closed);
			Assert.False (closed.ContainsKey ("pickerHudColor"));

			preference.PerformClick ();
			Type (TopDialog, "hex", "#40123456");
			var state = new Bundle ();
			preference.SaveHierarchyState (state);
			TopDialog.Dismiss ();

			var restored = Create ("pickerHudColor", true);
			// Restoring state saved while the dialog was open shows the dialog again with the
			// typed text, even on a new preference object.
			restored.RestoreHierarchyState (state);
			Assert.Equal ("#40123456", ((EditText) TopDialog.ContentView.FindViewByIdName ("hex")).Text);
			TopDialog.PerformButton (DialogButtonType.Positive);
			Assert.Equal ("#40123456", restored.Widget);
		}

		[Fact]
		public void ConversionsBetweenTextAndColour ()
		{
			Assert.Equal ("#80FF8000", ColorPickerPreference.ConvertToARGB (unchecked ((int) 0x80FF8000)));
			Assert.Equal ("#FF8000", ColorPickerPreference.ConvertToRGB (unchecked ((int) 0x80FF8000)));
			Assert.Equal (unchecked ((int) 0x80FF8000), ColorPickerPreference.ConvertToColorInt ("#80FF8000"));
			Assert.Equal (unchecked ((int) 0xFFFF8000), ColorPickerPreference.ConvertToColorInt ("#FF8000"));
			// Four digits are neither six nor eight, so this is rejected just like text that is
			// not hex at all.
			Assert.Throws<Java.Lang.IllegalArgumentException> (() => ColorPickerPreference.ConvertToColorInt ("#FF80"));
			Assert.Throws<Java.Lang.IllegalArgumentException> (() => ColorPickerPreference.ConvertToColorInt ("not a colour"));
		}
	}
}
