/*
 * Handles the map fragment's moving-map side: it swaps streaming and downloaded chart overlays,
 * places the aircraft and shadow markers, and turns each location fix into map and HUD updates.
 * OnLocationChanged is the hub: the first fix creates the markers and centres the map, and later
 * fixes that move more than a metre derive speed, heading, altitude and AGL, then raise the HUD
 * events. Each moving fix also sends a watch message, redraws rings and the course pointer, and
 * hands the waypoint to UpdateRouteInformation. UpdateRouteInformation advances the route's active
 * leg once the aircraft starts moving away from the waypoint. The marker map names "Markers",
 * "Shadows", "circle" and "CoursePointer" are shared between the methods that create and later
 * update them.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Timers;
using System.Net.Http;

using Android.App;
using Android.OS;
using Android.Widget;
using Android.Views;
using Android.Locations;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.Gms.Location;
using Android.Gms.Common;
using Android.Gms.Common.Apis;

using US.Sollanex.ME;
using US.Sollanex.ME.Markers;
using US.Sollanex.ME.Styles;

using SydeRo;

using Android.Graphics;
using Android.Support.V4.Content;


namespace evvilin
{
	public partial class MapFragment
	{
        /// <summary>
        /// Replaces the current streaming overlay and reloads the downloaded charts of the
        /// overlay's chart type, then persists the choice. The zoom ceiling rounds up, so a
        /// zoomScale of 11.2 gives a streaming maximum zoom of 12.
        /// </summary>
        private void addNewOverlayClicked( MapOverlayDatabaseModel overlay, float zoomScale)
		{
            int zoom = (int)System.Math.Ceiling( zoomScale );

            // An empty name means no overlay has been added yet, so there is nothing to remove.
            if (!_currentMapOverlayName.Equals(""))
			{
				m_mapView.RemoveMap(_currentMapOverlayName, true);
			}

            _currentMapOverlayName = overlay.area_name;

            // Every downloaded map from the previous selection is removed before the list is
            // replaced, so charts of another chart type do not stay on screen.
            if (m_currentMapList != null)
			{
				foreach (MapDataDownload markerMap in m_currentMapList)
				{
					Utils.Log("Removing downloaded map " + markerMap.name, "info");
					m_mapView.RemoveMap(markerMap.name, true);
				}
			}
            Database dbCurrent = DatabaseManager.GetDatabase("current");
            int chartType = Utils.GetChartTypeFromUrl(overlay.url);
            m_currentMapList = DatabaseManager.GetAllDownloadedMapsofDB(chartType, dbCurrent);

			foreach (MapDataDownload markerMap in m_currentMapList)
			{
				// Entries without a file path are skipped because there is no MBTiles file to load
				// for them.
				if (markerMap.path != null)
				{
					Utils.Log("Adding downloaded map " + markerMap.name, "info");
					m_mapView.AddMBTilesMap(markerMap.name, markerMap.path, "ALAImage", ImageDataType.KImageDataTypePNG, false, 3, MapLoadingStrategy.KHybrid);
					m_mapView.SetMapLighting(markerMap.name, 1, false);
				}
			}
			// The overlay URL is turned into a tile template whose zoom, column and row
			// placeholders are filled in by the map view.
			String url = overlay.url + "/{z}/{x}/{y}.png";
			if (overlay.area_name.Equals("Satellite Map"))
			{
				url = "https://b.tiles.mapbox.com/v4/example.map01/{z}/{x}/{y}.png?access_token=YOUR_MAPBOX_ACCESS_TOKEN";
                zoom = 22; //Limit the zoom since the satellite map tiles dont go any higher.
			}
            m_mapView.AddStreamingRasterMap(_currentMapOverlayName, url, "", "", "", zoom, 2, 3, true, true);
            m_mapView.SetMapLighting(_currentMapOverlayName, 1, false);
            // Re-sorting after the add keeps the downloaded maps layered correctly around the
            // current map centre against the new streaming overlay.
            setDownloadedMapsZOrder(m_mapView.CenterCoordinate);

			Utils.saveSetting("currentMap", _currentMapOverlayName);
		}

		/// <summary>
		/// Picks a radar source from the country of the map centre, not the aircraft position. Only
		/// "US" gets the USA array; every other code, including an unknown one, falls back to the
		/// Australian array.
		/// </summary>
		public string GetLocalRadarUrl()
		{
			var center = m_mapView.Location3D;
            GeoClass location = new GeoClass(center.Latitude, center.Longitude);

			string countryCode = location.countryCode();

			string url;
			switch (countryCode)
			{
				case "US": url = RADAR_USA_ARRAY; break;
				case "AU": url = RADAR_AUS_ARRAY; break;
				default: url = RADAR_AUS_ARRAY; break;
			}

			return url;
		}

		/// <summary>
		/// Downloads a response and returns the items of the first JSON array in it as strings.
		/// </summary>
		private async static Task<List<string>> getArray(String url)
        { 
			String ResponseText = "";
			List<string> values = new List<string>();
            // If the request fails, the error is logged and reported, and ResponseText stays
            // empty.
            try
            {
                ResponseText = await new HttpClient().GetStringAsync(url).ConfigureAwait(false);
            }
            catch (System.Exception e) 
            {
                Utils.Log("Error: " + e, "error");
                Utils.Log("Didnt get response.", "info");
                Firebase.Crash.FirebaseCrash.Report(e);
            }

            try
            {
				// Only the text from the first '[' through the first ']' is parsed. With an empty
				// or bracketless response IndexOf returns -1, Substring throws, and the catch
				// below leaves the list empty.
				ResponseText = ResponseText.Substring(ResponseText.IndexOf('['), ResponseText.IndexOf(']') - ResponseText.IndexOf('[') + 1);
                JArray jsonArray = JArray.Parse(ResponseText);
				for (int i = 0; i < jsonArray.Count; i++)
				{
					values.Add(jsonArray[i].ToString());
				}
            }
			catch (System.Exception e)
			{
				Utils.Log("JSON Error: " + e, "error");
				Firebase.Crash.FirebaseCrash.Report(e);
			}

			// Returns an empty list on any failure, so callers see no items rather than an
			// exception.
			return values;
		}

        /// <summary>
        /// Creates the aircraft and shadow marker maps and markers at the current fix. It does
        /// nothing unless both the map view and _currentLocation are set, which is why
        /// OnLocationChanged calls it only after storing the first fix.
        /// </summary>
        private void setPlaneMarker()
        {
            
            if (m_mapView != null)
            {
                if (_currentLocation != null)
                {
                    //Add the aircraft and shadow marker maps
					DynamicMarkerMapInfo aircraftMainMarkerMapInfo = new DynamicMarkerMapInfo();
					aircraftMainMarkerMapInfo.Delegate = this;
                    aircraftMainMarkerMapInfo.Name = "Markers";
                    // Separate z orders let the shadow draw beneath the aircraft; the shadow map
                    // is also made 70% opaque.
                    aircraftMainMarkerMapInfo.ZOrder = PLANEMARKERZ;
					m_mapView.AddMapUsingMapInfo(aircraftMainMarkerMapInfo);

                    DynamicMarkerMapInfo aircraftShadowMarkerMapInfo = new DynamicMarkerMapInfo { Delegate = this };
                    aircraftShadowMarkerMapInfo.Name = "Shadows";
                    aircraftShadowMarkerMapInfo.ZOrder = PLANESHADOWZ;
                    aircraftShadowMarkerMapInfo.Alpha = 0.7f;
                    m_mapView.AddMapUsingMapInfo(aircraftShadowMarkerMapInfo);

                    
                    //Create the aircraft and shadow markers
                    DynamicMarker aircraftMarker = new DynamicMarker { Name = "Plane" };
                    DynamicMarker shadowMarker = new DynamicMarker { Name = "Shadow" };

                    //Set the image
                    aircraftMarker.SetImage(m_aircraftIconColors[0], true);
					shadowMarker.SetImage(m_aircraftIconColors[(int)AircraftColor.Shadow], true);

                    //Set the anchor points
					aircraftMarker.AnchorPoint = new PointF( (dpToPx(PLANEICONSIZE) / 2f), (dpToPx(PLANEICONSIZE) / 2f));
					shadowMarker.AnchorPoint = new PointF( (dpToPx(PLANEICONSIZE) / 2f), (dpToPx(PLANEICONSIZE) / 2f));

                    //Set the location
                    var aircraftMarkerLocation = new US.Sollanex.ME.Location( _currentLocation.Latitude, _currentLocation.Longitude);
                    aircraftMarker.Location = aircraftMarkerLocation;
                    shadowMarker.Location = aircraftMarkerLocation;

                    //Set Rotation type
                    aircraftMarker.RotationType = MarkerRotationType.KMarkerRotationTrueNorthAligned;
                    shadowMarker.RotationType = MarkerRotationType.KMarkerRotationTrueNorthAligned;

                    // The shadow is shifted 4 dp right and down from the aircraft so it reads as a
                    // drop shadow.
                    int offset = dpToPx(4);
                    shadowMarker.Offset = new PointF(offset, offset);

                    //Add the aircraft markers to the maps
                    m_mapView.AddDynamicMarkerToMap( "Markers" ,aircraftMarker);
                    m_mapView.AddDynamicMarkerToMap("Shadows", shadowMarker);                
                }	
            }	
        }


        /// <summary>
        /// Processes a new fix. On the very first fix, _currentLocation becomes this same object,
        /// so DistanceTo below is 0 and only the colour update runs until a later fix moves more
        /// than one metre.
        /// </summary>
        public void OnLocationChanged(Android.Locations.Location location)
		{
			US.Sollanex.ME.Location ba3Location = new US.Sollanex.ME.Location(location.Latitude, location.Longitude);

            if (_currentLocation == null)
            {
                _currentLocation = location;
                _currentCoordinate = new LatLng(_currentLocation.Latitude, _currentLocation.Longitude);
                // With no track history yet, the starting bearing is the direction toward a point
                // one degree north and one degree east of the fix.
                _currentLocation.Bearing = (float)Utils.ToBearing( new GeoClass(_currentLocation.Latitude, _currentLocation.Longitude).DegreeBearing(_currentLocation.Latitude + 1, _currentLocation.Longitude + 1));
                setPlaneMarker();
                m_mapView.SetLocation(new US.Sollanex.ME.Location(_currentLocation.Latitude, _currentLocation.Longitude));
                setDownloadedMapsZOrder(new US.Sollanex.ME.Location(_currentLocation.Latitude , _currentLocation.Longitude ));
            }

            //Change the aircraft icon colour
            AircraftColor currentPlaneColor;
			// When m_XPlaneRunning is set the icon is blue regardless of accuracy. Otherwise
			// accuracy under 50 gives blue, under 100 red, and anything else black; for example,
			// 75 gives red.
			if (m_XPlaneRunning )
			{
				currentPlaneColor = AircraftColor.Blue;
			}
			else if (location.Accuracy < 50)
			{
				currentPlaneColor = AircraftColor.Blue;
			}
			else if (location.Accuracy < 100)
			{
				currentPlaneColor = AircraftColor.Red;
			}
			else
			{
				currentPlaneColor = AircraftColor.Black;
			}

            // The marker image is swapped only when the colour actually changes, which avoids
            // resetting the image on every fix.
            if (!currentPlaneColor.Equals(m_currentAircraftIconColor))
			{
				m_mapView.SetDynamicMarkerImage("Markers", "Plane", m_aircraftIconColors[(int)currentPlaneColor]);
				m_currentAircraftIconColor = currentPlaneColor;
			}

            // Fixes within one metre of the stored location are ignored for the rest of the
            // update, so jitter while stationary does not raise HUD events or redraw the map.
            if (_currentLocation.DistanceTo(location) > 1)
            {
                //Update the HUD Values.
                if (OnAirCraftLocationChanged != null)
                {
                    OnAirCraftLocationChanged(ba3Location);
                }

                // Ground Speed
                if ((int)Build.VERSION.SdkInt >= 17 && location.ElapsedRealtimeNanos > 0)
                {
                    var timediff = location.ElapsedRealtimeNanos - _currentLocation.ElapsedRealtimeNanos;
                    location.Speed = ((location.DistanceTo(_currentLocation) / timediff) * 1000000000); //m/sec
                }
                else if (!location.HasSpeed)
				{
					//For some of the ages of the Xamarin application we were unable to get the speed when using the emulator.
					//Therefore as a back up we calculate both distance and time and use them in an extrapolation in the cases where the speed is not passed from the location/gps
					if (!speedStopwatch.IsRunning)
					{
						speedStopwatch.Start();
					}
					else
					{
						// Speed here comes from the stopwatch time between consecutive moving
						// fixes: 60 m over 3000 ms gives 20 m/s. The first fix without speed only
						// starts the stopwatch.
						long duration = speedStopwatch.ElapsedMilliseconds;
						speedStopwatch.Restart();
						location.Speed = ((location.DistanceTo(_currentLocation) / duration) * 1000); //m/sec
					}
				}
                
                //Stop zero for ground speed false reports when there is no new position.
                if (( _currentLocation.Latitude == 0 || _currentLocation.Longitude == 0)) {
                    location.Speed = 0;
                }

                // The speed is clamped to 513 m/s before it is converted to knots and reported.
                location.Speed = System.Math.Min(location.Speed, 513);
                if (OnAirCraftGroundSpeedChanged != null)
                {
					OnAirCraftGroundSpeedChanged((int)Utils.MetersPerSecondToKnots(location.Speed));
                }

                // Without a sensor bearing, the track is taken as the great-circle bearing from
                // the previous position to this one.
                if (!location.HasBearing) {
                    location.Bearing = (float)new GeoClass(_currentLocation.Latitude, _currentLocation.Longitude).DegreeBearing(location.Latitude, location.Longitude);
                }

				float oldBearing = _currentLocation.Bearing;
                float direction = location.Bearing;
				// Magnetic variation is looked up at the previous coordinate because
				// _currentCoordinate is overwritten just after. The reported direction is the
				// bearing minus that variation, so a bearing of 90 with a variation of 12 becomes
				// addHeadings(90, -12).
				float magVar = new GeoClass( _currentCoordinate.Latitude , _currentCoordinate.Longitude ).getMagVar();
				_currentLocation = location;
				_currentCoordinate = new LatLng(_currentLocation.Latitude, _currentLocation.Longitude);
				direction = Utils.addHeadings(direction, -1 * magVar);

                //Save the new direction
                 if (OnAirCraftDirectionChanged != null) {
                    OnAirCraftDirectionChanged(direction);
                }
                
				// Altitude goes out in feet; AGL is that altitude minus the terrain elevation at
				// the same point, also converted to feet.
				int altitude = (int)Utils.MetersToFeet(location.Altitude);
				
				if (OnAirCraftAltitudeChanged != null)
				{
					OnAirCraftAltitudeChanged(altitude);
				}

				Android.Locations.Location aglLocation = new Android.Locations.Location("agl") { Latitude = location.Latitude, Longitude = location.Longitude };
				Terrain terrain = new Terrain();
				int agl = altitude - (int)Utils.MetersToFeet(terrain.GetAltitudeForLocation(aglLocation));

				if (OnAglChanged != null)
				{
					OnAglChanged(agl);
				}

				PebbleDictionary aircraftDataDictionary = new PebbleDictionary();
				aircraftDataDictionary.addPair(PebbleMessageKey.AppKeyAltitude, "" + altitude);
				int groundSpeed = (int)Utils.MetersPerSecondToKnots(location.Speed);
				aircraftDataDictionary.addPair(PebbleMessageKey.AppKeyGroundspeed, "" + groundSpeed);

                // The watch message marks the aircraft in flight only above 30 knots and more than
                // 100 ft AGL.
                if (groundSpeed > 30 && agl > 100)
				{
					aircraftDataDictionary.addPair(PebbleMessageKey.AppKeyInFlight, "1");
				}
				else
				{
					aircraftDataDictionary.addPair(PebbleMessageKey.AppKeyInFlight, "0");
				}

                Pebble pebble = new Pebble(Android.App.Application.Context);
				pebble.sendMessage(aircraftDataDictionary.toJsonString());

                //Get the distance from the previous obstacle map update for when we are "Moving Map" mode
                var results = new float[1];
                // The obstacle map is redrawn once the aircraft is more than 20 NM from where it
                // was last refreshed; without a previous update location, nothing is checked.
                if (Utils.getBoolSetting("showObstacles", false) && m_previousObstacleUpdateLocation != null ) 
                {
                    //Get the distance from the current location to the location of the last obstacle map update;
                    Android.Locations.Location.DistanceBetween(_currentCoordinate.Latitude, _currentCoordinate.Longitude, m_previousObstacleUpdateLocation.Latitude, m_previousObstacleUpdateLocation.Longitude, results);
                    if (Utils.MetersToNM(results[0]) > 20f)
                    { 
                        showObstacles();
                    }
                }

                //Update the marker colours for VSI Style Display
                ColorBar marker = new ColorBar();
                marker.AddColor(agl - 500, ContextCompat.GetColor(Android.App.Application.Context, Resource.Color.yellow));
                marker.AddColor(agl - 1000, ContextCompat.GetColor(Android.App.Application.Context, Resource.Color.orange));
                marker.AddColor(agl - 1500, ContextCompat.GetColor(Android.App.Application.Context, Resource.Color.orange));
                marker.AddColor(agl - 2500, ContextCompat.GetColor(Android.App.Application.Context, Resource.Color.red));
                m_mapView.SetDynamicMarkerMapColorBar("obstacleMarkers", marker);

                if (centreAircraft)
                {
                    m_mapView.SetLocation(ba3Location, 0.5);
                }

                //Set the new aircraft marker location and ensure it is set above the obstacle map
                m_mapView.SetDynamicMarkerLocation("Markers", "Plane", ba3Location, 1);
                m_mapView.SetDynamicMarkerLocation("Shadows", "Shadow", ba3Location, 1);
                DrawDistanceRings(ba3Location);

                if (Utils.getBoolSetting("showCoursePointer", false))
                {
                    // The previous pointer is cleared first because fresh segments are added on
                    // every moving fix.
                    m_mapView.ClearDynamicGeometryFromMap("CoursePointer");
                    //Draw a course pointer.
                    if (location.Speed < 50) //if we are on the ground show the course pointer differently
                    {
                        US.Sollanex.ME.Location endOfLine = US.Sollanex.ME.Math.LocationOnRadial(ba3Location, location.Bearing, pxToDp(Convert.ToInt32(180/m_mapScale)));
                        US.Sollanex.ME.Location leftSideOfLine = US.Sollanex.ME.Math.LocationOnRadial(ba3Location, location.Bearing - 5, pxToDp(Convert.ToInt32(160 / m_mapScale)));
                        US.Sollanex.ME.Location rightSideOfLine = US.Sollanex.ME.Math.LocationOnRadial(ba3Location, location.Bearing + 5, pxToDp(Convert.ToInt32(160 / m_mapScale)));

                        List<US.Sollanex.ME.Location> lineArray = new List<US.Sollanex.ME.Location> { };
                        lineArray.Add(ba3Location);
                        lineArray.Add(endOfLine);
                        US.Sollanex.ME.Location[] borderPoints = lineArray.ToArray();
                        m_mapView.AddDynamicLineToVectorMap("CoursePointer", "CoursePointer", borderPoints, m_coursePointerLineStyle);

                        lineArray.Clear();
                        lineArray.Add(leftSideOfLine);
                        lineArray.Add(endOfLine);
                        lineArray.Add(rightSideOfLine);
                        borderPoints = lineArray.ToArray();
                        m_mapView.AddDynamicLineToVectorMap("CoursePointer", "CoursePointer", borderPoints, m_coursePointerLineStyle);

                    }
                    else
                    {
                        // These lengths are the speed in knots times minutes over sixty: the
                        // distances in NM covered in those minutes.
                        var knots = Utils.MetersPerSecondToKnots(location.Speed);
                        // For example, at 120 knots the line is 21 NM long and the arcs sit at 20,
                        // 10 and 4 NM.
                        var lineLength = 10.5 * knots / 60;
						var lineLength10Mins = 10 * knots / 60;
						var lineLength5Mins = 5 * knots / 60;
						var lineLength2Mins = 2 * knots / 60;

						US.Sollanex.ME.Location endOfLine = US.Sollanex.ME.Math.LocationOnRadial(ba3Location, location.Bearing, lineLength);


                        List<US.Sollanex.ME.Location> lineArray = new List<US.Sollanex.ME.Location> { };
                        lineArray.Add(ba3Location);
						lineArray.Add(endOfLine);
						US.Sollanex.ME.Location[] borderPoints = lineArray.ToArray();
						m_mapView.AddDynamicLineToVectorMap("CoursePointer", "CoursePointer", borderPoints, m_coursePointerLineStyle);

                         

                        // Each time arc spans 10 degrees either side of the track and is built
                        // from 20 points.
                        double minHeading = location.Bearing - 10;
                        double maxHeading = location.Bearing + 10;

                        US.Sollanex.ME.Location[] arc = generateCircleArc(ba3Location, lineLength10Mins, 20, minHeading, maxHeading);
                        m_mapView.AddDynamicLineToVectorMap("CoursePointer", "CoursePointer10", arc.ToArray(), m_coursePointerLineStyle);

                        arc = generateCircleArc(ba3Location, lineLength5Mins, 20, minHeading, maxHeading);
                        m_mapView.AddDynamicLineToVectorMap("CoursePointer", "CoursePointer5", arc.ToArray(), m_coursePointerLineStyle);

                        arc = generateCircleArc(ba3Location, lineLength2Mins, 20, minHeading, maxHeading);
                        m_mapView.AddDynamicLineToVectorMap("CoursePointer", "CoursePointer2", arc.ToArray(), m_coursePointerLineStyle);
                    }
                }

                //Update the map icon if its position has changed.
				if (System.Math.Abs(location.Bearing - oldBearing) > EPSILON)
                {
                    m_mapView.SetDynamicMarkerRotation("Markers", "Plane", location.Bearing, 1);
                    m_mapView.SetDynamicMarkerRotation("Shadows", "Shadow", location.Bearing, 1);
					
                    //In Track Up Mode update the orientation of the Map
                    if (m_currentMapOrientation == MapOrientation.TrackUp)
					{
						// In track-up mode the camera, stored rotation, ring labels and rocket
						// boxes are all turned together so they stay consistent with the new
						// track.
						m_mapView.SetCameraOrientation(location.Bearing, 0, 90,1);
                        setCurrentMapRotation(location.Bearing);
                        MoveDistanceRingLabels(new US.Sollanex.ME.Location(_currentLocation.Latitude, _currentLocation.Longitude), location.Bearing, 1);
                        CheckRocketBoxes(m_currentMapRotation);
						
                    }
					
                }

                //Drawing the direct to line or Flight planner line.
				if (m_directToLocation != null)
				{
					UpdateRouteInformation(m_directToLocation, location.Speed);
				}
				else
				{
					if (m_route.getNumberofLegs() > 0)
					{
						if (m_route.GetActiveLeg().endPoint != null)
						{
							Android.Locations.Location waypointLocation = new Android.Locations.Location("");
							waypointLocation.Latitude = m_route.GetActiveLeg().endPoint.location.Latitude;
							waypointLocation.Longitude = m_route.GetActiveLeg().endPoint.location.Longitude;
							UpdateRouteInformation(waypointLocation, location.Speed);
						}
					}
				}

                // m_saveTrackTimeOut is a flag raised elsewhere; it is cleared here after one
                // save, so each raise produces a single SaveTrack on the next moving fix.
                if (m_saveTrackTimeOut)
				{
					SaveTrack();
                    m_saveTrackTimeOut = false;
				}
			}
		}

		/// <summary>
		/// Reports distance, ETI, ETA and cross-track error to the waypoint, and sequences route
		/// legs. It relies on _currentCoordinate already holding the new fix.
		/// </summary>
		private void UpdateRouteInformation(Android.Locations.Location waypointLocation, double speed)
		{
            //Distance
            float[] results = new float[1];
            Android.Locations.Location.DistanceBetween(_currentCoordinate.Latitude, _currentCoordinate.Longitude, waypointLocation.Latitude, waypointLocation.Longitude, results);
            float distance = (float)Utils.MetersToNM(results[0]);
            if (OnDistanceChanged != null)
            {
                OnDistanceChanged(distance);   
            }
            
            //ETA and ETI
            TimeSpan timeToNext = TimeSpan.Zero;
            DateTime eta = DateTime.UtcNow;
            // speed is in m/s and converted to knots here; at or below 15 m/s ETI stays zero and
            // ETA stays the current time. For example, 30 NM at 60 knots gives 0.5 h.
            if (speed > 15)
            {
                timeToNext = TimeSpan.FromHours( distance / SydeRo.Utils.MetersPerSecondToKnots(speed) );
                eta = DateTime.UtcNow.Add(timeToNext);
            }

            if (OnETIChanged != null)
            {
                OnETIChanged(timeToNext);
            }

            if (OnETAChanged != null)
            {
                OnETAChanged(eta);
            }

            US.Sollanex.ME.Location currentLocation = new US.Sollanex.ME.Location(_currentLocation.Latitude, _currentLocation.Longitude);

            // Cross-track error is measured from the direct-to line between m_directFromLocation
            // and m_directToLocation, or otherwise from the active leg, and is reported in NM.
            // With neither, it is 0.
            if (OnCrossTrackErrorChanged != null)
            {
                double pxTrackError = 0;
                if (m_directToLocation != null)
                {
                    pxTrackError = Utils.MetersToNM(Utils.DistancePointToLine(currentLocation,
                                                                                   new US.Sollanex.ME.Location(m_directFromLocation.Latitude, m_directFromLocation.Longitude),
                                                                                   new US.Sollanex.ME.Location(m_directToLocation.Latitude, m_directToLocation.Longitude)));
                }
                else if (m_route.getNumberofLegs() > 0)
                {
                    pxTrackError = Utils.MetersToNM(Utils.DistancePointToLine(currentLocation, m_route.GetActiveLeg().startPoint.location, m_route.GetActiveLeg().endPoint.location));
                }
                OnCrossTrackErrorChanged(pxTrackError);
            }

			

            //Update if greater then closest
            if (m_closestDistance + EPSILON < distance && m_route.getNumberofLegs() > 0 && m_route.getRemainingLegs().Any() )
            {
                // Resetting to a large value lets the next call record the distance to the new
                // waypoint as the fresh minimum.
                m_closestDistance = 100000;
                RouteLeg newLeg = m_route.GetActiveLeg();
                // The active leg is the starting candidate, so it stays active unless a remaining
                // leg is strictly closer.
                double distancePointToLine = Utils.DistancePointToLine(currentLocation, newLeg.startPoint.location, newLeg.endPoint.location);
				foreach (RouteLeg leg in m_route.getRemainingLegs())
				{
                    double distanceToLeg = Utils.DistancePointToLine(currentLocation, leg.startPoint.location, leg.endPoint.location);

                    if (distanceToLeg < distancePointToLine) {
                        distancePointToLine = distanceToLeg;
						newLeg = leg;    
                    }
				}


				// Switching legs cancels any direct-to, removing its marker and line maps.
				if (m_directToLocation != null)
				{
					m_mapView.RemoveMap("directToMarkers", true);
					m_mapView.RemoveMap("directTo", true);
					if (m_directToLocation != null)
					{
						m_directToLocation.Dispose();
						m_directToLocation = null;
					}
				}

                List<RouteLeg> listAllLegs = m_route.getAllLegs();

                int currentIndex = m_route.m_activeLeg;
                int newIndex = listAllLegs.IndexOf(newLeg);

				// The legs from the old to the new active index are removed, the active leg is
				// set, and they are re-added so they redraw with the new active state.
				for (int i = currentIndex; i <= newIndex; i++)
				{
					RemoveRouteLegFromMap(listAllLegs.ToArray()[i]);
				}

                m_route.SetActiveLeg( newLeg );

				System.Threading.Thread.Sleep(100);

				for (int i = currentIndex; i <= newIndex; i++)
				{
					RouteLeg[] legList = m_route.getRouteLegsArray();
					AddLegToMap(legList[i]);
				}

                if (OnDesiredTrackChanged != null)
                {
                    OnDesiredTrackChanged(newLeg.bearingM);
                }


				// The first HUD box shows the name of the new leg's end point.
				m_HudBoxes[0].box.Text = newLeg.endPoint.name;
				m_futureLegsDistance = m_route.GetLengthOfNextLegs();
			}
			else if ( m_closestDistance > distance)
			{
				m_closestDistance = distance;

				var distanceLeft = m_futureLegsDistance + distance;
				if (OnRemainingDistanceChanged != null)
				{
					OnRemainingDistanceChanged(distanceLeft);
				}
			}
		}
		
        /// <summary>
        /// Wraps the angle into the range -360 to 360 by whole turns; for example, 750 becomes 30
        /// and -400 becomes -40.
        /// </summary>
        private void setCurrentMapRotation(double angle)
        {
            //Keep the angle between -360 and 360 degrees
            m_currentMapRotation = angle ;
            while (m_currentMapRotation > 360 )
            {
                m_currentMapRotation -= 360;
            }

            while (m_currentMapRotation < -360)
			{
				m_currentMapRotation += 360;
			}
        }


        /// <summary>
        /// Redraws the enabled 3, 10 and 25 NM rings as 64-point circles around the aircraft, with
        /// each label placed at the map rotation minus 45 degrees.
        /// </summary>
        private void DrawDistanceRings(US.Sollanex.ME.Location ba3Location)
        {
            if ( ! Utils.getBoolSetting("showDistanceRings", false) ) {
                return;
            }
            
            US.Sollanex.ME.Location[] threeNmArray = new US.Sollanex.ME.Location[64];
            US.Sollanex.ME.Location[] tenNmArray = new US.Sollanex.ME.Location[64];
            US.Sollanex.ME.Location[] twentyfiveNmArray = new US.Sollanex.ME.Location[64];

            bool showThreeNm = Utils.getBoolSetting("show3nmDistanceRing", false);
            bool showTenNm = Utils.getBoolSetting("show10nmDistanceRing", false);
            bool showTwentyfiveNm = Utils.getBoolSetting("show25nmDistanceRing", false);
            

			if (showThreeNm) {
				threeNmArray = generateCirclePoints(ba3Location, 3, 64);
				MoveDistanceRingLabel(ba3Location, 3, m_currentMapRotation - 45, 1);
			}

			if (showTenNm)
			{
				tenNmArray = generateCirclePoints(ba3Location, 10, 64);
				MoveDistanceRingLabel(ba3Location, 10, m_currentMapRotation - 45, 1);
			}

			if (showTwentyfiveNm)
			{
				twentyfiveNmArray = generateCirclePoints(ba3Location, 25, 64);
				MoveDistanceRingLabel(ba3Location, 25, m_currentMapRotation - 45, 1);
			}
            
            // All ring geometry is cleared first, so disabled rings disappear and the enabled ones
            // are not drawn twice.
            m_mapView.ClearDynamicGeometryFromMap("circle");
            if (showThreeNm)
            {
                m_mapView.AddDynamicLineToVectorMap("circle", "1", threeNmArray, m_circleLineStyle);
            }
            if (showTenNm)
            {
				m_mapView.AddDynamicLineToVectorMap("circle", "2", tenNmArray, m_circleLineStyle);
			}
            if (showTwentyfiveNm)
            {
				m_mapView.AddDynamicLineToVectorMap("circle", "3", twentyfiveNmArray, m_circleLineStyle);
			}
        }

        /// <summary>
        /// Moves only the labels of the enabled rings, using the given map angle rather than the
        /// stored rotation.
        /// </summary>
        private void MoveDistanceRingLabels(US.Sollanex.ME.Location aircraftLocation, double mapAngle, double animationDuration) {
            if (Utils.getBoolSetting("show3nmDistanceRing", false))
			{
				MoveDistanceRingLabel(aircraftLocation, 3, mapAngle - 45, animationDuration);
			}

			if (Utils.getBoolSetting("show10nmDistanceRing", false))
			{
				MoveDistanceRingLabel(aircraftLocation, 10, mapAngle - 45, animationDuration);
			}

			if (Utils.getBoolSetting("show25nmDistanceRing", false))
			{
				MoveDistanceRingLabel(aircraftLocation, 25, mapAngle - 45, animationDuration);
			}
		}

		/// <summary>
		/// The marker ID combines "RingLabel" with the distance, for example "RingLabel10", and
		/// must match the label markers on the "circleLabels" map.
		/// </summary>
		private void MoveDistanceRingLabel(US.Sollanex.ME.Location aircraftLocation, int distance, double angle, double animationDuration) {
			var distanceMarkerID = "RingLabel" + distance;
			var ba3Location = US.Sollanex.ME.Math.LocationOnRadial(aircraftLocation, angle, distance);
			m_mapView.SetDynamicMarkerLocation("circleLabels", distanceMarkerID, ba3Location, animationDuration);
		}

        /// <summary>
        /// Chooses the normal or inverted image for each leg's rocket box from the leg's true
        /// bearing relative to the screen. For example, a map angle of 90 gives a rotation of 270,
        /// so a leg bearing 0 gives 270, which is over 180 and uses the inverted image.
        /// </summary>
        private void CheckRocketBoxes(double angle)
        {
            // A single leg with no end point is treated as an empty route.
            if (m_route.getNumberofLegs() == 1 && m_route.getRouteLegsArray()[0].endPoint == null)
            {
                return; // No legs in the route
            }

            double rotation = -angle;
            if (rotation < 0)
            {
                rotation += 360;
            }
            foreach (RouteLeg leg in m_route.getRouteLegsArray())
            {
                if ((leg.bearingT + rotation) % 360 > 180)
                {
                    m_mapView.SetDynamicMarkerImage("rocketBoxes", leg.name + "RocketBox", leg.invertedRocketbox);
                }
                else
                {
                    m_mapView.SetDynamicMarkerImage("rocketBoxes", leg.name + "RocketBox", leg.rocketBox);
                }
            }
        }

        /// <summary>
        /// Hides each rocket box whose leg is drawn shorter than one and a half times the box image
        /// width. For example, a 2 NM leg at 40 px/NM is 80 px, and a 60 px box needs 90 px, so
        /// that box is hidden.
        /// </summary>
        private void checkRocketboxesScale(double pxPerNm)
        {
            if ((m_route.getNumberofLegs() == 1 && m_route.getRouteLegsArray()[0].endPoint == null) || !Utils.getBoolSetting("showRocketBoxes", false)) 
            {
                return; // No legs in the route
            }
            foreach (RouteLeg leg in m_route.getRouteLegsArray())
            {
                if ( leg.length * pxPerNm < leg.rocketBox.Width * 1.5)
                {
                    m_mapView.HideDynamicMarker("rocketBoxes", leg.name + "RocketBox");
                }
                else
                {
                    m_mapView.ShowDynamicMarker("rocketBoxes", leg.name + "RocketBox");
                }
            }
        }
        
        /// <summary>
        /// Sends a position report built from the stored fix, unless the sim interface setting is
        /// on. Altitude is converted to feet, speed from m/s to knots, and heading is truncated to
        /// whole degrees.
        /// </summary>
        public void FentaDexLiveSend()
        {
			if (Utils.getBoolSetting("simInterface", false))
			{
				return;
			}
            PositionReport report = new PositionReport();
            report.altitude = (int)(_currentLocation.Altitude * 3.2808);
            report.latitude = _currentLocation.Latitude;
            report.longitude = _currentLocation.Longitude;
            report.groundSpeed = (int)(_currentLocation.Speed * 3600.0 / 1852.0);
            report.heading = (int)_currentLocation.Bearing;

            Android.Locations.Location aglLocation = new Android.Locations.Location("agl") { Latitude = report.latitude, Longitude = report.longitude };
            Terrain terrain = new Terrain();
            int agl = report.altitude - (int)Utils.MetersToFeet(terrain.GetAltitudeForLocation(aglLocation));

            // The binary strings parse to 3 when above 30 knots and more than 100 ft AGL, and to 2
            // otherwise; only the lowest bit differs.
            if (report.groundSpeed > 30 && agl > 100)
            {    
                report.status = Convert.ToInt32("00000000000000000000000000000011", 2);
            }
            else
            {
                report.status = Convert.ToInt32("00000000000000000000000000000010", 2);
            }

            report.callsign = Utils.getSetting("AircraftRegistration");
            report.setUDID( Utils.UUID() );
            FentaDexLiveConnection.Handler.Send( report );
        }

        public void DrawTraffic()
        {
            // Cleared on the UI thread, after the pointer lines queued there by the last pass.
            Activity.RunOnUiThread(() => m_mapView.ClearDynamicGeometryFromMap("TrafficPointers"));
			// Each enabled traffic source draws its traffic only when its connection object exists
			// and, for the first two sources, reports that it is running.
			if (Utils.getBoolSetting("EnigmaEnabled", false))
			{
                if (BluetoothConnection.BTManager != null && BluetoothConnection.BTManager.isRunning() )
                {
                    DrawTrafficIcons(BluetoothConnection.BTManager.getTraffic());
                }
            }
			if (Utils.getBoolSetting("AdsPiEnabled", false))
			{
                if (AdspiConnection.adspiHandler != null && AdspiConnection.adspiHandler.isRunning() ) 
                {
                    DrawTrafficIcons(AdspiConnection.adspiHandler.getTraffic());
                }
			}
            if (Utils.getBoolSetting("fentadexLive", false)) 
            {
                if (FentaDexLiveConnection.Handler != null )
                {
                    DrawTrafficIcons(FentaDexLiveConnection.Handler.GetTraffic());
                }
            }
        }
    }
}
