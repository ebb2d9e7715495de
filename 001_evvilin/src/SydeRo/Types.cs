using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Android.Locations;
using Firebase.Auth;
using Firebase.Database;
using SQLite;

namespace SydeRo
{
	/// <summary>The type byte of a receiver message's header.</summary>
	public enum MessageType
	{
		STATUS = 1,
		MSGRECEIVE = 2,
		PLANEREPORT = 3,
		POSITION = 4,
		TISBEVENT = 5,
	}

	/// <summary>What a download holds; MapDataDownload.download_type keeps it as an int.</summary>
	public enum DownloadType
	{
		NavData = 1,
		Terrain = 15,
		Map = 16,
		Dap = 17,
		Doc = 18,
	}

	/// <summary>The state of a MapDataDownload (its status).</summary>
	public enum MapDataStatus
	{
		NotDownloaded = 0,
		Downloaded = 1,
		Downloading = 2,
		Update = 4,
		Deleting = 5,
	}

	public enum WaypointType
	{
		Airport,
		NavAid,
		Waypoint,
		UserWaypoint,
	}

	public enum ChartType
	{
		Other,
		Sectional,
		EnRouteLo,
		EnRouteHi,
	}

	public enum DataRegion
	{
		Australia,
		NewZealand,
		USA,
		WorldWide,
	}

	public enum DynamicOverlay
	{
		None,
		WeatherRadar,
		SurfacePressure,
		FreezingLevel,
		InfraRedSatellite,
		SatelliteDerivedRainRadar,
	}

	public static class Constants
	{
		public static string ROUTE_DB_PATH = Utils.ROUTE_DB_PATH;
	}

	/// <summary>Told when a download's state changes.</summary>
	public interface MapDataDownloadUpdateInterface
	{
		bool updateDownload(MapDataDownload download);
	}

	/// <summary>Lookups of the nav data by identifier.</summary>
	public interface NavDataInterface
	{
		Task<IEnumerable<DAPChartDatabaseModel>> getCharts(int dapChartDownload);
		Task<NavDataObject> GetNavDataObject(string identifier, Location location = null);
		Task<WaypointDatabaseModel> getWaypoint(NavDataObject ndo);
	}

	/// <summary>The one connection to the user's settings database.</summary>
	public sealed class SettingsDBHelper : SQLiteConnection
	{
		static readonly Lazy<SettingsDBHelper> lazy = new Lazy<SettingsDBHelper>(() => new SettingsDBHelper(Utils.SETTINGS_DB_PATH));
		public static SettingsDBHelper Instance { get { return lazy.Value; } }
		SettingsDBHelper(string path) : base(path) { }
	}

	/// <summary>The one connection to the database of downloaded files.</summary>
	public sealed class DownloadsDBHelper : SQLiteConnection
	{
		static readonly Lazy<DownloadsDBHelper> lazy = new Lazy<DownloadsDBHelper>(() => new DownloadsDBHelper(Utils.DOWNLOADS_DB_PATH));
		public static DownloadsDBHelper Instance { get { return lazy.Value; } }
		DownloadsDBHelper(string path) : base(path) { }
	}

	/// <summary>The signed-in user's access to the realtime database.</summary>
	public class FireBaseDatabaseManager
	{
		static readonly FireBaseDatabaseManager instance = new FireBaseDatabaseManager();
		/// <summary>The user Firebase has signed in, whom Firebase keeps between starts.</summary>
		public FirebaseUser user => FirebaseAuth.Instance.CurrentUser;

		public static FireBaseDatabaseManager GetInstance()
		{
			return instance;
		}

		public FirebaseDatabase getDB()
		{
			return FirebaseDatabase.Instance;
		}

		/// <summary>Signs in with the user's token; null signs out.</summary>
		public async Task setToken(string token)
		{
			if (token == null)
			{
				FirebaseAuth.Instance.SignOut();
				return;
			}
			await FirebaseAuth.Instance.SignInWithCustomTokenAsync(token);
		}
	}

	/// <summary>A latitude or longitude in degrees, read and written as degrees, minutes and seconds.</summary>
	public class AvPlanCoordinate
	{
		/// <summary>What ParseLatLonValue gives for text that is not a coordinate.</summary>
		public const double Invalid = 999;

		public float AngleInDegrees { get; set; }

		public AvPlanCoordinate FromDouble(double value)
		{
			AngleInDegrees = (float)value;
			return this;
		}

		/// <summary>
		/// Reads decimal degrees ("-33.5") or a hemisphere letter with degrees, minutes and seconds
		/// ("S33 30 00", "33°30'S"); anything else gives Invalid.
		/// </summary>
		public double ParseLatLonValue(string text)
		{
			text = (text ?? "").Trim().ToUpperInvariant();
			if (double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out var degrees))
				return degrees;
			var sign = text.IndexOfAny(new[] { 'S', 'W' }) >= 0 ? -1 : 1;
			var parts = text.Split(new[] { ' ', '°', '\'', '"', 'N', 'S', 'E', 'W' }, StringSplitOptions.RemoveEmptyEntries);
			if (parts.Length == 0 || parts.Length > 3 || text.Count(char.IsLetter) != 1)
				return Invalid;
			double value = 0;
			for (int i = 0; i < parts.Length; i++)
			{
				if (!double.TryParse(parts[i], NumberStyles.Float, CultureInfo.InvariantCulture, out var part))
					return Invalid;
				value += part / Math.Pow(60, i);
			}
			return sign * value;
		}

		string Hemisphere(string kind) => kind == "Lat" ? (AngleInDegrees < 0 ? "S" : "N") : (AngleInDegrees < 0 ? "W" : "E");

		/// <summary>Degrees, minutes and seconds, e.g. S33°30'15"; kind is "Lat" or "Long".</summary>
		public string ToString(string kind)
		{
			var seconds = (int)Math.Round(Math.Abs(AngleInDegrees) * 3600);
			return string.Format(CultureInfo.InvariantCulture, "{0}{1}°{2:00}'{3:00}\"", Hemisphere(kind), seconds / 3600, seconds / 60 % 60, seconds % 60);
		}

		/// <summary>Degrees and decimal minutes, e.g. S33°30.25'.</summary>
		public string ToStringDM(string kind)
		{
			var minutes = Math.Round(Math.Abs(AngleInDegrees) * 60, 2);
			return string.Format(CultureInfo.InvariantCulture, "{0}{1}°{2:00.00}'", Hemisphere(kind), (int)(minutes / 60), minutes % 60);
		}
	}

	/// <summary>A position: its country, for the regions the data covers ("AU", "NZ", "US", else ""),
	/// its magnetic variation and the bearing from it to another position.</summary>
	public class GeoClass
	{
		readonly double latitude, longitude;

		public GeoClass(double latitude, double longitude)
		{
			this.latitude = latitude;
			this.longitude = longitude;
		}

		public string countryCode()
		{
			if (latitude <= -9 && latitude >= -44 && longitude >= 112 && longitude <= 154)
				return "AU";
			if (latitude <= -33 && latitude >= -48 && longitude >= 165 && longitude <= 179)
				return "NZ";
			if ((latitude >= 24 && latitude <= 50 && longitude >= -125 && longitude <= -66) || (latitude >= 51 && latitude <= 72 && longitude >= -170 && longitude <= -129) || (latitude >= 18 && latitude <= 23 && longitude >= -161 && longitude <= -154))
				return "US";
			return "";
		}

		/// <summary>The initial true bearing from this position to another, 0 to 360 degrees.</summary>
		public double DegreeBearing(double latitude2, double longitude2)
		{
			var results = new float[2];
			Android.Locations.Location.DistanceBetween(latitude, longitude, latitude2, longitude2, results);
			return (results[1] + 360) % 360;
		}

		/// <summary>Degree 12 of the World Magnetic Model: its epoch and, a row per n and m, g, h and their yearly change.</summary>
		static readonly Lazy<(double Epoch, double[][] Rows)> model = new Lazy<(double, double[][])>(() =>
		{
			using (var reader = new System.IO.StreamReader(typeof(GeoClass).Assembly.GetManifestResourceStream("WMM.COF")))
			{
				var epoch = double.Parse(reader.ReadLine().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)[0], CultureInfo.InvariantCulture);
				var rows = reader.ReadToEnd().Split('\n').Select(l => l.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
					.Where(f => f.Length == 6).Select(f => f.Select(v => double.Parse(v, CultureInfo.InvariantCulture)).ToArray()).ToArray();
				return (epoch, rows);
			}
		});

		/// <summary>
		/// The magnetic variation (declination) at this position at sea level today, in degrees, east
		/// positive: the World Magnetic Model's field, summed in spherical harmonics.
		/// </summary>
		public float getMagVar()
		{
			const double a = 6378.137, f = 1 / 298.257223563, reference = 6371.2;
			var (epoch, rows) = model.Value;
			var now = DateTime.UtcNow;
			var years = now.Year + (now.DayOfYear - 1) / (DateTime.IsLeapYear(now.Year) ? 366.0 : 365.0) - epoch;
			double lat = latitude * Math.PI / 180, lon = longitude * Math.PI / 180, e2 = f * (2 - f);
			// The geodetic position on the ellipsoid, as a geocentric radius and latitude.
			var rc = a / Math.Sqrt(1 - e2 * Math.Sin(lat) * Math.Sin(lat));
			double xp = rc * Math.Cos(lat), zp = rc * (1 - e2) * Math.Sin(lat);
			var r = Math.Sqrt(xp * xp + zp * zp);
			var phi = Math.Asin(zp / r);
			double x = Math.Sin(phi), z = Math.Cos(phi);
			const int max = 12;
			// Schmidt semi-normalised associated Legendre functions and their derivatives.
			var p = new double[max + 1, max + 1];
			var dp = new double[max + 1, max + 1];
			p[0, 0] = 1;
			for (int n = 1; n <= max; n++)
				for (int m = 0; m <= n; m++)
				{
					if (n == m)
					{
						p[n, m] = z * p[n - 1, m - 1];
						dp[n, m] = z * dp[n - 1, m - 1] + x * p[n - 1, m - 1];
					}
					else
					{
						var k = n > 1 && m <= n - 2 ? ((n - 1) * (n - 1) - m * m) / (double)((2 * n - 1) * (2 * n - 3)) : 0;
						p[n, m] = x * p[n - 1, m] - (k != 0 ? k * p[n - 2, m] : 0);
						dp[n, m] = x * dp[n - 1, m] - z * p[n - 1, m] - (k != 0 ? k * dp[n - 2, m] : 0);
					}
				}
			var schmidt = new double[max + 1, max + 1];
			schmidt[0, 0] = 1;
			for (int n = 1; n <= max; n++)
			{
				schmidt[n, 0] = schmidt[n - 1, 0] * (2 * n - 1) / n;
				for (int m = 1; m <= n; m++)
					schmidt[n, m] = schmidt[n, m - 1] * Math.Sqrt((n - m + 1) * (m == 1 ? 2.0 : 1.0) / (n + m));
			}
			double north = 0, east = 0, down = 0;
			foreach (var row in rows)
			{
				int n = (int)row[0], m = (int)row[1];
				double g = row[2] + years * row[4], h = row[3] + years * row[5];
				double power = Math.Pow(reference / r, n + 2), cos = Math.Cos(m * lon), sin = Math.Sin(m * lon);
				double pnm = p[n, m] * schmidt[n, m], dpnm = -dp[n, m] * schmidt[n, m];
				down -= power * (g * cos + h * sin) * (n + 1) * pnm;
				east += power * (g * sin - h * cos) * m * pnm;
				north -= power * (g * cos + h * sin) * dpnm;
			}
			east /= Math.Cos(phi);
			// The spherical components turned to the geodetic north.
			var psi = phi - lat;
			north = north * Math.Cos(psi) - down * Math.Sin(psi);
			return (float)(Math.Atan2(east, north) * 180 / Math.PI);
		}
	}
}
