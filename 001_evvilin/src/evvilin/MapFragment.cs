/*
 * Drives the flight map screen: it takes aircraft positions from either the fused location
 * provider or simulator packets arriving over UDP, sends them through OnLocationChanged, and
 * routes taps, menu choices and settings changes to the map view and its named layers. The two
 * position sources exclude each other: startSimInterface disconnects the location client and opens
 * the UDP socket, and turning the simulator setting off closes the socket and builds a new client.
 * OnSharedPreferenceChanged is the hub for settings, starting or stopping timers and drawing or
 * clearing layers per key. Recv re-arms itself after each datagram while m_XPlaneRunning is true
 * and posts position updates to the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Timers;
using Android.Content;
using Android.Content.Res;
using Android.Gms.Common;
using Android.Gms.Common.Apis;
using Android.Gms.Location;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.Graphics;
using Android.Locations;
using Android.OS;
using Android.Preferences;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using SydeRo;
using Firebase.Crash;
using US.Sollanex.ME;
using US.Sollanex.ME.Markers;
using US.Sollanex.ME.Styles;
using Environment = System.Environment;
using Location = US.Sollanex.ME.Location;
using Object = Java.Lang.Object;

namespace evvilin
{
	public partial class MapFragment : Android.App.Fragment,
		View.IOnLongClickListener, IDialogInterfaceOnClickListener,
		Android.Gms.Location.ILocationListener, IMarkerMapDelegate, IDynamicMarkerMapDelegate, IVectorMapDelegate, ILocationReceiver,
		GoogleApiClient.IConnectionCallbacks, GoogleApiClient.IOnConnectionFailedListener,
		ISharedPreferencesOnSharedPreferenceChangeListener
	{
		/// <summary>
		/// Notifications that other components subscribe to for aircraft state, route progress and
		/// timer ticks.
		/// </summary>
		public event LocationHandler OnAirCraftLocationChanged;
		public event GroundSpeedHandler OnAirCraftGroundSpeedChanged;
		public event DirectionHandler OnAirCraftDirectionChanged;
		public event AltitudeHandler OnAirCraftAltitudeChanged;
		public event AglHandler OnAglChanged;
		public event ClearRouteHandler OnRouteCleared;
		public event DistanceHandler OnDistanceChanged;
		public event ETIHandler OnETIChanged;
		public event ETAHandler OnETAChanged;
		public event DTKHandler OnDesiredTrackChanged;
		public event DestinationHandler OnDestinationChanged;  
		public event RemainingDistanceHandler OnRemainingDistanceChanged;    
		public event CrossTrackErrorHandler OnCrossTrackErrorChanged;
		public event TimerHandler OnTimerElapsed;

		private bool screenLocked;

		/// <summary>
		/// Null while the simulator is the position source, because startSimInterface drops it and
		/// turning the simulator setting off builds a new one; OnConnected does nothing past
		/// building the request when it is null.
		/// </summary>
		private GoogleApiClient m_apiClient;

        /// <summary>
        /// _currentLocation is the latest fix; the distance-ring handlers redraw around it, and
        /// Recv measures simulator ground speed from it, so these paths expect it to be non-null.
        /// </summary>
        private Android.Locations.Location _currentLocation, m_previousLocation;
        private LatLng _currentCoordinate;

		private PointF m_UserWayPointAnchorPoint, m_ALAImageAnchorPoint, m_ADImageAnchorPoint, m_HLSImageAnchorPoint;
		public Dictionary<string, string> m_dynamicOverlays;
		private List<string> m_overlayTimeStrings;
		private int m_currentDynamicOverlayTimeIndex;

	    private Button nearestItemsAllButton, nearestItemsAirportsButton, nearestItemsWaypointsButton, nearestItemsNavAidsButton, addToRouteButton, addDirectToButton, deletePointButton, dismissNearestItemsButton;

	    private Bitmap m_userWaypointIcon, m_obstacleIcon;

		private ImageButton centre_button, orientation_button, playpause_button, reverse_button, forward_button;

		private TextView clear_text;

		private ImageView overlayTimeView;

		private LinearLayout nearby_info;

		private RelativeLayout nearby_scroll, m_weatherOverlayMenu, m_viewSettingsMenu, m_viewItemsMenu, m_hud_layout;

		private HudBox m_HudBoxToChange;
		/// <summary>
		/// Box 0 is handled apart from the rest: its text is red while the simulator interface is
		/// on and follows hudColor otherwise, while the other boxes always follow hudColor.
		/// </summary>
		private HudBox[] m_HudBoxes;

		/// <summary>
		/// Gates the receive chain in Recv: when false, a pending callback returns without reading
		/// and no new receive is started.
		/// </summary>
		private bool m_XPlaneRunning;

		private CheckBox m_WeatherRadarCheckBox, m_InfraRedSatelliteCheckBox, m_SatelliteDerivedRainRadarCheckBox, 
		m_SurfacePressureCheckBox, m_FreezingLevelCheckBox, m_GlobalLightningCheckBox;

	    /// <summary>
	    /// Callsigns of traffic on the map; each has a marker named by the callsign and one named
	    /// callsign + "Label" in the TrafficMarkers layer, and both are removed when traffic is
	    /// switched off.
	    /// </summary>
	    private List<string> m_traffics;

		private LineStyle markerPointerStyle, m_trackLineStyle, m_routeLineStyle, m_circleLineStyle, m_haloLineStyle, m_coursePointerLineStyle, m_mileMarkerLineStyle;

		/// <summary>
		/// Last position read from a simulator packet, with the altitude in feet before it is
		/// converted to metres.
		/// </summary>
		private float currentLon, currentLat, currentAlt;


		private double m_currentMapRotation, m_futureLegsDistance;
		//HUD BOXES
		private int m_numberOfHudBoxes;
		private Ba3view m_mapView;

		private bool m_locationEnabled;
		private List<NavDataObject> nearby_terminals_list;

		private bool m_saveTrackTimeOut;

		private bool m_dynamicOverlayPlaying;

	    private LongPressMode m_longPressMode;

		private RoutePoint m_closestPoint;
		private RouteLeg m_legToClosestPoint, m_legFromClosestPoint;
		private Location m_closestPointLocation;
	    private RouteLeg m_closestLeg;
		private Location m_rubberBandingLocation;

		private HaloPulse longPressHalo;

		private Color m_pastLegColor, m_presentLegColor, m_futureLegColor;

		Location m_tappedLocation, m_scaleLocation1, m_scaleLocation2, m_topLeftLocation, m_bottomRightLocation, m_previousObstacleUpdateLocation;

		Android.Locations.Location m_directToLocation, m_directFromLocation;

		private System.Timers.Timer m_dynamicOverlayTimer, m_dynamicOverlayPlayTimer, m_FentadexLiveTimer, m_trackTimer, m_trafficTimer, m_HudTimer, m_lightningTimer;
        /// <summary>
        /// Static, so one socket is shared by every instance of the fragment; startSimInterface
        /// opens it and turning the simulator setting off closes it.
        /// </summary>
        private static UdpClient simClient;

		private List<SydeRo.MapDataDownload> m_currentMapList;
	    private System.Timers.Timer m_SigmetTimer;

	    private List<Android.Graphics.Bitmap> m_aircraftIconColors;

	    private AircraftColor m_currentAircraftIconColor;
	    private string m_currentAircraftIcon;

		private string m_radarType;
		private DynamicOverlay m_currentDynamicOverlay;
		private LocationRequest m_locRequest;

	    /// <summary>
	    /// Maps an overlay's menu title to the name used to load it from the database; both the
	    /// options menu and OnOptionsItemSelected key on the title.
	    /// </summary>
	    private Dictionary<String, String> m_overlayNames;

		private Route m_route;

		private const string DEFAULTMAP = "Sectional";
		private const int OPENSTREETMAPZ = 1, INTERNETMAPZ = 2,  DOWNLOADEDMAPZ = 3, TOPDOWNLOADEDMAPZ = 4, TERMINALSZ = 5,  //Base Layers
							RADARZ = 20, LIGHTNINGZ = 21, ROUTEZ = 27, ROUTEMARKERZ = 28, FLIGHTPATHZ = 30, TRACKZ = 31, TRAFFICPOINTERZ = 32, ADSBZ = 33, CIRCLEZ = 55, CIRCLELABELZ = 56, 
							ROCKETBOXESZ = 57, COURSEPOINTERZ = 59, PLANESHADOWZ = 60, PLANEMARKERZ = 61;      //Overlays
		private const int SHADOWOFFSET = 4; //Aircraft
		/// <summary>
		/// Timer periods in milliseconds, that is 15 seconds, 30 seconds and 2 minutes.
		/// </summary>
		private const int AVPLANLIVE_INTERVAL = 15000, LIGHTNING_INTERVAL = 30000, SIGMETCHECK_INTERVAL = 120000;    //Timers
		private const int PLANEICONSIZE = 70, TRAFFICICONSIZE = 40, LIGHTNINGICONSIZE = 40;
		private const int MAXNUMBEROFHUDBOXES = 13;

		private const double DEFAULTCAMERAALTITUDE = 150000, EPSILON = 0.1;

		public override void OnConfigurationChanged(Configuration newConfig)
		{
			// Keeps the clear button square at one 7.5th of the screen height, so a 1920 px tall
			// screen gives 256 px per side.
			int dim = (int)(Resources.DisplayMetrics.HeightPixels / 7.5);
			clear_text.SetWidth(dim);
			clear_text.SetHeight(dim);
		}

	    public void OnConnected(Android.OS.Bundle bundle)
		{
		    // Asks for high-accuracy updates every 2 seconds, accepting them as often as once a
		    // second.
		    m_locRequest = LocationRequest.Create();
            m_locRequest.SetPriority(LocationRequest.PriorityHighAccuracy);
            m_locRequest.SetFastestInterval(1000);
            m_locRequest.SetInterval(2000);

		    // With no client there is nothing to subscribe to, so the map keeps its current
		    // position.
		    if (m_apiClient == null) return;
		    LocationServices.FusedLocationApi.RequestLocationUpdates(m_apiClient, m_locRequest, this);
		    // With no last known fix the map starts at latitude and longitude 0.
		    var loc = LocationServices.FusedLocationApi.GetLastLocation(m_apiClient) ?? new Android.Locations.Location("")
		    {
		        Latitude = 0.0, Longitude = 0.0
		    };
		    _currentLocation = loc;
		    // loc and _currentLocation are the same object, so this 0.0001 degree shift also shows
		    // up in m_previousLocation.
		    _currentLocation.Latitude += 0.0001;
		    _currentLocation.Longitude += 0.0001;
		    m_previousLocation = loc;
		    // The camera is placed over the starting fix at DEFAULTCAMERAALTITUDE.
		    var location3D = new Location3D(_currentLocation.Latitude, _currentLocation.Longitude, DEFAULTCAMERAALTITUDE);
		    m_mapView.SetLocation3D(location3D, 0);

		    // Downloaded map stacking is set for the starting position before the first update is
		    // processed.
		    setDownloadedMapsZOrder(new Location(_currentLocation.Latitude, _currentLocation.Longitude));

		    // The first fix goes through the same handler as later updates, so everything
		    // OnLocationChanged drives runs at once.
		    OnLocationChanged(_currentLocation);
		    // Ring labels are shown only when the master ring setting is on; each ring then
		    // follows its own setting.
		    if (Utils.getBoolSetting("showDistanceRings", false))
		    {
		        showDistanceRingLabel(3, Utils.getBoolSetting("show3nmDistanceRing", false));
		        showDistanceRingLabel(10, Utils.getBoolSetting("show10nmDistanceRing", false));
		        showDistanceRingLabel(25, Utils.getBoolSetting("show25nmDistanceRing", false));
		    }

		    if (Utils.getBoolSetting("showObstacles", false)) {
		        showObstacles();
		    }
		}

		public void OnDisconnected()
		{
			Utils.Log("Location client disconnected", "warning");
			Toast.MakeText(Activity, "Location service disconnected, location inaccurate", ToastLength.Long).Show();
		}

		public void OnConnectionFailed(ConnectionResult result)
		{
		    Utils.Log("Location client connection Failed", "warning");
			Toast.MakeText(Activity, "Could not obtain location information, make sure location service is enabled.", ToastLength.Long).Show();
		}

		/// <summary>
		/// Suspension is ignored: no message is shown and no reconnect is started.
		/// </summary>
		public void OnConnectionSuspended(int i)
		{
		}

		/// <summary>
		/// A tap first closes whichever menu is open, checked in this order, and does nothing else;
		/// only a tap with no menu open stores the location and searches near it, with the add
		/// button in route mode.
		/// </summary>
		public void TapCB(Location location)
		{
			if (m_viewSettingsMenu.Visibility.Equals(ViewStates.Visible))
			{
				m_viewSettingsMenu.Visibility = ViewStates.Gone;
			}
			else if (m_viewItemsMenu.Visibility.Equals(ViewStates.Visible))
			{
				m_viewItemsMenu.Visibility = ViewStates.Gone;
			}
			else if (m_weatherOverlayMenu.Visibility.Equals(ViewStates.Visible))
			{
				m_weatherOverlayMenu.Visibility = ViewStates.Gone;
			}
			else
			{
				m_tappedLocation = location;
			    setNearestAddButton("route");
				callMarkerSetup(m_tappedLocation);
			}
		}

		/// <summary>
		/// Picks the item kinds to search from the nearestItemsButton setting, and an unknown or
		/// missing value searches everything. The fourth flag follows m_showHLS except for
		/// waypoints and navaids, so it depends on the aircraftIcon setting.
		/// </summary>
		private void callMarkerSetup(Location location)
		{
			switch (Utils.getSetting("nearestItemsButton")) {
                case "all":
                    markerSetup(location, true, true, true, m_showHLS, true);
                    break;
                case "airports":
					markerSetup(location, true, true, false, m_showHLS, false);
                    break;
                case "waypoints":
					markerSetup(location, false, false, true, false, false);
                    break;
                case "navaids":
					markerSetup(location, false, false, false, false, true);
                    break;
                default:
					markerSetup(location, true, true, true, m_showHLS, true);
				break;
			}
		}

		/// <summary>
		/// Only the userWaypointMarkerLabels layer gets a generated label image, anchored at the
		/// centre of the small waypoint icon through integer division, so a 25 by 25 icon gives
		/// (12, 12). Every other layer that reaches here gets the obstacle icon with the user
		/// waypoint anchor.
		/// </summary>
		public void UpdateMarkerInfo(MarkerInfo markerInfo, String mapName)
		{
			if (mapName.Equals("userWaypointMarkerLabels"))
			{
				var image = BitmapFactory.DecodeResource(Activity.Resources, Resource.Drawable.user_waypoint_small);
				var imageLabel = generateUserWaypointLabel(image, markerInfo.MetaData);
				markerInfo.SetImage(imageLabel);
				markerInfo.AnchorPoint = new PointF(image.Width / 2, image.Height / 2);
			}
			else
			{
				markerInfo.SetImage(m_obstacleIcon);
				markerInfo.AnchorPoint = m_UserWayPointAnchorPoint;
			}
		}

		public void TapOnMarker(string mapName, int markerUid, string markerMetaData, Single markerWeight, PointF geographicLocation, PointF screenPoint,
			PointF markerPoint)
		{
		}

		/// <summary>
		/// Opens a terminal only when the marker name matches a nearby terminal's name; the first
		/// match is used and other markers are ignored.
		/// </summary>
		public void TapOnMarker(string mapName, String markerName, PointF screenPoint, PointF markerPoint)
		{
			if (nearby_terminals_list != null)
			{
				var terminal = nearby_terminals_list.Find(T => T.name.Equals(markerName));
				if (terminal != null)
				{
					OpenTerminalWithAirport(terminal);
				}
			}
		}

	    public void LineSegmentHitDetected(String mapName, String shapeId, Android.Locations.Location coordinate, int segmentStartIndex, int segmentEndIndex)
		{
			Utils.Log("Line Hit with ID: " + shapeId, "info");
		}

	    public void VertexHitDetected(String mapName, String shapeID, Android.Locations.Location coordinate, int vertexIndex)
		{
			Utils.Log("Vertex Hit with ID: " + shapeID, "info");
		}

		public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
		{
			inflater.Inflate(Resource.Menu.map_menu, menu);
			var i = 0;
			var overlays = DatabaseManager.GetMapOverlays();
		    // Overlay items are added only when the database overlay count equals the number of
		    // titles in m_overlayNames. Each item's id and order count down from that count, so
		    // three overlays get 3, 2 and 1 in key order.
		    if (overlays.Count == m_overlayNames.Keys.Count)
		    {
                var size = overlays.Count();
                foreach (string overlay in m_overlayNames.Keys)
                {
                    menu.FindItem(Resource.Id.action_overlays).SubMenu.Add(i, size, size, overlay);
                    size--;
                }
            }
			base.OnCreateOptionsMenu(menu, inflater);
		}

		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			// Every menu choice first closes all three popup menus, so opening one hides the
			// others.
			m_weatherOverlayMenu.Visibility = ViewStates.Gone;
			m_viewSettingsMenu.Visibility = ViewStates.Gone;
			m_viewItemsMenu.Visibility = ViewStates.Gone;
			var id = item.ItemId;
			switch (id)
			{
				case Resource.Id.action_terminals:
					var intent = new Intent(Activity, typeof(TerminalsDialog));
					StartActivityForResult(intent, (int)ActivityResults.TerminalsDialog);
					break;
                case Resource.Id.action_create_user_waypoint:
					// A user waypoint is started at the aircraft's current position, with the add
					// button in direct-to mode.
					var loc = new Location(_currentLocation.Latitude, _currentLocation.Longitude);
					m_tappedLocation = loc;
					setNearestAddButton("directTo");
					callMarkerSetup(m_tappedLocation);
                    break;
				case Resource.Id.action_find_address:
					var findAddress = new FindStreetAddressFragment();
					findAddress.OnAddressFound += address => m_mapView.SetLocation(new Location(address.Latitude, address.Longitude), 1);
					findAddress.Show(FragmentManager, "find_address");
					break;
                case Resource.Id.action_showWeather:
					m_weatherOverlayMenu.Visibility = ViewStates.Visible;
					break;
				case Resource.Id.action_viewSettings:
					m_viewSettingsMenu.Visibility = ViewStates.Visible;
					break;
				default:
				    // Any other item is taken as an overlay and matched by its title, and titles
				    // not in the dictionary are ignored. zoomScale is parsed with the invariant
				    // culture, so a decimal point works under any locale, and a malformed value
				    // throws.
				    if (m_overlayNames.ContainsKey(item.ToString()))
				    {
				        string overlay;
				        m_overlayNames.TryGetValue(item.ToString(), out overlay);
				        var newOverlay = DatabaseManager.GetMapOverlay(overlay);
				        addNewOverlayClicked(newOverlay, float.Parse(newOverlay.zoomScale, CultureInfo.InvariantCulture));
				    }
                    break;
			}

			// Always reports the item as handled, even when nothing matched.
			return true;
		}

		public void OnSharedPreferenceChanged(ISharedPreferences pref, string key)
		{
			// Each key has its own reaction, and keys not listed here are ignored.
			switch (key)
			{
				case "trackEnabled":
					// Turning tracking off both stops recording and clears the drawn track.
					if (pref.GetBoolean(key, false))
					{
						m_trackTimer.Start();
					}
					else
					{
						m_trackTimer.Stop();
						clearTrack();
					}
					break;
				case "showTrack":
					if (pref.GetBoolean(key, false))
					{
						DrawCompleteTrack();
					}
					else
					{
						clearTrack();
					}
					break;
				case "TrackCleared":
					if (pref.GetBoolean(key, false))
					{
						clearTrack();
                        // Resetting the flag lets a later true value trigger another clear.
                        Utils.saveSetting("TrackCleared", false);
					}
					break;
				case "showMileMarkers":
					if (pref.GetBoolean(key, false))
					{
						drawAllMileMarkers();
					}
					else
					{
						hideMileMarkers();
					}
					break;
				case "showCoursePointer":
					// Switching the course pointer on draws nothing here; only switching it off
					// removes its geometry.
					if (!pref.GetBoolean(key, false))
					{
						m_mapView.ClearDynamicGeometryFromMap("CoursePointer");
					}
				    break;
				case "CoursePointerColor":
				    // Reads the colour from the default preferences, falling back to the bold
				    // colour resource.
				    int color = PreferenceManager.GetDefaultSharedPreferences(Android.App.Application.Context).GetInt("CoursePointerColor", Android.Support.V4.Content.ContextCompat.GetColor(Android.App.Application.Context, Resource.Color.bold));
				    m_coursePointerLineStyle.StrokeColor = new Android.Graphics.Color(color);
				    break;
				case "showTraffic":
					if (pref.GetBoolean(key, false))
					{
						// Checks Enabled so a running timer is not started again.
						if (!m_trafficTimer.Enabled)
						{
							m_trafficTimer.Start();
						}
					}
					else
					{
						// Polling stops before removal, then each callsign's marker and label are
						// removed and the list is emptied, so no tracked callsign is left without
						// its markers or the reverse.
						m_trafficTimer.Stop();
						m_mapView.ClearDynamicGeometryFromMap("TrafficPointers");
						foreach (string callsign in m_traffics)
						{
							m_mapView.RemoveDynamicMarkerFromMap("TrafficMarkers", callsign);
							m_mapView.RemoveDynamicMarkerFromMap("TrafficMarkers", callsign + "Label");
						}
						m_traffics.Clear();
					}
					break;
				case "simInterface":
				    if (pref.GetBoolean(key, false))
				    {
                        startSimInterface();
				    }
				    else
				    {
				        Color color1 = new Android.Graphics.Color(PreferenceManager.GetDefaultSharedPreferences(Android.App.Application.Context).GetInt("hudColor", Android.Support.V4.Content.ContextCompat.GetColor(Android.App.Application.Context, Resource.Color.primary_green)));
				        m_HudBoxes[0].box.SetTextColor(color1);
				        // Clearing the flag before the socket closes makes any receive callback
				        // fired by the close return at once.
				        m_XPlaneRunning = false;
				        // The simulator's port is let go and the GPS comes back.
				        simClient?.Close();
				        // A new client is built each time because startSimInterface discards the
				        // old one; once connected, OnConnected subscribes to updates and
				        // re-centres the map.
				        m_apiClient = new GoogleApiClient.Builder(Activity).AddConnectionCallbacks(this).AddOnConnectionFailedListener(this).AddApi(LocationServices.API).Build();
				        m_apiClient.Connect();
				    }
				    break;
				case "showHud":
					m_hud_layout.Visibility = pref.GetBoolean(key, false) ? ViewStates.Visible : ViewStates.Gone;
					break;
				case "hudColor":
					var color2 = new Android.Graphics.Color(PreferenceManager.GetDefaultSharedPreferences(Android.App.Application.Context).GetInt("hudColor", Android.Support.V4.Content.ContextCompat.GetColor(Android.App.Application.Context, Resource.Color.primary_green)));
					// Starts at 1 because box 0 is set below, red while the simulator interface is
					// on.
					for (int i = 1; i < m_HudBoxes.Count(); i++)
					{
						m_HudBoxes[i].box.SetTextColor(color2);
					}
					if (Utils.getBoolSetting("simInterface", false))
					{
						m_HudBoxes[0].box.SetTextColor(new Android.Graphics.Color(255, 0, 0));
					}
					else
					{
						m_HudBoxes[0].box.SetTextColor(color2);
					}
					break;
				case "distanceRingWidth":
					// The width setting is parsed as an integer and converted from dp to pixels; a
					// non-integer value throws.
					m_circleLineStyle.StrokeWidth = dpToPx(int.Parse(Utils.getSetting("distanceRingWidth")));
					DrawDistanceRings(new Location(_currentLocation.Latitude, _currentLocation.Longitude));
					break;
				case "distanceRingColor":
					var color3 = new Android.Graphics.Color(PreferenceManager.GetDefaultSharedPreferences(Android.App.Application.Context).GetInt("distanceRingColor", Android.Support.V4.Content.ContextCompat.GetColor(Android.App.Application.Context, Resource.Color.primary_red)));
					m_circleLineStyle.StrokeColor = color3;
					DrawDistanceRings(new Location(_currentLocation.Latitude, _currentLocation.Longitude));
					break;
				case "show3nmDistanceRing":
					showDistanceRingLabel(3, pref.GetBoolean(key, false));
					DrawDistanceRings(new Location(_currentLocation.Latitude, _currentLocation.Longitude));
					break;
				case "show10nmDistanceRing":
					showDistanceRingLabel(10, Utils.getBoolSetting("show10nmDistanceRing", false));
					DrawDistanceRings(new Location(_currentLocation.Latitude, _currentLocation.Longitude));
					break;
				case "show25nmDistanceRing":
					showDistanceRingLabel(25, pref.GetBoolean(key, false));
					DrawDistanceRings(new Location(_currentLocation.Latitude, _currentLocation.Longitude));
					break;
				case "showDistanceRings":
					if (Utils.getBoolSetting("showDistanceRings", false))
					{
						showDistanceRingLabel(3, Utils.getBoolSetting("show3nmDistanceRing", false));
						showDistanceRingLabel(10, Utils.getBoolSetting("show10nmDistanceRing", false));
						showDistanceRingLabel(25, Utils.getBoolSetting("show25nmDistanceRing", false));
					}
					else
					{
						// With the master setting off, ring geometry is cleared and all three
						// labels are hidden before the redraw below.
						m_mapView.ClearDynamicGeometryFromMap("circle");
						showDistanceRingLabel(3, false);
						showDistanceRingLabel(10, false);
						showDistanceRingLabel(25, false);
					}
					DrawDistanceRings(new Location(_currentLocation.Latitude, _currentLocation.Longitude));
					break;
				case "showRocketBoxes":
                    if (pref.GetBoolean(key, false))
                    {
                        Toast.MakeText(Activity, "Rocketboxes ON", ToastLength.Long).Show();
                        // Turning rocket boxes on checks them against the current map scale.
                        checkRocketboxesScale(m_mapScale);
                    }
                    else
                    {
                        Toast.MakeText(Activity, "Rocketboxes OFF", ToastLength.Long).Show();
						// Each leg's box is a marker named leg.name + "RocketBox" in the
						// rocketBoxes layer, hidden rather than removed.
						foreach (var leg in m_route.getAllLegs())
						{
							m_mapView.HideDynamicMarker("rocketBoxes", leg.name + "RocketBox");
						}
					}
					break;
				case "aircraftIcon":
					var acIcon = pref.GetString(key, "");
                    // m_showHLS is true only for these two icon values, and callMarkerSetup reads
                    // it.
                    m_showHLS = acIcon.Equals("blackhawk") || acIcon.Equals("chinook");
					setAircraftIcons();
                    // After an icon change the plane goes back to its black variant and the shadow
                    // takes entry 4, so m_aircraftIconColors needs at least five entries.
                    m_mapView.SetDynamicMarkerImage("Markers", "Plane", m_aircraftIconColors[(int)AircraftColor.Black]);
                    m_mapView.SetDynamicMarkerImage("Shadows", "Shadow", m_aircraftIconColors[4]);
                    m_currentAircraftIconColor = AircraftColor.Black;
					break;
                case "fentadexLive":
                    if (pref.GetBoolean(key, false))
                    {
                        // Connects before starting the timer, so the first tick finds a connection
                        // attempt already made.
                        FentaDexLiveConnection.Connect();
                        m_FentadexLiveTimer.Start();
                    }
                    else
                    {
                        m_FentadexLiveTimer.Stop();
                    }
                    break;
				case "AdsPiEnabled":
					// Switching this source off clears traffic markers as showTraffic does, but
					// the traffic timer keeps running.
					if (!pref.GetBoolean(key, false))
					{
						m_mapView.ClearDynamicGeometryFromMap("TrafficPointers");
						foreach (string callsign in m_traffics)
						{
							m_mapView.RemoveDynamicMarkerFromMap("TrafficMarkers", callsign);
							m_mapView.RemoveDynamicMarkerFromMap("TrafficMarkers", callsign + "Label");
						}
						m_traffics.Clear();

					}
					break;
				case "showUserWaypoints":
					if (pref.GetBoolean(key, false))
					{
						showUserWaypoints();
					}
					else
					{
						hideUserWaypoints();
					}
					break;
				case "showObstacles":
					if (pref.GetBoolean(key, false))
					{
						showObstacles();
					}
					else
					{
						hideObstacles();
					}
					break;
			}
		}

		/*Sim Interface*/
		private bool m_showHLS;
		/// <summary>
		/// Makes the simulator the position source: box 0 turns red, a connected location client is
		/// disconnected and dropped, and the UDP socket is bound to XPLANE_PORT only if the
		/// interface is not already running. A repeat call only re-centres the map.
		/// </summary>
		private void startSimInterface()
		{
			    m_HudBoxes[0].box.SetTextColor(new Android.Graphics.Color(255,0,0));
			    if (m_apiClient != null && m_apiClient.IsConnected)
			    {
			        m_apiClient.Disconnect();
			        m_apiClient = null;
			    }
			    if (!m_XPlaneRunning)
			    {
					Utils.Log("starting XPlane interface", "info");
			        simClient = new UdpClient(Utils.XPLANE_PORT);
			        simClient.EnableBroadcast = true;
					try
					{
						// Only starting the receive is inside the try; a failure is logged and
						// reported to Firebase Crash, and the running flag is set either way.
						simClient.BeginReceive(Recv, simClient);
					}
					catch (Exception e)
					{
						Utils.Log(e.ToString(), "error");
                        FirebaseCrash.Report(e);
					}

			        m_XPlaneRunning = true;
			    }
				// Re-centres on the last known fix, if any, while waiting for packets.
				if (_currentLocation != null)
				{
					m_mapView.SetLocation(new Location(_currentLocation.Latitude, _currentLocation.Longitude));
				}
		}

		public void Recv(IAsyncResult res)
		{
			// Nothing more is read once the interface is off and its socket closed.
			if (!m_XPlaneRunning)
			{
				return;
			}
			// EndReceive fills this in with the sender's address.
			IPEndPoint RemoteIpEndPoint = new IPEndPoint(IPAddress.Any, 0);
			byte[] xplane_packet_data = simClient.EndReceive(res, ref RemoteIpEndPoint);
			// Taken before the check, so the speed divisor covers the whole gap since the last
			// accepted packet.
			TimeSpan timeSinceLastUpdate = DateTime.Now - lastUpdateTime;
			// Packets are used at most once a second and only when longer than 21 bytes; others
			// are dropped, but the receive is still re-armed below.
			if (DateTime.Now > lastUpdateTime.AddMilliseconds(1000) && xplane_packet_data.Count() > 21)
			{
				// Records are walked in 36-byte steps from offset 5, with j the record start and i
				// the bytes left. A 41-byte packet gives i = 36, reads one record at offset 5,
				// then i falls to 0. A 77-byte packet reads records at 5 and 41.
				int i = xplane_packet_data.Count() - 5;
				int j = 5;
				while (i >= 16)
				{
					lastUpdateTime = DateTime.Now;
					// Each record begins with a 4-byte integer id; only ids 20 and 200 are read,
					// as three floats right after it.
					int identifier = BitConverter.ToInt32(xplane_packet_data, j);
					if (identifier == 20 || identifier == 200)
					{
						currentLat = BitConverter.ToSingle(xplane_packet_data, j + 4);
						currentLon = BitConverter.ToSingle(xplane_packet_data, j + 8);
						currentAlt = BitConverter.ToSingle(xplane_packet_data, j + 12);
						var loc = new Android.Locations.Location("loc") {Latitude = currentLat, Longitude = currentLon, Altitude = Utils.FeetToMeters(currentAlt)};
						// Speed is the distance from the previous fix over the seconds since the
						// last accepted packet, so 100 m over 2 s gives 50 m/s before
						// Utils.AddGroundspeed.
						double dist = loc.DistanceTo(_currentLocation) / timeSinceLastUpdate.TotalSeconds;
						loc.Speed = (float) Utils.AddGroundspeed(dist);

						// The socket callback runs off the UI thread, so the update is posted to
						// it.
						Activity.RunOnUiThread( () => OnLocationChanged(loc));
					}
					i = i - 36;
					j = j + 36;
				}
			}
			if (m_XPlaneRunning)
			{
				// Re-armed only while running, so clearing the flag ends the receive chain.
				simClient.BeginReceive(Recv, null);
			}
		}
	}
}
