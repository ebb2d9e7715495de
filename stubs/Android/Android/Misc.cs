// Stand-ins for small Android APIs: the device's build, its settings, content URIs, Google Maps'
// polygon options and the PDF viewer's activity.
using System;
using System.Collections.Generic;
using Android.Content;

namespace Android.OS
{
	public enum BuildVersionCodes
	{
		JellyBeanMr1 = 17,
		Lollipop = 21,
		N = 24,
	}

	public static class Build
	{
		public static string Manufacturer => "Stand-in";
		public static string Model => "Stand-in Device";
		public static string Device => "standin";

		public static class VERSION
		{
			public static BuildVersionCodes SdkInt => BuildVersionCodes.N;
			public static string Release => "7.0";
		}
	}
}

namespace Android.Provider
{
	public static class Settings
	{
		public const string ActionLocationSourceSettings = "android.settings.LOCATION_SOURCE_SETTINGS";

		public static class Secure
		{
			public const string AndroidId = "android_id";

			/// <summary>The device's id: one per phone (its data folder), made at its first use.</summary>
			public static string GetString (ContentResolver resolver, string name)
			{
				if (name != AndroidId)
					return null;
				var file = System.IO.Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.Personal), "android_id");
				if (!System.IO.File.Exists (file))
					System.IO.File.WriteAllText (file, Guid.NewGuid ().ToString ("N").Substring (0, 16));
				return System.IO.File.ReadAllText (file);
			}
		}
	}
}

namespace Android.Net
{
	public class Uri : Java.Lang.Object
	{
		readonly string text;

		Uri (string text)
		{
			this.text = text;
		}

		public static Uri Parse (string uriString) => new Uri (uriString);

		public static Uri FromFile (Java.IO.File file) => new Uri ("file://" + file.AbsolutePath);

		public string Path => new System.Uri (text).LocalPath;

		public override string ToString () => text;
	}
}

namespace Android.Net.Wifi
{
	public class WifiInfo : Java.Lang.Object
	{
		/// <summary>The device's address on the network, 127.0.0.1 here, as Android packs it.</summary>
		public int IpAddress => 0x0100007F;
	}

	public class WifiManager : Java.Lang.Object
	{
		public WifiInfo ConnectionInfo { get; } = new WifiInfo ();
	}
}

namespace Android.Support.V4.Content
{
	public static class FileProvider
	{
		public static Android.Net.Uri GetUriForFile (Context context, string authority, Java.IO.File file) => Android.Net.Uri.Parse ("content://" + authority + "/" + System.IO.Path.GetFileName (file.Path));
	}
}

namespace Android.Gms.Maps.Model
{
	/// <summary>Google Maps' polygon options: the outline and colours, kept as set.</summary>
	public class PolygonOptions : Java.Lang.Object
	{
		public List<LatLng> Points { get; } = new List<LatLng> ();

		public int FillColor { get; private set; }

		public PolygonOptions InvokeFillColor (int color)
		{
			FillColor = color;
			return this;
		}
	}

	public class LatLng : Java.Lang.Object
	{
		public LatLng (double latitude, double longitude)
		{
			Latitude = latitude;
			Longitude = longitude;
		}

		public double Latitude { get; }
		public double Longitude { get; }
	}
}

namespace Artifex.MuPdf
{
	/// <summary>The PDF viewer: a plain stand-in that shows the document it was given by name.</summary>
	public class MuPDFActivity : Android.App.Activity
	{
	}
}
