/*
 * OnCreate prepares the map fragment: it warns when GPS is off, allocates the bounds, collections
 * and colours used elsewhere, builds the periodic timers, loads overlay display names from the
 * database, creates the HUD boxes and subscribes to waypoint changes. Traffic, track and live-send
 * timers start only when their boolean setting is true, and the HUD timer always starts. The
 * dynamic overlay, playback, lightning and sigmet timers are only created here. System.Timers
 * callbacks run on thread-pool threads, so the handlers that touch views go through RunOnUiThread.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Locations;
using Android.OS;
using SydeRo;
using System;
using System.Collections.Generic;
using System.Timers;
using Location = US.Sollanex.ME.Location;

namespace evvilin
{
    public partial class MapFragment
    {
        #region Overrides

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Without this, the fragment's options menu callbacks are not called.
            SetHasOptionsMenu(true);

            // Showing message on location disabled
            LocationManager locationManager = (LocationManager)Activity.GetSystemService(Context.LocationService);
            // Only the GPS provider is checked, so the dialog still appears when network location
            // is on.
            if (!locationManager.IsProviderEnabled(LocationManager.GpsProvider))
            {
                AlertDialog.Builder alert_location = new AlertDialog.Builder(Activity);
                alert_location.SetTitle("Location Services Not Active");
                alert_location.SetMessage("Please enable Location Services to use the moving map");
                alert_location.SetPositiveButton("Settings", (senderAlert, args) =>
                {
                    Intent intent = new Intent(Android.Provider.Settings.ActionLocationSourceSettings);
                    StartActivity(intent);
                });

                alert_location.SetNegativeButton("Cancel", (senderAlert, args) =>
                {
                    // Show does not block, so OnCreate carries on whichever button is pressed;
                    // Cancel only closes the dialog.
                    return;
                });
                alert_location.Show();
            }

            m_topLeftLocation = new Location();
            m_bottomRightLocation = new Location();
            m_traffics = new List<string>();
            m_radarType = "";
            m_dynamicOverlays = new Dictionary<string, string>();
            m_overlayTimeStrings = new List<string>();
            // Intervals are in milliseconds, so 2 * 1000 ticks every 2 s; a new Timer stays
            // stopped until Start.
            m_trafficTimer = new Timer(2 * 1000);
            m_trafficTimer.Elapsed += delegate { DrawTraffic(); };
            if (Utils.getBoolSetting("showTraffic", false))
                m_trafficTimer.Start();
            m_trackTimer = new Timer(6 * 1000);
            m_trackTimer.Elapsed += delegate { SaveTrackTimeOut(); };
            if (Utils.getBoolSetting("trackEnabled", false))
                m_trackTimer.Start();
            m_FentadexLiveTimer = new Timer(8 * 1000);
            m_FentadexLiveTimer.Elapsed += delegate { FentaDexLiveSend(); };
            if (Utils.getBoolSetting("fentadexLive", false))
            {
                FentaDexLiveConnection.Connect();
                m_FentadexLiveTimer.Start();
            }
            m_HudTimer = new Timer(1 * 1000);
            // This timer starts unconditionally and raises OnTimerElapsed once a second.
            m_HudTimer.Elapsed += delegate { OnTimerElapsed.Invoke(); };
            m_HudTimer.Start();
            m_dynamicOverlayTimer = new Timer(2 * 60 * 1000);
            // The refresh changes the frame lists that the buttons use, so it runs on the UI thread.
            m_dynamicOverlayTimer.Elapsed += delegate { Activity.RunOnUiThread(() => { UpdateDynamicOverlayImage(); }); };
            m_dynamicOverlayPlayTimer = new Timer(500);
            // Each 500 ms tick simulates a tap on the forward button, which steps the overlay
            // animation one frame.
            m_dynamicOverlayPlayTimer.Elapsed += delegate { Activity.RunOnUiThread(() => { forward_button.CallOnClick(); }); };
            m_lightningTimer = new Timer(30 * 1000);
            m_lightningTimer.Elapsed += delegate { drawLightning(); };
            m_SigmetTimer = new Timer(2 * 60 * 1000);
            // The async handler returns at its await, so the timer does not wait for the update
            // before the next tick.
            m_SigmetTimer.Elapsed += async delegate { await SigmetManager.GetInstance().updateSigmetStates(); };

            // The last argument is alpha: the past and future legs at 100 are fainter than the
            // present leg at 200.
            m_pastLegColor = new Color(0, 0, 255, 100);
            m_presentLegColor = new Color(255, 0, 255, 200);
            m_futureLegColor = new Color(255, 0, 0, 100);

            m_overlayNames = new Dictionary<string, string>();

            foreach (MapOverlayDatabaseModel overlay in DatabaseManager.GetMapOverlays())
            {
                // For area "ABC" this looks up a string resource named "abc". GetIdentifier
                // returns 0 when none exists, and then the raw area name is shown.
                int identifier = Resources.GetIdentifier(overlay.area_name.ToLower(), "string", Activity.PackageName);
                var name = identifier != 0 ? GetString(identifier) : overlay.area_name;
                // The map is keyed by display name, so Add throws if two areas share one.
                m_overlayNames.Add(name, overlay.area_name);
            }

            m_route = new Route("Route");
            m_HudBoxes = new HudBox[MAXNUMBEROFHUDBOXES];
            for (int i = 0; i < MAXNUMBEROFHUDBOXES; i++)
            {
                m_HudBoxes[i] = new HudBox(i.ToString(), this, Activity.BaseContext);
                m_HudBoxes[i].Id = Utils.GenerateViewId();
            }
            // These static lists are replaced with empty ones each time a fragment is created.
            Utils.m_AreaListLow = new List<DownloadSection>();
            Utils.m_AreaListHigh = new List<DownloadSection>();

            // Hiding all waypoints first, then showing them only when the setting is on, redraws
            // them from the current list.
            UserWaypointManager.GetInstance().OnWaypointsChanged += () =>
            {
                hideUserWaypoints();
                if (Utils.getBoolSetting("showUserWaypoints", false))
                {
                    showUserWaypoints();
                }
            };
        }
        #endregion Overrides
    }
}
