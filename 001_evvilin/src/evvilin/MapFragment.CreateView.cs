/*
 * Builds the map screen's view and wires up every map and widget event, as the creation step of a
 * fragment split across several partial files. The inflated layout supplies the map view, HUD,
 * menus and buttons; map layers, line styles and cached icons are registered with the map before
 * any saved route is redrawn. Long-press, move and release handlers share the fields
 * m_longPressMode, m_closestPoint, m_closestLeg and the leg links, so a drag runs in the order
 * press, zero or more moves, then release. Settings are read from shared preferences to set
 * checkbox states, colours and which optional layers appear at start.
 */
using Android;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Gms.Common;
using Android.Gms.Common.Apis;
using Android.Gms.Location;
using Android.Gms.Maps.Model;
using Android.Locations;
using Android.Net;
using Android.OS;
using Android.Preferences;
using Android.Runtime;
using Android.Support.V4.Content;
using Android.Views;
using Android.Widget;
using SydeRo;
using Java.Lang;
using Newtonsoft.Json;
using SQLite;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using US.Sollanex.ME;
using US.Sollanex.ME.Markers;
using US.Sollanex.ME.Styles;
using static Android.Gms.Common.Apis.GoogleApiClient;
using static US.Sollanex.ME.LocationRendererModes;

namespace evvilin
{
	public partial class MapFragment
	{
		public override Android.Views.View OnCreateView(Android.Views.LayoutInflater inflater, Android.Views.ViewGroup container, Android.OS.Bundle savedInstanceState)
		{
			// Inflated without attaching to the container, which the fragment framework does
			// itself once the view is returned.
			Android.Views.View view = inflater.Inflate(Resource.Layout.MapFragement, container, false);

			//Load interface elements
			setButtons(view);

			//load some global objects
			_currentLocation = new Android.Locations.Location("current");
			// The current position starts at (0,0) until location updates arrive; the sun location
			// and the first distance-ring label move below use this placeholder.
			_currentLocation.Latitude = 0;
			_currentLocation.Longitude = 0;
			_currentCoordinate = new Android.Gms.Maps.Model.LatLng(_currentLocation.Latitude, _currentLocation.Longitude);

			US.Sollanex.ME.MapView.Cachesize = 214748364;

			// Builder.Show does not block, so this method carries on while the dialog is open. The
			// simInterface check further down, before the location client is built, therefore sees
			// the value as it was before the user answers.
			if(Utils.getBoolSetting ("simInterface", false))
			{
				Android.App.AlertDialog.Builder builder = new Android.App.AlertDialog.Builder (this.Activity);
				builder.SetTitle (Resource.String.InterfaceSimTitle);
				builder.SetMessage (Resource.String.TakingTooLongMessage);
				builder.SetPositiveButton (Resource.String.OKCancel, (senderAlert, args) => {
					startSimInterface ();
				});

				builder.SetNegativeButton (Resource.String.DoNotShowAgain, (senderAlert, args) => {
					Utils.saveSetting ("simInterface", false);
				});
				builder.Show ();
			}

			// m_showHLS decides whether the nearby-items buttons ask markerSetup for the fifth
			// category. Only the two icon names here turn it on; any other value, including an
			// empty one, leaves it false.
			string aircraftIcon = Utils.getSetting("aircraftIcon");
			m_showHLS = aircraftIcon.Equals("blackhawk") || aircraftIcon.Equals("chinook");

			//Create the MapView objects
			m_mapView = view.FindViewById(Resource.Id.map_view).JavaCast<Ba3view>();
			// Taps on the map are routed to TapCB with the tapped location.
			m_mapView.callback = new System.Action<US.Sollanex.ME.Location>(TapCB);

			///Set up the MapView Listeners
			m_mapView.OnOrientationChanged += delegate (object sender, MapViewEventArgs e) {
				// On every rotation the fragment stores the angle, re-places the distance-ring
				// labels around the current position and re-checks the rocket boxes against the
				// new angle.
				setCurrentMapRotation(e.Rotation);
				MoveDistanceRingLabels(new US.Sollanex.ME.Location(_currentLocation.Latitude, _currentLocation.Longitude), m_currentMapRotation, 0);
				CheckRocketBoxes(m_currentMapRotation);
			};

			// A long press first looks for a route point within 60 dp of the press and, if none
			// qualifies, for a leg within 60 dp. The chosen mode then drives OnLongPressMoved and
			// OnLongPressUp. m_longPressMode is not reset here, so if no point matches it keeps
			// whatever value it last held.
			m_mapView.OnLongPressed += delegate (US.Sollanex.ME.Location longpressloc) {
				//the user has initiated moving a route point or leg
				if (m_route.getNumberofLegs() == 0) //no route yet made
				{
					return;
				}

				// Two reusable Location objects let the platform's DistanceTo measure metres
				// between the press and each route point.
				Android.Locations.Location rplocation = new Android.Locations.Location("routePoint");
				Android.Locations.Location presslocation = new Android.Locations.Location("press");

				presslocation.Latitude = longpressloc.Latitude;
				presslocation.Longitude = longpressloc.Longitude;


				//Find the closest existing point
				double closestdp = 60;
				foreach (RoutePoint routePoint in m_route.getRoutepoints())
				{
					rplocation.Latitude = routePoint.location.Latitude;
					rplocation.Longitude = routePoint.location.Longitude;
					float distance = rplocation.DistanceTo(presslocation);
					// The metre distance goes through MetersToNM, is scaled by m_mapScale into
					// pixels, truncated to int and turned into dp. For example, if that pixel
					// value is 150 and pxToDp gives 50, then 50 < 60 and the point is a candidate.
					double distancedp = pxToDp(Convert.ToInt32(Utils.MetersToNM(distance)*m_mapScale));
					// Of the points within 60 dp the nearest is chosen. The halo is removed and
					// added again for each nearer match.
					if (distancedp < closestdp)
					{
						closestdp = distancedp;
						m_closestPoint = routePoint;
						// A copy of the point's location is kept as the drag location, so moving
						// the halo or marker does not overwrite the stored route point until the
						// release is handled.
						m_closestPointLocation = new US.Sollanex.ME.Location(routePoint.location);
						m_longPressMode = LongPressMode.MovePoint;
						longPressHalo.Location = m_closestPointLocation;
						m_mapView.RemoveHaloPulse("longPressHalo");
						m_mapView.AddHaloPulse(longPressHalo);
					}
				}

				// A point can be the end of one leg and the start of the next. Both links are
				// recorded so that a drag can redraw the incoming and the outgoing line. The first
				// leg has no incoming leg, and a leg whose endPoint is null is matched only as an
				// outgoing leg.
				if (m_longPressMode.Equals(LongPressMode.MovePoint))
				{
					//leg into point, leg from point
					foreach (RouteLeg aLeg in m_route.getAllLegs())
					{
						if (aLeg.endPoint != null && aLeg.endPoint.Equals(m_closestPoint))
						{
							m_legToClosestPoint = aLeg;
						}
						else if (aLeg.startPoint.Equals(m_closestPoint))
						{
							m_legFromClosestPoint = aLeg;
						}
					}
				}

				//Now check closest leg
				if (m_route.getFirstLeg().endPoint != null)
				{
					//must be more than one leg to move a leg

					if (m_longPressMode.Equals(LongPressMode.MovePoint))
					{
						// A point match takes priority, so leg moving is tried only when no point
						// was within 60 dp.
						return;
					}

					// minDist starts at 1,000,000 so the first leg always replaces it. The value
					// is later treated as metres when converted through MetersToNM.
					double minDist = 1000*1000;
					RouteLeg aClosestLeg = m_route.getFirstLeg();

					//find closest leg
					foreach (RouteLeg aLeg in m_route.getAllLegs())
					{
						double distanceToLeg = SydeRo.Utils.DistancePointToLine(longpressloc, aLeg.startPoint.location, aLeg.endPoint.location);
						if (distanceToLeg < minDist)
						{
							minDist = distanceToLeg;
							aClosestLeg = aLeg;
						}
					}
					// The nearest leg still has to fall within the same 60 dp screen distance used
					// for points. Otherwise the press is ignored and no halo is shown.
					if (pxToDp(Convert.ToInt32(Utils.MetersToNM(minDist)*m_mapScale)) < 60)
					{

						longPressHalo.Location = longpressloc;
						m_mapView.AddHaloPulse(longPressHalo);

						m_closestLeg = aClosestLeg;
						m_longPressMode = LongPressMode.MoveLeg;
						m_rubberBandingLocation = longpressloc;
						// The leg's line, its rocket box marker and its "MM" geometry are removed
						// so that only the rubber band is visible while dragging. AddLegToMap
						// redraws the leg on release.
						m_mapView.RemoveMap(aClosestLeg.name, true);
						m_mapView.RemoveDynamicMarkerFromMap("rocketBoxes", aClosestLeg.name + "RocketBox");
						m_mapView.ClearDynamicGeometryFromMap(aClosestLeg.name + "MM");
					}
				}
			};

			// Each scroll re-sorts the downloaded map overlays around the new map centre.
			m_mapView.OnScrolled += delegate(US.Sollanex.ME.Location centreLoc)
			{
				setDownloadedMapsZOrder(centreLoc);
			};

			// Each move clears the "rubberBanding" layer and draws it again, so only the lines for
			// the latest finger position remain.
			m_mapView.OnLongPressMoved += delegate (US.Sollanex.ME.Location movedLoc) {
				//user is moving point or leg
				if (m_longPressMode.Equals(LongPressMode.MovePoint))
				{
					//Remove the current route drawing on the map
					m_mapView.RemoveHaloPulse("longPressHalo");
					m_closestPointLocation = movedLoc;
					longPressHalo.Location = movedLoc;
					m_mapView.AddHaloPulse(longPressHalo);

					m_mapView.ClearDynamicGeometryFromMap("rubberBanding");

					US.Sollanex.ME.Location[] locs = new US.Sollanex.ME.Location[2];
					// Only the marker and its label move with the finger. m_closestPoint.location
					// itself is left as it was.
					m_mapView.SetDynamicMarkerLocation("routeMarkers", m_closestPoint.name, movedLoc, 0);
					m_mapView.SetDynamicMarkerLocation("routeMarkers", m_closestPoint.name + "Label", movedLoc, 0);

					if (m_legToClosestPoint != null)
					{
						RemoveRouteLegFromMap(m_legToClosestPoint);
						// The incoming leg is drawn from its fixed start point to the finger.
						locs[0] = m_legToClosestPoint.startPoint.location;
						locs[1] = movedLoc;
						m_mapView.AddDynamicLineToVectorMap("rubberBanding", "1", locs, m_routeLineStyle);
					}

					if (m_legFromClosestPoint != null && m_legFromClosestPoint.endPoint != null)
					{
						RemoveRouteLegFromMap(m_legFromClosestPoint);
						// The outgoing leg is drawn from its fixed end point back to the finger.
						// It is skipped when it has no end point yet.
						locs[0] = m_legFromClosestPoint.endPoint.location;
						locs[1] = movedLoc;
						m_mapView.AddDynamicLineToVectorMap("rubberBanding", "1", locs, m_routeLineStyle);
					}
				}
				else if (m_longPressMode.Equals(LongPressMode.MoveLeg))
				{
					//Remove the current route drawing on the map
					m_mapView.RemoveHaloPulse("longPressHalo");
					longPressHalo.Location = movedLoc;
					m_mapView.AddHaloPulse(longPressHalo);

					m_mapView.ClearDynamicGeometryFromMap("rubberBanding");

					// A moved leg is shown as two segments, start to finger and finger to end,
					// bending the leg at the drag point.
					US.Sollanex.ME.Location[] locs = new US.Sollanex.ME.Location[3];

					locs[0] = m_closestLeg.startPoint.location;
					locs[1] = movedLoc;
					locs[2] = m_closestLeg.endPoint.location;
					// Keeps the latest drag location so the release handler can pass it to
					// callMarkerSetup.
					m_rubberBandingLocation = movedLoc;
					m_mapView.AddDynamicLineToVectorMap("rubberBanding", "1", locs, m_routeLineStyle);
				}
			};
			//will add legs or points once move is complete
			m_mapView.OnLongPressUp += delegate () {
				// Release removes the temporary rubber band and halo before the real legs are
				// redrawn.
				m_mapView.ClearDynamicGeometryFromMap("rubberBanding");
				m_mapView.RemoveHaloPulse("longPressHalo");

				if (m_longPressMode.Equals(LongPressMode.MovePoint))
				{
					//update leg and marker
					if (m_legToClosestPoint != null)
					{
						// The legs removed during the drag are added back here.
						AddLegToMap(m_legToClosestPoint);
					}

					if (m_legFromClosestPoint != null)
					{
						AddLegToMap(m_legFromClosestPoint);
					}

					//Also update the waypoint marker
					m_mapView.SetDynamicMarkerLocation("routeMarkers", m_closestPoint.name, m_closestPoint.location, 0);
					m_mapView.SetDynamicMarkerLocation("routeMarkers", m_closestPoint.name + "Label", m_closestPoint.location, 0);

					if (m_closestPointLocation != null)
					{
						callMarkerSetup(m_closestPointLocation);
					}
				}
				else if (m_longPressMode.Equals(LongPressMode.MoveLeg))
				{
					if (m_closestLeg != null)
					{
						AddLegToMap(m_closestLeg);
					}
					// m_rubberBandingLocation is the press location until the leg is dragged.
					callMarkerSetup(m_rubberBandingLocation);
				}
				// The leg links are cleared so that a later press does not reuse a link from this
				// drag. m_closestPoint and m_longPressMode are left as they are.
				m_legToClosestPoint = null;
				m_legFromClosestPoint = null;
			};

			m_mapView.OnScaleChanged += delegate (object sender, MapScaleEventArgs e) {
				Android.Util.DisplayMetrics metrics = Resources.DisplayMetrics;
				PointF centerPoint = new PointF(0, 0);
				// On each scale change the map is asked for the location at view point (0,0), with
				// this fragment passed as the second argument.
				m_mapView.GetLocationForPoint(centerPoint, this);
			};

			//load cached images
			int imageSize = dpToPx(40);
			// Each arrow and helicopter icon is scaled to 40 dp and cached under a name. Its
			// anchor is the bitmap centre, for example (60, 60) when dpToPx(40) gives 120 px. The
			// using blocks dispose the bitmap wrappers once the map has been handed the image.
			using (Bitmap bm = BitmapFactory.DecodeResource(Activity.Resources, Resource.Drawable.ArrowUp))
			{
				using (Bitmap bmSmall = Bitmap.CreateScaledBitmap(bm, imageSize, imageSize, true))
				{
					m_mapView.AddCachedImage("ALAImage", bmSmall, true);
					m_ALAImageAnchorPoint = new PointF(bmSmall.Width / 2, bmSmall.Height / 2);
				}
			}
			using (Bitmap bm = BitmapFactory.DecodeResource(Activity.Resources, Resource.Drawable.ArrowDown))
			{
				using (Bitmap bmSmall = Bitmap.CreateScaledBitmap(bm, imageSize, imageSize, true))
				{
					m_mapView.AddCachedImage("ADImage", bmSmall, true);
					m_ADImageAnchorPoint = new PointF(bmSmall.Width / 2, bmSmall.Height / 2);
				}
			}

			using (Bitmap bm = BitmapFactory.DecodeResource(Activity.Resources, Resource.Drawable.HeliIcon))
			{
				using (Bitmap bmSmall = Bitmap.CreateScaledBitmap(bm, imageSize, imageSize, true))
				{
					m_mapView.AddCachedImage("HLSImage", bmSmall, true);
					m_HLSImageAnchorPoint = new PointF(bmSmall.Width / 2, bmSmall.Height / 2);
				}
			}


			//Add the required layers to the mapview
			US.Sollanex.ME.Location here = new US.Sollanex.ME.Location(_currentLocation.Latitude, _currentLocation.Longitude);
			// The sun location is set to the placeholder position (0,0), because no real fix
			// exists at this point.
			m_mapView.SetLightingType(US.Sollanex.ME.LightingType.KLightingTypeClassic);
			m_mapView.SetSunLocation(here, LocationType.KLocationTypeAbsolute);

			//setup overlay limits
			m_mapView.SetMinimumZoom(50000);
			m_mapView.SetMaximumZoom(18820000);

			//setup vector maps
			VectorMapInfo circleLayer = new VectorMapInfo();
			// Only some layers get this fragment as their delegate. The track, pointer and
			// rubber-band vector layers and the lightning marker layer are registered without one.
			circleLayer.VectorMapDelegate = this;
			circleLayer.Name = "circle";
			circleLayer.ZOrder = CIRCLEZ;
			circleLayer.Alpha = 1;
			m_mapView.AddMapUsingMapInfo(circleLayer);

			//initial track layer
			VectorMapInfo trackLayer = new VectorMapInfo();
			trackLayer.Name = "track";
			trackLayer.ZOrder = TRACKZ;
			trackLayer.Alpha = 1;
			m_mapView.AddMapUsingMapInfo(trackLayer);

			// The layer names registered here are the keys later calls use: "routeMarkers" and
			// "rocketBoxes" in the long-press handlers and the clear action, and "rubberBanding"
			// for drag lines. A layer must exist under that exact name for those calls to find it.
			DynamicMarkerMapInfo adbsMarkers = new DynamicMarkerMapInfo();
			adbsMarkers.Delegate = this;
			adbsMarkers.Name = "TrafficMarkers";
			adbsMarkers.ZOrder = ADSBZ;
			m_mapView.AddMapUsingMapInfo(adbsMarkers);

			//texts showing the distance ring labels
			DynamicMarkerMapInfo distanceRingLabelsLayer = new DynamicMarkerMapInfo();
			distanceRingLabelsLayer.Delegate = this;
			distanceRingLabelsLayer.Name = "circleLabels";
			distanceRingLabelsLayer.ZOrder = CIRCLELABELZ;
			m_mapView.AddMapUsingMapInfo(distanceRingLabelsLayer);

			// Layer to show the trafic pointer location
			VectorMapInfo trafficPointerLayer = new VectorMapInfo();
			trafficPointerLayer.Name = "TrafficPointers";
			trafficPointerLayer.ZOrder = TRAFFICPOINTERZ;
			trafficPointerLayer.Alpha = 1;
			m_mapView.AddMapUsingMapInfo(trafficPointerLayer);

			//Course pointer layer
			VectorMapInfo coursePointerLayer = new VectorMapInfo();
			coursePointerLayer.Name = "CoursePointer";
			coursePointerLayer.ZOrder = COURSEPOINTERZ;
			coursePointerLayer.Alpha = 1;
			m_mapView.AddMapUsingMapInfo(coursePointerLayer);

			DynamicMarkerMapInfo routeMarkers = new DynamicMarkerMapInfo();
			routeMarkers.Delegate = this;
			routeMarkers.Name = "routeMarkers";
			routeMarkers.ZOrder = ROUTEMARKERZ;
			m_mapView.AddMapUsingMapInfo(routeMarkers);

			DynamicMarkerMapInfo rocketBoxes = new DynamicMarkerMapInfo();
			rocketBoxes.Delegate = this;
			rocketBoxes.Name = "rocketBoxes";
			rocketBoxes.ZOrder = ROCKETBOXESZ;
			m_mapView.AddMapUsingMapInfo(rocketBoxes);

			//This layer is used to show the rubberbanding lines when a point is moved
			VectorMapInfo rubberBanding = new VectorMapInfo();
			rubberBanding.Name = "rubberBanding";
			rubberBanding.Alpha = 1;
			// The rubber band shares the route's z-order, so the drag lines draw at the same depth
			// as the real route lines they temporarily replace.
			rubberBanding.ZOrder = ROUTEZ;
			m_mapView.AddMapUsingMapInfo(rubberBanding);

			//lightning layer
			DynamicMarkerMapInfo lightningLayer = new DynamicMarkerMapInfo();
			lightningLayer.Name = "globalLightning";
			lightningLayer.Alpha = 1;
			lightningLayer.ZOrder = LIGHTNINGZ;
			m_mapView.AddMapUsingMapInfo(lightningLayer);

			//Setup the styles for the vector layers
			markerPointerStyle = new LineStyle();
			markerPointerStyle.OutlineColor = (int)Android.Graphics.Color.Black;
			// Widths go through dpToPx so lines keep the same physical thickness on screens of
			// different densities.
			markerPointerStyle.OutlineWidth = dpToPx(1);
			markerPointerStyle.StrokeColor = (int)Android.Graphics.Color.Cyan;
			markerPointerStyle.StrokeWidth = dpToPx(2);

			m_trackLineStyle = new LineStyle();
			m_trackLineStyle.OutlineWidth = 0;
			// The stored colour is read as a colour int. When the key is missing, the fallback is
			// the colour resource's value.
			m_trackLineStyle.StrokeColor = new Android.Graphics.Color(PreferenceManager.GetDefaultSharedPreferences(Android.App.Application.Context).GetInt("trackColor", ContextCompat.GetColor(Android.App.Application.Context, Resource.Color.blue))).ToArgb();
			m_trackLineStyle.StrokeWidth = dpToPx(3);

			m_routeLineStyle = new LineStyle();
			m_routeLineStyle.OutlineColor = (int)Android.Graphics.Color.Black;
			m_routeLineStyle.OutlineWidth = dpToPx(1);
			// The route colour follows the same preference-or-resource fallback as the track
			// colour, under the key "routeColor". At 7 dp the route is drawn wider than the 3 dp
			// track.
			m_routeLineStyle.StrokeColor = new Android.Graphics.Color(PreferenceManager.GetDefaultSharedPreferences(Android.App.Application.Context).GetInt("routeColor", ContextCompat.GetColor(Android.App.Application.Context, Resource.Color.green))).ToArgb();
			m_routeLineStyle.StrokeWidth = dpToPx(7);

			m_mileMarkerLineStyle = new LineStyle();
			m_mileMarkerLineStyle.StrokeColor = (int)Android.Graphics.Color.Black;
			m_mileMarkerLineStyle.StrokeWidth = dpToPx(3);

			m_circleLineStyle = new LineStyle();
			int ringWidth;
			// When the setting is missing or not a number, TryParse leaves ringWidth at 0, so the
			// ring stroke width becomes dpToPx(0).
			int.TryParse(SydeRo.Utils.getSetting("distanceRingWidth"), out ringWidth);
			m_circleLineStyle.StrokeWidth = dpToPx(ringWidth);
			m_circleLineStyle.StrokeColor = new Android.Graphics.Color(PreferenceManager.GetDefaultSharedPreferences(Android.App.Application.Context).GetInt("distanceRingColor", ContextCompat.GetColor(Android.App.Application.Context, Resource.Color.red))).ToArgb();
			m_circleLineStyle.OutlineColor = (int)Android.Graphics.Color.Black;
			m_circleLineStyle.OutlineWidth = dpToPx(1);

			m_haloLineStyle = new LineStyle();
			// The halo colour is fixed rather than read from preferences; this Color constructor
			// takes its arguments in red, green, blue, alpha order.
			m_haloLineStyle.StrokeColor = new Android.Graphics.Color(50, 200, 250, 150).ToArgb(); 
			m_haloLineStyle.StrokeWidth = dpToPx(8);

			m_coursePointerLineStyle = new LineStyle();
			m_coursePointerLineStyle.StrokeWidth = dpToPx(4);
			m_coursePointerLineStyle.StrokeColor = new Android.Graphics.Color(PreferenceManager.GetDefaultSharedPreferences(Android.App.Application.Context).GetInt("CoursePointerColor", ContextCompat.GetColor(Android.App.Application.Context, Resource.Color.ownshiptracking))).ToArgb();


			//Aircraft icon
			m_currentAircraftIconColor = AircraftColor.Black;
			setAircraftIcons();

			//setup user plane marker
			setPlaneMarker();

			//long press halo object
			longPressHalo = new HaloPulse();
			longPressHalo.MaxRadius = 220;
			longPressHalo.MinRadius = 220;
			longPressHalo.Name = "longPressHalo";
			longPressHalo.LineStyle = m_haloLineStyle;
			longPressHalo.SegmentCount = 32;
			// Min and max radius are equal, so the halo stays at a single size.
			longPressHalo.ZOrder = 100;

			//Traffic Icon
			int trafficIconSize = dpToPx(TRAFFICICONSIZE);
			Bitmap iconBitmap = BitmapFactory.DecodeResource(Activity.Resources, Resource.Drawable.traffic_diamond);
			Bitmap scaledIcon = Bitmap.CreateScaledBitmap(iconBitmap, trafficIconSize, trafficIconSize, true);
			// Unlike the arrow icons, these bitmaps are not wrapped in using blocks. The
			// user-waypoint and obstacle icons are kept in fields rather than cached in the map,
			// for use when those markers are drawn.
			m_mapView.AddCachedImage("trafficIcon", scaledIcon, false);

			//user waypoint icon
			int userWaypointIconSize = dpToPx(30);
			iconBitmap = BitmapFactory.DecodeResource(Activity.Resources, Resource.Drawable.UserWaypoint);
			scaledIcon = Bitmap.CreateScaledBitmap(iconBitmap, userWaypointIconSize, userWaypointIconSize, true);
			m_userWaypointIcon = scaledIcon;
			m_UserWayPointAnchorPoint = new PointF(scaledIcon.Width / 2, scaledIcon.Height / 2);

			//obstacle icon
			int obstacleUserWaypointIconSize = dpToPx(30);
			iconBitmap = BitmapFactory.DecodeResource(Activity.Resources, Resource.Drawable.obstacle);
			scaledIcon = Bitmap.CreateScaledBitmap(iconBitmap, obstacleUserWaypointIconSize, obstacleUserWaypointIconSize, true);
			m_obstacleIcon = scaledIcon;

			iconBitmap = BitmapFactory.DecodeResource(Activity.Resources, Resource.Drawable.PlainDot);
			// The plain dot is cached at its resource size, without scaling.
			m_mapView.AddCachedImage("PlainRedDot", iconBitmap, false);


			//lightning bold icon
			int lightningBoldSize = dpToPx(LIGHTNINGICONSIZE);
			iconBitmap = BitmapFactory.DecodeResource(Activity.Resources, Resource.Drawable.LightningBolt);
			scaledIcon = Bitmap.CreateScaledBitmap(iconBitmap, lightningBoldSize, lightningBoldSize, true);
			m_mapView.AddCachedImage("lightningBolt", scaledIcon, false);

			//add base map
			string worldFile = System.IO.Path.Combine(SydeRo.Utils.FILE_DIR, "world.mbtiles");
			SydeRo.Utils.Log("Adding basemap: " + worldFile, "info");
			// The world tiles file in the app's file directory is added as the "baseMaps" layer
			// with hybrid loading. Map lighting and the sun image are then set so the base map is
			// not shaded.
			m_mapView.AddMBTilesMap("baseMaps", worldFile, "", US.Sollanex.ME.ImageDataType.KImageDataTypePNG, false, 1, US.Sollanex.ME.MapLoadingStrategy.KHybrid);
			m_mapView.SetMapLighting("baseMaps", 1, false);
			m_mapView.SetSunImageEnabled(false);
			SydeRo.Utils.Log("Added basemap", "info");

			string overlay = SydeRo.Utils.getSetting("currentMap");
			// An empty stored map name falls back to DEFAULTMAP.
			if (overlay.Equals(""))
			{
				overlay = MapFragment.DEFAULTMAP;
			}
			SydeRo.MapOverlayDatabaseModel mapmodel = SydeRo.DatabaseManager.GetMapOverlay(overlay);
			if (mapmodel != null)
			{
				// zoomScale is stored as text and parsed with the invariant culture, so "1.5"
				// reads the same on devices that use a decimal comma. If no overlay record is
				// found, no overlay is added.
				this.addNewOverlayClicked(mapmodel, float.Parse(mapmodel.zoomScale, CultureInfo.InvariantCulture));
			}

			// create the HUD
			m_hud_layout = (RelativeLayout)view.FindViewById(Resource.Id.hud_overlay);
			// The HUD layout is hidden when the setting is off, but CreateHud still runs. This
			// matters because the clear-route action writes to m_HudBoxes[0].
			if (!SydeRo.Utils.getBoolSetting("showHud", false))
			{
				m_hud_layout.Visibility = Android.Views.ViewStates.Gone;
			}
			CreateHud();

			///Create all the UI objects
			//clear Button
			clear_text = (Android.Widget.TextView)view.FindViewById(Resource.Id.clear_textview);


			//other UI elements
			nearby_info = (Android.Widget.LinearLayout)view.FindViewById(Resource.Id.nearby_holder);
			nearby_scroll = (Android.Widget.RelativeLayout)view.FindViewById(Resource.Id.nearby_text_terminal);
			m_weatherOverlayMenu = (Android.Widget.RelativeLayout)view.FindViewById(Resource.Id.weather_overlay_menu);
			// All three pop-up menus start hidden; other handlers open them.
			m_weatherOverlayMenu.Visibility = Android.Views.ViewStates.Gone;

			m_viewSettingsMenu = (Android.Widget.RelativeLayout)view.FindViewById(Resource.Id.view_settings_menu);
			m_viewSettingsMenu.Visibility = Android.Views.ViewStates.Gone;

			m_viewItemsMenu = (Android.Widget.RelativeLayout)view.FindViewById(Resource.Id.view_items_menu);
			m_viewItemsMenu.Visibility = Android.Views.ViewStates.Gone;


			m_WeatherRadarCheckBox = (Android.Widget.CheckBox)view.FindViewById(Resource.Id.weather_radar_checkbox);
			// Each weather checkbox passes its overlay kind and its new checked state to
			// DynamicOverlayCheckboxClicked.
			m_WeatherRadarCheckBox.Click += delegate
			{
				DynamicOverlayCheckboxClicked(SydeRo.DynamicOverlay.WeatherRadar, m_WeatherRadarCheckBox.Checked);
			};
			m_InfraRedSatelliteCheckBox = (Android.Widget.CheckBox)view.FindViewById(Resource.Id.irsat_checkbox);
			m_InfraRedSatelliteCheckBox.Click += delegate
			{
				DynamicOverlayCheckboxClicked(SydeRo.DynamicOverlay.InfraRedSatellite, m_InfraRedSatelliteCheckBox.Checked);
			};
			m_SatelliteDerivedRainRadarCheckBox = (Android.Widget.CheckBox)view.FindViewById(Resource.Id.satellite_derived_rain_radar_checkbox);
			m_SatelliteDerivedRainRadarCheckBox.Click += delegate
			{
				DynamicOverlayCheckboxClicked(SydeRo.DynamicOverlay.SatelliteDerivedRainRadar, m_SatelliteDerivedRainRadarCheckBox.Checked);
			};
			m_SurfacePressureCheckBox = (Android.Widget.CheckBox)view.FindViewById(Resource.Id.surface_pressure_checkbox);	
			m_SurfacePressureCheckBox.Click += delegate
			{
				DynamicOverlayCheckboxClicked(SydeRo.DynamicOverlay.SurfacePressure, m_SurfacePressureCheckBox.Checked);
			};
			m_FreezingLevelCheckBox = (Android.Widget.CheckBox)view.FindViewById(Resource.Id.freezing_level_checkbox);	
			m_FreezingLevelCheckBox.Click += delegate
			{
				DynamicOverlayCheckboxClicked(SydeRo.DynamicOverlay.FreezingLevel, m_FreezingLevelCheckBox.Checked);
			};



			// view settings
			var trackCheckbox = (Android.Widget.CheckBox)view.FindViewById(Resource.Id.showtrack_checkbox);
			// Each view-settings checkbox starts from its saved preference. A click only saves the
			// new state and closes the menu; the map is not redrawn in this handler.
			trackCheckbox.Checked = Utils.getBoolSetting("showTrack", false);
			trackCheckbox.Click += delegate
			{
				Utils.saveSetting("showTrack", trackCheckbox.Checked);
				m_viewSettingsMenu.Visibility = ViewStates.Gone;
			};

			var milemarkerCheckbox = (Android.Widget.CheckBox)view.FindViewById(Resource.Id.showmilemarkers_checkbox);
			milemarkerCheckbox.Checked = Utils.getBoolSetting("showMileMarkers", false);
			milemarkerCheckbox.Click += delegate
			{
				Utils.saveSetting("showMileMarkers", milemarkerCheckbox.Checked);
				m_viewSettingsMenu.Visibility = ViewStates.Gone;
			};

			var hudCheckbox = (Android.Widget.CheckBox)view.FindViewById(Resource.Id.showhud_checkbox);
			hudCheckbox.Checked = Utils.getBoolSetting("showHud", false);
			hudCheckbox.Click += delegate
			{
				Utils.saveSetting("showHud", hudCheckbox.Checked);
				m_viewSettingsMenu.Visibility = ViewStates.Gone;
			};

			var coursePointerCheckbox = (Android.Widget.CheckBox)view.FindViewById(Resource.Id.showcoursepointer_checkbox);
			coursePointerCheckbox.Checked = Utils.getBoolSetting("showCoursePointer", false);
			coursePointerCheckbox.Click += delegate
			{
				Utils.saveSetting("showCoursePointer", coursePointerCheckbox.Checked);
				m_viewSettingsMenu.Visibility = ViewStates.Gone;
			};

			var trafficCheckbox = (Android.Widget.CheckBox)view.FindViewById(Resource.Id.showtraffic_checkbox);
			trafficCheckbox.Checked = Utils.getBoolSetting("showTraffic", false);
			trafficCheckbox.Click += delegate
			{
				Utils.saveSetting("showTraffic", trafficCheckbox.Checked);
				m_viewSettingsMenu.Visibility = ViewStates.Gone;
			};

			var distanceRingsCheckbox = (Android.Widget.CheckBox)view.FindViewById(Resource.Id.showdistancerings_checkbox);
			distanceRingsCheckbox.Checked = Utils.getBoolSetting("showDistanceRings", false);
			distanceRingsCheckbox.Click += delegate
			{
				Utils.saveSetting("showDistanceRings", distanceRingsCheckbox.Checked);
				m_viewSettingsMenu.Visibility = ViewStates.Gone;
			};

			var RocketBoxesCheckbox = (Android.Widget.CheckBox)view.FindViewById(Resource.Id.showrocketboxes_checkbox);
			RocketBoxesCheckbox.Checked = Utils.getBoolSetting("showRocketBoxes", false);
			RocketBoxesCheckbox.Click += delegate
			{
				Utils.saveSetting("showRocketBoxes", RocketBoxesCheckbox.Checked);
				m_viewSettingsMenu.Visibility = ViewStates.Gone;
			};

			var viewItemsOptions = (Android.Widget.TextView)view.FindViewById(Resource.Id.view_items_textbox);
			// This text item swaps the view-settings menu for the view-items menu.
			viewItemsOptions.Click += delegate
			{
				m_viewItemsMenu.Visibility = ViewStates.Visible;
				m_viewSettingsMenu.Visibility = ViewStates.Gone;
			};

			//show UserWaypoints
			var showUserWaypointsCheckbox = (Android.Widget.CheckBox)view.FindViewById(Resource.Id.show_user_waypoints_checkbox);
			showUserWaypointsCheckbox.Checked = Utils.getBoolSetting("showUserWaypoints", false);
			showUserWaypointsCheckbox.Click += delegate
			{
				Utils.saveSetting("showUserWaypoints", showUserWaypointsCheckbox.Checked);
				m_viewItemsMenu.Visibility = ViewStates.Gone; ;
			};

			var showObstaclesCheckbox = (Android.Widget.CheckBox)view.FindViewById(Resource.Id.show_obstacles_checkbox);
			showObstaclesCheckbox.Checked = Utils.getBoolSetting("showObstacles", false);
			showObstaclesCheckbox.Click += delegate
			{
				Utils.saveSetting("showObstacles", showObstaclesCheckbox.Checked);
				m_viewItemsMenu.Visibility = ViewStates.Gone;
			};

			// Saved user waypoints and obstacles are drawn at start only when their settings are
			// on. Toggling the checkboxes later just saves the setting.
			if (Utils.getBoolSetting("showUserWaypoints", false))
			{
				showUserWaypoints();
			}

			if (Utils.getBoolSetting("showObstacles", false))
			{
				showObstacles();
			}

			var globalLightningCheckbox = (Android.Widget.CheckBox)view.FindViewById(Resource.Id.show_global_lightning_checkBox);
			globalLightningCheckbox.Checked = Utils.getBoolSetting("globalLighting", false);
			// Lightning is switched on at start if it was saved as on. Clicks call
			// ToggleGlobalLightning with the new state and close the weather menu.
			if (globalLightningCheckbox.Checked)
			{
				ToggleGlobalLightning(true);
			}
			globalLightningCheckbox.Click += delegate
			{
				ToggleGlobalLightning(globalLightningCheckbox.Checked);
				m_weatherOverlayMenu.Visibility = ViewStates.Gone;
			};

			//Nearby text options

			var width_number = (int)(Resources.DisplayMetrics.HeightPixels / 7.5);
			clear_text.SetWidth(width_number);
			clear_text.SetHeight(width_number);

			//nearby text scroll
			dismissNearestItemsButton= (Android.Widget.Button)view.FindViewById(Resource.Id.dismissButton);
			dismissNearestItemsButton.Selected = true;
			dismissNearestItemsButton.SetTextColor(Android.Graphics.Color.WhiteSmoke);

			//dismiss plan options
			dismissNearestItemsButton.Click += delegate
			{
				// Dismissing the nearby panel re-runs callMarkerSetup for the last tapped
				// location.
				callMarkerSetup(m_tappedLocation);
			};

			// nearby all items option
			nearestItemsAllButton = (Android.Widget.Button)view.FindViewById(Resource.Id.all_items);
			// Each filter button highlights itself, closes the terminal dialog and re-runs
			// markerSetup for the tapped location with a different set of flags. "all" passes true
			// everywhere except the fifth flag, which follows m_showHLS.
			nearestItemsAllButton.Click += delegate {
				setNearestItemButton("all");
				showTerminalDialog(false);
				markerSetup(m_tappedLocation, true, true, true, m_showHLS, true);
			};

			//nearby airports only
			nearestItemsAirportsButton= (Android.Widget.Button)view.FindViewById(Resource.Id.airport_items);
			nearestItemsAirportsButton.Click += delegate
			{
				setNearestItemButton("airports");
				showTerminalDialog(false);
				markerSetup(m_tappedLocation, true, true,false,m_showHLS,false);
			};

			//nearby waypoints only
			nearestItemsWaypointsButton = (Android.Widget.Button) view.FindViewById(Resource.Id.waypoint_items);
			nearestItemsWaypointsButton.Click += delegate {
				setNearestItemButton("waypoints");
				showTerminalDialog(false);
				// The waypoints and navaids filters each turn on exactly one flag: the third for
				// waypoints and the sixth for navaids.
				markerSetup(m_tappedLocation, false, false, true, false, false);
			};

			//nearby navaids only
			nearestItemsNavAidsButton = (Android.Widget.Button)view.FindViewById(Resource.Id.navaid_items);
			nearestItemsNavAidsButton.Click += delegate
			{
				setNearestItemButton("navaids");
				showTerminalDialog(false);
				markerSetup(m_tappedLocation, false, false, false, false, true);
			};

			//add to route button
			addToRouteButton = (Android.Widget.Button)view.FindViewById(Resource.Id.add_to_route);
			addToRouteButton.Click += delegate
			{
				setNearestAddButton("route");
			};

			//add direct to button
			addDirectToButton = (Android.Widget.Button)view.FindViewById(Resource.Id.add_direct_to);
			addDirectToButton.Click += delegate
			{
				setNearestAddButton("directTo");
			};
			// "route" is the default add mode until the user picks direct-to.
			setNearestAddButton("route");

			//Delete point button
			deletePointButton = (Android.Widget.Button)view.FindViewById(Resource.Id.delete_point_button);
			deletePointButton.SetTextColor(Android.Graphics.Color.Red);
			// Deleting uses the point found by the last long press. The mode is then reset to Idle
			// whether or not a point was set.
			deletePointButton.Click += delegate
			{
				if (m_closestPoint != null)
				{
					DeleteRoutePoint(m_closestPoint);
				}
				m_longPressMode = LongPressMode.Idle;
				showTerminalDialog(false);
			};

			clear_text.Click += delegate
			{
				// If the nearby panel is open, it is closed and the long-press mode reset before
				// the confirmation is shown.
				if (nearby_scroll.Visibility.Equals(ViewStates.Visible))
				{
					m_longPressMode = LongPressMode.Idle;
					showTerminalDialog(false);
				}
				// Confirming removes the direct-to maps and every route marker and leg, replaces the
				// route with an empty one, saves it and resets the first HUD box.
				AlertDialog.Builder alert = new AlertDialog.Builder(this.Activity);
				alert.SetTitle("Clear Route?");
				alert.SetMessage("Do you want to clear the current route?");
				alert.SetPositiveButton(Resource.String.OKCancel, (senderAlert, args) => {
					//clear last direct to as well
					m_mapView.RemoveMap("directToMarkers", true);
					m_mapView.RemoveMap("directTo", true);

					foreach (RoutePoint rp in m_route.getRoutepoints())
					{
						// Markers are removed by the point name and the name plus "Label", the
						// same keys the drag handlers move.
						m_mapView.RemoveDynamicMarkerFromMap("routeMarkers", rp.name);
						m_mapView.RemoveDynamicMarkerFromMap("routeMarkers", rp.name + "Label");
					}
					foreach (RouteLeg leg in m_route.getAllLegs())
					{
						RemoveRouteLegFromMap(leg);
					}
					// The emptied route is saved right away, so a later OnCreateView that reads
					// the route table does not restore the cleared points.
					m_route = new Route("Route");
					SaveRouteToDataBase();
					m_HudBoxes[0].box.Text = "---";

					//fire event
					if (OnRouteCleared != null)
					{
						OnRouteCleared();
					}

					if (m_directToLocation != null)
					{
						// The direct-to location is disposed and cleared after the event fires, so
						// handlers of OnRouteCleared run while it is still set.
						m_directToLocation.Dispose();
						m_directToLocation = null;
					}

					
				});

				alert.SetNegativeButton(Resource.String.Cancel, (senderAlert, args) => {
					return;
				});
				alert.Show();
			};

			nearby_scroll.Visibility = ViewStates.Gone;

			// The Google Play services location client is built only when both fine and coarse
			// location permissions are granted and the simulator setting is off. Otherwise
			// m_apiClient is not assigned here, and this fragment receives no connection callbacks
			// from it.
			if (Android.Support.V4.Content.ContextCompat.CheckSelfPermission(Activity.BaseContext, Android.Manifest.Permission.AccessFineLocation) == Android.Content.PM.Permission.Granted)
			{
				if (Android.Support.V4.Content.ContextCompat.CheckSelfPermission(Activity.BaseContext, Android.Manifest.Permission.AccessCoarseLocation) == Android.Content.PM.Permission.Granted)
				{
					if (!Utils.getBoolSetting("simInterface",false))
					{
						m_apiClient = new GoogleApiClient.Builder(Activity)
						  .AddConnectionCallbacks(this)
						  .AddOnConnectionFailedListener(this)
						  .AddApi(Android.Gms.Location.LocationServices.API)
						  .Build();
						m_apiClient.Connect();
					}
				}
			}

			//draw the ownship track if should show
			if (Utils.getBoolSetting("showTrack",false))
			{
				// The stored track is drawn only when the track setting is on. The track line
				// style must already exist, which is why this comes after the style setup.
				DrawCompleteTrack();
			}

			using (SQLiteConnection routeDB = SydeRo.DatabaseManager.GetRouteDBConnection())
			{
				// Saved route points are read in table order. Each one is appended at index
				// getNumberofLegs(), so every point goes to the end of the route as it is rebuilt.
				// The using block closes the connection afterwards.
				List<NavDataObject> rp = routeDB.Table<NavDataObject> ().ToList ();
				foreach (NavDataObject obj in rp)
				{
					// The display density is passed to each point, presumably for sizing its
					// marker.
					RoutePoint point = new RoutePoint(obj.identifier, Resources.DisplayMetrics.Density);
					point.location.Latitude = obj.latitude;
					point.location.Longitude = obj.longitude;
					AddRoutePoint(point, m_route.getNumberofLegs());
				}
			}

			//setup the zorder of the downloaded maps
			setDownloadedMapsZOrder(m_mapView.CenterCoordinate);

			//Ask if live should be used
			if (!Utils.getBoolSetting("avplanLive",false))
			{
				// Times are counted in whole seconds since 2000-01-01, converted with ToLocalTime,
				// and compared with the stored time of the last prompt. For example, if it was
				// last asked at 700,000,000 and now is 703,000,000, the gap of 3,000,000 exceeds
				// 30 days (2,592,000 s), so the prompt is shown.
				DateTime year2000 = new DateTime(2000, 01, 01, 0, 0, 0, 0).ToLocalTime();
				TimeSpan difference = DateTime.UtcNow - year2000;
				if ((int)difference.TotalSeconds - Utils.getIntSetting("AvPlanLiveLastTimeAsked") > TimeSpan.FromDays(30).TotalSeconds)
				{
					AlertDialog.Builder builder = new AlertDialog.Builder(this.Activity);
					builder.SetTitle("AvPlan Live");
					builder.SetMessage("Do you want to turn on AvPlan Live");
					builder.SetPositiveButton("Yes", (senderAlert, args) => {
						Utils.saveSetting("avplanLive", true);
					});

					builder.SetNegativeButton("No", (senderAlert, args) => {
						// ignore
					});
					builder.Show();

					// The ask time is saved as soon as the dialog is shown, so whichever answer
					// the user gives, the prompt waits another 30 days.
					Utils.saveSetting("AvPlanLiveLastTimeAsked", (int)difference.TotalSeconds);
				}
			}

			// By this point the view is fully wired and ready for the fragment framework to
			// attach.
			return view;
		}
	}
}
