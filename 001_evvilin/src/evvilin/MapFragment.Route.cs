/*
 * Edits a route held as an ordered list of legs, each joining a start point to an end point, and
 * keeps the route model, the map drawings, the on-screen readouts and the stored route in step.
 * Adding, substituting and deleting points are built from AddRouteLeg and DeleteRouteLeg. Those
 * two update the model, refresh the cached m_futureLegsDistance, and draw or erase the leg. The
 * point operations then push new track, distance and destination values through the events for
 * whichever leg m_route.m_activeLeg marks as active, and end by rewriting the stored route with
 * SaveRouteToDataBase. Map objects are found again by names built from point and leg names, so the
 * add and remove helpers must use the same suffixes. The file also draws a separate two-point
 * direct-to line to a terminal and opens the terminal page.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using Android.App;
using Android.Locations;
using Android.Runtime;
using Android.Graphics;
using Android.Support.V7.App;
using Android.Support.V4.Content;
using Android.Util;
using Android.Widget;
using Android.Webkit;
using Android.Views;
using Android.Gms.Location;
using Android.Gms.Common.Apis;
using Android.Content.PM;

using US.Sollanex.ME;
using US.Sollanex.ME.Markers;
using US.Sollanex.ME.Styles;
using SydeRo;
using Android.Provider;
using Android.Preferences;

using Color = Android.Graphics.Color;
using Location = US.Sollanex.ME.Location;

namespace evvilin
{
    public partial class MapFragment
    {
        /// <summary>
        /// Adds a point at a leg index; a negative index prepends and an index past the last leg
        /// appends. The marker is drawn first, before the branch is chosen. The model has three
        /// shapes: no legs, a single leg with a null end point (one point only), and legs that all
        /// have both ends.
        /// </summary>
        private void AddRoutePoint(RoutePoint pointToAdd, int index)
        {
            AddRoutePointToMap(pointToAdd);

            // The first point becomes a start-only leg, which AddRouteLeg leaves undrawn; this
            // branch returns without saving to the database.
            if (m_route.getNumberofLegs().Equals(0))
            {
                RouteLeg newLeg = new RouteLeg(pointToAdd, null);
                AddRouteLeg(newLeg, 0);
                return;
            }

            // The second point completes the start-only leg. The leg is rebuilt rather than edited
            // so that AddRouteLeg draws it and recomputes m_futureLegsDistance.
            if (m_route.getNumberofLegs().Equals(1) && m_route.getFirstLeg().endPoint == null)
            {
                RoutePoint anchorPoint = m_route.getRouteLegsArray()[0].startPoint;
                m_route.RemoveAllLegs();
                RouteLeg newLeg = new RouteLeg(anchorPoint, pointToAdd);
                AddRouteLeg(newLeg, 0);
                // While a direct-to destination is set, the HUD and track readouts belong to it,
                // so only distance values are sent here.
                if (m_directToLocation == null)
                {
                    m_HudBoxes[0].box.Text = newLeg.endPoint.name;
                    if (OnDesiredTrackChanged != null)
                        OnDesiredTrackChanged(newLeg.bearingM);
                }
                // DistanceBetween writes meters into element 0 of the array, and the readouts
                // convert this to nautical miles.
                float[] distance = new float[1];
                Android.Locations.Location.DistanceBetween(_currentCoordinate.Latitude, _currentCoordinate.Longitude, pointToAdd.location.Latitude, pointToAdd.location.Longitude, distance);
                float distanceinNM = (float)Utils.MetersToNM(distance[0]);
                if (OnDistanceChanged != null) OnDistanceChanged(distanceinNM);
                if (OnRemainingDistanceChanged != null)
                {
                    // Remaining distance is the cached length of the later legs plus the distance
                    // from the current position to the current target.
                    double remainingDistance = m_futureLegsDistance + distanceinNM;
                    OnRemainingDistanceChanged(remainingDistance);
                }
                SaveRouteToDataBase();
                return;
            }

            if (index < 0)
            { // put at the beginning
                // Prepending links the new point to the old route start, and the new first leg
                // becomes active.
                RouteLeg newLeg = new RouteLeg(pointToAdd, m_route.getFirstLeg().startPoint);
                AddRouteLeg(newLeg, 0);
                m_route.SetActiveLeg(newLeg);            
            }
            else if (index > m_route.getNumberofLegs() - 1)
            { // put at the end
                // Appending starts the new leg at the old route end. The active leg does not
                // change, so only the remaining total is sent, measured to the active leg's end
                // point.
                RouteLeg newLeg = new RouteLeg(m_route.getRouteEndPoint(), pointToAdd);
                AddRouteLeg(newLeg, m_route.getNumberofLegs());
                if (OnRemainingDistanceChanged != null)
                {
                    float[] distance = new float[1];
                    Android.Locations.Location.DistanceBetween(_currentCoordinate.Latitude, _currentCoordinate.Longitude, m_route.GetActiveLeg().endPoint.location.Latitude, m_route.GetActiveLeg().endPoint.location.Longitude, distance);
                    float distanceinNM = (float)Utils.MetersToNM(distance[0]);
                    double remainingDistance = m_futureLegsDistance + distanceinNM;
                    OnRemainingDistanceChanged(remainingDistance);
                }
            }
            else
            { // put in the middle
                // Splits leg `index` (A to B) into A to new and new to B. Both endpoints are read
                // before the delete, because the delete changes the contents of the leg array.
                RoutePoint aPoint = m_route.getRouteLegsArray()[index].startPoint;
                RoutePoint bPoint = m_route.getRouteLegsArray()[index].endPoint;
                DeleteRouteLeg(m_route.getRouteLegsArray()[index]);
                RouteLeg newLeg = new RouteLeg(aPoint, pointToAdd);
                AddRouteLeg(newLeg, index);
                RouteLeg leg2 = new RouteLeg(pointToAdd, bPoint);
                AddRouteLeg(leg2, index + 1);
                // After the split, the first half sits at the old active index. For example, with
                // active leg 2 and index 2, the next target becomes the inserted point, so every
                // readout is refreshed.
                if (index == m_route.m_activeLeg)
                {
                    m_HudBoxes[0].box.Text = newLeg.endPoint.name;
                    if (OnDesiredTrackChanged != null)
                        OnDesiredTrackChanged(newLeg.bearingM);

                    float[] distance = new float[1];
                    Android.Locations.Location.DistanceBetween(_currentCoordinate.Latitude, _currentCoordinate.Longitude, newLeg.endPoint.location.Latitude, newLeg.endPoint.location.Longitude, distance);
                    float distanceinNM = (float)Utils.MetersToNM(distance[0]);
                    if (OnDistanceChanged != null) OnDistanceChanged(distanceinNM);
                    if (OnRemainingDistanceChanged != null)
                    {
                        double remainingDistance = m_futureLegsDistance + distanceinNM;
                        OnRemainingDistanceChanged(remainingDistance);
                    }
                }
                else if (index < m_route.m_activeLeg)
                {
                    // A split before the active leg shifts it one slot later. For example, with
                    // active leg 3 and index 1, the same leg is now at index 4.
                    m_route.m_activeLeg++;
                }
            }
            SaveRouteToDataBase();
        }

        /// <summary>
        /// Replaces the whole stored route: every row of the route table is deleted, and then each
        /// point the route returns is inserted in turn. It runs after each edit, so the stored
        /// route follows the model.
        /// </summary>
        private void SaveRouteToDataBase()
        {
            using (var conn = DatabaseManager.GetRouteDBConnection())
            {
                conn.DeleteAll<NavDataObject>();
                foreach (var point in m_route.getAllRoutePoints())
                {
                    conn.Insert(point);
                }
            }
        }


        /// <summary>
        /// All leg insertions pass through here so that m_futureLegsDistance is never stale after
        /// the leg count changes. Start-only legs are put in the model but not drawn.
        /// </summary>
        private void AddRouteLeg(RouteLeg legToAdd, int index)
        {
            m_route.addRouteLeg(legToAdd, index);
            m_futureLegsDistance = m_route.GetLengthOfNextLegs();
            if (legToAdd.endPoint != null)
            {
                AddLegToMap(legToAdd);
            }
        }

        /// <summary>
        /// Swaps one point for another in every leg that starts or ends at it, comparing with
        /// RoutePoint.Equals. Each leg found is deleted and rebuilt at the same index, so the leg
        /// count and the active index stay the same.
        /// </summary>
        private void SubstituteRoutePoint(RoutePoint oldPoint, RoutePoint newPoint)
        {
            if (m_route.getNumberofLegs() == 0) return;

            RemoveRoutePointFromMap(oldPoint);
            AddRoutePointToMap(newPoint);

            for (int i = 0; i < m_route.getNumberofLegs(); i++)
            {
                RouteLeg thisLeg = m_route.getRouteLegsArray()[i];
                if (oldPoint.Equals(thisLeg.startPoint))
                {
                    RoutePoint bPoint = thisLeg.endPoint;
                    DeleteRouteLeg(thisLeg);
                    RouteLeg newLeg = new RouteLeg(newPoint, bPoint);
                    AddRouteLeg(newLeg, i);
                    // A new start changes only the bearing, so only the track readout is
                    // refreshed.
                    if (OnDesiredTrackChanged != null && m_route.m_activeLeg.Equals(i))
                        OnDesiredTrackChanged(newLeg.bearingM);
                }
                else if (oldPoint.Equals(thisLeg.endPoint))
                {
                    RoutePoint aPoint = thisLeg.startPoint;
                    DeleteRouteLeg(thisLeg);
                    RouteLeg newLeg = new RouteLeg(aPoint, newPoint);
                    AddRouteLeg(newLeg, i);
                    // Only the active leg's readouts change.
                    if (OnDestinationChanged != null && m_route.m_activeLeg.Equals(i))
                        OnDestinationChanged(newPoint.name);
                    if (OnDesiredTrackChanged != null && m_route.m_activeLeg.Equals(i))
                        OnDesiredTrackChanged(newLeg.bearingM);

                    // The distance is worked out for every matching leg, but only the active leg's
                    // value is sent.
                    float[] distance = new float[1];
                    Android.Locations.Location.DistanceBetween(_currentCoordinate.Latitude, _currentCoordinate.Longitude, newPoint.location.Latitude, newPoint.location.Longitude, distance);
                    float distanceinNM = (float)Utils.MetersToNM(distance[0]);
                    if (OnDistanceChanged != null && m_route.m_activeLeg.Equals(i)) OnDistanceChanged(distanceinNM);
                }
                // When the loop reaches the active index, the closest-distance value is reset to
                // 100000, whether or not that leg used the point.
                if (m_route.m_activeLeg.Equals(i))
                {
                    m_closestDistance = 100000;
                }
            }
            SaveRouteToDataBase();
        }

        /// <summary>
        /// The counterpart of AddRouteLeg: it removes the leg from the model, refreshes the cached
        /// later-leg length and erases all three map objects of the leg.
        /// </summary>
        private void DeleteRouteLeg(RouteLeg legToRemove)
        {
            m_route.deleteRouteLeg(legToRemove);
            m_futureLegsDistance = m_route.GetLengthOfNextLegs();
            RemoveRouteLegFromMap(legToRemove);
        }

        /// <summary>
        /// Deletes a point and reconnects its neighbours. The cases are the route start (matched
        /// with RoutePoint.Equals), the route end (matched by location) and an inner point, which
        /// is found as the start of a leg from index 1 onward.
        /// </summary>
        private void DeleteRoutePoint(RoutePoint pointToDelete)
        {
            if (m_route.getNumberofLegs() == 0) return;

            if (pointToDelete.Equals(m_route.getFirstLeg().startPoint))
            {
                if (m_route.getNumberofLegs() == 1)
                {   // this is the only leg
                    if (m_route.getFirstLeg().endPoint != null)
                    {   // the start point of a two-point route is being deleted.
                        // The end point survives as the new lone start. Its marker is removed
                        // first because AddRoutePoint draws it again, so the map ends up with one
                        // marker for it.
                        RoutePoint newStartPoint = m_route.getRouteLegsArray()[0].endPoint;
                        RemoveRoutePointFromMap(pointToDelete);
                        RemoveRoutePointFromMap(newStartPoint);
                        RemoveRouteLegFromMap(m_route.getRouteLegsArray()[0]);
                        m_route.RemoveAllLegs();
                        AddRoutePoint(newStartPoint, 0);
                    }
                    else
                    {   // We've got an route with a start point alone. Destroy the route
                        RemoveRoutePointFromMap(pointToDelete);
                        m_route.RemoveAllLegs();
                    }
                    if (OnRouteCleared != null)
                        OnRouteCleared();
                }
                else // This deletes the first leg if there are more than two points in the route.
                {
                    // Dropping the first leg moves every later leg down one index, so the active
                    // index follows unless it is already 0.
                    DeleteRouteLeg(m_route.getFirstLeg());
                    if (m_route.m_activeLeg > 0)
                        m_route.m_activeLeg -= 1;

                    // The new leg 0 is now active but was drawn with the colour for its old
                    // position. Erasing and redrawing it lets AddLegToMap choose the present-leg
                    // colour; the thread sleeps 100 ms between the two calls.
                    if (m_route.m_activeLeg == 0)
                    {
                        RemoveRouteLegFromMap(m_route.GetActiveLeg());
                        System.Threading.Thread.Sleep(100);
                        AddLegToMap(m_route.GetActiveLeg());
                        if (OnDesiredTrackChanged != null)
                            OnDesiredTrackChanged(m_route.GetActiveLeg().bearingM);
                        float[] distance = new float[1];
                        Android.Locations.Location.DistanceBetween(_currentCoordinate.Latitude, _currentCoordinate.Longitude, m_route.GetActiveLeg().endPoint.location.Latitude, m_route.GetActiveLeg().endPoint.location.Longitude, distance);
                        float distanceinNM = (float)Utils.MetersToNM(distance[0]);
                        if (OnDistanceChanged != null) OnDistanceChanged(distanceinNM);
                        if (OnRemainingDistanceChanged != null)
                        {
                            double remainingDistance = m_futureLegsDistance + distanceinNM;
                            OnRemainingDistanceChanged(remainingDistance);
                        }
                        m_HudBoxes[0].box.Text = m_route.GetActiveLeg().endPoint.name;
                    }
                }
            }
            else if (pointToDelete.location.Equals(m_route.getRouteEndPoint().location))
            {
                // With one leg, the route goes back to the start-only shape: the leg drawing is
                // removed and its end point is set to null, which keeps the start point.
                if (m_route.getNumberofLegs() == 1)
                {   // there is only one leg and we're deleting its end point
                    RemoveRoutePointFromMap(pointToDelete);
                    RemoveRouteLegFromMap(m_route.getFirstLeg());
                    m_route.getFirstLeg().endPoint = null;
                    if (OnRouteCleared != null)
                        OnRouteCleared();

                }
                else  // there are at least two legs and we're deleting the last one
                {
                    // If the last leg was active, the one before it becomes active. For example,
                    // with 4 legs and active leg 3, the active leg becomes 2.
                    if (m_route.m_activeLeg >= m_route.getNumberofLegs() - 1)
                    {
                        m_route.m_activeLeg = m_route.getNumberofLegs() - 2;
                        if (OnRouteCleared != null)
                            OnRouteCleared();
                    }
                    DeleteRouteLeg(m_route.getRouteLegsArray()[m_route.getNumberofLegs() - 1]);
                }
            }
            else
            { // not deleting the first or last leg
                // An inner point P is the end of leg i-1 and the start of leg i. Those two legs
                // are merged into one leg from the start of leg i-1 to the end of leg i.
                for (int i = 1; i < m_route.getNumberofLegs(); i++)
                {
                    if (m_route.getRouteLegsArray()[i].startPoint.Equals(pointToDelete))
                    {
                        RoutePoint aPoint = m_route.getRouteLegsArray()[i - 1].startPoint;
                        RoutePoint bPoint = m_route.getRouteLegsArray()[i].endPoint;
                        // Leg i is deleted before leg i-1 so that index i-1 still points at the
                        // same leg when it is read for the second delete.
                        DeleteRouteLeg(m_route.getRouteLegsArray()[i]);
                        DeleteRouteLeg(m_route.getRouteLegsArray()[i - 1]);
                        RouteLeg newLeg = new RouteLeg(aPoint, bPoint);
                        // If the leg after P was active, the merged leg, which will sit at i-1,
                        // takes over, and the closest-distance value is reset.
                        if (i == m_route.m_activeLeg)
                        {
                            m_closestDistance = 100000;
                            m_route.m_activeLeg -= 1;
                        }
                        if (m_route.m_activeLeg == i || m_route.m_activeLeg == (i - 1))
                        {
                            if (OnDesiredTrackChanged != null)
                                OnDesiredTrackChanged(newLeg.bearingM);
                            float[] distance = new float[1];
                            Android.Locations.Location.DistanceBetween(_currentCoordinate.Latitude, _currentCoordinate.Longitude, newLeg.endPoint.location.Latitude, newLeg.endPoint.location.Longitude, distance);
                            float distanceinNM = (float)Utils.MetersToNM(distance[0]);
                            if (OnDistanceChanged != null) OnDistanceChanged(distanceinNM);
                            if (OnRemainingDistanceChanged != null)
                            {
                                // The merged leg is not back in the route yet, so the legs after it
                                // start at i - 1.
                                double remainingDistance = m_route.getAllLegs().Skip(i - 1).Sum(l => l.length) + distanceinNM;
                                OnRemainingDistanceChanged(remainingDistance);
                            }

                            m_HudBoxes[0].box.Text = newLeg.endPoint.name;
                        }
                        // A leg after the merged one moves down one index, and the active index
                        // moves down with it.
                        if (m_route.m_activeLeg > i)
                            m_route.m_activeLeg -= 1;
                        // The merged leg goes into the gap left at i-1. The route now has one leg
                        // fewer, and the loop bound is read again on each pass.
                        AddRouteLeg(newLeg, i - 1);
                    }
                }
            }
            // In every case the point's marker and label are erased and the route is saved.
            RemoveRoutePointFromMap(pointToDelete);
            SaveRouteToDataBase();
        }

        /// <summary>
        /// Markers are found by name, so this must use the same names and layer as
        /// AddRoutePointToMap: the point name for the dot and the name plus "Label" for the label.
        /// </summary>
        private void RemoveRoutePointFromMap(RoutePoint pointToRemove)
        {
            m_mapView.RemoveDynamicMarkerFromMap("routeMarkers", pointToRemove.name);
            m_mapView.RemoveDynamicMarkerFromMap("routeMarkers", pointToRemove.name + "Label");
        }

        /// <summary>
        /// Each drawn leg owns three map objects: a vector map named after the leg for the line, a
        /// RocketBox marker in the rocketBoxes layer, and an "MM" map for mile markers.
        /// </summary>
        private void RemoveRouteLegFromMap(RouteLeg legToRemove)
        {
            m_mapView.RemoveMap(legToRemove.name, true);
            m_mapView.RemoveDynamicMarkerFromMap("rocketBoxes", legToRemove.name + "RocketBox");
            m_mapView.RemoveMap(legToRemove.name + "MM", true);
        }

        private void AddRoutePointToMap(RoutePoint pointToAdd)
        {
            // The red dot is anchored at 12 by 12 dp so it sits on the point's location.
            DynamicMarker marker = new DynamicMarker();
            marker.Name = pointToAdd.name;
            marker.SetImage("PlainRedDot");
            marker.AnchorPoint = new PointF(dpToPx(12), dpToPx(12));
            marker.Location = pointToAdd.location;
            m_mapView.AddDynamicMarkerToMap("routeMarkers", marker);

            // The label gets its own Location object, built from the point's coordinates.
            DynamicMarker labelMarker = new DynamicMarker();
            labelMarker.Name = pointToAdd.name + "Label";
            labelMarker.SetImage(pointToAdd.label, false);
            labelMarker.Location = new US.Sollanex.ME.Location(pointToAdd.location.Latitude, pointToAdd.location.Longitude);
            m_mapView.AddDynamicMarkerToMap("routeMarkers", labelMarker);
        }

        /// <summary>
        /// Draws a complete leg; a start-only leg is skipped because it has no line to draw.
        /// </summary>
        private void AddLegToMap(RouteLeg legToAdd)
        {
            if (legToAdd.endPoint != null)
            {
                DynamicMarker rocketBox = new DynamicMarker();
                rocketBox.Name = legToAdd.name + "RocketBox";
                // The rocket box sits at the leg start and is rotated to the true bearing minus 90
                // degrees, aligned to true north.
                rocketBox.Location = new US.Sollanex.ME.Location(legToAdd.startPoint.location.Latitude, legToAdd.startPoint.location.Longitude);
                rocketBox.AnchorPoint = new PointF(0, dpToPx(16));
                rocketBox.Rotation = legToAdd.bearingT - 90;
                rocketBox.RotationType = MarkerRotationType.KMarkerRotationTrueNorthAligned;
                // Chooses the inverted image when the box's on-screen heading passes 180. For
                // example, with bearingT 270 and map rotation 0, (270 + 0) % 360 = 270 > 180, so
                // the inverted image is used; with bearingT 90 the normal one is used.
                double currentRotation = (-1) * this.m_currentMapRotation;
                if (currentRotation < 0)
                    currentRotation += 360;
                if ((legToAdd.bearingT + currentRotation)%360 > 180)
                    rocketBox.SetImage(legToAdd.invertedRocketbox, false);
                else
                    rocketBox.SetImage(legToAdd.rocketBox, false);
                m_mapView.AddDynamicMarkerToMap("rocketBoxes", rocketBox);
                // The marker is always added and then hidden when the setting is off, so turning
                // the setting on later only has to show it.
                if (!(Utils.getBoolSetting("showRocketBoxes", false)))
                {
                    m_mapView.HideDynamicMarker("rocketBoxes", rocketBox.Name);
                }
                checkRocketboxesScale(m_mapScale);

                // The mile-marker map is made even when mile markers are off, so that
                // drawMileMarkers and hideMileMarkers have a map named leg plus "MM" to clear and
                // draw into.
                VectorMapInfo mileMarkerMap = new VectorMapInfo();
                mileMarkerMap.Name = legToAdd.name + "MM";
                mileMarkerMap.ZOrder = ROUTEMARKERZ;
                mileMarkerMap.Alpha = 0.7f;
                m_mapView.AddMapUsingMapInfo(mileMarkerMap);
                if ((Utils.getBoolSetting("showMileMarkers", false)) && (legToAdd.endPoint != null))
                {
                    drawMileMarkers(legToAdd, m_mapScale);
                }

                VectorMapInfo newMap = new VectorMapInfo();
                newMap.VectorMapDelegate = this;
                newMap.Name = legToAdd.name;
                newMap.ZOrder = ROUTEZ;
                newMap.Alpha = 1;
                m_mapView.AddMapUsingMapInfo(newMap);
                LineStyle routeStyle = new LineStyle(m_routeLineStyle);
                // The line colour depends on where the leg sits against the active index: earlier
                // legs are past, the active leg is present and later legs are future. A leg not
                // found in the route gets index -1, which counts as past whenever the active index
                // is 0 or more.
                int activeLegIndex = m_route.getAllLegs().IndexOf(legToAdd);
                if (activeLegIndex < m_route.m_activeLeg)
                {
                    routeStyle.StrokeColor = m_pastLegColor;
                }
                else if (activeLegIndex == m_route.m_activeLeg)
                {
                    routeStyle.StrokeColor = m_presentLegColor;
                }
                else
                {
                    routeStyle.StrokeColor = m_futureLegColor;
                }
                // The line is drawn from the coordinates getRouteLegCoordinates returns for the
                // argument 10.
                m_mapView.AddDynamicLineToVectorMap(legToAdd.name, "1", legToAdd.getRouteLegCoordinates(10), routeStyle);
            }
        }

        /// <summary>
        /// Clears each leg's mile-marker geometry but keeps the maps, so drawMileMarkers can fill
        /// them again.
        /// </summary>
        private void hideMileMarkers()
        {
            foreach (RouteLeg leg in m_route.getAllLegs())
            {
                m_mapView.ClearDynamicGeometryFromMap(leg.name + "MM");
            }
        }

        /// <summary>
        /// Redraws one leg's tick marks for a map scale. The old geometry is cleared first so that
        /// redrawing does not stack ticks.
        /// </summary>
        private void drawMileMarkers(RouteLeg leg, double mapScale)
        {
            m_mapView.ClearDynamicGeometryFromMap(leg.name + "MM");
            // No ticks are drawn below a scale of 1.5.
            if ((mapScale < 1.5)||(leg.endPoint == null))
                return;
            US.Sollanex.ME.Location EndPoint = new US.Sollanex.ME.Location(leg.endPoint.location.Latitude, leg.endPoint.location.Longitude);
            // Entry 0 of markerLocations gets no tick because the loop starts at 1.
            for(int i = 1;i < leg.markerLocations.Count();i++)
            {
                US.Sollanex.ME.Location markerSpot = leg.markerLocations[i];
                float lineLength = dpToPx(20);
                // Every fifth entry gets a long tick (20 dp long, 5 dp wide). The others are drawn
                // only at scale 4 or more, as short ticks (11 dp long, 4 dp wide). For example, at
                // scale 2 entry 5 is drawn and entry 3 is skipped. The width is written into the
                // shared m_mileMarkerLineStyle before each line.
                if ((i % 5) != 0)
                {
                    if (mapScale < 4)
                        continue;
                    lineLength = dpToPx(11);
                    m_mileMarkerLineStyle.StrokeWidth = dpToPx(4);
                }
                else
                {
                    m_mileMarkerLineStyle.StrokeWidth = dpToPx(5);
                }
                // The tick crosses the leg at right angles, running from the point toward the
                // leg's end. It reaches lineLength / mapScale to each side, so a higher scale
                // gives a shorter tick in map terms.
                double courseFromEndPoint = US.Sollanex.ME.Math.CourseFromLocation(markerSpot, EndPoint);
                Location firstLocation = US.Sollanex.ME.Math.LocationOnRadial(markerSpot, courseFromEndPoint - 90, lineLength / mapScale);
                Location secondLocation = US.Sollanex.ME.Math.LocationOnRadial(markerSpot, courseFromEndPoint + 90, lineLength / mapScale);
                Location[] locations = { firstLocation, secondLocation };
                m_mapView.AddDynamicLineToVectorMap(leg.name + "MM", "1", locations, m_mileMarkerLineStyle);
            }
        }

        /// <summary>
        /// Redraws the ticks of every leg at the current scale, but only when the showMileMarkers
        /// setting is on.
        /// </summary>
        private void drawAllMileMarkers()
        {
            if (Utils.getBoolSetting("showMileMarkers", false))
            {
                foreach (RouteLeg leg in m_route.getAllLegs())
                {
                    drawMileMarkers(leg, m_mapScale);
                }
            }
        }

        /// <summary>
        /// The terminal is saved through DatabaseManager before the tab changes. The tab is
        /// switched only when the host activity is a MainActivity. A null terminal is logged as a
        /// warning and nothing else happens.
        /// </summary>
        private void OpenTerminalWithAirport(NavDataObject terminal)
        {
            if (terminal != null)
            {
                DatabaseManager.SaveNavDataObject(terminal);
                if (Activity is MainActivity)
                {
                    ((MainActivity)Activity).SelectTab("tab_fragment_terminal", false, null);
                }
                return;
            }
            else
                Utils.Log("Cannot open terminal page; null Terminal","warning");
        }

        /// <summary>
        /// Sets up a direct-to course from the current location to a terminal. It runs beside the
        /// route and does not change it.
        /// </summary>
        private void DirectToTerminal(NavDataObject terminal)
        {
            US.Sollanex.ME.Location[] locations;
            US.Sollanex.ME.Location firstLocation = new US.Sollanex.ME.Location(_currentLocation.Latitude, _currentLocation.Longitude);
            US.Sollanex.ME.Location secondLocation = new US.Sollanex.ME.Location((double)terminal.latitude, (double)terminal.longitude);
            // The previous direct-to maps are removed first, so calling this again replaces the
            // old line and markers.
            showTerminalDialog(false);
            m_mapView.RemoveMap("directToMarkers", true);
            m_mapView.RemoveMap("directTo", true);
            List<Location> directToLocations = new List<US.Sollanex.ME.Location>();
            directToLocations.Add(firstLocation);
            directToLocations.Add(secondLocation);
            locations = directToLocations.ToArray();
            DynamicMarkerMapInfo directMarkers = new DynamicMarkerMapInfo();
            directMarkers.Delegate = this;
            directMarkers.Name = "directToMarkers";
            directMarkers.ZOrder = FLIGHTPATHZ;
            m_mapView.AddMapUsingMapInfo(directMarkers);

            DynamicMarker firstMarker = new DynamicMarker();
            firstMarker.Name = "start";
            firstMarker.SetImage("PlainRedDot");
            firstMarker.AnchorPoint = new PointF(dpToPx(12), dpToPx(12));
            firstMarker.Location = firstLocation;
            m_mapView.AddDynamicMarkerToMap("directToMarkers", firstMarker);

            DynamicMarker secondMarker = new DynamicMarker();
            secondMarker.Name = "end";
            secondMarker.SetImage("PlainRedDot");
            secondMarker.AnchorPoint = new PointF(dpToPx(12), dpToPx(12));
            secondMarker.Location = secondLocation;
            m_mapView.AddDynamicMarkerToMap("directToMarkers", secondMarker);

            // A non-null m_directToLocation is what AddRoutePoint checks before it leaves the HUD
            // and track readouts alone.
            m_directToLocation = new Android.Locations.Location("Destination");
            m_directToLocation.Latitude = Convert.ToDouble(terminal.latitude);
            m_directToLocation.Longitude = Convert.ToDouble(terminal.longitude);
            m_directFromLocation = new Android.Locations.Location("Origin");
            m_directFromLocation = _currentLocation;

            m_closestDistance = 100000;

            float[] distance = new float[1];

            Android.Locations.Location.DistanceBetween(_currentCoordinate.Latitude, _currentCoordinate.Longitude, (double)terminal.latitude, (double)terminal.longitude, distance);
            Android.Locations.Location startPoint = new Android.Locations.Location("Start");
            startPoint.Latitude = _currentLocation.Latitude;
            startPoint.Longitude = _currentLocation.Longitude;
            Android.Locations.Location endPoint = new Android.Locations.Location("End");
            endPoint.Latitude = (double)terminal.latitude;
            endPoint.Longitude = (double)terminal.longitude;
            // BearingTo returns values from -180 to 180, and this maps them to 0 to 360. For
            // example, -45 becomes 315. The true value is stored on m_directToLocation.
            float bearing = startPoint.BearingTo(endPoint);
            if (bearing < 0)
            {
                bearing = 360 + bearing;
            }
            m_directToLocation.Bearing = bearing;

            // The track sent out is the true bearing combined by Utils.addHeadings with the
            // negated magnetic variation at the current coordinate.
            float magVar = new GeoClass(_currentCoordinate.Latitude, _currentCoordinate.Longitude).getMagVar();
            bearing = Utils.addHeadings(bearing, -1 * magVar);
            VectorMapInfo newMap = new VectorMapInfo();
            newMap.Name = "directTo";
            newMap.ZOrder = FLIGHTPATHZ;
            newMap.Alpha = 1;
            m_mapView.AddMapUsingMapInfo(newMap);
            // The line colour comes from the routeColor preference, with a fallback taken from a
            // colour resource.
            Color lineColor = new Color(PreferenceManager.GetDefaultSharedPreferences(Application.Context).GetInt("routeColor", ContextCompat.GetColor(Application.Context, 2131427556)));
            LineStyle routeStyle = new LineStyle();
            routeStyle.OutlineColor = Color.Black;
            routeStyle.OutlineWidth = dpToPx(1);
            routeStyle.StrokeColor = lineColor;
            routeStyle.StrokeWidth = dpToPx(8);
            
            m_mapView.AddLineToVectorMap("directTo", locations, routeStyle);

            float distanceinNM = (float)Utils.MetersToNM(distance[0]);
            if (OnDesiredTrackChanged != null)
                OnDesiredTrackChanged(bearing);
            if (OnDistanceChanged != null)
                OnDistanceChanged(distanceinNM);
            // The destination readout shows the terminal identifier, and the distance sent is the
            // one DistanceBetween worked out above.
            if (OnDestinationChanged != null)
            {
                OnDestinationChanged(terminal.identifier);
            }
        }
    }
}
