/*
 * Checks the app's server-backed jobs against the test server's files: the subscriptions restored
 * for a user and how they gate data, the NavData version listing, weather sources and tile rows,
 * and RAIM and area forecasts with their offline cache. Each test first writes files under the
 * server root or grants subscriptions, then calls the same managers the app uses.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Plugin.Connectivity;
using SydeRo;
using US.Sollanex.ME;
using US.Sollanex.ME.Virtualmaps;
using Xunit;

namespace evvilin.Tests
{
	public class ServerJobTests
	{
		/// <summary>
		/// Clears local subscriptions before loading the user's, so one user's grants never carry
		/// over to the next, and sends the password as its MD5 string; a new manager then reads the
		/// freshly loaded rows.
		/// </summary>
		static async Task<SubscriptionManager> Restore (string user)
		{
			DatabaseManager.CreateTables ();
			await new SubscriptionManager ().RemoveAllSubscriptions ();
			await Utils.LoadAllUserSubscriptions (user, Utils.ConvertStringtoMD5 ("secret"));
			return new SubscriptionManager ();
		}

		[Fact]
		public async Task SubscriptionsComeFromTheServiceAndGateTheData ()
		{
			var unpaid = await Restore ("nobody@example.com");
			Assert.Empty (await unpaid.GetAllLocalSubscriptions ());
			Assert.False (await unpaid.CanUserAccessIFR ());
			// With no subscription, even data with an empty licence is refused.
			Assert.False (await unpaid.CanUserDownloadData (new MapDataDownload { license = "" }));

			AppData.Server.Grant ("ifr@example.com", "au.com.albenor.avplan.avplan20ifr", DateTime.Today.AddDays (-10));
			AppData.Server.Grant ("ifr@example.com", "avplanlitevfr1year", DateTime.Today.AddMonths (-13));
			var ifr = await Restore ("ifr@example.com");
			// Product identifiers are stored under short names, and the expired VFR grant is still
			// kept locally.
			Assert.Equal (new [] { "avplan20ifr", "avplanlitevfr" }, (await ifr.GetAllLocalSubscriptions ()).Select (s => s.name));
			// Only the ten-day-old IFR grant is still valid; the VFR grant from thirteen months
			// ago is filtered out.
			Assert.Equal (new [] { "avplan20ifr" }, ifr.GetAllValidSubscriptions ().Select (s => s.name));
			Assert.True (await ifr.CanUserAccessIFR ());
			Assert.False (await ifr.CanUserAccessCAG ());
			Assert.True (await ifr.CanUserDownloadData (new MapDataDownload { license = "avplan20ifr" }));
			// An empty licence is accepted once any valid subscription exists.
			Assert.True (await ifr.CanUserDownloadData (new MapDataDownload { license = "" }));
			// The lite VFR subscription would give the full VFR data, but it has expired.
			Assert.False (await ifr.CanUserDownloadData (new MapDataDownload { license = "avplan20vfr" }));

			AppData.Server.Grant ("demo@example.com", "au.com.albenor", DateTime.Today.AddDays (-20));
			var demo = await Restore ("demo@example.com");
			Assert.Equal ("demo", (await demo.GetAllLocalSubscriptions ()).Single ().name);
			Assert.True (await demo.CanUserAccessCAG ());
			// The demo lasts one month and one day from its start, so the one started forty days
			// ago below has already lapsed.
			Assert.Equal (DateTime.Today.AddDays (-20).AddMonths (1).AddDays (1), (await demo.GetAllLocalSubscriptions ()).Single ().GetExpiryDate ());
			Assert.False (new Subscription { name = "demo", start_date = DateTime.Today.AddDays (-40).ToString ("yyyy-MM-dd") }.IsValid ());
			// An unparseable start date makes the subscription invalid rather than throwing.
			Assert.False (new Subscription { name = "avplan20vfr", start_date = "not a date" }.IsValid ());
			await new SubscriptionManager ().RemoveAllSubscriptions ();
		}

		[Fact]
		public async Task NavDataVersionCheckAnswersFromTheServersFiles ()
		{
			var data = Path.Combine (AppData.ServerRoot, "data");
			Directory.CreateDirectory (data);
			var today = DateTime.UtcNow.Date;
			// Three consecutive sets: one ended four days ago, one is current until 24 days on,
			// and one starts then.
			foreach (var (from, to) in new [] { (today.AddDays (-60), today.AddDays (-4)), (today.AddDays (-4), today.AddDays (24)), (today.AddDays (24), today.AddDays (52)) })
				File.WriteAllText (Path.Combine (data, $"NavData_{from:yyMMdd}_{from:yyyy-MM-dd}_{to:yyyy-MM-dd}.zip"), "zip");

			var lines = (await ServiceManager.GetDatabaseVersionInformation ()).Split ('\n');
			// The expired set is left out, so only the current and the next set are listed,
			// current first.
			Assert.Equal (2, lines.Length);
			// Each line gives the name, the yyMMdd version, the start, the end and the download
			// address.
			Assert.Equal ($"NavData,{today.AddDays (-4):yyMMdd},{today.AddDays (-4):yyyy-MM-dd},{today.AddDays (24):yyyy-MM-dd},{AppData.Server.BaseUrl}/data/NavData_{today.AddDays (-4):yyMMdd}_{today.AddDays (-4):yyyy-MM-dd}_{today.AddDays (24):yyyy-MM-dd}.zip", lines [0]);
			Assert.StartsWith ($"NavData,{today.AddDays (24):yyMMdd},", lines [1]);
			// The region folder the app puts in the address still reaches the set.
			var url = lines [0].Split (',') [4];
			Assert.Equal ("zip", await new System.Net.Http.HttpClient ().GetStringAsync (url.Insert (url.LastIndexOf ('/'), "/YMMM")));
		}

		[Fact]
		public async Task WeatherComesFromVelocityAndTheBriefingApi ()
		{
			foreach (var time in new [] { "2026-12-14T05:50:00Z", "2026-12-14T06:00:00Z" })
				Directory.CreateDirectory (Path.Combine (AppData.ServerRoot, "velocity", Velocity.IRSATELLITEPRODUCTCODE, time));
			// The newest timestamp comes first, whatever order the folders were made in.
			Assert.Equal (new [] { "2026-12-14T06:00:00Z", "2026-12-14T05:50:00Z" }, await Velocity.getTimestamps (Velocity.IRSATELLITEPRODUCTCODE));
			var tiles = await Velocity.RequestVelocityUrl (Velocity.IRSATELLITEPRODUCTCODE, "2026-12-14T06:00:00Z");
			// Only the shape of the signature is checked: 27 URL-safe characters with padding,
			// then a numeric timestamp.
			Assert.Matches ("/v1/YOUR_VELOCITY_API_KEY/tms/1.0.0/C09-0x0316-0\\+Alt-Mercator\\+2026-12-14T06:00:00Z/{z}/{x}/{y}\\?sig=[A-Za-z0-9_-]{27}=&ts=\\d+$", tiles);
			Assert.Contains ("w_lon=150.00&e_lon=152.00&n_lat=-33.00&s_lat=-35.00&sig=", Velocity.RequestLightning (150, 152, -33, -35));

			// The tile factory counts rows from the south, as Velocity's tiles do.
			var factory = new TileQueue (new MapView (Application.Context, null));
			var request = JavaObjectOf<TileProviderRequest> ("us/sollanex/me/virtualmaps/TileProviderRequest");
			request.Level = 3;
			request.Y = 1;
			factory.RequestTile (request);
			// Level 3 has 2³ = 8 rows, so row 1 counted from the north is 8 − 1 − 1 = 6 counted
			// from the south.
			Assert.Equal (6, factory.Next.Y);

			Directory.CreateDirectory (Path.Combine (AppData.ServerRoot, "naips"));
			File.WriteAllText (Path.Combine (AppData.ServerRoot, "naips", "Low level SIGWX.gif"), "gif");
			Assert.Equal ("Low level SIGWX", (await new WeatherRepository ().getNAIPSChart ()).Single ().title);
			// The chart's title is its file name without the extension, and its address encodes
			// the space as %20.
			Assert.Equal ($"{AppData.Server.BaseUrl}/naips/Low%20level%20SIGWX.gif", ServiceManager.setNAIPSChart (0, (await new WeatherRepository ().getNAIPSChart ()).Single ()));
			Assert.Equal (7, WeatherManager.GetIRSatellite ().Count);
		}

		class TileQueue : velocityTileFactory
		{
			public TileQueue (MapView map) : base (map)
			{
			}

			public TileProviderRequest Next => NextRequest;
		}

		/// <summary>
		/// Creates the Java object by class name and wraps its handle without taking ownership of
		/// it.
		/// </summary>
		static T JavaObjectOf<T> (string javaClass) where T : Java.Lang.Object => (T) Java.Lang.Object.GetObject (Android.Runtime.JavaSide.New (javaClass).Handle, Android.Runtime.JniHandleOwnership.DoNotTransfer, typeof (T));

		[Fact]
		public async Task RaimAndAreaForecastsAreFetchedAndCached ()
		{
			DatabaseManager.CreateTables ();
			Directory.CreateDirectory (Path.Combine (AppData.ServerRoot, "uploads"));
			File.WriteAllText (Path.Combine (AppData.ServerRoot, "uploads", "20_briefing.txt"), "ARFOR AREA 20");
			var airport = new NavDataObject { identifier = "YSSY" };

			var raim = await DatabaseManager.GetTerminalRAIM (airport);
			Assert.Contains ("RAIM for YSSY", raim.details);
			Assert.Equal ("ARFOR AREA 20", await DatabaseManager.GetARFORDetails (20));

			var connectivity = (Connectivity) CrossConnectivity.Current;
			// Offline, both answers must come from what the first calls stored.
			connectivity.IsConnected = false;
			try {
				Assert.Equal (raim.details, (await DatabaseManager.GetTerminalRAIM (airport)).details);
				Assert.Equal ("ARFOR AREA 20", await DatabaseManager.GetARFORDetails (20));
				DatabaseManager.DeleteForecasts ();
				// With the stored forecasts deleted and no connection, the area forecast falls
				// back to a fixed message.
				Assert.Equal ("No Forecast available for Area 20", await DatabaseManager.GetARFORDetails (20));
			} finally {
				// Restores connectivity even when an assertion fails, so later tests are not left
				// offline.
				connectivity.IsConnected = true;
			}
		}
	}
}
