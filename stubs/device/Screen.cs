// What the phone shows: the top activity and its visible views by id name with their text and
// state, the dialog on top, toasts, notifications, pages opened in the browser, and what the map
// engine holds.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace Device
{
	public static class Screen
	{
		/// <summary>Waits until the UI thread has been idle for a while (at least the given seconds).</summary>
		public static void Settle (double seconds)
		{
			var end = DateTime.UtcNow.AddSeconds (seconds);
			int quiet = 0;
			for (int i = 0; i < 300 && (quiet < 5 || DateTime.UtcNow < end); i++) {
				var done = new ManualResetEventSlim ();
				Looper.Post (done.Set);
				done.Wait (2000);
				// Android's Looper has no Idle flag; here the stub's one is read after each posted
				// no-op, and five idle reads in a row end the wait once the given seconds have
				// passed.
				quiet = Looper.Idle ? quiet + 1 : 0;
				Thread.Sleep (100);
			}
		}

		public static string Text ()
		{
			var done = new ManualResetEventSlim ();
			var text = new System.IO.StringWriter ();
			Looper.Post (() => {
				try {
					Write (text);
				} finally {
					done.Set ();
				}
			});
			done.Wait ();
			return text.ToString ();
		}

		static void Write (System.IO.TextWriter Console)
		{
			Console.WriteLine ("---");
			var activity = Activity.Stack.LastOrDefault ();
			Console.WriteLine ("activity: " + (activity == null ? "(none)" : activity.GetType ().FullName));
			if (activity?.ContentView != null)
				Views (Console, activity.ContentView, "  ");
			foreach (var dialog in Dialog.Showing) {
				Console.WriteLine ("dialog: " + (dialog.Title ?? "") + (dialog.Message != null ? " | " + Line (dialog.Message) : ""));
				if (dialog.ContentView != null)
					Views (Console, dialog.ContentView, "  ");
				foreach (var button in dialog.Buttons)
					Console.WriteLine ($"  button {button.Key.ToString ().ToLowerInvariant ()}: {button.Value.Text}");
			}
			// Android keeps no list of the toasts it has shown; the stub's Toast.Shown is read and
			// emptied here, so each toast is printed once.
			lock (Toast.Shown) {
				foreach (var toast in Toast.Shown)
					Console.WriteLine ("toast: " + toast);
				Toast.Shown.Clear ();
			}
			lock (Looper.Crashes) {
				foreach (var crash in Looper.Crashes)
					Console.WriteLine ("crash: " + crash.GetType ().Name + ": " + crash.Message);
				Looper.Crashes.Clear ();
			}
			foreach (var notification in ((DownloadManager) Application.Context.GetSystemService (Android.Content.Context.DownloadService)).Notifications)
				Console.WriteLine ($"notification: downloading {notification.Title} {notification.Percent}%");
			if (Com.Getpebble.Android.Kit.PebbleKit.LastMessage != null)
				Console.WriteLine ("watch: " + Com.Getpebble.Android.Kit.PebbleKit.LastMessage);
			lock (Activity.Browsed) {
				foreach (var page in Activity.Browsed)
					Console.WriteLine ("browser: " + page);
				Activity.Browsed.Clear ();
			}
		}

		/// <summary>A view's id name; a list or text without one goes by its kind.</summary>
		public static string Name (View view) => view.IdName ?? view.ContentDescription ?? (view is ListView ? "list" : view is EditText ? "edit" : view is TextView ? "text" : view is Artifex.MuPdf.MuPDFReaderView ? "pdf" : null);

		static string Line (string text) => (text ?? "").Replace ("\n", "\\n");

		static void Views (System.IO.TextWriter Console, View view, string indent)
		{
			if (view.Visibility != ViewStates.Visible)
				return;
			if (Name (view) != null)
				Console.WriteLine (indent + Name (view) + " " + Describe (view));
			if (view is US.Sollanex.ME.MapView)
				foreach (var line in ((us.sollanex.me.MapView) Android.Runtime.JavaSide.Object (view.Handle)).Describe ())
					Console.WriteLine (indent + "  " + line);
			if (view is ViewGroup group)
				for (int i = 0; i < group.ChildCount; i++)
					Views (Console, group.GetChildAt (i), indent);
		}

		static string Describe (View view)
		{
			var state = new List<string> { "[" + view.GetType ().Name + "]" };
			switch (view) {
			case Android.Preferences.PreferenceRow row:
				state.Add (string.Join (" | ", new [] { row.Preference.Title, row.Preference.Summary, row.Preference.Widget }.Where (t => !string.IsNullOrEmpty (t))));
				break;
			case CompoundButton check:
				state.Add ((check.Checked ? "[x] " : "[ ] ") + check.Text);
				break;
			case TextView text:
				state.Add ("\"" + Line (text.Text) + "\"");
				if (text.Error != null)
					state.Add ("error: " + text.Error);
				if (text.SingleLine)
					state.Add ("(single line)");
				if ((text as EditText)?.IsPassword == true)
					state.Add ("(password)");
				if (text.TextColor.ToArgb () != 0)
					state.Add ($"colour #{text.TextColor.ToArgb () & 0xFFFFFF:X6}");
				break;
			case ProgressBar progress:
				state.Add (progress.Progress + "/" + progress.Max);
				break;
			case Android.Webkit.WebView web:
				state.Add (web.Url);
				break;
			case Android.Gms.Maps.MapView google:
				state.Add ($"map type {google.Map.MapType} at {google.Map.Target?.Latitude:0.####},{google.Map.Target?.Longitude:0.####} zoom {google.Map.Zoom} polygons {google.Map.Polygons.Count}");
				break;
			case Artifex.MuPdf.MuPDFReaderView pdf when pdf.Adapter != null:
				state.Add ($"pdf {pdf.Adapter.Core.Path} page {pdf.Page + 1}/{pdf.Adapter.Core.CountPages ()}");
				break;
			case ImageView image when image.Bitmap != null:
				// An Android Bitmap holds only pixels; the stub's one records the texts drawn on
				// it and its strokes, and those are printed in place of an image.
				state.Add ((image.Bitmap.Texts.Count > 0 ? string.Join (" / ", image.Bitmap.Texts.Distinct ()) + " " : "") + "strokes " + image.Bitmap.Strokes);
				break;
			case ImageView image when image.ImageResource != 0:
				state.Add (view.Context.Resources.GetResourceEntryName (image.ImageResource));
				break;
			case ListView list when list.Adapter != null:
				state.Add (string.Join (" | ", Enumerable.Range (0, list.Adapter.Count).Select (i => i + ": " + Line (list.Adapter.GetItem (i)?.ToString ()))));
				break;
			}
			if (!view.Enabled)
				state.Add ("(disabled)");
			return string.Join (" ", state);
		}
	}
}
