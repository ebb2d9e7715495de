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
		public FirebaseUser user;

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
				user = null;
				return;
			}
			user = (await FirebaseAuth.Instance.SignInWithCustomTokenAsync(token)).User;
		}
	}

	/// <summary>A latitude or longitude in degrees, read and written as degrees, minutes and seconds.</summary>
	public class AvPlanCoordinate
	{
		/// <summary>What ParseLatLonValue gives for text that is not a coordinate.</summary>
		public const double Invalid = 999;

		public double Value { get; set; }

		public AvPlanCoordinate FromDouble(double value)
		{
			Value = value;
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

		string Hemisphere(string kind) => kind == "Lat" ? (Value < 0 ? "S" : "N") : (Value < 0 ? "W" : "E");

		/// <summary>Degrees, minutes and seconds, e.g. S33°30'15"; kind is "Lat" or "Long".</summary>
		public string ToString(string kind)
		{
			var seconds = (int)Math.Round(Math.Abs(Value) * 3600);
			return string.Format(CultureInfo.InvariantCulture, "{0}{1}°{2:00}'{3:00}\"", Hemisphere(kind), seconds / 3600, seconds / 60 % 60, seconds % 60);
		}

		/// <summary>Degrees and decimal minutes, e.g. S33°30.25'.</summary>
		public string ToStringDM(string kind)
		{
			var minutes = Math.Round(Math.Abs(Value) * 60, 2);
			return string.Format(CultureInfo.InvariantCulture, "{0}{1}°{2:00.00}'", Hemisphere(kind), (int)(minutes / 60), minutes % 60);
		}
	}

	/// <summary>The country of a position, for the regions the data covers: "AU", "NZ", "US", else "".</summary>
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
	}
}
