/*
 * Checks the lookups that read stored data: terrain heights from tile files, and NavData queries
 * through DatabaseManager and NavDataHelper, including their empty results without a current set.
 * It also covers TAF and AIP SUP records from the Firebase Realtime Database, and the geometry and
 * unit helpers. Each test first writes the data it reads, so every expected value can be traced
 * from its inputs.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Android.Locations;
using SydeRo;
using Xunit;

namespace evvilin.Tests
{
	public class SydeRoDataTests
	{
		/// <summary>
		/// Only latitude and longitude matter to the calls under test; the provider name is left
		/// empty.
		/// </summary>
		static Location At (double lat, double lon) => new Location ("") { Latitude = lat, Longitude = lon };

		[Fact]
		public void TerrainHeightComesFromTheTileOfTheLocation ()
		{
			// The tile holds 61 rows by 61 columns of two-byte heights, one sample every 1/60
			// degree with both edges included.
			var tile = new byte [61 * 61 * 2];
			// Row y counts from the tile's north edge, column x from its west edge.
			BitConverter.GetBytes ((short) 312).CopyTo (tile, 2 * (30 * 61 + 15));
			Directory.CreateDirectory (Path.Combine (AppData.Folder, "terrain"));
			File.WriteAllBytes (Path.Combine (AppData.Folder, "terrain", "S34E151.hgt.sum"), tile);

			// (-33.5, 151.25) is half a degree south of the tile's north edge at -33 and a quarter
			// degree east of its west edge at 151. That gives row 0.5 × 60 = 30 and column 0.25 ×
			// 60 = 15, the sample written above.
			Assert.Equal ("S34E151", new Terrain ().GetTileStringByLocation (At (-33.5, 151.25)));
			Assert.Equal (312, new Terrain ().GetAltitudeForLocation (At (-33.5, 151.25)));
			// (-33.9, 151.9) falls in the same tile at row 54, column 54, a sample left at zero.
			Assert.Equal (0, new Terrain ().GetAltitudeForLocation (At (-33.9, 151.9)));
			// No tile file was written for this place, and latitude 95 lies beyond the pole; both
			// give NOTERRAINDATA, not zero.
			Assert.Equal (Terrain.NOTERRAINDATA, new Terrain ().GetAltitudeForLocation (At (10.5, 10.5)));
			Assert.Equal (Terrain.NOTERRAINDATA, new Terrain ().GetAltitudeForLocation (At (95, 10)));
		}

		[Fact]
		public async Task NavDataLookupsReadTheCurrentSet ()
		{
			// Each table gets rows the queries below should keep and rows they should drop: the
			// unused frequency, the chart with seq_id 5, the ERSA document, the lambert overlay
			// and the distant obstacle.
			var path = NavDataFile.Create (db => {
				db.Insert (new TerminalDatabaseModel { ID = 1, identifier = "YSSY", name = "SYDNEY", type = "AD", latitude = -33.946f, longitude = 151.177f, tile = 7 });
				db.Insert (new TerminalDatabaseModel { ID = 2, identifier = "YSHL", name = "SHELLHARBOUR", type = "AD", latitude = -34.56f, longitude = 150.79f });
				db.Insert (new TerminalDatabaseModel { ID = 3, identifier = "YBK", name = "BANKSTOWN HLS", type = "HLS", latitude = -33.92f, longitude = 151.0f });
				db.Insert (new NavAidDatabaseModel { ID = 10, identifier = "SY", type = "NDB", latitude = -33.94f, longitude = 151.18f });
				db.Insert (new NavAidDatabaseModel { ID = 11, identifier = "SY", type = "VOR", latitude = -33.94f, longitude = 151.18f });
				db.Insert (new WaypointDatabaseModel { ID = 20, identifier = "BOREE", latitude = -33.8f, longitude = 151.1f });
				db.Insert (new TerminalCommsDatabaseModel { airportId = "YSSY", type = "TWR", frequency = "120.5" });
				db.Insert (new TerminalCommsDatabaseModel { airportId = "YSSY", type = "ATIS", frequency = "118.55" });
				db.Insert (new TerminalCommsDatabaseModel { airportId = "YSSY", type = "UNUSED", frequency = "0" });
				db.Insert (new DAPChartDatabaseModel { airportID = "YSSY", seq_id = -1, name = "Aerodrome chart" });
				db.Insert (new DAPChartDatabaseModel { airportID = "YSSY", seq_id = 5, name = "ILS RWY 16R" });
				db.Insert (new DocumentDatabaseModel { title = "AIP SUP 1", type = "SUP", documentDownload = 3 });
				db.Insert (new DocumentDatabaseModel { title = "ERSA", type = "ERSA", documentDownload = 4 });
				db.Insert (new MapOverlayDatabaseModel { area_name = "Sydney VTC", type = "VFR", projection = "slippy" });
				db.Insert (new MapOverlayDatabaseModel { area_name = "Sydney lambert", type = "VFR", projection = "lambert" });
				db.Insert (new Obstacle { Latitude = -33.87f, Longitude = 151.21f, AMSL = 1014 });
				db.Insert (new Obstacle { Latitude = -30f, Longitude = 151.21f, AMSL = 500 });
			});
			// Empties the WaypointDatabaseModel rows of the settings database before the
			// nearest-items query, under the same lock other tests take on this helper.
			lock (SettingsDBHelper.Instance)
				SettingsDBHelper.Instance.DeleteAll<WaypointDatabaseModel> ();

			Assert.Equal ("SYDNEY", DatabaseManager.GetTerminalforIdentifier ("YSSY").name);
			// Only known service types come back, and ATIS comes before TWR although TWR was
			// inserted first.
			Assert.Equal (new [] { "ATIS", "TWR" }, DatabaseManager.GetTerminalComms ("YSSY").Select (c => c.type));
			Assert.Equal (new [] { "Aerodrome chart" }, (await DatabaseManager.GetTerminalDAPS ("YSSY")).Select (c => c.name));
			Assert.Equal (new [] { "AIP SUP 1" }, DatabaseManager.GetSUPTextDocuments ().Select (d => d.title));
			Assert.Equal (new [] { "Sydney VTC" }, DatabaseManager.GetMapOverlays ().Select (o => o.area_name));
			// The obstacle at latitude -30 is nearly four degrees away and is left out.
			Assert.Equal (new [] { 1014 }, DatabaseManager.GetObstaclesAroundCoordinate (At (-33.9, 151.2)).Select (o => o.AMSL));
			Assert.Equal ("YSSY", DatabaseManager.GetNavDataObject (1, "AD").identifier);

			// Nearest items: aerodromes within half a degree, the rest within a quarter; HLS left out on request.
			var near = DatabaseManager.GetNearestItems (At (-33.95, 151.18), true, true, true, false, true);
			// Shellharbour is 0.61 degrees of latitude away, beyond the half degree allowed for
			// aerodromes. BOREE is 0.15 and 0.08 degrees off, inside the quarter degree. The HLS
			// is dropped by the false flag.
			Assert.Equal (new [] { "YSSY", "SY", "SY", "BOREE" }, near.Select (n => n.identifier));
			Assert.True (near [0].distanceToLocation < 0.5);

			// NavDataHelper reads through NavDataDBHelper, which is now pointed at the file made
			// above.
			NavDataDBHelper.setPath (path);
			var helper = new NavDataHelper (NavDataDBHelper.Instance);
			Assert.Equal ("SYDNEY", (await helper.GetNavDataObject ("YSSY")).name);
			Assert.Equal ("BOREE", (await helper.GetNavDataObject ("BOREE")).identifier);
			// Two stations at one place: the NDB gives way to the other.
			Assert.Equal ("VOR", (await helper.GetNavDataObject ("SY", At (-33.9, 151.1))).type);
		}

		[Fact]
		public void WithoutACurrentSetTheLookupsFindNothing ()
		{
			// CreateTables runs first so the DeleteAll below has a table, and with no Database row
			// there is no current set to query.
			DatabaseManager.CreateTables ();
			lock (SettingsDBHelper.Instance)
				SettingsDBHelper.Instance.DeleteAll<Database> ();

			Assert.Empty (DatabaseManager.GetNearestItems (At (-33.95, 151.18), true, true, true, true, true));
			Assert.Empty (DatabaseManager.GetSUPTextDocuments ());
			Assert.Empty (DatabaseManager.GetDownloadsWithSectionDescription ("planning"));
			Assert.Empty (DatabaseManager.GetTerrainDownloads ());
			Assert.Empty (DatabaseManager.GetAllDownloadsOfType ((int) DownloadType.Map));
			Assert.Empty (DatabaseManager.GetMapDataDownloadMaps (1));
		}

		[Fact]
		public void TafAndAipSupAreReadFromTheRealtimeDatabase ()
		{
			// Writes a TAF under Airport/YSSY and one supplement under AIP-SUP/H12, the paths the
			// listeners below read.
			var db = Firebase.Database.FirebaseDatabase.Instance;
			db.GetReference ("Airport/YSSY/TAF/taf_text").SetValueAsync ("TAF YSSY 140500Z 1406/1512 18010KT CAVOK");
			db.GetReference ("Airport/YSSY/TAF/time").SetValueAsync ("140500");
			db.GetReference ("Airport/YSSY/TAF/valid_from").SetValueAsync ("1406");
			db.GetReference ("Airport/YSSY/TAF/valid_to").SetValueAsync ("1512");
			db.GetReference ("AIP-SUP/H12/name").SetValueAsync ("Runway works");
			db.GetReference ("AIP-SUP/H12/url").SetValueAsync ("http://127.0.0.1/sup/H12.pdf");
			db.GetReference ("AIP-SUP/H12/ident").SetValueAsync ("YSSY");

			Taf taf = null;
			// The next line reads taf at once, so the callback has already run by the time
			// AddListenerForSingleValueEvent returns here.
			db.GetReference ("Airport").Child ("YSSY").AddListenerForSingleValueEvent (new TafExtractor (t => taf = t));
			Assert.StartsWith ("TAF YSSY", taf.text);
			// "140500" is read as day, hour and minute: day 14 at 05:00.
			Assert.Equal ((14, 5, 0), (taf.time.Day, taf.time.Hour, taf.time.Minute));

			// none starts out non-null, so the null after the call shows the callback was handed
			// null for an airport with no TAF.
			Taf none = new Taf ("x", "010000", "", "");
			db.GetReference ("Airport").Child ("YMML").AddListenerForSingleValueEvent (new TafExtractor (t => none = t));
			Assert.Null (none);

			var sups = new System.Collections.Generic.List<DocumentDatabaseModel> ();
			db.GetReference ("AIP-SUP").AddListenerForSingleValueEvent (new AipSUPExtractor (list => sups = list));
			// The supplement's name becomes the title and its ident lands in seq_id.
			Assert.Equal (("Runway works", "YSSY"), (sups.Single ().title, sups.Single ().seq_id));
		}

		[Fact]
		public void GeometryAndUnits ()
		{
			// The leg runs one degree along the second coordinate, so a point 0.1 degree off in
			// the first coordinate is about 11.1 km, or 6.0 NM, away from it.
			var start = new US.Sollanex.ME.Location (0, 0);
			var end = new US.Sollanex.ME.Location (0, 1);
			// Abeam the middle of the leg: the cross-track distance.
			Assert.Equal (6.0, Utils.MetersToNM (Utils.DistancePointToLine (new US.Sollanex.ME.Location (0.1, 0.5), start, end)), 1);
			// Behind the start or beyond the end: the distance to that end.
			Assert.Equal (19.0, Utils.MetersToNM (Utils.DistancePointToLine (new US.Sollanex.ME.Location (0.1, -0.3), start, end)), 1);
			// From (0.1, 1.3) the end is 0.1 and 0.3 degrees away, about 0.316 degrees or 19 NM,
			// the same as (0.1, -0.3) from the start.
			Assert.Equal (19.0, Utils.MetersToNM (Utils.DistancePointToLine (new US.Sollanex.ME.Location (0.1, 1.3), start, end)), 1);
			// The conversion takes 1853.184 metres to one nautical mile, to six decimals; the
			// precision 1 used above rounds to one decimal.
			Assert.Equal (1, Utils.MetersToNM (1853.184), 6);

			// The magnetic variation by the World Magnetic Model (its published test values for
			// 2025-2026, within the few years it changes by).
			Assert.Equal (20.28, new GeoClass (-36, -137).getMagVar (), tolerance: 1);
			// A tolerance of 1 allows one degree either way.
			Assert.Equal (-22.51, new GeoClass (-57, 3).getMagVar (), tolerance: 1);
			Assert.Equal (1.17, new GeoClass (23, 63).getMagVar (), tolerance: 1);
		}
	}
}
