/*
 * Drives the chart view's overlays and on-screen instruments for the map fragment: it raises the
 * downloaded chart under the map centre above the other charts, turns the map's reported top-left
 * corner into a pixels-per-nautical-mile scale, lays out the heads-up display boxes, and shows
 * user-waypoint, obstacle and nearby-item markers. The lifecycle overrides keep the map view, the
 * shared-preference listener and the dynamic-overlay timers in step with the fragment's state. A
 * map tap goes through markerSetup, which fills a scrollable nearby list and a temporary
 * "Terminals" marker layer, and showTerminalDialog is where that list is opened or torn down. A
 * long click on a HUD box opens a picker whose choice comes back through OnClick, with
 * m_HudBoxToChange carrying the chosen box between the two calls. screenLocked, set by SetLocked,
 * makes markerSetup ignore taps.
 */
using System;
using Android.Graphics;
using US.Sollanex.ME;
using System.Threading;
using US.Sollanex.ME.Styles;
using System.Collections.Generic;
using System.Net.Http;
using US.Sollanex.ME.Markers;
using Android.Locations;
using System.Timers;
using SydeRo;
using Android.Preferences;
using Android.Support.V7.App;

namespace evvilin
{
	using Android.Widget;
	using Android.App;
	using Android.Graphics.Drawables;
	using Android.Views;
	using Android.OS;
	using Android.Gms.Location;
	using Android.Gms.Common;
	using Android.Gms.Common.Apis;
    using Android.Content;
    using Android.Content.Res;
    using Android.Util;
    using Android.Content.PM;
    using System.Threading;
    using ICSharpCode.SharpZipLib.Zip;
    using Android.Net;
    using Firebase.Auth;
    using System.Linq;
    using Firebase.Database;
    using Plugin.Connectivity;
    using Firebase.Crash;
    using Android.Provider;
    using Firebase;
    using Android.Bluetooth;
    using Location = US.Sollanex.ME.Location;

    public partial class MapFragment
	{
        void setDownloadedMapsZOrder(Location centerlocation)
        {
            // The cast gives null if the fragment is detached or hosted elsewhere, and area bounds
            // are only used once the activity reports that reading them is done.
            MainActivity activity = Activity as MainActivity;
            if (activity != null && activity.readingBoundsDone)
            {
                if (m_currentMapList?.Count > 0)
                {
                    // The map centre is wrapped in an AreaBound so that it can be tested with the
                    // same Contains check the download areas use.
                    AreaBound centerBound = new AreaBound();
                    centerBound.latitude = centerlocation.Latitude;
                    centerBound.longitude = centerlocation.Longitude;

                    // Every current chart is first reset to z-order 3, so that only the chart
                    // chosen below ends up above the rest at 4.
                    foreach (MapDataDownload cml in m_currentMapList)
                    {
                        m_mapView.SetMapZOrder(cml.name, 3);
                    }
                    // Sectional and low en-route charts take their focus area from the low list,
                    // and high en-route charts from the high list. Only the first map's type
                    // decides which list is used.
                    if (m_currentMapList[0].chart_type.Equals((int)ChartType.Sectional) || m_currentMapList[0].chart_type.Equals((int)ChartType.EnRouteLo))
                    {
                        // When no area contains the centre, or none of its maps is both switched
                        // on and in the current list, GetMapInFocus returns an empty name and that
                        // name is passed on unchanged.
                        string name = GetMapInFocus(centerBound, activity.m_AreaListLow);
                        m_mapView.SetMapZOrder(name, 4);
                    }
                    else if (m_currentMapList[0].chart_type.Equals((int)ChartType.EnRouteHi))
                    {
                        string name = GetMapInFocus(centerBound, activity.m_AreaListHigh);
                        m_mapView.SetMapZOrder(name, 4);
                    }
                }
            }
        }

        string GetMapInFocus(AreaBound testPoints, List<DownloadSection> areaList)
        {
            // Areas are searched in list order and the first match wins. If two areas overlap the
            // centre, the earlier one decides the chart, even if a later area also has a matching
            // map.
            foreach (DownloadSection area in areaList)
            {
                if (area.bounds.Contains(testPoints))
                {
                    foreach (MapDataDownload mapData in DatabaseManager.GetMapDataDownloadMaps(area.Id))
                    {
                        foreach (MapDataDownload cml in m_currentMapList)
                        {
                            // A map is accepted only when it is switched on in the database and
                            // its name is also in m_currentMapList. A downloaded map that is
                            // turned off is never picked.
                            if (mapData.status.Equals((int)MapDataDownload.Status.ON))
                            {
                                if (cml.name == mapData.name)
                                {
                                    return mapData.name;
                                }
                            }
                        }
                    }
                }
            }

            return "";
        }

        #region ILocationReceiver implementation

        public void ReceiveLocation(Location location)
        {
            // The map reports its top-left corner, and everything else about the visible area,
            // including the scale, is derived from that corner and the current centre.
            m_topLeftLocation = location;
            calculateScreenCoordinates();
        }

        void calculateScreenCoordinates()
        {

            // The bottom-right corner is the top-left corner mirrored through the centre (2 ×
            // centre − topLeft). For example, a centre latitude of 10 and a top-left latitude of
            // 12 give a bottom-right latitude of 8.
            m_bottomRightLocation.Latitude = m_mapView.CenterCoordinate.Latitude - m_topLeftLocation.Latitude + m_mapView.CenterCoordinate.Latitude;
            m_bottomRightLocation.Longitude = m_mapView.CenterCoordinate.Longitude - m_topLeftLocation.Longitude + m_mapView.CenterCoordinate.Longitude;

            // This point sits at the top-right corner, so the route from the top-left corner to it
            // measures the width of the screen along its top edge.
            Location other = new Location(m_topLeftLocation.Latitude, m_bottomRightLocation.Longitude);

            double nauticalMileDistance = US.Sollanex.ME.Math.NauticalMilesInRoute(new Location[] { m_topLeftLocation, other });

            // The check skips a zero width, which would otherwise make the division below produce
            // infinity. Example: 1080 pixels across 20 nm gives a scale of 54 pixels per nautical
            // mile, and that value is passed to the rocketbox and mile-marker code.
            if (nauticalMileDistance > 0)
            {
                m_mapScale = Resources.DisplayMetrics.WidthPixels / nauticalMileDistance;
                checkRocketboxesScale(m_mapScale);
                drawAllMileMarkers();
            }
        }

		#endregion

        #region Activity lifecycle        

        public override void OnHiddenChanged(bool hidden)
        {
            base.OnHiddenChanged(hidden);

            // The map view is hidden along with the fragment and shown again when the fragment
            // returns.
            if (hidden)
            {
                m_mapView.Visibility = ViewStates.Gone;
            }
            else {
                m_mapView.Visibility = ViewStates.Visible;
            }
        }

        public override void OnResume()
        {
            base.OnResume();
            m_mapView.OnResume();
            // The preference listener is registered only while the fragment is resumed and is
            // removed again in OnPause, so preference changes are not delivered to a paused
            // fragment.
            PreferenceManager.GetDefaultSharedPreferences(Activity).RegisterOnSharedPreferenceChangeListener(this);
            // The overlay refresh timer runs only while some dynamic overlay is chosen, and the
            // play timer only while playback is active, so resuming does not start timers the user
            // never turned on.
            if (!m_currentDynamicOverlay.Equals(DynamicOverlay.None))
            {
                m_dynamicOverlayTimer.Start();
            
            }
            if (m_dynamicOverlayPlaying)
            {
                m_dynamicOverlayPlayTimer.Start();
            }
        }

        public override void OnPause()
        {
            base.OnPause();
            m_mapView.OnPause();
            PreferenceManager.GetDefaultSharedPreferences(Activity).UnregisterOnSharedPreferenceChangeListener(this);
            // This stops the same timers that OnResume started, under the same conditions.
            if(!m_currentDynamicOverlay.Equals(DynamicOverlay.None)){
            m_dynamicOverlayTimer.Stop();
            }
            if (m_dynamicOverlayPlaying){
                m_dynamicOverlayPlayTimer.Stop();
            }
        }


		public override void OnStop ()
		{
            base.OnStop ();
            // OnStop repeats the timer stops from OnPause.
            if (!m_currentDynamicOverlay.Equals(DynamicOverlay.None))
            {
                m_dynamicOverlayTimer.Stop();
            }
            if (m_dynamicOverlayPlaying)
            {
                m_dynamicOverlayPlayTimer.Stop();
            }
		}
        #endregion

        public void SetLocked(bool locked)
        {
            // Zoom, clicks and panning are all switched off together, and screenLocked also makes
            // markerSetup ignore taps.
            screenLocked = locked;
            m_mapView.SetZoomEnabled(!locked);
            m_mapView.Clickable = !locked;
            m_mapView.SetPanEnabled(!locked);
        }

        public void CreateHud()
        {
            // The HUD text colour comes from the "hudColor" preference. If it has never been set,
            // the blue-grey material colour is used.
            Color hudColor  = new Color(PreferenceManager.GetDefaultSharedPreferences(Android.App.Application.Context).GetInt("hudColor", Android.Support.V4.Content.ContextCompat.GetColor(Android.App.Application.Context, Resource.Color.material_blue_grey_950)));

            m_hud_layout.RemoveAllViews();

            int hudBoxSize = dpToPx(100);
            // The box count comes from the shorter screen side, so it stays the same when the
            // device is rotated. Example: a shorter side of 1080 px and a box size of 270 px give
            // 4, and 4 × 2 − 1 = 7 boxes: box 0 plus two rows of three.
            m_numberOfHudBoxes = System.Math.Min(Resources.DisplayMetrics.WidthPixels, Resources.DisplayMetrics.HeightPixels) / hudBoxSize;
            m_numberOfHudBoxes = m_numberOfHudBoxes * 2 - 1;

            //without this check the app can crash on mobile devices because to many views are added
            if (m_numberOfHudBoxes > MAXNUMBEROFHUDBOXES)
            {
                m_numberOfHudBoxes = MAXNUMBEROFHUDBOXES;
            }

            // m_HudBoxes must hold at least m_numberOfHudBoxes entries, which the cap above keeps
            // true as long as the array is at least MAXNUMBEROFHUDBOXES long.
            for (int i = 0; i < m_numberOfHudBoxes; i++)
            {
                m_HudBoxes[i].box.SetOnLongClickListener(this);
                m_HudBoxes[i].box.SetTextColor(hudColor);
            }
            // The layout is rebuilt using the last saved size choice, which defaults to the small
            // HUD.
            ShowHud(Utils.getBoolSetting("bigHud",false));
        }
        //This method is called when a HUD is on long click
        public bool OnLongClick(View view)
        {
            // Each box is found by matching the view's Tag to its name. First throws if no box has
            // that name.
            m_HudBoxToChange = m_HudBoxes.First(v => v.name.Equals(view.Tag.ToString()));
            
            // Box 0 controls the HUD size. Every other box picks what information it shows. In
            // both cases this fragment is the list's click listener, so the answer arrives in
            // OnClick.
            if (view.Tag.Equals(m_HudBoxes[0].name))
            {
                //show alterItem dialog
                AlertDialog.Builder alert = new AlertDialog.Builder(Activity);
                alert.SetTitle("Select HUD Size");
                alert.SetItems(new string[] { "Small HUD", "Big HUD" }, this);
                alert.Show();
            }
            else {
                //show alterItem dialog
                AlertDialog.Builder alert = new AlertDialog.Builder(Activity);
                alert.SetTitle("Select Info");
                alert.SetItems(Resource.Array.selectinfO, this);
                alert.Show();
            }


            
            return true;
        }

        // this is where the HUD click acts. it should act depending on where the click came from. 
        public void OnClick(IDialogInterface dialog, int position)
        {
            // m_HudBoxToChange was set in OnLongClick and tells OnClick which of the two pickers
            // produced this answer.
            if (m_HudBoxToChange.name.Equals(m_HudBoxes[0].name))
            {
                if (position == 0)
                {
                    // Position 0 is "Small HUD" and position 1 is "Big HUD", in the order of the
                    // items passed to the dialog.
                    ShowHud(false);
                }
                else {
                    ShowHud(true);
                }
            }
            else {
                // The list position is cast straight to HudBoxType, so the order of the entries in
                // the selectinfO array has to match the order of the enum values.
                HudBoxType newHudType = (HudBoxType)position;
                m_HudBoxToChange.SetType(newHudType);
                
            }
        }


        private void ShowHud(bool bigHud)
        {
            // The choice is saved first, so that CreateHud restores the same size later.
            Utils.saveSetting("bigHud", bigHud);
            int hudBoxSize = dpToPx(100);
            m_hud_layout.RemoveAllViews();

            // Box 0 is added with its existing layout. Boxes 1 to (n−1)/2 form the first row, each
            // to the right of the one before. In the small HUD, the remaining boxes form a second
            // row. In the big HUD, the remaining boxes are not added at all.
            for (int i = 0; i < m_numberOfHudBoxes; i++)
            {
                if (i == 0)
                {

                    m_hud_layout.AddView(m_HudBoxes[i]);

                }
                else {

                    if (i <= (m_numberOfHudBoxes - 1) / 2)
                    {
                        m_HudBoxes[i].setBigHudSize(bigHud);
                        // A big box is a full square, and a small box is half as tall, so two
                        // small rows take the height of one big row.
                        RelativeLayout.LayoutParams resizeLayout = bigHud ? new RelativeLayout.LayoutParams(hudBoxSize, hudBoxSize) : new RelativeLayout.LayoutParams(hudBoxSize, hudBoxSize / 2);
                        resizeLayout.AddRule(LayoutRules.RightOf, m_HudBoxes[i - 1].Id);
                        m_HudBoxes[i].LayoutParameters = resizeLayout;
                        m_hud_layout.AddView(m_HudBoxes[i]);

                        // The aircraft events are raised again with the current fix so that boxes
                        // that were just re-added show values straight away. Altitude is converted
                        // from metres to feet and speed from metres per second to knots, so 100
                        // m/s shows as 194.
                        if (OnAirCraftLocationChanged != null)
                        {
                            OnAirCraftLocationChanged(new Location(_currentLocation.Latitude, _currentLocation.Longitude));
                        }
                        if (OnAirCraftAltitudeChanged != null)
                        {
                            OnAirCraftAltitudeChanged((int)(_currentLocation.Altitude * 3.2808));
                        }
                        if (OnAirCraftGroundSpeedChanged != null)
                        {
                            OnAirCraftGroundSpeedChanged((int)(_currentLocation.Speed * 1.9438444924406046));
                        }

                    }
                    else if(!bigHud) {

                        m_HudBoxes[i].setBigHudSize(false);

                        RelativeLayout.LayoutParams resizeLayout = new RelativeLayout.LayoutParams(hudBoxSize, hudBoxSize / 2);

                        // With 7 boxes, (n−1)/2 is 3. Box 4 starts the second row below box 1 and
                        // to the right of box 0. Boxes 5 and 6 sit below boxes 2 and 3 and to the
                        // right of the previous box.
                        if (i == (m_numberOfHudBoxes - 1) / 2 + 1)
                        {
                            resizeLayout.AddRule(LayoutRules.Below, m_HudBoxes[1].Id);
                            resizeLayout.AddRule(LayoutRules.RightOf, m_HudBoxes[0].Id);
                        }
                        else {

                            resizeLayout.AddRule(LayoutRules.Below, m_HudBoxes[i - (m_numberOfHudBoxes - 1) / 2].Id);
                            resizeLayout.AddRule(LayoutRules.RightOf, m_HudBoxes[i - 1].Id);
                        }

                        m_HudBoxes[i].LayoutParameters = resizeLayout;
                        m_hud_layout.AddView(m_HudBoxes[i]);
                    }
                }

            }

        }

		private void showUserWaypoints(){
            // Each saved waypoint becomes a marker whose metadata is its identifier, with the same
            // weight of 1 for every waypoint.
            List<MarkerInfo> markersUserWaypoints = new List<MarkerInfo>();
			
			foreach (WaypointDatabaseModel waypoint in UserWaypointManager.GetInstance().GetAllUserWaypoints()) {
                var markerInfo = new MarkerInfo();
                markerInfo.MetaData = waypoint.identifier;
                markerInfo.Location = new Location(Convert.ToDouble(waypoint.latitude), Convert.ToDouble(waypoint.longitude));
                markerInfo.Weight = 1;
                markerInfo.MinimumLevel = 0;
                markersUserWaypoints.Add(markerInfo);
            }

			// The layer is an in-memory marker map drawn at z-order 5 and clustered within 30.
			// This fragment is set as its delegate, and hit testing is on so that the markers can
			// be tapped.
			MarkerMapInfo userMarkerMapInfo = new MarkerMapInfo();
			userMarkerMapInfo.MapType = MapType.KMapTypeMemoryMarker;
			userMarkerMapInfo.Name = "userWaypointMarkerLabels";
			userMarkerMapInfo.ZOrder = 5;
			userMarkerMapInfo.Alpha = 1.0f;
			userMarkerMapInfo.ClusterDistance = 30;
            userMarkerMapInfo.MarkerMapDelegate = this;
            userMarkerMapInfo.HitTestingEnabled = true;
            userMarkerMapInfo.FadeEnabled = true;
			userMarkerMapInfo.MarkerImageLoadingStrategy = MarkerImageLoadingStrategy.KMarkerImageLoadingAsynchronous;
            userMarkerMapInfo.Markers = markersUserWaypoints.ToArray();
            userMarkerMapInfo.MaxLevel = 18;

            m_mapView.AddMapUsingMapInfo(userMarkerMapInfo);
		}

		private void hideUserWaypoints(){
			// Both layer names are removed. A name with no layer behind it is passed to RemoveMap
			// in the same way.
			m_mapView.RemoveMap("userWaypointMarkers",true);
			m_mapView.RemoveMap("userWaypointMarkerLabels",true);
		}

        /**
		 * Obstacles
		 */
		private void showObstacles(){
			List<MarkerInfo> markerList = new List<MarkerInfo>();
			// The position of this refresh is stored in m_previousObstacleUpdateLocation, and only
			// obstacles that the database returns around _currentLocation are loaded.
			m_previousObstacleUpdateLocation = new Location(_currentLocation.Latitude, _currentLocation.Longitude);
			foreach (Obstacle obstacle in DatabaseManager.GetObstaclesAroundCoordinate(_currentLocation))
			{
				var info = new MarkerInfo();
				info.MetaData = obstacle.Id.ToString();
				info.Location = new Location(Convert.ToDouble(obstacle.Latitude), Convert.ToDouble(obstacle.Longitude));
				// Each obstacle marker is weighted by its AMSL value, while user waypoints all use
				// a weight of 1.
				info.Weight = obstacle.AMSL;
				info.MinimumLevel = 0;
				markerList.Add(info);
			}

			MarkerMapInfo markerInfo = new MarkerMapInfo();
			markerInfo.MapType = MapType.KMapTypeMemoryMarker;
			markerInfo.Name = "obstacleMarkers";
			markerInfo.ZOrder = 5;
			markerInfo.Alpha = 1.0f;
			markerInfo.ClusterDistance = 30;
			markerInfo.MarkerMapDelegate = this;
			markerInfo.HitTestingEnabled = true;
			markerInfo.FadeEnabled = true;
			markerInfo.MarkerImageLoadingStrategy = MarkerImageLoadingStrategy.KMarkerImageLoadingAsynchronous;
			markerInfo.Markers = markerList.ToArray ();
			markerInfo.MaxLevel = 18;

			// Any earlier obstacle layer is removed before the new one is added, so repeated calls
			// replace the markers instead of stacking layers.
			m_mapView.RemoveMap("obstacleMarkers", true);
			m_mapView.AddMapUsingMapInfo (markerInfo);
		}

		private void hideObstacles(){
			m_mapView.RemoveMap("obstacleMarkers", true);
		}

		public override void OnActivityResult(int requestCode, [Android.Runtime.GeneratedEnum] Result resultCode, Intent data)
		{
			base.OnActivityResult(requestCode, resultCode, data);
			// Request code 3 with an Ok result carries the identifier of the terminal to jump to
			// in the "terminal" extra.
			if (requestCode.Equals(3) && resultCode == Result.Ok )//jump to terminal
			{
				TerminalDatabaseModel item = DatabaseManager.GetTerminalforIdentifier(data.GetStringExtra("terminal"));
				// The camera moves to the terminal at a 3D height of 120000, with 3 as the second
				// argument.
				m_mapView.SetLocation3D(new Location3D(item.latitude, item.longitude, 120000), 3);
				HaloPulse searchHalo = new HaloPulse ();
				searchHalo.AnimationDuration = 2.5f;
				searchHalo.Fade = false;
				searchHalo.Name = "searchHalo";
				searchHalo.MinRadius = dpToPx (100);
				searchHalo.MaxRadius = dpToPx(20);
				searchHalo.LineStyle = m_haloLineStyle;
				searchHalo.Location = new Location (item.latitude,item.longitude);
				m_mapView.AddHaloPulse (searchHalo);
				// The timer fires once after 10 seconds because AutoReset is false, and then
				// removes the halo by its name "searchHalo".
				System.Timers.Timer timer = new System.Timers.Timer (10000);
				timer.Elapsed += (object sender, ElapsedEventArgs e) => {
					m_mapView.RemoveHaloPulse("searchHalo");
				};
				timer.AutoReset = false;
				timer.Start ();
			}
		}

		private void markerSetup(Location location, bool showAerodromes, bool showAlas, bool showWaypoints, bool showHeliports, bool showNavaids)
		{
			try
			{
                // A locked screen ignores taps entirely. Otherwise a tap either opens the nearby
                // panel when it is hidden or closes it when it is showing.
                if (!screenLocked)
                {
                    if (nearby_scroll.Visibility.Equals(ViewStates.Gone))
                    {
                        var tappedPoint = new Android.Locations.Location("tapped");
                        tappedPoint.Latitude = location.Latitude;
                        tappedPoint.Longitude = location.Longitude;

                        // The nearest items are filtered by the five show flags, and the result is
                        // kept in nearby_terminals_list for later use.
                        var items = DatabaseManager.GetNearestItems(tappedPoint, showAerodromes, showAlas, showWaypoints, showHeliports, showNavaids);

                        nearby_terminals_list = items;

                        // A fresh "Terminals" dynamic marker layer is added for this panel, and
                        // showTerminalDialog(false) removes it again.
                        var dynamicInfo = new DynamicMarkerMapInfo();
                        dynamicInfo.Delegate = this;
                        dynamicInfo.Name = "Terminals";
                        dynamicInfo.ZOrder = 5;

                        m_mapView.AddMapUsingMapInfo(dynamicInfo);

                        LayoutInflater inflater = (LayoutInflater)Activity.GetSystemService(Context.LayoutInflaterService);

                        // The delete button is shown only while a route point is selected.
                        deletePointButton.Visibility = m_closestPoint == null ? ViewStates.Gone : ViewStates.Visible;

                        // The loop starts at −1 so that the first row is always the "Insert User
                        // Waypoint" row, placed before the nearest items.
                        for (var i = -1; i < nearby_terminals_list.Count; i++)
                        {
                            var view = (RelativeLayout)inflater.Inflate(Resource.Layout.nearby_row_layout, null);
                            var imageview = (ImageView)view.FindViewById(Resource.Id.ImageViewIcon);
                            var terminal_name = (TextView)view.FindViewById(Resource.Id.TextViewName);
                            var waypointExtraInfo = (TextView)view.FindViewById(Resource.Id.TextViewExtraInfo);
                            var addButton = (ImageView)view.FindViewById(Resource.Id.ImageViewAddButton);

                            DynamicMarker marker = new DynamicMarker();

                            if (i == -1)
                            { // insert user waypoint option
                                addButton.Visibility = ViewStates.Gone;
                                
                                Android.Locations.Location tappedPointLocation = new Android.Locations.Location("userwaypoint");
                                tappedPointLocation.Latitude = location.Latitude;
                                tappedPointLocation.Longitude = location.Longitude;
                                AvPlanLocation waypointLocation = new AvPlanLocation(location.Latitude, location.Longitude);

                                Terrain terrain = new Terrain();
                                var waypointAlt = terrain.GetAltitudeForLocation(tappedPointLocation);
                                // The terrain lookup returns 10000 when it has no elevation, so
                                // that case is shown as 0. The value is then converted from metres
                                // to feet for display.
                                if (waypointAlt.Equals(10000)) //No elevation detected, default to 0.
                                {
                                    waypointAlt = 0;
                                }

                                int waypointHeight = (int)Utils.MetersToFeet(waypointAlt);

                                terminal_name.Text = String.Format("At {0} / {1} ft", waypointLocation.ToStringDM(), waypointHeight);
                                waypointExtraInfo.Text = "Insert User Waypoint";

                                terminal_name.Click += (sender, ea) =>
                                {
                                    var dialogView = Activity.LayoutInflater.Inflate(Resource.Layout.user_waypoint_dialog_layout, null);
                                    var dialogBuilder = new AlertDialog.Builder(Activity);
                                    dialogBuilder.SetTitle("Add Waypoint..");
                                    // The buttons are given null handlers here, and their Click
                                    // handlers are attached after Show, because GetButton only
                                    // returns them once the dialog is shown. Because of this, Save
                                    // does not close the dialog by itself, and the dialog stays
                                    // open while validation fails.
                                    dialogBuilder.SetPositiveButton("Save", (EventHandler<DialogClickEventArgs>)null);
                                    dialogBuilder.SetNegativeButton("Cancel", (EventHandler<DialogClickEventArgs>)null);
                                    dialogBuilder.SetView(dialogView);

                                    AlertDialog dialog = dialogBuilder.Create();
                                    dialog.Show();

                                    var waypointNameEditText = (EditText)dialogView.FindViewById(Resource.Id.waypointName);
                                    var waypointIdentEditText = (EditText)dialogView.FindViewById(Resource.Id.waypointIdent);
                                    var waypointLatitudeEditText = (EditText)dialogView.FindViewById(Resource.Id.waypointLatitude);
                                    var waypointLongitudeEditText = (EditText)dialogView.FindViewById(Resource.Id.waypointLongitude);
                                    var waypointAltitudeEditText = (EditText)dialogView.FindViewById(Resource.Id.waypointAltitude);

                                    var saveButton = dialog.GetButton((int)DialogButtonType.Positive);
                                    var cancelButton = dialog.GetButton((int)DialogButtonType.Negative);

                                    // The default name and identifier are numbered by how many
                                    // waypoints are already saved. With 4 saved, they are
                                    // "Waypoint4" and "WP4".
                                    int numberOfWaypoints = UserWaypointManager.GetInstance().GetAllUserWaypoints().Count();

                                    waypointNameEditText.Text = "Waypoint" + numberOfWaypoints; 
                                    waypointLatitudeEditText.Text = waypointLocation.Latitude.ToStringDM("Lat"); 
                                    waypointLongitudeEditText.Text = waypointLocation.Longitude.ToStringDM("Long");
                                    waypointIdentEditText.Text = "WP" + numberOfWaypoints;
                                    waypointAltitudeEditText.Text = waypointHeight.ToString();
                                    saveButton.Click += (s, a) =>
                                    {
                                        //checks on the entered terms
                                        bool pass = true;

                                        // An empty name is replaced with a numbered default such
                                        // as "Waypoint_4". It is not rejected.
                                        if (waypointNameEditText.Text.Equals(""))
                                        {
                                            int numberOfWaypoints_local = UserWaypointManager.GetInstance().GetAllUserWaypoints().Count();
                                            waypointNameEditText.Text = "Waypoint_" + numberOfWaypoints_local;
                                        }

                                        AvPlanLocation testWaypointLocation = new AvPlanLocation();
                                        // setLatitude and setLongitude both parse the text and
                                        // report success. Both are checked so that each field can
                                        // show its own error.
                                        if (!testWaypointLocation.setLatitude(waypointLatitudeEditText.Text))
                                        {
                                            waypointLatitudeEditText.Error = "Wrong format";
                                            pass = false;
                                        }
                                        if (!testWaypointLocation.setLongitude(waypointLongitudeEditText.Text))
                                        {
                                            waypointLongitudeEditText.Error = "Wrong format";
                                            pass = false;
                                        }
                                        if (pass)
                                        {
                                            waypointLatitudeEditText.Error = null;
                                            waypointLongitudeEditText.Error = null;

                                            //Save button were pressed and the terms for the user waypoint are okay, save the waypoint to database.
                                            WaypointDatabaseModel model = new WaypointDatabaseModel();
                                            model.name = waypointNameEditText.Text;
                                            model.latitude = testWaypointLocation.Latitude.AngleInDegrees;
                                            model.longitude = testWaypointLocation.Longitude.AngleInDegrees;
                                            int altitude;
                                            // If TryParse fails, the altitude is saved as 0.
                                            Int32.TryParse(waypointAltitudeEditText.Text, out altitude);
                                            model.altitude = altitude;
                                            // The new record is marked as modified and not
                                            // deleted.
                                            model.modified = true;
                                            model.deleted = false;
                                            model.identifier = waypointIdentEditText.Text;
                                            model.type = "UserWayPoint";

                                            //call the database manager and insert the userwaypoint and dismiss the dialog
                                            UserWaypointManager.GetInstance().SaveUserWaypoint(model);
                                            dialog.Dismiss();

                                            // The panel is closed before markerSetup runs again,
                                            // so that markerSetup finds the panel hidden and
                                            // rebuilds it at the same location, now including the
                                            // new waypoint.
                                            showTerminalDialog(false);

                                            //update markers
                                            markerSetup(location, showAerodromes, showAlas, showWaypoints, showHeliports, showNavaids);

                                        }
                                    };

                                    cancelButton.Click += (loginSender, loginArgs) =>
                                    {
                                        dialog.Dismiss();
                                    };
                                };

                                waypointExtraInfo.Click += (s, a) =>
                                {
                                    // A tap on the extra-info line is forwarded to the name's
                                    // handler, so both lines open the same dialog.
                                    terminal_name.CallOnClick();

                                };
                            }
                            else {
                                // terminal is declared inside the loop body, so each row's click
                                // handlers capture their own item.
                                NavDataObject terminal = nearby_terminals_list[i];
                                marker.Name = terminal.name;
                                if (terminal.type == null)
                                { // user waypoints dont have a type
                                    // The item's type is overwritten in place, so later checks and
                                    // handlers see "UserWayPoint".
                                    terminal.type = "UserWayPoint";
                                }

                                string typeDescription = terminal.type;
                                // Only ALA, AD, HLS and user waypoints get a map marker image. The
                                // other types only set the row icon and a description, and "W",
                                // "C" and "V" set just an empty description.
                                switch (terminal.type)
                                {
                                    case "ALA":
                                        marker.SetImage("ALAImage");
                                        marker.AnchorPoint = m_ALAImageAnchorPoint;
                                        imageview.SetImageResource(Resource.Drawable.icon_apt);
                                        break;
                                    case "AD":
                                        marker.SetImage("ADImage");
                                        marker.AnchorPoint = m_ADImageAnchorPoint;
                                        imageview.SetImageResource(Resource.Drawable.icon_apt);
                                        break;
                                    case "HLS":
                                        marker.SetImage("HLSImage");
                                        marker.AnchorPoint = m_HLSImageAnchorPoint;
                                        imageview.SetImageResource(Resource.Drawable.icon_hls);
                                        break;
                                    case "UserWayPoint":
                                        marker.SetImage(m_userWaypointIcon, false);
                                        marker.AnchorPoint = m_UserWayPointAnchorPoint;
                                        imageview.SetImageResource(Resource.Drawable.icon_userwp);
                                        break;
                                    case "VFR":
                                    case "VFC":
                                    case "VFA":
                                    case "TSP":
                                    case "VFM":
                                        imageview.SetImageResource(Resource.Drawable.icon_vfrwp);
                                        typeDescription = "VFR Reporting Point";
                                        break;
                                    case "LDM":
                                        imageview.SetImageResource(Resource.Drawable.icon_vfrwp);
                                        typeDescription = "";
                                        break;
                                    case "R":
                                        // An "R" waypoint that lies on more than one route is
                                        // labelled as an intersection. Otherwise it is labelled as
                                        // a reporting point.
                                        if (terminal is WaypointDatabaseModel && ((WaypointDatabaseModel)terminal).numRoutes > 1)
                                        {
                                            imageview.SetImageResource(Resource.Drawable.icon_intwp);
                                            typeDescription = "Intersection";
                                            break;
                                        }
                                        else {
                                            imageview.SetImageResource(Resource.Drawable.icon_iaebpwp);
                                            typeDescription = "Reporting Point";
                                            break;
                                        }
                                    case "I":
                                        imageview.SetImageResource(Resource.Drawable.icon_iaebpwp);
                                        typeDescription = "IFR Terminal Waypoint";
                                        break;
                                    case "W":
                                        typeDescription = "";
                                        break;
                                    case "C":
                                    case "V":
                                        typeDescription = ""; //Dont have confirmation of the meaning of these waypoints; hidden for now.
                                        break;
                                    case "NDB":
                                        imageview.SetImageResource(Resource.Drawable.icon_ndb);
                                        typeDescription = "NDB";
                                        break;
                                    case "VOR":
                                        imageview.SetImageResource(Resource.Drawable.icon_vor);
                                        typeDescription = "VOR";
                                        break;
                                    case "VOR-DME":
                                        imageview.SetImageResource(Resource.Drawable.icon_vor);
                                        typeDescription = "VOR-DME";
                                        break;
                                }

                                marker.Location = new Location(Convert.ToDouble(terminal.latitude), Convert.ToDouble(terminal.longitude));
                                // The distance is truncated to one decimal place, not rounded. For
                                // example, 12.37 becomes 123.7, then 123, then 12.3.
                                string distance = string.Format("{0:0.0}", System.Math.Truncate(terminal.distanceToLocation * 10) / 10);
                                string distanceText = "<b>" + terminal.identifier + "</b>    " + distance + "nm";
                                waypointExtraInfo.TextFormatted = Android.Text.Html.FromHtml(distanceText);


                                if (!terminal.type.Equals("UserWayPoint"))
                                {
                                    terminal_name.Text = terminal.name + " " + typeDescription;
                                }
                                else {
                                    terminal_name.Text = terminal.name;  
                                }

                                // Aerodromes, ALAs and helicopter landing sites always get a
                                // marker. User waypoints get one only when the separate
                                // user-waypoint layer is turned off, because that layer already
                                // draws them when it is on.
                                if ((terminal.type.Equals("ALA") || terminal.type.Equals("AD") || terminal.type.Equals("HLS")) || (!Utils.getBoolSetting("showUserWaypoints", false) && terminal.type.Equals("UserWayPoint")))
                                {
                                    m_mapView.AddDynamicMarkerToMap("Terminals", marker);
                                }

                                terminal_name.Click += (sender, ea) =>
                                {
                                    OpenTerminalWithAirport(terminal);
                                };

                                imageview.Click += (sender, earg) =>
                                {
                                    OpenTerminalWithAirport(terminal);
                                };

                                addButton.Click += (sender, el) =>
                                {
                                    // With direct-to selected, the item becomes the direct-to
                                    // target. Otherwise it is turned into a route point and placed
                                    // according to the current long-press mode.
                                    if (addDirectToButton.Selected) 
                                    {
                                        DirectToTerminal(terminal);
                                    } else {
                                        var point = new RoutePoint(terminal.identifier, Resources.DisplayMetrics.Density);
                                        point.location = new Location((double)terminal.latitude, (double)terminal.longitude);
                                     
                                        switch (m_longPressMode)
                                        {
                                            case LongPressMode.MovePoint:
                                                // MovePoint replaces the selected point, MoveLeg
                                                // inserts the new point at the selected leg's index
                                                // and clears that leg, and Idle appends the point
                                                // after the last leg.
                                                SubstituteRoutePoint(m_closestPoint, point);
                                                break;
                                            case LongPressMode.MoveLeg:
                                                AddRoutePoint(point, m_route.getAllLegs().IndexOf(m_closestLeg));
                                                m_closestLeg = null;
                                                break;
                                            case LongPressMode.Idle:
                                                AddRoutePoint(point, m_route.getNumberofLegs());
                                                break;
                                        }
                                    }
                                    // The long-press mode goes back to Idle, so the next add
                                    // button press appends to the route.
                                    m_longPressMode = LongPressMode.Idle;
                                    

                                    showTerminalDialog(false);

                                };
                            }
                            nearby_info.AddView(view);
                        }

                        showTerminalDialog(true);

                        // The nearest-items button is refreshed from the saved
                        // "nearestItemsButton" setting.
                        setNearestItemButton(Utils.getSetting("nearestItemsButton"));

                    } else if (nearby_scroll.Visibility.Equals(ViewStates.Visible))
                    {
                        // A tap while the panel is open closes it and cancels any pending move.
                        m_longPressMode = LongPressMode.Idle;
                        showTerminalDialog(false);
                    }
                }
			} catch (Exception e)
			{
				// Any failure while building the panel is logged and reported to Firebase Crash,
				// and the user is not shown an error.
				Utils.Log ("could not showMarkers", "info");
				FirebaseCrash.Report (e);
			}
		}

        private void showTerminalDialog(bool show)
        {
            if (show)
            {
                nearby_scroll.Visibility = ViewStates.Visible;
                // BringToFront keeps the panel above the map and the HUD views in the same parent.
                nearby_scroll.BringToFront();
            }
            else {
                nearby_scroll.Visibility = ViewStates.Gone;
                // Closing the panel clears its rows and removes the "Terminals" layer. It then
                // restores the persistent user-waypoint layer if that setting is on, because the
                // panel's markers may have stood in for it.
                nearby_info.RemoveAllViews();
                m_mapView.RemoveMap("Terminals", true);
                if(Utils.getBoolSetting("showUserWaypoints",false))
                  showUserWaypoints();
                //Reset the selected point since we dismissed the dialog.
                m_closestPoint = null;
            }
        }
	}
}
