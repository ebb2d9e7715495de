/*
 * Gets the app past its start-up checks and walks the settings tab: the preference screen, the
 * forecast and track tools, the licence and about pages, and the external device settings.
 * StartBehindTheChecks is shared with the account and airport tests, which call it to land on the
 * main activity with a known subscription and NavData set.
 */
using System;
using System.Linq;
using Android.Preferences;
using SydeRo;
using Xunit;

namespace evvilin.Tests
{
	public class SettingsTests
	{
		static string Do (string command) => Device.Phone.Command (command);

		/// <summary>Starts the app on a device that has agreed, chosen its regions, holds a valid
		/// subscription (seeded by this test's own call) and a current NavData set.</summary>
		public static string StartBehindTheChecks (Action<SQLite.SQLiteConnection> fill = null)
		{
			// Replaces every stored subscription with a single lite VFR one starting today, so a
			// subscription left behind by another test cannot change what the app allows.
			Utils.saveSetting ("userAgreedToLicenseAgreement", true);
			Utils.saveSetting ("initialSetup", true);
			// The fill callback lets a caller add rows to the NavData database; without one, no
			// extra rows are added.
			NavDataFile.Create (fill ?? (db => { }), url: "http://127.0.0.1/data/current.zip");
			lock (SettingsDBHelper.Instance) {
				SettingsDBHelper.Instance.DeleteAll<Subscription> ();
				SettingsDBHelper.Instance.Insert (new Subscription { name = "avplanlitevfr", start_date = DateTime.Today.ToString ("yyyy-MM-dd") });
			}
			Device.Phone.Start ();
			var screen = "";
			// Polls one second at a time for up to twenty tries; the assertion after the loop
			// fails the test if the main activity never appears.
			for (int i = 0; i < 20 && !screen.Contains ("activity: evvilin.MainActivity"); i++)
				screen = Do ("wait 1");
			Assert.Contains ("activity: evvilin.MainActivity", screen);
			// The map's monthly question, answered the first time it is asked.
			if (screen.Contains ("dialog: AvPlan Live"))
				screen = Do ("button negative");
			return screen;
		}

		[Fact]
		public void SettingsListUserSettingsAndAbout ()
		{
			StartBehindTheChecks ();
			var screen = Do ("tap tab_fragment_settings");
			Assert.Contains ("0: User Settings | 1: License | 2: External Devices | 3: About | 4: Contact Us", screen);

			// U2: the preference screen, with part 3's colour preferences.
			screen = Do ("pick list 0");
			Assert.Contains ("simInterface [PreferenceRow] Simulator interface address | 127.0.0.1", screen);
			Assert.Contains ("trackColor [PreferenceRow] Track colour | #", screen);
			Do ("tap trackColor");
			Do ("type hex #80FFFF00");
			screen = Do ("button positive");
			Assert.Contains ("trackColor [PreferenceRow] Track colour | #80FFFF00", screen);
			// Both the preference row and the shared preferences hold the typed colour, with alpha
			// 0x80.
			Assert.Equal (unchecked ((int) 0x80FFFF00), PreferenceManager.GetDefaultSharedPreferences (Android.App.Application.Context).GetInt ("trackColor", 0));

			Do ("tap distanceRingWidth");
			Assert.Contains ("distanceRingWidth [PreferenceRow] Distance ring width | 6", Do ("pick list 2"));
			Do ("tap AircraftRegistration");
			Do ("type edit VH-ABC");
			Assert.Contains ("AircraftRegistration [PreferenceRow] VH-ABC", Do ("button positive"));

			DatabaseManager.CreateTables ();
			lock (SettingsDBHelper.Instance) {
				SettingsDBHelper.Instance.Insert (new ARFORDatabaseModel { area = 20, details = "ARFOR", downloadTime = DateTime.Now });
				SettingsDBHelper.Instance.DeleteAll<TrackPoint> ();
			}
			Assert.Contains ("dialog: Are you sure? | This will delete all (expired and current) forecasts", Do ("tap DeleteForecasts"));
			Do ("button positive");
			// Confirming clears the area 20 forecast inserted above.
			Assert.Null (DatabaseManager.GetLatestARFOR (20).details);
			// The track points were deleted above, so export reports that there is nothing to
			// save.
			Assert.Contains ("toast: No trackpoints saved...", Do ("tap exportTrack"));
			// The track exported as GPX writes its numbers as GPX does, whatever the phone's language.
			lock (SettingsDBHelper.Instance)
				SettingsDBHelper.Instance.Insert (new TrackPoint { latitude = -33.95, longitude = 151.25, altitude = 300.5, time = DateTime.UtcNow });
			var culture = System.Globalization.CultureInfo.DefaultThreadCurrentCulture;
			// German formatting writes decimals with a comma, which the GPX checks below must not
			// see.
			System.Globalization.CultureInfo.DefaultThreadCurrentCulture = new System.Globalization.CultureInfo ("de-DE");
			try {
				StartTests.WaitFor ("android.intent.action.CHOOSER", Do ("tap exportTrack"));
			} finally {
				// Restores the culture even on failure, so other tests keep their formatting.
				System.Globalization.CultureInfo.DefaultThreadCurrentCulture = culture;
			}
			var gpx = System.IO.File.ReadAllText (System.IO.Path.Combine (Utils.FILE_DIR, "FentaDex-Track.gpx"));
			Assert.Contains ("lat=\"-33.95\" lon=\"151.25\"", gpx);
			Assert.Contains ("<ele>300.5</ele>", gpx);
			StartTests.WaitFor ("android.intent.action.CHOOSER", Do ("tap SendReport"));

			// U4, U3: back in the list, the licence and about pages, the ADS-Pi settings.
			Assert.Contains ("0: User Settings", Do ("back"));
			Assert.Contains ("webView [WebView] file:///android_asset/license.htm", Do ("pick list 1"));
			Do ("back");
			Assert.Contains ("FentaDex Lite Version 1.0\\n", Do ("pick list 3"));
			Do ("back");
			Assert.Contains ("0: ADS-Pi", Do ("pick list 2"));
			Do ("pick list 0");
			Do ("type adspiIP 127.0.0.1");
			Assert.Contains ("adspiStatus [TextView] \"Connecting to 127.0.0.1\"", Do ("tap adspiConnect"));
			Assert.Equal ("127.0.0.1", Utils.getSetting ("adspiIP"));
			Assert.Contains ("0: ADS-Pi", Do ("back"));
			// Closes the ADS-Pi connection opened above so it does not stay open for later tests.
			AdspiConnection.disconnect ();
		}
	}
}
