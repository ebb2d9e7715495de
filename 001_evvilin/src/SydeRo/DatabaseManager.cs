/*
 * Provides the app's data access over several SQLite stores: a shared settings connection
 * (SettingsDBHelper.Instance), a shared downloads connection (DownloadsDBHelper.Instance), a route
 * database, and nav data files whose paths live in settings Database rows with Status "current",
 * "next" or "expired". Every use of a shared connection locks on that instance, while nav data
 * connections are opened per call and disposed by the caller. AddDBToDatabase expires any row
 * already holding the same status, UpdateDownloadsDatabase seeds MapDataDownload rows for a
 * version, SwitchToNextDB promotes next to current, and DeleteOldData removes expired versions
 * with their files. Network lookups fetch and cache online, and fall back to the newest cached row
 * offline.
 */
using Android.Content;
using Android.Locations;
using Firebase.Crash;
using Newtonsoft.Json;
using Plugin.Connectivity;
using SQLite;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace SydeRo
{
	public static class DatabaseManager
	{

		#region DB Connections
		/// <summary>
		/// Opens a new connection to the nav data file of the "current" Database row. It returns
		/// null, with a log line, when no such row or path exists, and returns null after a crash
		/// report when opening throws. The caller owns the connection; a using on a null value is
		/// legal and simply skips disposal.
		/// </summary>
		public static SQLiteConnection GetCurrentDBConnection()
		{
			try
			{
				// GetDatabase picks the matching row with the earliest ValidEnd, so with several
				// "current" rows this connects to the one that ends first.
				var db = DatabaseManager.GetDatabase("current");
				if (db == null || db.Path == null)
				{
					Utils.Log("GetCurrentBConnection: Database not initialised", "error");
					return null;
				}
				return new SQLiteConnection(db.Path);
			}
			catch (Exception ex)
			{
				Utils.Log("Could not get CurrentDB connection: " + ex, "error");
				FirebaseCrash.Report(ex);
			}
			return null;
		}

		/// <summary>
		/// Mirrors GetCurrentDBConnection for the "next" row, but a missing row or path returns
		/// null without any log line.
		/// </summary>
		public static SQLiteConnection GetNextDBConnection()
		{
			try
			{
				var db = DatabaseManager.GetDatabase("next");
				if (db != null && db.Path != null)
				{
					return new SQLiteConnection(db.Path);
				}
			}
			catch (Exception ex)
			{
				Utils.Log("Could not get NextDB connection: " + ex, "error");
				FirebaseCrash.Report(ex);
			}
			return null;
		}
		/// <summary>
		/// Opens the route database at Constants.ROUTE_DB_PATH; a failure is logged and yields
		/// null, with no crash report, unlike the two methods above.
		/// </summary>
		public static SQLiteConnection GetRouteDBConnection()
		{
			try
			{
				return new SQLiteConnection(Constants.ROUTE_DB_PATH);
			}
			catch (Exception ex)
			{
				Utils.Log("Could not open routeDB: " + ex, "error");
			}
			return null;
		}
		#endregion

		#region ActiveDownload Table
		/// <summary>
		/// Returns the first active download row with this id, or null. All settings reads and
		/// writes in this class lock SettingsDBHelper.Instance, so concurrent callers take turns on
		/// the one shared connection.
		/// </summary>
		public static ActiveDownload GetActiveDownload(long id)
		{
			lock (SettingsDBHelper.Instance)
			{
				return SettingsDBHelper.Instance.Table<ActiveDownload>().Where(v => v.downloadId.Equals(id)).FirstOrDefault();
			}
		}

		/// <summary>
		/// Returns -1 when no row has this url; when several rows share the url, the first one
		/// found supplies the id.
		/// </summary>
		public static long GetActiveDownloadID(string url)
		{
			var activeDownloadId = -1L;

			lock (SettingsDBHelper.Instance)
			{
				var activeDownload = SettingsDBHelper.Instance.Table<ActiveDownload>().Where(v => v.url.Equals(url)).FirstOrDefault();
				if (activeDownload != null)
				{
					activeDownloadId = activeDownload.downloadId;
				}
			}
			return activeDownloadId;
		}

		/// <summary>
		/// TableExists guards the read, so a call made before the ACTIVEDOWNLOADS table exists
		/// returns an empty list instead of querying a missing table.
		/// </summary>
		public static List<long> GetActiveDownloadsIds()
		{
			var ids = new List<long>();
			lock (SettingsDBHelper.Instance)
			{
				if (DatabaseManager.TableExists("ACTIVEDOWNLOADS", SettingsDBHelper.Instance))
				{
					foreach (var download in SettingsDBHelper.Instance.Table<ActiveDownload>())
					{
						ids.Add(download.downloadId);
					}
				}
			}
			return ids;
		}

		public static List<string> GetAllActiveDownloadsUrls()
		{
			var urls = new List<string>();
			lock (SettingsDBHelper.Instance)
			{
				if (DatabaseManager.TableExists("ACTIVEDOWNLOADS", SettingsDBHelper.Instance))
				{
					foreach (var download in SettingsDBHelper.Instance.Table<ActiveDownload>())
					{
						urls.Add(download.url);
					}
				}
			}
			return urls;
		}

		/// <summary>
		/// Counts the rows flagged required. Unlike the two list methods above, it does not check
		/// first that the table exists.
		/// </summary>
		public static int GetNrOfRequiredActiveDownloads()
		{
			lock (SettingsDBHelper.Instance)
			{
				return SettingsDBHelper.Instance.Table<ActiveDownload>().Where(v => v.required.Equals(true)).Count();
			}
		}

		/// <summary>
		/// Returns true when at least one row has both this downloadID and required set.
		/// </summary>
		public static bool IsActiveDownloadRequired(long downloadID)
		{
			lock (SettingsDBHelper.Instance)
			{
				var activeDownloads = SettingsDBHelper.Instance.Table<ActiveDownload>().Where(v => v.required.Equals(true)).Where(v => v.downloadId.Equals(downloadID));
				return activeDownloads.Count() > 0;
			}
		}

		/// <summary>
		/// Deletes only the first row with this downloadID and returns true. With no such row it
		/// returns false and changes nothing, so a repeated call is a no-op.
		/// </summary>
		public static bool RemoveActiveDownloadFromDatabase(long downloadID)
		{
			lock (SettingsDBHelper.Instance)
			{
				var activeDownloads = SettingsDBHelper.Instance.Table<ActiveDownload>().Where(v => v.downloadId.Equals(downloadID));
				if (activeDownloads.Count() > 0)
				{
					SettingsDBHelper.Instance.Delete(activeDownloads.First());

					return true;
				}
				return false;
			}
		}
		#endregion

		#region NavData Query Methods

		#region Map Overlays

		/// <summary>
		/// Returns current nav data overlays with the "slippy" projection and one of the five
		/// listed types. A missing connection gives an empty list, and a query error is logged at
		/// info level, reported, and also gives an empty list.
		/// </summary>
		public static List<MapOverlayDatabaseModel> GetMapOverlays()
		{
			var db = DatabaseManager.GetCurrentDBConnection();
			if (db != null)
			{
				try
				{
					using (db)
					{
						List<string> overlaysTypes = new List<string>()
						{
							"VFR",
							"SAT",
							"PCA",
							"IFRLO",
							"IFRHI"
						};
						return db.Table<MapOverlayDatabaseModel>().Where(v => v.projection.Equals("slippy") && overlaysTypes.Contains(v.type)).ToList<MapOverlayDatabaseModel>();

					}
				}
				catch (Exception e)
				{
					Utils.Log("Error getting overlay names from navdata: " + e.Message, "info");
					FirebaseCrash.Report(e);
				}

			}
			return new List<MapOverlayDatabaseModel>();
		}

		/// <summary>
		/// Returns the first slippy overlay whose area_name equals overlayName, or null. Any
		/// exception raised inside the try is reported, and null is returned.
		/// </summary>
		public static MapOverlayDatabaseModel GetMapOverlay(string overlayName)
		{
			using (var db = DatabaseManager.GetCurrentDBConnection())
			{
				try
				{
					var overlay = db.Table<MapOverlayDatabaseModel>().Where(v => v.projection.Equals("slippy") && v.area_name.Equals(overlayName));
					if (overlay.Count() > 0)
					{
						return overlay.First();
					}

				}
				catch (Exception e)
				{
					FirebaseCrash.Report(e);
				}
				return null;
			}
		}
		#endregion

		#region Email
		#endregion

		#region Documents
		/// <summary>
		/// Each Get…TextDocuments method returns current nav data documents whose type starts with
		/// one fixed prefix, here "SUP". The null-conditional chain makes the ?? fallback return an
		/// empty list when no current database is set.
		/// </summary>
		public static List<DocumentDatabaseModel> GetSUPTextDocuments()
		{
			using (var connection = DatabaseManager.GetCurrentDBConnection())
			{
				return connection?.Table<DocumentDatabaseModel>().Where(v => v.type.StartsWith("SUP")).ToList() ?? new List<DocumentDatabaseModel>();
			}
		}

		public static List<DocumentDatabaseModel> GetERSATextDocuments()
		{
			using (var connection = DatabaseManager.GetCurrentDBConnection())
			{
				return connection?.Table<DocumentDatabaseModel>().Where(v => v.type.StartsWith("ERSA")).ToList() ?? new List<DocumentDatabaseModel>();
			}
		}

		public static List<DocumentDatabaseModel> GetDAPTextDocuments()
		{
			using (var connection = DatabaseManager.GetCurrentDBConnection())
			{
				return connection?.Table<DocumentDatabaseModel>().Where(v => v.type.StartsWith("DAP")).ToList() ?? new List<DocumentDatabaseModel>();
			}
		}

		public static List<DocumentDatabaseModel> GetAIPTextDocuments()
		{
			using (var connection = DatabaseManager.GetCurrentDBConnection())
			{
				return connection?.Table<DocumentDatabaseModel>().Where(v => v.type.StartsWith("AIP")).ToList() ?? new List<DocumentDatabaseModel>();
			}
		}

		public static List<DocumentDatabaseModel> GetCAOTextDocuments()
		{
			using (var connection = DatabaseManager.GetCurrentDBConnection())
			{
				return connection?.Table<DocumentDatabaseModel>().Where(v => v.type.StartsWith("CAO")).ToList() ?? new List<DocumentDatabaseModel>();
			}
		}

		public static List<DocumentDatabaseModel> GetCARTextDocuments()
		{
			using (var connection = DatabaseManager.GetCurrentDBConnection())
			{
				return connection?.Table<DocumentDatabaseModel>().Where(v => v.type.StartsWith("CAR")).ToList() ?? new List<DocumentDatabaseModel>();
			}
		}

		public static List<DocumentDatabaseModel> GetCAAPTextDocuments()
		{
			using (var connection = DatabaseManager.GetCurrentDBConnection())
			{
				return connection?.Table<DocumentDatabaseModel>().Where(v => v.type.StartsWith("CAAP")).ToList() ?? new List<DocumentDatabaseModel>();
			}
		}

		public static List<DocumentDatabaseModel> GetAIMTextDocuments()
		{
			using (var connection = DatabaseManager.GetCurrentDBConnection())
			{
				return connection?.Table<DocumentDatabaseModel>().Where(v => v.type.StartsWith("AIM")).ToList() ?? new List<DocumentDatabaseModel>();
			}
		}

		/// <summary>
		/// StartsWith anchors at the start of type, so "NZAIP" rows are returned here but not by
		/// GetAIPTextDocuments.
		/// </summary>
		public static List<DocumentDatabaseModel> GetNZAIPTextDocuments()
		{
			using (var connection = DatabaseManager.GetCurrentDBConnection())
			{
				return connection?.Table<DocumentDatabaseModel>().Where(v => v.type.StartsWith("NZAIP")).ToList() ?? new List<DocumentDatabaseModel>();
			}
		}


		#endregion

		#region Terminals/Tiles
		/// <summary>
		/// Searches terminals only in the regions enabled in settings. Each enabled flag adds the
		/// Id of the first tile with the matching Fir code. With no flag enabled, firList stays
		/// empty and nothing can match. Results are capped at 500, ordered by name, and formatted
		/// as strings.
		/// </summary>
		public static List<string> GetTerminalList(string searchString)
		{
			var firList = new List<int>();
			var retVal = new List<string>();
			var db = DatabaseManager.GetCurrentDBConnection();
			if (db == null)
			{
				return retVal;
			}
			// The null check above already returned, so from here db is a live connection that
			// this method disposes.
			using (db)
			{

				if (Utils.getBoolSetting("showusdata", false))
				{
					var tile = db.Table<TileDatabaseModel>().Where(v => v.Fir.Equals("KZZZ")).FirstOrDefault();
					if (tile != null)
					{
						firList.Add(tile.Id);
					}
				}
				if (Utils.getBoolSetting("showausdata", false))
				{
					var tile = db.Table<TileDatabaseModel>().Where(v => v.Fir.Equals("YMMM")).FirstOrDefault();
					if (tile != null)
					{
						firList.Add(tile.Id);
					}
				}
				if (Utils.getBoolSetting("shownzdata", false))
				{
					var tile = db.Table<TileDatabaseModel>().Where(v => v.Fir.Equals("NZZZ")).FirstOrDefault();
					if (tile != null)
					{
						firList.Add(tile.Id);
					}
				}

				var terminals = db.Table<TerminalDatabaseModel>().Where(p => firList.Contains(p.tile) && p.identifier.StartsWith(searchString))
					.OrderBy(p => p.name).Take(500);

				// Worked case: if searchString is "AB", identifiers starting with "AB" are tried
				// first. The name-prefix query runs only when that returns zero rows, so a term
				// matching both identifiers and names yields only the identifier matches.
				if (terminals.Count() == 0)
				{
					terminals = db.Table<TerminalDatabaseModel>().Where(p => firList.Contains(p.tile) && p.name.StartsWith(searchString))
						.OrderBy(p => p.name).Take(500);
				}

				foreach (TerminalDatabaseModel ter in terminals)
				{
					// Each entry is name, a space, then the identifier in parentheses; for
					// example, name "Example Field" and identifier "ABCD" give "Example Field
					// (ABCD)".
					retVal.Add(ter.name + " (" + ter.identifier + ")");
				}

				return retVal;
			}
		}

		/// <summary>
		/// Returns the first current nav data terminal whose name equals name exactly, or null when
		/// none does.
		/// </summary>
		public static TerminalDatabaseModel GetTerminalforName(string name)
		{
			using (var db = DatabaseManager.GetCurrentDBConnection())
			{
				var terminals = db.Table<TerminalDatabaseModel>().Where(v => v.name.Equals(name));
				return terminals.FirstOrDefault();
			}
		}

		/// <summary>
		/// Same lookup as GetTerminalforName, matching identifier exactly.
		/// </summary>
		public static TerminalDatabaseModel GetTerminalforIdentifier(string identifier)
		{
			using (var db = DatabaseManager.GetCurrentDBConnection())
			{
				var terminals = db.Table<TerminalDatabaseModel>().Where(v => v.identifier.Equals(identifier));
				return terminals.FirstOrDefault();
			}
		}

		/// <summary>
		/// Returns comms rows for the airport, leaving out any row whose frequency is 0, sorted by
		/// type.
		/// </summary>
		public static List<TerminalCommsDatabaseModel> GetTerminalComms(string code)
		{
			using (var db = DatabaseManager.GetCurrentDBConnection())
			{
				var coms = db.Table<TerminalCommsDatabaseModel>().Where(v => v.airportId.Equals(code) && v.frequency.Equals(0) == false);
				return coms.OrderBy(v => v.type).ToList<TerminalCommsDatabaseModel>();
			}
		}

		/// <summary>
		/// Builds the chart list in up to three seq_id bands, each sorted by ascending seq_id:
		/// negative values always; 0 to 99999 only when CanUserAccessIFR is true; exactly 100000
		/// only when CanUserAccessCAG is true, appended last. With no current database it returns
		/// an empty list. The connection stays open across both awaits because they sit inside the
		/// using block.
		/// </summary>
		public async static Task<List<DAPChartDatabaseModel>> GetTerminalDAPS(string code)
		{
			var retVal = new List<DAPChartDatabaseModel>();
			using (var db = DatabaseManager.GetCurrentDBConnection())
			{
				if (db == null)
				{
					return retVal;
				}

				retVal.AddRange(
					db.Table<DAPChartDatabaseModel>().Where(v => v.airportID.Equals(code) & v.seq_id < 0)
					.OrderBy(v => v.seq_id));

				// ConfigureAwait(false) lets the rest of the method continue on a thread-pool
				// thread rather than the caller's context.
				var subscription = new SubscriptionManager();

				//Only users that are allowed to access IFR-Charts
				if (await subscription.CanUserAccessIFR().ConfigureAwait(false))
				{
					retVal.AddRange(
						db.Table<DAPChartDatabaseModel>().Where(v => v.airportID.Equals(code) & v.seq_id >= 0 & v.seq_id < 100000)
						.OrderBy(v => v.seq_id));
				}

				// If allowed to view CAG, show CAG as last charts
				if (await subscription.CanUserAccessCAG().ConfigureAwait(false))
				{
					retVal.AddRange(
						db.Table<DAPChartDatabaseModel>().Where(v => v.airportID.Equals(code) && v.seq_id == 100000)
						.OrderBy(v => v.seq_id));
				}
			}
			return retVal;
		}

		#region RAIM
		/// <summary>
		/// When online, fetches fresh RAIM text, stores it, and returns it. When offline, returns
		/// the stored RAIM row for this airport with the latest expiry, or an empty model if there
		/// is none. Any exception is reported and also yields an empty model.
		/// </summary>
		public async static Task<TerminalWeatherDatabaseModel> GetTerminalRAIM(NavDataObject airport)
		{
			try
			{
				if (CrossConnectivity.Current.IsConnected)
				{
					var terminalInfo = await DatabaseManager.SaveToDatabase(airport).ConfigureAwait(false);

					return terminalInfo;
				}
				else
				{
					Utils.Log("No network connection, use old.", "info");
					lock (SettingsDBHelper.Instance)
					{
						var infos = SettingsDBHelper.Instance.Table<TerminalWeatherDatabaseModel>()
							.Where(v => v.terminal.Equals(airport.identifier) & v.type.Equals("RAIM")).OrderByDescending(v => v.expiry);
						if (infos.Count() > 0)
						{
							return infos.First();
						}
						else
						{
							return new TerminalWeatherDatabaseModel();
						}
					}
				}
			}
			catch (Exception ex)
			{
				FirebaseCrash.Report(ex);
			}

			return new TerminalWeatherDatabaseModel();
		}

		/// <summary>
		/// Fetches the details before taking the lock, because C# does not allow await inside a
		/// lock statement. Each call inserts a new row stamped with local time, and never updates
		/// an old one. DeleteOldAirfieldInformation later removes rows older than its cutoff.
		/// </summary>
		private async static Task<TerminalWeatherDatabaseModel> SaveToDatabase(NavDataObject terminal)
		{
			var terminalInfo = new TerminalWeatherDatabaseModel();
			terminalInfo.details = await ServiceManager.requestRAIMInformationDetails(terminal.identifier);
			terminalInfo.terminal = terminal.identifier;
			terminalInfo.type = "RAIM";
			terminalInfo.expiry = DateTime.Now;

			lock (SettingsDBHelper.Instance)
			{
				SettingsDBHelper.Instance.Insert(terminalInfo);
			}
			return terminalInfo;
		}
		#endregion

		#endregion



		#endregion

		#region Downloads Database

		/// <summary>
		/// Returns the stored file path for url from the downloads database, or the empty string
		/// when no row has that url.
		/// </summary>
		public static String GetDownloadPath(String url)
		{
			string path = "";

			lock (DownloadsDBHelper.Instance)
			{
				var download = DownloadsDBHelper.Instance.Table<DownloadDBModel>().Where(v => v.url.Equals(url)).FirstOrDefault();

				if (download != null)
				{
					path = download.path;
				}
			}

			return path;
		}

		/// <summary>
		/// For every row with this url, deletes the file and then the row. ToList materialises the
		/// rows first, so deleting inside the loop does not disturb the enumeration. When a file
		/// delete throws, the failure is logged and reported, and the row is still deleted.
		/// </summary>
		public static void RemoveAllDownloads(String url)
		{
			lock (DownloadsDBHelper.Instance)
			{
				foreach (var dbModel in DownloadsDBHelper.Instance.Table<DownloadDBModel>().Where(v => v.url.Equals(url)).ToList())
				{
					Utils.Log(String.Format("Deleting download url:{0}", dbModel.url), "info");
					try
					{
						System.IO.File.Delete(dbModel.path);
					}
					catch (Exception ex)
					{
						Utils.Log(String.Format("Could not delete download: {0}", dbModel.path), "info");
						FirebaseCrash.Report(ex);
					}
					DownloadsDBHelper.Instance.Delete(dbModel);
				}
			}
		}

		/// <summary>
		/// Returns every row of the downloads database under its own lock.
		/// </summary>
		public static List<DownloadDBModel> GetAllDownloads()
		{
			lock (DownloadsDBHelper.Instance)
			{
				return DownloadsDBHelper.Instance.Table<DownloadDBModel>().ToList();
			}
		}

		/// <summary>
		/// Upserts by url: inserts a new row when none has this url, or else changes the path of
		/// the first match and logs the new path.
		/// </summary>
		public static void updateDownloadPath(String url, String path)
		{
			lock (DownloadsDBHelper.Instance)
			{
				var download = DownloadsDBHelper.Instance.Table<DownloadDBModel>().Where(v => v.url.Equals(url)).FirstOrDefault();
				if (download == null)
				{
					var downloadModel = new DownloadDBModel();
					downloadModel.url = url;
					downloadModel.path = path;
					DownloadsDBHelper.Instance.Insert(downloadModel);
				}
				else
				{
					download.path = path;
					DownloadsDBHelper.Instance.Update(download);
					Utils.Log("Updated path: " + path, "info");
				}
			}

		}

		/// <summary>
		/// Looks up the row by path rather than by url. When one exists, it deletes the file and
		/// then the row; a failed file delete is logged and reported, but the row is still removed.
		/// With no matching row, nothing happens.
		/// </summary>
		public static void DeleteDownload(string path)
		{

			lock (DownloadsDBHelper.Instance)
			{
				var download = DownloadsDBHelper.Instance.Table<DownloadDBModel>().Where(v => v.path.Equals(path)).FirstOrDefault();
				if (download != null)
				{
					try
					{
						System.IO.File.Delete(path);
						Utils.Log("Deleted download: " + path, "info");
					}
					catch (Exception ex)
					{
						Utils.Log("Could not delete file: " + path, "error");
						Utils.Log("error: " + ex, "error");
						FirebaseCrash.Report(ex);
					}
					download.path = "";
					DownloadsDBHelper.Instance.Delete(download);
				}
			}

		}
		#endregion

		#region NavData Database



		/// <summary>
		/// Collects nearby airports, waypoints and nav aids according to the include flags. It then
		/// sets distanceToLocation on each item in nautical miles and returns the nearest 100 in
		/// ascending order. With no current database, it returns an empty list before any waypoint
		/// lookup, including user waypoints.
		/// </summary>
		public static List<NavDataObject> GetNearestItems(Location tappedLocation, bool includeAerodromes, bool includeAlas, bool includeWaypoints, bool includeHLS, bool includeNavAids)
		{
			// Waypoints and nav aids use a box of ±0.25 degrees, stored as float. For example,
			// latitude -33.9 gives -34.15 to -33.65. Airports below use a wider ±0.5 box in double
			// precision, which gives -34.4 to -33.4.
			float latBoundaryLeft = (float)(tappedLocation.Latitude - 0.25),
				latBoundaryRight = (float)(tappedLocation.Latitude + 0.25),
				lonBoundaryLeft = (float)(tappedLocation.Longitude - 0.25),
				lonBoundaryRight = (float)(tappedLocation.Longitude + 0.25);

			var results = new List<NavDataObject>();
			float[] result = new float[1];

			using (var currentDb = DatabaseManager.GetCurrentDBConnection())
			{
				if (currentDb == null)
				{
					return results;
				}
				// The four ? placeholders are bound, in order, to the four bounds passed to Query
				// below.
				var queryString = "select * from ZAIRPORT WHERE ZLATITUDE >= ? AND ZLATITUDE <= ? AND ZLONGITUDE >= ? AND ZLONGITUDE <= ?";
				// Index 29 is just after "WHERE ", so each exclusion is put in front of the
				// existing conditions and ends in AND, which keeps the SQL valid. With all three
				// excluded, the clauses read AD, ALA, HLS, then the latitude tests, since each
				// insert goes before the previous one.
				if (!includeHLS)
				{
					queryString = queryString.Insert(29, "ZTYPE IS NOT \"HLS\" AND ");
				}
				if (!includeAlas)
				{
					queryString = queryString.Insert(29, "ZTYPE IS NOT \"ALA\" AND ");
				}
				if (!includeAerodromes)
				{
					queryString = queryString.Insert(29, "ZTYPE IS NOT \"AD\" AND ");
				}
				var airports = currentDb.Query<TerminalDatabaseModel>(queryString, tappedLocation.Latitude - 0.5, tappedLocation.Latitude + 0.5, tappedLocation.Longitude - 0.5, tappedLocation.Longitude + 0.5).ToList();
				results.AddRange(airports);

				// Waypoints come from two places: the user's own waypoints in the settings
				// database, skipping rows flagged deleted and read under its lock, and published
				// waypoints from the current nav data.
				if (includeWaypoints)
				{
					lock (SettingsDBHelper.Instance)
					{
						var waypoints = SettingsDBHelper.Instance.Table<WaypointDatabaseModel>().Where(v => v.deleted.Equals(false)).Where(v => v.latitude >= latBoundaryLeft)
						.Where(v => v.latitude <= latBoundaryRight).Where(v => v.longitude >= lonBoundaryLeft).Where(v => v.longitude <= lonBoundaryRight).ToList<WaypointDatabaseModel>();

						results.AddRange(waypoints);
					}

					var waypointDatabase = currentDb.Table<WaypointDatabaseModel>().Where(v => v.latitude >= latBoundaryLeft).Where(v => v.latitude <= latBoundaryRight);
					var filteredWaypoints = waypointDatabase.Where(v => v.longitude >= lonBoundaryLeft).Where(v => v.longitude <= lonBoundaryRight).ToList<WaypointDatabaseModel>();
					results.AddRange(filteredWaypoints);
				}


				if (includeNavAids)
				{
					var navAids = currentDb.Table<NavAidDatabaseModel>().Where(v => v.latitude >= latBoundaryLeft).Where(v => v.latitude <= latBoundaryRight)
						.Where(v => v.longitude >= lonBoundaryLeft).Where(v => v.longitude <= lonBoundaryRight).ToList<NavAidDatabaseModel>();
					results.AddRange(navAids);
				}
			}

			// Location.DistanceBetween writes metres into result[0]; the same one-element array is
			// reused for every item before Utils.MetersToNM converts the value.
			foreach (var res in results)
			{
				Location.DistanceBetween(tappedLocation.Latitude, tappedLocation.Longitude, Convert.ToDouble(res.latitude), Convert.ToDouble(res.longitude), result);
				var distance = Utils.MetersToNM(result[0]);
				res.distanceToLocation = (float)distance;
			}

			// Because airports come from a wider box, an airport 0.4 degrees away can appear while
			// a waypoint at that distance cannot.
			return results.OrderBy(t => t.distanceToLocation).Take(100).ToList<NavDataObject>();
		}
		#endregion

		#region Obstacles
		/// <summary>
		/// Loads every obstacle row from the current nav data into memory.
		/// </summary>
		public static List<Obstacle> GetAllObstacles()
		{
			using (var currentDb = DatabaseManager.GetCurrentDBConnection())
			{
				return currentDb.Table<Obstacle>().ToList<Obstacle>();
			}

		}

		/// <summary>
		/// Uses a ±1 degree box and no distance sort. For example, latitude 10 and longitude 20
		/// match obstacles within 9–11 and 19–21.
		/// </summary>
		public static List<Obstacle> GetObstaclesAroundCoordinate(Location location)
		{
			float latBoundaryLeft = (float)(location.Latitude - 1),
				latBoundaryRight = (float)(location.Latitude + 1),
				lonBoundaryLeft = (float)(location.Longitude - 1),
				lonBoundaryRight = (float)(location.Longitude + 1);

			using (var currentDb = DatabaseManager.GetCurrentDBConnection())
			{
				return currentDb.Table<Obstacle>().Where(v => v.Latitude >= latBoundaryLeft).Where(v => v.Latitude <= latBoundaryRight).Where(v => v.Longitude >= lonBoundaryLeft).Where(v => v.Longitude <= lonBoundaryRight).ToList<Obstacle>();
			}
		}
		#endregion

		#region Downloads
		/// <summary>
		/// Matches sectionName without regard to case by lowering both sides. It returns -1 for a
		/// missing connection, a null description, no match, or a query error, which is logged.
		/// </summary>
		public static int getSectionIdForDescription(string description)
		{
			var connection = DatabaseManager.GetCurrentDBConnection();
			if (connection == null || description == null)
			{
				return -1;
			}

			using (connection)
			{
				try
				{
					var section = connection.Table<DownloadSection>().Where(v => v.sectionName.ToLower().Equals(description.ToLower())).FirstOrDefault();
					if (section != null)
					{
						return section.Id;
					}
				}
				catch (Exception e)
				{
					Utils.Log("Error getting sectionIDforDescription: " + e.Message, "error");
				}
			}

			return -1;
		}

		/// <summary>
		/// dbVersion is the Url of the current Database row; MapDataDownload rows carry that value
		/// to mark the nav data version they belong to. The method finds the section by
		/// case-insensitive name, then reads the settings rows with that section id and version.
		/// Errors are logged and give an empty list.
		/// </summary>
		public static List<MapDataDownload> GetDownloadsWithSectionDescription(string description)
		{
			var returnList = new List<MapDataDownload>();
			var dbVersion = DatabaseManager.GetDatabase("current")?.Url;
			var connection = DatabaseManager.GetCurrentDBConnection();
			if (connection == null || description == null)
			{
				return returnList;
			}

			using (connection)
			{
				try
				{
					var section = connection.Table<DownloadSection>().Where(v => v.sectionName.ToLower().Equals(description.ToLower())).FirstOrDefault();
					if (section != null)
					{
						lock (SettingsDBHelper.Instance)
						{
							var mapDownloads = SettingsDBHelper.Instance.Table<MapDataDownload>()
								.Where(v => v.sectionId.Equals(section.Id)).Where(v => v.dbVersion.Equals(dbVersion)).ToList();
							returnList.AddRange(mapDownloads);
						}
					}
				}
				catch (Exception e)
				{
					Utils.Log("Error getting GetDownloadsWithSectionDescription: " + e.Message, "error");
				}
			}

			return returnList;
		}

		/// <summary>
		/// Maps the Url of each of the current and next databases to the Id of its section
		/// described "worldwide other data". It keeps only terrain rows whose dbVersion is a key
		/// and whose sectionId equals the section for that same version. For example, with current
		/// U1→7 and next U2→9, a row (U1, 7) is kept and a row (U2, 7) is dropped.
		/// </summary>
		public static List<MapDataDownload> GetTerrainDownloads()
		{
			var mapDataList = new List<MapDataDownload>();
			var dbSections = new Dictionary<string, int>();
			using (var currentConnection = DatabaseManager.GetCurrentDBConnection())
			{
				var dbSetting = DatabaseManager.GetDatabase("current");
				var currentDBVersion = dbSetting?.Url;
				var section = currentConnection?.Table<DownloadSection>().Where(v => v.description.ToLower().Equals("worldwide other data")).FirstOrDefault();
				if (section != null)
				{
					dbSections.Add(currentDBVersion, section.Id);
				}
			}
			using (var nextConnection = DatabaseManager.GetNextDBConnection())
			{
				if (nextConnection != null)
				{
					var nextDBSetting = DatabaseManager.GetDatabase("next");
					var nextDBVersion = nextDBSetting.Url;
					var section = nextConnection.Table<DownloadSection>().Where(v => v.description.ToLower().Equals("worldwide other data")).FirstOrDefault();
					if (section != null)
					{
						dbSections.Add(nextDBVersion, section.Id);
					}
				}
			}

			lock (SettingsDBHelper.Instance)
			{
				var mapDatas = SettingsDBHelper.Instance.Table<MapDataDownload>().Where(v => v.download_type.Equals(DownloadType.Terrain)).ToList();
				foreach (var mapDownload in mapDatas)
				{
					if (dbSections.ContainsKey(mapDownload.dbVersion))
					{
						var rightSection = dbSections[mapDownload.dbVersion];
						if (mapDownload.sectionId.Equals(rightSection))
						{
							mapDataList.Add(mapDownload);
						}
					}
				}
			}
			return mapDataList;
		}

		/// <summary>
		/// Returns the stored weather row of this type for the terminal with the latest expiry, or
		/// null when none exists.
		/// </summary>
		public static TerminalWeatherDatabaseModel GetSavedTerminalWeather(NavDataObject airport, string type)
		{
			lock (SettingsDBHelper.Instance)
			{
				var infos = SettingsDBHelper.Instance.Table<TerminalWeatherDatabaseModel>().Where(v => v.terminal.Equals(airport.identifier)).Where(v => v.type.Equals(type)).OrderByDescending(v => v.expiry);
				var weather = infos.FirstOrDefault();

				return weather;
			}
		}

		#endregion

		#region Terminal Weather

		/// <summary>
		/// When online, fetches and stores a new ARFOR and returns its details. When offline,
		/// returns the stored details, or the "No Forecast available for Area N" text when none are
		/// stored; for area 3, that text ends in "Area 3".
		/// </summary>
		public async static Task<string> GetARFORDetails(int area)
		{
			if (CrossConnectivity.Current.IsConnected)
			{
				ARFORDatabaseModel newArfor = await DatabaseManager.SaveArForToDatabase(area);
				return newArfor.details;
			}
			else
			{
				Utils.Log("No network connection, use old ArFor.", "info");
				// GetLatestARFOR never returns null; with nothing stored its details are null, and the
				// fallback text is returned.
				ARFORDatabaseModel latestArfor = DatabaseManager.GetLatestARFOR(area);
				if (latestArfor != null && latestArfor.details != null)
				{
					return latestArfor.details;
				}

			}

			return "No Forecast available for Area " + area;
		}
		#endregion

		#region Charts

		/// <summary>
		/// Opens the file at the given Database row's Path directly, so it works for any version,
		/// not only current or next.
		/// </summary>
		public static List<DAPChartDatabaseModel> GetAllDapCharts(Database db, int dapDownload)
		{
			using (var connection = new SQLiteConnection(db.Path))
			{
				var terminals = connection.Table<DAPChartDatabaseModel>().Where(v => v.dapChartDownload.Equals(dapDownload));
				return terminals.ToList();
			}
		}

		/// <summary>
		/// Each fetch inserts a new row stamped in UTC; GetLatestARFOR picks the newest row by that
		/// stamp, and DeleteOldForecasts prunes rows older than its cutoff.
		/// </summary>
		private async static Task<ARFORDatabaseModel> SaveArForToDatabase(int area)
		{

			var arfor = new ARFORDatabaseModel();
			arfor.details = await ServiceManager.requestArFor(area);
			arfor.area = area;
			arfor.downloadTime = DateTime.UtcNow;

			lock (SettingsDBHelper.Instance)
			{
				SettingsDBHelper.Instance.Insert(arfor);
			}
			return arfor;
		}

		#endregion

		#region Track
		/// <summary>
		/// Removes every recorded track point from the settings database.
		/// </summary>
		public static void DeleteTrack()
		{
			lock (SettingsDBHelper.Instance)
			{
				SettingsDBHelper.Instance.DeleteAll<TrackPoint>();
			}
		}

		public static List<TrackPoint> GetTrackPoints()
		{
			lock (SettingsDBHelper.Instance)
			{
				return SettingsDBHelper.Instance.Table<TrackPoint>().ToList();
			}
		}

		#endregion

		#region Database handling
		/// <summary>
		/// Deletes downloaded files that only the given database version refers to. It leaves the
		/// MapDataDownload rows in place; RemoveDBfromDatabase deletes them afterwards. That order
		/// matters, because once those rows are gone, GetAllMapDataDownloads returns nothing for
		/// this version and no file would be found.
		/// </summary>
		public static void DeleteUnreferencedDownloads(Database expiredDB)
		{
			var expiredDownloads = DatabaseManager.GetAllMapDataDownloads(expiredDB);
			foreach (var download in expiredDownloads)
			{
				var downloadList = DatabaseManager.GetAllMapDataDownloadsFromUrl(download.url);
				// The count includes this row itself, so a value below 2 means no other version
				// uses the url. For example, a url held by both the expired and the current
				// version gives 2, and the file is kept.
				if (downloadList.Count < 2)
				{
					if (download.path != null)
					{
						Utils.Log("Deleting file: " + download.path, "info");
						try
						{
							System.IO.File.Delete(download.path);
						}
						catch (Exception e)
						{
							Utils.Log("Could not delete: " + download.path, "error");
							FirebaseCrash.Report(e);
						}
					}
				}
			}
		}

		/// <summary>
		/// Deletes every settings MapDataDownload row tagged with this database's Url, committing
		/// after each delete.
		/// </summary>
		public static void DeleteMapDataDownloads(Database db)
		{
			var dbVersion = db.Url;
			Utils.Log("Deleting downloads for databaseversion: " + dbVersion, "info");
			lock (SettingsDBHelper.Instance)
			{
				var downloads = SettingsDBHelper.Instance.Table<MapDataDownload>().Where(v => v.dbVersion.Equals(dbVersion)).ToList<MapDataDownload>();
				foreach (var download in downloads)
				{
					SettingsDBHelper.Instance.Delete(download);
					SettingsDBHelper.Instance.Commit();
				}
			}
		}

		/// <summary>
		/// Deletes the old data.
		/// </summary>
		public static void DeleteOldData()
		{
			// Removes each expired Database row along with its downloads and files, then prunes
			// cached airfield information and ARFOR rows older than one day before now.
			var expiredDBs = DatabaseManager.GetAllDatabases("expired");
			foreach (var db in expiredDBs)
			{
				DatabaseManager.RemoveDBfromDatabase(db);
			}
			DatabaseManager.DeleteOldAirfieldInformation(DateTime.Now.Subtract(TimeSpan.FromDays(1)));
			DatabaseManager.DeleteOldForecasts(DateTime.Now.Subtract(TimeSpan.FromDays(1)));
		}

		/// <summary>
		/// Clears all cached terminal weather and ARFOR rows, whatever their age.
		/// </summary>
		public static void DeleteForecasts()
		{

			lock (SettingsDBHelper.Instance)
			{
				SettingsDBHelper.Instance.DeleteAll<TerminalWeatherDatabaseModel>();
				SettingsDBHelper.Instance.DeleteAll<ARFORDatabaseModel>();
			}
		}

		/// <summary>
		/// Deletes terminal weather rows whose expiry is before date and returns how many were
		/// removed; a row whose expiry equals date is kept.
		/// </summary>
		public static int DeleteOldAirfieldInformation(DateTime date)
		{
			int count = 0;
			lock (SettingsDBHelper.Instance)
			{
				foreach (var airfieldInformation in SettingsDBHelper.Instance.Table<TerminalWeatherDatabaseModel>())
				{
					if (airfieldInformation.expiry.CompareTo(date) < 0)
					{
						count++;
						SettingsDBHelper.Instance.Delete(airfieldInformation);
					}
				}
			}
			Utils.Log(String.Format("Deleted {0} Tafs, Notams and Raims older than 6 days: ", count), "info");
			return count;
		}

		/// <summary>
		/// Same pruning for ARFOR rows by downloadTime; the count is only logged.
		/// </summary>
		public static void DeleteOldForecasts(DateTime date)
		{
			int count = 0;
			lock (SettingsDBHelper.Instance)
			{
				foreach (var arfor in SettingsDBHelper.Instance.Table<ARFORDatabaseModel>())
				{
					if (arfor.downloadTime.CompareTo(date) < 0)
					{
						count++;
						SettingsDBHelper.Instance.Delete(arfor);
					}
				}
			}
			Utils.Log(String.Format("Deleted {0} ArFors", count), "info");
		}


		/// <summary>
		/// Returns true when the given database version's nav data has any MapDownload with this
		/// download's url.
		/// </summary>
		public static bool downloadExistsInNavData(Database db, MapDownload download)
		{

			using (var currentDb = new SQLiteConnection(db.Path))
			{
				var downloads = currentDb.Table<MapDownload>().Where(v => v.url.Equals(download.url)).ToList<MapDownload>();
				return downloads.Any();
			}
		}


		/// <summary>
		/// Returns the current nav data downloads of this type, or an empty list when no current
		/// database is set.
		/// </summary>
		public static List<MapDownload> GetAllDownloadsOfType(int type)
		{
			using (var currentDb = DatabaseManager.GetCurrentDBConnection())
			{
				if (currentDb == null)
				{
					return new List<MapDownload>();
				}
				return currentDb.Table<MapDownload>().Where(v => v.download_type.Equals(type)).ToList<MapDownload>();
			}
		}

		/// <summary>
		/// Returns the settings rows with Downloaded status and the Dap type across all database
		/// versions.
		/// </summary>
		public static List<MapDataDownload> GetAllDownloadedCharts()
		{
			lock (SettingsDBHelper.Instance)
			{
				return SettingsDBHelper.Instance.Table<MapDataDownload>().Where(v => v.status.Equals((int)MapDataStatus.Downloaded)).Where(v => v.download_type.Equals((int)DownloadType.Dap)).ToList<MapDataDownload>();
			}
		}

		/// <summary>
		/// Returns Map-type rows with status 1, this chart type, and this database's Url. Any error
		/// is logged and reported, and gives an empty list.
		/// </summary>
		public static List<MapDataDownload> GetAllDownloadedMapsofDB(int charttype, Database db)
		{
			lock (SettingsDBHelper.Instance)
			{
				try
				{
					var dbver = db.Url;
					var downloads = SettingsDBHelper.Instance.Table<MapDataDownload>().Where(v => v.download_type.Equals(DownloadType.Map))
						.Where(v => v.status.Equals(1)).Where(v => v.chart_type.Equals(charttype)).Where(v => v.dbVersion.Equals(dbver)).ToList<MapDataDownload>();
					return downloads;
				}
				catch (Exception e)
				{
					Utils.Log("Could not get MapDataDownload for downloaded map of type " + charttype, "info");
					Utils.Log("Error: " + e.Message, "error");
					FirebaseCrash.Report(e);
				}
			}

			return new List<MapDataDownload>();
		}

		/// <summary>
		/// Returns the current nav data sections whose sectionId equals sectionID, or an empty list
		/// when no current database is set.
		/// </summary>
		public static List<DownloadSection> getDownloadsForSection(int sectionID)
		{
			var connection = DatabaseManager.GetCurrentDBConnection();
			if (connection == null)
			{
				return new List<DownloadSection>();
			}

			using (connection)
			{
				return connection.Table<DownloadSection>().Where(v => v.sectionId.Equals(sectionID)).ToList<DownloadSection>();
			}

		}

		/// <summary>
		/// Returns the area bounds whose map_id equals mapId from the current nav data.
		/// </summary>
		public static List<AreaBound> SearchDatabaseForAreaBounds(int mapId)
		{
			using (var connection = DatabaseManager.GetCurrentDBConnection())
			{
				return connection.Table<AreaBound>().Where(v => v.map_id.Equals(mapId)).ToList<AreaBound>();
			}
		}

		/// <summary>
		/// Uses the current Database row; GetMapDownloadsForMapID returns an empty list when there
		/// is none.
		/// </summary>
		public static List<MapDataDownload> GetAllMapDataDownloadsForMapID(int mapId)
		{
			var currentDBMaps = DatabaseManager.GetMapDownloadsForMapID(mapId, DatabaseManager.GetDatabase("current"));

			return currentDBMaps;
		}

		/// <summary>
		/// Search the settings Database for MapDataDownload for the specified mapId and Database
		/// </summary>
		/// <param name="mapId"></param>
		/// <param name="db"></param>
		/// <returns></returns>
		public static List<MapDataDownload> GetMapDownloadsForMapID(int mapId, Database db)
		{
			// A null db returns an empty list, so callers may pass GetDatabase results unchecked;
			// mapId is matched against sectionId.
			if (db == null)
			{
				return new List<MapDataDownload>();
			}
			var dbver = db.Url;
			lock (SettingsDBHelper.Instance)
			{
				return SettingsDBHelper.Instance.Table<MapDataDownload>().Where(v => v.sectionId.Equals(mapId)).Where(v => v.dbVersion.Equals(dbver)).ToList<MapDataDownload>();
			}
		}

		/// <summary>
		/// Search the settings Database for the MapDataDownload with the specified downloadID and Database
		/// </summary>
		/// <param name="downloadID"></param>
		/// <param name="db"></param>
		/// <returns></returns>
		public static MapDataDownload GetMapDownloadForDownloadID(int downloadID, Database db)
		{
			// Returns null for a null db or when no row matches both downloadID and this version.
			if (db == null)
			{
				return null;
			}
			var currentDbVer = db.Url;
			lock (SettingsDBHelper.Instance)
			{
				return SettingsDBHelper.Instance.Table<MapDataDownload>().Where(v => v.downloadId.Equals(downloadID)).Where(v => v.dbVersion.Equals(currentDbVer)).FirstOrDefault();
			}
		}

		/// <summary>
		/// Reads across every database version; DeleteUnreferencedDownloads relies on this to count
		/// how many versions share a url.
		/// </summary>
		public static List<MapDataDownload> GetAllMapDataDownloadsFromUrl(string url)
		{
			lock (SettingsDBHelper.Instance)
			{
				return SettingsDBHelper.Instance.Table<MapDataDownload>().Where(v => v.url.Equals(url)).ToList<MapDataDownload>();
			}
		}

		/// <summary>
		/// Returns the row for this url within one version only, or null.
		/// </summary>
		public static MapDataDownload GetMapDataDownloadFromUrl(string url, string dbversion)
		{
			lock (SettingsDBHelper.Instance)
			{
				return SettingsDBHelper.Instance.Table<MapDataDownload>().Where(v => v.url.Equals(url)).Where(v => v.dbVersion.Equals(dbversion)).FirstOrDefault();
			}
		}

		/// <summary>
		/// Reads the given version's nav data file, not the settings database.
		/// </summary>
		public static List<MapDownload> GetMapDownloadFromUrl(Database db, string url)
		{
			using (var currentDb = new SQLiteConnection(db.Path))
			{
				var downloads = currentDb.Table<MapDownload>().Where(v => v.url.Equals(url));
				return downloads.ToList<MapDownload>();
			}
		}

		/// <summary>
		/// Returns the current version's charts first, then the next version's when a next database
		/// exists.
		/// </summary>
		public static List<DAPChartDatabaseModel> getCharts(int dapChartDownload)
		{
			var charts = new List<DAPChartDatabaseModel>();
			using (var connection = DatabaseManager.GetCurrentDBConnection())
			{
				charts.AddRange(
					connection.Table<DAPChartDatabaseModel>().Where(v => v.dapChartDownload.Equals(dapChartDownload)).ToList<DAPChartDatabaseModel>());
			}
			using (var connection = DatabaseManager.GetNextDBConnection())
			{
				if (connection != null)
				{
					charts.AddRange(connection.Table<DAPChartDatabaseModel>().Where(v => v.dapChartDownload.Equals(dapChartDownload)).ToList<DAPChartDatabaseModel>());
				}
			}
			return charts;
		}

		/// <summary>
		/// Returns the current nav data downloads whose downloadSection equals mapId, or an empty
		/// list when no current database is set.
		/// </summary>
		public static List<MapDownload> SearchDatabaseForDownloads(int mapId)
		{

			var connection = DatabaseManager.GetCurrentDBConnection();
			if (connection == null)
			{
				return new List<MapDownload>();
			}
			using (connection)
			{
				return connection.Table<MapDownload>().Where(v => v.downloadSection.Equals(mapId)).ToList<MapDownload>();
			}
		}

		/// <summary>
		/// Returns the Map-type rows of the current version for this section; with no current
		/// Database row it returns an empty list.
		/// </summary>
		public static List<MapDataDownload> GetMapDataDownloadMaps(int mapId)
		{
			var dbSetting = DatabaseManager.GetDatabase("current");
			if (dbSetting == null)
			{
				return new List<MapDataDownload>();
			}
			var dbVersion = dbSetting.Url;
			lock (SettingsDBHelper.Instance)
			{
				return SettingsDBHelper.Instance.Table<MapDataDownload>().Where(v => v.dbVersion.Equals(dbVersion)).Where(v => v.sectionId.Equals(mapId))
					.Where(v => v.download_type.Equals((int)DownloadType.Map)).ToList<MapDataDownload>();
			}
		}

		/// <summary>
		/// get all downloads so we can possible clean up when the db is removed
		/// </summary>
		/// <returns></returns>
		public static List<MapDownload> GetAllMapDownloads(Database db)
		{
			// UpdateDownloadsDatabase reads every MapDownload of a version through this method to
			// seed the settings rows.
			using (var currentDb = new SQLiteConnection(db.Path))
			{
				var downloads = currentDb.Table<MapDownload>();
				return downloads.ToList<MapDownload>();
			}

		}

		/// <summary>
		/// Returns every document row from the given version's nav data file.
		/// </summary>
		public static List<DocumentDatabaseModel> GetAllDocuments(Database db)
		{
			using (var currentDb = new SQLiteConnection(db.Path))
			{
				var documents = currentDb.Table<DocumentDatabaseModel>();
				return documents.ToList<DocumentDatabaseModel>();
			}

		}

		/// <summary>
		/// Returns the given version's documents for one documentDownload value.
		/// </summary>
		public static List<DocumentDatabaseModel> GetAllDocuments(Database db, int documentDownload)
		{

			using (var currentDb = new SQLiteConnection(db.Path))
			{
				return currentDb.Table<DocumentDatabaseModel>().Where(v => v.documentDownload.Equals(documentDownload)).ToList<DocumentDatabaseModel>();
			}

		}

		/// <summary>
		/// Returns every settings row tagged with this version's Url.
		/// </summary>
		public static List<MapDataDownload> GetAllMapDataDownloads(Database db)
		{
			lock (SettingsDBHelper.Instance)
			{
				var dbVersion = db.Url;
				return SettingsDBHelper.Instance.Table<MapDataDownload>().Where(v => v.dbVersion.Equals(dbVersion)).ToList<MapDataDownload>();
			}

		}

		/// <summary>
		/// ToList runs the status filter in SQL, and then the rows are sorted in memory by
		/// ascending ValidEnd. The row that ends first wins, and null comes back when no row has
		/// this status.
		/// </summary>
		public static Database GetDatabase(string dbState)
		{
			lock (SettingsDBHelper.Instance)
			{
				return SettingsDBHelper.Instance.Table<Database>().Where(v => v.Status.Equals(dbState)).ToList().OrderBy(y => y.ValidEnd).FirstOrDefault();
			}
		}

		/// <summary>
		/// The default empty status returns every Database row; any other value filters on Status.
		/// </summary>
		public static List<Database> GetAllDatabases(String status = "")
		{
			List<Database> dbs;
			lock (SettingsDBHelper.Instance)
			{
				if (status.Equals(""))
				{
					dbs = SettingsDBHelper.Instance.Table<Database>().ToList();
				}
				else
				{
					dbs = SettingsDBHelper.Instance.Table<Database>().Where(v => v.Status.Equals(status)).ToList();
				}
			}

			return dbs;
		}

		/// <summary>
		/// For a "current" or "next" row, first marks every existing row with that status as
		/// "expired", so the new row becomes the only holder of it. Returns true when the insert
		/// reports a row added; a zero count or an exception returns false.
		/// </summary>
		public static bool AddDBToDatabase(Database database)
		{
			try
			{
				lock (SettingsDBHelper.Instance)
				{
					Utils.Log("AddDBToDatabase: opening db for writing", "info");
					if (database.Status.Equals("current") || database.Status.Equals("next"))
					{
						var sameStatus = SettingsDBHelper.Instance.Table<Database>().Where(v => v.Status.Equals(database.Status)).ToList();
						foreach (var db in sameStatus)
						{
							db.Status = "expired";
							SettingsDBHelper.Instance.Update(db);
							SettingsDBHelper.Instance.Commit();
						}
					}
					int rowsAdded = SettingsDBHelper.Instance.Insert(database);
					SettingsDBHelper.Instance.Commit();
					if (rowsAdded != 0)
					{
						Utils.Log("Database added: " + database.Name + "-" + database.Version, "info");
						return true;
					}
					Utils.Log("AddDBToDatabase: closing db for writing", "info");
				}
				Utils.Log("Database not added: " + database.Name, "warning");
			}
			catch (Exception e)
			{
				Utils.Log("DatabaseManager Exception: " + e, "error");
				FirebaseCrash.Report(e);
			}
			return false;
		}

		/// <summary>
		/// Order matters: files are deleted first, then the MapDataDownload rows, then the Database
		/// row itself. Returns true only when that final delete removed a row.
		/// </summary>
		public static bool RemoveDBfromDatabase(Database db)
		{
			DatabaseManager.DeleteUnreferencedDownloads(db);

			DatabaseManager.DeleteMapDataDownloads(db);
			try
			{
				lock (SettingsDBHelper.Instance)
				{
					int retVal = SettingsDBHelper.Instance.Delete(db);
					SettingsDBHelper.Instance.Commit();
					if (retVal != 0)
					{
						Utils.Log("Database removed: " + db.Name + db.Version, "info");
						return true;
					}

				}
				Utils.Log("Database not removed", "warning");
			}
			catch (Exception e)
			{
				Utils.Log("DatabaseManager Exception: " + e, "error");
				FirebaseCrash.Report(e);
			}

			return false;
		}


		/// <summary>
		/// Promotes next to "current" and demotes current to "expired", with a single commit after
		/// both updates. It does not touch the downloads of either version.
		/// </summary>
		public static bool SwitchToNextDB(Database next, Database current)
		{
			try
			{
				lock (SettingsDBHelper.Instance)
				{
					// Set the downloadable next db as the currently used database
					next.Status = "current";
					SettingsDBHelper.Instance.Update(next);

					// Set the currently used database as not the current one anymore
					current.Status = "expired";
					SettingsDBHelper.Instance.Update(current);

					//commit both database changes
					SettingsDBHelper.Instance.Commit();

					return true;

				}
			}
			catch (Exception e)
			{
				Utils.Log(String.Format("UpdateDB; Error updating settings database: {0} ", e), "error");
				FirebaseCrash.Report(e);
				return false;
			}
		}

		/// <summary>
		/// Returns true only when Update reports a changed row; zero rows or an exception returns
		/// false.
		/// </summary>
		public static bool UpdateDBInfo(Database db)
		{

			try
			{
				lock (SettingsDBHelper.Instance)
				{
					int retVal = SettingsDBHelper.Instance.Update(db);
					if (retVal != 0)
					{
						return true;
					}
				}
				Utils.Log("DBInfo not updated", "warning");
			}
			catch (Exception e)
			{
				Utils.Log("ERROR: could not update DBInfo " + e, "error");
				FirebaseCrash.Report(e);
			}

			return false;
		}

		/// <summary>
		/// For each nav data download in db that has no settings row yet for that version, inserts
		/// a copy tagged with db's Url and a chart type taken from the url. Its status comes from
		/// the row with the same downloadId in the current version. A null db does nothing.
		/// </summary>
		public static void UpdateDownloadsDatabase(Database db = null)
		{
			Utils.Log("Updating Downloads Database", "info");

			if (db != null)
			{
				var updateCount = 0;
				var downloadedAlreadycount = 0;
				var dbVersion = db.Url;
				// With no current database this stays empty, so no earlier row matches and new
				// rows keep the status the constructor gave them.
				var currentDbVersion = "";
				if (DatabaseManager.GetDatabase("current") != null)
				{
					currentDbVersion = DatabaseManager.GetDatabase("current").Url;
				}


				var mapDownloads = DatabaseManager.GetAllMapDownloads(db);
				foreach (var down in mapDownloads)
				{

					// Skipping downloadIds that already have a row for this version keeps a second
					// run from inserting duplicates.
					if (DatabaseManager.GetMapDownloadForDownloadID(down.downloadId, db) == null)
					{

						var new_download = new MapDataDownload(down);
						new_download.dbVersion = dbVersion;
						new_download.chart_type = Utils.GetChartTypeFromUrl(new_download.url);
						lock (SettingsDBHelper.Instance)
						{
							// A match on downloadId in the current database carries the download
							// state across. Downloaded with the same url reuses the existing file
							// path. A changed url, or a previous Update, marks the new row Update.
							var alreadyDownloaded = SettingsDBHelper.Instance.Table<MapDataDownload>().Where(v => v.downloadId == new_download.downloadId)
								.Where(v => v.dbVersion.Equals(currentDbVersion)).FirstOrDefault();
							if (alreadyDownloaded != null)
							{
								if (alreadyDownloaded.status.Equals((int)MapDataStatus.Downloaded))
								{
									if (alreadyDownloaded.url != new_download.url)
									{
										Utils.Log("Updated Url for downloaded data: " + new_download.url, "info");
										new_download.status = (int)MapDataStatus.Update;
										updateCount++;
									}
									else
									{
										Utils.Log("SAME URL: " + new_download.url, "info");
										new_download.status = (int)MapDataStatus.Downloaded;
										new_download.path = alreadyDownloaded.path;
										downloadedAlreadycount++;
									}
								}
								else if (alreadyDownloaded.status.Equals((int)MapDataStatus.Update))
								{
									Utils.Log("Updated Url for downloaded data that needed to be updated anyway: " + new_download.url, "info");
									new_download.status = (int)MapDataStatus.Update;
									updateCount++;
								}
							}
						}
						// Inserts whichever branch ran; a download with no current-version match
						// keeps its constructor status.
						DatabaseManager.AddDownloadToDatabase(new_download);
					}
				}
				Utils.Log("Nr of downloads in new db: " + mapDownloads.Count, "info");
				Utils.Log("Nr of download that were already downloaded: " + downloadedAlreadycount, "info");
				Utils.Log("Nr of downloads that need to update: " + updateCount, "info");
			}

			return;
		}

		/// <summary>
		/// Inserts one row under the settings lock; any exception is logged and reported, and false
		/// is returned.
		/// </summary>
		public static bool AddDownloadToDatabase(MapDataDownload download)
		{
			try
			{
				lock (SettingsDBHelper.Instance)
				{
					SettingsDBHelper.Instance.Insert(download);
				}
				return true;
			}
			catch (Exception e)
			{
				Utils.Log(String.Format("Could not add download to DB: {0} ", e.Message), "error");
				FirebaseCrash.Report(e);
			}
			return false;
		}

		/// <summary>
		/// Returns the statuses of this version's rows whose sectionId equals areaId, in query
		/// order; duplicates are kept.
		/// </summary>
		public static List<int> GetDownloadStatusList(Database db, int areaId)
		{
			var statusList = new List<int>();
			var mapDownloads = DatabaseManager.GetMapDownloadsForMapID(areaId, db);

			foreach (MapDataDownload down in mapDownloads)
			{
				statusList.Add(down.status);
			}

			return statusList;
		}

		/// <summary>
		/// Writes the row back by its key under the settings lock; any exception returns false
		/// after being reported.
		/// </summary>
		public static bool UpdateDownload(MapDataDownload download)
		{
			try
			{
				lock (SettingsDBHelper.Instance)
				{
					SettingsDBHelper.Instance.Update(download);
				}
				return true;
			}
			catch (Exception e)
			{
				Utils.Log(String.Format("Could not update download: {0} ", e), "error");
				FirebaseCrash.Report(e);
			}
			return false;
		}


		/// <summary>
		/// Three separate try blocks mean a failure in one store is logged and reported, and the
		/// others still get their tables. NavDataObject is created both in the settings database
		/// and in the route database.
		/// </summary>
		public static void CreateTables()
		{
			Utils.Log("Creating tables", "info");
			try
			{
				lock (SettingsDBHelper.Instance)
				{
					SettingsDBHelper.Instance.CreateTable<ARFORDatabaseModel>();
					SettingsDBHelper.Instance.CreateTable<Subscription>();
					SettingsDBHelper.Instance.CreateTable<Database>();
					SettingsDBHelper.Instance.CreateTable<MapDataDownload>();
					SettingsDBHelper.Instance.CreateTable<TerminalWeatherDatabaseModel>();
					SettingsDBHelper.Instance.CreateTable<WaypointDatabaseModel>();
					SettingsDBHelper.Instance.CreateTable<TrackPoint>();
					SettingsDBHelper.Instance.CreateTable<ActiveDownload>();
					SettingsDBHelper.Instance.CreateTable<NavDataObject>();
				}
			}
			catch (Exception e)
			{
				Utils.Log(String.Format("Could not create tables in settings database: {0}", e.Message), "error");
				FirebaseCrash.Report(e);
			}

			try
			{
				lock (DownloadsDBHelper.Instance)
				{
					DownloadsDBHelper.Instance.CreateTable<DownloadDBModel>();
				}
			}
			catch (Exception e)
			{
				Utils.Log(String.Format("Could not create tables in downloads database: {0}", e.Message), "error");
				FirebaseCrash.Report(e);
			}

			try
			{
				using (var connection = DatabaseManager.GetRouteDBConnection())
				{
					if (connection != null)
					{
						connection.CreateTable<NavDataObject>();
					}
				}
			}
			catch (Exception e)
			{
				Utils.Log(String.Format("Could not create tables in route database: {0}", e.Message), "error");
				FirebaseCrash.Report(e);
			}
		}

		/// <summary>
		/// Checks sqlite_master for a table of exactly this name; ExecuteScalar yields null when no
		/// row comes back, which makes the result false.
		/// </summary>
		public static bool TableExists(string tableName, SQLiteConnection connection)
		{
			var command = connection.CreateCommand("SELECT name FROM sqlite_master WHERE type='table' AND name=?", tableName);
			var retVal = command.ExecuteScalar<String>();
			return retVal != null;
		}
		#endregion


		#region ARFORDatabaseModels
		/// <summary>
		/// Gets the latest arfor. if we don't find one for the specified code, return empty one
		/// </summary>
		/// <returns>The latest arfor.</returns>
		/// <param name="areaCode">Area code.</param>
		public static ARFORDatabaseModel GetLatestARFOR(int areaCode)
		{

			// Returns the ARFOR for this area with the latest downloadTime. When none is stored,
			// it returns a new model with only area set, so callers get an object whose details
			// are null.
			lock (SettingsDBHelper.Instance)
			{
				var arfors = SettingsDBHelper.Instance.Table<ARFORDatabaseModel>().Where(a => a.area == areaCode).OrderByDescending(v => v.downloadTime);
				var arfor = arfors.FirstOrDefault();
				if (arfor == null)
				{
					arfor = new ARFORDatabaseModel();
					arfor.area = areaCode;
				}

				return arfor;
			}
		}
		#endregion

		#region Route

		/// <summary>
		/// Takes the stored row with the highest Id, then reloads the full object from its source
		/// database through GetNavDataObject using ID and type. Returns null when nothing is stored
		/// or the source has no match.
		/// </summary>
		public static NavDataObject GetLastNavDataObject()
		{

			lock (SettingsDBHelper.Instance)
			{
				var dbs = SettingsDBHelper.Instance.Table<NavDataObject>().OrderByDescending(v => v.Id);
				var db = dbs.FirstOrDefault();
				if (db != null)
				{
					db = GetNavDataObject(db.ID, db.type);
				}
				return db;
			}
		}

		/// <summary>
		/// Deletes every stored NavDataObject before inserting a copy of ndo, so after a successful
		/// call the table holds this single row. Any exception returns false after being reported.
		/// </summary>
		public static bool SaveNavDataObject(NavDataObject ndo)
		{
			var storedNdo = new NavDataObject(ndo);
			try
			{
				lock (SettingsDBHelper.Instance)
				{
					SettingsDBHelper.Instance.DeleteAll<NavDataObject>();
					SettingsDBHelper.Instance.Insert(storedNdo);
				}
				return true;
			}
			catch (Exception e)
			{
				Utils.Log(String.Format("Could not insert NavDataObject : {0} ", e.Message), "error");
				FirebaseCrash.Report(e);
			}
			return false;
		}

		/// <summary>
		/// Airport, NavAid and Waypoint are matched on ID in the current nav data; UserWaypoint is
		/// matched on Id in the settings database under its lock. Any other value is logged and
		/// returns null.
		/// </summary>
		public static NavDataObject GetNavDataObject(int Id, WaypointType type)
		{

			switch (type)
			{
				case WaypointType.Airport:
					using (var navDataObject = DatabaseManager.GetCurrentDBConnection())
					{
						return navDataObject.Table<TerminalDatabaseModel>().Where(v => v.ID.Equals(Id)).FirstOrDefault();
					}
				case WaypointType.NavAid:
					using (var navDataObject = DatabaseManager.GetCurrentDBConnection())
					{
						return navDataObject.Table<NavAidDatabaseModel>().Where(v => v.ID.Equals(Id)).FirstOrDefault();
					}
				case WaypointType.Waypoint:
					using (var navDataObject = DatabaseManager.GetCurrentDBConnection())
					{
						return navDataObject.Table<WaypointDatabaseModel>().Where(v => v.ID.Equals(Id)).FirstOrDefault();
					}

				case WaypointType.UserWaypoint:
					lock (SettingsDBHelper.Instance)
					{
						return SettingsDBHelper.Instance.Table<WaypointDatabaseModel>().Where(v => v.Id.Equals(Id)).FirstOrDefault();
					}
				default:
					Utils.Log("Warning: Unknown WaypointType", "warning");
					return null;
			}


		}
		/// <summary>
		/// Maps type strings onto WaypointType: "ALA", "AD" and "HLS" go to Airport, "UserWayPoint"
		/// to UserWaypoint, and "VOR-DME", "VOR" and "NDB" to NavAid. Any other string, including
		/// null, falls through to Waypoint.
		/// </summary>
		public static NavDataObject GetNavDataObject(int Id, String type)
		{
			switch (type)
			{
				case "ALA":
				case "AD":
				case "HLS":
					return DatabaseManager.GetNavDataObject(Id, WaypointType.Airport);
				case "UserWayPoint":
					return DatabaseManager.GetNavDataObject(Id, WaypointType.UserWaypoint);
				case "VOR-DME":
				case "VOR":
				case "NDB":
					return DatabaseManager.GetNavDataObject(Id, WaypointType.NavAid);
				default:
					return DatabaseManager.GetNavDataObject(Id, WaypointType.Waypoint);
			}

		}




		#endregion
	}
}
