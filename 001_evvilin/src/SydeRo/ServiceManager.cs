/*
 * Static helpers that call remote servers. They post user, device, app version and data region
 * details to get navigation-data version text, fetch the chart directory as WeatherAPIListItem
 * objects, post a chart key to get that chart's file path, read the AIP document list, ask for
 * RAIM text and download a briefing. Most methods log failures, report them to FirebaseCrash and
 * return an empty string or list instead of throwing; the async ones also return early when
 * CrossConnectivity reports no connection. WeatherRepository and TextRepository call in here, and
 * requestArFor takes its address from WeatherManager.getNaipsUrl.
 */
using Plugin.Connectivity;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Exception = System.Exception;
using StringBuilder = System.Text.StringBuilder;
using Firebase.Crash;
using Newtonsoft.Json.Linq;

namespace SydeRo
{
    public static class ServiceManager
    {
        /// <summary>
        /// Returns "" without any request when offline. Each of the three blocks below catches its
        /// own errors, so a failed settings or device lookup still sends the request with filler
        /// values. A failed build, send or read returns "".
        /// </summary>
        public static async Task<string> GetDatabaseVersionInformation()
        {
            string url = Utils.ServerAddress("NAVDATA_URL", "https://www.navdata-server.example/server/checkNavdata7.php");
            string UDID = Utils.UUID();
            string ResponseText = "";
            if (!CrossConnectivity.Current.IsConnected)
            {

                return ResponseText;
            }

            string username, password, deviceName, version, date, region;

            try
            {
                username = Utils.getSetting("userEmail");
                // The password is sent as the MD5 text produced by Utils.ConvertStringtoMD5 from
                // the stored setting, not as the stored value itself.
                password = Utils.ConvertStringtoMD5(Utils.getSetting("userPassword"));
            }
            catch (System.Exception ex)
            {
                Utils.Log("Error: " + ex.ToString(), "error");
                FirebaseCrash.Report(ex);
                // If either setting cannot be read, both fields are sent as a single space so the
                // form still carries every field.
                username = " ";
                password = " ";
            }
            try
            {
                deviceName = Utils.GetDeviceName();
            }
            catch (System.Exception ex)
            {
                Utils.Log("Error: " + ex.ToString(), "error");
                FirebaseCrash.Report(ex);

                // An unreadable device name is sent as an empty field rather than stopping the
                // request.
                deviceName = "";
            }

            try
            {

                var myVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
                version = string.Format("{0}.{1}.{2}.{3}", new object[] { myVersion.Major, myVersion.Minor, myVersion.Build, myVersion.Revision });
                // Uses the device's local date, not UTC.
                date = DateTime.Now.ToString("yyyy-MM-dd");
                // Any DataRegion other than the three below keeps "ALL".
                region = "ALL";
                switch (Utils.getRegion())
                {
                    case DataRegion.Australia:
                        region = "YMMM";
                        break;
                    case DataRegion.NewZealand:
                        region = "NZZZ";
                        break;
                    case DataRegion.USA:
                        region = "KZZZ";
                        break;
                }

                List<KeyValuePair<string, string>> dictParams = new List<KeyValuePair<string, string>>();
                dictParams.Add(new KeyValuePair<string, string>("udid", UDID));
                dictParams.Add(new KeyValuePair<string, string>("username", username));
                dictParams.Add(new KeyValuePair<string, string>("password", password));
                dictParams.Add(new KeyValuePair<string, string>("device", deviceName));
                dictParams.Add(new KeyValuePair<string, string>("version", version));
                dictParams.Add(new KeyValuePair<string, string>("date", date));
                dictParams.Add(new KeyValuePair<string, string>("region", region));

                HttpContent postContent = new FormUrlEncodedContent(dictParams);

                HttpClient httpClient = new HttpClient();
                // The body is read and returned whatever the HTTP status is. PostAsync differs: it
                // returns "" for a non-success status.
                var responseMessage = await httpClient.PostAsync(url, postContent);
                ResponseText = await responseMessage.Content.ReadAsStringAsync();
                Utils.Log("GetCurrentDatabaseString; Server Response: " + ResponseText, "info");
                return ResponseText;
            }
            catch (Exception ex)
            {
                Utils.Log("GetCurrentDatabaseString; Didnt get response from server.", "info");
                Utils.Log("Error: " + ex.ToString(), "error");
                FirebaseCrash.Report(ex);

            }
            return ResponseText;

        }

        /// <summary>
        /// Returns an empty list when offline or when the GET fails. The body must be a JSON array
        /// of objects with "name", "store-time", "key" and "valid"."from". Names containing "test
        /// chart only", in any letter case, are skipped.
        /// </summary>
        public static async Task<List<WeatherAPIListItem>> getNAIPSChartDirectory()
        {
            string URL = Utils.SITE_URL + "getNaipChartDir";
            string ResponseText = "";
            List<WeatherAPIListItem> list = new List<WeatherAPIListItem>();
            if (!CrossConnectivity.Current.IsConnected)
            {
                return list;
            }
            try
            {
                HttpClient httpClient = new HttpClient();
                ResponseText = await httpClient.GetStringAsync(URL);
            }
            catch (System.Exception ex)
            {
                Utils.Log("Error: " + ex.ToString(), "error");
                Utils.Log("Didnt get response.", "info");
                FirebaseCrash.Report(ex);
                return list;
            }

            try
            {
                // If any element is malformed, the catch below ends the loop, and the items
                // already added are still returned.
                JArray res = JArray.Parse(ResponseText);
                for (int i = 0; i < res.Count; i++)
                {
                    WeatherAPIListItem naipItem = new WeatherAPIListItem();
                    JObject obj = (JObject)res[i];
                    string title = System.Convert.ToString(obj["name"].ToString());

                    if (!(title.ToLower().Contains("test chart only")))
                    {
                        string datetime = System.Convert.ToString(obj["store-time"].ToString());
                        string key = System.Convert.ToString(obj["key"].ToString());
                        string valid = obj["valid"]["from"].ToString();

                        DateTime parsedValidTime = DateTime.MinValue;
                        // When "valid"."from" does not parse, TryParse leaves DateTime.MinValue.
                        // getNAIPSChart's newest-first sort then puts such charts last.
                        DateTime.TryParse(valid, out parsedValidTime);

                        naipItem.title = title;
                        naipItem.datetime = datetime;
                        naipItem.valid = parsedValidTime;
                        naipItem.key = key;
                        list.Add(naipItem);
                    }
                }


            }
            catch (System.Exception ex)
            {
                Utils.Log("Error parsing naipschartdir Response: " + ex.ToString(), "error");
                FirebaseCrash.Report(ex);
            }
            return list;
        }
        /// <summary>
        /// Synchronous form POST of "key=" plus the item's key; the index argument plays no part in
        /// the request. Errors while opening or writing the request stream are outside both try
        /// blocks and reach the caller.
        /// </summary>
        public static string setNAIPSChart(int i, WeatherAPIListItem item)
        {
            string URL = Utils.SITE_URL + "getNaipChart";
            string res = "";

            StringBuilder postData = new StringBuilder();
            postData.Append("key=" + item.key);

            HttpWebRequest httpWReq = (HttpWebRequest)WebRequest.Create(URL);

            httpWReq.Method = "POST";
            httpWReq.ContentType = "application/x-www-form-urlencoded";
            httpWReq.ContentLength = postData.Length;

            StreamWriter requestWriter = new StreamWriter(httpWReq.GetRequestStream());

            requestWriter.Write(postData);
            requestWriter.Close();

            // If the response cannot be read, res stays "", and the parse below then fails and
            // returns "".
            try
            {
                using (HttpWebResponse response = (HttpWebResponse)httpWReq.GetResponse())
                {
                    using (StreamReader readStream = new StreamReader(response.GetResponseStream()))
                    {
                        res = readStream.ReadToEnd();
                    }
                }
            }
            catch (System.Exception e)
            {
                Utils.Log("Error getting naips chart information " + e.Message, "info");
                FirebaseCrash.Report(e);
            }
            try
            {
                JObject o = JObject.Parse(res);
                // A response without "filepath" makes the indexer return null, so ToString throws
                // and the catch returns "".
                return o["filepath"].ToString();


            }
            catch (System.Exception ex)
            {
                Utils.Log("Error, could not parse naips chart response: " + ex.Message, "info");
                Utils.Log("Naips chart response: " + res, "info");
                return "";
            }
        }

        /// <summary>
        /// Synchronous GET with no connectivity check and no try block, so network and JSON errors
        /// reach the caller (TextRepository.getAIPList). The body must be a JSON array of objects
        /// with "title" and "url"; each item is logged as it is added.
        /// </summary>
        public static List<TextListItem> getAIPList()
        {
            string URL = Utils.SITE_URL + "getAIPList";
            List<TextListItem> list = new List<TextListItem>();

            HttpWebRequest httpWReq = (HttpWebRequest)WebRequest.Create(URL);
            Utils.Log(URL, "info");

            string res;
            using (HttpWebResponse response = (HttpWebResponse)httpWReq.GetResponse())
            {
                using (StreamReader readStream = new StreamReader(response.GetResponseStream()))
                {
                    res = readStream.ReadToEnd();
                }
            }

            JArray result = JArray.Parse(res);
            for (int i = 0; i < result.Count; i++)
            {
                TextListItem textListItem = new TextListItem();
                JObject obj = (JObject)result[i];
                string title = System.Convert.ToString(obj["title"].ToString());
                string url = System.Convert.ToString(obj["url"].ToString());

                textListItem.title = title;
                textListItem.document_url = url;
                list.Add(textListItem);
                Utils.Log(String.Format("Title: {0} URL: {1}", textListItem.title, textListItem.document_url), "info");
            }

            return list;
        }

        /// <summary>
        /// Posts the airport ID as the "area" field. PostAsync already turns failures into "", so
        /// an error and an empty server reply both end up as the fallback message below.
        /// </summary>
        public static async Task<string> requestRAIMInformationDetails(string airportID)
        {
            string URL = String.Format("{0}getRAIM", Utils.SITE_URL);
            string ResponseText = "";
            Dictionary<string, string> res = new Dictionary<string, string>();
            res.Add("area", airportID);
            try
            {
                ResponseText = await PostAsync(URL, res);
            }
            catch (Exception ex)
            {
                Utils.Log("Error: " + ex.ToString(), "error");
                FirebaseCrash.Report(ex);
            }
            if (ResponseText.Equals(""))
            {
                ResponseText = "No RAIM for this area is available";
            }

            return ResponseText;
        }

        /// <summary>
        /// Turns WebClient's event-based download into a Task through a TaskCompletionSource. The
        /// handler is attached before the download starts so the completion event cannot be missed.
        /// A download error faults the task, a cancellation cancels it, and otherwise the task
        /// yields the downloaded text.
        /// </summary>
        public static Task<string> requestArFor(int area)
        {
            Uri link = new Uri(WeatherManager.getNaipsUrl(area));

            var tcs = new TaskCompletionSource<string>();
            WebClient wc = new WebClient();
            wc.DownloadStringCompleted += new DownloadStringCompletedEventHandler((sender, e) =>
            {
                if (e.Error != null)
                {
                    tcs.TrySetException(e.Error);
                }
                else if (e.Cancelled)
                {
                    tcs.TrySetCanceled();
                }
                else
                {
                    tcs.TrySetResult(e.Result);
                }
            });
            try
            {
                wc.DownloadStringAsync(link);

            }
            catch (System.Exception ex)
            {
                Utils.Log(String.Format("Exception getting Naips Forecast: {0}", ex), "info");
                FirebaseCrash.Report(ex);
                // When starting the download throws at once, the task completes normally with a
                // message instead of faulting; area 40 gives "Could not get Naips Forecast for
                // area 40".
                tcs.SetResult("Could not get Naips Forecast for area " + area);
            }

            return tcs.Task;
        }

        /// <summary>
        /// Form-encodes the dictionary and posts it. Network errors and non-success statuses
        /// (through EnsureSuccessStatusCode) are caught, logged and turned into an empty string, so
        /// callers only ever see text.
        /// </summary>
        public static async Task<string> PostAsync(string uri, Dictionary<string, string> dict)
        {
            string content = "";
            try
            {

                HttpContent postData = new FormUrlEncodedContent(dict);

                HttpClient httpClient = new HttpClient();
                var responseMessage = await httpClient.PostAsync(uri, postData);

                responseMessage.EnsureSuccessStatusCode();
                content = await responseMessage.Content.ReadAsStringAsync();

            }
            catch (Exception ex)
            {
                Utils.Log("Error post get service manager", "info");
                Utils.Log("Error: " + ex.ToString(), "error");
                FirebaseCrash.Report(ex);
            }
            return content;
        }

    }
}
