/*
 * Holds a latitude and longitude pair as two AvPlanCoordinate values. The pair can be built empty,
 * from doubles, or from text that AvPlanCoordinate.ParseLatLonValue parses, and it prints as
 * "latitude / longitude" in either degrees-minutes-seconds or degrees-minutes form.
 */
namespace SydeRo
{
    public class AvPlanLocation
    {
        public AvPlanCoordinate Latitude { get; set; }
        public AvPlanCoordinate Longitude { get; set; }

        public AvPlanLocation()
        {
            Latitude = new AvPlanCoordinate();
            Longitude = new AvPlanCoordinate();
        }

        public AvPlanLocation(double latitude, double longitude)
        {
            Latitude = (new AvPlanCoordinate().FromDouble(latitude));
            Longitude = (new AvPlanCoordinate().FromDouble(longitude));
        }

        /// <summary>
        /// Parses the text with a throwaway coordinate. A parsed value above 360 returns false and
        /// leaves Latitude unchanged; any other value, including negatives, is stored and returns
        /// true.
        /// </summary>
        public bool setLatitude(string latitude)
        {
            double temp = new AvPlanCoordinate().ParseLatLonValue(latitude);
            if (temp > 360)
            {
                return false;
            }
            else
            {

                Latitude = (new AvPlanCoordinate().FromDouble(temp));
                return true;
            }
        }

        /// <summary>
        /// Same rule as setLatitude, applied to Longitude.
        /// </summary>
        public bool setLongitude(string longitude)
        {
            double temp = new AvPlanCoordinate().ParseLatLonValue(longitude);
            if (temp > 360)
            {
                return false;
            }
            else
            {

                Longitude = (new AvPlanCoordinate().FromDouble(temp));
                return true;
            }
        }

        public string ToStringDMS()
        {
                return Latitude.ToString("Lat") + " / " + Longitude.ToString("Long");
        }
        public string ToStringDM()
        {
                return Latitude.ToStringDM("Lat") + " / " + Longitude.ToStringDM("Long");
        }
    }
}
