/*
 * Reads and updates MapDataDownload rows through a shared SettingsDBHelper, locking on that helper
 * object around every query and update so calls from different threads do not use it at once.
 * Queries filter rows by section, database version, download type, status or chart type and return
 * lists. The all-downloaded and terrain queries catch failures, log them and return an empty list,
 * while the section query and the status list built from it let exceptions propagate. Updates that
 * change at least one row are passed on to the optional UI listener.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SQLite;
using SydeRo;
using System.Net.Http;

namespace SydeRo {
    public class MapDataDownloadDAO {
        protected SettingsDBHelper dbHelper;
        protected MapDataDownloadUpdateInterface m_main;

        public MapDataDownloadDAO (SettingsDBHelper helper, MapDataDownloadUpdateInterface main) {
            this.dbHelper = helper;
            this.m_main = main;
        }

		/// <summary>
		/// Updates the download in the database and then notifies the UI
		/// </summary>
		/// <param name="downloadToUpdate"></param>
		public void UpdateMapDataDownload(MapDataDownload downloadToUpdate) {
            Utils.Log($"Updating data download {downloadToUpdate.name}:{downloadToUpdate.status}", "info");
            try {
                lock (dbHelper) {
                    // Update returns the number of rows changed, so zero means no row with this
                    // primary key was found and the UI is not notified. The listener call runs
                    // while the lock is still held.
                    if (dbHelper.Update(downloadToUpdate) > 0) {
                        if (m_main != null) {
                            m_main.updateDownload(downloadToUpdate);
                        }
                    } else {
                        Utils.Log("Could not update Mapdatadownload: " + downloadToUpdate.name, "info");
                    }
                }
            } catch (Exception e) {
                Utils.Log($"Could not update download: {e} ", "error");
                // Nothing is rethrown after logging and reporting, so the caller cannot tell that
                // the update failed.
                Firebase.Crash.FirebaseCrash.Report(e);
            }
        }

        public List<MapDataDownload> GetMapDownloadsForSectionID(int sectionID, Database db) {
            // A null database yields an empty list; otherwise rows must match both the section id
            // and the database's Url stored as dbVersion.
            if (db == null) {
                return new List<MapDataDownload>();
            }
            var _dbver = db.Url;
            lock (dbHelper) {
                return dbHelper.Table<MapDataDownload>().Where(v => v.sectionId.Equals(sectionID))
                    .Where(v => v.dbVersion.Equals(_dbver)).ToList();
            }
        }

        public List<int> GetDownloadStatusList(Database db, int areaId) {
            List<int> retList = new List<int>();
            // Returns one status per matching download, in the order the query returns the rows,
            // with duplicates kept.
            foreach (MapDataDownload mapData in GetMapDownloadsForSectionID(areaId, db)) {
                retList.Add(mapData.status);
            }
            return retList;
        }


        /// <summary>
        /// For the overlays window
        /// </summary>
        /// <returns></returns>
        public List<MapDataDownload> GetAllDownloadedMapsofCurrentDB(int chartType) {
            try {
                lock (dbHelper) {
                    return dbHelper.Table<MapDataDownload>().Where(v => v.download_type.Equals(DownloadType.Map))
                                                    .Where(v => v.status.Equals((int)MapDataStatus.Downloaded))
                                                         .Where(v => v.chart_type.Equals(chartType)).ToList();
                }
            } catch (Exception) {
                Utils.Log($"Could not get MapDataDownload for downloaded map of type {chartType}", "info");
            }
            return new List<MapDataDownload>();
        }

        public List<MapDataDownload> GetTerrainDownloads(string dbversion, int sectionId) {
            List<MapDataDownload> list = new List<MapDataDownload>();
            try {
                // The select is not threadsafe so lock it
                lock(dbHelper) { 
                    list = dbHelper.Table<MapDataDownload>()
                        .Where(v => v.dbVersion.Equals(dbversion))
                        .Where(v => v.download_type.Equals(DownloadType.Terrain))
                        .Where(v => v.sectionId.Equals(sectionId)).ToList();
                }
            } catch (Exception e) {
                Utils.Log($"Error getting terrain downloads: {e.Message}", "info");
                Firebase.Crash.FirebaseCrash.Report(e);
            }
            return list;
        }



    }
}
