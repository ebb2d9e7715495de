using System;
using System.IO;
using SQLite;
using SydeRo;

namespace evvilin.Tests
{
	/// <summary>Builds a small nav data file with the tables the app reads, registered as the current set.</summary>
	public static class NavDataFile
	{
		public static string Create (Action<SQLiteConnection> fill, string status = "current", string url = "http://127.0.0.1/data/navdata.zip")
		{
			var path = Write (Path.Combine (AppData.Folder, Guid.NewGuid ().ToString ("N") + ".sqlite"), fill);
			lock (SettingsDBHelper.Instance)
				SettingsDBHelper.Instance.DeleteAll<Database> ();
			DatabaseManager.AddDBToDatabase (new Database { Name = "test", Version = "1", ValidEnd = "2099-01-01", Url = url, Path = path, Status = status });
			return path;
		}

		/// <summary>A nav data file with every table of the set, filled as the caller says.</summary>
		public static string Write (string path, Action<SQLiteConnection> fill)
		{
			DatabaseManager.CreateTables ();
			using (var db = new SQLiteConnection (path)) {
				db.CreateTable<TerminalDatabaseModel> ();
				db.CreateTable<NavAidDatabaseModel> ();
				db.CreateTable<WaypointDatabaseModel> ();
				db.CreateTable<TerminalCommsDatabaseModel> ();
				db.CreateTable<DAPChartDatabaseModel> ();
				db.CreateTable<DocumentDatabaseModel> ();
				db.CreateTable<MapOverlayDatabaseModel> ();
				db.CreateTable<DownloadSection> ();
				db.CreateTable<MapDownload> ();
				db.CreateTable<Obstacle> ();
				db.CreateTable<AreaBound> ();
				db.CreateTable<TileDatabaseModel> ();
				fill (db);
			}
			return path;
		}
	}
}
