/*
 * Weather list item with a server key and validity time, MinValue until set.
 */
using System;
namespace SydeRo
{
    public class WeatherAPIListItem : WeatherListItem
    {
        public string key;
        public DateTime valid;
        public WeatherAPIListItem()
        {
            valid = DateTime.MinValue;
        }
    }
}
