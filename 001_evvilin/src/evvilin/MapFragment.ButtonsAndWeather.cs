/*
 * Wires the map fragment's on-screen controls and drives its weather and lightning layers.
 * setButtons attaches click handlers for the centre lock, the map orientation cycle, and stepping
 * or playing through timed overlay frames. A weather checkbox goes through
 * DynamicOverlayCheckboxClicked, which clears old frames, keeps one overlay selected and calls
 * UpdateDynamicOverlayImage. That method fetches a timestamp list and adds each new frame as a
 * hidden map layer, then shows one. The frame buttons and the draw methods share
 * m_overlayTimeStrings, m_dynamicOverlays and m_currentDynamicOverlayTimeIndex, and several steps
 * block on async results with .Result or Wait.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Graphics;
using Android.Locations;
using Android.OS;
using SydeRo;
using Android.Views;
using Android.Widget;
using US.Sollanex.ME.Markers;
using US.Sollanex.ME;
using Android.Preferences;
using Android.Gms.Location;
using Android.Gms.Common.Apis;
using Android.Gms.Common;
using Android.Support.V4.Content;
using Android.Support.V4.App;
using System.Threading;
using Android.Support.V7.App;
using Android.Graphics.Drawables;
using System.Timers;
using static Android.Gms.Location.LocationRequest;
using static US.Sollanex.ME.AutoDetectMapInfo;
using Plugin.Connectivity;
using static Android.Widget.AdapterView;
using Android.Util;
using System.Threading.Tasks;
using Android.Runtime;
using Firebase.Crash;
using System.Linq;

namespace evvilin
{
    public partial class MapFragment
    {
        /// <summary>
        /// Finds the centre, frame-stepping, play and orientation buttons in the inflated view,
        /// sets their icons and attaches click handlers. Handlers are added with +=, so calling
        /// this twice on the same view would attach each handler twice.
        /// </summary>
        private void setButtons(View view)
        {
            //INITIALIZE UI BUTTONS
            centre_button = view.FindViewById<ImageButton>(Resource.Id.centre_aircraft_button);
            centre_button.Visibility = ViewStates.Visible;
            centre_button.SetImageResource(Resource.Mipmap.ic_gps_fixed_white_24dp);
            centre_button.Click += delegate
            {
                // The flag flips before the branch, so the branch acts on the new state. False
                // means free panning and true means the map is locked to the aircraft.
                centreAircraft = !centreAircraft;
                if (!centreAircraft)
                {
                    Toast.MakeText(Activity, Resource.String.free_pan, ToastLength.Short).Show();
                    centre_button.SetImageResource(Resource.Mipmap.ic_gps_fixed_white_24dp);
                }
                else
                {
                    Toast.MakeText(Activity, Resource.String.locked_to_centre, ToastLength.Short).Show();
                    // Locking snaps the map to the last known position at once, so
                    // _currentLocation must already hold a fix when the button is pressed.
                    m_mapView.SetLocation(new US.Sollanex.ME.Location(_currentLocation.Latitude, _currentLocation.Longitude), 1);
                    centre_button.SetImageResource(Resource.Mipmap.ic_gps_fixed_black_24dp);
                }

                // Touch panning is on only while the map is not locked to the aircraft.
                m_mapView.SetPanEnabled(!centreAircraft);
            };

            reverse_button = view.FindViewById<ImageButton>(Resource.Id.reverse_btn);
            reverse_button.SetBackgroundColor(new Color(ContextCompat.GetColor(Android.App.Application.Context, Resource.Color.primary_dark)));
            reverse_button.SetImageResource(Resource.Drawable.zzz_navigation_previous_item);
            forward_button = view.FindViewById<ImageButton>(Resource.Id.forward_btn);
            forward_button.SetBackgroundColor(new Color(ContextCompat.GetColor(Android.App.Application.Context, Resource.Color.primary_dark)));
            forward_button.SetImageResource(Resource.Drawable.zzz_navigation_next_item);
            playpause_button = view.FindViewById<ImageButton>(Resource.Id.overlay_play_btn);
            playpause_button.SetBackgroundColor(new Color(ContextCompat.GetColor(Android.App.Application.Context, Resource.Color.primary_dark)));
            playpause_button.SetImageResource(Resource.Drawable.zzz_av_play_arrow);
            overlayTimeView = (ImageView)view.FindViewById(Resource.Id.overlay_time);

            // The frame controls stay hidden until DynamicOverlayCheckboxClicked turns an overlay
            // on and makes them visible.
            reverse_button.Visibility = forward_button.Visibility = playpause_button.Visibility = overlayTimeView.Visibility = ViewStates.Gone;

            forward_button.Click += delegate
            {
                // Hide the current frame before moving the index, so only one timed overlay shows
                // at a time. Wrapping to 0 past the last entry makes the forward button loop. With
                // 5 frames at index 4 the next press shows index 0. With no frames there is nothing
                // to step to.
                if (m_overlayTimeStrings.Count == 0)
                {
                    return;
                }
                m_mapView.SetMapIsVisible(m_overlayTimeStrings[m_currentDynamicOverlayTimeIndex], false);
                m_currentDynamicOverlayTimeIndex++;

                if (m_currentDynamicOverlayTimeIndex >= m_overlayTimeStrings.Count)
                {
                    m_currentDynamicOverlayTimeIndex = 0;
                }

                // getDynamicOverlayTimeStrings turns the frame's time key into a list, and its
                // first two entries become the two parts of the label image.
                List<string> timeStrings = Utils.getDynamicOverlayTimeStrings(m_currentDynamicOverlay, m_overlayTimeStrings[m_currentDynamicOverlayTimeIndex]);
                overlayTimeView.SetImageBitmap(generateOverlayTimeLabel(timeStrings[0], timeStrings[1]));

                this.m_mapView.SetMapIsVisible(m_overlayTimeStrings[m_currentDynamicOverlayTimeIndex], true);
            };

            // Mirrors the forward button but steps back. From index 0 it wraps to the last frame,
            // so with 5 frames a press at index 0 shows index 4.
            reverse_button.Click += delegate
            {
                if (m_overlayTimeStrings.Count == 0)
                {
                    return;
                }
                m_mapView.SetMapIsVisible(m_overlayTimeStrings[m_currentDynamicOverlayTimeIndex], false);
                m_currentDynamicOverlayTimeIndex--;

                if (m_currentDynamicOverlayTimeIndex < 0)
                {
                    m_currentDynamicOverlayTimeIndex = m_overlayTimeStrings.Count - 1;
                }

                List<string> timeStrings = Utils.getDynamicOverlayTimeStrings(m_currentDynamicOverlay, m_overlayTimeStrings[m_currentDynamicOverlayTimeIndex]);
                overlayTimeView.SetImageBitmap(generateOverlayTimeLabel(timeStrings[0], timeStrings[1]));

                this.m_mapView.SetMapIsVisible(m_overlayTimeStrings[m_currentDynamicOverlayTimeIndex], true);
            };

            // The icon shows the action the next press will take. The flag flips after the branch,
            // so the branch reads the state from before the press, and the timer is started or
            // stopped to match.
            playpause_button.Click += delegate
            {
                if (m_dynamicOverlayPlaying)
                {
                    playpause_button.SetImageResource(Resource.Drawable.zzz_av_play_arrow);
                    m_dynamicOverlayPlayTimer.Stop();
                }
                else
                {
                    playpause_button.SetImageResource(Resource.Drawable.zzz_av_pause);
                    m_dynamicOverlayPlayTimer.Start();
                }

                m_dynamicOverlayPlaying = !m_dynamicOverlayPlaying;
            };

            //orientation_button
            orientation_button = view.FindViewById<ImageButton>(Resource.Id.orientation_button);
            orientation_button.Visibility = ViewStates.Visible;
            orientation_button.SetImageResource(Resource.Mipmap.ic_location_searching_white_24dp);
            orientation_button.Click += delegate
            {
                // Each press advances to the next MapOrientation value. Once its integer value
                // reaches the number of names in the enum, it wraps back to FreeRotation.
                m_currentMapOrientation += 1;
                if ((int)m_currentMapOrientation >= Enum.GetNames(typeof(MapOrientation)).Count())
                {
                    m_currentMapOrientation = MapOrientation.FreeRotation;
                }

                // Rotation is cleared for every mode first, so only the FreeRotation case turns it
                // back on.
                m_mapView.m_rotatable = false;
                switch (m_currentMapOrientation)
                {
                    case MapOrientation.FreeRotation:
                        // A forward distance of 0 drops any track-up offset left by the previous
                        // mode.
                        m_mapView.SetTrackUpForwardDistance(0);
                        orientation_button.SetImageResource(Resource.Mipmap.ic_autorenew_white_24dp);

                        m_mapView.m_rotatable = true;
                        Toast.MakeText(Activity, string.Format("Free Rotation"), ToastLength.Short).Show();
                        break;
                    case MapOrientation.NorthUp:
                        orientation_button.SetImageResource(Resource.Mipmap.ic_location_searching_white_24dp);
                        m_mapView.SetTrackUpForwardDistance(0);
                        // A heading of 0 turns the camera back to north.
                        m_mapView.SetCameraOrientation(0, 0, 90, 0.5);
                        setCurrentMapRotation(0);
                        MoveDistanceRingLabels(new US.Sollanex.ME.Location(this._currentLocation.Latitude, this._currentLocation.Longitude), 0, .5);
                        // CheckRocketBoxes reads m_currentMapRotation, so it runs after
                        // setCurrentMapRotation has recorded the new heading.
                        CheckRocketBoxes(m_currentMapRotation);

                        Toast.MakeText(Activity, string.Format("North Up"), ToastLength.Short).Show();
                        break;
                    // A direct-to target takes precedence over the route. With neither one, only
                    // the icon and toast change and the camera keeps its previous heading.
                    case MapOrientation.PlannedTrackUp:
                        orientation_button.SetImageResource(Resource.Mipmap.ic_navigation_white_24dp);
                        Toast.MakeText(Activity, string.Format("Planned Track Up"), ToastLength.Short).Show();
                        if (m_directToLocation != null)
                        {
                            // The forward distance is the view height, converted by pxToDp, then
                            // halved. If pxToDp gives 800, the distance is 400.
                            m_mapView.SetTrackUpForwardDistance(pxToDp(m_mapView.Height) / 2);
                            if (!centreAircraft)
                            {
                                // When the map is not locked to the aircraft, it is still moved to
                                // the aircraft so the track-up view starts from its position.
                                m_mapView.SetLocation(new US.Sollanex.ME.Location(_currentLocation.Latitude, _currentLocation.Longitude), .5);
                            }
                            
                            m_mapView.SetCameraOrientation(m_directToLocation.Bearing, 0, 90, 0.5);
                            setCurrentMapRotation(m_directToLocation.Bearing);
                            MoveDistanceRingLabels(new US.Sollanex.ME.Location(this._currentLocation.Latitude, this._currentLocation.Longitude), m_directToLocation.Bearing, 1);
                            CheckRocketBoxes(m_currentMapRotation);
                        }
                        else if (m_route.getNumberofLegs() > 0)
                        {
                            m_mapView.SetTrackUpForwardDistance(pxToDp(m_mapView.Height) / 2);
                            if (!centreAircraft)
                            {
                                m_mapView.SetLocation(new US.Sollanex.ME.Location(_currentLocation.Latitude, _currentLocation.Longitude), .5);
                            }

                            // The route heading comes from the true bearing of the active leg.
                            double routeBearing = m_route.GetActiveLeg().bearingT;
                            m_mapView.SetCameraOrientation(routeBearing, 0, 90, 0.5);
                            setCurrentMapRotation(routeBearing);
                            MoveDistanceRingLabels(new US.Sollanex.ME.Location(this._currentLocation.Latitude, this._currentLocation.Longitude), routeBearing, 1);
                            CheckRocketBoxes(m_currentMapRotation);
                        }
                        break;
                    // Sets the forward offset and icon, but no camera heading is set here.
                    case MapOrientation.TrackUp:
                        orientation_button.SetImageResource(Resource.Mipmap.ic_my_location_white_24dp);
                        m_mapView.SetTrackUpForwardDistance(pxToDp(m_mapView.Height) / 2);
                        if (!centreAircraft)
                        {
                            m_mapView.SetLocation(new US.Sollanex.ME.Location(_currentLocation.Latitude, _currentLocation.Longitude), .5);
                        }

                        Toast.MakeText(Activity, string.Format("Track Up"), ToastLength.Short).Show();
                        break;
                }
            };
        }

        /// <summary>
        /// Saves the choice under "nearestItemsButton", clears all four filter buttons, then
        /// highlights one. Highlighting means Selected plus white text, and the others get the
        /// primary dark colour.
        /// </summary>
        private void setNearestItemButton(string buttonName)
        {
            Utils.saveSetting("nearestItemsButton", buttonName);

            nearestItemsAllButton.Selected = false;
            nearestItemsAirportsButton.Selected = false;
            nearestItemsWaypointsButton.Selected = false;
            nearestItemsNavAidsButton.Selected = false;

            nearestItemsAllButton.SetTextColor(new Color(ContextCompat.GetColor(Activity, Resource.Color.primary_dark)));
            nearestItemsAirportsButton.SetTextColor(new Color(ContextCompat.GetColor(Activity, Resource.Color.primary_dark)));
            nearestItemsWaypointsButton.SetTextColor(new Color(ContextCompat.GetColor(Activity, Resource.Color.primary_dark)));
            nearestItemsNavAidsButton.SetTextColor(new Color(ContextCompat.GetColor(Activity, Resource.Color.primary_dark)));

            switch (buttonName)
            {
                case "all":
                    nearestItemsAllButton.Selected = true;
                    nearestItemsAllButton.SetTextColor(Color.WhiteSmoke);
                    break;
                case "airports":
                    nearestItemsAirportsButton.Selected = true;
                    nearestItemsAirportsButton.SetTextColor(Color.WhiteSmoke);
                    break;
                case "waypoints":
                    nearestItemsWaypointsButton.Selected = true;
                    nearestItemsWaypointsButton.SetTextColor(Color.WhiteSmoke);
                    break;
                case "navaids":
                    nearestItemsNavAidsButton.Selected = true;
                    nearestItemsNavAidsButton.SetTextColor(Color.WhiteSmoke);
                    break;
                // Any other name highlights "all", but the unrecognised name is still the one
                // saved.
                default:
                    nearestItemsAllButton.Selected = true;
                    nearestItemsAllButton.SetTextColor(Color.WhiteSmoke);
                    break;
            }
        }
        /// <summary>
        /// Clears both add buttons, then highlights the one named. Unlike the filter buttons, the
        /// choice is not saved, and an unknown name leaves both buttons unselected.
        /// </summary>
        private void setNearestAddButton(string buttonName)
        {
            addDirectToButton.Selected = false;
            addToRouteButton.Selected = false;
            addDirectToButton.SetTextColor(new Color(ContextCompat.GetColor(Activity, Resource.Color.primary_dark)));
            addToRouteButton.SetTextColor(new Color(ContextCompat.GetColor(Activity, Resource.Color.primary_dark)));

            switch (buttonName)
            {
                case "directTo":
                    addDirectToButton.Selected = true;
                    addDirectToButton.SetTextColor(Color.WhiteSmoke);
                    break;
                case "route":
                    addToRouteButton.Selected = true;
                    addToRouteButton.SetTextColor(Color.WhiteSmoke);
                    break;
            }
        }

        /// <summary>
        /// Switches the single active weather overlay on or off. Every existing frame layer is
        /// removed and the frame list and index are reset. On turn-on, the other checkboxes are
        /// cleared, the new overlay is drawn and the refresh timer restarts.
        /// </summary>
        private void DynamicOverlayCheckboxClicked(SydeRo.DynamicOverlay overlay, bool turnOn)
        {
            // Stop the refresh timer, and playback if it is running, before clearing the lists. A
            // timer tick during the reset could otherwise index into a list that is being emptied.
            // The play button goes back to play.
            m_dynamicOverlayTimer.Stop();
            if (m_dynamicOverlayPlaying)
            {
                m_dynamicOverlayPlayTimer.Stop();
                m_dynamicOverlayPlaying = false;
                playpause_button.SetImageResource(Resource.Drawable.zzz_av_play_arrow);
            }

            //first turn off all overlays, remove them from the map too.
            for (int i = 0; i < m_overlayTimeStrings.Count; i++)
            {
                // Each frame layer is named by its time string, so removing by
                // m_overlayTimeStrings clears every frame that was added.
                m_mapView.RemoveMap(m_overlayTimeStrings[i], true);
            }

            m_dynamicOverlays.Clear();
            m_overlayTimeStrings.Clear();
            // Resetting to 0 keeps the stepping buttons from indexing past an emptied list.
            m_currentDynamicOverlayTimeIndex = 0;

            if (turnOn)
            {
                //set button visibilities
                reverse_button.Visibility = forward_button.Visibility = playpause_button.Visibility = overlayTimeView.Visibility = ViewStates.Visible;

                //turn off all other checkboxes.
                switch (overlay)
                {
                    // Only one weather overlay can be on at a time. Each case unchecks the four
                    // boxes other than the one chosen.
                    case SydeRo.DynamicOverlay.WeatherRadar:
                        m_InfraRedSatelliteCheckBox.Checked = false;
                        m_SatelliteDerivedRainRadarCheckBox.Checked = false;
                        this.m_SurfacePressureCheckBox.Checked = false;
                        this.m_FreezingLevelCheckBox.Checked = false;
                        break;
                    case SydeRo.DynamicOverlay.InfraRedSatellite:
                        m_WeatherRadarCheckBox.Checked = false;
                        m_SatelliteDerivedRainRadarCheckBox.Checked = false;
                        this.m_SurfacePressureCheckBox.Checked = false;
                        this.m_FreezingLevelCheckBox.Checked = false;
                        break;
                    case SydeRo.DynamicOverlay.SatelliteDerivedRainRadar:
                        m_WeatherRadarCheckBox.Checked = false;
                        m_InfraRedSatelliteCheckBox.Checked = false;
                        this.m_SurfacePressureCheckBox.Checked = false;
                        this.m_FreezingLevelCheckBox.Checked = false;
                        break;
                    case SydeRo.DynamicOverlay.SurfacePressure:
                        m_WeatherRadarCheckBox.Checked = false;
                        m_InfraRedSatelliteCheckBox.Checked = false;
                        m_SatelliteDerivedRainRadarCheckBox.Checked = false;
                        this.m_FreezingLevelCheckBox.Checked = false;
                        break;
                    case SydeRo.DynamicOverlay.FreezingLevel:
                        m_WeatherRadarCheckBox.Checked = false;
                        m_InfraRedSatelliteCheckBox.Checked = false;
                        m_SatelliteDerivedRainRadarCheckBox.Checked = false;
                        this.m_SurfacePressureCheckBox.Checked = false;
                        break;
                }

                // Set before UpdateDynamicOverlayImage, which switches on this field to decide
                // what to draw.
                m_currentDynamicOverlay = overlay;
                UpdateDynamicOverlayImage();
                // The refresh timer starts only after the first draw, so the first frames appear
                // without waiting for a tick.
                m_dynamicOverlayTimer.Start();
            }
            else
            {
                Toast.MakeText(Activity, String.Format("Weather overlay disabled"), ToastLength.Long).Show();
                // None makes UpdateDynamicOverlayImage draw nothing if it runs again.
                m_currentDynamicOverlay = SydeRo.DynamicOverlay.None;

                reverse_button.Visibility = forward_button.Visibility = playpause_button.Visibility = overlayTimeView.Visibility = ViewStates.Gone;
            }

            // The weather menu closes whether the overlay was turned on or off.
            m_weatherOverlayMenu.Visibility = ViewStates.Gone;
        }

        /// <summary>
        /// On turn-off, the lightning layer is removed and its timer stopped. On turn-on, strikes
        /// are drawn once at once and the timer handles later redraws. Either way the choice is
        /// saved under the "globalLighting" key.
        /// </summary>
        private void ToggleGlobalLightning(bool turnOn)
        {
            if (!turnOn)
            {
                Toast.MakeText(Activity, String.Format("Global Lightning disabled"), ToastLength.Long).Show();
                m_mapView.RemoveMap("globalLightning", true);
                Utils.saveSetting("globalLighting", false);

                m_lightningTimer.Stop();
            }
            else
            {
                drawLightning();
                Utils.saveSetting("globalLighting", true);

                m_lightningTimer.Start();
            }
        }

        /// <summary>
        /// Rebuilds the "globalLightning" layer from scratch, so each call replaces the previous
        /// strikes instead of adding to them.
        /// </summary>
        private void drawLightning()
        {
            m_mapView.RemoveMap("globalLightning", true);

            // Blocks until the fetch finishes. When offline or on error, the list is empty and the
            // layer is added with no markers.
            List<US.Sollanex.ME.Location> lightningLocations = GetLightningStrikes().Result;

            DynamicMarkerMapInfo virtualMapInfo = new DynamicMarkerMapInfo();
            virtualMapInfo.Name = "globalLightning";
            virtualMapInfo.Alpha = 1;
            // LIGHTNINGZ sets where the lightning layer sits in the stack relative to other layers
            // such as the RADARZ frames.
            virtualMapInfo.ZOrder = LIGHTNINGZ;

            m_mapView.AddMapUsingMapInfo(virtualMapInfo);

            foreach (US.Sollanex.ME.Location loc in lightningLocations)
            {
                DynamicMarker myDynamicMarker = new DynamicMarker();

                myDynamicMarker.Location = loc;
                myDynamicMarker.SetImage("lightningBolt");

                // Anchor at half of the bolt's image, so each bolt is centred on its strike point.
                myDynamicMarker.AnchorPoint = new PointF(dpToPx(LIGHTNINGICONSIZE) / 2, dpToPx(LIGHTNINGICONSIZE) / 2);
                // Each marker is named by its latitude text.
                myDynamicMarker.Name = loc.Latitude.ToString();

                m_mapView.AddDynamicMarkerToMap("globalLightning", myDynamicMarker);
            }
        }

        /// <summary>
        /// Creates a hidden raster layer whose tiles come from numWorkers TileDownloader instances
        /// grouped in a velocityTileFactory. drawVelocityDynamicOverlay uses it for each frame.
        /// </summary>
        public void AddVelocityMap(string mapName, string urlTemplateCenter, string urlTemplateNorth, string urlTemplateSouth, string subDomains,
   int maxLevel, int zOrder, int numWorkers, bool useCache, bool enableAlpha)
        {
            // Building the tile workers and adding the map runs off the calling thread, and this
            // method waits for it, so the map exists, hidden, when it returns and callers can set
            // its properties.
            System.Threading.Tasks.Task.Run(() =>
            {
                // Only the downloader's name has spaces replaced with underscores. The map itself
                // keeps mapName unchanged, so later calls must use the original name.
                var result = mapName.Replace(' ', '_');
                SydeRo.velocityTileFactory factory = new SydeRo.velocityTileFactory(m_mapView);

                // Every worker gets the same cache directory and URL templates. With numWorkers of
                // 0 the factory has no workers.
                for (var i = 0; i < numWorkers; i++)
                {
                    var downloader = new US.Sollanex.ME.Virtualmaps.TileDownloader(Android.App.Application.Context.CacheDir, result, urlTemplateCenter, urlTemplateNorth, urlTemplateSouth, subDomains, useCache, enableAlpha);
                    factory.AddWorker(downloader);
                }

                US.Sollanex.ME.Virtualmaps.VirtualMapInfo map = new US.Sollanex.ME.Virtualmaps.VirtualMapInfo();

                map.Name = mapName;
                map.MapType = MapType.KMapTypeVirtualRaster;
                map.ZOrder = zOrder;
                map.MaxLevel = maxLevel;
                map.TileProvider = factory;
                map.MapLoadingStrategy = MapLoadingStrategy.KHybrid;

                m_mapView.AddMapUsingMapInfo(map);

                // Frames share the 0.7 alpha used by drawDynamicOverlays and start hidden. The
                // stepping buttons and draw methods make one visible.
                m_mapView.SetMapAlpha(mapName, 0.7f);
                m_mapView.SetMapLighting(mapName, 1, false);
                m_mapView.SetMapIsVisible(mapName, false);

            }).Wait();
        }

        /// <summary>
        /// Returns strike locations in a box reaching 20 degrees each way from the map centre. It
        /// returns an empty list when there is no connection, and the strikes gathered so far if
        /// parsing fails.
        /// </summary>
        public async Task<List<US.Sollanex.ME.Location>> GetLightningStrikes()
        {
            List<US.Sollanex.ME.Location> strikes = new List<US.Sollanex.ME.Location>();

            if (!CrossConnectivity.Current.IsConnected)
            {
                return strikes;
            }

            // Each edge is clamped to the valid range. A centre latitude of 80 gives north 100,
            // clamped to 90, and south 60.
            float g_North = (float)m_mapView.CenterCoordinate.Latitude + 20;
            if (g_North > 90)
            {
                g_North = 90;
            }
            float g_South = (float)m_mapView.CenterCoordinate.Latitude - 20;
            if (g_South < -90)
            {
                g_South = -90;
            }
            // Longitudes are clamped, not wrapped. A centre longitude of 170 gives west 150 and
            // east 190, clamped to 180, so the box does not cross the antimeridian.
            float g_West = (float)m_mapView.CenterCoordinate.Longitude - 20;
            if (g_West < -180)
            {
                g_West = -180;
            }
            float g_East = (float)m_mapView.CenterCoordinate.Longitude + 20;
            if (g_East > 180)
            {
                g_East = 180;
            }

            string url = SydeRo.Velocity.RequestLightning(g_West, g_East, g_North, g_South);
            string response = "";

            try
            {
                // drawLightning blocks on .Result. ConfigureAwait(false) lets the continuation run
                // without needing the context that is blocked waiting on it.
                response = await new System.Net.Http.HttpClient().GetStringAsync(url).ConfigureAwait(false); ;

                try
                {
                    // Strikes are expected under lightning.data, each with a coordinates array.
                    Newtonsoft.Json.Linq.JToken data = Newtonsoft.Json.Linq.JObject.Parse(response)["lightning"]["data"];
                    for (int i = 0; i < Enumerable.Count(data); i++)
                    {
                        // Coordinates are stored longitude first, so index 1 is latitude and index
                        // 0 is longitude.
                        double latitude = System.Convert.ToDouble(data[i]["coordinates"][1].ToString());
                        double longitude = System.Convert.ToDouble(data[i]["coordinates"][0].ToString());

                        US.Sollanex.ME.Location strike = new US.Sollanex.ME.Location(latitude, longitude);

                        strikes.Add(strike);
                    }
                }
                catch (System.Exception e)
                {
                    // A parse failure keeps any strikes added before it. This catch is separate
                    // from the outer one, so the log shows whether the request or the parsing
                    // failed.
                    Utils.Log("JSON Error: " + e, "error");
                    FirebaseCrash.Report(e);
                }
            }
            catch (System.Exception e)
            {
                // A failed request leaves the list empty.
                Utils.Log("Error: " + e, "error");
                Utils.Log("Didnt get response.", "info");
                FirebaseCrash.Report(e);
            }

            return strikes;
        }

        /// <summary>
        /// Chooses the source for the current overlay and draws its frames. FreezingLevel,
        /// SurfacePressure and WeatherRadar use tile URL templates, and both satellite products go
        /// through Velocity. With None, nothing is drawn, and when offline only a toast is shown.
        /// </summary>
        private void UpdateDynamicOverlayImage()
        {
            if (CrossConnectivity.Current.IsConnected)
            {
                switch (m_currentDynamicOverlay)
                {
                    case SydeRo.DynamicOverlay.FreezingLevel:
                        drawDynamicOverlays(FREEZINGLEVEL_ARRAY, FREEZINGLEVEL);
                        break;
                    case SydeRo.DynamicOverlay.SurfacePressure:
                        drawDynamicOverlays(SURFACEPRESSURE_ARRAY, SURFACEPRESSURE);
                        break;
                    case SydeRo.DynamicOverlay.WeatherRadar:
                        string localRadarDetailArrayUrl = GetLocalRadarUrl();
                        // The tile template follows the timestamp list chosen. If GetLocalRadarUrl
                        // returns RADAR_AUS_ARRAY, tiles come from RADAR_AUS, and any other value
                        // uses RADAR_USA.
                        string localRadarUrl = localRadarDetailArrayUrl.Equals(RADAR_AUS_ARRAY) ? RADAR_AUS : RADAR_USA;
                        drawDynamicOverlays(localRadarDetailArrayUrl, localRadarUrl);
                        break;
                    case SydeRo.DynamicOverlay.InfraRedSatellite:
                        drawVelocityDynamicOverlay(SydeRo.Velocity.IRSATELLITEPRODUCTCODE);
                        break;
                    case SydeRo.DynamicOverlay.SatelliteDerivedRainRadar:
                        drawVelocityDynamicOverlay(SydeRo.Velocity.SATELLITEDERIVEDRADARPRODUCTCODE);
                        break;
                }
            }
            else
            {
                Toast.MakeText(Activity, String.Format("No internet, could not update overlay"), ToastLength.Long).Show();
            }
        }

        /// <summary>
        /// Fetches the timestamp list from arrayUrl and adds a hidden tile layer for each timestamp
        /// not already loaded. It trims the stored frames back to the fetched count, moves the
        /// index to the last frame and shows it. A null or empty list changes nothing.
        /// </summary>
        private void drawDynamicOverlays(string arrayUrl, string url)
        {
            // Blocks until the list arrives.
            List<string> timeStrings = getArray(arrayUrl).Result;

            if (timeStrings != null && timeStrings.Any())
            {
                for (int i = 0; i < timeStrings.Count; i++)
                {
                    // Timestamps already in m_dynamicOverlays are skipped, so a refresh only adds
                    // frames that are new.
                    if (!m_dynamicOverlays.ContainsKey(timeStrings[i]))
                    {
                        //if we get here, this overlay is a new overlay
                        string newOverlayUrl = string.Format(url, timeStrings[i]);
                        // The timestamp is formatted into the template, and the standard z/x/y
                        // tile path is appended.
                        newOverlayUrl += "/{z}/{x}/{y}.png";

                        m_dynamicOverlays.Add(timeStrings[i], newOverlayUrl);
                        m_overlayTimeStrings.Add(timeStrings[i]);

                        m_mapView.AddStreamingRasterMap(timeStrings[i], newOverlayUrl, "", "", "", 12, RADARZ, 3, true, true);

                        // Earlier list positions get higher priority. With 5 timestamps, position
                        // 0 gets 7 and position 4 gets 3.
                        m_mapView.SetMapPriority(timeStrings[i], timeStrings.Count() + 2 - i);
                        // New frames start hidden so that only the frame at the current index
                        // shows.
                        m_mapView.SetMapIsVisible(timeStrings[i], false);
                        m_mapView.SetMapAlpha(timeStrings[i], 0.7f);
                        m_mapView.SetMapLighting(timeStrings[i], 1, false);

                        // Keeps the stored frame count equal to the fetched count. With 5 stored
                        // and one new frame, the count reaches 6, so the front entry is removed
                        // and the count returns to 5.
                        if (m_overlayTimeStrings.Count > timeStrings.Count)
                        {
                            //this means we have more images loaded than we should, we need to remove the earliest
                            //but first we should probably set the loaded map not visible because otherwise we may get a gap
                            //in the loading map because it was set invisible.
                            m_mapView.SetMapIsVisible(m_overlayTimeStrings[m_currentDynamicOverlayTimeIndex], false);
                            string oldestTimeStamp = m_overlayTimeStrings[0];//first is jsut the oldest
                            m_dynamicOverlays.Remove(oldestTimeStamp);
                            m_overlayTimeStrings.Remove(oldestTimeStamp);

                            // Removing the front entry shifts every index down by one, so the
                            // index is moved back to stay on the same frame.
                            if (m_currentDynamicOverlayTimeIndex > 0)
                            {
                                m_currentDynamicOverlayTimeIndex--;    
                            }

                            m_mapView.RemoveMap(oldestTimeStamp, true);
                        }

                        // After each new frame the index points at the last stored entry, so the
                        // newest addition becomes the current frame.
                        m_currentDynamicOverlayTimeIndex = m_overlayTimeStrings.Count - 1;

                        List<string> newTimeStrings = Utils.getDynamicOverlayTimeStrings(m_currentDynamicOverlay, timeStrings[m_currentDynamicOverlayTimeIndex]);
                        // The label is set on the UI thread, where this method runs.
                        Activity.RunOnUiThread(() =>
                        {
                            overlayTimeView.SetImageBitmap(generateOverlayTimeLabel(newTimeStrings[0], newTimeStrings[1]));
                        });

                    }
                }

                // Runs even when nothing new was added, showing the frame at the current index.
                m_mapView.SetMapIsVisible(m_overlayTimeStrings[m_currentDynamicOverlayTimeIndex], true);
            }
        }

        /// <summary>
        /// Like drawDynamicOverlays, but the timestamps and tile URLs come from Velocity for the
        /// given product code. The layers are built with AddVelocityMap, and the index and label
        /// are set once after the loop.
        /// </summary>
        private void drawVelocityDynamicOverlay(string velocityProductCode)
        {
            // Blocks until the timestamps arrive.
            List<string> timeStrings = Velocity.getTimestamps(velocityProductCode).Result;
            //ie: list is [2.8, 2.9, 3.0] //sub index 0 is oldest
            if (timeStrings.Any())
            {
                // Walks the list from its last position to its first, so on a first load the
                // stored list holds them in reverse order.
                for (int i = timeStrings.Count - 1; i >= 0; i--)
                {
                    // Only positions 0 to 9 are loaded. With 12 timestamps, positions 10 and 11
                    // are skipped.
                    if (i < 10 && !m_dynamicOverlays.ContainsKey(timeStrings[i]))
                    {
                        //if we get here, this overlay is a new overlay
                        string newOverlayUrl = Velocity.RequestVelocityUrl(velocityProductCode, timeStrings[i]).Result;

                        // A URL request is made for each new frame, and each one blocks in turn.
                        m_dynamicOverlays.Add(timeStrings[i], newOverlayUrl);
                        m_overlayTimeStrings.Add(timeStrings[i]);

                        // AddVelocityMap waits until the layer exists, so the priority and
                        // visibility calls after it find the map.
                        AddVelocityMap(timeStrings[i], newOverlayUrl, "", "", "", 8, RADARZ, 3, true, true);

                        // Priority rises with position. Position 0 gets 2 and position 9 gets 11.
                        m_mapView.SetMapPriority(timeStrings[i], i + 2);
                        Utils.Log("Setting Map Priority: " + timeStrings[i] + "  To: " + (i + 2), "info");

                        // Once stored frames outnumber the fetched timestamps, this frame's
                        // priority is recomputed as Count + 2 - i. With 12 timestamps and i of 3,
                        // that gives 11. The entry at the front of m_overlayTimeStrings is then
                        // dropped.
                        if (m_overlayTimeStrings.Count > timeStrings.Count)
                        {
                            m_mapView.SetMapPriority(timeStrings[i], timeStrings.Count() + 2 - i);

                            //this means we have more images loaded than we should, we need to remove the earliest
                            //but first we should probably set the loaded map not visible because otherwise we may get a gap
                            //in the loading map because it was set invisible.

                            m_mapView.SetMapIsVisible(m_overlayTimeStrings[m_currentDynamicOverlayTimeIndex], false);

                            string oldestTimeStamp = m_overlayTimeStrings[0];//first is jsut the oldest
                            m_dynamicOverlays.Remove(oldestTimeStamp);
                            m_overlayTimeStrings.Remove(oldestTimeStamp);

                            if (m_currentDynamicOverlayTimeIndex > 0)
                            {
                                m_currentDynamicOverlayTimeIndex--;
                            }

                            m_mapView.RemoveMap(oldestTimeStamp, true);


                        }
                    }
                }

                // The index goes to the last stored entry even if no frame was new, so a refresh
                // always moves the view to that entry.
                m_currentDynamicOverlayTimeIndex = m_overlayTimeStrings.Count - 1;
                // The label is the time of the frame at the current index, the one shown.
                List<string> newTimeStrings = Utils.getDynamicOverlayTimeStrings(m_currentDynamicOverlay, m_overlayTimeStrings[m_currentDynamicOverlayTimeIndex]);

                Activity.RunOnUiThread(() =>
                {
                    overlayTimeView.SetImageBitmap(generateOverlayTimeLabel(newTimeStrings[0], newTimeStrings[1]));
                });
                
                Utils.Log("Setting time string to: " + newTimeStrings[0], "info");
                // Shows only the frame at the current index. The others stay hidden until stepped
                // to or played.
                m_mapView.SetMapIsVisible(m_overlayTimeStrings[m_currentDynamicOverlayTimeIndex], true);
            }
        }
    }
}
