/*
 * Shows a map of download areas for the selected altitude band and lets the user download, update,
 * cancel or delete each area's data files. OnCreateView wires the views, connects a location
 * client and builds the expandable download list off the main thread. OnMapReady stores the map,
 * draws the low-altitude sections and opens an area's download window when the map is tapped.
 * Statuses live in the "current" and "next" databases; after a change, Update rebuilds the open
 * window and recolors the polygons. View changes go through m_handler on the main looper, and two
 * semaphores serialize window building and map drawing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Locations;
using Android.OS;
using Android.Support.V4.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using SydeRo;
using Firebase.Crash;
using Firebase.Database;
using static evvilin.MainActivity;
using System.Runtime.CompilerServices;
using Android.Gms.Common.Apis;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.Gms.Location;
using Android.Gms.Common;
using System.Globalization;

namespace evvilin
{
    /// <summary>
    /// Implements the location client callbacks, used to center the camera, and the map-ready
    /// callback. Area lists and polygon options are read from MainActivity, so drawing depends on
    /// that host.
    /// </summary>
    public class DataDownloadMapFragment : Android.App.Fragment, GoogleApiClient.IConnectionCallbacks, Android.Gms.Common.Apis.GoogleApiClient.IOnConnectionFailedListener, Android.Gms.Maps.IOnMapReadyCallback
    {
        /// <summary>
        /// Built and connected in OnCreateView; OnConnected reads the last known location from it.
        /// </summary>
        GoogleApiClient m_ApiClient;
        /// <summary>
        /// The altitude band shown on the map; the value picks which of MainActivity's area lists
        /// and polygon option sets are used.
        /// </summary>
        public enum SelectedSection { LOWALTITUDE = 1, HIGHALTITUDE = 2 };
        /// <summary>
        /// Last known position, set only when OnConnected gets a non-null location.
        /// </summary>
        LatLng _currentCoordinate;

        Button lowAltButton, highAltButton;

        Button downloadsButton, downloadAllButton, deleteAllButton, dismissButton;
        Button m_updateButton;

        MapView m_mapView;
        ProgressBar m_progress;

        /// <summary>
        /// m_downloadsLayout hosts the per-area download window; m_downloadScroll is the row
        /// container inside that window and is replaced each time a window is generated.
        /// </summary>
        LinearLayout m_downloadsLayout, m_downloadScroll;
        // The window and the map are redrawn for each update, one drawing at a time.
        readonly System.Threading.SemaphoreSlim m_windowDrawing = new System.Threading.SemaphoreSlim(1), m_mapDrawing = new System.Threading.SemaphoreSlim(1);

        Dictionary<string, List<MapDataDownload>> m_downloadsDictionary;

        TextView dataValidityLabel;

        LayoutInflater m_inflater;
        /// <summary>
        /// Panel holding the expandable download list; downloadsButton shows it and OnBackPressed
        /// hides it.
        /// </summary>
        LinearLayout DataDownloadLayout;
        Context m_context;
        /// <summary>
        /// Handler on the main looper; every view change made from background tasks is posted
        /// through it so that it runs on the UI thread.
        /// </summary>
        Handler m_handler;

        /// <summary>
        /// Fill colors for area polygons, passed to PolygonOptions.InvokeFillColor; DrawMapSections
        /// picks one per area by status.
        /// </summary>
        const int UPDATECOLOR = 0x55ff6600;
        const int DOWNLOADINGCOLOR = 0x55ffff00;
        const int DOWNLOADEDCOLOR = 0x5500ff00;

        /// <summary>
        /// Camera zoom used when centering on the last known location.
        /// </summary>
        const int ZOOM_LEVEL = 2;

        /// <summary>
        /// Group titles in display order. Index N here is group position N in the adapter, which
        /// lets ChildClick map a group position back to its key in m_databaseList.
        /// </summary>
        List<string> m_headerList;
        /// <summary>
        /// Downloads per group title, filled by generateAdapterData; updateDownload and
        /// getHeaderForDownload search it by downloadId.
        /// </summary>
        Dictionary<string, List<MapDataDownload>> m_databaseList;
        ExpandableListView m_expandableList;
        DatabaseExpandableListAdapter m_listAdapter;
        /// <summary>
        /// Band last chosen in SelectButton; Update redraws with it.
        /// </summary>
        SelectedSection m_currentSection;
        /// <summary>
        /// True when the last generated window showed any row as Downloading; it decides whether
        /// the window's main button cancels downloads or starts them.
        /// </summary>
        bool m_isDownloading;
        GoogleMap map;
        /// <summary>
        /// Area whose window was generated last; Update rebuilds the window for this area.
        /// </summary>
        DownloadSection m_currentArea;
        /// <summary>
        /// Sections of the current band, taken from MainActivity by SelectButton; tap hit-testing
        /// and polygon drawing both walk this list.
        /// </summary>
        List<DownloadSection> m_AreaList;
        Dictionary<int, Polygon> m_Polygon_List;

        /// <summary>
        /// Closes the download window first, clearing its rows and showing downloadsButton again on
        /// Lollipop and later, then closes the list panel. When both are open, one call closes
        /// both.
        /// </summary>
        public void OnBackPressed()
        {
            if (m_downloadsLayout.Visibility.Equals(ViewStates.Visible))
            {
                m_downloadScroll.RemoveAllViews();
                m_downloadsLayout.RemoveAllViews();
                m_downloadsLayout.Visibility = ViewStates.Gone;
                // Below Lollipop, OnCreateView set downloadsButton Gone, and this check keeps it
                // hidden there.
                if (Build.VERSION.SdkInt >= BuildVersionCodes.Lollipop)
                {
                    downloadsButton.Visibility = ViewStates.Visible;
                }
            }

            if (DataDownloadLayout.Visibility.Equals(ViewStates.Visible))
            {
                DataDownloadLayout.Visibility = ViewStates.Gone;
            }

        }

        /// <summary>
        /// Centers the camera on the last known location once the location client connects. With no
        /// known location the camera stays where it is. Any exception from building or moving the
        /// camera is reported to Firebase and logged, not rethrown.
        /// </summary>
        public void OnConnected(Bundle bundle)
        {
            Android.Locations.Location location = Android.Gms.Location.LocationServices.FusedLocationApi.GetLastLocation(m_ApiClient);
            Utils.Log("GPS Connected", "info");
            if (location != null)
            {
                _currentCoordinate = new LatLng(location.Latitude, location.Longitude);
                try
                {
                    CameraPosition.Builder builder = new CameraPosition.Builder();
                    builder.Target(_currentCoordinate);
                    builder.Zoom(ZOOM_LEVEL);
                    CameraUpdate cameraUpdate = CameraUpdateFactory.NewCameraPosition(builder.Build());
                    map.MoveCamera(cameraUpdate);
                }
                catch (Exception ex)
                {
                    FirebaseCrash.Report(ex);
                    Utils.Log("Data Download Map GPS Exception : " + ex.Message, "error");
                }

            }
        }

        public void OnDisconnected()
        {
            Utils.Log("GPS Disconnected", "info");
        }

        /// <summary>
        /// A failed or suspended connection is only logged; the camera is then not centered.
        /// </summary>
        public void OnConnectionFailed(ConnectionResult result)
        {
            Utils.Log("GPS Connection Failed", "info");
        }

        public void OnConnectionSuspended(int i)
        {
            Utils.Log("GPS Connection Suspended", "info");
        }

        /// <summary>
        /// Sets up state, views and handlers in an order the callbacks rely on. The collections and
        /// m_handler are created before the location client connects and before the background
        /// adapter task starts, since both use them. The map arrives asynchronously, so map stays
        /// null until OnMapReady. The view is returned while the list may still be building.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            m_inflater = inflater;
            m_handler = new Handler(Looper.MainLooper);
            m_databaseList = new Dictionary<string, List<MapDataDownload>>();
            m_headerList = new List<string>();
            m_context = Activity;
            m_AreaList = new List<DownloadSection>();
            m_Polygon_List = new Dictionary<int, Polygon>();
            m_downloadsDictionary = new Dictionary<string, List<SydeRo.MapDataDownload>>();

            // Connection results arrive through OnConnected, OnConnectionFailed and
            // OnConnectionSuspended on this fragment.
            m_ApiClient = new GoogleApiClient.Builder(Activity.BaseContext)
                                .AddConnectionCallbacks(this)
                                .AddOnConnectionFailedListener(this)
                                .AddApi(LocationServices.API)
                                .Build();

            m_ApiClient.Connect();

            View view = inflater.Inflate(Resource.Layout.data_download_map, container, false);
            m_mapView = view.FindViewById<MapView>(Resource.Id.mapView);

            // MapView needs its host's lifecycle calls forwarded; OnCreate gets the saved state
            // here, and the OnPause and OnResume overrides below forward the rest.
            m_mapView.OnCreate(savedInstanceState);
            m_mapView.OnResume();

            try
            {
                // An initialization failure is logged and setup continues; GetMapAsync is still
                // called.
                MapsInitializer.Initialize(Activity.BaseContext);
            }
            catch (System.Exception e)
            {
                Utils.Log("Error initizing google map: " + e, "error");
            }

            m_mapView.GetMapAsync(this);

            m_downloadsLayout = view.FindViewById<LinearLayout>(Resource.Id.layoutDownloadInfo);
            m_downloadsLayout.Visibility = ViewStates.Gone;

            DataDownloadLayout = view.FindViewById<LinearLayout>(Resource.Id.layoutListExpander);
            DataDownloadLayout.Visibility = ViewStates.Gone;

            dataValidityLabel = view.FindViewById<TextView>(Resource.Id.TextViewDataValidity);

            // The validity label is set only when a current database exists; otherwise it keeps
            // its layout text.
            Database currentDB = DatabaseManager.GetDatabase("current");
            if (currentDB != null)
            {
                DateTime validUntil;

                // ValidEnd is read by position: characters 0 to 3 as the year, 5 to 6 as the month
                // and 8 to 9 as the day, so any single-character separator works. A string shorter
                // than ten characters makes Substring throw, and a part that does not parse
                // becomes 0, which the DateTime constructor rejects with an exception.
                int.TryParse((currentDB.ValidEnd.Substring(0, 4)), out int validUntilYear);
                int.TryParse(currentDB.ValidEnd.Substring(5, 2), out int validUntilMonth);
                int.TryParse(currentDB.ValidEnd.Substring(8, 2), out int validUntilDay);

                validUntil = new DateTime(validUntilYear, validUntilMonth, validUntilDay);

                // The "d" format prints the date in the current culture's short form.
                dataValidityLabel.Text = string.Format("Data valid until {0}", validUntil.ToString("d"));
            }

            m_updateButton = view.FindViewById<Button>(Resource.Id.ButtonUpdate);
            m_updateButton.Visibility = ViewStates.Invisible;
            m_updateButton.Click += delegate
            {
                return;
            };

            lowAltButton = view.FindViewById<Button>(Resource.Id.ButtonLowAlt);
            // Each band button reselects its section, which recolors both buttons and redraws the
            // polygons.
            lowAltButton.Click += async delegate
            {
                await this.SelectButton(SelectedSection.LOWALTITUDE);
            };

            highAltButton = view.FindViewById<Button>(Resource.Id.ButtonHighAlt);
            highAltButton.Click += async delegate
            {
                await this.SelectButton(SelectedSection.HIGHALTITUDE);
            };


            m_expandableList = DataDownloadLayout.FindViewById<ExpandableListView>(Resource.Id.exp_list);

            downloadsButton = view.FindViewById<Button>(Resource.Id.downloads);
            // Below Lollipop the list panel's button is hidden from the start.
            if (Build.VERSION.SdkInt < BuildVersionCodes.Lollipop)
            {
                downloadsButton.Visibility = ViewStates.Gone;
            }

            var databaseSelectionLayout = view.FindViewById<LinearLayout>(Resource.Id.DatabaseSelectionLayout);
            // Adds one line of text per returned database, showing its status in title case, its
            // name and its validity end.
            var databases = DatabaseManager.GetAllDatabases("");
            foreach (var d in databases)
            {
                var textView = new TextView(Activity);
                textView.SetTextColor(Android.Graphics.Color.Black);
                textView.SetTextSize(ComplexUnitType.Sp, 16);
                textView.SetPadding(15, 5, 5, 5);
                textView.Text = string.Format("{0} : {1} ( {2} )", CultureInfo.CurrentCulture.TextInfo.ToTitleCase(d.Status), d.Name, d.ValidEnd);
                databaseSelectionLayout.AddView(textView);
            }

            // Adapter data is built off the main thread. SetAdapter and ExpandGroup must run on
            // the main looper. The first group is expanded when there is one; with every region
            // setting off there is none.
            Task.Run(async () =>
            {
                m_listAdapter = await generateAdapterData();

                m_handler.Post(() =>
                {
                    m_expandableList.SetAdapter(m_listAdapter);
                    if (m_listAdapter.GroupCount > 0)
                        m_expandableList.ExpandGroup(0);
                });

            });

            // Handles a tap on one download in the list. The group position picks the title in
            // m_headerList, the child position picks the cached entry, and that entry's downloadId
            // is used to read the record afresh from the current database. The dialog therefore
            // reflects the stored status, not the cached copy. Taps under a group titled
            // "Databases" open no dialog.
            m_expandableList.ChildClick +=  async (s, a) =>
            {
                string headerTitle = m_headerList.ElementAt(a.GroupPosition);
                int downloadID = m_databaseList[headerTitle].ElementAt(a.ChildPosition).downloadId;
                MapDataDownload clickedDownload = SydeRo.DatabaseManager.GetMapDownloadForDownloadID(downloadID, currentDB);

                if (!headerTitle.Equals("Databases"))
                {
                    AlertDialog.Builder dialog = new AlertDialog.Builder(Activity);
                    // Only the Downloaded and NotDownloaded statuses open a dialog; taps on
                    // Downloading, Deleting or Update entries do nothing here.
                    switch (clickedDownload.status)
                    {
                        case (int)MapDataStatus.Downloading:
                            break;
                        case (int)MapDataStatus.Deleting:
                            break;
                        case (int)MapDataStatus.Update:
                            break;
                        // A downloaded file is deleted only after the user confirms; DeleteData
                        // then resets every record sharing its URL.
                        case (int)MapDataStatus.Downloaded:
                            dialog.SetTitle("Delete File");
                            dialog.SetMessage("Are you sure?");
                            dialog.SetPositiveButton("Yes", (senderAlert, args) =>
                            {
                                DeleteData(clickedDownload);
                            });

                            dialog.SetNegativeButton("Cancel", (senderAlert, args) => { return; });

                            dialog.Show();
                            break;
                        case (int)MapDataStatus.NotDownloaded:
                            SubscriptionManager sub_manager = new SubscriptionManager();

                            // Entitlement is checked before any dialog, so an unsubscribed user
                            // gets an explanation instead of a download prompt.
                            if (await sub_manager.CanUserDownloadData(clickedDownload))
                            {
                                dialog.SetTitle("Download File");
                                dialog.SetMessage(clickedDownload.name);
                                dialog.SetPositiveButton("Yes", (senderAlert, args) =>
                                {
                                    DownloadFile(clickedDownload);
                                });
                                dialog.SetNegativeButton("Cancel", (senderAlert, args) => { return; });

                                dialog.Show();
                            }
                            else
                            {
                                dialog.SetTitle("Not subscribed to this product");
                                dialog.SetMessage("Please purchase the relevant subscription in order to download");
                                dialog.SetPositiveButton("OK", (senderAlert, args) => { return; });

                                dialog.Show();
                            }
                            break;
                    }


                }
            };

            // Brings the list panel in front of its siblings before showing it, so the map does
            // not cover it.
            downloadsButton.Click += delegate
            {
                DataDownloadLayout.BringToFront();
                DataDownloadLayout.Visibility = ViewStates.Visible;

            };

            // Shown while SelectButton redraws the polygons.
            m_progress = view.FindViewById<ProgressBar>(Resource.Id.DrawMapProgressBar);
            m_progress.Visibility = ViewStates.Gone;

            if (Activity is MainActivity mainActivity)
            {
                // The list refresh is posted to the UI thread, once the list has its adapter.
                // updateDownload also copies the new status into the cached list entry so the
                // adapter shows it.
                mainActivity.OnDownloadUpdated += (SydeRo.MapDataDownload download) =>
                  {
                      m_handler.Post(() => {
                      m_listAdapter?.NotifyDataSetChanged();
                      });
                      updateDownload(download);
                      // Update then rebuilds an open download window and redraws the current band,
                      // so polygon colors follow the new status.
                      Update();
                   };
            }

            return view;
        }

        /// <summary>
        /// Forwards pause and resume to the MapView, as its lifecycle requires.
        /// </summary>
        public override void OnPause()
        {
            base.OnPause();
            m_mapView.OnPause();
        }

        public override void OnResume()
        {
            base.OnResume();
            m_mapView.OnResume();
        }

        /// <summary>
        /// Rebuilds m_headerList and m_databaseList from the region settings and returns an adapter
        /// over them. Both are cleared first and filled in step, so each key is added once and a
        /// header's index equals its group position. Australian groups come first, with AUS East Hi
        /// and AUS West Hi added only when CanUserAccessIFR allows; then NZ, then USA. The NZ and
        /// USA groups get empty lists. With all three settings off, the adapter has no groups.
        /// </summary>
        async Task<DatabaseExpandableListAdapter> generateAdapterData()
        {
            m_headerList.Clear();
            m_databaseList.Clear();
            if (SydeRo.Utils.getBoolSetting("showausdata", false))
            {
                m_headerList.Add("Planning");
                m_databaseList.Add("Planning", new List<MapDataDownload>());
                // Each group's items are the downloads whose section description matches the
                // lowercase text given.
                foreach (MapDataDownload item in SydeRo.DatabaseManager.GetDownloadsWithSectionDescription("planning"))
                {
                    m_databaseList["Planning"].Add(item);
                }

                m_headerList.Add("South East Australia");
                m_databaseList.Add("South East Australia", new List<SydeRo.MapDataDownload>());
                foreach (SydeRo.MapDataDownload item in SydeRo.DatabaseManager.GetDownloadsWithSectionDescription("south east australia"))
                {
                    m_databaseList["South East Australia"].Add(item);
                }

                m_headerList.Add("Queensland");
                m_databaseList.Add("Queensland", new List<SydeRo.MapDataDownload>());
                foreach (MapDataDownload item in SydeRo.DatabaseManager.GetDownloadsWithSectionDescription("queensland"))
                {
                    m_databaseList["Queensland"].Add(item);
                }

                m_headerList.Add("South Australia");
                m_databaseList.Add("South Australia", new List<SydeRo.MapDataDownload>());
                foreach (SydeRo.MapDataDownload item in SydeRo.DatabaseManager.GetDownloadsWithSectionDescription("south australia"))
                {
                    m_databaseList["South Australia"].Add(item);
                }

                m_headerList.Add("Northern Territory");
                m_databaseList.Add("Northern Territory", new List<SydeRo.MapDataDownload>());
                foreach (SydeRo.MapDataDownload item in SydeRo.DatabaseManager.GetDownloadsWithSectionDescription("northern territory"))
                {
                    m_databaseList["Northern Territory"].Add(item);
                }

                m_headerList.Add("Western Australia");
                m_databaseList.Add("Western Australia", new List<SydeRo.MapDataDownload>());
                foreach (SydeRo.MapDataDownload item in SydeRo.DatabaseManager.GetDownloadsWithSectionDescription("western australia"))
                {
                    m_databaseList["Western Australia"].Add(item);
                }

                m_headerList.Add("Australian Documentation");
                m_databaseList.Add("Australian Documentation", new List<SydeRo.MapDataDownload>());
                foreach (SydeRo.MapDataDownload item in SydeRo.DatabaseManager.GetDownloadsWithSectionDescription("aus other"))
                {
                    m_databaseList["Australian Documentation"].Add(item);
                }
                SubscriptionManager sub_manager = new SubscriptionManager();
                // Awaiting the subscription check is what makes this method async.
                if (await sub_manager.CanUserAccessIFR())
                {
                    m_headerList.Add("AUS East Hi");
                    m_databaseList.Add("AUS East Hi", new List<SydeRo.MapDataDownload>());
                    foreach (SydeRo.MapDataDownload item in SydeRo.DatabaseManager.GetDownloadsWithSectionDescription("aus east hi"))
                    {
                        m_databaseList["AUS East Hi"].Add(item);
                    }

                    m_headerList.Add("AUS West Hi");
                    m_databaseList.Add("AUS West Hi", new List<SydeRo.MapDataDownload>());
                    foreach (SydeRo.MapDataDownload item in SydeRo.DatabaseManager.GetDownloadsWithSectionDescription("aus west hi"))
                    {
                        m_databaseList["AUS West Hi"].Add(item);
                    }
                }
            }
            if (SydeRo.Utils.getBoolSetting("shownzdata", false))
            {
                m_headerList.Add("NZ Downloads");
                m_databaseList.Add("NZ Downloads", new List<SydeRo.MapDataDownload>());
            }
            if (SydeRo.Utils.getBoolSetting("showusdata", false))
            {
                m_headerList.Add("USA Planning");
                m_databaseList.Add("USA Planning", new List<SydeRo.MapDataDownload>());
                m_headerList.Add("USA Helicopter Charts");
                m_databaseList.Add("USA Helicopter Charts", new List<SydeRo.MapDataDownload>());
                m_headerList.Add("USA Other");
                m_databaseList.Add("USA Other", new List<SydeRo.MapDataDownload>());
            }
            return new DatabaseExpandableListAdapter(Context, m_headerList, m_databaseList);
        }

        /// <summary>
        /// Returns the first group title, in dictionary enumeration order, whose list holds an
        /// entry with the same downloadId, or an empty string when no group has one.
        /// </summary>
        public string getHeaderForDownload(MapDataDownload download)
        {
            foreach (string s in m_databaseList.Keys)
            {
                foreach (MapDataDownload d in m_databaseList[s])
                {
                    if (download.downloadId.Equals(d.downloadId))
                    {
                        return s;
                    }
                }
            }
            return "";
        }

        /// <summary>
        /// Copies the given status into the first cached entry with the same downloadId and posts a
        /// list refresh, then returns true; a later match in another group is not touched. Returns
        /// false with nothing posted when no cached entry matches, for example before the adapter
        /// data has been built.
        /// </summary>
        public bool updateDownload(MapDataDownload download)
        {
            foreach (string s in m_databaseList.Keys)
            {
                foreach (MapDataDownload d in m_databaseList[s])
                {
                    if (download.downloadId.Equals(d.downloadId))
                    {
                        d.status = download.status;
                        m_handler.Post(() =>
                        {
                            m_listAdapter?.NotifyDataSetChanged();
                        });
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Stores the map and turns off the compass, the my-location button and the map toolbar. It
        /// then starts drawing the low-altitude sections on the thread pool; SelectButton posts its
        /// own view changes.
        /// </summary>
        public void OnMapReady(GoogleMap googleMap)
        {
            googleMap.UiSettings.CompassEnabled = false;
            googleMap.UiSettings.MyLocationButtonEnabled = false;
            googleMap.UiSettings.MapToolbarEnabled = false;

            map = googleMap;

            // Selecting low altitude here also fills m_AreaList, which tap hit-testing needs.
            Task.Run(async () => await this.SelectButton(SelectedSection.LOWALTITUDE));

            // A tap closes an open download window; otherwise it opens the window of the first
            // area containing the tapped point. While a window is open the tap looks for no area,
            // so a second tap is needed to open another.
            map.MapClick += async (sender, e) =>
            {

                if (m_downloadsLayout.Visibility.Equals(ViewStates.Visible))
                {
                    removeDownloadWindow();
                }
                else
                {
                        // The tapped LatLng is copied into an AreaBound so the section bounds can
                        // test it.
                        AreaBound testPoints = new AreaBound()
                        {
                            latitude = e.Point.Latitude,
                            longitude = e.Point.Longitude
                        };
                    await ShowDownloadsList(testPoints);

                }
            };


        }

        /// <summary>
        /// Stops every download of the area that is marked Downloading in the current and next
        /// databases, marks each one NotDownloaded and saves it, then calls Update. For a current
        /// entry, the active download is cancelled and its record removed only when its URL maps to
        /// a positive id; the status is reset either way.
        /// </summary>
        void cancelCurrentDownloads(DownloadSection area)
        {
            MainActivity mainActivity = Activity as MainActivity;

            var current_downloads = (new MapDataDownloadDAO(SettingsDBHelper.Instance, mainActivity)).GetMapDownloadsForSectionID(area.Id, DatabaseManager.GetDatabase("current"));

            List<MapDataDownload> next_downloads = new List<MapDataDownload>();

            Database next = DatabaseManager.GetDatabase("next");
            // The next database may not exist; then only current downloads are handled.
            if (next != null)
            {
                next_downloads = (new MapDataDownloadDAO(SettingsDBHelper.Instance, mainActivity)).GetMapDownloadsForSectionID(area.Id, next);
            }

            foreach (MapDataDownload download in current_downloads)
            {
                if (download.status.Equals((int)MapDataStatus.Downloading))
                {
                    long id = DatabaseManager.GetActiveDownloadID(download.url);
                    if (id > 0)
                    {

                        DownloadHandler downloader = new DownloadHandler(Activity);
                        downloader.CancelDownload(id);
                        DatabaseManager.RemoveActiveDownloadFromDatabase(id);
                    }

                    download.status = (int)MapDataStatus.NotDownloaded;
                    (new MapDataDownloadDAO(SettingsDBHelper.Instance, mainActivity)).UpdateMapDataDownload(download);
                }
            }

            foreach (MapDataDownload download in next_downloads)
            {
                if (download.status.Equals((int)MapDataStatus.Downloading))
                {
                    long id = DatabaseManager.GetActiveDownloadID(download.url);
                    DownloadHandler downloader = new DownloadHandler(Activity);
                    downloader.CancelDownload(id);
                    DatabaseManager.RemoveActiveDownloadFromDatabase(id);

                    download.status = (int)MapDataStatus.NotDownloaded;
                    (new MapDataDownloadDAO(SettingsDBHelper.Instance, mainActivity)).UpdateMapDataDownload(download);
                }
            }

            // Update runs on the thread pool, so the redraw happens after this method returns.
            Update();
        }


        #region download list code


        /// <summary>
        /// Refreshes the display after a status change: it rebuilds the download window when that
        /// window is open or being rebuilt, then redraws the current band's polygons. All of this
        /// runs on the thread pool and does nothing once the fragment is no longer added to its
        /// activity.
        /// </summary>
        void Update(int downloadPK = -1)
        {
            Task.Run(async () =>
            {

                if (Activity != null && IsAdded)
                {

                    // CurrentCount 0 means a rebuild holds m_windowDrawing, so the window counts
                    // as open even while it is briefly removed.
                    if (m_downloadsLayout.Visibility.Equals(ViewStates.Visible) || m_windowDrawing.CurrentCount == 0)
                    {

                        // Rebuilding the open window (or the one being rebuilt) touches views, so it is posted to the main
                        // thread. Removing the window first keeps only one header inside
                        // m_downloadsLayout.
                        m_handler.Post(async () =>
                        {
                            await m_windowDrawing.WaitAsync();
                            removeDownloadWindow();
                            await generateDownloadWindow(m_currentArea) ;
                            m_windowDrawing.Release();
                        });

                    }


                    // The map redraw does not wait for the posted window rebuild; each proceeds
                    // under its own semaphore.
                    await DrawMapSections(m_currentSection);

                }
            });
        }

       /// <summary>
       /// Clears and hides the download window and restores downloadsButton on Lollipop and later.
       /// It uses m_downloadScroll, which exists once generateDownloadWindow has run.
       /// </summary>
       void removeDownloadWindow()
        {
            m_downloadScroll.RemoveAllViews();
            m_downloadsLayout.RemoveAllViews();
            m_downloadsLayout.Visibility = ViewStates.Gone;
            if (Build.VERSION.SdkInt >= BuildVersionCodes.Lollipop)
            {
                downloadsButton.Visibility = ViewStates.Visible;
            }
        }

        /// <summary>
        /// Builds and shows the window for one area. It holds a header with the area name and total
        /// size, a shaded top row, one row per download of the area in the current database, and
        /// buttons to download or cancel all, delete all and dismiss. It touches views directly, so
        /// it must run on the main thread. The click handlers work on the download lists read when
        /// the window was built.
        /// </summary>
        async Task generateDownloadWindow(DownloadSection area)
        {
            Activity activity = Activity;
            MainActivity mainActivity = activity as MainActivity;

            downloadsButton.Visibility = ViewStates.Gone;

            // Stored so that Update can rebuild the same area's window later.
            m_currentArea = area;
            View downloadHeaderView = m_inflater.Inflate(Resource.Layout.data_download_row, null);
            m_downloadScroll = downloadHeaderView.FindViewById<LinearLayout>(Resource.Id.layout_scroll);
            TextView areaName = downloadHeaderView.FindViewById<TextView>(Resource.Id.DataDownloadLabelDate);
            View downloadView = m_inflater.Inflate(Resource.Layout.data_download_row_link, null);
            LinearLayout rowView = downloadView.FindViewById<LinearLayout>(Resource.Id.DataDownloadRow);
            rowView.SetBackgroundColor(Android.Graphics.Color.LightGray);
            // This top row is added before the download rows and is always light gray.
            m_downloadScroll.AddView(rowView);
            int i = 0;
            int totalDownloadSize = 0;
            var allCurrentMapDataDownloads = (new MapDataDownloadDAO(SettingsDBHelper.Instance, mainActivity)).GetMapDownloadsForSectionID(area.Id, DatabaseManager.GetDatabase("current"));
            var allNextMapDataDownloads = (new MapDataDownloadDAO(SettingsDBHelper.Instance, mainActivity)).GetMapDownloadsForSectionID(area.Id, DatabaseManager.GetDatabase("next"));
            // Reset before the rows are read; any row shown as Downloading sets it again.
            m_isDownloading = false;
            foreach (var download in allCurrentMapDataDownloads)
            {
                View downloadListView = m_inflater.Inflate(Resource.Layout.data_download_row_link, null);
                LinearLayout downloadRow = downloadListView.FindViewById<LinearLayout>(Resource.Id.DataDownloadRow);
                TextView downloadText = downloadRow.FindViewById<TextView>(Resource.Id.DataDownloadLabelDate);
                TextView downloadSubscription = downloadRow.FindViewById<TextView>(Resource.Id.DataDownloadSubscription);
                TextView downloadStatus = downloadRow.FindViewById<TextView>(Resource.Id.DataDownloadStatus);

                // Rows alternate by index: rows 0, 2 and 4 are light gray and rows 1, 3 and 5 are
                // white, so the first download row matches the gray top row.
                if ((i % 2) == 0)
                {
                    downloadRow.SetBackgroundColor(Android.Graphics.Color.LightGray);
                }
                else
                {
                    downloadRow.SetBackgroundColor(new Android.Graphics.Color(255, 255, 255));
                }

                downloadText.Gravity = GravityFlags.Left;
                downloadStatus.Gravity = GravityFlags.Left;

                downloadSubscription.Text = "";

                downloadStatus.SetTextColor(Android.Graphics.Color.Black);
                downloadText.Text = download.name;
                SubscriptionManager sub_manager = new SubscriptionManager();
                // Only items the user may download count toward the total, and only when they are
                // NotDownloaded or Update; a Downloaded item adds nothing.
                if (await  sub_manager.CanUserDownloadData(download))
                { 
                    downloadSubscription.SetTextColor(Android.Graphics.Color.Green);
                    (downloadSubscription.Text) = ((char)0x2713).ToString();
                    if(download.status == (int)MapDataStatus.NotDownloaded || download.status == (int) MapDataStatus.Update)
                    {
                        totalDownloadSize += download.download_size;
                    }


                }
                else
                {
                    downloadSubscription.SetTextColor(Android.Graphics.Color.Red);
                    (downloadSubscription.Text) = ((char)0x2717).ToString();
                }

                // The shown status comes from getDownloadStatus, not from download.status, so a
                // next-database record decides it when one exists.
                switch (getDownloadStatus(download.downloadId))
                {

                    case MapDataStatus.NotDownloaded:
                        downloadStatus.Text = "Not Downloaded";
                        break;
                    case MapDataStatus.Downloading:
                        m_isDownloading = true;
                        downloadStatus.SetTextColor(Android.Graphics.Color.Blue);
                        downloadStatus.Text = "Downloading";
                        break;
                    case MapDataStatus.Update:
                        downloadStatus.SetTextColor(Android.Graphics.Color.OrangeRed);
                        downloadStatus.Text = "Update";
                        break;
                    case MapDataStatus.Deleting:
                        downloadStatus.Text = "Deleting";
                        break;
                    case MapDataStatus.Downloaded:
                        downloadStatus.Text = "Downloaded";
                        break;
                }

                m_downloadScroll.AddView(downloadListView);
                i++;
            }

            downloadAllButton = downloadHeaderView.FindViewById<Button>(Resource.Id.ButtonDownloadAll);

            // The label is posted to the main thread; one Downloading row turns the button into a
            // cancel button.
            if (m_isDownloading)
            {
                m_handler.Post(() => downloadAllButton.Text = "CANCEL DOWNLOADS");
            }
            else
            {
                m_handler.Post(() => downloadAllButton.Text = "DOWNLOAD/UPDATE ALL");
            }


            // While downloads are running, this cancels them for the area. Otherwise it starts a
            // download for each entitled item not marked Downloaded, going by the statuses read
            // when the window was built. Either way the flag and label flip, and Update is posted
            // to rebuild the window and redraw the map.
            downloadAllButton.Click += async delegate
            {
                if (m_isDownloading)
                {
                    cancelCurrentDownloads(area);
                    downloadAllButton.Text = "DOWNLOAD/UPDATE ALL";
                    m_isDownloading = false;
                }
                else
                {
                    foreach (MapDataDownload download in allCurrentMapDataDownloads)
                    {
                        SubscriptionManager sub_manager = new SubscriptionManager();
                        if (await sub_manager.CanUserDownloadData(download))
                        {
                            if (!download.status.Equals((int)MapDataStatus.Downloaded))
                            {
                                DownloadFile(download);
                            }

                        }
                    }
                    m_handler.Post(() => downloadAllButton.Text = "CANCEL DOWNLOADS");
                    m_isDownloading = true;
                }
                m_handler.Post(() => Update());
            };

            deleteAllButton = downloadHeaderView.FindViewById<Button>(Resource.Id.ButtonDeleteAll);
            // After confirmation, deletes all of the area's downloads: it cancels running
            // downloads, removes files, resets every status in both databases and redraws the map.
            deleteAllButton.Click += delegate
            {
                AlertDialog.Builder dialog = new AlertDialog.Builder(Activity);
                dialog.SetTitle("Delete Downloads");
                dialog.SetMessage("Deletes all files for this area. Are you sure?");
                dialog.SetPositiveButton("Yes", async (senderAlert, args) =>
                {
                    cancelCurrentDownloads(area);

                    foreach (MapDataDownload download in allCurrentMapDataDownloads)
                    {
                        // A map download deletes its file only when it is Downloaded. Any other
                        // type first removes every download record of its charts by URL, then
                        // deletes its file whenever a non-empty path is set, whatever its status.
                        if (download.download_type.Equals(SydeRo.DownloadType.Map))
                        {
                            if (download.status.Equals((int)MapDataStatus.Downloaded))
                            {
                                try
                                {
                                    // A failed delete is logged and reported; the status is still
                                    // reset below.
                                    File.Delete(download.path);
                                }
                                catch (Exception e)
                                {
                                    Utils.Log("Could not delete map: " + download.path + " ERROR:" + e, "info");
                                    FirebaseCrash.Report(e);
                                }
                            }
                        }
                        else
                        {
                            //chart
                            List<DAPChartDatabaseModel> charts = DatabaseManager.getCharts(download.download_pk);

                            foreach (DAPChartDatabaseModel chart in charts)
                            {
                                DatabaseManager.RemoveAllDownloads(chart.url);
                            }

                            if (download.path != null && download.path != "")
                            {
                                try
                                {
                                    File.Delete(download.path);
                                }
                                catch (Exception e)
                                {
                                    Utils.Log("could not delete " + download.path + " ERROR:" + e, "info");
                                    FirebaseCrash.Report(e);
                                }
                            }

                        }
                        download.status = (int)MapDataStatus.NotDownloaded;
                        (new MapDataDownloadDAO(SettingsDBHelper.Instance, mainActivity)).UpdateMapDataDownload(download);

                    }

                    //from the next database!
                    foreach (MapDataDownload download in allNextMapDataDownloads)
                    {
                        //db cleanup
                        download.status = (int)MapDataStatus.NotDownloaded;
                        (new MapDataDownloadDAO(SettingsDBHelper.Instance, mainActivity)).UpdateMapDataDownload(download);
                    }

                    // Only the map is redrawn here; cancelCurrentDownloads has already queued an
                    // Update.
                    await DrawMapSections(m_currentSection);
                });
                dialog.SetNegativeButton("Cancel", (senderAlert, args) => { return; });
                dialog.Show();
            };

            dismissButton = downloadHeaderView.FindViewById<Button>(Resource.Id.ButtonDismiss);
            dismissButton.Click += delegate
            {
                removeDownloadWindow();
            };

            // i counts download rows, so zero means the area has no downloads in the current
            // database.
            if (i.Equals(0))
            {
                areaName.Text = "No downloads available for this area";
            }
            else
            {
                // The byte total is divided by 1024 twice and rounded up: 5,500,000 bytes gives
                // about 5.25 and shows as 6MB, and 0 bytes shows as 0MB.
                int totalDownloadSizeMbs =(int)(Math.Ceiling((double)totalDownloadSize / 1024 / 1024));
                areaName.Text = string.Format("Downloads for area: {0} ({1}MB)", area.sectionName, totalDownloadSizeMbs);
            }
            // The window is shown only after all rows and button handlers are in place.
            m_downloadsLayout.AddView(downloadHeaderView);

            m_downloadsLayout.Visibility = ViewStates.Visible;
        }

        public void DownloadFile(MapDataDownload d)
        {
            MainActivity mainActivity = Activity as MainActivity;

            ActiveDownload active_download = new ActiveDownload();
            active_download.name = d.name;
            if (!d.url.StartsWith("http://") && !d.url.StartsWith("https://"))
            {
                d.url = d.url.Insert(0, "http://");
            }
            active_download.url = d.url;
            try
            {
                Uri myUri = new Uri(d.url);
                // The segments of an absolute URI start with "/", so index Count - 2 is the
                // segment before the file name; with a single segment the index is -1 and the
                // exception goes to the catch.
                string paramKey = myUri.Segments[myUri.Segments.Count() - 2];

                active_download.path = paramKey + Path.GetFileName(d.url);
                active_download.path = Path.GetFileName(d.url);
                active_download.dateStarted = DateTime.UtcNow;
                active_download.download_type = SydeRo.DownloadType.Map;
                active_download.required = false;
                DownloadHandler downloader = new DownloadHandler(m_context);
                downloader.DownloadFile(active_download);


                d.status = (int)MapDataStatus.Downloading;
                (new MapDataDownloadDAO(SettingsDBHelper.Instance, mainActivity)).UpdateMapDataDownload(d);

            }

            catch (Exception ex)
            {
                Utils.Log("Filedownloader.Could not download file: " + d.url, "info");
                Utils.Log("Error: " + ex, "info");
                FirebaseCrash.Report(ex);
            }

        }

        /// <summary>
        /// Reads the download's status from the current database, then lets the next database's
        /// record override it; with neither record the result is NotDownloaded. Example: Downloaded
        /// in current and Update in next gives Update.
        /// </summary>
        public MapDataStatus getDownloadStatus(int downloadID)
        {

            MapDataStatus ret = MapDataStatus.NotDownloaded;
            MapDataDownload current = DatabaseManager.GetMapDownloadForDownloadID(downloadID, DatabaseManager.GetDatabase("current"));

            if (current != null)
            {
                ret = (MapDataStatus)current.status;
            }

            MapDataDownload next = DatabaseManager.GetMapDownloadForDownloadID(downloadID, DatabaseManager.GetDatabase("next"));

            if (next != null)
            {
                ret = (MapDataStatus)next.status;
            }

            return ret;
        }

        #endregion 

        #region drawing code

        /// <summary>
        /// Opens the window for the first area in m_AreaList whose bounds contain the point. Later
        /// overlapping areas are not checked, and with no match nothing is shown.
        /// </summary>
        public async Task ShowDownloadsList(AreaBound testPoints)
        {
            foreach (DownloadSection area in m_AreaList)
            {
                if (area.bounds.Contains(testPoints))
                {
                    await generateDownloadWindow(area);
                    return;
                }
            }

        }

        /// <summary>
        /// Marks the record Deleting and saves it, then deletes its file when a path is set. Next
        /// it resets every record sharing its URL to no path and NotDownloaded, and finally saves
        /// the passed record as NotDownloaded. A failed file delete is logged and reported, and the
        /// reset still happens. The passed object keeps its own path field.
        /// </summary>
        public  void DeleteData(MapDataDownload download)
        {

            MainActivity mainActivity = Activity as MainActivity;
            download.status = (int)MapDataStatus.Deleting;
            (new MapDataDownloadDAO(SettingsDBHelper.Instance, mainActivity)).UpdateMapDataDownload(download);


            if (download.path != null)
            {
                try
                {
                    File.Delete(download.path);
                    Utils.Log("Deleted file: " + download.path, "info");
                }

                catch (Exception ex)
                {
                    FirebaseCrash.Report(ex);
                    Utils.Log("Error deleting file " + download.path + ex, "error");
                }
            }

            // Every record returned for the same URL is reset, not only the one passed in.
            List<MapDataDownload> new_downloads = SydeRo.DatabaseManager.GetAllMapDataDownloadsFromUrl(download.url);

            foreach (MapDataDownload d in new_downloads)
            {
                d.path = null;
                d.status = (int)MapDataStatus.NotDownloaded;
                (new MapDataDownloadDAO(SettingsDBHelper.Instance, mainActivity)).UpdateMapDataDownload(d);
            }


            download.status = (int)MapDataStatus.NotDownloaded;
            (new MapDataDownloadDAO(SettingsDBHelper.Instance, mainActivity)).UpdateMapDataDownload(download);
        }


        /// <summary>
        /// Switches the band: posts the button highlight and shows the progress bar, records the
        /// band, takes its area list from MainActivity, redraws, then posts hiding the progress
        /// bar. If the host is not MainActivity, m_AreaList keeps its previous areas. Any thread
        /// may call it, because every view change is posted.
        /// </summary>
        public async Task SelectButton(SelectedSection sectionID)
        {
            m_handler.Post(() =>
            {
                switch (sectionID)
                {
                    case SelectedSection.LOWALTITUDE:
                        lowAltButton.Selected = true;
                        lowAltButton.SetTextColor(new Android.Graphics.Color(ContextCompat.GetColor(m_context, Resource.Color.cardview_light_background)));

                        highAltButton.Selected = false;
                        highAltButton.SetTextColor(new Android.Graphics.Color(ContextCompat.GetColor(m_context, Resource.Color.primary_text)));
                        break;
                    case SelectedSection.HIGHALTITUDE:
                        lowAltButton.Selected = false;
                        lowAltButton.SetTextColor(new Android.Graphics.Color(ContextCompat.GetColor(m_context, Resource.Color.primary_text)));

                        highAltButton.Selected = true;
                        highAltButton.SetTextColor(new Android.Graphics.Color(ContextCompat.GetColor(m_context, Resource.Color.cardview_light_background)));

                        break;
                }
                m_progress.Visibility = ViewStates.Visible;
            });
            // Set before drawing so a later Update redraws the same band.
            m_currentSection = sectionID;

            MainActivity mainActivity = Activity as MainActivity;

            switch (sectionID)
            {
                case SelectedSection.LOWALTITUDE:
                    if (mainActivity != null)
                    {
                        m_AreaList = mainActivity.m_AreaListLow;
                    }
                    break;
                case SelectedSection.HIGHALTITUDE:
                    if (mainActivity != null)
                    {
                        m_AreaList = mainActivity.m_AreaListHigh;
                    }
                    break;
            }



            await DrawMapSections(sectionID);

            m_handler.Post(() => m_progress.Visibility = ViewStates.Gone);
        }

        /// <summary>
        /// Redraws one polygon per area in m_AreaList, colored by the statuses in the current
        /// database. Any Downloading status gives DOWNLOADINGCOLOR, else any Update gives
        /// UPDATECOLOR, else any Downloaded gives DOWNLOADEDCOLOR, else the fill stays 0. An area
        /// colored as downloaded that still has an entitled NotDownloaded item turns UPDATECOLOR:
        /// Downloaded plus NotDownloaded with the user subscribed gives UPDATECOLOR.
        /// </summary>
        public async Task DrawMapSections(SelectedSection sectionID)
        {
            // Nothing is drawn before the map is ready; OnMapReady draws the sections then.
            if (map == null)
            {
                return;
            }
            // The semaphore keeps passes from interleaving. The clear and every polygon add are
            // posted to the same looper in order, so each pass's clear runs after the previous
            // pass's adds and before its own.
            await m_mapDrawing.WaitAsync();
            m_handler.Post(() => map.Clear());
            Activity activity = Activity;
            MainActivity mainActivity = activity as MainActivity;

            SydeRo.Database currentDB = DatabaseManager.GetDatabase("current");
            SydeRo.Database nextDB = DatabaseManager.GetDatabase("next");

            // Polygon options come from MainActivity per band, keyed by area Id; an area with no
            // options entry is not drawn.
            Dictionary<int, PolygonOptions> areaPolyOptions = sectionID.Equals(SelectedSection.LOWALTITUDE) ? mainActivity.m_PolyOptionsLow : mainActivity.m_PolyOptionsHigh;

            foreach (DownloadSection map_area in m_AreaList)
            {

                // Declared inside the loop so each posted closure keeps its own area's color.
                int fillColor = 0;
                bool areaDownloaded = false;

                List<int> list = new MapDataDownloadDAO(SettingsDBHelper.Instance, mainActivity).GetDownloadStatusList(currentDB, map_area.Id);

                if (list.Contains((int)MapDataStatus.Downloading))
                {
                    //downloading
                    fillColor = DOWNLOADINGCOLOR;
                }
                else if (list.Contains((int)MapDataStatus.Update))
                {
                    fillColor = UPDATECOLOR;
                }
                else if (list.Contains((int)MapDataStatus.Downloaded))
                {
                    areaDownloaded = true;
                    fillColor = DOWNLOADEDCOLOR;
                }

                foreach (MapDataDownload d in (new MapDataDownloadDAO(SettingsDBHelper.Instance, mainActivity)).GetMapDownloadsForSectionID(map_area.Id, currentDB))
                {
                    SubscriptionManager sub_manager = new SubscriptionManager();
                    if (await sub_manager.CanUserDownloadData(d) && d.status.Equals((int)MapDataStatus.NotDownloaded) && areaDownloaded)
                    {
                        fillColor = UPDATECOLOR;
                    }
                }

                m_handler.Post(() =>
                {
                    if (areaPolyOptions.ContainsKey(map_area.Id))
                    {
                        // The options object comes from MainActivity and is recolored in place
                        // just before each add.
                        areaPolyOptions[map_area.Id].InvokeFillColor(fillColor);
                        map.AddPolygon(areaPolyOptions[map_area.Id]);
                    }

                });
            }
            // Released once all posts are queued, not after they run; the looper's order still
            // keeps the passes apart.
            m_mapDrawing.Release();
        }
        #endregion
    }

    
}
