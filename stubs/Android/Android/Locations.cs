// Stand-in for Android.Locations: a location fix as a plain value; distances and bearings on a
// sphere.
using System;

namespace Android.Locations
{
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
