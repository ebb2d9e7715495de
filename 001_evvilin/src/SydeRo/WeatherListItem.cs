/*
 * Title, time text and image address of one weather entry.
 */
namespace SydeRo
{
    public class WeatherListItem
    {

        public string title;
        public string datetime;
        public string image_url;

        public WeatherListItem()
        {
        }
    }
}
