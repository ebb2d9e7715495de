// Stand-in for Android.Locations: a location fix as a plain value.
using System;

namespace Android.Locations
{
	public class Location : Java.Lang.Object
	{
		public Location (string provider)
		{
			Provider = provider;
		}

		public string Provider { get; set; }
		public double Latitude { get; set; }
		public double Longitude { get; set; }
	}
}
