/*
 * Follows NavData sets and their map downloads through the settings database: parsing the server's
 * list of sets, booking and switching them, listing and showing a set's downloads, and unzipping.
 * It also decodes ADS-B traffic from binary frames, from comma-separated text lines and from a TCP
 * feed. ClearDatabases resets the Database and MapDataDownload tables for the tests that read
 * them. Tests that change shared settings or the culture put them back before they end.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Views;
using Android.Widget;
using SydeRo;
using Xunit;

namespace evvilin.Tests
{
	public class SydeRoDownloadTests
	{
		/// <summary>
		/// Each line gives the name, the version, the start and end of validity, and the zip URL.
		/// The second set starts on the day the first ends.
		/// </summary>
		const string Response = "NavData,2611,2026-11-27,2027-01-22,http://127.0.0.1:1/data/nav2611.zip\nNavData,2701,2027-01-22,2027-03-19,http://127.0.0.1:1/data/nav2701.zip";

		static void ClearDatabases ()
		{
			// CreateTables runs first so the deletes find their tables, and the lock is the one
			// every test takes on SettingsDBHelper.Instance.
			DatabaseManager.CreateTables ();
			lock (SettingsDBHelper.Instance) {
				SettingsDBHelper.Instance.DeleteAll<Database> ();
				SettingsDBHelper.Instance.DeleteAll<MapDataDownload> ();
			}
		}

		[Fact]
		public void NavDataSetsGoFromDownloadingToCurrentToExpired ()
		{
			ClearDatabases ();
			// Only the showausdata region is on, and that decides the folder the parsed URLs point
			// into.
			Utils.saveSetting ("showausdata", true);
			Utils.saveSetting ("shownzdata", false);
			Utils.saveSetting ("showusdata", false);
			Utils.saveSetting ("showwwdata", false);
			Utils.ParseDatabaseStringResponse (Response);
			// Parsing the same response twice must still leave one row per status, as Single
			// checks.
			Utils.ParseDatabaseStringResponse (Response);
			var downloading = DatabaseManager.GetAllDatabases ("currentDownloading").Single ();
			Assert.Equal (("NavData", "2611", "2027-01-22"), (downloading.Name, downloading.Version, downloading.ValidEnd));
			// The region's folder is inserted between data and the file name.
			Assert.Equal ("http://127.0.0.1:1/data/YMMM/nav2611.zip", downloading.Url);
			var next = DatabaseManager.GetAllDatabases ("nextDownloading").Single ();

			// Marking the rows current and next stands for downloads that have finished.
			downloading.Status = "current";
			DatabaseManager.UpdateDBInfo (downloading);
			next.Status = "next";
			DatabaseManager.UpdateDBInfo (next);
			// A current set the server no longer names is downloaded again; an unknown next one is expired.
			Utils.ParseDatabaseStringResponse ("NavData,2612,2026-12-25,2027-01-22,http://127.0.0.1:1/data/nav2612.zip");
			// The row booked again carries version 2612 from the new line, and 2701 is the one
			// expired.
			Assert.Equal ("2612", DatabaseManager.GetAllDatabases ("currentDownloading").Single ().Version);
			Assert.Equal ("expired", DatabaseManager.GetAllDatabases ().Single (d => d.Version == "2701").Status);

			DatabaseManager.AddDBToDatabase (new Database { Name = "NavData", Version = "2702", ValidEnd = "2027-04-01", Url = "u", Status = "next" });
			// SwitchToNextDB makes the next row current and expires the row that was current, here
			// 2611.
			DatabaseManager.SwitchToNextDB (DatabaseManager.GetDatabase ("next"), DatabaseManager.GetDatabase ("current"));
			Assert.Equal ("2702", DatabaseManager.GetDatabase ("current").Version);
			Assert.Equal ("expired", DatabaseManager.GetAllDatabases ().Single (d => d.Version == "2611").Status);
			// Turned off again so later tests start without this region.
			Utils.saveSetting ("showausdata", false);
		}

		/// <summary>
		/// Records every download the DAO reports as updated, and returns true to accept each
		/// update.
		/// </summary>
		class Listener : MapDataDownloadUpdateInterface
		{
			public List<MapDataDownload> Updated = new List<MapDataDownload> ();

			public bool updateDownload (MapDataDownload download)
			{
				Updated.Add (download);
				return true;
			}
		}

		[Fact]
		public void DownloadsOfANavDataSetAreBookedAndShown ()
		{
			ClearDatabases ();
			NavDataFile.Create (db => {
				// Both downloads sit in section 7: a map of 3 MiB and a terrain tile.
				db.Insert (new MapDownload { downloadId = 1, name = "Sydney VTC", url = "http://127.0.0.1:1/maps/vfr/sydney_vtc.zip", download_type = (int) DownloadType.Map, downloadSection = 7, download_size = 3 * 1048576 });
				db.Insert (new MapDownload { downloadId = 2, name = "Sydney terrain", url = "http://127.0.0.1:1/terrain/S34E151.zip", download_type = (int) DownloadType.Terrain, downloadSection = 7 });
			});
			var current = DatabaseManager.GetDatabase ("current");
			DatabaseManager.UpdateDownloadsDatabase (current);
			// The second call must not duplicate rows, so the section still lists exactly two
			// downloads.
			DatabaseManager.UpdateDownloadsDatabase (current);

			var listener = new Listener ();
			var dao = new MapDataDownloadDAO (SettingsDBHelper.Instance, listener);
			var downloads = dao.GetMapDownloadsForSectionID (7, current);
			Assert.Equal (new [] { "Sydney VTC", "Sydney terrain" }, downloads.Select (d => d.name));
			// GetTerrainDownloads keeps only the Terrain type for the set's URL and section.
			Assert.Equal (new [] { "Sydney terrain" }, dao.GetTerrainDownloads (current.Url, 7).Select (d => d.name));

			// Status 1 with a path stands for a saved map, and UpdateMapDataDownload reports the
			// change to the listener exactly once.
			downloads [0].status = 1;
			downloads [0].path = "/maps/vfr/sydney_vtc.mbtiles";
			dao.UpdateMapDataDownload (downloads [0]);
			Assert.Equal ("Sydney VTC", listener.Updated.Single ().name);
			// The status list follows the section order above: saved, then not saved.
			Assert.Equal (new [] { 1, 0 }, dao.GetDownloadStatusList (current, 7));
			Assert.Equal ("Sydney VTC", dao.GetAllDownloadedMapsofCurrentDB ((int) ChartType.Other).Single ().name);
			// The local folder is FILE_DIR joined with the directory part of the path.
			Assert.Equal (Path.Combine (Utils.FILE_DIR, "maps", "vfr"), Utils.GetLocalDirName (downloads [0]));

			// The adapter is built over a fresh query, so it sees the saved status written above.
			var adapter = new DatabaseExpandableListAdapter (Application.Context, new List<string> { "Sydney" }, new Dictionary<string, List<MapDataDownload>> { ["Sydney"] = dao.GetMapDownloadsForSectionID (7, current) });
			var saved = adapter.GetChildView (0, 0, false, null, null);
			var notSaved = adapter.GetChildView (0, 1, true, null, null);
			// A saved child reads "Saved OK" and offers Delete, while an unsaved one has a blank
			// status and offers Download.
			Assert.Equal (("Sydney VTC", "Saved OK", "Delete"), (saved.FindViewById<TextView> (SydeRo.Resource.Id.textView10).Text, saved.FindViewById<TextView> (SydeRo.Resource.Id.txtStatus).Text, saved.FindViewById<TextView> (SydeRo.Resource.Id.btnMapDownOrDel).Text));
			Assert.Equal (("", "Download"), (notSaved.FindViewById<TextView> (SydeRo.Resource.Id.txtStatus).Text, notSaved.FindViewById<TextView> (SydeRo.Resource.Id.btnMapDownOrDel).Text));
			Assert.Equal ("Sydney", adapter.GetGroupView (0, true, null, null).FindViewById<TextView> (SydeRo.Resource.Id.lblListHeader).Text);
		}

		[Fact]
		public async Task UnzipKeepsEntriesInsideTheFolder ()
		{
			var zip = Path.Combine (AppData.Folder, "nav.zip");
			using (var archive = ZipFile.Open (zip, ZipArchiveMode.Create))
				using (var writer = new StreamWriter (archive.CreateEntry ("nav2611.sqlite").Open ()))
					writer.Write ("data");
			var dest = Path.Combine (AppData.Folder, "databases");
			Assert.True (await Utils.Decompress ("file://" + zip, dest, new ProgressBar (Application.Context)));
			Assert.Equal ("data", File.ReadAllText (Path.Combine (dest, "nav2611.sqlite")));

			var evil = Path.Combine (AppData.Folder, "evil.zip");
			using (var archive = ZipFile.Open (evil, ZipArchiveMode.Create))
				archive.CreateEntry ("../outside.txt");
			// "../outside.txt" resolves from dest to AppData.Folder/outside.txt, one level above
			// it. Decompress returns false and writes nothing there.
			Assert.False (await Utils.Decompress (evil, dest, null));
			Assert.False (File.Exists (Path.Combine (AppData.Folder, "outside.txt")));
		}

		[Fact]
		public void AdsbFramesAreDecoded ()
		{
			// Fields sit at fixed offsets: the message type at 2, the four-byte icao at 3, and
			// latitude, longitude and altitude as floats at 11, 15 and 19. The ident takes eight
			// ASCII bytes at 39, and positionValid is at 47.
			var frame = new byte [64];
			frame [0] = 1;
			frame [1] = 1;
			frame [2] = (byte) MessageType.PLANEREPORT;
			BitConverter.GetBytes (0x7C1234).CopyTo (frame, 3);
			BitConverter.GetBytes (-33.9f).CopyTo (frame, 11);
			BitConverter.GetBytes (151.2f).CopyTo (frame, 15);
			BitConverter.GetBytes (1500f).CopyTo (frame, 19);
			System.Text.Encoding.ASCII.GetBytes ("QFA1    ").CopyTo (frame, 39);
			frame [47] = 1;

			var plane = Assert.IsType<PlaneMessage> (AdsbMessage.DecodeInput (frame));
			Assert.Equal ((0x7C1234, -33.9f, 151.2f, 1500f, "QFA1    ", 1), (plane.icao, plane.latitude, plane.longitude, plane.gpsaltitude, plane.ident, plane.positionValid));

			// A frame one byte short, a two-byte frame, a changed byte 0 and an unknown message
			// type each give null instead of a message.
			Assert.Null (AdsbMessage.DecodeInput (frame.Take (63).ToArray ()));
			Assert.Null (AdsbMessage.DecodeInput (new byte [] { 1, 1 }));
			frame [0] = 2;
			Assert.Null (AdsbMessage.DecodeInput (frame));
			frame [0] = 1;
			frame [2] = 99;
			Assert.Null (AdsbMessage.DecodeInput (frame));
		}

		/// <summary>
		/// Builds a 22-field comma-separated line: MSG, the transmission type, the icao at field 4
		/// and two date-and-time pairs. Callsign, altitude, speed, track, latitude, longitude and
		/// vertical rate follow at fields 10 to 16, and empty arguments leave those fields empty.
		/// </summary>
		static string Sbs (string type, string icao, string callsign = "", string altitude = "", string speed = "", string track = "", string lat = "", string lon = "", string vrate = "")
			=> $"MSG,{type},1,1,{icao},1,2026/12/14,06:00:00.000,2026/12/14,06:00:00.000,{callsign},{altitude},{speed},{track},{lat},{lon},{vrate},,,,,0";

		[Fact]
		public void TheTextFeedUpdatesTargets ()
		{
			var traffic = new AdsbTraffic ();
			Assert.True (traffic.update (Sbs ("1", "7C1234", callsign: "QFA1")));
			// A callsign alone does not make the target shown; a position does.
			Assert.False (traffic.Show);
			Assert.True (traffic.update (Sbs ("3", "7C1234", altitude: "3500", lat: "-33.9", lon: "151.2")));
			Assert.True (traffic.update (Sbs ("4", "7C1234", speed: "180", track: "270", vrate: "-500")));
			// The target's id is kept in lower case.
			Assert.Equal (("7c1234", "QFA1", 3500, -33.9, 151.2, 180, 270, -500, true), (traffic.trafficID, traffic.callsign, traffic.altitude, traffic.latitude, traffic.longitude, traffic.groundSpeed, traffic.track, traffic.verticalVelocity, traffic.Show));
			// A phone whose language writes decimals with a comma reads the feed's positions the same.
			var culture = System.Globalization.CultureInfo.CurrentCulture;
			// de-DE writes decimals with a comma, and the finally block restores the culture so no
			// other test runs under it.
			System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo ("de-DE");
			try {
				Assert.True (traffic.update (Sbs ("3", "7C1234", lat: "-33.95", lon: "151.25")));
				Assert.Equal ((-33.95, 151.25), (traffic.latitude, traffic.longitude));
			} finally {
				System.Globalization.CultureInfo.CurrentCulture = culture;
			}
			// A latitude that does not parse makes update return false and hides the target again.
			Assert.False (traffic.update (Sbs ("3", "7C1234", lat: "north")));
			Assert.False (traffic.Show);
			// A line with too few fields, or one with no icao, is refused.
			Assert.False (traffic.update ("MSG,3,1,1"));
			Assert.False (traffic.update (Sbs ("3", "")));
		}

		[Fact]
		public void TheAdsPiFeedIsReadOverTcp ()
		{
			// connect() reaches this listener through the address saved as adspiIP, on port 30003.
			var listener = new TcpListener (IPAddress.Loopback, 30003);
			listener.Start ();
			Utils.saveSetting ("adspiIP", "127.0.0.1");
			AdspiConnection.connect ();
			using (var client = listener.AcceptTcpClient ())
			using (var writer = new StreamWriter (client.GetStream ()) { AutoFlush = true }) {
				writer.WriteLine (Sbs ("1", "7C1234", callsign: "QFA1"));
				writer.WriteLine (Sbs ("3", "7C1234", altitude: "3500", lat: "-33.9", lon: "151.2"));
				// A line that is not a message is skipped and reading goes on, as the next target
				// still arrives.
				writer.WriteLine ("not a message");
				writer.WriteLine (Sbs ("3", "7C5678", altitude: "9000", lat: "-34", lon: "151"));
				// Polls up to 100 × 50 ms for both targets; the handler keys them by the icao as
				// sent, in upper case.
				for (int i = 0; i < 100 && AdspiConnection.adspiHandler.nrOfTargets () < 2; i++)
					Thread.Sleep (50);
				var targets = AdspiConnection.adspiHandler.getTraffic ();
				Assert.Equal (new [] { "7C1234", "7C5678" }, targets.Keys.OrderBy (k => k));
				Assert.Equal (("QFA1", 3500), (targets ["7C1234"].callsign, targets ["7C1234"].altitude));

				// Connected again while it reads: the lines come from the new connection only.
				AdspiConnection.connect ();
				using (var again = listener.AcceptTcpClient ())
				using (var writerAgain = new StreamWriter (again.GetStream ()) { AutoFlush = true }) {
					// The old connection sends a target of its own. The 300 ms pause after the new
					// target arrives gives it time to appear if the old stream were still being
					// read, and the key list shows it never does.
					writer.WriteLine (Sbs ("3", "7C9999", altitude: "1000", lat: "-33", lon: "150"));
					writerAgain.WriteLine (Sbs ("3", "7CAAAA", altitude: "2000", lat: "-34", lon: "152"));
					for (int i = 0; i < 100 && !AdspiConnection.adspiHandler.getTraffic ().ContainsKey ("7CAAAA"); i++)
						Thread.Sleep (50);
					Thread.Sleep (300);
					Assert.Equal (new [] { "7C1234", "7C5678", "7CAAAA" }, AdspiConnection.adspiHandler.getTraffic ().Keys.OrderBy (k => k));
				}
			}
			// Stops the listener and drops the connection so the port and the handler are free
			// again.
			listener.Stop ();
			AdspiConnection.disconnect ();
		}
	}
}
