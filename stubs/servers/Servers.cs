// Stand-in for the servers the app calls, on 127.0.0.1 (HttpListener), answering from the files
// in its root folder in the form the app's client code parses:
// - the NavData version check (/server/checkNavdata7.php): the sets in data/, named
//   NAME_VERSION_VALIDFROM_VALIDTO.zip, the one valid today and the one after it, as
//   "name,version,valid from,valid to,download url" lines; the files themselves are served, and
//   a region folder the app puts in the path (data/YMMM/…) falls back to data/;
// - the briefing API (/api/…): NAIPS charts from naips/, the AIP list from aip/, RAIM (which no
//   package can compute) as a plain answer naming the airport and the time it was asked for;
//   area forecasts and every other file straight from the root (uploads/, tiles/, weather/, …);
// - the Velocity weather API (/v1/KEY/…): frame times from the folders of velocity/PRODUCT/,
//   tiles from velocity/PRODUCT/TIME/z/x/y.png, lightning from velocity/lightning.json, the
//   strikes in the area asked for;
// - weather radar, freezing level and surface pressure: their frame lists and tiles straight
//   from the root (tiles/…, server/weather/…);
// - live position sharing (/live/position): it keeps each aircraft's last report and answers the
//   others' as traffic records;
// - sign-in, sign-up and passwords (/avplan_server/…): a plain stand-in that takes any account;
// - subscriptions (/avplan_server/restoreTransactions4.php): a billing stand-in that answers
//   unpaid (no subscriptions) unless a test's own call to Grant has set one.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using System.Web;

namespace Servers
{
	public sealed class Server : IDisposable
	{
		readonly HttpListener listener = new HttpListener ();
		readonly string root;
		readonly Dictionary<string, List<string>> granted = new Dictionary<string, List<string>> ();

		public Server (int port, string root)
		{
			this.root = Path.GetFullPath (root);
			Port = port;
			listener.Prefixes.Add ($"http://127.0.0.1:{port}/");
			listener.Start ();
			Task.Run (Serve);
		}

		public int Port { get; }
		public string BaseUrl => $"http://127.0.0.1:{Port}";

		/// <summary>The app's server address settings (environment variables) that point it here.</summary>
		public IDictionary<string, string> Settings () => SettingsFor (BaseUrl);

		/// <summary>The settings that point the app at a server stand-in at the base address.</summary>
		public static IDictionary<string, string> SettingsFor (string BaseUrl) => new Dictionary<string, string> {
			["EVVILIN_SITE_URL"] = BaseUrl + "/api/",
			["EVVILIN_BRIEFING_URL"] = BaseUrl + "/uploads/{0}_briefing.txt",
			["EVVILIN_NAVDATA_URL"] = BaseUrl + "/server/checkNavdata7.php",
			["EVVILIN_VELOCITYHOST"] = BaseUrl + "/v1",
			["EVVILIN_AVPLAN_VERIFYUSER_URL"] = BaseUrl + "/avplan_server/verifyNewUser2.php",
			["EVVILIN_AVPLAN_ADD_USERNAME_URL"] = BaseUrl + "/avplan_server/addUsername.php",
			["EVVILIN_AVPLAN_RESET_PASSWD_URL"] = BaseUrl + "/avplan_server/resetPassword.php",
			["EVVILIN_AVPLAN_CHANGE_PASSWD_URL"] = BaseUrl + "/avplan_server/changePassword.php",
			["EVVILIN_AVPLAN_CHECK_SUBSCRIPTIONS"] = BaseUrl + "/avplan_server/restoreTransactions4.php",
			["EVVILIN_LIVE_URL"] = BaseUrl + "/live/position",
			["EVVILIN_RADAR_AUS"] = BaseUrl + "/tiles/radar_aus_ts/1/{0}",
			["EVVILIN_RADAR_AUS_ARRAY"] = BaseUrl + "/tiles/radar_aus_ts/1/radar_aus_ts_2hr.js",
			["EVVILIN_RADAR_USA"] = BaseUrl + "/tiles/radar_us_ts/1/{0}",
			["EVVILIN_RADAR_USA_ARRAY"] = BaseUrl + "/tiles/radar_us_ts/1/radar_us_ts_2hr.js",
			["EVVILIN_FREEZINGLEVEL"] = BaseUrl + "/server/weather/fzl/{0}",
			["EVVILIN_FREEZINGLEVEL_ARRAY"] = BaseUrl + "/server/weather/fzl/fzl.js",
			["EVVILIN_SURFACEPRESSURE"] = BaseUrl + "/server/weather/sfc/{0}",
			["EVVILIN_SURFACEPRESSURE_ARRAY"] = BaseUrl + "/server/weather/sfc/sfc.js",
		};

		/// <summary>A test's own call: the account holds a subscription (its store id) bought on a date.</summary>
		public void Grant (string username, string bundleId, DateTime purchased)
		{
			lock (granted) {
				if (!granted.TryGetValue (username, out var lines))
					granted [username] = lines = new List<string> ();
				lines.Add (bundleId + "," + purchased.ToString ("yyyy-MM-dd", CultureInfo.InvariantCulture));
			}
		}

		public void Dispose () => listener.Close ();

		async Task Serve ()
		{
			while (listener.IsListening) {
				HttpListenerContext context;
				try {
					context = await listener.GetContextAsync ();
				} catch (Exception) {
					return;
				}
				_ = Task.Run (() => Answer (context));
			}
		}

		void Answer (HttpListenerContext context)
		{
			var response = context.Response;
			try {
				var path = "/" + string.Join ("/", context.Request.Url.AbsolutePath.Split ('/', StringSplitOptions.RemoveEmptyEntries).Select (Uri.UnescapeDataString));
				var body = context.Request.HasEntityBody ? new StreamReader (context.Request.InputStream).ReadToEnd () : "";
				var form = HttpUtility.ParseQueryString (body);
				form.Add (context.Request.QueryString);
				var text = Text (path, form);
				var bytes = path == "/live/position" ? Live (body) : text != null ? Encoding.UTF8.GetBytes (text) : File.ReadAllBytes (FileFor (path) ?? throw new FileNotFoundException (path));
				response.ContentLength64 = bytes.Length;
				response.OutputStream.Write (bytes, 0, bytes.Length);
			} catch (FileNotFoundException) {
				response.StatusCode = 404;
			} catch (Exception e) {
				response.StatusCode = 500;
				Console.Error.WriteLine ("servers: " + e);
			}
			response.Close ();
		}

		/// <summary>The answer of an API endpoint, or null for a file.</summary>
		string Text (string path, NameValueCollection form)
		{
			switch (path) {
			case "/server/checkNavdata7.php":
				return NavDataSets ();
			case "/api/getRAIM":
				return $"RAIM for {form ["area"]} asked at {DateTime.UtcNow:yyyy-MM-dd HH:mm} UTC: the stand-in server holds no RAIM prediction.";
			case "/api/getNaipChartDir":
				return JsonSerializer.Serialize (Files ("naips").Select (f => new Dictionary<string, object> {
					["name"] = Path.GetFileNameWithoutExtension (f), ["store-time"] = File.GetLastWriteTimeUtc (f).ToString ("s") + "Z",
					["key"] = Path.GetFileName (f), ["valid"] = new Dictionary<string, string> { ["from"] = File.GetLastWriteTimeUtc (f).ToString ("s") + "Z" } }));
			case "/api/getNaipChart":
				return JsonSerializer.Serialize (new Dictionary<string, string> { ["filepath"] = $"{BaseUrl}/naips/{Uri.EscapeDataString (Path.GetFileName (form ["key"] ?? ""))}" });
			case "/api/getAIPList":
				return JsonSerializer.Serialize (Files ("aip").Select (f => new Dictionary<string, string> { ["title"] = Path.GetFileNameWithoutExtension (f), ["url"] = $"{BaseUrl}/aip/{Uri.EscapeDataString (Path.GetFileName (f))}" }));
			case "/avplan_server/verifyNewUser2.php":
				return string.IsNullOrWhiteSpace (form ["username"]) ? "N" : "Y," + UserId (form ["username"]);
			case "/avplan_server/addUsername.php":
				return string.IsNullOrWhiteSpace (form ["username"]) ? "NO" : "YES";
			case "/avplan_server/resetPassword.php":
			case "/avplan_server/changePassword.php":
				return "Y";
			case "/avplan_server/restoreTransactions4.php":
				lock (granted)
					return granted.TryGetValue (form ["username"] ?? "", out var lines) ? string.Join ("\n", lines) : "";
			}
			var parts = path.Split ('/');
			if (parts.Length == 8 && parts [1] == "v1" && parts [3] == "meta" && parts [7] == "Standard-Mercator.json")
				return JsonSerializer.Serialize (Folders (Path.Combine ("velocity", parts [6])).Select (d => new Dictionary<string, string> { ["time"] = Path.GetFileName (d) }));
			if (parts.Length == 6 && parts [1] == "v1" && parts [3] == "reports" && parts [4] == "lightning")
				return File.Exists (Path.Combine (root, "velocity", "lightning.json")) ? Lightning (File.ReadAllText (Path.Combine (root, "velocity", "lightning.json")), form) : "[]";
			return null;
		}

		/// <summary>The strikes ({"lightning":{"data":[{"coordinates":[lon,lat]},…]}}) inside the area asked for.</summary>
		static string Lightning (string json, NameValueCollection area)
		{
			double Value (string name) => double.Parse (area [name], CultureInfo.InvariantCulture);
			var strikes = System.Text.Json.Nodes.JsonNode.Parse (json);
			var data = strikes ["lightning"] ["data"].AsArray ();
			foreach (var strike in data.ToList ()) {
				double lon = (double) strike ["coordinates"] [0], lat = (double) strike ["coordinates"] [1];
				if (lon < Value ("w_lon") || lon > Value ("e_lon") || lat < Value ("s_lat") || lat > Value ("n_lat"))
					data.Remove (strike);
			}
			return strikes.ToJsonString ();
		}

		readonly List<(string Id, JsonElement Report)> live = new List<(string, JsonElement)> ();

		/// <summary>Keeps the aircraft's last report; answers the others' as 44-byte records: time, latitude and
		/// longitude (doubles from 8), track, altitude, speed, aircraft number and in-flight bit (ints from 24).</summary>
		byte[] Live (string body)
		{
			var report = JsonDocument.Parse (body).RootElement.Clone ();
			var id = report.GetProperty ("udid").GetString () ?? "";
			lock (live) {
				var index = live.FindIndex (r => r.Id == id);
				if (index < 0)
					live.Add ((id, report));
				else
					live [index] = (id, report);
				return live.Select ((r, number) => (r, number)).Where (r => r.r.Id != id).SelectMany (r => {
					var record = new byte [44];
					BitConverter.GetBytes (DateTime.UtcNow.Ticks).CopyTo (record, 0);
					BitConverter.GetBytes (r.r.Report.GetProperty ("latitude").GetDouble ()).CopyTo (record, 8);
					BitConverter.GetBytes (r.r.Report.GetProperty ("longitude").GetDouble ()).CopyTo (record, 16);
					BitConverter.GetBytes (r.r.Report.GetProperty ("heading").GetInt32 ()).CopyTo (record, 24);
					BitConverter.GetBytes (r.r.Report.GetProperty ("altitude").GetInt32 ()).CopyTo (record, 28);
					BitConverter.GetBytes (r.r.Report.GetProperty ("groundSpeed").GetInt32 ()).CopyTo (record, 32);
					BitConverter.GetBytes (r.number + 1).CopyTo (record, 36);
					BitConverter.GetBytes (r.r.Report.GetProperty ("status").GetInt32 () & 1).CopyTo (record, 40);
					return record;
				}).ToArray ();
			}
		}

		/// <summary>The file for a path: the root's own, a Velocity tile, or a NavData set without the region folder the app adds.</summary>
		string FileFor (string path)
		{
			var parts = path.Split ('/', StringSplitOptions.RemoveEmptyEntries);
			if (parts.Length == 7 && parts [0] == "v1" && parts [2] == "tms") {
				var frame = parts [3].Split ('+');
				parts = new [] { "velocity", frame [0], frame [2], parts [4], parts [5], parts [6] + ".png" };
			}
			var file = Path.GetFullPath (Path.Combine (root, Path.Combine (parts)));
			if (!file.StartsWith (root + Path.DirectorySeparatorChar))
				return null;
			if (!File.Exists (file) && parts.Length == 3 && parts [0] == "data")
				file = Path.Combine (root, "data", parts [2]);
			return File.Exists (file) ? file : null;
		}

		IEnumerable<string> Files (string folder) => Directory.Exists (Path.Combine (root, folder)) ? Directory.GetFiles (Path.Combine (root, folder)).OrderBy (f => f) : Enumerable.Empty<string> ();

		IEnumerable<string> Folders (string folder) => Directory.Exists (Path.Combine (root, folder)) ? Directory.GetDirectories (Path.Combine (root, folder)).OrderByDescending (f => f) : Enumerable.Empty<string> ();

		/// <summary>The set valid today and the one after it, a line each.</summary>
		string NavDataSets ()
		{
			var today = DateTime.UtcNow.ToString ("yyyy-MM-dd");
			var sets = Files ("data").Select (f => (File: Path.GetFileName (f), Fields: Path.GetFileNameWithoutExtension (f).Split ('_')))
				.Where (s => s.File.EndsWith (".zip") && s.Fields.Length == 4 && string.CompareOrdinal (s.Fields [3], today) > 0)
				.OrderBy (s => s.Fields [2]).ToList ();
			var current = sets.FindLastIndex (s => string.CompareOrdinal (s.Fields [2], today) <= 0);
			return string.Join ("\n", sets.Skip (Math.Max (current, 0)).Take (2).Select (s => string.Join (",", s.Fields) + "," + BaseUrl + "/data/" + s.File));
		}

		static string UserId (string username) => ((uint) (username ?? "").GetHashCode ()).ToString (CultureInfo.InvariantCulture);
	}
}
