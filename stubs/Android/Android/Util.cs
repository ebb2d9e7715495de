// Stand-in for Android.Util: the attributes of an element in a resource file.
using System;
using System.Collections.Generic;

namespace Android.Util
{
	public enum ComplexUnitType
	{
		Px = 0,
		Dip = 1,
		Sp = 2,
	}

	public class DisplayMetrics : Java.Lang.Object
	{
		public int WidthPixels { get; set; }
		public int HeightPixels { get; set; }
		public float Density { get; set; }
	}

	public static class Log
	{
		/// <summary>
		/// Logs nothing and returns 0 here; Android's Log.d writes to logcat and returns the bytes
		/// written.
		/// </summary>
		public static int Debug (string tag, string msg) => 0;
	}

	public interface IAttributeSet : Android.Runtime.IJavaObject
	{
		string GetAttributeValue (string namespaceURI, string name);
		bool GetAttributeBooleanValue (string namespaceURI, string attribute, bool defaultValue);
	}

	/// <summary>Attributes by name, namespaces set aside; a value "@type/name" names a resource.</summary>
	public class AttributeSet : Java.Lang.Object, IAttributeSet
	{
		readonly IDictionary<string, string> values;

		public AttributeSet (IDictionary<string, string> values)
		{
			this.values = values;
		}

		/// <summary>
		/// Ignores namespaceURI, unlike Android.
		/// </summary>
		public string GetAttributeValue (string namespaceURI, string name) => values.TryGetValue (name, out var v) ? v : null;

		public bool GetAttributeBooleanValue (string namespaceURI, string attribute, bool defaultValue)
		{
			return bool.TryParse (GetAttributeValue (namespaceURI, attribute), out var b) ? b : defaultValue;
		}
	}
}
