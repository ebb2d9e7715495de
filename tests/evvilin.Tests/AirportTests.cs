/*
 * Seeds a navigation database, a served chart PDF, and realtime-database weather and NOTAM entries
 * for one airport, then walks the airport page's tabs: header, comms, weather, NOTAMs, RAIM and
 * charts. The phone is driven by text commands, and later checks depend on earlier state, such as
 * the chart being saved before it is reopened. It ends by restarting the app and reopening the
 * same page, checking that the NOTAMs come back without a crash.
 */
using System;
using System.IO;
using SydeRo;
using Xunit;

namespace evvilin.Tests
{
	public class AirportTests
	{
		static string Do (string command) => Device.Phone.Command (command);

		[Fact]
		public void TheAirportPageShowsItsTabs ()
		{
			Utils.saveSetting ("showausdata", true);
			Utils.saveSetting ("TerminalTabSelectedButton", "");
			Directory.CreateDirectory (Path.Combine (AppData.ServerRoot, "dap"));
			// The file holds two page objects, which is why the viewer later reports page 2/2.
			File.WriteAllText (Path.Combine (AppData.ServerRoot, "dap", "YSSY_ad.pdf"), "%PDF-1.4\n1 0 obj << /Type /Page >> endobj\n2 0 obj << /Type /Page >> endobj\n%%EOF");
			SettingsTests.StartBehindTheChecks (db => {
				db.Insert (new TileDatabaseModel { Fir = "YMMM" });
				db.Insert (new TerminalDatabaseModel { ID = 1, identifier = "YSSY", name = "SYDNEY", type = "AD", latitude = -33.9461f, longitude = 151.1772f, tile = 1, altitude = 21 });
				db.Insert (new TerminalCommsDatabaseModel { airportId = "1", type = "TWR", description = "Sydney Tower", frequency = "120.5" });
				db.Insert (new TerminalCommsDatabaseModel { airportId = "1", type = "PHONE", description = "Briefing", frequency = "296695555" });
				// The chart address is the server's base address with its scheme removed.
				db.Insert (new DAPChartDatabaseModel { airportID = "1", seq_id = -1, name = "Aerodrome chart", chartType = "APT", url = AppData.Server.BaseUrl.Substring ("http://".Length) + "/dap/YSSY_ad.pdf" });
				db.Insert (new TerminalDatabaseModel { ID = 2, identifier = "YEQT", name = "EQUATOR", type = "AD", latitude = -0.5f, longitude = 151f, tile = 1 });
			});
			var airport = Firebase.Database.FirebaseDatabase.Instance.GetReference ("Airport/YSSY");
			airport.Child ("METAR/metar_text").SetValueAsync ("METAR YSSY 140600Z 18010KT CAVOK 22/12 Q1016");
			// Issued thirty minutes ago, which the weather tab reports as "30 Minutes".
			airport.Child ("METAR/time").SetValueAsync (DateTime.UtcNow.AddMinutes (-30).ToString ("s") + "Z");
			airport.Child ("ATIS/atis_text").SetValueAsync ("SYDNEY ATIS KILO");
			airport.Child ("NOTAM/C1234_26/notam").SetValueAsync ("C1234/26");
			airport.Child ("NOTAM/C1234_26/text").SetValueAsync ("RWY 07/25 CLOSED");
			airport.Child ("NOTAM/C1234_26/created").SetValueAsync (DateTime.UtcNow.AddDays (-1).ToString ("s") + "Z");
			// Signed in at an earlier start: Firebase still has the user.
			Firebase.Auth.FirebaseAuth.Instance.SignInWithCustomTokenAsync ("pilot").Wait ();
			Firebase.Database.FirebaseDatabase.Instance.GetReference ("users/pilot/notams/YSSY/C1234_26").SetValueAsync ("true");

			// T7: find the airport and pick it; T1, T2: its header and comms.
			Do ("tap tab_fragment_terminal");
			// Searching "YS" lists Sydney first, and picking it returns to the main activity.
			Assert.Contains ("activity: evvilin.TerminalsDialog", Do ("menu editTerminals"));
			Assert.Contains ("0: SYDNEY (YSSY)", Do ("type terminalSearch YS"));
			var screen = Do ("pick terminalList 0");
			Assert.Contains ("activity: evvilin.MainActivity", screen);
			Assert.Contains ("terminalLabel [TextView] \"YSSY\"", screen);
			Assert.Contains ("terminalAltitudeLabel [TextView] \"21ft MSL\"", screen);
			// The latitude -33.9461 shows 33, then 0.9461 × 60 = 56.766, marked S because the
			// value is negative.
			Assert.Contains ("terminalLatLabel [TextView] \"33' 56.766\" S\"", screen);
			Assert.Matches ("terminalSunriseLabel \\[TextView\\] \"BOD: \\d\\d:\\d\\d UTC / EOD: \\d\\d:\\d\\d UTC\"", screen);
			Assert.Contains ("terminalCommFrequency [TextView] \"120.500\"", screen);
			// The nine-digit phone number gains a leading zero, and tapping the comm row dials it.
			Assert.Contains ("terminalCommFrequency [TextView] \"0296695555\"", screen);
			Assert.Contains ("browser: tel:0296695555", Do ("tap terminalCommTitle"));

			// T3: METAR, ATIS and TAF from the realtime database; T4: the NOTAMs.
			screen = Do ("tap terminalMetButton");
			Assert.Contains ("METAR YSSY 140600Z 18010KT CAVOK 22/12 Q1016\\n\\nSYDNEY ATIS KILO", screen);
			Assert.Contains ("terminalTAFWeatherTimeSinceIssue [TextView] \"Time Since Issue: 30 Minutes\"", screen);
			// Moving the issue time back 26 hours 30 minutes changes the text on the next tap of
			// the tab.
			airport.Child ("METAR/time").SetValueAsync (DateTime.UtcNow.AddMinutes (-26 * 60 - 30).ToString ("s") + "Z");
			Assert.Contains ("terminalTAFWeatherTimeSinceIssue [TextView] \"Time Since Issue: 26 Hours 30 Minutes\"", Do ("tap terminalMetButton"));
			screen = Do ("tap terminalNOTAMButton");
			Assert.Contains ("notamNameTextView [TextView] \"RWY 07/25 CLOSED\" (single line)", screen);

			// T5: RAIM from the briefing API; T6: a chart downloaded and opened in the PDF viewer.
			Do ("tap terminalRAIMButton");
			StartTests.WaitFor ("RAIM for YSSY");
			StartTests.WaitFor ("terminalCommTitle [TextView] \"Aerodrome chart : APT\"", Do ("tap terminalChartsButton"));
			Do ("tap terminalCommTitle");
			StartTests.WaitFor ("YSSY_ad.pdf page 2/2");
			screen = Do ("back");
			Assert.DoesNotContain ("YSSY_ad.pdf page", screen);
			// Closing the viewer leaves the chart marked as saved.
			Assert.Contains ("terminalChartDownloaded [TextView] \"Saved\"", screen);
			Do ("tap terminalCommTitle");
			StartTests.WaitFor ("YSSY_ad.pdf page 2/2");
			// The second open uses the saved file, so the downloads table still has one row; the
			// lock keeps other users of the shared helper out while counting.
			lock (DownloadsDBHelper.Instance)
				Assert.Equal (1, DownloadsDBHelper.Instance.Table<DownloadDBModel> ().Count ());

			// An airfield just south of the equator is south.
			Do ("menu editTerminals");
			Do ("type terminalSearch YEQ");
			// At -0.5 the whole degrees are zero, so the hemisphere has to come from the sign: 0.5
			// × 60 = 30.000 minutes, south.
			Assert.Contains ("terminalLatLabel [TextView] \"0' 30.000\" S\"", Do ("pick terminalList 0"));

			// At the next start the page's NOTAMs are shown again, and the page the last start made is gone.
			Device.Phone.Start ();
			StartTests.WaitFor ("activity: evvilin.MainActivity");
			Do ("tap tab_fragment_terminal");
			Do ("menu editTerminals");
			Do ("type terminalSearch YSSY");
			Do ("pick terminalList 0");
			screen = Do ("tap terminalNOTAMButton");
			Assert.Contains ("notamNameTextView [TextView] \"RWY 07/25 CLOSED\" (single line)", screen);
			Assert.DoesNotContain ("crash:", screen);
		}
	}
}
