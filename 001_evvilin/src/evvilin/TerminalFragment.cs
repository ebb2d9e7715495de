/*
 * Shows a details page for the most recently opened airport or navaid: a header with identifier,
 * name, elevation or frequency, coordinates and today's civil twilight times, above a details area
 * that a row of tab buttons switches between comms, weather, NOTAMs, RAIM, charts and a satellite
 * map. Each tab is keyed by its button label in m_ButtonDict, and m_currentButton holds the
 * selected label across recreation. populateView, run on resume and when the fragment is shown
 * again, loads the object and builds the Firebase airport reference. It then clicks the selected
 * button, so the tab's handler refills the details area. Weather and NOTAM data arrive later
 * through single value Firebase listeners, and NOTAM read state comes through NotamReadManager
 * events. Charts open as PDFs layered over the page until closed.
 */
using System;

using Android.Widget;
using Android.OS;
using Android.App;
using Android.Views;
using System.Threading.Tasks;
using Android;

using SydeRo;
using Firebase.Database;

using System.IO;
using System.Collections.Generic;
using Android.Util;
using Android.Net;
using Plugin.Connectivity;
using Java.IO;
using Android.Text.Util;

using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.Content;
using Android.Graphics;
using Android.Support.V4.Content;
using Artifex.MuPdf;
using evvilin.Utilities;
using Firebase.Crash;
using Artifex.MuPdf.FilePicker;
using Java.Lang;
using Exception = System.Exception;

namespace evvilin
{
	//TerminalFragment is a class used to display Terminal data to the user, implements IonMapReadyCallback for displaying in map view.
	public class TerminalFragment : Fragment, IOnMapReadyCallback
	{
		TextView IdentifierLabel;
		TextView NameLabel;
		TextView AltitudeLabel;
		TextView LatLabel;
		TextView LongLabel;
		TextView SunriseLabel;
		ProgressBar progressBar;
		LinearLayout TerminalDetails;
		Button CommButton;
		Button MetButton;
		Button NOTAMButton;
		Button SATButton;
		Button RaimButton;
		Button ChartsButton;
		/// <summary>
		/// Label text of the selected tab button and the key into m_ButtonDict. It is saved to the
		/// instance bundle and to the "TerminalTabSelectedButton" setting, and becomes "Comms" when
		/// empty.
		/// </summary>
		string m_currentButton;

		/// <summary>
		/// Firebase node "Airport/&lt;identifier&gt;" for the shown object, set in populateView.
		/// The NOTAM and weather tabs read from it, so they depend on populateView having run
		/// first.
		/// </summary>
		DatabaseReference m_airportDBRef;

		/// <summary>
		/// Object whose details are shown; replaced on each populateView call.
		/// </summary>
		NavDataObject m_currentNDO;

		/// <summary>
		/// NOTAM id (with '/') to its inflated row. A repeated NOTAM replaces its row in place, and
		/// the read-state handler finds rows here. The NOTAM and weather tabs clear it when they
		/// rebuild the details area.
		/// </summary>
		Dictionary<string, LinearLayout> m_NotamLayoutDict;
		NotamReadManager.NotamReadStateChangedHandler m_notamReadHandler;

		/// <summary>
		/// Keyed by the buttons' displayed labels, so a saved m_currentButton must match a label
		/// exactly for the lookups to succeed.
		/// </summary>
		Dictionary<string, Button> m_ButtonDict;
		
		MainActivity m_mainActivity;
		GoogleMap m_satMap;
		MapView m_mapView;

		ScrollView m_infoScroll;
		FrameLayout m_terminalScreen;
		/// <summary>
		/// Reader view for the open chart; showPDF replaces it with a new instance each time,
		/// HidePdfView removes and disposes it.
		/// </summary>
		MuPDFReaderView m_pdfView;
		ImageView pdfView;
		/// <summary>
		/// Black layer placed under the PDF reader so the details page does not show through it.
		/// </summary>
		ImageView m_backgroundLayer;
		TextView m_pdfCloseButton;

		public string NOTAM_details;
		public string TAF_details;
		public string RAIM_details;

		public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
		{
			inflater.Inflate(Resource.Menu.terminals_edit_menu, menu);
			base.OnCreateOptionsMenu(menu, inflater);
		}

		public override void OnSaveInstanceState(Bundle outState)
		{
			// Lets OnCreate restore the selected tab when the fragment is recreated from a bundle.
			outState.PutString("selectedButton", m_currentButton);

			base.OnSaveInstanceState(outState);
		}

		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			switch (item.ItemId)
			{
				case Resource.Id.editTerminals:
					// The edit menu item opens TerminalsDialog; true marks the item handled, false
					// leaves other items to other handlers.
					var intent = new Intent(this.Activity, typeof(TerminalsDialog));
					StartActivity(intent);
					return true;
				default:
					return false;
			}
		}

		//When the map is ready, set the map ready callback methods
		public void OnMapReady(GoogleMap googleMap)
		{
			googleMap.UiSettings.CompassEnabled = true;
			googleMap.UiSettings.MyLocationButtonEnabled = false;
			googleMap.UiSettings.MapToolbarEnabled = false;
			// m_satMap stays null until this callback runs after GetMapAsync; the SAT button moves
			// its camera.
			m_satMap = googleMap;
			m_satMap.UiSettings.MyLocationButtonEnabled = false;
			m_satMap.MapType = GoogleMap.MapTypeSatellite;
		}

		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

			SetHasOptionsMenu(true);

			m_NotamLayoutDict = new Dictionary<string, LinearLayout>();
			m_ButtonDict = new Dictionary<string, Button>();
			// A retained fragment keeps this instance across configuration changes, so OnCreate
			// runs once while OnCreateView may run again. The dictionaries are created here and
			// only cleared in OnCreateView.
			RetainInstance = true;

			//if were recreating this fragment, just get the last tab
			if (savedInstanceState != null)
			{
				// A bundle takes priority over the stored setting, which is used only on a fresh
				// creation.
				m_currentButton = savedInstanceState.GetString("selectedButton");
			}
			else
			{
				m_currentButton = Utils.getSetting("TerminalTabSelectedButton");
			}
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			// Cleared because OnCreateView can run again on the same retained instance, and Add
			// throws on a label already present.
			m_ButtonDict.Clear();
			var view = inflater.Inflate(Resource.Layout.terminal_tab, container, false);

			progressBar = view.FindViewById<ProgressBar>(Resource.Id.progressBarTerminal);
			progressBar.Visibility = ViewStates.Invisible;
			TerminalDetails = view.FindViewById<LinearLayout>(Resource.Id.mainTerminalDetails);

			IdentifierLabel = view.FindViewById<TextView>(Resource.Id.terminalLabel);
			NameLabel = view.FindViewById<TextView>(Resource.Id.terminalNameLabel);
			AltitudeLabel = view.FindViewById<TextView>(Resource.Id.terminalAltitudeLabel);
			LatLabel = view.FindViewById<TextView>(Resource.Id.terminalLatLabel);
			LongLabel = view.FindViewById<TextView>(Resource.Id.terminalLongLabel);
			SunriseLabel = view.FindViewById<TextView>(Resource.Id.terminalSunriseLabel);
			MetButton = view.FindViewById<Button>(Resource.Id.terminalMetButton);
			CommButton = view.FindViewById<Button>(Resource.Id.terminalCommButton);
			NOTAMButton = view.FindViewById<Button>(Resource.Id.terminalNOTAMButton);
			RaimButton = view.FindViewById<Button>(Resource.Id.terminalRAIMButton);
			ChartsButton = view.FindViewById<Button>(Resource.Id.terminalChartsButton);
			SATButton = view.FindViewById<Button>(Resource.Id.terminalMapButton);
			// Keys are the button labels, so two buttons with the same label would make Add throw
			// ArgumentException.
			m_ButtonDict.Add(MetButton.Text, MetButton);
			m_ButtonDict.Add(CommButton.Text, CommButton);
			m_ButtonDict.Add(NOTAMButton.Text, NOTAMButton);
			m_ButtonDict.Add(RaimButton.Text, RaimButton);
			m_ButtonDict.Add(ChartsButton.Text, ChartsButton);
			m_ButtonDict.Add(SATButton.Text, SATButton);
			m_infoScroll = view.FindViewById<ScrollView>(Resource.Id.terminalScrollView);
			m_mapView = (MapView)view.FindViewById(Resource.Id.terminalMapView);
			// MapView needs its lifecycle forwarded by hand: OnCreate here, then OnResume, OnPause
			// and OnDestroy in the matching overrides.
			m_mapView.OnCreate(savedInstanceState);
			m_mapView.GetMapAsync(this);

			m_terminalScreen = view.FindViewById<FrameLayout>(Resource.Id.terminalScreen);
			m_pdfView = new MuPDFReaderView(Activity);
			pdfView = new ImageView(Activity);
			m_backgroundLayer = new ImageView(Activity.BaseContext);
			m_backgroundLayer.SetBackgroundColor(Color.Black);
			//intialise mapView for use
			try
			{
				MapsInitializer.Initialize(Activity);
			}
			catch (Exception e)
			{
				Utils.Log("Error intializing Google SatMap: " + e.Message, "info");
			}

			//set buttons and in relation to the last opened tab
			setButtons();
			// An empty stored setting falls back to "Comms", which must equal the comms button's
			// label for the lookup below.
			if (m_currentButton.Equals(""))
			{
				m_currentButton = "Comms";
			}
			// This only highlights the button and shows or hides the map; the tab's content loads
			// when populateView clicks it.
			selectButton(m_ButtonDict[m_currentButton]);

			// The handler is attached on every view creation and detached when the view is
			// destroyed. NOTAM ids arrive with '_' in place of '/', because '/' cannot appear in a
			// Firebase key, so the key is mapped back before the layout lookup.
			m_notamReadHandler = (notam, read) =>
			{
				var key = notam.Replace('_', '/');
				if (m_NotamLayoutDict.ContainsKey(key))
				{
					var notamNameTextView = m_NotamLayoutDict[key].FindViewById<TextView>(Resource.Id.notamNameTextView);
					if (notamNameTextView != null)
					{
						Activity.RunOnUiThread(() =>
						{
							notamNameTextView.SetSingleLine(read);
						});
					}
				}
			};
			// A new handler is attached on every view creation; OnDestroyView removes this same
			// delegate instance so events stop reaching a destroyed view.
			NotamReadManager.GetInstance().OnNotamReadStateChanged += m_notamReadHandler;
			return view;
		}

		public override void OnDestroyView()
		{
			NotamReadManager.GetInstance().OnNotamReadStateChanged -= m_notamReadHandler;
			base.OnDestroyView();
		}

		public override void OnHiddenChanged(bool hidden)
		{
			base.OnHiddenChanged(hidden);
			if (!hidden)
			{
				// Reloads when the fragment becomes visible, because the last opened object may
				// have changed while hidden.
				TerminalDetails.RemoveAllViews();
				populateView();
			}
		}

		public override void OnPause()
		{
			base.OnPause();
			m_mapView.OnPause();
		}

		public override void OnResume()
		{
			base.OnResume();
			m_mapView.OnResume();

			// populateView is not awaited: it runs up to its first await and the rest finishes
			// later.
			TerminalDetails.RemoveAllViews();
			populateView();
		}

		public override void OnDestroy()
		{
			// Stores the tab for the next fresh creation, which has no bundle.
			Utils.saveSetting("TerminalTabSelectedButton", m_currentButton);
			m_mapView.OnDestroy();
			base.OnDestroy();
		}

		public void OnBackPressed()
		{
			HidePdfView();
		}

		private void HidePdfView()
		{
			// Removes the reader and its background; the close button is removed only if showPDF
			// has created one.
			m_terminalScreen.RemoveView(m_pdfView);
			m_terminalScreen.RemoveView(m_backgroundLayer);
			m_pdfView.Dispose();

			if (m_pdfCloseButton != null)
			{
				m_terminalScreen.RemoveView(m_pdfCloseButton);
				m_pdfCloseButton.Dispose();
			}
		}

		/// <summary>
		/// Select the specified button.
		/// </summary>
		/// <param name="button">Terminal button.</param>
		private void selectButton(Button button)
		{
			//unselect the last button
			if (m_currentButton != null)
			{
				// Clears the highlight of the previously selected tab, found by its stored label.
				m_ButtonDict[m_currentButton].Selected = false;
			}

			button.Selected = true;

			// The label stored here is the key used for later lookups and for saving the tab.
			m_currentButton = button.Text;

			//if the button is the map, switch to the map view
			if (button.Equals(SATButton))
			{
				// The map tab shows the MapView; every other tab sets it Gone so it takes no
				// space.
				m_mapView.Visibility = ViewStates.Visible;
				return;
			}
			m_mapView.Visibility = ViewStates.Gone;
		}

		private void setButtons()
		{
			//switch between terminal tab button views
			CommButton.Click += delegate
			{
				// Each handler reads the last opened object from DatabaseManager rather than
				// m_currentNDO. Comms and charts pass its Id as a string; weather and RAIM pass
				// ID.
				selectButton(CommButton);

				NavDataObject ndo = DatabaseManager.GetLastNavDataObject();
				getComms(ndo.Id.ToString());
			};

			MetButton.Click += async delegate
			{
				selectButton(MetButton);
				NavDataObject ndo = DatabaseManager.GetLastNavDataObject();

				await showAirfieldMETInformation(ndo.ID);
			};

			NOTAMButton.Click += delegate
			{
				selectButton(NOTAMButton);

				NavDataObject ndo = DatabaseManager.GetLastNavDataObject();
				showNotams(ndo);
			};

			SATButton.Click += delegate
			{
				//set camera to last location
				NavDataObject ndo = DatabaseManager.GetLastNavDataObject();
				// Centres the satellite map on the object at zoom 15; this needs m_satMap, which
				// OnMapReady sets.
				CameraUpdate cameraUpdate = CameraUpdateFactory.NewLatLngZoom(new LatLng(ndo.latitude, ndo.longitude), 15);
				m_satMap.AnimateCamera(cameraUpdate);

				selectButton(SATButton);
			};

			RaimButton.Click += async delegate
			{
				selectButton(RaimButton);

				NavDataObject ndo = DatabaseManager.GetLastNavDataObject();
				await showAirfieldRAIMInformation(ndo.ID);
			};

			ChartsButton.Click += async delegate
			{
				selectButton(ChartsButton);
				NavDataObject ndo = DatabaseManager.GetLastNavDataObject();
				await getCharts(ndo.Id.ToString());
			};
		}

		/// <summary>
		/// With no argument the last opened object is shown. Passing an object with a different ID
		/// than the current one closes any open chart first.
		/// </summary>
		public async Task populateView(NavDataObject ndo = null)
		{
			if (ndo == null)
			{
				//this gets the last navDataObject that was opened
				m_currentNDO = DatabaseManager.GetLastNavDataObject();
			}
			else
			{
				//if we are loading a different NDO, hide the pdf view
				if (!m_currentNDO.ID.Equals(ndo.ID))
				{
					HidePdfView();
				}
				m_currentNDO = ndo;
			}

			// With no stored object, a fixed default identifier is loaded for the first enabled
			// region setting, checked in the order AU, NZ, US.
			if (m_currentNDO == null)
			{	
				//otherwise if there is nothing from the database
				//default to showing an airfield of the enabled region
				try
				{
					if (Utils.getBoolSetting("showausdata", false))
					{
						m_currentNDO = await new NavDataHelper(NavDataDBHelper.Instance).GetNavDataObject("YMMB", null);
					}
					else if (Utils.getBoolSetting("shownzdata", false))
					{
						m_currentNDO = await new NavDataHelper(NavDataDBHelper.Instance).GetNavDataObject("NZWF", null);
					}
					else if (Utils.getBoolSetting("showusdata", false))
					{
						m_currentNDO = await new NavDataHelper(NavDataDBHelper.Instance).GetNavDataObject("KAPA", null);
					}
				}
				catch (Exception e)
				{
					// A failed lookup is reported and m_currentNDO stays null, so the check below
					// shows the error toast.
					FirebaseCrash.Report(e);
				}
			}

			if (m_currentNDO == null)
			{
				// Returns without touching the labels or tabs, so the previous content stays on
				// screen.
				Toast.MakeText(Activity.BaseContext, "Error, could not load page", ToastLength.Long).Show();
				return;
			}

			DatabaseManager.SaveNavDataObject(m_currentNDO);
			m_airportDBRef = FireBaseDatabaseManager.GetInstance().getDB().GetReference("Airport").Child(m_currentNDO.identifier);
			// KeepSynced keeps this node in Firebase's local cache, so the tabs' single value
			// reads can be answered from it.
			m_airportDBRef.KeepSynced(true);
			setViewStates(ViewStates.Visible);

			Twilight2 twilight2 = new Twilight2();
			// Civil twilight start and end for today's local date at the object's position, shown
			// as HH:mm with a UTC label.
			SunAndMoonData sunAndMoonData = twilight2.GetData(DateTime.Now.Date, m_currentNDO.latitude, m_currentNDO.longitude, 0);
			DateTime BOD = sunAndMoonData.CivilTwilightStart;
			DateTime EOD = sunAndMoonData.CivilTwilightEnd;

			string altitudeString = "";
			//get elevation
			switch (m_currentNDO)
			{
				case TerminalDatabaseModel tempModel:
					altitudeString = string.Format("{0}ft MSL", tempModel.altitude);
					break;
				case NavAidDatabaseModel navAidDatabaseModel:
				{
					altitudeString = navAidDatabaseModel.frequency;
					break;
				}
			}

			//Update info section UI thread
			Activity.RunOnUiThread(() =>
			{
				IdentifierLabel.Text = m_currentNDO.identifier;
				NameLabel.Text = m_currentNDO.name;
				AltitudeLabel.Text = altitudeString;
				UpdateCoordinateLabels(m_currentNDO.latitude, "lat");
				UpdateCoordinateLabels(m_currentNDO.longitude, "long");
				SunriseLabel.Text = string.Format("BOD: {0} UTC / EOD: {1} UTC", BOD.ToString("HH:mm"), EOD.ToString("HH:mm"));
			});

			// Runs the selected tab's Click handler, which reloads that tab for the new object;
			// every refresh reloads the active tab this way.
			m_ButtonDict[m_currentButton].PerformClick();
		}

		//checks value to determine if its latitude or longitude and N/E/S/W. then draws teh labels
		private void UpdateCoordinateLabels(float value, string type)
		{
			//the "integer" part; the degrees
			int degrees = (int)value;
			//the "non integer" part; obtained by subtracting the degrees and multiplying by 60 to obtain the remaining minute.
			double minutes = (System.Convert.ToDouble(value) - System.Convert.ToDouble(degrees))*60.0;

			// The hemisphere is chosen from the value's sign, so -0.5, whose degrees truncate to 0,
			// is labelled S or W.
			if (value < 0)
			{
				if (type.Equals("lat"))
				{
					LatLabel.Text = string.Format("{0}' {1:00.000}\" S", System.Math.Abs(degrees), System.Math.Abs(System.Math.Round(minutes, 3)));
				}
				else if (type.Equals("long"))
				{
					LongLabel.Text = string.Format("{0}' {1:00.000}\" W", System.Math.Abs(degrees), System.Math.Abs(System.Math.Round(minutes, 3)));
				}
			}
			else if (value >= 0)
			{
				if (type.Equals("lat"))
				{
					LatLabel.Text = string.Format("{0}' {1:00.000}\" N", System.Math.Abs(degrees), System.Math.Abs(System.Math.Round(minutes, 3)));
				}
				else if (type.Equals("long"))
				{
					LongLabel.Text = string.Format("{0}' {1:00.000}\" E", System.Math.Abs(degrees), System.Math.Abs(System.Math.Round(minutes, 3)));
				}
			}
		}

		private void setViewStates(ViewStates state)
		{
			// SunriseLabel is not included and keeps whatever visibility the layout gives it.
			IdentifierLabel.Visibility = state;
			NameLabel.Visibility = state;
			AltitudeLabel.Visibility = state;
			LongLabel.Visibility = state;
			LatLabel.Visibility = state;
		}

		private void getComms(string airportId)
		{
			TerminalDetails.RemoveAllViews();
			progressBar.Visibility = ViewStates.Visible;
			// Comms are read synchronously from the local database, so the bar is visible only
			// while the rows are built.
			showComms(DatabaseManager.GetTerminalComms(airportId));
		}

		//populate toAdd with all the comms one-by-one
		private void showComms(List<TerminalCommsDatabaseModel> comms)
		{
			int count = 0;
			foreach (var c in comms)
			{
				LinearLayout toAdd = (LinearLayout)((LayoutInflater)Activity.GetSystemService(Context.LayoutInflaterService)).Inflate(Resource.Layout.terminal_tab_comms, null);
				// Shades every second row (count 1, 3, ...) to alternate row colours.
				if (count % 2 == 1)
				{
					toAdd.SetBackgroundColor(new Color(ContextCompat.GetColor(Activity, Resource.Color.backgroundColor)));
				}
				float freq = 0F;
			
				// A value that cannot be parsed leaves freq at 0, which lands in the first branch.
				float.TryParse(c.frequency, out freq);
				string freqString = "";

				// Values below 500 get three decimals, e.g. 118.1 gives "118.100". Values from 500
				// up to 100000 are whole numbers, e.g. 2800 gives "2800". Larger values are taken
				// as a phone number: the raw string is prefixed with "0" and tapping the title
				// dials it. Exactly 100000 matches no branch and shows an empty frequency.
				if (freq < 200)
				{
					freqString = freq.ToString("##.000");
				}
				else if (freq < 500)
				{
					freqString = freq.ToString("##.000");
				}
				else if (freq < 100000)
				{
					freqString = freq.ToString("##");
				}
				else if (freq > 100000)
				{
					freqString = "0" + c.frequency;
					toAdd.FindViewById<TextView>(Resource.Id.terminalCommTitle).Click += delegate(object sender, EventArgs args)
					{
						var uri = Android.Net.Uri.Parse("tel:" + freqString);
						var dialer = new Intent(Intent.ActionDial, uri);

						//quick catch since if there is no dialer, exeption
						try
						{
							if (dialer != null)
							{
								StartActivity(dialer);
							}
						}
						catch (Exception exception)
						{
							Utils.Log($"Error getting dialer: {exception.Message}", "info");
							Toast.MakeText(Activity.BaseContext, "No Dialer found...", ToastLength.Long).Show();
						}
					};
					// Set before the frequency text is assigned below, since auto-linking is
					// applied when the text is set.
					toAdd.FindViewById<TextView>(Resource.Id.terminalCommFrequency).AutoLinkMask = (MatchOptions)15;
				}

				toAdd.FindViewById<TextView>(Resource.Id.terminalCommTitle).Text = c.type;
				toAdd.FindViewById<TextView>(Resource.Id.terminalCommDescription).Text = c.description;
				toAdd.FindViewById<TextView>(Resource.Id.terminalCommFrequency).Text = freqString;

				TerminalDetails.AddView(toAdd);
				count++;
			}
			progressBar.Visibility = ViewStates.Invisible;
		}

		private void showNotams(NavDataObject ndo)
		{
			progressBar.Visibility = ViewStates.Visible;
			
			TerminalDetails.RemoveAllViews();
			m_NotamLayoutDict.Clear();
			//Will run some FireBase database callbacks so that the Utils.Downloadfile method doesnt get blocked

			m_airportDBRef.AddListenerForSingleValueEvent(new NotamExtractor(notams =>
			{
				foreach (Notam notam in notams)
				{
					showNotam(ndo, notam);
				}
			}));
			progressBar.Visibility = ViewStates.Gone;
		}

		/// <summary>
		/// Shows the airfield METF information.
		/// </summary>
		/// <param name="ID">I.</param>
		private async Task showAirfieldMETInformation(int ID)
		{
			NavDataObject ndo = DatabaseManager.GetNavDataObject(ID, WaypointType.Airport);

			//clear the view of everything
			TerminalDetails.RemoveAllViews();
			// Clearing the NOTAM map here keeps the read-state handler from touching rows that are
			// no longer on screen.
			m_NotamLayoutDict.Clear();
			if (ndo == null)
			{
				return;
			}
			progressBar.Visibility = ViewStates.Visible;

			LayoutInflater inflater = (LayoutInflater)Activity.GetSystemService(Context.LayoutInflaterService);
			ScrollView metLayout = (ScrollView)inflater.Inflate(Resource.Layout.terminal_tab_weather, null);

			// Three independent single reads on the same airport node fill one inflated layout. It
			// is added to the details area at once and filled in as each answer arrives; a null
			// result leaves its part unchanged.
			m_airportDBRef.AddListenerForSingleValueEvent(new MetarExtractor(metar =>
			{
				if (metar == null)
				{
					return;
				}
				metLayout.FindViewById<TextView>(Resource.Id.terminalTAFWeatherText).Text = metar.text;

				var issueTime = metLayout.FindViewById<TextView>(Resource.Id.terminalTAFWeatherIssueDate);
				var timeSinceIssueTime = metLayout.FindViewById<TextView>(Resource.Id.terminalTAFWeatherTimeSinceIssue);

				issueTime.Text = $"ISSUED: {metar.time.ToString("yyyy-MM-dd HH:mm")} UTC";
				var timeFromIssue = new TimeSpan();
				// Times are compared against UTC. An issue time in the future keeps a zero span
				// and shows "0 Minutes".
				if (metar.time < DateTime.UtcNow)
				{
					timeFromIssue = DateTime.UtcNow.Subtract(metar.time);
				}

				// The whole hours are shown, so an age of 1 day 3 hours displays as "27 Hours".
				if (timeFromIssue.TotalHours >= 1)
				{
					timeSinceIssueTime.Text = $"Time Since Issue: {(int)timeFromIssue.TotalHours} Hours {timeFromIssue.Minutes} Minutes";
				}
				else
				{
					timeSinceIssueTime.Text = $"Time Since Issue: {timeFromIssue.Minutes} Minutes";
				}
			}));

			m_airportDBRef.AddListenerForSingleValueEvent(new AtisExtractor(atis =>
			{
				if (atis == null)
				{
					return;
				}
				//change view to look like atis
				var titleView = metLayout.FindViewById<TextView>(Resource.Id.terminalWeatherTitle);
				var issueDate = metLayout.FindViewById<TextView>(Resource.Id.terminalWeatherIssueDate);

				titleView.Text = "METAR / ATIS";
				issueDate.Text = "RAW METAR / ATIS";

				var detailsView = metLayout.FindViewById<TextView>(Resource.Id.terminalTAFWeatherText);
				// The ATIS text is appended, after a blank line, to the same view the METAR text
				// fills, and the headings are retitled to cover both.
				detailsView.Text += "\n\n" + atis.text;
			}));

			m_airportDBRef.AddListenerForSingleValueEvent(new TafExtractor(taf =>
			{
				if (taf == null)
				{
					return;
				}
				metLayout.FindViewById<TextView>(Resource.Id.metarTextView).Text = taf.text;
				TextView issueTime = metLayout.FindViewById<TextView>(Resource.Id.metarIssueDateView);
				TextView timeSinceIssueTime = metLayout.FindViewById<TextView>(Resource.Id.metarTimeSinceView);
				
				issueTime.Text = $"ISSUED: {taf.time.ToString("yyyy-MM-dd HH:mm")} UTC";
				// Same age rule as the METAR: e.g. a TAF issued 45 minutes ago shows "Time Since
				// Issue: 45 Minutes".
				var timespan = new TimeSpan();
				if (taf.time < DateTime.UtcNow)
				{
					timespan = DateTime.UtcNow.Subtract(taf.time);
				}

				if (timespan.TotalHours >= 1)
				{
					timeSinceIssueTime.Text = $"Time Since Issue: {(int)timespan.TotalHours} Hours {timespan.Minutes} Minutes";
				}
				else
				{
					timeSinceIssueTime.Text = $"Time Since Issue: {timespan.Minutes} Minutes";
				}
			}));

			TerminalDetails.AddView(metLayout);

			progressBar.Visibility = ViewStates.Invisible;
		}

		private async Task showAirfieldRAIMInformation(int ID)
		{
			//clear the view of everything
			TerminalDetails.RemoveAllViews();

			NavDataObject ndo = DatabaseManager.GetNavDataObject(ID, WaypointType.Airport);
			if (ndo == null)
			{
				return;
			}

			LayoutInflater inflater = (LayoutInflater)Activity.GetSystemService(Context.LayoutInflaterService);
			ScrollView RAIM_layout = (ScrollView)inflater.Inflate(Resource.Layout.terminal_tab_raim, null);

			TerminalWeatherDatabaseModel terminalWeatherDatabaseModel = null;
			var db = SettingsDBHelper.Instance;
			// Locks the shared settings connection while the cached RAIM row with the latest
			// expiry for this identifier is read.
			lock (db)
			{
				terminalWeatherDatabaseModel = SettingsDBHelper.Instance
					.Table<TerminalWeatherDatabaseModel>().Where(v => v.terminal.Equals(ndo.identifier))
					.Where(v => v.type.Equals("RAIM")).OrderByDescending(v => v.expiry).FirstOrDefault();
			}
			//first fill the view with the database forecast
			if (terminalWeatherDatabaseModel != null)
			{
				// The cached forecast is shown first, so it stays visible when offline.
				RAIM_layout.FindViewById<TextView>(Resource.Id.terminalCommTitle).Text = terminalWeatherDatabaseModel.details;
				TerminalDetails.AddView(RAIM_layout);
			}

			// When online, the server forecast replaces the cached view; when offline, the cached
			// view stays and a toast explains why.
			if (CrossConnectivity.Current.IsConnected)
			{
				//get the forecast from the server (populates the database if forecast is retrieved)
				TerminalWeatherDatabaseModel raim = await DatabaseManager.GetTerminalRAIM(ndo);
				//finall fill with the corrent forecast if the connection is available
				TerminalDetails.RemoveAllViews();
				RAIM_layout.FindViewById<TextView>(Resource.Id.terminalCommTitle).Text = raim.details;
				TerminalDetails.AddView(RAIM_layout);
			}
			else
			{
				Toast.MakeText(Activity.BaseContext, "Could not connect to server, please check your internet connection", ToastLength.Long).Show();
			}
		}

		private void showNotam(NavDataObject ndo, Notam notam)
		{
			Utils.Log("showing Notam with id: " + notam.notam, "info");

			LinearLayout notamVw = (LinearLayout)((LayoutInflater)Activity.GetSystemService(Context.LayoutInflaterService)).Inflate(Resource.Layout.terminal_tab_notam, null);

			LinearLayout notamBackground = (LinearLayout)notamVw.FindViewById(Resource.Id.notamLayout);
			TextView newNotam = (TextView)notamVw.FindViewById(Resource.Id.newNotamTextView);
			var oldNotam = notamVw.FindViewById(Resource.Id.oldNotamTextView);
			TextView notamNameTextView = notamVw.FindViewById<TextView>(Resource.Id.notamNameTextViewOriginal);
			// This body view carries the notamNameTextView id that the read-state handler looks
			// up, so marking a NOTAM read collapses its text to one line.
			TextView notamBody = notamVw.FindViewById<TextView>(Resource.Id.notamNameTextView);

			newNotam.Visibility = ViewStates.Gone;

			DatabaseReference notamReadRef = null;
			var firebaseManager = FireBaseDatabaseManager.GetInstance();
			if (firebaseManager.user != null)
			{
				// Listens on the user's parent node for this identifier, so NotamReadManager
				// receives read-state changes for every NOTAM of this airport; signed-out users
				// get no read tracking.
				notamReadRef = firebaseManager.getDB().GetReference($"/users/{firebaseManager.user.Uid}/notams/{ndo.identifier}").Child(notam.notam.Replace('/', '_'));
				notamReadRef.Parent.AddChildEventListener(NotamReadManager.GetInstance());
			}
			else
			{
				newNotam.Visibility = ViewStates.Gone;
			}

			// New rows are appended; a NOTAM already shown is removed and its replacement inserted
			// at the old position, keeping list order stable.
			var notamViewIndex = TerminalDetails.ChildCount;
			if (m_NotamLayoutDict.ContainsKey(notam.notam))
			{
				notamViewIndex = TerminalDetails.IndexOfChild(m_NotamLayoutDict[notam.notam]);
				TerminalDetails.RemoveView(m_NotamLayoutDict[notam.notam]);
				m_NotamLayoutDict.Remove(notam.notam);
				if (notamReadRef != null)
				{
					notamReadRef.RemoveEventListener(NotamReadManager.GetInstance());
				}
			}

			var notamAge = new TimeSpan();
			if (notam.created < DateTime.UtcNow)
			{
				notamAge = DateTime.UtcNow.Subtract(notam.created);
			}
			// NOTAMs older than 14 days hide the old marker view. Those created under 2 hours ago,
			// or with a future creation time (age zero), get the highlight background.
			if (notamAge > TimeSpan.FromDays(14))
			{
				oldNotam.Visibility = ViewStates.Gone;
			}
			if (notamAge < TimeSpan.FromHours(2))
			{
				notamBackground.SetBackgroundColor(new Color(ContextCompat.GetColor(Context, Resource.Color.trafficColorUnknown)));
			}

			notamVw.FindViewById<TextView>(Resource.Id.notamNameTextViewOriginal).Text = notam.notam;
			notamNameTextView.Text = notam.notam;
			//set notam description
			notamBody.Text = notam.text;
			// Registered by its '/' id so the read-state handler, which maps '_' back to '/', can
			// find this row.
			m_NotamLayoutDict.Add(notam.notam, notamVw);
			TerminalDetails.AddView(notamVw, notamViewIndex);
		}

		//show charts with the number of charts from airportChartList
		private void showCharts(string airportId, List<DAPChartDatabaseModel> chartList)
		{
			int count = 0;
			foreach (var chart in chartList)
			{
				var itemName = chart.name + " : " + chart.chartType;
				var toAdd = (LinearLayout)((LayoutInflater)Activity.GetSystemService(Context.LayoutInflaterService)).Inflate(Resource.Layout.terminal_tab_charts, null);
				// Shades every second chart row, as the comms list does.
				if (count % 2 == 1)
				{
					toAdd.SetBackgroundColor(new Color(ContextCompat.GetColor(Activity, Resource.Color.chartRowColor)));
				}

				toAdd.FindViewById<TextView>(Resource.Id.terminalCommTitle).SetTextSize(Android.Util.ComplexUnitType.Sp, 22f);
				toAdd.FindViewById<TextView>(Resource.Id.terminalCommTitle).Text = itemName;
				chart.url = chart.url.Trim();
				if (!chart.url.StartsWith("http://") && !chart.url.StartsWith("https://"))
				{
					chart.url = chart.url.Insert(0, "http://");
				}

				// An empty path means the chart has not been downloaded; any other value marks the
				// row "Saved" and opens that file on tap.
				string filePath = DatabaseManager.GetDownloadPath(chart.url);
				
				//if it has already been downloaded.
				if (!filePath.Equals(""))
				{
					toAdd.FindViewById<TextView>(Resource.Id.terminalChartDownloaded).Background = this.Resources.GetDrawable(Resource.Drawable.completed_button);
					toAdd.FindViewById<TextView>(Resource.Id.terminalChartDownloaded).Text = "Saved";
				}

				// filePath is captured per row and updated by the handler. A file that fails to
				// open resets it to empty, so the next tap downloads it again.
				toAdd.Click += async delegate
				{
					progressBar.Visibility = ViewStates.Visible;

					//show the pdf url is set
					if (!filePath.Equals(""))
					{
						if (!showPDF(filePath))
						{
							//if it could not display the pdf, reset the filePath to empty
							filePath = "";
						}
					}
					//otherwise get the file from the url via the DatabaseModel
					else
					{
						filePath = Utils.GetLocalDirName(chart.url, DownloadType.Dap);

						try
						{
							Directory.CreateDirectory(filePath);
						}
						catch (Exception exception)
						{
							Utils.Log("Couldnt create directory: "+filePath,"info");
							Utils.Log("TerminalTab Exception : " + exception, "error");
							FirebaseCrash.Report(exception);
							return;
						}

						if (CrossConnectivity.Current.IsConnected)
						{
							progressBar.Visibility = ViewStates.Visible;
							try
							{

								string stagePath = Utils.GetLocalFilename(chart.url, DownloadType.Dap);
								// The download runs on a background task so the UI thread is not
								// blocked while waiting.
								await Task.Factory.StartNew(() => Utils.DownloadFile(chart.url, stagePath));

								// The download is recorded in DownloadsDBHelper only if the file
								// then opens, under a lock on the shared helper.
								if (showPDF(Utils.GetLocalFilename(chart.url, DownloadType.Dap)))
								{
									lock (DownloadsDBHelper.Instance)
									{
										var db = new DownloadDBModel
										{
											url = chart.url,
											path = stagePath
										};

										DownloadsDBHelper.Instance.Insert(db);
									}
								}
								else
								{
									Toast.MakeText(Activity.BaseContext, "Could not download file, please try again later.", ToastLength.Long).Show();
									progressBar.Visibility = ViewStates.Invisible;
								}

								// Rebuilds the chart list without awaiting it, so a newly saved
								// chart shows "Saved".
								getCharts(airportId);

							}
							catch (Exception e)
							{
								Utils.Log("Error: " + e, "error");
								FirebaseCrash.Report(e);
								Toast.MakeText(Activity.BaseContext, "Could not download file, please try again later.", ToastLength.Long).Show();
								progressBar.Visibility = ViewStates.Invisible;
								return;
							}
							selectButton(ChartsButton);
						}
						else
						{
							progressBar.Visibility = ViewStates.Invisible;
							Toast.MakeText(Activity.BaseContext, "This file hasn't been downloaded to your device yet. Please check your network connection and try again later.", ToastLength.Long).Show();
						}

						progressBar.Visibility = ViewStates.Invisible;
					}
				};
				count++;
				TerminalDetails.AddView(toAdd);
			}
		}

		private async Task getCharts(string airportId)
		{
			TerminalDetails.RemoveAllViews();
			//get the navDataObject from the searched ID

			List<DAPChartDatabaseModel> chartsList = await DatabaseManager.GetTerminalDAPS(airportId);
			// Shows the DAP charts first. AIP-SUP entries whose seq_id equals the airport's
			// identifier are appended later by a second showCharts call, which does not clear the
			// list and restarts its row shading.
			showCharts(airportId, chartsList);

			SQLite.SQLiteConnection sqliteConnection = DatabaseManager.GetCurrentDBConnection();
			// The connection is disposed after the airport query; the Firebase callback only uses
			// the captured airport, not the connection.
			using (sqliteConnection)
			{
				var airport = sqliteConnection.Table<TerminalDatabaseModel>().Where(v => v.Id.Equals(airportId)).FirstOrDefault();
				if (airport != null)
				{
					List<DAPChartDatabaseModel> supList = new List<DAPChartDatabaseModel>();
					var dbRef = FireBaseDatabaseManager.GetInstance().getDB().GetReference("AIP-SUP");
					dbRef.KeepSynced(true);
					dbRef.AddListenerForSingleValueEvent(new AipSUPExtractor(list =>
					{
						foreach (var model in list)
						{
							if (model.seq_id.Equals(airport.identifier))
							{
								var chart = new DAPChartDatabaseModel();
								chart.name = model.title;
								chart.url = model.url;
								supList.Add(chart);
							}
						}

						this.showCharts(airportId, supList);
					}));
				}
			}

			progressBar.Visibility = ViewStates.Invisible;
		}

		//shows PDF in a FrameLayout
		private bool showPDF(string uri)
		{
			Utils.Log("Trying to open: "+uri, "info");
			//try to open the file with MuPDF
			try
			{
				// Opening the file comes first, so a file MuPDF cannot open throws before any
				// layer is added and the method returns false.
				MuPDFCore muPdfCore = new MuPDFCore(Activity, uri);

				m_terminalScreen.RemoveView(m_pdfView);
				m_terminalScreen.AddView(m_backgroundLayer);

				m_pdfView = new MuPDFReaderView(this.Activity);
				m_pdfView.SetAdapter(new MuPDFPageAdapter(Activity.ApplicationContext, (IFilePickerSupport)null, muPdfCore));
				muPdfCore.GetOutline();
				muPdfCore.CountPages();
				m_pdfView.MoveToNext();
				// Layers go on in order: black background, then the reader, then the close button
				// at the bottom right, brought to the front so it stays above the reader.
				m_terminalScreen.AddView(m_pdfView, new FrameLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.MatchParent));

				m_pdfCloseButton = new TextView(Activity);
				m_pdfCloseButton.Text = "Close";
				m_pdfCloseButton.Background = this.Resources.GetDrawable(Resource.Drawable.NotamCloseButton);
				m_pdfCloseButton.SetTextSize(Android.Util.ComplexUnitType.Sp, 18f);
				m_pdfCloseButton.SetTextColor(Color.White);
				m_pdfCloseButton.Click += delegate
				{
					// Closing goes through OnBackPressed, so the button and the back key share
					// HidePdfView.
					OnBackPressed();
				};

				FrameLayout.LayoutParams layoutParams = new FrameLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent, GravityFlags.Right | GravityFlags.Bottom);
				layoutParams.SetMargins(5, 5, 5, 5);
				m_terminalScreen.AddView(m_pdfCloseButton, layoutParams);
				m_pdfCloseButton.BringToFront();
				progressBar.Visibility = ViewStates.Invisible;
				m_pdfCloseButton.Visibility = ViewStates.Visible;
			}
			catch (Exception e)
			{
				Utils.Log("Error: error opening PDF: " + e.Message, "error");
				FirebaseCrash.Report(e);
				// A false result lets the chart row reset its path and download the file again on
				// the next tap.
				return false;
			}

			return true;
		}
	}
}
