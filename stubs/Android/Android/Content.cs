// Stand-in for Android.Content: the context and the shared preferences, which persist as JSON in
// shared_prefs/ of the app's data folder (Environment.SpecialFolder.Personal).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using Android.Runtime;

namespace Android.Content
{
	/// <summary>
	/// Broadcasts and preference changes are handed on through Android.OS.Looper.Post, and
	/// receivers sit in one static list shared by every context rather than one per context.
	/// </summary>
	public enum FileCreationMode
	{
		Private = 0,
	}

	public enum DialogButtonType
	{
		Positive = -1,
		Negative = -2,
		Neutral = -3,
	}

	public abstract class Context : Java.Lang.Object
	{
		public const string LayoutInflaterService = "layout_inflater";
		public const string DownloadService = "download";
		public const string LocationService = "location";
		public const string InputMethodService = "input_method";
		static readonly List<(BroadcastReceiver Receiver, IntentFilter Filter)> receivers = new List<(BroadcastReceiver, IntentFilter)> ();

		protected Context ()
		{
		}

		protected Context (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>The app's package, as its manifest names it.</summary>
		public static string Package { get; set; } = "evvilin";

		public string PackageName => Package;

		public Android.Content.PM.PackageManager PackageManager { get; } = new Android.Content.PM.PackageManager ();

		public virtual ISharedPreferences GetSharedPreferences (string name, FileCreationMode mode) => SharedPreferences.Open (name);

		public virtual Java.Lang.Object GetSystemService (string name) => name switch {
			LayoutInflaterService => Android.Views.LayoutInflater.From (this),
			DownloadService => Android.App.DownloadManager.Instance,
			LocationService => new Android.Locations.LocationManager (),
			Android.App.Application.WifiService => new Android.Net.Wifi.WifiManager (),
			InputMethodService => new Android.Views.InputMethods.InputMethodManager (),
			_ => null,
		};

		public ContentResolver ContentResolver { get; } = new ContentResolver ();

		public Android.Content.Res.Resources Resources { get; } = new Android.Content.Res.Resources ();

		public string GetString (int resId) => Resources.GetString (resId);

		/// <summary>
		/// The cache folder is not created here, while Android makes sure it exists before
		/// returning it.
		/// </summary>
		public Java.IO.File CacheDir => new Java.IO.File (System.IO.Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.Personal), "cache"));

		public virtual void StartActivity (Intent intent) => Android.App.Activity.Start (this, intent, -1);

		/// <summary>
		/// Always returns null here, even where Android would return the current sticky broadcast
		/// that matches the filter.
		/// </summary>
		public Intent RegisterReceiver (BroadcastReceiver receiver, IntentFilter filter)
		{
			lock (receivers)
				receivers.Add ((receiver, filter));
			return null;
		}

		public void UnregisterReceiver (BroadcastReceiver receiver)
		{
			lock (receivers)
				receivers.RemoveAll (r => r.Receiver == receiver);
		}

		/// <summary>Hands the intent to each receiver registered for its action, on the UI thread.</summary>
		public void SendBroadcast (Intent intent)
		{
			List<BroadcastReceiver> matching;
			lock (receivers)
				matching = receivers.Where (r => r.Filter.Actions.Contains (intent.Action)).Select (r => r.Receiver).ToList ();
			foreach (var receiver in matching)
				Android.OS.Looper.Post (() => receiver.OnReceive (this, intent));
		}
	}

	public class ContextWrapper : Context
	{
	}

	public abstract class BroadcastReceiver : Java.Lang.Object
	{
		public abstract void OnReceive (Context context, Intent intent);
	}

	public class IntentFilter : Java.Lang.Object
	{
		public IntentFilter (string action)
		{
			Actions.Add (action);
		}

		public List<string> Actions { get; } = new List<string> ();
	}

	public interface IDialogInterface : IJavaObject
	{
		void Dismiss ();
	}

	public interface IDialogInterfaceOnClickListener : IJavaObject
	{
		void OnClick (IDialogInterface dialog, int which);
	}

	public class DialogClickEventArgs : EventArgs
	{
		public DialogClickEventArgs (int which)
		{
			Which = which;
		}

		public int Which { get; }
	}

	public class ContentResolver : Java.Lang.Object
	{
	}

	[Flags]
	public enum ActivityFlags
	{
		GrantReadUriPermission = 0x1,
		NewTask = 0x10000000,
	}

	public class Intent : Java.Lang.Object
	{
		public const string ActionView = "android.intent.action.VIEW";
		public const string ActionSend = "android.intent.action.SEND";
		public const string ActionDial = "android.intent.action.DIAL";
		public const string ActionChooser = "android.intent.action.CHOOSER";
		public const string ExtraEmail = "android.intent.extra.EMAIL";
		public const string ExtraSubject = "android.intent.extra.SUBJECT";
		public const string ExtraText = "android.intent.extra.TEXT";
		public const string ExtraStream = "android.intent.extra.STREAM";
		public const string ExtraIntent = "android.intent.extra.INTENT";

		public Intent ()
		{
		}

		public Intent (Context packageContext, Type type)
		{
			Component = type;
		}

		public Intent (string action)
		{
			Action = action;
		}

		public Intent (string action, Android.Net.Uri uri)
		{
			Action = action;
			Data = uri;
		}

		readonly Dictionary<string, object> extras = new Dictionary<string, object> ();

		public Intent PutExtra (string name, long value)
		{
			extras [name] = value;
			return this;
		}

		public Intent PutExtra (string name, string value)
		{
			extras [name] = value;
			return this;
		}

		public string Type { get; private set; }

		public Intent SetType (string type)
		{
			Type = type;
			return this;
		}

		public Intent AddFlags (ActivityFlags flags)
		{
			Flags |= flags;
			return this;
		}

		public Intent PutExtra (string name, string[] value)
		{
			extras [name] = value;
			return this;
		}

		public Intent PutExtra (string name, Java.Lang.Object value)
		{
			extras [name] = value;
			return this;
		}

		/// <summary>The chooser that lets the user pick an app for the intent.</summary>
		public static Intent CreateChooser (Intent target, string title) => new Intent (ActionChooser).PutExtra (ExtraIntent, target).PutExtra ("title", title);

		/// <summary>
		/// Android's Intent.toString gives "Intent { act=... }", while here it is the data or the
		/// action, then each extra as its last name part, '=' and its value.
		/// </summary>
		public override string ToString () => (Data?.ToString () ?? Action) + string.Concat (extras.Select (e => " " + e.Key.Split ('.').Last () + "=" + (e.Value is string[] list ? string.Join (",", list) : e.Value)));

		public long GetLongExtra (string name, long defaultValue) => extras.TryGetValue (name, out var v) && v is long l ? l : defaultValue;

		public Java.Lang.Object GetParcelableExtra (string name) => extras.TryGetValue (name, out var v) ? v as Java.Lang.Object : null;

		public string GetStringExtra (string name) => extras.TryGetValue (name, out var v) ? v as string : null;

		public Type Component { get; private set; }
		public string Action { get; private set; }
		public Android.Net.Uri Data { get; private set; }
		public ActivityFlags Flags { get; private set; }

		public Intent SetAction (string action)
		{
			Action = action;
			return this;
		}

		public Intent SetData (Android.Net.Uri data)
		{
			Data = data;
			return this;
		}

		public Intent SetFlags (ActivityFlags flags)
		{
			Flags = flags;
			return this;
		}
	}

	public interface ISharedPreferences : IJavaObject
	{
		bool Contains (string key);
		int GetInt (string key, int defValue);
		string GetString (string key, string defValue);
		bool GetBoolean (string key, bool defValue);
		ISharedPreferencesEditor Edit ();
		void RegisterOnSharedPreferenceChangeListener (ISharedPreferencesOnSharedPreferenceChangeListener listener);
		void UnregisterOnSharedPreferenceChangeListener (ISharedPreferencesOnSharedPreferenceChangeListener listener);
	}

	public interface ISharedPreferencesEditor : IJavaObject
	{
		ISharedPreferencesEditor PutInt (string key, int value);
		ISharedPreferencesEditor PutString (string key, string value);
		ISharedPreferencesEditor PutBoolean (string key, bool value);
		ISharedPreferencesEditor PutFloat (string key, float value);
		ISharedPreferencesEditor Remove (string key);
		bool Commit ();
	}

	public interface ISharedPreferencesOnSharedPreferenceChangeListener : IJavaObject
	{
		void OnSharedPreferenceChanged (ISharedPreferences sharedPreferences, string key);
	}

	sealed class SharedPreferences : Java.Lang.Object, ISharedPreferences
	{
		static readonly Dictionary<string, SharedPreferences> open = new Dictionary<string, SharedPreferences> ();
		readonly string path;
		readonly Dictionary<string, JsonElement> values;
		/// <summary>
		/// Listeners are held by strong references here, while Android keeps them in a weak map, so
		/// there a listener that nothing else references can be collected.
		/// </summary>
		readonly HashSet<ISharedPreferencesOnSharedPreferenceChangeListener> listeners = new HashSet<ISharedPreferencesOnSharedPreferenceChangeListener> ();

		SharedPreferences (string path)
		{
			this.path = path;
			values = File.Exists (path) ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>> (File.ReadAllText (path)) : new Dictionary<string, JsonElement> ();
		}

		internal static SharedPreferences Open (string name)
		{
			var path = Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.Personal), "shared_prefs", name + ".json");
			lock (open) {
				if (!open.TryGetValue (path, out var prefs))
					open [path] = prefs = new SharedPreferences (path);
				return prefs;
			}
		}

		public bool Contains (string key)
		{
			lock (values)
				return values.ContainsKey (key);
		}

		/// <summary>
		/// A stored value that is not a number makes GetInt32 throw InvalidOperationException here,
		/// where Android throws ClassCastException.
		/// </summary>
		public int GetInt (string key, int defValue)
		{
			lock (values)
				return values.TryGetValue (key, out var v) ? v.GetInt32 () : defValue;
		}

		/// <summary>
		/// A stored value that is not a string gives defValue here, where Android throws
		/// ClassCastException, and GetBoolean does the same for a value that is not a boolean.
		/// </summary>
		public string GetString (string key, string defValue)
		{
			lock (values)
				return values.TryGetValue (key, out var v) && v.ValueKind == JsonValueKind.String ? v.GetString () : defValue;
		}

		public bool GetBoolean (string key, bool defValue)
		{
			lock (values)
				return values.TryGetValue (key, out var v) && (v.ValueKind == JsonValueKind.True || v.ValueKind == JsonValueKind.False) ? v.GetBoolean () : defValue;
		}

		public ISharedPreferencesEditor Edit () => new Editor (this);

		public void RegisterOnSharedPreferenceChangeListener (ISharedPreferencesOnSharedPreferenceChangeListener listener)
		{
			lock (listeners)
				listeners.Add (listener);
		}

		public void UnregisterOnSharedPreferenceChangeListener (ISharedPreferencesOnSharedPreferenceChangeListener listener)
		{
			lock (listeners)
				listeners.Remove (listener);
		}

		sealed class Editor : Java.Lang.Object, ISharedPreferencesEditor
		{
			readonly SharedPreferences prefs;
			readonly Dictionary<string, object> changes = new Dictionary<string, object> ();

			public Editor (SharedPreferences prefs)
			{
				this.prefs = prefs;
			}

			public ISharedPreferencesEditor PutInt (string key, int value) => Put (key, value);
			public ISharedPreferencesEditor PutString (string key, string value) => Put (key, value);
			public ISharedPreferencesEditor PutBoolean (string key, bool value) => Put (key, value);
			public ISharedPreferencesEditor PutFloat (string key, float value) => Put (key, value);
			public ISharedPreferencesEditor Remove (string key) => Put (key, null);

			ISharedPreferencesEditor Put (string key, object value)
			{
				changes [key] = value;
				return this;
			}

			public bool Commit ()
			{
				// Every key put or removed is reported to the listeners, even one whose value did
				// not change, unlike Android, which reports only the keys whose values it changed.
				lock (prefs.values) {
					foreach (var change in changes)
						if (change.Value == null)
							prefs.values.Remove (change.Key);
						else
							prefs.values [change.Key] = JsonSerializer.SerializeToElement (change.Value);
					Directory.CreateDirectory (Path.GetDirectoryName (prefs.path));
					File.WriteAllText (prefs.path, JsonSerializer.Serialize (prefs.values));
				}
				// Android tells the listeners on the UI thread.
				foreach (var key in changes.Keys)
					Android.OS.Looper.Post (() => {
						ISharedPreferencesOnSharedPreferenceChangeListener[] listeners;
						lock (prefs.listeners)
							listeners = prefs.listeners.ToArray ();
						foreach (var listener in listeners)
							listener.OnSharedPreferenceChanged (prefs, key);
					});
				return true;
			}
		}
	}
}
