/*
 * Runs the settings screen built from the preferences resource. OnCreate fills in summaries,
 * titles and icons from the current settings and wires click handlers for track export, data
 * deletion, NavData re-download and a support report. While resumed, the fragment listens to the
 * default shared preferences and refreshes the icon, the ring-width summary or the registration
 * title when those keys change. Track export builds a GPX document from the stored track points on
 * a background task and hands the saved file to an email chooser through a FileProvider URI.
 * NavData re-download fetches version information, then queues a download for each pending current
 * or next database.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using System.Xml;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Preferences;
using Android.Widget;
using SydeRo;
using Firebase.Crash;
using Java.IO;
using Java.Lang;

namespace evvilin
{
    [Android.Runtime.Register("evvilin.UserSettingsFragment")]
    public class UserSettingsFragment : PreferenceFragment, ISharedPreferencesOnSharedPreferenceChangeListener
    {
        /// <summary>
        /// Bound to the main looper at the end of OnCreate. DownloadNavData posts its error dialog
        /// through it, so the dialog is shown on the UI thread wherever the failure was caught.
        /// </summary>
        private Android.OS.Handler m_handler;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // This must run before the FindPreference calls below, which look up keys in the
            // hierarchy it inflates.
            AddPreferencesFromResource(Resource.Layout.preferences);

            //Display SIM IP
            Preference simIP = FindPreference("simInterface");
            Android.Net.Wifi.WifiManager wm = (Android.Net.Wifi.WifiManager)Android.App.Application.Context.GetSystemService(Android.App.Application.WifiService);
            long intaddr = wm.ConnectionInfo.IpAddress;
            string ipaddr = string.Format("{0:D}.{1:D}.{2:D}.{3:D}", intaddr & 0xff, (intaddr >> 8) & 0xff, (intaddr >> 16) & 0xff, (intaddr >> 24) & 0xff);
            simIP.Summary = ipaddr;

            //Aircraft Icon
            Preference icon = FindPreference("aircraftIcon");
            // The drawable name is the stored icon setting with "1" appended; a setting of "plane"
            // looks up drawable "plane1". GetIdentifier returns 0 when no such drawable exists.
            icon.SetIcon(this.Resources.GetIdentifier(SydeRo.Utils.getSetting("aircraftIcon") + "1", "drawable", this.Activity.PackageName));

            //FentaDex Live
            icon = FindPreference("fentadexLive");
            icon.SetSummary(Resource.String.avplanlive_description);

            //Distance Ring Width
            ListPreference ringWidth = (ListPreference)FindPreference("distanceRingWidth");
            // ListPreference.Value is the stored entry value, not its display label.
            // OnSharedPreferenceChanged repeats this when the value changes.
            ringWidth.Summary = ringWidth.Value;

            //Aircraft Registration
            EditTextPreference aircraftRegEditor = (EditTextPreference)FindPreference("AircraftRegistration");
            // The title shows the stored registration in place of a fixed label.
            // OnSharedPreferenceChanged keeps it in step after edits.
            aircraftRegEditor.Title = SydeRo.Utils.getSetting("AircraftRegistration");

            // Export Track Log
            FindPreference("exportTrack").PreferenceClick += (a, e) =>
            {
                // Export only starts when at least one track point exists; otherwise a toast is
                // shown and no file is written.
                if (SydeRo.DatabaseManager.GetTrackPoints().Count != 0)
                {
                    // GPX building and saving run on a thread-pool task, so the click handler
                    // returns at once.
                    Task.Run(() =>
                    {
                        generateAndSendTrackLog();
                    });
                }
                else
                {
                    Toast.MakeText(Activity, "No trackpoints saved...", ToastLength.Long).Show();
                }
            };

            //Delete old data
            FindPreference("DeleteOldData").PreferenceClick += (a, e) =>
            {
                // Nothing is deleted until the positive button is pressed; Cancel and dismissing
                // the dialog do nothing.
                Android.App.AlertDialog.Builder alert = new Android.App.AlertDialog.Builder(Activity);
                alert.SetTitle("Are you sure?");
                alert.SetMessage("This will delete all expired data (forecasts, notams etc)");
                alert.SetPositiveButton("Delete", (senderAlert, args) =>
                {
                    SydeRo.DatabaseManager.DeleteOldData();
                });
                alert.SetNegativeButton("Cancel", (senderAlert, args) => { });
                alert.Show();
            };

            //Download NavData
            FindPreference("DownloadNavData").PreferenceClick += (a, e) =>
            {
                Android.App.AlertDialog.Builder alert = new Android.App.AlertDialog.Builder(Activity);
                alert.SetTitle("Are you sure?");
                alert.SetMessage("This will redownload and update the NavData");
                alert.SetPositiveButton("Update", (senderAlert, args) =>
                {
                    // DownloadNavData is async and its task is not awaited here, so the dialog
                    // closes while the version request is still running. Errors are handled inside
                    // that method.
                    DownloadNavData();
                });
                alert.SetNegativeButton("Cancel", (senderAlert, args) => { });
                alert.Show();

            };


            //Delete Forecasts
            FindPreference("DeleteForecasts").PreferenceClick += (a, e) =>
            {
                Android.App.AlertDialog.Builder alert = new Android.App.AlertDialog.Builder(Activity);
                alert.SetTitle("Are you sure?");
                alert.SetMessage("This will delete all (expired and current) forecasts");
                alert.SetPositiveButton("Delete", (senderAlert, args) =>
                {
                    SydeRo.DatabaseManager.DeleteForecasts();
                });
                alert.SetNegativeButton("Cancel", (senderAlert, args) => { });
                alert.Show();
            };

            //Send Report
            FindPreference("SendReport").PreferenceClick += async (a, e) =>
            {
                // The handler is async so the subscription list can be awaited before the intent
                // is built. The click returns at the first await.
                var intent = new Intent(Android.Content.Intent.ActionSend);

                string username =  SydeRo.Utils.getSetting("userEmail");
                string udid = SydeRo.Utils.UUID();
                string device = SydeRo.Utils.GetDeviceName();
                string androidVersion = Build.VERSION.Release.ToString();

                Database currentNavDataDB = SydeRo.DatabaseManager.GetDatabase("current");
                string currentNavdata = currentNavDataDB.Name + "-" + currentNavDataDB.Version;
                Database nextNavDataDB = SydeRo.DatabaseManager.GetDatabase("next");
                string nextNavdata = "";
                // The current entry is used directly, while a missing next entry leaves the Next
                // NavData line of the report empty.
                if (nextNavDataDB != null)
                {
                    nextNavdata = nextNavDataDB.Name + "-" + nextNavDataDB.Version;
                }

                var subscriptionsString = new System.Text.StringBuilder();
                var subscriptions = await new SydeRo.SubscriptionManager().GetAllLocalSubscriptions();
                foreach (var sub in subscriptions)
                {
                    string translatedSubName = sub.name;
                    // Each subscription name is lowercased and looked up as a string resource;
                    // GetIdentifier returns 0 when none exists, so the raw name is kept. A
                    // subscription named "Charts" uses string resource "charts" if present, giving
                    // a line like "Charts ( start date )".
                    int localisedStringID = Resources.GetIdentifier(sub.name.ToLower(), "string", Activity.PackageName);
                    if (localisedStringID > 0)
                        translatedSubName = GetString(localisedStringID);
                    subscriptionsString.Append(translatedSubName);
                    subscriptionsString.Append(" ( ");
                    subscriptionsString.Append(sub.start_date);
                    subscriptionsString.Append(" )\n");
                }

                intent.SetType("text/html");
                intent.PutExtra(Android.Content.Intent.ExtraEmail, new string[] { "support@flightplanner.example" });
                intent.PutExtra(Android.Content.Intent.ExtraSubject, "FentaDex Lite for Android Report");
                intent.PutExtra(Android.Content.Intent.ExtraText, string.Format("\nUsername: {0}\nUdid: {1}\nDevice: {2}\nAndroid version: {3}\nCurrent NavData: {4}\nNext NavData: {5}\n\nSubscriptions:\n{6}", username, udid, device, androidVersion, currentNavdata, nextNavdata, subscriptionsString.ToString()));

                // CreateChooser shows the app picker each time instead of using a remembered
                // default.
                StartActivity(Android.Content.Intent.CreateChooser(intent, "Send Email"));
            };


            //Delete Track
            FindPreference("clearTrack").PreferenceClick += (a, e) =>
            {
                Android.App.AlertDialog.Builder alert = new Android.App.AlertDialog.Builder(Activity);
                alert.SetTitle("Delete Track");
                alert.SetPositiveButton("Delete", (senderAlert, args) =>
                {
                    SydeRo.DatabaseManager.DeleteTrack();
                    // TrackCleared is saved only after Delete is confirmed and the track is
                    // deleted.
                    SydeRo.Utils.saveSetting("TrackCleared", true);
                });
                alert.SetNegativeButton("Cancel", (senderAlert, args) => { });
                alert.Show();
            };

            m_handler = new Android.OS.Handler(Android.OS.Looper.MainLooper);
        }

        public override void OnResume()
        {
            base.OnResume();
            // The listener is registered in OnResume and removed in OnPause, so the callback only
            // fires while the screen is in the foreground.
            PreferenceManager.GetDefaultSharedPreferences(this.Activity.BaseContext).RegisterOnSharedPreferenceChangeListener(this);
        }

        public override void OnPause()
        {
            base.OnPause();
            PreferenceManager.GetDefaultSharedPreferences(this.Activity.BaseContext).UnregisterOnSharedPreferenceChangeListener(this);
        }

        public void OnSharedPreferenceChanged(ISharedPreferences sharedPreferences, string key)
        {
            // FindPreference returns null for keys not on this screen. The cast only happens in
            // the matching cases, so other keys fall through the switch untouched.
            Preference pref = FindPreference(key);

            switch (key)
            {
                case "aircraftIcon":
                    ListPreference p = (ListPreference)pref;
                    // This is the same drawable lookup as in OnCreate, but it uses the new list
                    // value instead of reading the setting.
                    p.SetIcon(this.Resources.GetIdentifier(p.Value + "1", "drawable", this.Activity.PackageName));
                    break;
                case "distanceRingWidth":
                    ListPreference ringWidth = (ListPreference)pref;
                    ringWidth.Summary = ringWidth.Value;
                    break;
                case "AircraftRegistration":
                    EditTextPreference editTextPref = (EditTextPreference)pref;
                    // The value is read back through SydeRo.Utils.getSetting rather than from the
                    // EditTextPreference itself.
                    editTextPref.Title = SydeRo.Utils.getSetting("AircraftRegistration");
                    break;
            }
        }

        /// <summary>
        /// Writes the GPX 1.1 file to SydeRo.Utils.FILE_DIR under a fixed name, so each export
        /// overwrites the previous one, then shares the file by email.
        /// </summary>
        private void generateAndSendTrackLog()
        {
            string fullPath = System.IO.Path.Combine(SydeRo.Utils.FILE_DIR, "FentaDex-Track.gpx");

            XmlDocument document = new XmlDocument();
            document.CreateXmlDeclaration("1.0", "UTF-8", "no");

            // The gpx root carries the GPX 1.1 default namespace, the extension prefixes and the
            // schema locations as plain attributes.
            XmlNode root = document.CreateElement("gpx");


            XmlAttribute attribute = document.CreateAttribute("xmlns");
            attribute.Value = "http://www.topografix.com/GPX/1/1";
            root.Attributes.Append(attribute);

            attribute = document.CreateAttribute("xmlns:gpxx");
            attribute.Value = "http://www.garmin.com/xmlschemas/GpxExtensions/v3";
            root.Attributes.Append(attribute);

            attribute = document.CreateAttribute("xmlns:gpxtpx");
            attribute.Value = "http://www.garmin.com/xmlschemas/TrackPointExtension/v1";
            root.Attributes.Append(attribute);

            attribute = document.CreateAttribute("creator");
            attribute.Value = "FentaDex-EFB";
            root.Attributes.Append(attribute);

            attribute = document.CreateAttribute("version");
            attribute.Value = "1.1";
            root.Attributes.Append(attribute);

            attribute = document.CreateAttribute("xmlns:xsi");
            attribute.Value = "http://www.w3.org/2001/XMLSchema-instance";
            root.Attributes.Append(attribute);

            attribute = document.CreateAttribute("xsi:schemaLocation");
            attribute.Value = "http://www.topografix.com/GPX/1/1 http://www.topografix.com/GPX/1/1/gpx.xsd http://www.garmin.com/xmlschemas/GpxExtensions/v3 http://www.garmin.com/xmlschemas/GpxExtensionsv3.xsd http://www.garmin.com/xmlschemas/TrackPointExtension/v1 http://www.garmin.com/xmlschemas/TrackPointExtensionv1.xsd";
            root.Attributes.Append(attribute);



            // Creator Info


            XmlNode metadataTag = document.CreateElement("metadata");
            XmlNode linkTag = document.CreateElement("link");

            attribute = document.CreateAttribute("href");
            attribute.Value = "http://www.flightplanner.example";
            linkTag.Attributes.Append(attribute);

            XmlNode textTag = document.CreateElement("text");
            textTag.InnerText = "FentaDex-EFB";
            linkTag.AppendChild(textTag);
            metadataTag.AppendChild(linkTag);

            root.AppendChild(metadataTag);



            XmlNode timeTag = document.CreateElement("time");
            // The "s" format gives yyyy-MM-ddTHH:mm:ss with no zone, and the appended Z marks the
            // time as UTC.
            timeTag.InnerText = DateTime.UtcNow.ToString("s") + "Z";
            root.AppendChild(timeTag);

            // Root is attached after its metadata and time children. The trk element is appended
            // to root later and still lands inside the saved document.
            document.AppendChild(root);



            // Creating trk section
            XmlNode track = document.CreateElement("trk");

            XmlNode trackName = document.CreateElement("name");
            trackName.InnerText = "Track Log";
            track.AppendChild(trackName);

            XmlNode trackSeg = document.CreateElement("trkseg");

            // Track points are read again here rather than reused from the click handler's count
            // check, so points added in between are included.
            foreach (TrackPoint tp in DatabaseManager.GetTrackPoints())
            {
                XmlNode trkpt = document.CreateElement("trkpt");

                XmlAttribute latAttr = document.CreateAttribute("lat");
                // InvariantCulture keeps a dot as the decimal separator, so a latitude is written
                // as 51.5 rather than 51,5 under a comma-decimal locale.
                latAttr.Value = tp.latitude.ToString(System.Globalization.CultureInfo.InvariantCulture);

                XmlAttribute lonAttr = document.CreateAttribute("lon");
                lonAttr.Value = tp.longitude.ToString(System.Globalization.CultureInfo.InvariantCulture);

                trkpt.Attributes.Append(latAttr);
                trkpt.Attributes.Append(lonAttr);

                XmlNode eleTag = document.CreateElement("ele");
                eleTag.InnerText = tp.altitude.ToString(System.Globalization.CultureInfo.InvariantCulture);

                XmlNode timeEleTag = document.CreateElement("time");
                // This uses the same "s" plus Z format as the header time. The stored time is
                // written as it is and labelled UTC.
                timeEleTag.InnerText = tp.time.ToString("s") + "Z";

                trkpt.AppendChild(eleTag);
                trkpt.AppendChild(timeEleTag);

                XmlNode extensions = document.CreateElement("extensions");
                // Heading and speed go under a custom element with its own default namespace
                // inside extensions, so GPX readers that don't know it can skip it.
                XmlNode fentaDexExt = document.CreateElement("FentaDexTrackLog");
                XmlAttribute fentaDexXmlns = document.CreateAttribute("xmlns");
                fentaDexXmlns.Value = "fentadex";
                fentaDexExt.Attributes.Append(fentaDexXmlns);

                XmlNode heading = document.CreateElement("heading");
                heading.InnerText = tp.heading.ToString(System.Globalization.CultureInfo.InvariantCulture);
                XmlNode speed = document.CreateElement("speed");
                speed.InnerText = tp.speed.ToString(System.Globalization.CultureInfo.InvariantCulture);

                fentaDexExt.AppendChild(heading);
                fentaDexExt.AppendChild(speed);

                extensions.AppendChild(fentaDexExt);

                trkpt.AppendChild(extensions);

                trackSeg.AppendChild(trkpt);
            }

            track.AppendChild(trackSeg);

            root.AppendChild(track);

            document.Save(fullPath);


            Java.IO.File filelocation = new Java.IO.File(fullPath);


            var email = new Intent(Android.Content.Intent.ActionSend);
            email.SetType("message/rfc822");

            // GetUriForFile needs the authority to match a FileProvider declared in the manifest,
            // and the file to lie under one of its configured paths; otherwise it throws
            // IllegalArgumentException.
            var uri = Android.Support.V4.Content.FileProvider.GetUriForFile(Activity, "com.fentadex-efb.fileprovider", filelocation);

            // This grants the receiving mail app read access to the content URI for this intent.
            email.AddFlags(ActivityFlags.GrantReadUriPermission);
            email.PutExtra(Android.Content.Intent.ExtraStream, uri);
            StartActivity(Android.Content.Intent.CreateChooser(email, "Email"));
        }

        /// <summary>
        /// On any exception the method logs, reports to Firebase Crash, posts a retry dialog and
        /// returns without downloading. Each OK on that dialog calls the method again, so repeated
        /// failures keep offering the dialog.
        /// </summary>
        async Task DownloadNavData()
        {
            try
            {
                SydeRo.Utils.ParseDatabaseStringResponse(await SydeRo.ServiceManager.GetDatabaseVersionInformation(), true, true);
            }
            catch (System.Exception e)
            {
                SydeRo.Utils.Log("Cannot get database details" + e, "error");
                Firebase.Crash.FirebaseCrash.Report(e);
                Android.App.AlertDialog.Builder alert = new Android.App.AlertDialog.Builder(Activity);
                alert.SetTitle("Error getting NavData information");
                alert.SetMessage("Could not retrieve NavData information, click OK to try again.");
                alert.SetPositiveButton(Resource.String.okay, async (senderAlert, args) =>
                {
                    await DownloadNavData();
                });

                m_handler.Post(() =>
                {
                    alert.Show();
                });
                return;
            }


            // Only the "currentDownloading" and "nextDownloading" entries are queued. Either may
            // be null when nothing is pending, and both can be queued in one call.
            Database db = SydeRo.DatabaseManager.GetDatabase("currentDownloading");
            if (db != null)
            {
                SydeRo.Utils.Log("downloading new current navdata", "info");
                downloadNavDataDatabase(db);
            }


            Database dbn = SydeRo.DatabaseManager.GetDatabase("nextDownloading");
            if (dbn != null)
            {
                SydeRo.Utils.Log("downloading new next navdata", "info");
                downloadNavDataDatabase(dbn);
            }
        }

        /// <summary>
        /// Queues one NavData download, saved under the file name taken from its URL; the opening
        /// screen installs it once it is done.
        /// </summary>
        void downloadNavDataDatabase(Database db)
        {
            //Download the actual NavData File
            string filename = System.IO.Path.GetFileName(db.Url);
            ActiveDownload ad = new ActiveDownload();
            ad.name = db.Name;
            ad.url = db.Url;
            // path holds only the file name, with no directory.
            ad.path = filename;
            ad.dateStarted = DateTime.UtcNow;
            ad.download_type = DownloadType.NavData;
            ad.required = true;
            // A new DownloadHandler is made for each file, bound to this fragment's Context.
            DownloadHandler downloadH = new DownloadHandler(this.Context);
            downloadH.DownloadFile(ad);
        }

        /// <summary>
        /// Parses a response of up to two lines, the current database and then the next, each split
        /// into comma fields passed to the Database constructor. An empty response returns without
        /// changes.
        /// </summary>
        void ParseDataBaseString(string responseText)
        {
            if (responseText.Equals(""))
            {
                return;
            }

            // The limit of 2 splits only at the first newline, so everything after it stays in the
            // second part.
            string[] databases = responseText.Split(new[] { '\n' }, 2);

            // The limit of 5 keeps extra commas in the last field; "a,b,c,d,e,f" gives a, b, c, d
            // and "e,f".
            string[] currentDB = databases[0].Split(new[] { ',' }, 5);

            // A currentDownloading entry is only added when none exists yet, so repeated responses
            // don't queue duplicates.
            if ((DatabaseManager.GetAllDatabases("currentDownloading").Count == 0))
            {
                SydeRo.Utils.Log("Creating new current navdata to download", "info");
                DatabaseManager.AddDBToDatabase(new Database(currentDB, "currentDownloading"));
            }
            // For example, "x\n\n" splits into "x" and "\n", so no next database is added.
            if (databases.Length > 1 && !databases[1].Equals("\n"))
            {
                string[] nextDB = databases[1].Split(new[] { ',' }, 5);
                if ((DatabaseManager.GetAllDatabases("nextDownloading").Count == 0))
                {
                    SydeRo.Utils.Log("Creating new next navdata to download", "info");
                    DatabaseManager.AddDBToDatabase(new Database(nextDB, "nextDownloading"));
                }
            }
        }
    }
}
