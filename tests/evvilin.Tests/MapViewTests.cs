/*
 * Checks the map engine's bookkeeping and its geometry. The first test adds a marker map, moves
 * the camera, taps the view and compares the engine's own text description, which Engine reads
 * from the Java-side map behind the managed one. The second checks the great-circle helpers of the
 * engine's Math class, not System.Math, against hand-worked values.
 */
using System.Linq;
using Android.App;
using Android.Graphics;
using Android.Runtime;
using Android.Views;
using US.Sollanex.ME;
using US.Sollanex.ME.Markers;
using Xunit;

namespace evvilin.Tests
{
	public class MapViewTests
	{
		/// <summary>A map view that turns a tap into a location, as the map screen's view does.</summary>
		class TappableMap : MapView, ILocationReceiver
		{
			public Location Tapped;

			public TappableMap () : base (Application.Context, null)
			{
			}

			public override bool OnSingleTapUp (MotionEvent p0)
			{
				// Passes itself as the receiver, so the location for the tapped point arrives in
				// ReceiveLocation.
				GetLocationForPoint (new PointF (p0.GetX (), p0.GetY ()), this);
				return base.OnSingleTapUp (p0);
			}

			public void ReceiveLocation (Location location) => Tapped = location;
		}

		static string[] Engine (MapView map) => ((us.sollanex.me.MapView) JavaSide.Object (map.Handle)).Describe ().ToArray ();

		[Fact]
		public void TheEngineKeepsMapsAndMarkersAndAnswersFromTheCamera ()
		{
			var map = new TappableMap ();
			map.AddMapUsingMapInfo (new DynamicMarkerMapInfo { Name = "ownship", ZOrder = 5 });
			map.AddDynamicMarkerToMap ("ownship", new DynamicMarker { Name = "aircraft", Location = new Location (-33.9, 151.2) });
			map.SetLocation3D (new Location3D (-33.9, 151.2, 10000), 0);

			Assert.Equal (-33.9, map.CenterCoordinate.Latitude, 6);
			Assert.Equal (151.2, map.CenterCoordinate.Longitude, 6);
			Assert.Contains ("map ownship (DynamicMarkerMapInfo) visible z=5 alpha=1", Engine (map));
			Assert.Contains ("  marker aircraft at -33.9,151.2", Engine (map));

			// 100 px above the centre is 1000 m north at 10 000 m.
			map.OnTouchEvent (new MotionEvent (MotionEventActions.Down, new PointF (540, 860)));
			map.OnTouchEvent (new MotionEvent (MotionEventActions.Up, new PointF (540, 860)));
			// One degree of latitude is 6371000 × π / 180 ≈ 111194.9 m, so 1000 m north adds 1000
			// / 111194.9 degrees.
			Assert.Equal (-33.9 + 1000 / 111194.9, map.Tapped.Latitude, 5);
			Assert.Equal (151.2, map.Tapped.Longitude, 5);

			map.SetDynamicMarkerLocation ("ownship", "aircraft", new Location (-34, 151));
			map.HideDynamicMarker ("ownship", "aircraft");
			map.SetMapIsVisible ("ownship", false);
			Assert.Contains ("  marker aircraft at -34,151 hidden", Engine (map));
			Assert.Contains ("map ownship (DynamicMarkerMapInfo) hidden z=5 alpha=1", Engine (map));
			map.RemoveMap ("ownship", true);
			Assert.DoesNotContain (Engine (map), line => line.Contains ("ownship"));
		}

		[Fact]
		public void MathFollowsGreatCircles ()
		{
			var origin = new Location (0, 0);
			Assert.Equal (90, Math.CourseFromLocation (origin, new Location (0, 10)), 6);
			Assert.Equal (0, Math.CourseFromLocation (origin, new Location (10, 0)), 6);
			Assert.Equal (270, Math.CourseFromLocation (origin, new Location (0, -10)), 6);
			// A quarter of the equator, then one degree north: 6371 km earth, 1852 m a mile.
			Assert.Equal (5403.64, Math.NauticalMilesInRoute (new [] { origin, new Location (0, 90) }), 0.01);
			// A quarter of the equator is 6371 km × π / 2 ≈ 10007.5 km, which is 5403.64 nm at
			// 1852 m each, and one degree is 111194.9 / 1852 ≈ 60.04 nm, so the legs add.
			Assert.Equal (5403.64 + 60.04, Math.NauticalMilesInRoute (new [] { origin, new Location (0, 90), new Location (1, 90) }), 0.01);

			// 60.04 nm east from 179.5 is one degree and crosses the antimeridian, so the
			// longitude wraps to -179.5.
			var east = Math.LocationOnRadial (new Location (0, 179.5), 90, 60.04);
			Assert.Equal (0, east.Latitude, 4);
			Assert.Equal (-179.5, east.Longitude, 3);

			// The great circle between two points on 45°N bulges towards the pole.
			var middle = Math.PointBetween (new PointF (0, 45), new PointF (90, 45), 0.5f);
			// PointF holds longitude in X and latitude in Y; the midpoint lies on 45° E at
			// atan(tan 45° / cos 45°) = atan(√2) ≈ 54.7356° N.
			Assert.Equal (45, middle.X, 3);
			Assert.Equal (54.7356, middle.Y, 3);
			Assert.Equal (System.Math.PI, Math.ToRadians (180), 9);
			Assert.Equal (6371000, Math.EarthRadiusInMeters);
		}
	}
}
