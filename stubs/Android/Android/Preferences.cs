// Stand-in for Android.Preferences: a preference row keeps its key, title and summary, persists
// into the default shared preferences, and passes a click to its click listener. A Java subclass
// (a binding's stand-in) takes over onSaveInstanceState/onRestoreInstanceState where it has them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Preferences
{
	public static class PreferenceManager
	{
		/// <summary>
		/// The file name is fixed in this stub, where Android names the default preferences file
		/// after the app's package.
		/// </summary>
		public static ISharedPreferences GetDefaultSharedPreferences (Context context) => context.GetSharedPreferences ("default_preferences", FileCreationMode.Private);
	}

	public class Preference : Java.Lang.Object
	{
		internal const string AndroidNs = "http://schemas.android.com/apk/res/android";

		public Preference (Context context, IAttributeSet attrs)
		{
			Init (context, attrs);
		}

		public Preference (Context context) : this (context, null)
		{
		}

		protected Preference (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>The work of Java's Preference(Context, AttributeSet) constructor.</summary>
		internal void Init (Context context, IAttributeSet attrs)
		{
			Context = context;
			Key = attrs?.GetAttributeValue (AndroidNs, "key");
			Title = attrs?.GetAttributeValue (AndroidNs, "title");
			Summary = attrs?.GetAttributeValue (AndroidNs, "summary");
			DefaultValue = attrs?.GetAttributeValue (AndroidNs, "defaultValue");
		}

		public Context Context { get; private set; }
		public string Key { get; set; }
		public string Title { get; set; }
		public string Summary { get; set; }
		internal string DefaultValue { get; private set; }
		/// <summary>What the row shows at its end (a stand-in's widget, such as a colour).</summary>
		public string Widget { get; internal set; }
		public IOnPreferenceClickListener OnPreferenceClickListener { get; set; }

		public event EventHandler<PreferenceClickEventArgs> PreferenceClick;

		public int IconId { get; private set; }

		public void SetIcon (int iconResId) => IconId = iconResId;

		public void SetSummary (int summaryResId) => Summary = Context.Resources.GetString (summaryResId);

		/// <summary>What a tap on the row does when nothing else answers it.</summary>
		protected internal virtual void OnClick ()
		{
		}

		public class PreferenceClickEventArgs : EventArgs
		{
			public PreferenceClickEventArgs (bool handled, Preference preference)
			{
				Handled = handled;
				Preference = preference;
			}

			public bool Handled { get; set; }
			public Preference Preference { get; }
		}
		public ISharedPreferences SharedPreferences => PreferenceManager.GetDefaultSharedPreferences (Context);

		/// <summary>A tap on the row.</summary>
		public void PerformClick ()
		{
			// Here an attached PreferenceClick handler, or a listener that returns true, keeps
			// OnClick from running. Android's Preference calls onClick first on every tap and only
			// then asks the listener.
			if (PreferenceClick != null)
				PreferenceClick (this, new PreferenceClickEventArgs (true, this));
			else if (OnPreferenceClickListener == null || !OnPreferenceClickListener.OnPreferenceClick (this))
				OnClick ();
		}

		/// <summary>
		/// There is no check here that the preference has a key or is persistent, where Android
		/// then writes nothing and returns false, or the default when reading.
		/// </summary>
		protected internal bool PersistString (string value) => SharedPreferences.Edit ().PutString (Key, value).Commit ();

		protected internal string GetPersistedString (string defaultReturnValue) => SharedPreferences.GetString (Key, defaultReturnValue);

		protected internal bool PersistInt (int value) => SharedPreferences.Edit ().PutInt (Key, value).Commit ();

		protected internal int GetPersistedInt (int defaultReturnValue) => SharedPreferences.GetInt (Key, defaultReturnValue);

		public void SaveHierarchyState (Bundle container)
		{
			var state = JavaSide.Subclass (this, "onSaveInstanceState", "()Landroid/os/Parcelable;", out var saved) ? (IParcelable) JavaSide.Adapt (saved, typeof (IParcelable)) : OnSaveInstanceState ();
			if (state != AbsSavedState.EmptyState)
				container.PutParcelable (Key, state);
		}

		public void RestoreHierarchyState (Bundle container)
		{
			if (container.ContainsKey (Key) && !JavaSide.Subclass (this, "onRestoreInstanceState", "(Landroid/os/Parcelable;)V", out _, container.GetParcelable (Key)))
				OnRestoreInstanceState ((IParcelable) container.GetParcelable (Key));
		}

		protected internal virtual IParcelable OnSaveInstanceState () => AbsSavedState.EmptyState;

		protected internal virtual void OnRestoreInstanceState (IParcelable state)
		{
		}

		public interface IOnPreferenceClickListener : IJavaObject
		{
			bool OnPreferenceClick (Preference preference);
		}

		public class BaseSavedState : AbsSavedState
		{
			protected BaseSavedState (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}
		}
	}


	public class CheckBoxPreference : Preference
	{
		public CheckBoxPreference (Context context, IAttributeSet attrs) : base (context, attrs)
		{
			Widget = Checked ? "[x]" : "[ ]";
		}

		public bool Checked {
			get => SharedPreferences.GetBoolean (Key, DefaultValue == "true");
			set {
				Widget = value ? "[x]" : "[ ]";
				SharedPreferences.Edit ().PutBoolean (Key, value).Commit ();
			}
		}

		protected internal override void OnClick () => Checked = !Checked;
	}

	/// <summary>A setting chosen from a list: a tap shows the list in a dialog, and the item picked is saved.</summary>
	public class ListPreference : Preference
	{
		readonly string[] entries, values;

		public ListPreference (Context context, IAttributeSet attrs) : base (context, attrs)
		{
			entries = Array (attrs, "entries");
			values = Array (attrs, "entryValues") ?? entries;
		}

		string[] Array (IAttributeSet attrs, string name)
		{
			var reference = attrs?.GetAttributeValue (AndroidNs, name + "Ref");
			return reference == null ? null : Context.Resources.GetStringArray (int.Parse (reference));
		}

		public string Value {
			get => GetPersistedString (DefaultValue);
			set => PersistString (value);
		}

		protected internal override void OnClick ()
		{
			var list = new Android.Widget.ListView (Context) { IdName = "list", Adapter = new Android.Widget.ArrayAdapter<string> (Context, 0, entries ?? new string [0]) };
			var dialog = new Android.App.AlertDialog.Builder (Context).SetTitle (Title).SetView (list).SetNegativeButton ("Cancel", null).Create ();
			list.ItemClick += (sender, e) => {
				Value = values [e.Position];
				dialog.Dismiss ();
			};
			dialog.Show ();
		}
	}

	/// <summary>A setting typed in: a tap shows a dialog with a text field, and OK saves it.</summary>
	public class EditTextPreference : Preference
	{
		public EditTextPreference (Context context, IAttributeSet attrs) : base (context, attrs)
		{
		}

		protected internal override void OnClick ()
		{
			var edit = new Android.Widget.EditText (Context) { IdName = "edit", Text = GetPersistedString (DefaultValue ?? "") };
			new Android.App.AlertDialog.Builder (Context).SetTitle (Title).SetView (edit)
				.SetPositiveButton ("OK", (sender, e) => PersistString (edit.Text)).SetNegativeButton ("Cancel", null).Show ();
		}
	}

	/// <summary>A screen of preferences, from a preference file: a row each, by its key.</summary>
	public class PreferenceFragment : Android.App.Fragment
	{
		readonly List<Preference> preferences = new List<Preference> ();

		public void AddPreferencesFromResource (int preferencesResId)
		{
			// Only leaf elements become preferences in this stub, so screens and categories are
			// flattened away, where Android keeps them as groups in the hierarchy.
			foreach (var element in Android.Content.Res.Resources.Xml (preferencesResId).Root.Descendants ().Where (e => !e.HasElements))
				preferences.Add (Create (element, Android.Content.Res.Resources.Find (preferencesResId).Assembly));
		}

		Preference Create (XElement element, Assembly assembly)
		{
			var values = element.Attributes ().ToDictionary (a => a.Name.LocalName, a => Android.Content.Res.Resources.Text (assembly, a.Value));
			foreach (var array in element.Attributes ().Where (a => a.Value.StartsWith ("@array/")))
				values [array.Name.LocalName + "Ref"] = Android.Content.Res.Resources.Id (assembly, "array", array.Value.Substring (7)).ToString ();
			var attrs = new AttributeSet (values);
			var name = element.Name.LocalName;
			var type = typeof (Preference).Assembly.GetType ("Android.Preferences." + name)
				?? JavaSide.AllTypes ().First (t => typeof (Preference).IsAssignableFrom (t) && (string.Equals (t.FullName, name, StringComparison.OrdinalIgnoreCase) || t.GetCustomAttribute<RegisterAttribute> (false)?.Name.Replace ('/', '.') == name));
			return (Preference) Activator.CreateInstance (type, Activity, attrs);
		}

		public Preference FindPreference (string key) => preferences.FirstOrDefault (p => p.Key == key);

		public override Android.Views.View OnCreateView (Android.Views.LayoutInflater inflater, Android.Views.ViewGroup container, Bundle savedInstanceState)
		{
			var screen = new Android.Widget.LinearLayout (Activity);
			foreach (var preference in preferences) {
				var row = new PreferenceRow (Activity, preference) { IdName = preference.Key };
				row.Click += (sender, e) => preference.PerformClick ();
				screen.AddView (row);
			}
			return screen;
		}
	}

	/// <summary>A preference's row: its title, summary and widget.</summary>
	public class PreferenceRow : Android.Widget.TextView
	{
		public PreferenceRow (Context context, Preference preference) : base (context)
		{
			Preference = preference;
		}

		public Preference Preference { get; }
	}
}

namespace Android.Views
{
	using Android.OS;
	using Android.Runtime;

	public abstract class AbsSavedState : Java.Lang.Object, IParcelable
	{
		public static readonly AbsSavedState EmptyState = new Empty ();

		protected AbsSavedState (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		AbsSavedState ()
		{
		}

		public void WriteToParcel (Parcel dest, ParcelableWriteFlags flags) => JavaSide.Object (Handle).Call ("writeToParcel", "(Landroid/os/Parcel;I)V", dest, (int) flags);

		sealed class Empty : AbsSavedState
		{
		}
	}
}
