/*
 * Builds the lists of weather images. The satellite, surface analysis, and low- and high-level
 * significant weather lists are assembled locally from fixed titles and aviationweather.gov
 * address patterns, so no request is made until an image loads. NAIPS charts come from
 * ServiceManager and are sorted newest-valid first. setNAIPSChartURL reads the chart list cached
 * on WeatherManager.weather, so it depends on WeatherManager.GetNAIPSChart having stored that
 * list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace SydeRo
{
    public class WeatherRepository
    {

        /// <summary>
        /// The two arrays below are parallel: index i of ICAO_AREAS goes with index i of
        /// ICAO_REGIONS, and REGION_COUNT equals their length.
        /// </summary>
        public int REGION_COUNT = 7;
        public string[] ICAO_AREAS = new string[] { "A", "B1", "C", "D", "E", "F", "M" };
        public string[] ICAO_REGIONS = new string[] { "America, North & South", "Atlantic Ocean Region", "Europe Region", "Africa, Asian & Southern Europe", "Indian Ocean Region", "Australia & Pacific Ocean Region", "North Pacific Region" };

        public WeatherRepository()
        {
        }

        /// <summary>
        /// Uses local copies of the area and region arrays that shadow the fields. Gives one item
        /// per ICAO area: i = 0 gives the title "ICAO area: A (America, North &amp; South)" and the
        /// image ir_ICAO-A_bw.jpg.
        /// </summary>
        public List<WeatherListItem> getIRSatellite()
        {
            int REGION_COUNT = 7;
            string[] ICAO_AREAS = new string[] { "A", "B1", "C", "D", "E", "F", "M" };
            string[] ICAO_REGIONS = new string[] { "America, North & South", "Atlantic Ocean Region", "Europe Region", "Africa, Asian & Southern Europe", "Indian Ocean Region", "Australia & Pacific Ocean Region", "North Pacific Region" };
            List<WeatherListItem> list = new List<WeatherListItem>();
            for (int i = 0; i < REGION_COUNT; i++)
            {
                WeatherListItem weatherItem = new WeatherListItem();
                weatherItem.title = String.Format("ICAO area: {0} ({1})", ICAO_AREAS[i], ICAO_REGIONS[i]);
                weatherItem.image_url = String.Format("http://aviationweather.gov/data/obs/sat/intl/ir_ICAO-{0}_bw.jpg", ICAO_AREAS[i]);
                list.Add(weatherItem);
            }
            return list;
        }

        public List<WeatherListItem> getUSASurfaceWeather()
        {
            // titles and imageURLS are parallel, giving five items such as "12 Hour Surface
            // Analysis" paired with hpc_12_fcst.gif.
            string[] titles = new string[] { "Latest", "12 Hour", "24 Hour", "36 Hour", "48 Hour" };
            string[] imageURLS = new string[] { "http://aviationweather.gov/adds/data/progs/hpc_sfc_analysis.gif",
                "http://aviationweather.gov/adds/data/progs/hpc_12_fcst.gif","http://aviationweather.gov/adds/data/progs/hpc_24_fcst.gif",
                "http://aviationweather.gov/adds/data/progs/hpc_36_fcst.gif","http://aviationweather.gov/adds/data/progs/hpc_48_fcst.gif"};
            List<WeatherListItem> list = new List<WeatherListItem>();
            for (int i = 0; i < titles.Length; i++)
            {
                WeatherListItem weatherItem = new WeatherListItem();
                weatherItem.title = String.Format("{0} Surface Analysis", titles[i]);
                weatherItem.image_url = imageURLS[i];
                list.Add(weatherItem);
            }
            return list;
        }

        public async Task<List<WeatherAPIListItem>> getNAIPSChart()
        {
            List<WeatherAPIListItem> list = await ServiceManager.getNAIPSChartDirectory();


            // Sorts newest valid time first. Items whose time did not parse hold DateTime.MinValue
            // and fall to the end, and ties keep the server's order.
            return list.OrderByDescending(v => v.valid).ToList();

        }

        public string setNAIPSChartURL(int pos)
        {
            // pos refers to the sorted cached list. The result is the chart's file path, or ""
            // when the server reply lacks one.
            return ServiceManager.setNAIPSChart(pos, WeatherManager.weather.naipsCharts[pos]);
        }

        /// <summary>
        /// Returns 16 items in four groups of four, in file-suffix order _0, _1, _2 and _3. The
        /// nested i and j branches only fix that group order.
        /// </summary>
        public List<WeatherListItem> getUSALowLvlSigwx()
        {
            string[] sVALID1 = new string[] { "12", "18", "00", "06" };
            string[] sVALID2 = new string[] { "00", "06", "12", "18" };
            string[] sVALID3 = new string[] { "12", "18", "00", "06" };
            string[] sHold = new string[2] { "12", "24" };
            int i, j, k, loopTimes = 2;
            var list2 = new List<WeatherListItem>();

            for (i = 0; i < loopTimes; i++)
            {
                if (i == 0)
                {
                    for (j = 0; j < loopTimes; j++)
                    {
                        if (j == 0)
                        {
                            for (k = 0; k < sVALID1.Length; k++)
                            {
                                WeatherListItem item = new WeatherListItem();
                                // The image hour comes from sVALID1 but the title hour from
                                // sVALID2, so k = 0 gives ll_12_0_cl_new.gif titled "12 Hour,
                                // Valid 00Z".
                                item.image_url = String.Format("http://aviationweather.gov/data/products/swl/ll_{0}_0_cl_new.gif", sVALID1[k]);
                                item.title = String.Format("Low Level SigWX Progression: {0} Hour, Valid {1}Z", sHold[j], sVALID2[k]);
                                list2.Add(item);
                            }
                        }
                        else if (j == 1)
                        {
                            for (k = 0; k < sVALID3.Length; k++)
                            {
                                WeatherListItem item = new WeatherListItem();
                                // Here the image and the title use the same sVALID3 entry: k = 0
                                // gives ll_12_1_cl_new.gif titled "24 Hour, Valid 12Z".
                                item.image_url = String.Format("http://aviationweather.gov/data/products/swl/ll_{0}_1_cl_new.gif", sVALID3[k]);
                                item.title = String.Format("Low Level SigWX Progression: {0} Hour, Valid {1}Z", sHold[j], sVALID3[k]);
                                list2.Add(item);
                            }
                        }
                    }
                }
                else if (i == 1)
                {
                    for (j = 0; j < loopTimes; j++)
                    {
                        if (j == 0)
                        {
                            for (k = 0; k < sVALID3.Length; k++)
                            {
                                WeatherListItem item = new WeatherListItem();
                                // Same pairing as the first group (sVALID1 image, sVALID2 title
                                // hour), under a Surface Progression title with file suffix _2.
                                item.image_url = String.Format("http://aviationweather.gov/data/products/swl/ll_{0}_2_cl_new.gif", sVALID1[k]);
                                item.title = String.Format("Surface Progression: {0} Hour, Valid {1}Z", sHold[j], sVALID2[k]);
                                list2.Add(item);
                            }
                        }
                        else if (j == 1)
                        {
                            for (k = 0; k < sVALID3.Length; k++)
                            {
                                WeatherListItem item = new WeatherListItem();
                                // Same pairing as the second group, with file suffix _3.
                                item.image_url = String.Format("http://aviationweather.gov/data/products/swl/ll_{0}_3_cl_new.gif", sVALID3[k]);
                                item.title = String.Format("Surface Progression: {0} Hour, Valid {1}Z ", sHold[j], sVALID3[k]);
                                list2.Add(item);
                            }
                        }
                    }
                }

            }
            return list2;
        }

        /// <summary>
        /// Gives 16 items, area by area and then each validity hour. The four FA_ arrays that
        /// describe areas are parallel, so i = 2 and j = 1 give PGGE05_06_CL_new.gif titled "High
        /// Level SigWX: ICAO Area F (Australia &amp; Pacific Ocean Region), Valid 06Z".
        /// </summary>
        public List<WeatherListItem> getHighLvlSigwx()
        {
            string[] FA_AREA = new string[4] { "A", "B1", "F", "M" };
            string[] FA_VALID = new string[] { "00", "06", "12", "18" };
            string[] FA_URL_AREA = new string[4] { "PGEE05", "PGIE05", "PGGE05", "PGDE29" };
            string[] FA_NAME_AREA = new string[4] { "America, North & South", "Atlantic Ocean Region", "Australia & Pacific Ocean Region", "North Pacific Region" };
            int i, j;

            var list2 = new List<WeatherListItem>();
            for (i = 0; i < FA_AREA.Length; i++)
            {
                for (j = 0; j < FA_VALID.Length; j++)
                {
                    WeatherListItem item = new WeatherListItem();
                    item.image_url = String.Format("http://aviationweather.gov/data/products/swh/{0}_{1}_CL_new.gif", FA_URL_AREA[i], FA_VALID[j]);
                    item.title = String.Format("High Level SigWX: ICAO Area {0} ({1}), Valid {2}Z", FA_AREA[i], FA_NAME_AREA[i], FA_VALID[j]);
                    list2.Add(item);
                }
            }
            return list2;
        }



    }
}
