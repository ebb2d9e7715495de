/*
 * Static entry point for weather lists. Each Get method asks the shared WeatherRepository for a
 * list, stores it on the shared Weather object and returns it, so every call replaces the cached
 * list. NAIPS charts load asynchronously and are handed to a callback. setNAIPSChartURL then fills
 * in one chart's image address, so GetNAIPSChart must have completed first.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SydeRo
{
    public static class WeatherManager
    {
        public static WeatherRepository weatherRepository = new WeatherRepository();
        public static Weather weather = new Weather();

        public static List<WeatherListItem> GetIRSatellite()
        {
            weather.irSatellites = weatherRepository.getIRSatellite();
            return weather.irSatellites;
        }

        public static List<WeatherListItem> GetUSASurfaceWeather()
        {
            weather.usaSurfaceWeather = weatherRepository.getUSASurfaceWeather();
            return weather.usaSurfaceWeather;
        }
        /// <summary>
        /// pos indexes the cached, newest-first chart list. A null list or an index out of range
        /// throws.
        /// </summary>
        public static void setNAIPSChartURL(int pos)
        {
            weather.naipsCharts[pos].image_url = weatherRepository.setNAIPSChartURL(pos);
        }

        public static List<WeatherListItem> GetHighLvlSigwx()
        {
            weather.highLvlSigwx = weatherRepository.getHighLvlSigwx();
            return weather.highLvlSigwx;
        }
        public static List<WeatherListItem> GetLowLvlUSASigwx()
        {
            weather.lowLvlUSASigwx = weatherRepository.getUSALowLvlSigwx();
            return weather.lowLvlUSASigwx;
        }
        /// <summary>
        /// The callback receives the same list object that is cached on weather.
        /// </summary>
        public static async Task GetNAIPSChart(Action<List<WeatherAPIListItem>> callback){
            weather.naipsCharts = await weatherRepository.getNAIPSChart();
            callback.Invoke(weather.naipsCharts);
        }
        /// <summary>
        /// The area code replaces {0} in the address returned by Utils.ServerAddress;
        /// ServiceManager.requestArFor uses the result.
        /// </summary>
        public static string getNaipsUrl(int areaCode)
        {
            return string.Format(Utils.ServerAddress("BRIEFING_URL", "http://203.0.113.10//uploads//{0}_briefing.txt"), areaCode);
        }
    }
}
