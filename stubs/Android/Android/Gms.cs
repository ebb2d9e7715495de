// Stand-in for Google Play services' location API: the client connects at once; the last
// location is the device's last fix (set by the device, kept in the app's data folder).
using System;
using System.Globalization;
using System.Linq;
using Android.Content;
using Android.OS;

namespace Android.Gms.Common
{
	public class ConnectionResult : Java.Lang.Object
	{
	}
}

namespace Android.Gms.Common.Apis
{
	public class Api : Java.Lang.Object
	{
	}

	public class GoogleApiClient : Java.Lang.Object
	{
		IConnectionCallbacks callbacks;

		public interface IConnectionCallbacks : Android.Runtime.IJavaObject
		{
			void OnConnected (Bundle connectionHint);
			void OnConnectionSuspended (int cause);
		}

		public interface IOnConnectionFailedListener : Android.Runtime.IJavaObject
		{
			void OnConnectionFailed (Android.Gms.Common.ConnectionResult result);
		}

		public bool IsConnected { get; private set; }

		public void Connect ()
		{
			IsConnected = true;
			Looper.Enqueue (() => callbacks?.OnConnected (null));
		}

		public void Disconnect () => IsConnected = false;

		public class Builder : Java.Lang.Object
		{
			readonly GoogleApiClient client = new GoogleApiClient ();

			public Builder (Context context)
			{
			}

			public Builder AddConnectionCallbacks (IConnectionCallbacks listener)
			{
				client.callbacks = listener;
				return this;
			}

			public Builder AddOnConnectionFailedListener (IOnConnectionFailedListener listener) => this;

			public Builder AddApi (Api api) => this;

			public GoogleApiClient Build () => client;
		}
	}
}

namespace Android.Gms.Location
{
	public interface ILocationListener : Android.Runtime.IJavaObject
	{
		void OnLocationChanged (Android.Locations.Location location);
	}

	public class LocationRequest : Java.Lang.Object
	{
		public const int PriorityHighAccuracy = 100;

		public static LocationRequest Create () => new LocationRequest ();

		public LocationRequest SetPriority (int priority) => this;
		public LocationRequest SetInterval (long millis) => this;
		public LocationRequest SetFastestInterval (long millis) => this;
	}

	public interface IFusedLocationProviderApi
	{
		Android.Locations.Location GetLastLocation (Android.Gms.Common.Apis.GoogleApiClient client);
		void RequestLocationUpdates (Android.Gms.Common.Apis.GoogleApiClient client, LocationRequest request, ILocationListener listener);
	}

	public static class LocationServices
	{
		public static Android.Gms.Common.Apis.Api API { get; } = new Android.Gms.Common.Apis.Api ();

		public static IFusedLocationProviderApi FusedLocationApi { get; } = new Fused ();

		static string LastFixFile => System.IO.Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.Personal), "lastfix.txt");

		/// <summary>The device's last fix, which the phone keeps between starts in lastfix.txt in the
		/// app's data folder: its latitude, longitude and accuracy (what the app reads of it).</summary>
		public static Android.Locations.Location LastLocation {
			get {
				if (!System.IO.File.Exists (LastFixFile))
					return null;
				var values = System.IO.File.ReadAllText (LastFixFile).Split (',').Select (v => double.Parse (v, CultureInfo.InvariantCulture)).ToArray ();
				return new Android.Locations.Location ("gps") { Latitude = values [0], Longitude = values [1], Accuracy = (float) values [2] };
			}
			set {
				if (value == null)
					System.IO.File.Delete (LastFixFile);
				else
					System.IO.File.WriteAllText (LastFixFile, string.Join (",", new double [] { value.Latitude, value.Longitude, value.Accuracy }.Select (v => v.ToString ("R", CultureInfo.InvariantCulture))));
			}
		}

		static readonly System.Collections.Generic.List<(Android.Gms.Common.Apis.GoogleApiClient Client, ILocationListener Listener)> listeners = new System.Collections.Generic.List<(Android.Gms.Common.Apis.GoogleApiClient, ILocationListener)> ();

		/// <summary>A new start of the app: no listener is left from the one before.</summary>
		public static void Reset ()
		{
			lock (listeners)
				listeners.Clear ();
		}

		/// <summary>A fix from the device: it is the last location, and each listener of a client still connected is told on the UI thread.</summary>
		public static void Deliver (Android.Locations.Location fix)
		{
			LastLocation = fix;
			lock (listeners)
				foreach (var (client, listener) in listeners.ToArray ())
					if (client.IsConnected)
						Looper.Post (() => listener.OnLocationChanged (fix));
		}

		sealed class Fused : IFusedLocationProviderApi
		{
			public Android.Locations.Location GetLastLocation (Android.Gms.Common.Apis.GoogleApiClient client) => LastLocation;

			public void RequestLocationUpdates (Android.Gms.Common.Apis.GoogleApiClient client, LocationRequest request, ILocationListener listener)
			{
				lock (listeners)
					listeners.Add ((client, listener));
			}
		}
	}
}
