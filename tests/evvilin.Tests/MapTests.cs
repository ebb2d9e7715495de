using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SydeRo;
using Xunit;

namespace evvilin.Tests
{
	public class MapTests
	{
		static string Do (string command) => Device.Phone.Command (command);

		/// <summary>The app behind its checks, on nav data around Sydney, with the map tab shown; the
		/// phone's last fix is the one given, else none.</summary>
		internal static string StartTheMap (Action<SQLite.SQLiteConnection> fill = null, Android.Locations.Location lastFix = null)
		{
			Android.Gms.Location.LocationServices.LastLocation = lastFix;
			using (var route = DatabaseManager.GetRouteDBConnection ()) {
				route.CreateTable<NavDataObject> ();
				route.DeleteAll<NavDataObject> ();
			}
			Utils.saveSetting ("showausdata", true);
			SettingsTests.StartBehindTheChecks (db => {
				db.Insert (new TileDatabaseModel { Fir = "YMMM" });
				db.Insert (new TerminalDatabaseModel { ID = 1, identifier = "YSSY", name = "SYDNEY", type = "AD", latitude = -33.9461f, longitude = 151.1772f, altitude = 21, tile = 1 });
				db.Insert (new TerminalDatabaseModel { ID = 2, identifier = "YSBK", name = "BANKSTOWN", type = "AD", latitude = -33.9244f, longitude = 150.9883f, altitude = 29, tile = 1 });
				db.Insert (new TerminalDatabaseModel { ID = 3, identifier = "YSCN", name = "CAMDEN", type = "AD", latitude = -34.0403f, longitude = 150.6872f, altitude = 230, tile = 1 });
				db.Insert (new NavAidDatabaseModel { ID = 1, identifier = "SY", name = "SYDNEY", type = "VOR", latitude = -33.9431f, longitude = 151.1806f, frequency = "112.1" });
				db.Insert (new WaypointDatabaseModel { ID = 1, identifier = "PSP", name = "PROSPECT", type = "VFR", latitude = -33.80f, longitude = 150.90f });
				fill?.Invoke (db);
			});
			return WaitForMap ();
		}

		static string WaitForMap () => StartTests.WaitFor ("map_view [Ba3view]");

		/// <summary>The map started again on a saved route of the airports named (YSSY, YSBK, YSCN, PSP).</summary>
		static string StartOnTheRoute (params string[] airports)
		{
			var at = new Dictionary<string, (float, float)> { ["YSSY"] = (-33.9461f, 151.1772f), ["YSBK"] = (-33.9244f, 150.9883f), ["YSCN"] = (-34.0403f, 150.6872f), ["PSP"] = (-33.80f, 150.90f) };
			using (var route = DatabaseManager.GetRouteDBConnection ())
				for (int i = 0; i < airports.Length; i++)
					route.Insert (new NavDataObject { ID = i + 1, identifier = airports [i], latitude = at [airports [i]].Item1, longitude = at [airports [i]].Item2 });
			Device.Phone.Start ();
			return WaitForMap ();
		}

		[Fact]
		public void TheMapOpensAndFollowsTheAircraft ()
		{
			Do ("gps off");
			try {
				Assert.Contains ("dialog: Location Services Not Active", StartTheMap ());
			} finally {
				Do ("gps on");
			}
			Do ("button negative");

			// M1: the base map, the layers, the aircraft and the HUD.
			var screen = Do ("screen");
			Assert.Contains ("map baseMaps (MBTiles) visible z=1", screen);
			Assert.Contains ("map routeMarkers (DynamicMarkerMapInfo) visible z=28", screen);
			Assert.Contains ("marker Plane at", screen);
			// With no HUD colour chosen, the boxes take the default colour.
			Assert.Contains ("HudBox4 [TextView] \"0 kt\" colour #21272B", screen);

			// M2: fixes move and turn the aircraft; its colour follows the accuracy.
			screen = Do ("location -33.95 151.18 300 50 90 10");
			Assert.Contains ("marker Plane at -33.95,151.18 rotation 90 image bonanza2", screen);
			Assert.Contains ("marker Shadow at -33.95,151.18 rotation 90 image bonanza5", screen);
			Assert.Contains ("HudBox3 [TextView] \"984 ft\"", screen);
			Assert.Contains ("HudBox4 [TextView] \"97 kt\"", screen);
			// M15: the watch is told the altitude, the ground speed and whether the aircraft flies.
			Assert.Contains ("watch: [{\"key\":0,\"type\":\"string\",\"length\":4,\"value\":\"984\"},{\"key\":1,\"type\":\"string\",\"length\":3,\"value\":\"97\"},{\"key\":2", screen);
			Assert.Contains ("marker Plane at -33.96,151.18 rotation 180 image bonanza3", Do ("location -33.96 151.18 300 50 180 70"));
			Assert.Contains ("marker Plane at -33.97,151.18 rotation 180 image bonanza1", Do ("location -33.97 151.18 300 50 180 170"));
			Assert.Contains ("HudBox2 [TextView] \"167°\"", screen = Do ("screen"));

			// M4: locked to the aircraft, the camera follows it; the orientation cycles.
			screen = Do ("tap centre_aircraft_button");
			Assert.Contains ("toast: Locked to aircraft", screen);
			Assert.Contains ("centre_aircraft_button [ImageButton] ic_gps_fixed_black_24dp", screen);
			Assert.Contains ("camera -33.98,151.18", Do ("location -33.98 151.18 300 50 180 10"));
			Assert.Contains ("toast: Planned Track Up", Do ("tap orientation_button"));
			Assert.Contains ("toast: Track Up", Do ("tap orientation_button"));
			Assert.Contains ("heading 270", Do ("location -33.98 151.17 300 50 270 10"));
			Assert.Contains ("toast: Free Rotation", Do ("tap orientation_button"));
			screen = Do ("tap orientation_button");
			Assert.Contains ("toast: North Up", screen);
			Assert.Contains ("heading 0", screen);
			Assert.Contains ("toast: Free pan", Do ("tap centre_aircraft_button"));
		}

		[Fact]
		public void TheChartMenuAddsTheChartAndTheDownloadedChartUnderTheCentreOnTop ()
		{
			StartTheMap (lastFix: new Android.Locations.Location ("gps") { Latitude = -34, Longitude = 151 }, fill: db => {
				db.Insert (new MapOverlayDatabaseModel { area_name = "Sectional", type = "VFR", projection = "slippy", url = "http://127.0.0.1/tiles/sectional", zoomScale = "11.5" });
				db.Insert (new MapOverlayDatabaseModel { area_name = "Satellite Map", type = "SAT", projection = "slippy", url = "http://127.0.0.1/tiles/sat", zoomScale = "17" });
				foreach (var (section, lat) in new [] { (1, -33.0), (2, -35.0) }) {
					db.Insert (new DownloadSection { sectionId = section, sectionName = "Area " + section });
					foreach (var (dLat, lon) in new [] { (0.0, 150.0), (0.0, 152.0), (-2.0, 152.0), (-2.0, 150.0) })
						db.Insert (new AreaBound { map_id = section, latitude = lat + dLat, longitude = lon });
				}
			});
			var current = DatabaseManager.GetDatabase ("current");
			lock (SettingsDBHelper.Instance) {
				SettingsDBHelper.Instance.DeleteAll<MapDataDownload> ();
				foreach (var (name, section) in new [] { ("Sydney sectional", 1), ("Canberra sectional", 2) })
					SettingsDBHelper.Instance.Insert (new MapDataDownload { name = name, url = "http://127.0.0.1/maps/sectional/" + section, path = "/maps/" + section + ".mbtiles", status = 1, sectionId = section, dbVersion = current.Url, download_type = 16, chart_type = 1 });
			}

			// M5: a chart from the menu replaces the one shown and is kept for the next start.
			var screen = Do ("menu Sectional");
			Assert.Contains ("map Sectional (streaming raster) visible z=2", screen);
			Assert.Contains ("map Sydney sectional (MBTiles) visible z=4", screen);
			Assert.Contains ("map Canberra sectional (MBTiles) visible z=3", screen);
			screen = Do ("menu Satellite Map");
			Assert.Contains ("map Satellite Map (streaming raster) visible z=2", screen);
			Assert.DoesNotContain ("map Sectional", screen);
			Assert.Equal ("Satellite Map", Utils.getSetting ("currentMap"));
		}

		[Fact]
		public void ATapListsWhatIsNearToOpenOrFlyDirectAndTheSearchFliesToAnAirport ()
		{
			StartTheMap ();
			Do ("location -33.95 151.25 300 50 90 10");

			// M6: the items near the tap, by distance, then only the airports.
			var screen = Do ("tapmap map_view -33.93 151.1");
			Assert.Contains ("TextViewExtraInfo [TextView] \"Insert User Waypoint\"", screen);
			Assert.Matches ("YSSY    3.9nm(.|\\n)*SY    4.0nm(.|\\n)*YSBK    5.5nm", screen);
			Assert.Contains ("marker BANKSTOWN at -33.9244,150.9883", screen);
			screen = Do ("tap airport_items");
			Assert.Contains ("TextViewName [TextView] \"SYDNEY AD\"", screen);
			Assert.DoesNotContain ("SYDNEY VOR", screen);

			// The airport's page, and the map as it was.
			screen = Do ("tap TextViewName 2");
			Assert.Contains ("terminalLabel [TextView] \"YSBK\"", screen);
			Assert.Contains ("marker BANKSTOWN", Do ("tap tab_fragment_map"));

			// Direct to an airport: the line from the aircraft, its track and distance.
			Do ("tap add_direct_to");
			screen = Do ("tap ImageViewAddButton 0");
			Assert.Contains ("map directTo (VectorMapInfo) visible z=30 alpha=1 geometry=1", screen);
			Assert.Contains ("HudBox0 [TextView] \"YSSY\"", screen);
			Assert.Contains ("HudBox11 [TextView] \"DTK 261°\"", screen);
			Assert.Contains ("HudBox10 [TextView] \"3.6 nm\"", screen);

			// M7: an airport found by its name; the map flies there with a halo.
			Do ("menu action_terminals");
			Do ("type terminalSearch YSCN");
			screen = Do ("pick terminalList 0");
			Assert.Contains ("camera -34.0403,150.68719 altitude 120000", screen);
			Assert.Contains ("pulse searchHalo at -34.0403,150.68719", screen);
		}

		[Fact]
		public void AUserWaypointIsMadeAndShownAndObstaclesAreColouredByHeight ()
		{
			StartTheMap (db => db.Insert (new Obstacle { AGL = 300, AMSL = 400, Latitude = -33.87f, Longitude = 151.21f }));
			lock (SettingsDBHelper.Instance)
				SettingsDBHelper.Instance.DeleteAll<WaypointDatabaseModel> ();
			// Terrain 100 m high around Sydney.
			Directory.CreateDirectory (Path.Combine (Utils.FILE_DIR, "terrain"));
			File.WriteAllBytes (Path.Combine (Utils.FILE_DIR, "terrain", "S34E151.hgt.sum"), Enumerable.Repeat (BitConverter.GetBytes ((short) 100), 61 * 61).SelectMany (b => b).ToArray ());
			Do ("location -33.9 151.2 1000 60 0 10");

			// M8: the first row of a tap's list makes a waypoint there; a wrong latitude is refused.
			Do ("tapmap map_view -33.85 151.05");
			var screen = Do ("tap TextViewName 0");
			Assert.Contains ("dialog: Add Waypoint..", screen);
			Assert.Contains ("waypointLatitude [EditText] \"S33°51.00'\"", screen);
			Do ("type waypointName");
			Do ("type waypointLatitude north");
			screen = Do ("button positive");
			Assert.Contains ("waypointLatitude [EditText] \"north\" error: Wrong format", screen);
			Do ("type waypointLatitude S33 51");
			Assert.DoesNotContain ("dialog: Add Waypoint..", Do ("button positive"));
			var saved = UserWaypointManager.GetInstance ().GetAllUserWaypoints ().Single ();
			Assert.Equal (("Waypoint_0", "WP0", "UserWayPoint"), (saved.name, saved.identifier, saved.type));
			Assert.Equal (-33.85, saved.latitude, 4);

			// Shown on their own layer; the obstacles around the aircraft, coloured by height.
			Do ("tap dismissButton");
			Do ("menu action_viewSettings");
			Do ("tap view_items_textbox");
			Assert.Contains ("map userWaypointMarkerLabels (MarkerMapInfo) visible z=5 alpha=1 markers=1", Do ("tap show_user_waypoints_checkbox"));
			Do ("menu action_viewSettings");
			Do ("tap view_items_textbox");
			Assert.Contains ("map obstacleMarkers (MarkerMapInfo) visible z=5 alpha=1 markers=1", Do ("tap show_obstacles_checkbox"));
			screen = Do ("location -33.9 151.21 1000 60 90 10");
			Assert.Contains ("HudBox8 [TextView] \"2952 ft AGL\"", screen);
			Assert.Contains ("colours 2452:#FFFF00 1952:#FFA500 1452:#FFA500 452:#FF0000", screen);
			Utils.saveSetting ("showUserWaypoints", false);
			Utils.saveSetting ("showObstacles", false);
		}

		/// <summary>The route points as the map shows them.</summary>
		static string[] RoutePoints (string screen) => screen.Split ('\n').Where (l => l.StartsWith ("      marker ") && l.Contains ("Label at ") && !l.Contains ("RingLabel"))
			.Select (l => l.Trim ().Split (' ') [1].Replace ("Label", "")).ToArray ();

		[Fact]
		public void ARouteIsBuiltEditedClearedAndKept ()
		{
			Utils.saveSetting ("nearestItemsButton", "all");
			StartTheMap ();
			Do ("location -33.95 151.25 300 50 90 10");

			// M9: three airports added from the lists at them.
			foreach (var at in new [] { "-33.9461 151.1772", "-33.9244 150.9883", "-34.0403 150.6872" }) {
				Do ("tapmap map_view " + at);
				Do ("tap ImageViewAddButton 0");
			}
			var screen = Do ("screen");
			Assert.Equal (new [] { "YSSY", "YSBK", "YSCN" }, RoutePoints (screen));
			Assert.Contains ("RocketBox at -33.9461,151.1772 rotation 188 \"265°/ 9.5 nm\"", screen);

			// A long press on a leg let go where it was made: the list offers what is there.
			Assert.Contains ("pulse longPressHalo at -33.98,150.84", Do ("longtap map_view -33.98 150.84"));
			Assert.Contains ("TextViewExtraInfo [TextView] \"YSBK    8.0nm\"", Do ("release map_view"));
			Do ("tap dismissButton");

			// A long press on a point drags it; where it is let go, the list offers what is there.
			Assert.Contains ("pulse longPressHalo at -33.9244,150.9883", Do ("longtap map_view -33.9244 150.9883"));
			Do ("drag map_view -33.80 150.90");
			screen = Do ("release map_view");
			Assert.Contains ("delete_point_button [Button] \"Delete point\"", screen);
			Assert.Contains ("TextViewExtraInfo [TextView] \"PSP    0.0nm\"", screen);
			Assert.Equal (new [] { "YSSY", "PSP", "YSCN" }, RoutePoints (Do ("tap ImageViewAddButton 0")));

			// The point deleted; the route as saved comes back at the next start.
			Do ("longtap map_view -33.8 150.9");
			Do ("release map_view");
			Assert.Equal (new [] { "YSSY", "YSCN" }, RoutePoints (Do ("tap delete_point_button")));
			Device.Phone.Start ();
			screen = WaitForMap ();
			Assert.Equal (new [] { "YSSY", "YSCN" }, RoutePoints (screen));
			Assert.Contains ("HudBox0 [TextView] \"YSCN\"", screen);

			// Clear cancelled while a point is picked to move: "+" adds to the route again.
			Do ("longtap map_view -33.9461 151.1772");
			Do ("release map_view");
			Do ("tap clear_textview");
			Do ("button negative");
			Do ("tapmap map_view -33.8 150.9");
			screen = Do ("tap ImageViewAddButton 0");
			Assert.DoesNotContain ("error:", screen);
			Assert.Equal (new [] { "YSSY", "YSCN", "PSP" }, RoutePoints (screen));

			// Cleared, it stays cleared.
			Assert.Contains ("dialog: Clear Route? | Do you want to clear the current route?", Do ("tap clear_textview"));
			Assert.Empty (RoutePoints (Do ("button positive")));
			Device.Phone.Start ();
			Assert.Empty (RoutePoints (WaitForMap ()));
		}

		[Fact]
		public void FlyingTheRouteGivesItsNavigationDataAndTakesTheNextLeg ()
		{
			StartTheMap ();
			StartOnTheRoute ("YSSY", "YSBK", "YSCN", "PSP");
			Do ("menu action_viewSettings");
			Assert.Matches ("map Leg\\d+MM \\(VectorMapInfo\\) visible z=28 alpha=0.7 geometry=9", Do ("tap showmilemarkers_checkbox"));

			// M10: on the first leg, the distance and time to its end, the cross-track error.
			Do ("location -33.93 151.15 1000 60 270 10");
			var screen = Do ("location -33.90 151.10 1000 60 270 10");
			Assert.Contains ("HudBox0 [TextView] \"YSBK\"", screen);
			Assert.Contains ("HudBox10 [TextView] \"5.8 nm\"", screen);
			Assert.Contains ("HudBox7 [TextView] \"00:02\"", screen);
			Assert.Contains ("HudBox12 [TextView] \"XTE 2.2 nm\"", screen);
			Assert.Contains ("HudBox9 [TextView] \"40.2 nm to go\"", screen);

			// Past its end, the next leg is taken.
			Do ("location -33.925 150.99 1000 60 270 10");
			screen = Do ("location -33.95 150.93 1000 60 240 10");
			Assert.Contains ("HudBox0 [TextView] \"YSCN\"", screen);
			Assert.Contains ("HudBox11 [TextView] \"DTK 232°\"", screen);

			// On the last leg, a point behind deleted: the leg flown stays the active one.
			Do ("location -34.04 150.69 1000 60 240 10");
			Assert.Contains ("HudBox0 [TextView] \"PSP\"", Do ("location -34.0 150.72 1000 60 30 10"));
			Do ("longtap map_view -33.9244 150.9883");
			Do ("release map_view");
			Do ("tap delete_point_button");
			screen = Do ("location -33.95 150.76 1000 60 30 10");
			Assert.Contains ("HudBox0 [TextView] \"PSP\"", screen);
			Assert.Contains ("HudBox10 [TextView] \"11.4 nm\"", screen);

			// Again on the first leg: the end of a later leg moved, the readouts stay those of the leg flown.
			using (var route = DatabaseManager.GetRouteDBConnection ())
				route.DeleteAll<NavDataObject> ();
			Utils.saveSetting ("nearestItemsButton", "all");
			StartOnTheRoute ("YSSY", "YSBK", "YSCN", "PSP");
			Do ("location -33.93 151.15 1000 60 270 10");
			Do ("location -33.90 151.10 1000 60 270 10");
			Do ("longtap map_view -33.80 150.90");
			Do ("drag map_view -33.9431 151.1806");
			Do ("release map_view");
			screen = Do ("tap ImageViewAddButton 0");
			Assert.Equal (new [] { "YSSY", "YSBK", "YSCN", "SY" }, RoutePoints (screen));
			Assert.Contains ("HudBox0 [TextView] \"YSBK\"", screen);
			// The end of the leg flown deleted: the distance to go is the merged leg's and the next one's.
			Do ("longtap map_view -33.9244 150.9883");
			Do ("release map_view");
			screen = Do ("tap delete_point_button");
			Assert.Contains ("HudBox9 [TextView] \"47.4 nm to go\"", screen);
		}

		[Fact]
		public void ThePinchScalesTheLabelsTheRingsAndCoursePointerFollowAndTheTrackIsKept ()
		{
			StartTheMap ();
			Utils.saveSetting ("showTrack", true);
			StartOnTheRoute ("YSSY", "YSBK");
			Do ("location -33.95 151.25 1000 60 270 10");

			// M11: zoomed out, a leg too short for its label hides it.
			Assert.Matches ("marker Leg\\d+RocketBox at -33.9461,151.1772 rotation 188 \"265°/ 9.5 nm\"\\n", Do ("pinch map_view 2"));
			Assert.Matches ("marker Leg\\d+RocketBox at -33.9461,151.1772 rotation 188 \"265°/ 9.5 nm\" hidden", Do ("pinch map_view 0.25"));

			// The 3 NM ring from the settings, beside the 10 NM one.
			Do ("tap tab_fragment_settings");
			Do ("pick list 0");
			Do ("tap show3nmDistanceRing");
			var screen = Do ("tap tab_fragment_map");
			Assert.Contains ("map circle (VectorMapInfo) visible z=55 alpha=1 geometry=2", screen);
			Assert.Contains ("marker RingLabel3 at", screen);

			// The course pointer: a line and three arcs in the air, a short arrow on the ground.
			Do ("menu action_viewSettings");
			Do ("tap showcoursepointer_checkbox");
			Assert.Contains ("map CoursePointer (VectorMapInfo) visible z=59 alpha=1 geometry=4", Do ("location -33.95 151.24 1000 60 270 10"));
			// The ten-minute arc is where 60 m/s (116.6 kt) takes the aircraft in ten minutes: 19.4 NM west.
			var engine = (us.sollanex.me.MapView) Android.Runtime.JavaSide.Object (Android.App.Activity.Stack.Last ().FindViewById (Resource.Id.map_view).Handle);
			var arc = engine.Maps.Single (m => m.Name == "CoursePointer").Geometry.Single (g => g.Name == "CoursePointer10").Points;
			Assert.Equal (151.24 - 19.44 / 60 / Math.Cos (33.95 * Math.PI / 180), double.Parse (arc [arc.Length / 2].ToString ().Split (',') [1], System.Globalization.CultureInfo.InvariantCulture), 2);
			Assert.Contains ("map CoursePointer (VectorMapInfo) visible z=59 alpha=1 geometry=2", Do ("location -33.95 151.239 1000 20 270 10"));

			// M12: a fix after the track's time is kept and drawn, and drawn again at the next start.
			int kept;
			lock (SettingsDBHelper.Instance)
				kept = SettingsDBHelper.Instance.Table<TrackPoint> ().Count ();
			Do ("wait 7");
			Do ("location -33.95 151.23 1000 60 270 10");
			lock (SettingsDBHelper.Instance)
				Assert.Equal (kept + 1, SettingsDBHelper.Instance.Table<TrackPoint> ().Count ());
			Device.Phone.Start ();
			Assert.Contains ("map track (VectorMapInfo) visible z=31 alpha=1 geometry=1", WaitForMap ());
		}

		[Fact]
		public void TheMapLocksTakesAnotherAircraftAndFindsAnAddress ()
		{
			Utils.saveSetting ("aircraftIcon", "bonanza");
			StartTheMap (db => db.Insert (new TerminalDatabaseModel { ID = 4, identifier = "YXHP", name = "SYDNEY HELIPORT", type = "HLS", latitude = -33.94f, longitude = 151.17f, tile = 1 }));
			Do ("location -33.95 151.25 300 50 90 10");

			// M15: locked, a tap on the map does nothing.
			Do ("tap lock_map");
			Assert.DoesNotContain ("nearby_holder", Do ("tapmap map_view -33.94 151.17"));
			Do ("tap lock_map");
			Assert.DoesNotContain ("HELIPORT", Do ("tapmap map_view -33.94 151.17"));
			Do ("tap dismissButton");

			// Another aircraft: its icons, and helicopter landing sites in the lists.
			Do ("tap tab_fragment_settings");
			Do ("pick list 0");
			Do ("tap aircraftIcon");
			Do ("pick list 1");
			Assert.Contains ("marker Plane at -33.95,151.25 rotation 90 image blackhawk1", Do ("tap tab_fragment_map"));
			Assert.Contains ("TextViewName [TextView] \"SYDNEY HELIPORT HLS\"", Do ("tapmap map_view -33.94 151.17"));
			Do ("tap dismissButton");

			// U7: an address found from the map's menu moves the map there.
			File.WriteAllText (Path.Combine (AppData.Folder, "geocoder.txt"), "-33.8688,151.2093,1 Macquarie Street, Sydney NSW\n");
			Do ("menu action_find_address");
			Assert.Contains ("text [TextView] \"No Address found\"", Do ("tap searchButton"));
			Do ("type addressEditText Macquarie");
			Assert.Contains ("camera -33.8688,151.2093", Do ("tap searchButton"));
			Utils.saveSetting ("aircraftIcon", "bonanza");
		}

		/// <summary>The Settings tab's User Settings page, with a preference tapped.</summary>
		static string TapTheSetting (string key)
		{
			Do ("tap tab_fragment_settings");
			Do ("pick list 0");
			return Do ("tap " + key);
		}

		[Fact]
		public void XPlaneTakesOverFromTheGpsAndGivesItBack ()
		{
			Utils.saveSetting ("simInterface", false);
			StartTheMap ();
			Do ("location -33.95 151.25 300 50 90 10");

			// M3: on, the simulator's DATA packets (record 20: latitude, longitude, feet) move the aircraft.
			Assert.Contains ("simInterface [PreferenceRow] Simulator interface address | 127.0.0.1 | [x]", TapTheSetting ("simInterface"));
			Assert.Contains ("HudBox0 [TextView] \"---\" colour #FF0000", Do ("tap tab_fragment_map"));
			using (var xplane = new System.Net.Sockets.UdpClient ()) {
				void Send (float lat, float lon) => xplane.Send (new byte [] { (byte) 'D', (byte) 'A', (byte) 'T', (byte) 'A', 0 }.Concat (BitConverter.GetBytes (20)).Concat (new [] { lat, lon, 4500f, 0, 0, 0, 0, 0 }.SelectMany (BitConverter.GetBytes)).ToArray (), 41, "127.0.0.1", 49002);
				Send (-33.9f, 151.0f);
				var screen = StartTests.WaitFor ("marker Plane at -33.9,151");
				Assert.Contains ("HudBox3 [TextView] \"4500 ft\"", screen);

				// Off, the GPS moves it again; on again, so does the simulator.
				TapTheSetting ("simInterface");
				Do ("tap tab_fragment_map");
				Send (-33.8f, 150.0f);
				Assert.Contains ("marker Plane at -33.95,151.1", Do ("location -33.95 151.1 300 50 90 10"));
				TapTheSetting ("simInterface");
				Do ("tap tab_fragment_map");
				Do ("wait 1");
				Send (-33.85f, 150.5f);
				StartTests.WaitFor ("marker Plane at -33.85,150.5");
				TapTheSetting ("simInterface");
			}
		}

		/// <summary>A BaseStation (SBS-1) message: its transmission type, aircraft address and fields 10 to 15.</summary>
		static string Sbs (int type, string icao, string callsign = "", string altitude = "", string speed = "", string track = "", string lat = "", string lon = "")
			=> string.Join (",", new [] { "MSG", type.ToString (), "1", "1", icao, "1", "", "", "", "", callsign, altitude, speed, track, lat, lon, "", "", "", "", "", "0" }) + "\r\n";

		[Fact]
		public void TrafficComesFromTheAdsPiTheEnigmaAndLiveSharing ()
		{
			Utils.saveSetting ("showTraffic", false);
			Utils.saveSetting ("fentadexLive", false);
			StartTheMap ();
			Do ("location -33.95 151.25 300 50 90 10");
			Do ("menu action_viewSettings");
			Do ("tap showtraffic_checkbox");

			// M13: the ADS-Pi's feed on TCP 30003, connected from its settings page.
			var feeder = new System.Net.Sockets.TcpListener (System.Net.IPAddress.Loopback, 30003);
			feeder.Start ();
			Do ("tap tab_fragment_settings");
			Do ("pick list 2");
			Do ("pick list 0");
			Do ("type adspiIP 127.0.0.1");
			Do ("tap adspiConnect");
			using (var feed = new StreamWriter (feeder.AcceptTcpClient ().GetStream ()) { AutoFlush = true }) {
				feed.Write (Sbs (1, "7C1234", callsign: "QFA1") + Sbs (3, "7C1234", altitude: "5000", lat: "-33.90", lon: "151.05") + Sbs (4, "7C1234", speed: "180", track: "90"));
				Do ("tap tab_fragment_map");
				Assert.Contains ("marker 7C1234Label at -33.9,151.05 \"QFA1 5000 180\"", StartTests.WaitFor ("marker 7C1234Label"));
				AdspiConnection.disconnect ();
			}
			feeder.Stop ();

			// The Enigma receiver picked from the Bluetooth devices: its lines come through the serial port.
			File.WriteAllText (Path.Combine (AppData.Folder, "bluetooth.txt"), "Enigma ADS-B,00:11:22:33:44:55,paired\n");
			File.WriteAllText (Path.Combine (AppData.Folder, "bluetooth-00-11-22-33-44-55.txt"), Sbs (1, "7CABCD", callsign: "RXA3") + Sbs (3, "7CABCD", altitude: "3500", lat: "-33.97", lon: "151.02"));
			Do ("tap tab_fragment_settings");
			Do ("back");
			Do ("back");
			Do ("pick list 2");
			Assert.Contains ("paired_devices [ListView] 0: Enigma ADS-B\\n00:11:22:33:44:55", Do ("pick list 1"));
			Do ("pick paired_devices 0");
			Do ("tap tab_fragment_map");
			var screen = StartTests.WaitFor ("marker 7CABCDLabel");
			Assert.Contains ("marker 7CABCDLabel at -33.97,151.02 \"RXA3 3500 0\"", screen);
			// Silent for 15 s, it goes.
			for (int i = 0; i < 40 && screen.Contains ("marker 7CABCD"); i++)
				screen = Do ("wait 1");
			Assert.DoesNotContain ("marker 7CABCD", screen);
			BluetoothConnection.BTManager.stop ();
			Do ("tap tab_fragment_settings");
			Do ("back");

			// Live sharing: another aircraft's report comes back as traffic, and this one's is sent.
			using (var other = new System.Net.Http.HttpClient ())
				other.PostAsync (AppData.Server.BaseUrl + "/live/position", new System.Net.Http.StringContent ("{\"altitude\":6500,\"latitude\":-34.05,\"longitude\":151.0,\"groundSpeed\":136,\"heading\":180,\"status\":3,\"callsign\":\"VH-XYZ\",\"udid\":\"other\"}")).Wait ();
			TapTheSetting ("fentadexLive");
			Do ("tap tab_fragment_map");
			Assert.Matches ("marker \\d+Label at -34.05,151 \" 6500 136\"", StartTests.WaitFor (" 6500 136\""));
			TapTheSetting ("fentadexLive");
		}

		[Fact]
		public void WeatherOverlaysStepAndPlayAndLightningIsShownAroundTheMapCentre ()
		{
			Utils.saveSetting ("globalLighting", false);
			var radar = Path.Combine (AppData.ServerRoot, "tiles", "radar_aus_ts", "1");
			Directory.CreateDirectory (radar);
			File.WriteAllText (Path.Combine (radar, "radar_aus_ts_2hr.js"), "var frames = [\"20261214-0900\",\"20261214-0910\",\"20261214-0920\"];");
			Directory.CreateDirectory (Path.Combine (AppData.ServerRoot, "server", "weather", "sfc"));
			File.WriteAllText (Path.Combine (AppData.ServerRoot, "server", "weather", "sfc", "sfc.js"), "[]");
			StartTheMap ();

			// M14: the radar's frames, the newest shown with its time; stepped back, then played.
			Do ("menu action_showWeather");
			var screen = Do ("tap weather_radar_checkbox");
			Assert.Contains ("map 20261214-0920 (streaming raster) visible z=20 alpha=0.7", screen);
			Assert.Contains ("map 20261214-0910 (streaming raster) hidden z=20 alpha=0.7", screen);
			Assert.Contains ("overlay_time [ImageView] 14 09:20 UTC", screen);
			screen = Do ("tap reverse_btn");
			Assert.Contains ("map 20261214-0910 (streaming raster) visible z=20 alpha=0.7", screen);
			Assert.Contains ("overlay_time [ImageView] 14 09:10 UTC", screen);
			Assert.Contains ("overlay_play_btn [ImageButton] zzz_av_pause", Do ("tap overlay_play_btn"));
			StartTests.WaitFor ("map 20261214-0900 (streaming raster) visible");
			Do ("tap overlay_play_btn");

			// Another overlay takes the radar's place; with no frames on the server there is none to show.
			Do ("menu action_showWeather");
			screen = Do ("tap surface_pressure_checkbox");
			Assert.Contains ("weather_radar_checkbox [CheckBox] [ ] Weather radar", Do ("menu action_showWeather"));
			Assert.DoesNotContain ("map 2026", screen);
			Assert.DoesNotContain ("error:", Do ("tap forward_btn"));

			// The IR satellite's frames: the newest is shown as soon as they are loaded.
			foreach (var time in new [] { "2026-12-14T05:50:00Z", "2026-12-14T06:00:00Z" })
				Directory.CreateDirectory (Path.Combine (AppData.ServerRoot, "velocity", Velocity.IRSATELLITEPRODUCTCODE, time));
			Do ("menu action_showWeather");
			screen = Do ("tap irsat_checkbox");
			Assert.Contains ("map 2026-12-14T06:00:00Z (VirtualMapInfo) visible", screen);
			Assert.Contains ("map 2026-12-14T05:50:00Z (VirtualMapInfo) hidden", screen);

			// Lightning within 20 degrees of the map's centre.
			Directory.CreateDirectory (Path.Combine (AppData.ServerRoot, "velocity"));
			File.WriteAllText (Path.Combine (AppData.ServerRoot, "velocity", "lightning.json"), "{\"lightning\":{\"data\":[{\"coordinates\":[151.1,-33.9]},{\"coordinates\":[100.0,-10.0]}]}}");
			Do ("location -33.95 151.1 300 50 90 10");
			Do ("tap centre_aircraft_button");
			Do ("menu action_showWeather");
			screen = Do ("tap show_global_lightning_checkBox");
			Assert.Contains ("marker -33.9 at -33.9,151.1", screen);
			Assert.DoesNotContain ("marker -10 at", screen);
			Do ("tap centre_aircraft_button");
		}
	}
}
