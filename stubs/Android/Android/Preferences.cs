// Stand-in for Android.Preferences: a preference row keeps its key, title and summary, persists
// into the default shared preferences, and passes a click to its click listener. A Java subclass
// (a binding's stand-in) takes over onSaveInstanceState/onRestoreInstanceState where it has them.
using System;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Preferences
{
	public static class PreferenceManager
	{
		public static ISharedPreferences GetDefaultSharedPreferences (Context context) => context.GetSharedPreferences ("default_preferences", FileCreationMode.Private);
	}

	public class Preference : Java.Lang.Object
	{
		const string AndroidNs = "http://schemas.android.com/apk/res/android";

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
		public ISharedPreferences SharedPreferences => PreferenceManager.GetDefaultSharedPreferences (Context);

		/// <summary>A tap on the row.</summary>
		public void PerformClick ()
		{
			OnPreferenceClickListener?.OnPreferenceClick (this);
		}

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

		public IParcelable SuperState => (IParcelable) JavaSide.Object (Handle).Get<Java.Lang.Object> ("superState", EmptyState);

		public void WriteToParcel (Parcel dest, ParcelableWriteFlags flags) => JavaSide.Object (Handle).Call ("writeToParcel", "(Landroid/os/Parcel;I)V", dest, (int) flags);

		sealed class Empty : AbsSavedState
		{
		}
	}
}
