/*
 * Drives the app's first start end to end on a device driver against a local server folder. It
 * serves two NavData sets and wipes the settings and tables that mark a start as done, then walks
 * through the licence, region, login and subscription gates to the main tabs. Each step sends a
 * command through Do and asserts on the screen text that comes back, and WaitFor polls wherever
 * the app works in the background. Last, the test expires the current set to check the switch to
 * the next one, then downloads again from the settings tab.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Android.App;
using SydeRo;
using Xunit;

namespace evvilin.Tests
{
	public class StartTests
	{
		/// <summary>
		/// Every command returns the device's text dump of the screen, and the assertions search
		/// that dump for activity names, widgets, dialogs and toasts.
		/// </summary>
		static string Do (string command) => Device.Phone.Command (command);

		/// <summary>Waits (as the device's "wait") until the screen shows the text.</summary>
		internal static string WaitFor (string text, string screen = "")
		{
			// Polls at most 30 times with one "wait 1" each. A screen passed in that already shows
			// the text returns at once, and a timeout fails through Assert.Contains instead of
			// returning.
			for (int i = 0; i < 30 && !screen.Contains (text); i++)
				screen = Do ("wait 1");
			Assert.Contains (text, screen);
			return screen;
		}

		/// <summary>A NavData set on the server: a zip named as the server reads it, holding the set's file.</summary>
		static string ServeNavData (DateTime from, DateTime to)
		{
			// The name carries the start date twice, short and full, then the end date. The zip
			// and the file inside it both take this name, and the test later matches the installed
			// file against it.
			var name = $"NavData_{from:yyMMdd}_{from:yyyy-MM-dd}_{to:yyyy-MM-dd}";
			var data = Path.Combine (AppData.ServerRoot, "data");
			Directory.CreateDirectory (data);
			// One aerodrome sits inside one download section whose four-corner bound boxes
			// latitudes -35 to -33 and longitudes 150 to 152, so Sydney's point lies inside it.
			// The main-screen assertions rely on these rows.
			var file = NavDataFile.Write (Path.Combine (AppData.Folder, name + ".sqllite"), db => {
				db.Insert (new TerminalDatabaseModel { ID = 1, identifier = "YSSY", name = "SYDNEY", type = "AD", latitude = -33.946f, longitude = 151.177f });
				db.Insert (new DownloadSection { sectionId = 1, sectionName = "Sydney" });
				foreach (var (lat, lon) in new [] { (-33.0, 150.0), (-33.0, 152.0), (-35.0, 152.0), (-35.0, 150.0) })
					db.Insert (new AreaBound { map_id = 1, latitude = lat, longitude = lon });
			});
			using (var zip = ZipFile.Open (Path.Combine (data, name + ".zip"), ZipArchiveMode.Create))
				zip.CreateEntryFromFile (file, name + ".sqllite");
			// Only the zip stays, so the app has to fetch and unzip the set itself.
			File.Delete (file);
			return name;
		}

		[Fact]
		public void TheStartGoesThroughItsChecksToTheTabs ()
		{
			var today = DateTime.UtcNow.Date;
			// Emptying the data folder leaves exactly the two sets below on the server.
			Directory.CreateDirectory (Path.Combine (AppData.ServerRoot, "data"));
			foreach (var old in Directory.GetFiles (Path.Combine (AppData.ServerRoot, "data")))
				File.Delete (old);
			// The current set began four days ago and runs 28 days, and the next one starts on the
			// day the current one ends.
			var current = ServeNavData (today.AddDays (-4), today.AddDays (24));
			var next = ServeNavData (today.AddDays (24), today.AddDays (52));
			Android.Gms.Location.LocationServices.LastLocation = null;
			var settings = Android.Preferences.PreferenceManager.GetDefaultSharedPreferences (Application.Context).Edit ();
			// Removing these keys and emptying the Database and Subscription tables makes the app
			// treat this run as a first start.
			foreach (var key in new [] { "userAgreedToLicenseAgreement", "initialSetup", "userEmail", "userPassword" })
				settings.Remove (key);
			settings.Commit ();
			// The lock on SettingsDBHelper.Instance keeps these deletes from overlapping other
			// users of that helper. CreateTables comes first so that DeleteAll finds the tables.
			lock (SettingsDBHelper.Instance) {
				DatabaseManager.CreateTables ();
				SettingsDBHelper.Instance.DeleteAll<SydeRo.Database> ();
				SettingsDBHelper.Instance.DeleteAll<Subscription> ();
			}

			// S1, S2: the loading screen, then the licence agreement.
			var screen = Device.Phone.Start ();
			Assert.Contains ("activity: evvilin.OpeningActivity", screen);
			Assert.Contains ("statusTextView [TextView] \"Fentadex EFB Version 1.0\\n", screen);
			Assert.Contains ("license [WebView] file:///android_asset/license.htm", screen);
			screen = Do ("tap agreedButton");
			Assert.True (Utils.getBoolSetting ("userAgreedToLicenseAgreement"));

			// S3, S4: folders and tables made; the region dialog.
			WaitFor ("ausCheckBox [CheckBox] [ ] Australia", screen);
			Assert.True (Directory.Exists (Path.Combine (Utils.FILE_DIR, "databases")));
			Assert.True (DatabaseManager.TableExists ("ACTIVEDOWNLOADS", SettingsDBHelper.Instance));
			Do ("tap ausCheckBox");
			Do ("tap nzCheckBox");
			Do ("tap saveButton");
			Assert.True (Utils.getBoolSetting ("showausdata") && Utils.getBoolSetting ("shownzdata") && !Utils.getBoolSetting ("showusdata"));

			// S5, S6: no subscription and nobody signed in; the login dialog refuses what is missing.
			WaitFor ("dialog: Not logged in");
			screen = Do ("button positive");
			Assert.Contains ("dialog: Login", screen);
			// The neutral button asks for a password reset; it is refused while the email is empty
			// and accepted once one is typed.
			Assert.Contains ("toast: Please provide your email address", Do ("button neutral"));
			Do ("type username pilot@example.com");
			Assert.Contains ("error: Password cannot be blank", Do ("button positive"));
			Assert.Contains ("dialog: Reset Password", Do ("button neutral"));
			Assert.Contains ("toast: Password reset, check your email", Do ("button positive"));
			Do ("type password secret");
			screen = Do ("button positive");
			Assert.Contains ("toast: Successfully logged in", screen);
			WaitFor ("dialog: No Valid Subscriptions");

			// Behind the gate: a subscription granted by this test's own call.
			AppData.Server.Grant ("pilot@example.com", "au.com.albenor.avplan.avplanlitevfr", today.AddDays (-1));
			// The grant above starts yesterday, so it is already in force when positive reopens
			// Login and the login is tried again.
			Assert.Contains ("dialog: Login", Do ("button positive"));
			Do ("button positive");

			// S7, S8: the current NavData downloaded, unzipped, registered and checked; then the tabs.
			screen = WaitFor ("activity: evvilin.MainActivity");
			Assert.Contains ("toolbar_bottom", screen);
			var set = DatabaseManager.GetDatabase ("current");
			Assert.Equal (Path.Combine (Utils.DATABASEDIR, current + ".sqllite"), set.Path);
			Assert.Equal ("SYDNEY", (new NavDataHelper (NavDataDBHelper.Instance).GetNavDataObject ("YSSY").Result).name);
			var main = (MainActivity) Activity.Stack.Last ();
			// Area bounds are read in the background, so this waits up to 50 × 100 ms for
			// readingBoundsDone before reading m_AreaListLow.
			for (int i = 0; i < 50 && !main.readingBoundsDone; i++)
				System.Threading.Thread.Sleep (100);
			Assert.Equal ("Sydney", main.m_AreaListLow.Single ().sectionName);
			// (-34, 151) lies in the middle of the box written by ServeNavData, and the polygon
			// keeps its four corners.
			Assert.True (main.m_AreaListLow.Single ().bounds.Contains (new AreaBound { latitude = -34, longitude = 151 }));
			Assert.Equal (4, main.m_PolyOptionsLow [main.m_AreaListLow.Single ().Id].Points.Count);

			// The notepad's tab: a tap draws on it, its menu clears it.
			Assert.Contains ("drawBoard [ImageView] strokes 0", Do ("tap tab_fragment_notepad"));
			Assert.Contains ("drawBoard [ImageView] strokes 1", Do ("tap drawBoard"));
			Do ("tap tab_fragment_settings");
			// Switching tabs keeps the stroke; only clearScratchBoard removes it.
			Assert.Contains ("drawBoard [ImageView] strokes 1", Do ("tap tab_fragment_notepad"));
			Assert.Contains ("drawBoard [ImageView] strokes 0", Do ("menu clearScratchBoard"));

			// An expired current set gives way to the next one at the next start.
			var nextPath = NavDataFile.Write (Path.Combine (Utils.DATABASEDIR, next + ".sqllite"), db => { });
			DatabaseManager.AddDBToDatabase (new SydeRo.Database { Name = "NavData", Version = "next", ValidEnd = today.AddDays (52).ToString ("yyyy-MM-dd"), Url = "next", Path = nextPath, Status = "next" });
			// Moving the current set's ValidEnd to yesterday makes the restart find it expired and
			// promote the row whose Status is "next".
			set.ValidEnd = today.AddDays (-1).ToString ("yyyy-MM-dd");
			DatabaseManager.UpdateDBInfo (set);
			Device.Phone.Start ();
			WaitFor ("activity: evvilin.MainActivity");
			Assert.Equal (nextPath, DatabaseManager.GetDatabase ("current").Path);
			Assert.Equal ("expired", DatabaseManager.GetAllDatabases ().Single (d => d.Path == set.Path).Status);

			// NavData downloaded again from the settings is installed as the opening screen installs it.
			Do ("tap tab_fragment_settings");
			Do ("pick list 0");
			Assert.Contains ("dialog: Are you sure? | This will redownload and update the NavData", Do ("tap DownloadNavData"));
			Do ("button positive");
			// Waits up to 30 times until the current row no longer points at nextPath. The set
			// then installed is the one the server dates as valid today, so the path matches the
			// first served set again.
			for (int i = 0; i < 30 && DatabaseManager.GetDatabase ("current").Path == nextPath; i++)
				Do ("wait 1");
			Assert.Equal (Path.Combine (Utils.DATABASEDIR, current + ".sqllite"), DatabaseManager.GetDatabase ("current").Path);
			WaitFor ("activity: evvilin.MainActivity");
		}
	}
}
