// Stand-in for Android.Locations: a location fix as a plain value; distances and bearings on a
// sphere.
using System;

namespace Android.Locations
{
	using System.Collections.Generic;
	using System.Globalization;
	using System.IO;
	using System.Linq;
	using System.Threading.Tasks;

	public class Address : Java.Lang.Object
	{
		readonly string line;

		public Address (string line, double latitude, double longitude)
		{
			this.line = line;
			Latitude = latitude;
			Longitude = longitude;
		}

		public double Latitude { get; }
		public double Longitude { get; }

		public string GetAddressLine (int index) => index == 0 ? line : null;
	}

	/// <summary>The geocoder, fed by the device: the lines "LATITUDE,LONGITUDE,ADDRESS" of
	/// geocoder.txt in the app's data folder; a name finds the addresses that contain it.</summary>
	public class Geocoder : Java.Lang.Object
	{
		public Geocoder (Android.Content.Context context)
		{
		}

		public static bool IsPresent => true;

		public Task<IList<Address>> GetFromLocationNameAsync (string locationName, int maxResults)
		{
			var file = Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.Personal), "geocoder.txt");
			IList<Address> found = (File.Exists (file) ? File.ReadAllLines (file) : new string [0])
				.Select (l => l.Split (',', 3)).Where (p => p.Length == 3 && p [2].Contains (locationName, StringComparison.OrdinalIgnoreCase))
				.Select (p => new Address (p [2].Trim (), double.Parse (p [0], CultureInfo.InvariantCulture), double.Parse (p [1], CultureInfo.InvariantCulture)))
				.Take (maxResults).ToList ();
			return Task.FromResult (found);
		}
	}

	/// <summary>The location providers; GPS is on unless the device turns it off. The phone keeps
	/// the switch between starts, in gps.txt in the app's data folder.</summary>
	public class LocationManager : Java.Lang.Object
	{
		public const string GpsProvider = "gps";

		static string GpsFile => Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.Personal), "gps.txt");

		public static bool GpsEnabled {
			get => !File.Exists (GpsFile) || File.ReadAllText (GpsFile) != "off";
			set => File.WriteAllText (GpsFile, value ? "on" : "off");
		}

		public bool IsProviderEnabled (string provider) => provider != GpsProvider || GpsEnabled;
	}

	public class Location : Java.Lang.Object
	{
		const double EarthRadius = 6371000;

		public Location (string provider)
		{
			Provider = provider;
		}

		public string Provider { get; set; }
		public double Latitude { get; set; }
		public double Longitude { get; set; }
		public double Altitude { get; set; }
		public float Accuracy { get; set; }
		public long ElapsedRealtimeNanos { get; set; }

		float speed, bearing;

		public float Speed {
			get => speed;
			set {
				speed = value;
				HasSpeed = true;
			}
		}

		public float Bearing {
			get => bearing;
			set {
				bearing = value;
				HasBearing = true;
			}
		}

		public bool HasSpeed { get; private set; }
		public bool HasBearing { get; private set; }

		static double Rad (double degrees) => degrees * Math.PI / 180;

		/// <summary>The distance in metres into results[0] and, where there is room, the initial bearing into results[1].</summary>
		public static void DistanceBetween (double startLatitude, double startLongitude, double endLatitude, double endLongitude, float[] results)
		{
			double lat1 = Rad (startLatitude), lat2 = Rad (endLatitude), dLon = Rad (endLongitude - startLongitude);
			var a = Math.Pow (Math.Sin ((lat2 - lat1) / 2), 2) + Math.Cos (lat1) * Math.Cos (lat2) * Math.Pow (Math.Sin (dLon / 2), 2);
			results [0] = (float) (2 * EarthRadius * Math.Atan2 (Math.Sqrt (a), Math.Sqrt (1 - a)));
			if (results.Length > 1)
				results [1] = (float) (Math.Atan2 (Math.Sin (dLon) * Math.Cos (lat2), Math.Cos (lat1) * Math.Sin (lat2) - Math.Sin (lat1) * Math.Cos (lat2) * Math.Cos (dLon)) * 180 / Math.PI);
		}

		public float DistanceTo (Location dest)
		{
			var results = new float [2];
			DistanceBetween (Latitude, Longitude, dest.Latitude, dest.Longitude, results);
			return results [0];
		}

		/// <summary>The initial bearing to dest, -180 to 180 degrees.</summary>
		public float BearingTo (Location dest)
		{
			var results = new float [2];
			DistanceBetween (Latitude, Longitude, dest.Latitude, dest.Longitude, results);
			return results [1];
		}
	}
}
