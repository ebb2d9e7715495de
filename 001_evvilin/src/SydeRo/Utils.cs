/*
 * Static helpers for an Android flight app: device identity, shared-preference settings, account
 * and subscription calls to a server over HTTP form posts, download path rules, zip extraction,
 * time and unit maths, and small map bitmaps. Server calls first check CrossConnectivity and turn
 * any network exception into a false, empty or sentinel result rather than throwing. Subscription
 * and navdata-cycle replies are parsed here and written through SettingsDBHelper and
 * DatabaseManager, so parsing also changes stored state. Static mutable fields (the ground-speed
 * ring buffer, the progress bar, DENSITY) are shared by every caller.
 */
using Android.OS;
using Android.Content;
using Android.App;
using Android.Provider;
using Artifex.MuPdf;
using Java.IO;
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.IO;
using System.Net;
using US.Sollanex.ME;
using Android.Locations;
using System.Collections.Generic;
using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.Core;
using System.Text;
using System.Net.Security;
using System.Threading.Tasks;
using System.Xml.Linq;
using Newtonsoft.Json;
using Android.Graphics;
using Android.Preferences;
using Android.Widget;
using Plugin.Connectivity;
using System.Net.Http;
using System.Security.Cryptography;
using Newtonsoft.Json.Linq;
using Firebase.Crash;
using Android.Util;
using Java.Util.Concurrent.Atomic;

namespace SydeRo
{
	/// <summary>
	/// Holds only static members, so every field below is one process-wide value that all callers
	/// share.
	/// </summary>
	public static class Utils
	{
		public static string SETTINGS_DB_NAME = "user-settings.sqlite";
		/// <summary>
		/// Each database path is the app's Personal folder joined with the file name, worked out
		/// once when the class is first used.
		/// </summary>
		public static string SETTINGS_DB_PATH = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), SETTINGS_DB_NAME);
		public static string DOWNLOADS_DB_NAME = "downloads.sqlite";
		public static string DOWNLOADS_DB_PATH = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), DOWNLOADS_DB_NAME);
		public static string ROUTE_DB_NAME = "route.sqlite";
		public static string ROUTE_DB_PATH = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), ROUTE_DB_NAME);
		public static string WEATHER_DB_NAME = "weather.sqlite";
		public static string WEATHER_DB_PATH = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), WEATHER_DB_NAME);
		public static string FILE_DIR = System.Environment.GetFolderPath (System.Environment.SpecialFolder.Personal);
		public static string DATABASEDIR = FILE_DIR + "/databases";
		public static string GAF_DIR = FILE_DIR + "/gaf";
		/// <summary>
		/// Addresses built with ServerAddress can be replaced by an environment variable when the
		/// class loads; the const addresses below are fixed at compile time and cannot be.
		/// </summary>
		public static string SITE_URL = ServerAddress("SITE_URL", "http://203.0.113.10/api/");
		public static readonly string AVPLAN_VERIFYUSER_URL = ServerAddress("AVPLAN_VERIFYUSER_URL", "https://www.efb-server.example/avplan_server/verifyNewUser2.php");
		public static readonly string AVPLAN_ADD_USERNAME_URL = ServerAddress("AVPLAN_ADD_USERNAME_URL", "https://www.efb-server.example/avplan_server/addUsername.php");
		public static readonly string AVPLAN_RESET_PASSWD_URL = ServerAddress("AVPLAN_RESET_PASSWD_URL", "https://www.efb-server.example/avplan_server/resetPassword.php");
		public static readonly string AVPLAN_CHANGE_PASSWD_URL = ServerAddress("AVPLAN_CHANGE_PASSWD_URL", "https://www.efb-server.example/avplan_server/changePassword.php");
		public const string AVPLAN_GET_DATABASES = "http://www.efb-server.example/avplan_server/checkNavdata7.php";
		public const string AVPLAN_GET_DEV_DATABASES = "http://www.efb-server.example/avplan_server/checkNavdata7_dev.php";
		public static readonly string AVPLAN_CHECK_SUBSCRIPTIONS = ServerAddress("AVPLAN_CHECK_SUBSCRIPTIONS", "https://www.efb-server.example/avplan_server/restoreTransactions4.php");
		public const string AVPLAN_GET_LIVEID = "https://www.efb-live.example/avplan_server/getPublicUserID.php";
		public const string AVPLAN_WAYPOINTS = "http://www.efb-server.example/api/waypoints/";
		public const string AVPLAN_XML = "http://www.efb-server.example/ext/arinc.xml";
		public static int[] areaCodes = new int[]{20,21,22,24,30,40,41,43,44,45,50,51,52,53,60,61,62,63,64,65,66,68,69,70,80,83,84,85,86,87,88,98,99};
		public static string PACKAGE_NAME = "au.com.albenor.avplanlite";
		public const int PDF_CACHE_SECS = 86400;
		public const int WAYPOINTSYNCINTERVAL = 60000;
		/// <summary>
		/// Ring buffer of the last ten ground speeds; groundSpeedIndex is the slot the next sample
		/// overwrites.
		/// </summary>
		private static double[]		  _groundSpeedArray 	= new double[10];
		public const int XPLANE_PORT = 49002;
		public static NavDataObject selected_airport;
		public static bool m_connected = false;
		/// <summary>
		/// Scale factor read by dpToPx; stays 1 until some caller assigns the screen density, so
		/// all bitmap sizes below follow it.
		/// </summary>
		public static float DENSITY = 1f;
		static int groundSpeedIndex = 0;
		/// <summary>
		/// Progress bar of the most recent Decompress call, read by progressMethod; a second
		/// extraction replaces the first one's bar.
		/// </summary>
		static Android.Widget.ProgressBar _pb;
		public static string DropboxSyncKey = "YOUR_DROPBOX_APP_KEY";
		public static string DropboxSyncSecret = "YOUR_DROPBOX_APP_SECRET";
		public static string CONNECTEDBTDEVICENAME;
		// Message types sent from the BluetoothChatService Handler
		public const int MESSAGE_STATE_CHANGE = 1;
		public const int MESSAGE_READ = 2;
		public const int MESSAGE_WRITE = 3;
		public const int MESSAGE_DEVICE_NAME = 4;
		public const int MESSAGE_TOAST = 5;
		public const string TOAST = "toast";
		// Intent request codes
		public const int REQUEST_CONNECT_DEVICE = 1;
		public const int REQUEST_ENABLE_BT = 2;
		public const int MAPSEARCHTERMINAL = 3;
		public const int WAYPOINTSEARCH = 4;
		public const int OPENFLIGHTPLAN = 5;
		public const int INITAPP = 6;

		/// <summary>A server address: the setting (environment variable) EVVILIN_name where set, else the address as named.</summary>
		public static string ServerAddress(string name, string address)
		{
			return Environment.GetEnvironmentVariable("EVVILIN_" + name) ?? address;
		}

		/// <summary>
		/// Avoids a doubled brand: manufacturer "M" with model "M 5" gives "M 5", but model "Z5"
		/// gives "M_Z5". The prefix check ignores case.
		/// </summary>
		public static string GetDeviceName()
		{
			string manufacturer = Build.Manufacturer;
			string model = Build.Model;
			if (model.StartsWith(manufacturer, StringComparison.OrdinalIgnoreCase)) {
				return model;
			}
			return manufacturer + "_" + model;
		}

		/// <summary>
		/// Writes the sample into the current slot, then moves the index on, wrapping from 9 back
		/// to 0, so the eleventh sample overwrites the first.
		/// </summary>
		public static double AddGroundspeed(double groundSpeed)
		{
			_groundSpeedArray [groundSpeedIndex] = groundSpeed;
			if (++groundSpeedIndex>9)
				groundSpeedIndex = 0;
			// The returned average always includes the sample just added.
			return GetAvgGroundSpeed ();
		}

		public static bool readBoundsDone = false;
		public static List<DownloadSection> m_AreaListLow = new List<DownloadSection>();
		public static List<DownloadSection> m_AreaListHigh = new List<DownloadSection>();
		public static Dictionary<int,Android.Gms.Maps.Model.PolygonOptions> poly_optionsHigh = new Dictionary<int,Android.Gms.Maps.Model.PolygonOptions>();
		public static Dictionary<int,Android.Gms.Maps.Model.PolygonOptions> poly_optionsLow = new Dictionary<int,Android.Gms.Maps.Model.PolygonOptions>();

		/// <summary>
		/// Always divides by 10, so slots not yet filled count as zero: after three samples of 100
		/// the result is 30, not 100.
		/// </summary>
		public static double GetAvgGroundSpeed()
		{
			double avg = 0;
			foreach (double d in _groundSpeedArray)
				avg += d; 
			return avg/_groundSpeedArray.Length;
		}

		#region unit conversions
		/// <summary>
		/// Multiplies by 3.2808, so 100 m gives 328.08 ft; FeetToMeters divides by the same factor,
		/// so the two undo each other.
		/// </summary>
		public static double MetersToFeet(double meters)
		{
			return meters * 3.2808;
		}
		
		public static double FeetToMeters(double feet)
		{
			return feet / 3.2808;
		}
		
		/// <summary>
		/// Divides by 1853.184, so 1853.184 m gives exactly 1 NM.
		/// </summary>
		public static double MetersToNM(double meters)
		{
			return meters / 1853.184;
		}
		
		/// <summary>
		/// 10 m/s gives 19.43844 knots.
		/// </summary>
		public static double MetersPerSecondToKnots(double mps)
		{
			return mps * 1.943844;
		}
		#endregion
		
		/// <summary>
		/// Returns the digest as 32 lowercase hex characters, two per byte from the "x2" format.
		/// </summary>
		public static string ConvertStringtoMD5(string text)
		{
			MD5 md5 = MD5.Create();
			
			// Encoding.ASCII turns any non-ASCII character into '?', so two texts that differ only
			// in such characters hash the same.
			byte[] encodedBytes = System.Text.Encoding.ASCII.GetBytes(text);
			byte[] hashBytes = md5.ComputeHash(encodedBytes);
			
			StringBuilder strBuilder = new StringBuilder();
			for (int i = 0; i < hashBytes.Length; i++)
			{
				strBuilder.Append(hashBytes[i].ToString("x2"));
			}
			return strBuilder.ToString();
		}
		
		/// <summary>
		/// "showwwdata" wins outright; otherwise exactly one of the three regional flags must be
		/// set to pick that region. Two or more regional flags, or none, fall through to WorldWide:
		/// Australia plus New Zealand gives WorldWide.
		/// </summary>
		public static DataRegion getRegion()
		{
			if(getBoolSetting("showwwdata")) {
				return DataRegion.WorldWide;
			}
			else if(getBoolSetting("showausdata") && !getBoolSetting("shownzdata") && !getBoolSetting("showusdata")) {
				return DataRegion.Australia;
			} else if (getBoolSetting("shownzdata") && !getBoolSetting("showausdata") && !getBoolSetting("showusdata")) {
				return DataRegion.NewZealand;
			} else if (getBoolSetting("showusdata") && !getBoolSetting("shownzdata") && !getBoolSetting("showausdata")) {
				return DataRegion.USA;
			}
			
			return DataRegion.WorldWide;
		}
		
		/// <summary>
		/// Returns true only when online, the post succeeds and the reply text starts with "Y"; no
		/// connection, an exception or any other reply gives false.
		/// </summary>
		public static bool ResetPassword(string username)
		{
			if (CrossConnectivity.Current.IsConnected) {
				
				WebClient myWebClient = new WebClient();
				myWebClient.BaseAddress = AVPLAN_RESET_PASSWD_URL;
				
				NameValueCollection myNameValueCollection = new NameValueCollection();
				myNameValueCollection.Add("username", username);
				// The device's Android ID from UUID goes with each account request along with the
				// user's fields.
				myNameValueCollection.Add("udid", UUID());
				
				string responseText = "";
				try
				{
					byte[] responseArray = myWebClient.UploadValues(myWebClient.BaseAddress, myNameValueCollection);
					responseText = System.Text.Encoding.Default.GetString(responseArray);
				}
				catch (Exception e)
				{
					Log("Could not get login response from server..."+e.ToString(), "error");
					return false;
				}
				
				if (responseText.StartsWith("Y",StringComparison.Ordinal))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Follows the same post-and-"Y" rule as ResetPassword, sending the current and new
		/// password together.
		/// </summary>
		public static bool changePassword(string username, string password, string newPassword)
		{
			if (CrossConnectivity.Current.IsConnected) {
				
				WebClient myWebClient = new WebClient();
				myWebClient.BaseAddress = AVPLAN_CHANGE_PASSWD_URL;
				
				NameValueCollection myNameValueCollection = new NameValueCollection();
				myNameValueCollection.Add("username", username);
				myNameValueCollection.Add("password", password);
				myNameValueCollection.Add("newpassword", newPassword);
				myNameValueCollection.Add("udid", UUID());
				
				string responseText="";
				try
				{
					byte[] responseArray = myWebClient.UploadValues(myWebClient.BaseAddress, myNameValueCollection);
					responseText = System.Text.Encoding.Default.GetString(responseArray);
				}
				catch (Exception e)
				{
					Log("Could not get login response from server..."+e.ToString(), "error");

					return false;
				}
				
				if (responseText.StartsWith("Y",StringComparison.Ordinal))
				{
					return true;
				}
			}
			return false;
		}
		
		/// <summary>
		/// Unlike the other account calls it returns the server's reply text unchanged for the
		/// caller to read, or the markers "EXCEPTION" on a failed post and "NOINTERNET" when
		/// offline.
		/// </summary>
		public static string SignUpUser(string username, string password)
		{
			if (CrossConnectivity.Current.IsConnected) {

				WebClient myWebClient = new WebClient();
				myWebClient.BaseAddress = AVPLAN_ADD_USERNAME_URL;
				
				NameValueCollection myNameValueCollection = new NameValueCollection();
				myNameValueCollection.Add("username", username);
				myNameValueCollection.Add("password", password);
				myNameValueCollection.Add("udid", UUID());
				string responseText="";
				try
				{
					byte[] responseArray = myWebClient.UploadValues(myWebClient.BaseAddress, myNameValueCollection);
					responseText = System.Text.Encoding.Default.GetString(responseArray);
				}
				catch (Exception e)
				{
					Log("Could not get login response from server..."+e.ToString(), "error");
					return "EXCEPTION";
				}
				return responseText;
			}
			return "NOINTERNET";
		}
		
		/// <summary>
		/// Posts the credentials as form data and hands the reply to ParseSubscriptionResponse,
		/// which also replaces the stored Subscription rows. On no connection or any exception it
		/// returns an empty list and leaves the stored rows alone.
		/// </summary>
		public static async System.Threading.Tasks.Task<List<Subscription>> LoadAllUserSubscriptions(string username, string password)
		{
			List<Subscription> subscriptions;
			if (CrossConnectivity.Current.IsConnected) {
				List<KeyValuePair<string,string>> values = new List<KeyValuePair<string, string>>();
				values.Add(new KeyValuePair<string, string>("username",username));
				values.Add(new KeyValuePair<string, string>("password",password));
				
				string udid = UUID();
				// The udid field is sent only when an ID is available.
				if (udid != null)
					values.Add(new KeyValuePair<string, string>("udid",udid));
				
				HttpContent content = new FormUrlEncodedContent(values);
				HttpClient httpClient = new HttpClient();
				
				try {
					var response = await httpClient.PostAsync(AVPLAN_CHECK_SUBSCRIPTIONS,content);
					string responseText = await response.Content.ReadAsStringAsync();

					subscriptions = ParseSubscriptionResponse(responseText);
				}
				catch(Exception exc) {
					Log("Could not get user subscriptions from AlbeNor server","error");
					Log ("Exception: "+exc.ToString(),"error");
					Firebase.Crash.FirebaseCrash.Report(exc);
					Log("Not connected to internet, could not update subscriptions","info");
					return new List<Subscription> ();
				}
				return subscriptions;
			}
			Log("Not connected to internet, could not update subscriptions","info");
			return new List<Subscription> ();
		}

		/// <summary>
		/// Keeps only the subscriptions whose IsValid returns true; a failed or offline fetch gives
		/// an empty list here too.
		/// </summary>
		public static async System.Threading.Tasks.Task<List<Subscription>> LoadValidUserSubscriptions(string username, string password)
		{
			List<Subscription> validSubscriptions = new List<Subscription>();
			foreach (Subscription sub in await LoadAllUserSubscriptions(username,password)) {
				if(sub.IsValid())
					validSubscriptions.Add(sub);
			}
			return validSubscriptions;
		}

		/// <summary>
		/// Turns a reply of one "bundleID,purchaseDate" pair per line into Subscription objects,
		/// then overwrites every stored Subscription with them.
		/// </summary>
		public static List<Subscription> ParseSubscriptionResponse(string response) {
			char[] carriageReturn = new char[] { '\n' };
			char[] commaSep = new char[] { ',' };
			char[] dotSep = new char[] { '.' };

			List<Subscription> subscriptions = new List<Subscription>();

			// The reply must contain somewhere a run of word characters or dots, a comma and a
			// yyyy-mm-dd style date. If it doesn't, nothing is parsed and the database is not
			// touched, so the rows stored earlier stay.
			if (!System.Text.RegularExpressions.Regex.IsMatch(response, @"(\w|\.)*,\d{4}-\d{2}-\d{2}", System.Text.RegularExpressions.RegexOptions.IgnoreCase))
			{
				Log("Invalid subscription response", "warning");
				return subscriptions;
			}
			string[] responseArray = response.Split(carriageReturn);
			for(int i=0;i<responseArray.Length;i++) {
				if(!responseArray[i].Equals("")) {
					// Contains("") is always true, so with no saved "userEmail" the second test
					// lets every line through; with an email saved, lines that contain it are
					// skipped.
					if(!responseArray[i].Contains(Utils.getSetting("userEmail")) || Utils.getSetting("userEmail").Equals("")) {
						Subscription sub = new Subscription();
						string[] sub_array = responseArray[i].Split(commaSep);
						// Lines with more or fewer than one comma are dropped silently.
						if(sub_array.Length==2) {
							string bundleID = sub_array[0];
							string purchaseDateString = sub_array[1];
							// A date of "-1" marks an entry with no purchase, and it is left out
							// of the list.
							if(!purchaseDateString.Equals("-1")) {
								if(bundleID.StartsWith("au",StringComparison.Ordinal)) {
									string[] bundleIDSplit = bundleID.Split(dotSep);
									// IDs starting "au" use their fifth dot-separated part:
									// "au.x.y.z.pro" gives "pro", while "au.x.y" has too few parts
									// and gives "demo".
									sub.name = bundleIDSplit.Length>4?bundleIDSplit[4]:"demo";

								}
								else {
									// Other IDs keep their full text minus "1year": "charts1year"
									// gives "charts".
									string bundleName = bundleID.Replace("1year","");
                                    sub.name = bundleName;
								}
								sub.start_date = purchaseDateString;
                                subscriptions.Add(sub);
							}
						}
					}
				}
			}
			// Locking on the shared helper keeps the delete and re-insert together against other
			// code that locks the same object; the list is empty if every line was filtered out,
			// which leaves no stored subscriptions.
			lock (SettingsDBHelper.Instance) {
				SettingsDBHelper.Instance.DeleteAll<Subscription> ();
				SettingsDBHelper.Instance.Commit ();
				
				foreach (Subscription sub in subscriptions) {
					SettingsDBHelper.Instance.Insert (sub);
				}
			}
			return subscriptions;
		}
		
		/// <summary>
		/// Returns the Android ID from the secure settings; the Build.Device value read first plays
		/// no part in the result.
		/// </summary>
		public static string UUID()
		{
			string device_id = Build.Device;
			string android_id = Settings.Secure.GetString(Application.Context.ContentResolver, Settings.Secure.AndroidId);
			return android_id.ToString();
		}
		
		/// <summary>
		/// Each save opens the default shared preferences and commits synchronously, so the value
		/// can be read back as soon as the call returns.
		/// </summary>
		public static void saveSetting(string prefName, string prefValue)
		{
			ISharedPreferences prefs = PreferenceManager.GetDefaultSharedPreferences(Application.Context);
			ISharedPreferencesEditor editor = prefs.Edit ();
			editor.PutString (prefName, prefValue);
			editor.Commit ();
		}
		public static string getSetting(string prefName)
		{
			ISharedPreferences prefs = PreferenceManager.GetDefaultSharedPreferences(Application.Context);
			// A missing key reads as "", which callers such as ParseSubscriptionResponse and
			// UserLogIn treat as "not set".
			return prefs.GetString (prefName, "");
		}
		
		public static bool getBoolSetting(string prefName, bool defaultValue = false)
		{
			ISharedPreferences prefs = PreferenceManager.GetDefaultSharedPreferences(Application.Context);
			return prefs.GetBoolean (prefName, defaultValue);
		}
		
		public static int getIntSetting(string prefName)
		{
			ISharedPreferences prefs = PreferenceManager.GetDefaultSharedPreferences(Application.Context);
			// A missing key reads as -1, so a stored -1 and an absent key look the same.
			return prefs.GetInt (prefName, -1);
		}
		
		public static void saveSetting(string prefName, bool prefValue)
		{
			ISharedPreferences prefs = PreferenceManager.GetDefaultSharedPreferences(Application.Context);
			ISharedPreferencesEditor editor = prefs.Edit ();
			editor.PutBoolean (prefName, prefValue);
			editor.Commit ();
		}

		public static void saveSetting(string prefName, int prefValue)
		{
			ISharedPreferences prefs = PreferenceManager.GetDefaultSharedPreferences(Application.Context);
			ISharedPreferencesEditor editor = prefs.Edit ();
			editor.PutInt (prefName, prefValue);
			editor.Commit ();
		}
		
		/// <summary>
		/// Does nothing if the file is missing; otherwise opens it in MuPDFActivity through a file
		/// URI.
		/// </summary>
		public static void openPDF(string filePath, Context context)
		{
			Java.IO.File file = new Java.IO.File (filePath);
			
			if(file.Exists())
			{
				Android.Net.Uri path = Android.Net.Uri.FromFile(file);
				
				Intent intent = new Intent(context, typeof(MuPDFActivity));
				intent.SetAction(Android.Content.Intent.ActionView);
				intent.SetData(path);
				// NewTask is set because the context passed in need not be an Activity, and
				// Android needs this flag to start an activity from such a context.
				intent.SetFlags(ActivityFlags.NewTask);
				
				context.StartActivity(intent);
			}
		}
		
		/// <summary>
		/// Expects a reply like "Y,&lt;userID&gt;": success is decided by the first field alone,
		/// while any second field is saved as "userID" and passed to
		/// FireBaseDatabaseManager.setToken.
		/// </summary>
		public static async System.Threading.Tasks.Task<bool> UserLogIn(string username, string password, string udid)
		{
			if (CrossConnectivity.Current.IsConnected) {
				
				HttpClient httpClient = new HttpClient();
				System.Uri uri = new System.Uri(AVPLAN_VERIFYUSER_URL);
				
				List<KeyValuePair<string,string>> values = new List<KeyValuePair<string, string>>();
				values.Add(new KeyValuePair<string, string>("username",username));
				values.Add(new KeyValuePair<string, string>("password",password));
				
				if (udid != null)
					values.Add(new KeyValuePair<string, string>("udid",udid));
				
				string response = "";
				
				HttpContent content = new FormUrlEncodedContent(values);
				try {
					var httpresponse = await httpClient.PostAsync(uri,content);
					response = await httpresponse.Content.ReadAsStringAsync();
				}
				catch(Exception e) {
					Log ("Could not get login response from server..."+e.ToString(),"error");
					Firebase.Crash.FirebaseCrash.Report(e);
					Firebase.Crash.FirebaseCrash.Log("Error getting login response from server");
					return false;
				}

				FireBaseDatabaseManager FBManager = FireBaseDatabaseManager.GetInstance();
				string[] responseArray = response.Split(new char[]{','});
				// A reply with no comma clears the token with setToken(null), even when its first
				// field starts with "Y" and the call returns true.
				if (responseArray.Length>1) {
					saveSetting("userID",responseArray[1]);
					await FBManager.setToken(responseArray[1]);
				}
				else {
					await FBManager.setToken(null);
				}
				if ((responseArray.Length>0) && responseArray[0].StartsWith("Y",StringComparison.Ordinal))
				{
					return true;
				}
			} else {
				// Offline, the last saved user ID is reused to set the token, but the method still
				// returns false because no login took place.
				string userID = getSetting("userID");
				if (!userID.Equals("")) {
					await FireBaseDatabaseManager.GetInstance().setToken(userID);
				}
			}
			return false;
		}

		/// <summary>
		/// Checks run in order, so a URL containing both "sectional" and "enr_l" counts as
		/// Sectional. Anything unmatched is Other, returned as its int value.
		/// </summary>
		public static int GetChartTypeFromUrl(string url) {
			ChartType type = ChartType.Other;
			if (url.Contains("sectional"))
				type = ChartType.Sectional;
			else if (url.Contains("enr_l"))
				type = ChartType.EnRouteLo;
			else if (url.Contains("enr_h"))
				type = ChartType.EnRouteHi;
			return (int)type;
		}

		/// <summary>
		/// "dap" or "CAG" is tested first, so a URL containing both "/maps/" and "dap" is a Dap.
		/// The final "/data/" branch sets the same NavData that unmatched URLs already get.
		/// </summary>
		public static DownloadType GetDownloadTypeFromUrl(string url) {
			DownloadType type = DownloadType.NavData;
			if (url.Contains("dap") || url.Contains("CAG"))
				type = DownloadType.Dap;
			else if (url.Contains("/docs/") || url.Contains("/ersa"))
				type = DownloadType.Doc;
			else if (url.Contains("/maps/"))
				type = DownloadType.Map;
			else if (url.Contains("/terrain/"))
				type = DownloadType.Terrain;
			else if (url.Contains("/data/"))
				type = DownloadType.NavData;
			return type;
		}



		public static string GetLocalDirName(string url, DownloadType type) {
			string localDir = "";
			if (!url.StartsWith("http://",StringComparison.Ordinal) && !url.StartsWith("https://",StringComparison.Ordinal))
				url = url.Insert(0,"http://");
			System.Uri uri = new System.Uri(url.Trim());
			string dirString = uri.Segments[uri.Segments.Length-2].TrimEnd('/');
			switch (type) {
				case(DownloadType.Map):
					localDir = System.IO.Path.Combine(Utils.FILE_DIR, "maps", dirString);
					break;
				case(DownloadType.Dap):
					localDir = System.IO.Path.Combine(Utils.FILE_DIR, "charts",dirString);
					break;
				case(DownloadType.Doc):
					// Docs always go to one shared folder, whatever the URL's directory.
					localDir = System.IO.Path.Combine(Utils.FILE_DIR, "docs");
					break;
				case(DownloadType.Terrain):
					localDir = System.IO.Path.Combine(Utils.FILE_DIR, dirString);
					break;
				default:
					localDir = Utils.FILE_DIR;
					break;
			}

			Log ("Url: "+url,"info");
			Log ("Local Dir Name: "+ localDir,"info");
			return localDir;
		}

		/// <summary>
		/// download_type is stored as a number and cast to DownloadType here, so it must hold one
		/// of that enum's values.
		/// </summary>
		public static string GetLocalDirName(MapDataDownload download) {
			return GetLocalDirName(download.url, (DownloadType)download.download_type);
		}

		/// <summary>
		/// The file name is taken from the URL as passed in, while the folder comes from
		/// GetLocalDirName's rules.
		/// </summary>
		public static string GetLocalFilename(string url, DownloadType type) {
			string file_name = System.IO.Path.GetFileName (url);
			return System.IO.Path.Combine (GetLocalDirName (url, type), file_name);
		}


		/// <summary>
		/// Only names ending in "zip" are extracted; anything else returns false. The archive is
		/// checked with ZipEntriesStayInFolder before any entry is written, and every exception
		/// becomes a false result.
		/// </summary>
		public static async Task<bool> Decompress(string tarFileName, string destFolder, ProgressBar pb) {
			_pb = pb;
			bool retVal = false;
			if (tarFileName.StartsWith("file://", StringComparison.Ordinal)) {
				tarFileName = tarFileName.Remove(0, 7);
			}
			Log("Extracting "+tarFileName+" to: "+destFolder, "info");
			
			try
			{	
				if (tarFileName.EndsWith("zip", StringComparison.Ordinal))
				{
					if (!ZipEntriesStayInFolder(tarFileName, destFolder)) {
						Log ("Decompress: archive entry points outside "+destFolder, "error");
						return false;
					}
					FastZipEvents evts = new FastZipEvents();
					evts.Progress = new ProgressHandler(progressMethod);
					FastZip fastZip = new FastZip(evts);
					// Extraction runs on the thread pool, and ConfigureAwait(false) means the code
					// after it also continues off the caller's context.
					await Task.Run(() =>
						fastZip.ExtractZip(tarFileName, destFolder,null)               	
					).ConfigureAwait(false);
					retVal = true;
				}
				else
				{
					Log ("Decompress: unexpected format","warning");
				}
			}
			catch (Exception e)
			{
				Log ("Error unpacking "+tarFileName+" : "+e, "error");
				Firebase.Crash.FirebaseCrash.Report(e);
				retVal = false;

			}
			return retVal;
		}
		
		/// <summary>
		/// Turns each entry name into a full path under the destination and rejects the archive if
		/// any path lands outside it. With destination "/d/x", the entry "../y" resolves to "/d/y",
		/// which neither equals "/d/x" nor starts with "/d/x/", so the result is false.
		/// </summary>
		private static bool ZipEntriesStayInFolder(string zipFileName, string destFolder)
		{
			// An empty destination is measured against the current directory.
			string baseDir = string.IsNullOrEmpty(destFolder) ? System.IO.Directory.GetCurrentDirectory() : System.IO.Path.GetFullPath(destFolder);
			string baseRoot = baseDir.TrimEnd(System.IO.Path.DirectorySeparatorChar, System.IO.Path.AltDirectorySeparatorChar);
			// Comparing against the root plus a separator stops a sibling such as "/d/xy" from
			// passing as inside "/d/x".
			string basePrefix = baseRoot + System.IO.Path.DirectorySeparatorChar;
			using (ZipFile zipFile = new ZipFile(zipFileName)) {
				foreach (ZipEntry entry in zipFile) {
					string target = System.IO.Path.GetFullPath(System.IO.Path.Combine(basePrefix, entry.Name));
					string targetRoot = target.TrimEnd(System.IO.Path.DirectorySeparatorChar, System.IO.Path.AltDirectorySeparatorChar);
					// An entry that resolves to the root itself, such as a "./" directory entry,
					// is allowed.
					if (!targetRoot.Equals(baseRoot, StringComparison.Ordinal) && !target.StartsWith(basePrefix, StringComparison.Ordinal))
						return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Receives FastZip's progress events and copies the percentage to whichever bar Decompress
		/// stored last, if any.
		/// </summary>
		private static void progressMethod(object sender, ProgressEventArgs args)
		{
			if (_pb != null) {
				_pb.Progress = (int)args.PercentComplete;
			}
		}
		
		public static void Log(string message, string logType = "info")
		{
		}
		
		/// <summary>
		/// When the file already exists and was modified less than PDF_CACHE_SECS (one day) ago,
		/// the callback gets the cached path at once and nothing is downloaded. Otherwise the
		/// download starts and the callback runs from the completion event. The returned Task
		/// finishes once the download has started, not when the file is ready.
		/// </summary>
		public static async Task FileDownloader(string url, string filename, Action<String> callback)
		{
			WebClient client = new WebClient();
			
			if (!url.StartsWith("http://") && !url.StartsWith("https://")) {
				url = url.Insert(0,"http://");
			}

			try
			{
				System.Uri uri = new System.Uri(url);
				string localPath = System.IO.Path.Combine(FILE_DIR, filename);

				Java.IO.File file = new Java.IO.File (localPath);
				if(file.Exists())
				{
					//check to see if date is less than 24hrs
					long unixTimestamp = (long)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds;
					// LastModified is in milliseconds, so it is divided by 1000 to match the
					// seconds count above.
					long localTimestamp = file.LastModified()/1000;
					// Example: a file written 3600 s ago passes the 86400 s test and is reused.
					if(unixTimestamp-localTimestamp<PDF_CACHE_SECS) {
						Log ("PDF File exists: "+localPath, "info");
						callback(localPath);
						return;
					}
				}

				// A failed or cancelled download gives the callback no path.
				client.DownloadFileCompleted += delegate(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
				{
					callback(e.Error == null && !e.Cancelled ? localPath : null);
				};
				client.DownloadFileAsync (uri, localPath);
			}
			catch(Exception updateEx)
			{
				Log ("Filedownloader.Could not download file: "+url, "info");
				Log ("Error: "+updateEx, "info");
				Firebase.Crash.FirebaseCrash.Report(updateEx);
				// A bad URI or a failure while starting the download also reaches the callback, as
				// null.
				callback(null);
			}
			
		}

		/// <summary>
		/// Blocking download to the exact path given, not under FILE_DIR; returns that path, or ""
		/// on any failure.
		/// </summary>
		public static string DownloadFile(string url, string filename) {
			WebClient client = new WebClient();
			
			try
			{
				System.Uri uri = new System.Uri(url);
				client.DownloadFile(uri, filename);
				
			} 
			catch(Exception updateEx)
			{
				Firebase.Crash.FirebaseCrash.Report(updateEx);
				Log ("Could not download file: "+updateEx, "error");
				return "";
			} 
			return filename;

		}
		
		#region Calculations
		public static double ToDegrees(double radians)
		{
			return radians * 180 / System.Math.PI;
		}
		
		/// <summary>
		/// Adding 360 before the modulo maps negative angles into range: -π/2 gives -90, then 270.
		/// </summary>
		public static double ToBearing(double radians)
		{
			return (ToDegrees(radians) + 360) % 360;
		}
		
		/// <summary>
		/// Wraps only once: 350 + 20 gives 10 and 10 + (-30) gives 340, so the result lies in [0,
		/// 360) as long as the raw sum is between -360 and 720.
		/// </summary>
		public static float addHeadings(float heading1, float heading2)
		{
			float added = heading1 + heading2;
			if (added >= 360)
				added -= 360;
			if (added < 0)
				added = 360 + added;
			return added; 
		}

		#endregion


		/// <summary>
		/// Returns two strings: day and time in UTC, and how far that time is from now. Each
		/// overlay type packs its timestamp in a fixed layout, so a string that doesn't match it
		/// throws on Substring or Parse.
		/// </summary>
		public static List<string> getDynamicOverlayTimeStrings(DynamicOverlay currentOverlay, string timeString) {
			List<string> stringArray = new List<string>();
			int year=0,month=0,day=0,hour=0,min=0;
			switch (currentOverlay) {
			case (DynamicOverlay.WeatherRadar):
				// Radar layout: year at 0, month at 4, day at 6, then position 8 is skipped and
				// hour and minute are read at 9 and 11.
				year = Int32.Parse(timeString.Substring(0, 4));
				month = Int32.Parse(timeString.Substring(4, 2));
				day = Int32.Parse(timeString.Substring(6, 2));
				hour = Int32.Parse(timeString.Substring(9, 2));
				min = Int32.Parse(timeString.Substring(11, 2));
				break;
			case (DynamicOverlay.SurfacePressure):
			case (DynamicOverlay.FreezingLevel):
				// Pressure and freezing-level names drop everything up to the first '_' and carry
				// no minutes, so min stays 0.
				timeString = timeString.Substring(timeString.IndexOf('_')+1);
				year = Int32.Parse(timeString.Substring(0, 4));
				month = Int32.Parse(timeString.Substring(4, 2));
				day = Int32.Parse(timeString.Substring(6, 2));
				hour = Int32.Parse(timeString.Substring(8, 2));
				min = 0;
				break;
			case (DynamicOverlay.InfraRedSatellite):
			case (DynamicOverlay.SatelliteDerivedRainRadar):
				// Satellite layout has one-character separators, so each field begins one position
				// later than in the radar layout.
				year = Int32.Parse(timeString.Substring(0, 4));
				month = Int32.Parse(timeString.Substring(5, 2));
				day = Int32.Parse(timeString.Substring(8, 2));
				hour = Int32.Parse(timeString.Substring(11, 2));
				min = Int32.Parse(timeString.Substring(14, 2));
				break;
			}
			// The parsed time is compared with UtcNow, so it is treated as UTC.
			DateTime overlayTime = new DateTime(year, month, day, hour, min, 0);
			TimeSpan diff =  DateTime.UtcNow-overlayTime;
			string timeStringFirst = String.Format("{0:00} {1:00}:{2:00} UTC", day, hour, min);
			string timeStringSecond;
			// Thresholds: more than an hour ahead shows hours, e.g. "2.5 hours from now"; up to an
			// hour ahead or behind shows whole minutes, e.g. -30 min gives "30 minutes from now";
			// older shows hours, e.g. 90 min gives "1.5 hours ago".
			if(diff<TimeSpan.FromHours(-1)) 
				timeStringSecond = String.Format("{0:0.0} hours from now",System.Math.Abs(diff.TotalHours));
			else if(diff<TimeSpan.FromHours(0)) 
				timeStringSecond = String.Format("{0} minutes from now",System.Math.Abs(System.Math.Truncate(diff.TotalMinutes)));
			else if(diff<TimeSpan.FromHours(1)) 
				timeStringSecond = String.Format("{0} minutes ago",System.Math.Truncate(diff.TotalMinutes));
			else
				timeStringSecond = String.Format("{0:0.0} hours ago",diff.TotalHours);
			stringArray.Add(timeStringFirst);
			stringArray.Add(timeStringSecond);
			return stringArray;
		}

		/// <summary>
		/// Draws an arrow-shaped label with bearing and distance. At DENSITY 1 the outline runs
		/// (16,2) → (120,2) → (140,16) → (120,32) → (16,32) and back, so the point is at the right,
		/// and the bitmap is 4 px larger than the outline each way.
		/// </summary>
		public static Bitmap generateRocketbox(string bearingStr, string distance, bool inverted) {
			int width = dpToPx(140);
			int main_width = dpToPx(120);
			int height = dpToPx(32);
			int start_padding = dpToPx(16);
			int top_padding = dpToPx(2);
			Bitmap bmp = Bitmap.CreateBitmap(width+4, height+4,Bitmap.Config.Argb8888);
			Canvas canvas = new Canvas(bmp);
			float textSize = dpToPx(16);
			Paint maskPaint = new Paint(){ AntiAlias = true, Color = Color.Cyan,TextSize = textSize};

			Paint pathPaint = new Paint();
			pathPaint.SetStyle(Paint.Style.Stroke);
			pathPaint.StrokeWidth = dpToPx(2);
			pathPaint.AntiAlias = true;
			pathPaint.Color = Color.Magenta;

			Paint textPaint = new Paint();
			textPaint.SetStyle(Paint.Style.FillAndStroke);
			textPaint.AntiAlias = true;
			textPaint.Color = Color.Black;
			textPaint.TextSize = textSize;

			Android.Graphics.Path path = new Android.Graphics.Path();

			path.MoveTo(start_padding, top_padding);
			path.LineTo(main_width, top_padding);
			path.LineTo(width, start_padding);
			path.LineTo(main_width, height);
			path.LineTo(start_padding, height);
			path.LineTo(start_padding,top_padding);

			// The path is drawn twice: first filled with the cyan mask paint, then outlined in
			// magenta on top.
			canvas.DrawPath (path, maskPaint);
			canvas.DrawPath (path, pathPaint);
			canvas.Save ();
			string displayString = bearingStr + "°/ ";
			displayString += distance + " nm";
			if (inverted) {
				// Rotating 180° about the origin flips the axes, so text drawn at (-115, -12) dp
				// appears upside down at about (115, 12) dp, inside the bitmap.
				canvas.Rotate (180);
				canvas.DrawText(displayString,-(dpToPx(115)),-(dpToPx(12)), textPaint);
			}
			else
				canvas.DrawText(displayString,dpToPx(25),dpToPx(22), textPaint);
			return bmp;
		}

		/// <summary>
		/// Example: with DENSITY 2 and 16 dp, 32.0 rounds to 32 px.
		/// </summary>
		static int dpToPx(int dp)
		{
			return (int)System.Math.Round((double)(dp * DENSITY));
		}

		/// <summary>
		/// Black rounded 24×20 dp badge with the text in white; only the exact text "3" is moved
		/// right to x = 8 dp, and every other text starts at 4 dp.
		/// </summary>
		public static Bitmap GenerateDistanceRingLabel(string distanceText) {
			Bitmap bmp = Bitmap.CreateBitmap(dpToPx(24), dpToPx(20), Bitmap.Config.Argb8888);
			Canvas canvas = new Canvas (bmp);
			Paint paint = new Paint();
			paint.SetStyle(Paint.Style.FillAndStroke);
			paint.StrokeWidth = dpToPx(1);
			paint.AntiAlias = true;
			paint.Color = Color.Black;
			RectF rect = new RectF(0, 0, dpToPx(24), dpToPx(20));
			canvas.DrawRoundRect(rect, dpToPx(8), dpToPx(8), paint);
			canvas.Save ();

			float textSize = dpToPx(14);
			Paint textPaint = new Paint();
			textPaint.SetStyle(Paint.Style.FillAndStroke);
			textPaint.AntiAlias = true;
			textPaint.Color = Color.White;
			textPaint.TextSize = textSize;
			float x_cord = dpToPx(4);
			float y_cord = dpToPx(15);
			if (distanceText.Equals ("3"))
				x_cord = dpToPx(8);
			canvas.DrawText (distanceText, x_cord, y_cord, textPaint);
			return bmp;
		}

		/// <summary>
		/// Distance in metres from p to the great-circle segment v–w. It converts the points to
		/// Android Location objects for DistanceTo and BearingTo, then uses a spherical cross-track
		/// formula with the earth radius from US.Sollanex.ME.Math.
		/// </summary>
		public static double DistancePointToLine(US.Sollanex.ME.Location p, US.Sollanex.ME.Location v, US.Sollanex.ME.Location w) {
			Android.Locations.Location thePoint = new Android.Locations.Location("");
			Android.Locations.Location theStartPoint = new Android.Locations.Location("");
			Android.Locations.Location theEndPoint = new Android.Locations.Location("");

			thePoint.Latitude = p.Latitude;
			thePoint.Longitude = p.Longitude;
			theStartPoint.Latitude = v.Latitude;
			theStartPoint.Longitude = v.Longitude;
			theEndPoint.Latitude = w.Latitude;
			theEndPoint.Longitude = w.Longitude;

			float dist = theStartPoint.DistanceTo(thePoint);
			double bearingToPoint = US.Sollanex.ME.Math.ToRadians(theStartPoint.BearingTo(thePoint));
			double bearingAlongLine = US.Sollanex.ME.Math.ToRadians(theStartPoint.BearingTo(theEndPoint));
			// Cross-track distance: asin(sin(d/R) · sin(bearing to p − bearing of the line)) · R,
			// signed by which side of the line p lies on.
			double crossTrackDistance = (System.Math.Asin(System.Math.Sin(dist / US.Sollanex.ME.Math.EarthRadiusInMeters) * System.Math.Sin(bearingToPoint - bearingAlongLine)) * US.Sollanex.ME.Math.EarthRadiusInMeters);

			// The acos term is the along-track distance from v. If it is longer than the segment,
			// the nearest point lies past w, so the distance to w is returned.
			if (System.Math.Acos(System.Math.Cos(dist / US.Sollanex.ME.Math.EarthRadiusInMeters) / System.Math.Cos(crossTrackDistance / US.Sollanex.ME.Math.EarthRadiusInMeters)) * US.Sollanex.ME.Math.EarthRadiusInMeters > theStartPoint.DistanceTo(theEndPoint)) {

				return System.Math.Abs(theEndPoint.DistanceTo(thePoint));
			}
			else {
				// Otherwise the same test is repeated from w towards v, so a point lying past v
				// gives the distance to v.
				float dist2 = theEndPoint.DistanceTo(thePoint);
				bearingToPoint = US.Sollanex.ME.Math.ToRadians(theEndPoint.BearingTo(thePoint));
				bearingAlongLine = US.Sollanex.ME.Math.ToRadians(theEndPoint.BearingTo(theStartPoint));
				crossTrackDistance = (System.Math.Asin(System.Math.Sin(dist2 / US.Sollanex.ME.Math.EarthRadiusInMeters) * System.Math.Sin(bearingToPoint - bearingAlongLine)) * US.Sollanex.ME.Math.EarthRadiusInMeters);
				if (System.Math.Acos(System.Math.Cos(dist2 / US.Sollanex.ME.Math.EarthRadiusInMeters) / System.Math.Cos(crossTrackDistance / US.Sollanex.ME.Math.EarthRadiusInMeters)) * US.Sollanex.ME.Math.EarthRadiusInMeters > theEndPoint.DistanceTo(theStartPoint)) {
					return System.Math.Abs(theStartPoint.DistanceTo(thePoint));
				}
				else {
					// Only when both along-track tests stay within the segment is the
					// perpendicular cross-track distance used, as a positive value.
					return System.Math.Abs(crossTrackDistance);
				}
			}
		}

		/// <summary>
		/// Counter for the fallback ID path, starting at 1 so no generated ID is 0.
		/// </summary>
		static AtomicInteger sNextGeneratedId = new AtomicInteger(1);

		/// <summary>
		/// On API 17 and above the platform's own generator is used; below that a compare-and-set
		/// loop on sNextGeneratedId hands out 1, 2, 3 … without duplicates across threads.
		/// </summary>
		public static int GenerateViewId() {
			if ((int)Build.VERSION.SdkInt >= 17) {
				return Android.Views.View.GenerateViewId();
			} else {
				while (true) {
					int result = sNextGeneratedId.Get();
					int newValue = result + 1;
					if (newValue > 0x00FFFFFF) newValue = 1; // Roll over to 1, not 0.
					// If another thread changed the counter between Get and CompareAndSet, the
					// swap fails and the loop reads the counter again.
					if (sNextGeneratedId.CompareAndSet(result, newValue)) {
						return result;
					}
				}
			}
		}

		/// <summary>
		/// Reads a two-line server reply: the current navdata cycle, then an optional next cycle,
		/// each split into at most five comma fields with the URL last. It queues downloads by
		/// adding DatabaseManager records with status "currentDownloading" or "nextDownloading".
		/// The first line must have five fields or indexing field 4 throws.
		/// </summary>
		public static void ParseDatabaseStringResponse(string responseText, bool currentDBOnly = false, bool reDownload = false) {
			if (responseText.Equals ("")) {
				return;
			}
			string[] responseLines = responseText.Split(new char[]{'\n'});
			if (responseLines.Length<2) {
				// A reply with no second line is padded with "" so that the next-cycle logic below
				// sees "nothing available".
				Array.Resize(ref responseLines, 2);
				responseLines[1] = ""; //set nextdb to empty string if no next available from server
			}
			Log ("ParseDatabaseStringResponse; currentDB = " + responseLines [0],"info");
			Log ("ParseDatabaseStringResponse; nextDB = " + responseLines [1],"info");
			// Limiting the split to 5 keeps any commas inside the URL within the last field.
			string[] currentDBStringArray = responseLines [0].Split (new char[]{ ',' }, 5);
			string[] nextDBStringArray = responseLines [1].Split (new char[]{ ',' }, 5);
			Database currentDB = DatabaseManager.GetDatabase ("current");
			string url = currentDBStringArray [4].TrimEnd('\n');
			if(currentDB!=null)
				Log ("currentDB.url = " + currentDB.Url,"info");
			//check if currentDB is the correct version
			if (((currentDB==null ||(!currentDB.Url.Equals(getLocalisedNavDataUrl(url)))) || reDownload) && DatabaseManager.GetAllDatabases("currentDownloading").Count==0) {
				Database newCurrentDB = new Database (currentDBStringArray, "currentDownloading");
				DatabaseManager.AddDBToDatabase (newCurrentDB);
			} 

			if (currentDBOnly)
				return;

			// Any pending next download makes the method stop here, so the next cycle is not
			// compared again until it finishes.
			if (DatabaseManager.GetAllDatabases ("nextDownloading").Count>0) { //still downloading
				return;
			}
			//check if nextDB is valid version
			Database nextDB = DatabaseManager.GetDatabase ("next");
			// An empty or short next line splits into fewer than five fields, so it falls to the
			// expiry branch below.
			if (nextDBStringArray.Length.Equals(5)) {
				//check if local nextDB has left the cycle date
				if (nextDB!=null) {
					url = nextDBStringArray [4].TrimEnd('\n');
					if (!nextDB.Url.Equals (getLocalisedNavDataUrl(url))) { //nextdb is different to what we have so update
						Log("New nextDB version available","info");
						// The old next DB is marked expired before its replacement is queued.
						nextDB.Status = "expired";
						DatabaseManager.UpdateDBInfo (nextDB);
						Database newNextDB = new Database (nextDBStringArray, "nextDownloading");
						DatabaseManager.AddDBToDatabase (newNextDB);
					} //else nextDB is same as what server has, so we're ok
				} else { //no nextDB locally so download from server
					Database newNextDB = new Database (nextDBStringArray, "nextDownloading");
					DatabaseManager.AddDBToDatabase (newNextDB);
				}
			} else { //nothing to download from server, set status as expired
				// When the server offers no next cycle, the local next DB is marked expired.
				if (nextDB != null) {
					nextDB.Status = "expired";
					DatabaseManager.UpdateDBInfo(nextDB);
					Log ("Found local nextdb but not one available from the server.","info");
				}
			}
		}

		/// <summary>
		/// Returns numberOfCoordinates points at fractions (i+1)/n of the leg from
		/// US.Sollanex.ME.Math.PointBetween. For n = 10 these are 0.1 … 1.0, so the start point is
		/// left out and the last entry is the end point.
		/// </summary>
		public static US.Sollanex.ME.Location[] getRouteLegCoordinates(US.Sollanex.ME.Location startPoint, US.Sollanex.ME.Location endPoint, int numberOfCoordinates=10) {
			US.Sollanex.ME.Location[] locs = new US.Sollanex.ME.Location[numberOfCoordinates];
			// Longitude is passed as X and latitude as Y, and both go through float, so precision
			// drops below double.
			PointF startPointF = new PointF((float)startPoint.Longitude,(float)startPoint.Latitude);
			PointF endPointF = new PointF((float)endPoint.Longitude,(float)endPoint.Latitude);
			for (int i=0;i<numberOfCoordinates;i++) {
				PointF pointBetween = US.Sollanex.ME.Math.PointBetween(startPointF, endPointF,(float)(i+1)/numberOfCoordinates);
				US.Sollanex.ME.Location newLoc = new US.Sollanex.ME.Location(pointBetween.Y,pointBetween.X);
				locs[i]=newLoc;
			}
			return locs;
		}

		public static String getLocalisedNavDataUrl(string url) {
			string newURL = url;
			// URLs that already contain a region folder come back unchanged, so running the method
			// twice does not add a second folder.
			if (url.Contains ("KZZZ") || url.Contains ("YMMM") || url.Contains ("NZZZ")) {
				return url;
			}
			bool au = getBoolSetting ("showausdata");
			bool us = getBoolSetting ("showusdata");
			bool nz = getBoolSetting ("shownzdata");
			bool ww = getBoolSetting ("showwwdata");

			if (au && !nz && !us && !ww) {
				newURL = url.Insert (url.LastIndexOf ('/'), "/YMMM");
			} else if (!au && nz && !us && !ww) {
				newURL = url.Insert (url.LastIndexOf ('/'), "/NZZZ");
			} else if (!au && !nz && us && !ww) {
				newURL = url.Insert (url.LastIndexOf ('/'), "/KZZZ");
			}

			return newURL;
		}
 }
}
