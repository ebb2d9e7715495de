/*
 * Builds signed request URLs for a weather service: METAR, lightning and hourly forecast reports,
 * product time stamp lists, and map tile templates. Each method formats a path with en-US culture
 * so numbers use '.', prefixes the host and key, and passes the result to Signature.SignRequest,
 * which appends sig and ts. getTimestamps is the only method that sends a request; the others
 * return URLs.
 */
using System;
using System.Collections.Generic;

using Android.Locations;
using System.Net.Http;
using System.Globalization;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Firebase.Crash;

namespace SydeRo
{
	public class Velocity
	{
        // Sign the request by a query to Velocity

        public static string VELOCITYHOST = Utils.ServerAddress("VELOCITYHOST", "http://api.velocityweather.com/v1");
		public static string VELOCITYTILES = "tms/1.0.0";
        public static string VELOCITYKEY = "YOUR_VELOCITY_API_KEY";
        public static string VELOCITYSECRET = "YOUR_VELOCITY_API_SECRET";

        public static String SATELLITEDERIVEDRADARPRODUCTCODE = "C09-0x0395-0";
		public static String IRSATELLITEPRODUCTCODE = "C09-0x0316-0";
		public static string SIGWXMIDPRODUCTCODE = "sigwx-mid";
		public static string SIGWXHIGHPRODUCTCODE = "sigwx-high";

		public string RequestMetar (string stationId)
		{
			// This path has no query, so the signature parameters start with '?'.
			string path = String.Format(new System.Globalization.CultureInfo("en-US"), "/reports/metar/station/{0}.json", stationId);
			string url = String.Format("{0}/{1}{2}", VELOCITYHOST, VELOCITYKEY, path);

			return Signature.SignRequest(url, VELOCITYKEY, VELOCITYSECRET);
		}

		public static string RequestLightning (float wLon, float eLon, float nLat, float sLat)
		{
			// F2 rounds to two decimals, so -122.456 becomes -122.46; because this path already
			// has a query, sig and ts are added after '&'.
			string path = String.Format(new System.Globalization.CultureInfo("en-US"), "/reports/lightning/region.json?w_lon={0:F2}&e_lon={1:F2}&n_lat={2:F2}&s_lat={3:F2}", wLon, eLon, nLat, sLat);
			string url = String.Format("{0}/{1}{2}", VELOCITYHOST, VELOCITYKEY, path);

			return Signature.SignRequest(url, VELOCITYKEY, VELOCITYSECRET);
		}


        public static string RequestNdfdHourly(float lat, float lon, DateTime utcDateTime)
        {
            // The "s" format gives yyyy-MM-ddTHH:mm:ss, and Z is appended without any conversion,
            // so utcDateTime must already be UTC; lat and lon use six decimals.
            string utcDateTimeStr = String.Format("{0}Z", utcDateTime.ToString("s"));

            string path = String.Format(new System.Globalization.CultureInfo("en-US"), "/reports/ndfd/hourly.json?lat={0:F6}&lon={1:F6}&utc={2}", lat, lon, utcDateTimeStr);
            string url = String.Format("{0}/{1}{2}", VELOCITYHOST, VELOCITYKEY, path);
            return Signature.SignRequest(url, VELOCITYKEY, VELOCITYSECRET);
        }

        public static async System.Threading.Tasks.Task<List<string>> getTimestamps(string velocityProductCode)
        {
            string path = String.Format(new System.Globalization.CultureInfo("en-US"), "/meta/tiles/product-instances/{0}/Standard-Mercator.json", velocityProductCode);

            string url = String.Format("{0}/{1}{2}", VELOCITYHOST, VELOCITYKEY, path);
            string signedUrl = Signature.SignRequest(url, VELOCITYKEY, VELOCITYSECRET);

            string ResponseText = "";
            string singleTimeStamp = "";
            List<string> timestamps = new List<string>();


            try
            {
                // On failure ResponseText stays empty, so the parse below throws and, after both
                // errors are logged and reported, an empty list is returned.
                ResponseText = await new HttpClient().GetStringAsync(signedUrl).ConfigureAwait(false);
            }
            catch (Exception e)
            {
                Utils.Log("Error: " + e.ToString(), "error");
                Utils.Log("Didnt get response.", "info");
                FirebaseCrash.Report(e);
            }
          
            try
            {
                JArray jsonResponse = JArray.Parse(ResponseText);

                for (int i = 0; i < jsonResponse.Count; i++)
                {
                    // Each time value serializes as a quoted ISO 8601 JSON string, and the
                    // Substring drops the two quotes; if parsing fails partway, the stamps added
                    // so far are still returned.
                    singleTimeStamp = JsonConvert.SerializeObject(jsonResponse[i]["time"], Formatting.None,
                    new Newtonsoft.Json.Converters.IsoDateTimeConverter());

                    singleTimeStamp = singleTimeStamp.Substring(1, singleTimeStamp.Length - 2);
                    timestamps.Add(singleTimeStamp);
                }
            }
            catch (Exception e)
            {
                Utils.Log("JSON Error: " + e.ToString(), "error");

                FirebaseCrash.Report(e);
            }

            return timestamps;
        }
        public static async System.Threading.Tasks.Task<String> RequestVelocityUrl(string velocityProductCode, string timeStamp)
        {

            string velocityURL;

            // The IR satellite product uses Alt-Mercator and every other code uses
            // Standard-Mercator; the timestamp goes in as given.
            if (velocityProductCode.Equals(IRSATELLITEPRODUCTCODE))
            {
                velocityURL = String.Format(new System.Globalization.CultureInfo("en-US"), "{0}/{1}/{2}/{3}+Alt-Mercator+{4}", VELOCITYHOST, VELOCITYKEY, VELOCITYTILES, velocityProductCode, timeStamp);
            }
            else
            {
                velocityURL = String.Format(new System.Globalization.CultureInfo("en-US"), "{0}/{1}/{2}/{3}+Standard-Mercator+{4}", VELOCITYHOST, VELOCITYKEY, VELOCITYTILES, velocityProductCode, timeStamp);
            }

            // Add the {z}:{x}:{y} for the tiler
            velocityURL = velocityURL + "/{z}/{x}/{y}";

            // sig and ts are appended after the placeholders with '?', so the template ends in
            // /{z}/{x}/{y}?sig=...&ts=...
            return Signature.SignRequest(velocityURL, VELOCITYKEY, VELOCITYSECRET);
        }

    }
}
