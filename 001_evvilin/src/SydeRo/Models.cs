using System;
using SQLite;

namespace SydeRo
{
	// Rows of the nav data database map to its Z-prefixed tables and columns; rows kept only in
	// the settings, downloads and route databases use the plain class and property names.

	/// <summary>
	/// A point of the nav data (aerodrome, navaid, waypoint), also saved in the settings and
	/// route databases. Its id is one value under two names: ID (the row's Z_PK) and Id.
	/// </summary>
	public class NavDataObject
	{
		int id;

		public NavDataObject()
		{
		}

		public NavDataObject(NavDataObject other)
		{
			ID = other.ID;
			identifier = other.identifier;
			name = other.name;
			type = other.type;
			latitude = other.latitude;
			longitude = other.longitude;
		}

		[PrimaryKey, Column("Z_PK")]
		public int ID { get { return id; } set { id = value; } }

		[Column("ZID")]
		public int Id { get { return id; } set { id = value; } }

		[Column("ZIDENTIFIER")]
		public string identifier { get; set; }

		[Column("ZNAME")]
		public string name { get; set; }

		[Column("ZTYPE")]
		public string type { get; set; }

		[Column("ZLATITUDE")]
		public float latitude { get; set; }

		[Column("ZLONGITUDE")]
		public float longitude { get; set; }

		[Ignore]
		public float distanceToLocation { get; set; }
	}

	[Table("ZAIRPORT")]
	public class TerminalDatabaseModel : NavDataObject
	{
		[Column("ZTILE")]
		public int tile { get; set; }

		[Column("ZALTITUDE")]
		public int altitude { get; set; }
	}

	[Table("ZNAVAID")]
	public class NavAidDatabaseModel : NavDataObject
	{
		[Column("ZFREQUENCY")]
		public string frequency { get; set; }
	}

	[Table("ZWAYPOINT")]
	public class WaypointDatabaseModel : NavDataObject
	{
		[Column("ZDELETED")]
		public bool deleted { get; set; }

		[Column("ZMODIFIED")]
		public bool modified { get; set; }

		[Column("ZALTITUDE")]
		public int altitude { get; set; }

		/// <summary>How many routes of the nav data pass the waypoint.</summary>
		[Column("ZNUMROUTES")]
		public int numRoutes { get; set; }
	}

	[Table("ZTILE")]
	public class TileDatabaseModel
	{
		[PrimaryKey, AutoIncrement, Column("Z_PK")]
		public int Id { get; set; }

		[Column("ZFIR")]
		public string Fir { get; set; }
	}

	[Table("ZCOMMS")]
	public class TerminalCommsDatabaseModel
	{
		[PrimaryKey, AutoIncrement, Column("Z_PK")]
		public int Id { get; set; }

		[Column("ZAIRPORTID")]
		public string airportId { get; set; }

		[Column("ZTYPE")]
		public string type { get; set; }

		[Column("ZDESCRIPTION")]
		public string description { get; set; }

		[Column("ZFREQUENCY")]
		public string frequency { get; set; }
	}

	[Table("ZDAPCHARTS")]
	public class DAPChartDatabaseModel
	{
		[PrimaryKey, AutoIncrement, Column("Z_PK")]
		public int Id { get; set; }

		[Column("ZAIRPORTID")]
		public string airportID { get; set; }

		[Column("ZSEQ_ID")]
		public int seq_id { get; set; }

		[Column("ZNAME")]
		public string name { get; set; }

		[Column("ZURL")]
		public string url { get; set; }

		[Column("ZCHARTTYPE")]
		public string chartType { get; set; }

		[Column("ZDAPCHARTDOWNLOAD")]
		public int dapChartDownload { get; set; }
	}

	[Table("ZDOCUMENT")]
	public class DocumentDatabaseModel
	{
		[PrimaryKey, AutoIncrement, Column("Z_PK")]
		public int Id { get; set; }

		[Column("ZTITLE")]
		public string title { get; set; }

		[Column("ZURL")]
		public string url { get; set; }

		[Column("ZTYPE")]
		public string type { get; set; }

		[Column("ZSEQ_ID")]
		public string seq_id { get; set; }

		[Column("ZDOCUMENTDOWNLOAD")]
		public int documentDownload { get; set; }
	}

	/// <summary>A map overlay (chart) of the nav data.</summary>
	[Table("ZCHART")]
	public class MapOverlayDatabaseModel
	{
		[PrimaryKey, AutoIncrement, Column("Z_PK")]
		public int Id { get; set; }

		[Column("ZAREA_NAME")]
		public string area_name { get; set; }

		[Column("ZTYPE")]
		public string type { get; set; }

		[Column("ZPROJECTION")]
		public string projection { get; set; }

		/// <summary>Where its tiles are: url/{z}/{x}/{y}.png.</summary>
		[Column("ZURL")]
		public string url { get; set; }

		/// <summary>Its deepest zoom level.</summary>
		[Column("ZZOOMSCALE")]
		public string zoomScale { get; set; }
	}

	/// <summary>An area the downloads are grouped in.</summary>
	[Table("ZDOWNLOADSECTION")]
	public class DownloadSection
	{
		[PrimaryKey, AutoIncrement, Column("Z_PK")]
		public int Id { get; set; }

		[Column("ZSECTIONID")]
		public int sectionId { get; set; }

		[Column("ZSECTIONNAME")]
		public string sectionName { get; set; }

		[Column("ZDESCRIPTION")]
		public string description { get; set; }

		/// <summary>The area's outline, read from its AreaBound points.</summary>
		[Ignore]
		public AreaBounds bounds { get; set; } = new AreaBounds();
	}

	/// <summary>The outline of an area, corner by corner.</summary>
	public class AreaBounds : System.Collections.Generic.List<AreaBound>
	{
		/// <summary>Whether the point lies inside the outline (ray casting).</summary>
		public new bool Contains(AreaBound point)
		{
			bool inside = false;
			for (int i = 0, j = Count - 1; i < Count; j = i++)
			{
				if ((this[i].latitude > point.latitude) != (this[j].latitude > point.latitude)
					&& point.longitude < (this[j].longitude - this[i].longitude) * (point.latitude - this[i].latitude) / (this[j].latitude - this[i].latitude) + this[i].longitude)
				{
					inside = !inside;
				}
			}
			return inside;
		}
	}

	/// <summary>A corner of a download area's outline.</summary>
	[Table("BOUNDARY_POINT")]
	public class AreaBound
	{
		[PrimaryKey, AutoIncrement]
		public int Id { get; set; }

		public int map_id { get; set; }

		public double latitude { get; set; }

		public double longitude { get; set; }
	}

	/// <summary>A file the nav data offers for download.</summary>
	[Table("ZDOWNLOAD")]
	public class MapDownload
	{
		[PrimaryKey, Column("Z_PK")]
		public int downloadId { get; set; }

		[Column("ZNAME")]
		public string name { get; set; }

		[Column("ZURL")]
		public string url { get; set; }

		[Column("ZDOWNLOAD_TYPE")]
		public int download_type { get; set; }

		[Column("ZDOWNLOADSECTION")]
		public int downloadSection { get; set; }

		[Column("ZDOWNLOAD_SIZE")]
		public int download_size { get; set; }

		[Column("ZLICENSE")]
		public string license { get; set; }
	}

	/// <summary>A nav data set the app knows of, and its state: current, next, …Downloading or expired.</summary>
	public class Database
	{
		public Database()
		{
		}

		/// <summary>From a line of the server's version check: name, version, valid from, valid to, url.</summary>
		public Database(string[] fields, string status)
		{
			Name = fields[0];
			Version = fields[1];
			ValidStart = fields[2];
			ValidEnd = fields[3];
			Url = Utils.getLocalisedNavDataUrl(fields[4].TrimEnd('\n'));
			Status = status;
		}

		[PrimaryKey, AutoIncrement]
		public int Id { get; set; }

		public string Name { get; set; }
		public string Version { get; set; }
		public string ValidStart { get; set; }
		public string ValidEnd { get; set; }
		public string Url { get; set; }
		public string Path { get; set; }
		public string Status { get; set; }
	}

	/// <summary>A download of a nav data set (dbVersion is its Url) and its state.</summary>
	public class MapDataDownload
	{
		public MapDataDownload()
		{
		}

		public MapDataDownload(MapDownload download)
		{
			name = download.name;
			url = download.url;
			download_type = download.download_type;
			sectionId = download.downloadSection;
			downloadId = download.downloadId;
			download_size = download.download_size;
			license = download.license;
		}

		[PrimaryKey, AutoIncrement]
		public int download_pk { get; set; }

		public string name { get; set; }
		public string url { get; set; }
		public string path { get; set; }
		public int status { get; set; }
		public int download_size { get; set; }
		public int sectionId { get; set; }
		public string dbVersion { get; set; }
		public int download_type { get; set; }
		public int chart_type { get; set; }
		public string license { get; set; }
		public int downloadId { get; set; }

		/// <summary>A downloaded map (status 1) is a map that is on.</summary>
		public enum Status
		{
			OFF,
			ON,
		}
	}

	/// <summary>A download the system's download manager is running.</summary>
	[Table("ACTIVEDOWNLOADS")]
	public class ActiveDownload
	{
		[PrimaryKey]
		public long downloadId { get; set; }

		public string name { get; set; }
		public string url { get; set; }
		public string path { get; set; }
		public DateTime dateStarted { get; set; }
		public DownloadType download_type { get; set; }
		public bool required { get; set; }
	}

	/// <summary>A downloaded file (downloads database).</summary>
	public class DownloadDBModel
	{
		[PrimaryKey, AutoIncrement]
		public int Id { get; set; }

		public string url { get; set; }
		public string path { get; set; }
	}

	/// <summary>Cached weather text (RAIM, …) of an aerodrome.</summary>
	public class TerminalWeatherDatabaseModel
	{
		[PrimaryKey, AutoIncrement]
		public int Id { get; set; }

		public string terminal { get; set; }
		public string type { get; set; }
		public string details { get; set; }
		public DateTime expiry { get; set; }
	}

	/// <summary>A cached area forecast.</summary>
	public class ARFORDatabaseModel
	{
		[PrimaryKey, AutoIncrement]
		public int Id { get; set; }

		public int area { get; set; }
		public string details { get; set; }
		public DateTime downloadTime { get; set; }
	}

	/// <summary>A recorded position of the track.</summary>
	public class TrackPoint
	{
		[PrimaryKey, AutoIncrement]
		public int id { get; set; }

		public double latitude { get; set; }
		public double longitude { get; set; }
		public double altitude { get; set; }
		public double heading { get; set; }
		public double speed { get; set; }
		public DateTime time { get; set; }
	}
}
