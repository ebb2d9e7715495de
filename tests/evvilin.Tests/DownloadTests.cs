using System;
using System.IO;
using System.Linq;
using Android.App;
using SydeRo;
using Xunit;

namespace evvilin.Tests
{
	public class DownloadTests
	{
		static string Do (string command) => Device.Phone.Command (command);

		[Fact]
		public void AreasAreDownloadedFromTheMapAndTheList ()
		{
			Utils.saveSetting ("showausdata", true);
			Directory.CreateDirectory (Path.Combine (AppData.ServerRoot, "maps", "vfr"));
			File.WriteAllBytes (Path.Combine (AppData.ServerRoot, "maps", "vfr", "sydney_vtc.mbtiles"), new byte [3 * 1048576]);
			SettingsTests.StartBehindTheChecks (db => {
				db.Insert (new DownloadSection { sectionId = 1, sectionName = "South East Australia" });
				foreach (var (lat, lon) in new [] { (-33.0, 150.0), (-33.0, 152.0), (-35.0, 152.0), (-35.0, 150.0) })
					db.Insert (new AreaBound { map_id = 1, latitude = lat, longitude = lon });
				db.Insert (new MapDownload { downloadId = 1, name = "Sydney VTC", url = AppData.Server.BaseUrl + "/maps/vfr/sydney_vtc.mbtiles", download_type = (int) DownloadType.Map, downloadSection = 1, download_size = 3 * 1048576, license = "avplan20vfr" });
				db.Insert (new MapDownload { downloadId = 2, name = "Sydney TAC high", url = AppData.Server.BaseUrl + "/maps/ifr/h1.mbtiles", download_type = (int) DownloadType.Map, downloadSection = 1, download_size = 1048576, license = "avplan20ifr" });
			});
			lock (SettingsDBHelper.Instance)
				SettingsDBHelper.Instance.DeleteAll<MapDataDownload> ();
			DatabaseManager.UpdateDownloadsDatabase (DatabaseManager.GetDatabase ("current"));
			var main = (MainActivity) Activity.Stack.Last ();
			for (int i = 0; i < 50 && !main.readingBoundsDone; i++)
				System.Threading.Thread.Sleep (100);

			// D1: the map of the download areas; D2: an area's files, their subscription and size.
			Do ("tap tab_fragment_download");
			StartTests.WaitFor ("polygons 1");
			Do ("tapmap mapView -34 151");
			var screen = StartTests.WaitFor ("DataDownloadLabelDate [TextView] \"Downloads for area: South East Australia (3MB)\"");
			Assert.Contains ("DataDownloadLabelDate [TextView] \"Sydney VTC\"", screen);
			Assert.Contains ("DataDownloadSubscription [TextView] \"✓\"", screen);
			Assert.Contains ("DataDownloadStatus [TextView] \"Not Downloaded\"", screen);
			Assert.Contains ("DataDownloadSubscription [TextView] \"✗\"", screen);

			// D4: the download runs and the window follows it.
			Do ("tap ButtonDownloadAll");
			StartTests.WaitFor ("DataDownloadStatus [TextView] \"Downloaded\"");
			var saved = DatabaseManager.GetAllMapDataDownloadsFromUrl (AppData.Server.BaseUrl + "/maps/vfr/sydney_vtc.mbtiles").Single ();
			Assert.Equal ((int) MapDataStatus.Downloaded, saved.status);
			Assert.Equal (3 * 1048576, new FileInfo (saved.path).Length);

			// Delete all: the updates it sets off leave one window and one outline.
			Do ("tap ButtonDeleteAll");
			Do ("button positive");
			StartTests.WaitFor ("DataDownloadStatus [TextView] \"Not Downloaded\"");
			// The outline is drawn again in the background once the updates are booked.
			screen = StartTests.WaitFor ("polygons 1\n", Do ("wait 2"));
			Assert.Single (System.Text.RegularExpressions.Regex.Matches (screen, "Downloads for area"));
			Assert.False (File.Exists (saved.path));
			Do ("tap ButtonDownloadAll");
			StartTests.WaitFor ("DataDownloadStatus [TextView] \"Downloaded\"");

			// D3: the list by region; a saved row offers to delete its file.
			Do ("tap ButtonDismiss");
			Do ("tap downloads");
			screen = Do ("pick exp_list 1");
			Assert.Contains ("textView10 [TextView] \"Sydney VTC\"", screen);
			Assert.Contains ("txtStatus [TextView] \"Saved OK\"", screen);
			Assert.Contains ("dialog: Delete File", Do ("pick exp_list 2"));
			Do ("button positive");
			Assert.False (File.Exists (saved.path));
			Assert.Equal ((int) MapDataStatus.NotDownloaded, DatabaseManager.GetAllMapDataDownloadsFromUrl (saved.url).Single ().status);

			// With no region chosen the list has no groups, and the tab opens all the same.
			foreach (var region in new [] { "showausdata", "shownzdata", "showusdata" })
				Utils.saveSetting (region, false);
			Device.Phone.Start ();
			StartTests.WaitFor ("activity: evvilin.MainActivity");
			Assert.DoesNotContain ("crash:", Do ("tap tab_fragment_download") + Do ("wait 2"));
		}
	}
}
