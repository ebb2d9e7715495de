/*
 * Holds the weather lists last loaded by WeatherManager; each list stays null until its loader
 * runs.
 */
using System.Collections.Generic;

namespace SydeRo
{
    public class Weather
    {
        public List<WeatherListItem> irSatellites;
        public List<WeatherListItem> highLvlSigwx;
        public List<WeatherListItem> lowLvlUSASigwx;
        public List<WeatherListItem> usaSurfaceWeather;
        public List<WeatherAPIListItem> naipsForecasts;
        public List<WeatherAPIListItem> naipsCharts;
        public Weather()
        {
        }
    }
}
