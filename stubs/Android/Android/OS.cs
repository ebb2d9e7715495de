// Stand-in for Android.OS: Bundle, Parcel and the Parcelable types, kept in memory.
using System;
using System.Collections.Generic;
using Android.Runtime;

namespace Android.OS
{
	public interface IBinder : IJavaObject
	{
	}

	public interface IParcelable : IJavaObject
	{
		void WriteToParcel (Parcel dest, ParcelableWriteFlags flags);
	}

	public interface IParcelableCreator : IJavaObject
	{
		Java.Lang.Object CreateFromParcel (Parcel source);
	}

	[Flags]
	public enum ParcelableWriteFlags
	{
		None = 0,
	}

	/// <summary>A parcel: values read back in the order they were written.</summary>
	public sealed class Parcel : Java.Lang.Object
	{
		/// <summary>
		/// Values are held as objects in memory, not serialised as in an Android Parcel, so a read
		/// returns the very instance that was written.
		/// </summary>
		readonly List<object> values = new List<object> ();
		int position;

		public void WriteValue (Java.Lang.Object value) => values.Add (value);

		public Java.Lang.Object ReadValue () => (Java.Lang.Object) values [position++];

	}

	public class Bundle : Java.Lang.Object
	{
		readonly Dictionary<string, object> values = new Dictionary<string, object> ();

		public Bundle ()
		{
		}

		public bool ContainsKey (string key) => values.ContainsKey (key);
		public void PutInt (string key, int value) => values [key] = value;
		public void PutString (string key, string value) => values [key] = value;
		public string GetString (string key) => values.TryGetValue (key, out var v) ? v as string : null;
		public int GetInt (string key) => GetInt (key, 0);
		public int GetInt (string key, int defaultValue) => values.TryGetValue (key, out var v) && v is int i ? i : defaultValue;
		public void PutParcelable (string key, IParcelable value) => values [key] = value;
		public Java.Lang.Object GetParcelable (string key) => values.TryGetValue (key, out var v) ? v as Java.Lang.Object : null;
	}
}
