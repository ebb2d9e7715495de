/*
 * Looks up navigation data in a local SQLite database through an async connection supplied by the
 * caller, and reports query failures to Firebase Crash instead of throwing. Identifier lookups
 * fall through the terminal, navaid and waypoint tables. Where one identifier matches several
 * rows, each row's distance in nautical miles to a reference point is stored on the row and the
 * smallest is chosen. Failures come back as an empty chart list or a null object, so callers must
 * handle those results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.Locations;

using SQLite;
using Firebase.Crash;

namespace SydeRo
{
    public class NavDataHelper : NavDataInterface
    {
        SQLiteAsyncConnection con;

        public NavDataHelper(SQLiteAsyncConnection dbCon)
        {
            con = dbCon;
        }

        /// <summary>
        /// Returns the chart rows whose dapChartDownload equals the argument. If the query fails,
        /// the exception is reported and an empty list is returned in its place.
        /// </summary>
        public async Task<IEnumerable<DAPChartDatabaseModel>> getCharts(int dapChartDownload)
        {
            try
            {
                var charts = await con.Table<DAPChartDatabaseModel>().Where(v => v.dapChartDownload.Equals(dapChartDownload)).ToListAsync().ConfigureAwait(false);

                return charts;
            }
            catch (Exception e)
            {
                FirebaseCrash.Report(e);
            }

            return new List<DAPChartDatabaseModel>();
        }

        /// <summary>
        /// Returns the NavDataObject with the given identifier, searching terminals, then navaids, then waypoints.
        /// When several objects share the identifier and a location is given, the nearest one is returned.
        /// </summary>
        /// <returns>The nav data object.</returns>
        /// <param name="identifier">Airfield ID</param>
        public async Task<NavDataObject> GetNavDataObject(string identifier, Location location = null)
        {
            try
            {
                var terminals = await con.Table<TerminalDatabaseModel>().Where(v => v.identifier.Equals(identifier)).ToListAsync().ConfigureAwait(false);
                // When several terminals share the identifier, the nearest one wins if a location
                // is given; without a location, the first row the query returned wins.
                if (terminals.Count > 1)
                {
                    if (location != null)
                    {
                        // Location.DistanceBetween writes the metres between the two points into
                        // result[0], and the one-element buffer is reused for each candidate.
                        float[] result = new float[1];
                        foreach (NavDataObject candidate in terminals)
                        {
                            Location.DistanceBetween(location.Latitude, location.Longitude, Convert.ToDouble(candidate.latitude), Convert.ToDouble(candidate.longitude), result);
                            float nm = (float)Utils.MetersToNM(result[0]);
                            // The distance is written onto the row itself so that OrderBy can sort
                            // on it, and the returned object keeps this value.
                            candidate.distanceToLocation = nm;
                        }

                        return terminals.OrderBy(t => t.distanceToLocation).ToList().First();
                    }

                    return terminals.First();

                }
                else if (terminals.Count == 1)
                {
                    return terminals.First();
                }
                else
                {
                    // This branch is reached only when no terminal matches, so within this method
                    // a terminal shadows any navaid or waypoint with the same identifier.
                    var navAids = await con.Table<NavAidDatabaseModel>().Where(v => v.identifier.Equals(identifier)).ToListAsync().ConfigureAwait(false);
                    if (navAids.Count > 1)
                    {
                        if (location != null)
                        {
                            float[] result = new float[1];
                            foreach (NavDataObject candidate in navAids)
                            {
                                Location.DistanceBetween(location.Latitude, location.Longitude, Convert.ToDouble(candidate.latitude), Convert.ToDouble(candidate.longitude), result);
                                float nm = (float)Utils.MetersToNM(result[0]);
                                candidate.distanceToLocation = nm;
                            }
                            List<NavAidDatabaseModel> sorted = navAids.OrderBy(t => t.distanceToLocation).ToList();
                            // Only the two nearest navaids are compared, and sorted[1] exists
                            // because Count is above one. If their distances are exactly equal and
                            // the first is an NDB, the second is returned. Example: an NDB and a
                            // VOR are both 8.2 NM away and OrderBy keeps query order for ties. If
                            // the NDB sorted first, sorted[1], the VOR, is returned.
                            if (sorted.First().distanceToLocation.Equals(sorted[1].distanceToLocation))
                            {
                                if (sorted.First().type.ToUpper().Equals("NDB"))
                                {
                                    return sorted[1];
                                }
                                else
                                {
                                    return sorted.First();
                                }

                            }
                            else
                            {
                                return sorted.First();
                            }
                        }
                        else
                        {
                            // With no location there is no distance to rank by. The first non-NDB
                            // in query order is chosen, and the first row is used when every match
                            // is an NDB.
                            foreach (NavAidDatabaseModel v in navAids)
                            {
                                if (!v.type.ToUpper().Equals("NDB"))
                                {
                                    return v;
                                }
                            }

                            return navAids.First();
                        }

                    }
                    else if (navAids.Count == 1)
                    {
                        return navAids.First();
                    }
                    else
                    {
                        // Waypoints are searched last. If none match here either, control leaves
                        // the try and null is returned.
                        var waypoints = await con.Table<WaypointDatabaseModel>().Where(v => v.identifier.Equals(identifier)).ToListAsync().ConfigureAwait(false);
                        if (waypoints.Count > 1)
                        {
                            if (location != null)
                            {
                                foreach (NavDataObject candidate in waypoints)
                                {
                                    float[] result = new float[1];
                                    Location.DistanceBetween(location.Latitude, location.Longitude, Convert.ToDouble(candidate.latitude), Convert.ToDouble(candidate.longitude), result);
                                    float nm = (float)Utils.MetersToNM(result[0]);
                                    candidate.distanceToLocation = nm;
                                }

                                return waypoints.OrderBy(t => t.distanceToLocation).ToList().First();
                            }
                            else
                            {
                                return waypoints.First();
                            }
                        }
                        else if (waypoints.Count == 1)
                        {
                            return waypoints.First();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                FirebaseCrash.Report(e);
            }

            // Null means no table held the identifier or a query threw.
            return null;
        }

        /// <summary>
        /// Returns the waypoint with ndo's identifier. Among several matches it picks the one
        /// nearest ndo's own coordinates, and it returns null when none match or the query fails.
        /// </summary>
        public async Task<WaypointDatabaseModel> getWaypoint(NavDataObject ndo)
        {
            try
            {
                var waypoints = await con.Table<WaypointDatabaseModel>().Where(v => v.identifier.Equals(ndo.identifier)).ToListAsync().ConfigureAwait(false);
                if (waypoints.Count > 1)
                {
                    float[] results = new float[1];
                    foreach (NavDataObject v in waypoints)
                    {
                        // Distances here are measured from ndo's position rather than from a
                        // device location, and they are written onto each candidate for the sort
                        // below.
                        Location.DistanceBetween((double)ndo.latitude, (double)ndo.longitude, Convert.ToDouble(v.latitude), Convert.ToDouble(v.longitude), results);
                        float nm = (float)Utils.MetersToNM(results[0]);
                        v.distanceToLocation = nm;
                    }

                    return waypoints.OrderBy(t => t.distanceToLocation).ToList().First();

                }
                else if (waypoints.Count == 1)
                {
                    return waypoints.FirstOrDefault();
                }
            }
            catch (Exception e)
            {
                // Failures in this method are written to the app log as well as reported.
                Utils.Log("Error getting Waypoint from navdata: " + e.Message, "info");
                FirebaseCrash.Report(e);

            }

            return null;
        }

    }
}
