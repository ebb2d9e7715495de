// Stand-in for the map engine's Java side (us/sollanex/me/…), a renderer that can't be had here.
// Nothing is drawn: the map view keeps the camera and the maps, markers, lines, polygons and
// pulses it is handed, under their names and with their visibility, z-order and alpha, so that the
// device can list them (Describe), and answers the code's queries from that state. The screen is
// a flat view of the camera: altitude/1000 metres a pixel, turned by the camera's heading. Tile
// factories and workers are handed on but fetch nothing. Math's great-circle geometry is computed
// for real, on a sphere.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace us.sollanex.me
{
	public class Location : JavaObject
	{
		public void init (double latitude, double longitude)
		{
			Set ("latitude", latitude);
			Set ("longitude", longitude);
		}

		public void init (Location other) => init (other.Latitude, other.Longitude);

		internal double Latitude => Get<double> ("latitude");
		internal double Longitude => Get<double> ("longitude");

		internal static Location At (double latitude, double longitude) => (Location) JavaSide.New ("us/sollanex/me/Location", "(DD)V", latitude, longitude);

		public override string ToString () => $"{Latitude:0.#####},{Longitude:0.#####}";
	}

	public class Location3D : JavaObject
	{
		public void init (double latitude, double longitude, double altitude)
		{
			Set ("latitude", latitude);
			Set ("longitude", longitude);
			Set ("altitude", altitude);
		}

		public void init (Location location, double altitude) => init (location.Latitude, location.Longitude, altitude);
	}

	public class Math : JavaObject
	{
		public static readonly double earthRadiusInMeters = 6371000;
		const double MetersPerNauticalMile = 1852;

		public static double toRadians (double degrees) => degrees * System.Math.PI / 180;

		static double ToDegrees (double radians) => radians * 180 / System.Math.PI;

		/// <summary>The angle at the earth's centre between two points, in radians.</summary>
		static double Angle (double lat1, double lon1, double lat2, double lon2)
		{
			double dLat = toRadians (lat2 - lat1), dLon = toRadians (lon2 - lon1);
			var a = System.Math.Pow (System.Math.Sin (dLat / 2), 2) + System.Math.Cos (toRadians (lat1)) * System.Math.Cos (toRadians (lat2)) * System.Math.Pow (System.Math.Sin (dLon / 2), 2);
			return 2 * System.Math.Atan2 (System.Math.Sqrt (a), System.Math.Sqrt (1 - a));
		}

		internal static double NauticalMiles (Location from, Location to) => Angle (from.Latitude, from.Longitude, to.Latitude, to.Longitude) * earthRadiusInMeters / MetersPerNauticalMile;

		/// <summary>The initial true course from one location to another, 0 to 360 degrees.</summary>
		public static double courseFromLocation (Location from, Location to)
		{
			double lat1 = toRadians (from.Latitude), lat2 = toRadians (to.Latitude), dLon = toRadians (to.Longitude - from.Longitude);
			var y = System.Math.Sin (dLon) * System.Math.Cos (lat2);
			var x = System.Math.Cos (lat1) * System.Math.Sin (lat2) - System.Math.Sin (lat1) * System.Math.Cos (lat2) * System.Math.Cos (dLon);
			return (ToDegrees (System.Math.Atan2 (y, x)) + 360) % 360;
		}

		/// <summary>The location a distance in nautical miles away along a true radial.</summary>
		public static Location locationOnRadial (Location from, double radial, double nauticalMiles)
		{
			double lat1 = toRadians (from.Latitude), lon1 = toRadians (from.Longitude), course = toRadians (radial);
			var d = nauticalMiles * MetersPerNauticalMile / earthRadiusInMeters;
			var lat2 = System.Math.Asin (System.Math.Sin (lat1) * System.Math.Cos (d) + System.Math.Cos (lat1) * System.Math.Sin (d) * System.Math.Cos (course));
			var lon2 = lon1 + System.Math.Atan2 (System.Math.Sin (course) * System.Math.Sin (d) * System.Math.Cos (lat1), System.Math.Cos (d) - System.Math.Sin (lat1) * System.Math.Sin (lat2));
			return Location.At (ToDegrees (lat2), (ToDegrees (lon2) + 540) % 360 - 180);
		}

		public static double nauticalMilesInRoute (Location[] route)
		{
			double total = 0;
			for (int i = 1; i < route.Length; i++)
				total += NauticalMiles (route [i - 1], route [i]);
			return total;
		}

		/// <summary>The point a fraction of the way along the great circle between two points
		/// given as (longitude, latitude).</summary>
		public static PointF pointBetween (PointF from, PointF to, float fraction)
		{
			var d = Angle (from.Y, from.X, to.Y, to.X);
			if (d == 0)
				return new PointF (from.X, from.Y);
			double a = System.Math.Sin ((1 - fraction) * d) / System.Math.Sin (d), b = System.Math.Sin (fraction * d) / System.Math.Sin (d);
			double lat1 = toRadians (from.Y), lon1 = toRadians (from.X), lat2 = toRadians (to.Y), lon2 = toRadians (to.X);
			var x = a * System.Math.Cos (lat1) * System.Math.Cos (lon1) + b * System.Math.Cos (lat2) * System.Math.Cos (lon2);
			var y = a * System.Math.Cos (lat1) * System.Math.Sin (lon1) + b * System.Math.Cos (lat2) * System.Math.Sin (lon2);
			var z = a * System.Math.Sin (lat1) + b * System.Math.Sin (lat2);
			return new PointF ((float) ToDegrees (System.Math.Atan2 (y, x)), (float) ToDegrees (System.Math.Atan2 (z, System.Math.Sqrt (x * x + y * y))));
		}
	}

	public class MapInfo : JavaObject
	{
		public void init ()
		{
			Set ("isVisible", true);
			Set ("alpha", 1f);
		}
	}

	public class VectorMapInfo : MapInfo
	{
	}

	public class ColorBar : JavaObject
	{
		public void addColor (double value, int color) => Set ("colors", Get ("colors", new List<(double, int)> ()).Append ((value, color)).ToList ());
	}

	public class MapView : JavaObject
	{
		/// <summary>A map the view was handed, and what it holds.</summary>
		public sealed class Map
		{
			public string Name, Kind;
			public bool Visible = true;
			public int ZOrder, Priority;
			public float Alpha = 1;
			public int MarkerCount;
			public List<(double Value, int Color)> Colors;
			public readonly Dictionary<string, JavaObject> Markers = new Dictionary<string, JavaObject> ();
			public readonly List<(string Kind, string Name, Location[] Points)> Geometry = new List<(string, string, Location[])> ();
		}

		readonly Dictionary<string, Map> maps = new Dictionary<string, Map> ();
		readonly Dictionary<string, JavaObject> pulses = new Dictionary<string, JavaObject> ();
		double latitude, longitude, altitude = 10000, heading;

		View View => As<View> ();

		public void init (Context context, IAttributeSet attrs) => View.Context = context;

		public IReadOnlyCollection<Map> Maps {
			get {
				lock (maps)
					return maps.Values.OrderBy (m => m.ZOrder).ToList ();
			}
		}

		// The camera.
		public void setLocation (Location location) => setLocation (location, 0);
		public void setLocation (Location location, double duration) => (latitude, longitude) = (location.Latitude, location.Longitude);
		public void setLocation3D (Location3D location) => setLocation3D (location, 0);
		public void setLocation3D (Location3D location, double duration) => (latitude, longitude, altitude) = (location.Get<double> ("latitude"), location.Get<double> ("longitude"), location.Get<double> ("altitude"));
		public void setCameraOrientation (double heading, double pitch, double roll, double duration) => this.heading = heading;
		public Location getCenterCoordinate () => Location.At (latitude, longitude);
		public Location3D getLocation3D () => (Location3D) JavaSide.New ("us/sollanex/me/Location3D", "(DDD)V", latitude, longitude, altitude);

		(int Width, int Height) Size => (View.Width > 0 ? View.Width : 1080, View.Height > 0 ? View.Height : 1920);
		double MetersPerPixel => altitude / 1000;

		public Location LocationForPoint (PointF point)
		{
			double dx = point.X - Size.Width / 2.0, dy = point.Y - Size.Height / 2.0;
			var bearing = System.Math.Atan2 (dx, -dy) * 180 / System.Math.PI + heading;
			return Math.locationOnRadial (getCenterCoordinate (), bearing, System.Math.Sqrt (dx * dx + dy * dy) * MetersPerPixel / 1852);
		}

		public PointF PointForLocation (double lat, double lon)
		{
			var center = getCenterCoordinate ();
			var there = Location.At (lat, lon);
			var bearing = Math.toRadians (Math.courseFromLocation (center, there) - heading);
			var pixels = Math.NauticalMiles (center, there) * 1852 / MetersPerPixel;
			return new PointF ((float) (Size.Width / 2.0 + pixels * System.Math.Sin (bearing)), (float) (Size.Height / 2.0 - pixels * System.Math.Cos (bearing)));
		}

		public void getLocationForPoint (PointF point, JavaObject receiver) => receiver.Call ("receiveLocation", "(Lus/sollanex/me/Location;)V", LocationForPoint (point));

		// Touch: a finger down and up again in the same place is a tap.
		PointF down;

		public bool onTouchEvent (MotionEvent e)
		{
			if (e.ActionMasked == MotionEventActions.Down)
				down = new PointF (e.GetX (), e.GetY ());
			else if (e.ActionMasked == MotionEventActions.Up && down != null && down.X == e.GetX () && down.Y == e.GetY ())
				Call ("onSingleTapUp", "(Landroid/view/MotionEvent;)Z", e);
			return true;
		}

		public void onLongPress (MotionEvent e) => down = null;
		public bool onScale (ScaleGestureDetector detector)
		{
			altitude /= detector.ScaleFactor;
			return true;
		}

		public void onScaleEnd (ScaleGestureDetector detector) { }
		public bool onScroll (MotionEvent e1, MotionEvent e2, float distanceX, float distanceY) => false;
		public bool onSingleTapUp (MotionEvent e) => false;

		// Maps.
		Map Add (string name, string kind)
		{
			lock (maps)
				return maps [name] = new Map { Name = name, Kind = kind };
		}

		Map Named (string name)
		{
			lock (maps)
				return maps.TryGetValue (name ?? "", out var map) ? map : Add (name ?? "", "vector");
		}

		public void addMapUsingMapInfo (MapInfo info)
		{
			var map = Add (info.Get<string> ("name"), info.ClassName.Substring (info.ClassName.LastIndexOf ('/') + 1));
			map.Visible = info.Get ("isVisible", true);
			map.ZOrder = info.Get<int> ("zOrder");
			map.Alpha = info.Get ("alpha", 1f);
			map.MarkerCount = info.Get<Array> ("markers")?.Length ?? 0;
		}

		public void addMBTilesMap (string name, string file, string table, JavaObject imageType, bool compress, int zOrder, JavaObject strategy) => Add (name, "MBTiles").ZOrder = zOrder;
		public void addStreamingRasterMap (string name, string url1, string url2, string url3, string url4, int maxLevel, int zOrder, int workers, bool cache, bool alpha) => Add (name, "streaming raster").ZOrder = zOrder;

		public void removeMap (string name, bool cleanUp)
		{
			lock (maps)
				maps.Remove (name);
		}

		public void setMapIsVisible (string name, bool visible) => Named (name).Visible = visible;
		public void setMapAlpha (string name, float alpha) => Named (name).Alpha = alpha;
		public void setMapZOrder (string name, int zOrder) => Named (name).ZOrder = zOrder;
		public void setMapPriority (string name, int priority) => Named (name).Priority = priority;
		public void setMapLighting (string name, int lighting, bool enabled) { }

		// Markers.
		public void addDynamicMarkerToMap (string map, JavaObject marker) => Named (map).Markers [marker.Get<string> ("name")] = marker;
		public void removeDynamicMarkerFromMap (string map, string name) => Named (map).Markers.Remove (name);
		JavaObject Marker (string map, string name) => Named (map).Markers.TryGetValue (name, out var marker) ? marker : new JavaObject ();
		public void hideDynamicMarker (string map, string name) => Marker (map, name).Set ("hidden", true);
		public void showDynamicMarker (string map, string name) => Marker (map, name).Set ("hidden", false);
		public void setDynamicMarkerLocation (string map, string name, Location location) => Marker (map, name).Set ("location", location);
		public void setDynamicMarkerLocation (string map, string name, Location location, double duration) => setDynamicMarkerLocation (map, name, location);
		public void setDynamicMarkerImage (string map, string name, Bitmap image) => Marker (map, name).Set ("bitmap", image);
		public void setDynamicMarkerRotation (string map, string name, double rotation, double duration) => Marker (map, name).Set ("rotation", rotation);
		public void setDynamicMarkerOffset (string map, string name, PointF offset) => Marker (map, name).Set ("offset", offset);
		public void setDynamicMarkerMapColorBar (string map, ColorBar colorBar)
		{
			lock (maps)
				if (maps.TryGetValue (map, out var found))
					found.Colors = colorBar.Get ("colors", new List<(double, int)> ());
		}

		// Lines and polygons.
		public void addLineToVectorMap (string map, Location[] points, JavaObject style) => Named (map).Geometry.Add (("line", null, points));
		public void addDynamicLineToVectorMap (string map, string name, Location[] points, JavaObject style) => Named (map).Geometry.Add (("line", name, points));
		public void clearDynamicGeometryFromMap (string map) => Named (map).Geometry.RemoveAll (g => g.Name != null);

		// Pulses.
		public void addHaloPulse (JavaObject pulse) => pulses [pulse.Get<string> ("name") ?? ""] = pulse;
		public void removeHaloPulse (string name) => pulses.Remove (name);

		// Marker images, cached by name.
		readonly HashSet<string> images = new HashSet<string> ();
		public void addCachedImage (string name, Bitmap image, bool compress) => images.Add (name);

		/// <summary>What the engine holds, a line each, for the device's screen.</summary>
		public IEnumerable<string> Describe ()
		{
			yield return $"camera {latitude:0.#####},{longitude:0.#####} altitude {altitude:0} heading {heading:0}";
			foreach (var map in Maps) {
				yield return $"map {map.Name} ({map.Kind}) {(map.Visible ? "visible" : "hidden")} z={map.ZOrder} alpha={map.Alpha:0.##}"
					+ (map.MarkerCount > 0 ? $" markers={map.MarkerCount}" : "") + (map.Geometry.Count > 0 ? $" geometry={map.Geometry.Count}" : "")
					+ (map.Colors != null ? " colours " + string.Join (" ", map.Colors.Select (c => $"{c.Value:0}:#{c.Color & 0xFFFFFF:X6}")) : "");
				foreach (var marker in map.Markers.ToList ()) {
					var image = marker.Value.Get<Bitmap> ("bitmap");
					yield return $"  marker {marker.Key} at {marker.Value.Get<Location> ("location")}" + (marker.Value.Get<double> ("rotation") != 0 ? $" rotation {marker.Value.Get<double> ("rotation"):0}" : "")
						+ (image?.Texts.Count > 0 ? " \"" + string.Join (" ", image.Texts.Distinct ()) + "\"" : image?.Source != null ? " image " + image.Source : "") + (marker.Value.Get<bool> ("hidden") ? " hidden" : "");
				}
			}
			foreach (var pulse in pulses)
				yield return $"pulse {pulse.Key} at {pulse.Value.Get<Location> ("location")}";
		}
	}

	namespace markers
	{
		public class DynamicMarker : JavaObject
		{
			public void setImage (Bitmap bitmap, bool compressTexture)
			{
				Set ("bitmap", bitmap);
				Set ("compressTexture", compressTexture);
			}

			public void setImage (string cachedImageName) => Set ("cachedImageName", cachedImageName);
		}

		public class DynamicMarkerMapInfo : MapInfo
		{
		}

		public class MarkerMapInfo : MapInfo
		{
		}
	}

	namespace virtualmaps
	{
		public class VirtualMapInfo : MapInfo
		{
		}

		public class TileFactory : JavaObject
		{
			readonly List<JavaObject> workers = new List<JavaObject> ();
			readonly Queue<JavaObject> requests = new Queue<JavaObject> ();

			public void init (MapView mapView) => Set ("mapView", mapView);

			public void addWorker (JavaObject worker) => workers.Add (worker);

			public void requestTile (JavaObject request)
			{
				lock (requests)
					requests.Enqueue (request);
			}

			public JavaObject getNextRequest ()
			{
				lock (requests)
					return requests.Count > 0 ? requests.Dequeue () : null;
			}

		}

		public class TerrainTileFactory : TileFactory
		{
		}
	}
}
