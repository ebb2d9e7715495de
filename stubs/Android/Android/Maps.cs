// Stand-in for Google Maps: a map view whose map keeps its camera, type and the polygons added
// to it, so the device can list them; a tap on the map is raised by the device.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Gms.Maps.Model;
using Android.OS;
using Android.Util;

namespace Android.Gms.Maps
{
	public interface IOnMapReadyCallback : Android.Runtime.IJavaObject
	{
		void OnMapReady (GoogleMap googleMap);
	}

	public static class MapsInitializer
	{
		public static int Initialize (Context context) => 0;
	}

	public class UiSettings : Java.Lang.Object
	{
		public bool CompassEnabled { get; set; }
		public bool MyLocationButtonEnabled { get; set; }
		public bool MapToolbarEnabled { get; set; }
	}

	public class CameraUpdate : Java.Lang.Object
	{
		internal LatLng Target;
		internal float Zoom;
	}

	public static class CameraUpdateFactory
	{
		public static CameraUpdate NewLatLngZoom (LatLng latLng, float zoom) => new CameraUpdate { Target = latLng, Zoom = zoom };

		public static CameraUpdate NewCameraPosition (CameraPosition cameraPosition) => new CameraUpdate { Target = cameraPosition.Target, Zoom = cameraPosition.Zoom };
	}

	public class GoogleMap : Java.Lang.Object
	{
		public const int MapTypeNormal = 1;
		public const int MapTypeSatellite = 2;

		public UiSettings UiSettings { get; } = new UiSettings ();
		public int MapType { get; set; } = MapTypeNormal;
		public LatLng Target { get; private set; }
		public float Zoom { get; private set; }
		public List<PolygonOptions> Polygons { get; } = new List<PolygonOptions> ();

		public event EventHandler<MapClickEventArgs> MapClick;

		public void MoveCamera (CameraUpdate update) => (Target, Zoom) = (update.Target, update.Zoom);

		/// <summary>
		/// Moves the camera at once in this stub, where Google Maps animates it over time.
		/// </summary>
		public void AnimateCamera (CameraUpdate update) => MoveCamera (update);

		public void Clear () => Polygons.Clear ();

		public Polygon AddPolygon (PolygonOptions options)
		{
			Polygons.Add (options);
			return new Polygon ();
		}

		/// <summary>A tap on the map, as the device makes it.</summary>
		public void PerformMapClick (LatLng point) => MapClick?.Invoke (this, new MapClickEventArgs (point));

		public class MapClickEventArgs : EventArgs
		{
			public MapClickEventArgs (LatLng point)
			{
				Point = point;
			}

			public LatLng Point { get; }
		}
	}

	[Android.Runtime.Register ("com/google/android/gms/maps/MapView")]
	public class MapView : Android.Widget.FrameLayout
	{
		public MapView (Context context, IAttributeSet attrs) : base (context)
		{
		}

		public GoogleMap Map { get; } = new GoogleMap ();

		/// <summary>
		/// These lifecycle calls do nothing here, where Google Maps' MapView needs them forwarded
		/// to run the map.
		/// </summary>
		public void OnCreate (Bundle savedInstanceState) { }
		public void OnResume () { }
		public void OnPause () { }
		public void OnDestroy () { }

		public void GetMapAsync (IOnMapReadyCallback callback) => Looper.Post (() => callback.OnMapReady (Map));
	}
}

namespace Android.Gms.Maps.Model
{
	public class Polygon : Java.Lang.Object
	{
	}

	public class CameraPosition : Java.Lang.Object
	{
		public LatLng Target { get; private set; }
		public float Zoom { get; private set; }

		public class Builder : Java.Lang.Object
		{
			readonly CameraPosition position = new CameraPosition ();

			public Builder Target (LatLng location)
			{
				position.Target = location;
				return this;
			}

			public Builder Zoom (float zoom)
			{
				position.Zoom = zoom;
				return this;
			}

			/// <summary>
			/// Build returns the builder's single instance, so later calls on the builder change a
			/// position already built, unlike Google Maps, whose CameraPosition is immutable.
			/// </summary>
			public CameraPosition Build () => position;
		}
	}
}
