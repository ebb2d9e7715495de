// The device's commands, each run on the UI thread.
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace Device
{
	public static class Commands
	{
		public static bool Run (string line)
		{
			var words = line.Split (' ', 3, StringSplitOptions.RemoveEmptyEntries);
			Exception failure = null;
			bool known = true;
			var done = new ManualResetEventSlim ();
			// Android's Looper has no Post method, since posting goes through a Handler; here a
			// static Post queues the action on the stub's UI thread.
			Looper.Post (() => {
				try {
					known = Execute (words);
				} catch (Exception e) {
					failure = e;
				} finally {
					done.Set ();
				}
			});
			done.Wait ();
			if (failure != null)
				throw failure;
			return known;
		}

		static double Number (string text) => double.Parse (text, CultureInfo.InvariantCulture);

		/// <summary>Where the finger is on the map during a long press.</summary>
		static PointF pressed;

		/// <summary>The view of that id name (the nth of them, from 0): on the dialog on top, else on the top activity.</summary>
		static View Find (string id, int nth = 0)
		{
			var roots = Dialog.Showing.Reverse ().Select (d => d.ContentView).Append (Activity.Stack.LastOrDefault ()?.ContentView);
			return roots.Where (r => r != null).Select (r => r.Tree ().Where (v => Screen.Name (v) == id && Shown (v)).Skip (nth).FirstOrDefault ()).FirstOrDefault (v => v != null)
				?? throw new Exception ("no view " + id + " on the screen");
		}

		static bool Shown (View view)
		{
			for (var v = view; v != null; v = v.Parent)
				if (v.Visibility != ViewStates.Visible)
					return false;
			return true;
		}

		static bool Execute (string[] words)
		{
			switch (words [0]) {
			case "tap" when words [1] == "notification":
				var downloads = (DownloadManager) Application.Context.GetSystemService (Context.DownloadService);
				downloads.ClickNotification (downloads.Notifications.First ().Id);
				return true;
			case "tap":
				var target = Find (words [1], words.Length > 2 ? int.Parse (words [2]) : 0);
				target.Tap (new PointF (target.Width / 2f, target.Height / 2f));
				return true;
			case "type":
				var field = (TextView) Find (words [1]);
				(field as EditText)?.Focus ();
				field.Text = words.Length > 2 ? words [2] : "";
				return true;
			case "pick":
				var view = Find (words [1]);
				if (view is ProgressBar bar)
					bar.Progress = int.Parse (words [2]);
				else if (view is ListView list)
					list.PerformItemClick (new TextView (view.Context) { Text = list.Adapter.GetItem (int.Parse (words [2])).ToString () }, int.Parse (words [2]), int.Parse (words [2]));
				else if (view is ExpandableListView rows)
					rows.GetChildAt (int.Parse (words [2])).Tap (new PointF ());
				return true;
			case "button":
				var dialog = Dialog.Showing.LastOrDefault () ?? throw new Exception ("no dialog on the screen");
				dialog.PerformButton ((DialogButtonType) Enum.Parse (typeof (DialogButtonType), words [1], true));
				return true;
			case "menu":
				var activity = Activity.Stack.Last ();
				var name = string.Join (" ", words.Skip (1));
				var items = activity.OptionsMenu ().Items;
				var item = items.Concat (items.Where (i => i.SubMenu != null).SelectMany (i => ((Menu) i.SubMenu).Items)).FirstOrDefault (i => i.IdName == name || i.TitleFormatted == name) ?? throw new Exception ("no menu item " + name);
				activity.SelectMenuItem (item);
				return true;
			case "back":
				var top = Dialog.Showing.LastOrDefault ();
				if (top != null)
					top.Dismiss ();
				else
					Activity.Back ();
				return true;
			case "location":
				var numbers = string.Join (" ", words.Skip (1)).Split (' ').Select (Number).ToArray ();
				var fix = new Android.Locations.Location ("gps") { Latitude = numbers [0], Longitude = numbers [1] };
				if (numbers.Length > 4)
					(fix.Altitude, fix.Speed, fix.Bearing) = (numbers [2], (float) numbers [3], (float) numbers [4]);
				if (numbers.Length > 5)
					fix.Accuracy = (float) numbers [5];
				Android.Gms.Location.LocationServices.Deliver (fix);
				return true;
			case "gps":
				Android.Locations.LocationManager.GpsEnabled = words [1] == "on";
				return true;
			case "longtap" when words.Length == 2:
				Find (words [1]).PerformLongClick ();
				return true;
			case "longtap":
			case "drag":
			case "release":
				var engineMap = (US.Sollanex.ME.MapView) Find (words [1]);
				var engine = (us.sollanex.me.MapView) Android.Runtime.JavaSide.Object (engineMap.Handle);
				var at = words.Length > 2 ? words [2].Split (' ').Select (Number).ToArray () : null;
				if (at != null)
					pressed = engine.PointForLocation (at [0], at [1]);
				if (words [0] == "longtap") {
					// Android's MotionEvent has no public constructor, because events come from
					// MotionEvent.Obtain; here one is made straight from only an action and a
					// point.
					engineMap.OnTouchEvent (new MotionEvent (MotionEventActions.Down, pressed));
					engineMap.OnLongPress (new MotionEvent (MotionEventActions.Down, pressed));
				} else
					engineMap.OnTouchEvent (new MotionEvent (words [0] == "drag" ? MotionEventActions.Move : MotionEventActions.Up, pressed));
				return true;
			case "pinch":
				var pinched = (US.Sollanex.ME.MapView) Find (words [1]);
				// Android builds a ScaleGestureDetector from a context and a listener; here it
				// takes the pinch factor itself, and OnScale and OnScaleEnd get it in place of a
				// real gesture.
				var gesture = new ScaleGestureDetector ((float) Number (words [2]));
				pinched.OnScale (gesture);
				pinched.OnScaleEnd (gesture);
				return true;
			case "tapmap":
				var parts = words [2].Split (' ');
				if (Find (words [1]) is Android.Gms.Maps.MapView google) {
					google.Map.PerformMapClick (new Android.Gms.Maps.Model.LatLng (Number (parts [0]), Number (parts [1])));
					return true;
				}
				var map = (US.Sollanex.ME.MapView) Find (words [1]);
				var point = ((us.sollanex.me.MapView) Android.Runtime.JavaSide.Object (map.Handle)).PointForLocation (Number (parts [0]), Number (parts [1]));
				map.OnTouchEvent (new MotionEvent (MotionEventActions.Down, point));
				map.OnTouchEvent (new MotionEvent (MotionEventActions.Up, point));
				return true;
			case "wait":
			case "screen":
				return true;
			}
			return false;
		}
	}
}
