/*
 * Draws and refreshes map content for the fragment: ADS-B traffic icons with pointer lines and
 * text labels, distance-ring labels, the flown track and bitmap labels for overlays and waypoints.
 * It shares the map view, the set of drawn traffic keys, the current and previous locations and
 * the track line style with the rest of the class. Traffic updates walk the dictionary under its
 * lock and queue every map change to the UI thread. Track points are saved to the settings
 * database as they arrive and can be redrawn from it in one pass. Point-list helpers build closed
 * circles and open arcs for line drawing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SydeRo;
using SQLite;
using Android.App;
using Android.Content.Res;
using Android.Graphics;
using Android.OS;
using Android.Preferences;
using Android.Runtime;
using Android.Util;
using Android.Views;
using US.Sollanex.ME;
using US.Sollanex.ME.Markers;
using US.Sollanex.ME.Styles;
using Location = US.Sollanex.ME.Location;
using Android.Gms.Common;
using Android.Gms.Common.Apis;
using Android.Widget;
using Java.Lang;
using Environment = System.Environment;
using File = System.IO.File;

namespace evvilin
{
    public partial class MapFragment
	{
        System.Diagnostics.Stopwatch speedStopwatch = new System.Diagnostics.Stopwatch();

		static int RADAR_RESPONSE_LENGTH = 12;
		static string RADAR_AUS = Utils.ServerAddress("RADAR_AUS", "http://tiles.example/tiles/radar_aus_ts/1/{0}");
		static string RADAR_AUS_ARRAY = Utils.ServerAddress("RADAR_AUS_ARRAY", "http://tiles.example/tiles/radar_aus_ts/1/radar_aus_ts_2hr.js");
		static string RADAR_USA = Utils.ServerAddress("RADAR_USA", "http://tiles.example/tiles/radar_us_ts/1/{0}");
		static string RADAR_USA_ARRAY = Utils.ServerAddress("RADAR_USA_ARRAY", "http://tiles.example/tiles/radar_us_ts/1/radar_us_ts_2hr.js");
		static string FREEZINGLEVEL = Utils.ServerAddress("FREEZINGLEVEL", "http://weather.example/server/weather/fzl/{0}");
		static string FREEZINGLEVEL_ARRAY = Utils.ServerAddress("FREEZINGLEVEL_ARRAY", "http://weather.example/server/weather/fzl/fzl.js");
		static string SURFACEPRESSURE = Utils.ServerAddress("SURFACEPRESSURE", "http://weather.example/server/weather/sfc/{0}");
		static string SURFACEPRESSURE_ARRAY = Utils.ServerAddress("SURFACEPRESSURE_ARRAY", "http://weather.example/server/weather/sfc/sfc.js");

		static bool centreAircraft = false;

        string _currentMapOverlayName = "";

		private DateTime lastUpdateTime = DateTime.Now;
		/// <summary>
		/// Keeps the map in step with the traffic dictionary. A shown entry whose key is already in
		/// m_traffics has its pointer line, marker and label moved in place. A new one gets a
		/// centred rotating icon and a label marker, and its key is recorded so the next pass
		/// updates it instead of adding it again. A hidden entry that was drawn has its markers
		/// removed and its key dropped.
		/// </summary>
		public void DrawTrafficIcons(Dictionary<string, AdsbTraffic> traffics)
		{
			// The lock is held for the whole enumeration, so the loop does not overlap other code
			// that locks the same dictionary. The map calls are only queued, and they run on the
			// UI thread after this method may have returned.
			lock (traffics)
			{
				foreach (KeyValuePair<string, AdsbTraffic> traffic in traffics)
				{
					if (traffic.Value.Show)
					{
						// The pointer line ends one sixtieth of the ground speed along the track
						// from the aircraft. For example, a ground speed of 120 gives a line of
						// length 2 on the track radial.
						var speedNmPerSec = traffic.Value.groundSpeed / 60.0;
						var pointOne = new Location(traffic.Value.latitude, traffic.Value.longitude);
						var pointTwo = US.Sollanex.ME.Math.LocationOnRadial(pointOne, traffic.Value.track, speedNmPerSec);
						Location[] routePoints = { pointOne, pointTwo };

						var labelBitmap = generateTrafficLabel(traffic.Value.callsign, traffic.Value.altitude.ToString(), traffic.Value.groundSpeed.ToString());
						PointF offset = new PointF(12, 10);

						// On the update path the line is re-added under the same name, the icon is
						// moved and turned to the track, and the label gets a fresh bitmap and
						// position.
						if (m_traffics.Contains(traffic.Key))
						{
							// These lambdas read traffic.Value when they run, not when they are
							// queued.
							Activity.RunOnUiThread(() =>
							{
								m_mapView.AddDynamicLineToVectorMap("TrafficPointers", traffic.Key + "line", routePoints, markerPointerStyle);
								m_mapView.SetDynamicMarkerLocation("TrafficMarkers", traffic.Key, new Location(traffic.Value.latitude, traffic.Value.longitude));
								m_mapView.SetDynamicMarkerRotation("TrafficMarkers", traffic.Key, traffic.Value.track, .2);
								m_mapView.SetDynamicMarkerImage("TrafficMarkers", traffic.Key + "Label", labelBitmap);
								m_mapView.SetDynamicMarkerLocation("TrafficMarkers", traffic.Key + "Label", new Location(traffic.Value.latitude, traffic.Value.longitude));
								m_mapView.SetDynamicMarkerOffset("TrafficMarkers", traffic.Key + "Label", offset);
							});
						}
						else
						{
							// The key is recorded here, before the queued adds run, so a following
							// pass takes the update branch for this aircraft.
							m_traffics.Add(traffic.Key);
							var markerLabel = new DynamicMarker();
							markerLabel.Name = traffic.Key + "Label";
							markerLabel.SetImage(labelBitmap, false);
							markerLabel.Location = new Location(traffic.Value.latitude, traffic.Value.longitude);

							var marker = new DynamicMarker();
							marker.Name = traffic.Key;
							marker.SetImage("trafficIcon");
							// Anchors the icon at its centre (half of a TRAFFICICONSIZE square) so
							// rotation by track turns it about the aircraft position.
							marker.AnchorPoint = new PointF(dpToPx(TRAFFICICONSIZE) / 2f, dpToPx(TRAFFICICONSIZE) / 2f);
							// With true-north alignment, a track given in degrees from north turns
							// the icon to match on the map.
							marker.RotationType = MarkerRotationType.KMarkerRotationTrueNorthAligned;
							marker.Location = new Location(traffic.Value.latitude, traffic.Value.longitude);

							Activity.RunOnUiThread(() =>
							{
								m_mapView.AddDynamicLineToVectorMap("TrafficPointers", traffic.Key + "line", routePoints, markerPointerStyle); // add line to dynamic layer
								m_mapView.AddDynamicMarkerToMap("TrafficMarkers", marker); // add dynamic marker to dynamic layer
								m_mapView.AddDynamicMarkerToMap("TrafficMarkers", markerLabel); // add dynamic marker to dynamic layer
							});
						}
					}
					else
					{
						// Hidden traffic loses its icon and label and is forgotten, so it is added
						// fresh if it shows again; its pointer line goes with the layer's clear.
						// The removal is queued to the UI thread behind the work queued for it.
						if (m_traffics.Contains(traffic.Key))
						{
							Activity.RunOnUiThread(() =>
							{
								m_mapView.RemoveDynamicMarkerFromMap("TrafficMarkers", traffic.Key);
								m_mapView.RemoveDynamicMarkerFromMap("TrafficMarkers", traffic.Key + "Label");
							});
							m_traffics.Remove(traffic.Key);
						}
					}
				}
			}
		}

        /// <summary>
        /// Any old label with the same name is removed first, so calling this again replaces the
        /// label rather than stacking a second one. With showLabel false, the only effect is the
        /// removal.
        /// </summary>
        private void showDistanceRingLabel(int distance, bool showLabel)
		{
			var markerName = "RingLabel" + distance.ToString();

			m_mapView.RemoveDynamicMarkerFromMap("circleLabels", markerName);

			if(showLabel)
			{
			    var labelBitmap = Utils.GenerateDistanceRingLabel(distance.ToString());
				var marker = new DynamicMarker();
                marker.Name = markerName;
                marker.SetImage(labelBitmap, false);
                marker.AnchorPoint = new PointF(dpToPx(12), dpToPx(10));
				// A radial of -45 puts the label on the ring to the north-west of the current
				// position, at the ring's own distance. The current location must be set when
				// showLabel is true.
				var loc = US.Sollanex.ME.Math.LocationOnRadial(new Location(_currentLocation.Latitude, _currentLocation.Longitude), -45, distance);
				marker.Location = loc;
				marker.RotationType = MarkerRotationType.KMarkerRotationScreenEdgeAligned;
				marker.Rotation = -45;
				m_mapView.AddDynamicMarkerToMap("circleLabels", marker);
			}
		}

		/// <summary>
		/// Converts density-independent pixels to pixels and rounds to the nearest whole pixel. For
		/// example, 18 dp at density 2.625 is 47.25, which becomes 47.
		/// </summary>
		private int dpToPx(int dp)
		{
			var density = Resources.DisplayMetrics.Density;
			return (int)System.Math.Round((double)(dp * density));
		}

		/// <summary>
		/// Resources is only read while the fragment is added. When it is not added, the method
		/// returns 0 instead of a converted value.
		/// </summary>
		private double pxToDp(int px)
		{
            if (IsAdded)
            {
                var density = Resources.DisplayMetrics.Density;
                return px / (double) density;
            }
		    return 0;
		}

        public enum AircraftColor
		{
			Black,
			Blue,
			Red,
			Orange,
			Shadow
		}

		/// <summary>
		/// Loads five square icons of PLANEICONSIZE dp, from drawables named by the aircraftIcon
		/// setting plus the suffixes 1 to 5, in that order. The list is rebuilt on each call rather
		/// than appended to. A name with no matching drawable makes GetIdentifier return 0.
		/// </summary>
		private void setAircraftIcons()
		{
			var iconSize = dpToPx(PLANEICONSIZE);
            var aircraftIcon = Utils.getSetting("aircraftIcon");
            m_currentAircraftIcon = aircraftIcon;
			m_aircraftIconColors = new List<Bitmap>();
            for (int i = 1; i < 6; i++)
            {
                var iconBitmap = Bitmap.CreateScaledBitmap(BitmapFactory.DecodeResource(Activity.Resources, Resources.GetIdentifier(aircraftIcon + i, "drawable", Activity.PackageName)), iconSize, iconSize, true);
                m_aircraftIconColors.Add(iconBitmap);

            }
		}

		// creates an array of points that lie on the circumferance
        private Location[] generateCirclePoints(Location center, double radius, int nrOfPoints)
        {
            // The array has one more slot than nrOfPoints, so the ring can be closed by repeating
            // radial 0. For example, with 4 points the radials are 0, 90, 180 and 270, followed by
            // 0 again.
            var points = new Location[nrOfPoints+1];

            for (int i = 0; i < nrOfPoints; i++)
            {
                var radial = (360.0 / nrOfPoints) * i;
                var point = US.Sollanex.ME.Math.LocationOnRadial(center, radial, radius);
                points[i] = point;
            }
            points[nrOfPoints] = US.Sollanex.ME.Math.LocationOnRadial(center, 0, radius);
            return points;
		}

		private Location[] generateCircleArc(Location center, double radius, int nrOfPoints, double startAngle, double endAngle)
		{
			// Unlike the circle, this includes both end angles and does not close the shape. For
			// example, 0 to 90 with 3 steps gives radials 0, 30, 60 and 90.
			var points = new Location[nrOfPoints+1];

			for (int i = 0; i <= nrOfPoints; i++)
			{
				var radial = startAngle + ((endAngle - startAngle) / nrOfPoints) * i;
				var point = US.Sollanex.ME.Math.LocationOnRadial(center, radial, radius);
				points[i] = point;
			}

			return points;
		}

		public void SaveTrackTimeOut()
		{
			// Only sets the flag. Acting on it is left to whatever reads m_saveTrackTimeOut.
			m_saveTrackTimeOut = true;
		}
		/// <summary>
		/// Stores the current fix as a track point with a UTC time. When showTrack is on, the
		/// method also draws the segment from the previous fix to this one.
		/// </summary>
		public void SaveTrack()
		{
			var track = new TrackPoint();
			track.latitude = (float)_currentLocation.Latitude;
			track.longitude = (float)_currentLocation.Longitude;
			track.altitude = (float)_currentLocation.Altitude;
			track.heading = _currentLocation.Bearing;
			track.speed = _currentLocation.Speed;
			track.time = DateTime.UtcNow;

            // The database work is done under a lock on the shared helper instance, the same lock
            // DrawCompleteTrack takes for its read.
            lock (SettingsDBHelper.Instance)
            {
                SettingsDBHelper.Instance.Insert(track);
            }

            if (Utils.getBoolSetting("showTrack", false))
            {
                var positions = new Location[2];
                if (m_previousLocation != null && _currentLocation != null)
                {
                    positions[0] = new Location(m_previousLocation.Latitude, m_previousLocation.Longitude);
                    positions[1] = new Location(_currentLocation.Latitude, _currentLocation.Longitude);
                    // Each segment has its own name (the saved point's id), so one does not
                    // replace another.
                    m_mapView.AddDynamicLineToVectorMap("track", track.id.ToString(), positions, m_trackLineStyle);
                }
            }
			// The previous location is updated even when the track is hidden, so turning the
			// setting on starts from the last saved fix.
			m_previousLocation = _currentLocation;
		}

		/// <summary>
		/// Rebuilds the whole track layer from the database. The line colour is taken from the
		/// trackColor preference, which defaults to the red resource. Points are read newest first
		/// by id.
		/// </summary>
		public void DrawCompleteTrack()
		{
            clearTrack();

            m_trackLineStyle.StrokeColor = new Color(PreferenceManager.GetDefaultSharedPreferences(Application.Context)
                      .GetInt("trackColor", Android.Support.V4.Content.ContextCompat.GetColor(Application.Context, Resource.Color.red)));

            List<TrackPoint> trackPoints;
            lock (SettingsDBHelper.Instance)
            {
                trackPoints = SettingsDBHelper.Instance.Table<TrackPoint>().OrderByDescending(v => v.id).ToList();
            }

		    var positions = new List<Location>();
            foreach (var point in trackPoints)
		    {
		        positions.Add(new Location(point.latitude, point.longitude));
                // Splits the track into lines of 500 points; the last point of one chunk starts
                // the next, so the chunks join.
                if (positions.Count() == 500)
                {
                    m_mapView.AddLineToVectorMap("track", positions.ToArray(), m_trackLineStyle);
                    positions.RemoveRange(0, positions.Count() - 1);
                }
            }

            m_mapView.AddLineToVectorMap("track", positions.ToArray(), m_trackLineStyle);
		}

        /// <summary>
        /// The track layer is removed and then added again empty, at TRACKZ with full opacity. This
        /// order leaves a layer named "track" ready for the lines drawn afterwards.
        /// </summary>
        private void clearTrack()
		{
            m_mapView.RemoveMap("track", true);
            var trackMap = new VectorMapInfo();
            trackMap.Name = "track";
            trackMap.ZOrder = TRACKZ;
            trackMap.Alpha = 1.0f;
			m_mapView.AddMapUsingMapInfo(trackMap);
		}

        /// <summary>
        /// Builds a 100 by 50 dp label with callsign, altitude and ground speed on three lines.
        /// Each line is first stroked in thick black 1 dp right and down, and then filled in cyan
        /// over it, so the text reads as outlined on any background.
        /// </summary>
        private Bitmap generateTrafficLabel(string callsign, string altitude, string groundspeed)
		{
            Bitmap bitmap = Bitmap.CreateBitmap(dpToPx(100), dpToPx(50), Bitmap.Config.Argb8888);
            Canvas canvas = new Canvas(bitmap);

			float textSize = dpToPx(18);

			Paint textPaint = new Paint()
            {
                AntiAlias = true,
				Color = Color.Cyan,
                TextSize = textSize
			};

			Paint outlinePaint = new Paint();
			outlinePaint.SetStyle(Paint.Style.Stroke);
			outlinePaint.StrokeWidth = dpToPx(5);
			outlinePaint.AntiAlias = true;
			outlinePaint.Color = Color.Black;
			outlinePaint.TextSize = textSize;

			canvas.DrawText(callsign, dpToPx(11), dpToPx(16), outlinePaint);
			canvas.DrawText(altitude, dpToPx(11), dpToPx(31), outlinePaint);
			canvas.DrawText(groundspeed, dpToPx(11), dpToPx(46), outlinePaint);
            canvas.Save();

			canvas.DrawText(callsign, dpToPx(10), dpToPx(15), textPaint);
			canvas.DrawText(altitude, dpToPx(10), dpToPx(30), textPaint);
            canvas.DrawText(groundspeed, dpToPx(10), dpToPx(45), textPaint);

            return bitmap;
        }

		/// <summary>
		/// Builds a 200 by 60 dp label with two lines of white text over a black stroke. The stroke
		/// is set 1 dp right and 2 dp down from the fill.
		/// </summary>
		private Bitmap generateOverlayTimeLabel(string UTCTime, string interval)
        {
            Bitmap bitmap = Bitmap.CreateBitmap(dpToPx(200), dpToPx(60), Bitmap.Config.Argb8888);
            Canvas canvas = new Canvas(bitmap);

			float textSize = dpToPx(20);

            Paint textPaint = new Paint()
            {
                AntiAlias = true,
				Color = Color.White,
				TextSize = textSize
			};

			Paint outlinePaint = new Paint();
			outlinePaint.SetStyle(Paint.Style.Stroke);
			outlinePaint.StrokeWidth = dpToPx(5);
			outlinePaint.AntiAlias = true;
			outlinePaint.Color = Color.Black;
			outlinePaint.TextSize = textSize;

			canvas.DrawText(UTCTime, dpToPx(11), dpToPx(18), outlinePaint);
			canvas.DrawText(interval, dpToPx(11), dpToPx(40), outlinePaint);
            canvas.Save();

			canvas.DrawText(UTCTime, dpToPx(10), dpToPx(16), textPaint);
            canvas.DrawText(interval, dpToPx(10), dpToPx(38), textPaint);

            return bitmap;
        }

		/// <summary>
		/// Builds an 88 by 48 dp waypoint label. The icon is drawn unscaled at the top-left corner.
		/// A white rounded frame is drawn from 24 to 84 dp across and 24 to 42 dp down, and a blue
		/// fill sits 1 dp inside it. The name is written in white at 30, 38 dp.
		/// </summary>
		private Bitmap generateUserWaypointLabel(Bitmap icon, string name)
		{
            Bitmap bitmap = Bitmap.CreateBitmap(dpToPx(88), dpToPx(48), Bitmap.Config.Argb8888);
            Canvas canvas = new Canvas(bitmap);

			float textSize = dpToPx(16);

            Paint textPaint = new Paint()
            {
                AntiAlias = true,
                Color = Color.White,
                TextSize = textSize 
            };

			Paint outlinePaint = new Paint();
			outlinePaint.SetStyle(Paint.Style.Stroke);
			outlinePaint.StrokeWidth = dpToPx(3);
			outlinePaint.AntiAlias = true;
			outlinePaint.Color = Color.White;

			Paint iconPaint = new Paint();
			iconPaint.SetStyle(Paint.Style.Fill);
			iconPaint.StrokeWidth = dpToPx(5);
			iconPaint.AntiAlias = true;
			iconPaint.Color = Color.Blue;

			canvas.DrawBitmap(icon, new Matrix(), null);

			var outlineRect = new RectF(dpToPx(24), dpToPx(24), dpToPx(84), dpToPx(42));
			canvas.DrawRoundRect(outlineRect, dpToPx(4), dpToPx(4), outlinePaint);
			var innerRect = new RectF(dpToPx(25), dpToPx(25), dpToPx(83), dpToPx(41));
			canvas.DrawRoundRect(innerRect, dpToPx(4), dpToPx(4), iconPaint);
			canvas.Save();

			canvas.DrawText(name, dpToPx(30), dpToPx(38), textPaint);

			return bitmap;
		}

        double m_mapScale = 100;

        double m_closestDistance = 100000;

		MapOrientation m_currentMapOrientation = MapOrientation.NorthUp;

		public delegate void ClearRouteHandler();
		public delegate void ETAHandler(DateTime eta);
		public delegate void ETIHandler(TimeSpan eti);
		public delegate void DIRHandler(bool active, double direction);
        public delegate void DTKHandler(double dtk);
		public delegate void CrossTrackErrorHandler(double distance);
		public delegate void TimerHandler();
		public delegate void LocationHandler(US.Sollanex.ME.Location loc);
		public delegate void AltitudeHandler(int altitude);
		public delegate void DestinationHandler(string destination);
		public delegate void RemainingDistanceHandler(double distance);
		public delegate void AglHandler(int altitude);
		public delegate void GroundSpeedHandler(int groundSpeed);
		public delegate void DirectionHandler(double direction);
		public delegate void DistanceHandler(double distance);

		public enum LongPressMode
        {
            Idle,
            MovePoint,
            MoveLeg
        }

		/// <summary>
		/// The int base gives FreeRotation the value 0 through TrackUp the value 3, in declared
		/// order.
		/// </summary>
		public enum MapOrientation : int
		{
			FreeRotation,
			NorthUp,
			PlannedTrackUp,
			TrackUp
		}
	}
}
