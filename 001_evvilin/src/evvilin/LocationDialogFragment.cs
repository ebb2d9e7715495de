/*
 * Presents a non-cancelable dialog of region check boxes (US, Australia, New Zealand, worldwide),
 * pre-ticks one from the device's last known location, and saves the choices as settings. A
 * GoogleApiClient for location services is built in OnCreateView and connected only if both
 * location permissions are granted. OnConnected then reads the fused last location and maps its
 * country code to a box, and OnDestroy disconnects the client. Saving calls back into the host
 * activity through ILocationDialogDismissListener.
 */
using Android.App;
using Android.Content;
using Android.Gms.Common.Apis;
using Android.Gms.Location;
using Android.Locations;
using Android.OS;
using Android.Preferences;
using Android.Runtime;
using Android.Support.V4.Content;
using Android.Views;
using Android.Widget;
using Android;
using Android.Content.PM;
using System.Threading.Tasks;

namespace evvilin
{
    public class LocationDialogFragment : DialogFragment, GoogleApiClient.IConnectionCallbacks, GoogleApiClient.IOnConnectionFailedListener
    {
        /// <summary>
        /// The host activity must implement this, because OnCreate casts the activity to it; any
        /// other host throws InvalidCastException there.
        /// </summary>
        public interface ILocationDialogDismissListener
        {
            void OnLocationDialogDismissListener();
        }

        private ILocationDialogDismissListener mCallback;

        private Location _currentLocation;
        private LocationRequest m_locRequest;     // options for the background location services
        private GoogleApiClient m_ApiClient;     // provides access to play services

        CheckBox usCheckBox;
        CheckBox ausCheckBox;
        CheckBox nzCheckBox;
        CheckBox wwwCheckBox;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Back presses and outside taps do not close the dialog; only a successful save does.
            Cancelable = false;
            var activity = this.Activity;
            mCallback = (ILocationDialogDismissListener)activity;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            SydeRo.Utils.Log("showing location dialog", "info");

            var view = inflater.Inflate (Resource.Layout.location_dialog, container, false);

            usCheckBox = view.FindViewById<CheckBox> (Resource.Id.usCheckBox);
            ausCheckBox = view.FindViewById<CheckBox> (Resource.Id.ausCheckBox);
			nzCheckBox = view.FindViewById<CheckBox> (Resource.Id.nzCheckBox);
            wwwCheckBox = view.FindViewById<CheckBox>(Resource.Id.wwwCheckBox);

            var button = view.FindViewById<Button> (Resource.Id.saveButton);

			m_ApiClient = new GoogleApiClient.Builder (Activity.BaseContext)
				.AddConnectionCallbacks (this)
				.AddOnConnectionFailedListener (this)
				.AddApi (LocationServices.API)
				.Build ();

			// Without both permissions the client never connects, OnConnected never runs and no
			// box is pre-ticked.
			if ( ContextCompat.CheckSelfPermission(Activity.BaseContext, Android.Manifest.Permission.AccessFineLocation) == (int)Permission.Granted &&
				ContextCompat.CheckSelfPermission(Activity.BaseContext, Android.Manifest.Permission.AccessCoarseLocation) == (int)Permission.Granted )
			{
				m_ApiClient.Connect();
			}

            button.Click += delegate {
                // Saving needs at least one of US, Australia or New Zealand ticked; the worldwide
                // box alone leaves the dialog open and saves nothing.
                if (usCheckBox.Checked || ausCheckBox.Checked || nzCheckBox.Checked)
				{
					SydeRo.Utils.saveSetting("showusdata", usCheckBox.Checked);
					SydeRo.Utils.saveSetting("showausdata", ausCheckBox.Checked);
					SydeRo.Utils.saveSetting("shownzdata", nzCheckBox.Checked);
                    SydeRo.Utils.saveSetting("showwwdata", wwwCheckBox.Checked);

                    // Disabling the button keeps a second tap from repeating the save and the
                    // callback before the dialog closes.
                    button.Enabled = false;
                    // The listener runs on a thread-pool thread, off the UI thread, and Dismiss
                    // does not wait for it to finish.
                    Task.Run(() =>
                    {
                        mCallback.OnLocationDialogDismissListener();
                    });
                    Dismiss();
                }
            };

			return view;
        }

        public override void OnDestroy()
        {
            // Pairs with the Connect call above; the client exists once OnCreateView has run.
            m_ApiClient.Disconnect();
            base.OnDestroy();
        }

        #region GoogleApiClient Methods
        /// <summary> GoogleApiClient method called when a google api connection is established. </summary>
        /// <param name="bundle">A bundle containing some misc stuff.</param>
        public void OnConnected(Bundle bundle)
		{
            // When the client exists, any country code other than US, AU or NZ ticks Australia,
            // and a null last location ticks nothing. The Australia default and the warning below
            // run only when the client is null.
            if (m_ApiClient != null)
            {
                if (LocationServices.FusedLocationApi != null)
                {
                    var location = LocationServices.FusedLocationApi.GetLastLocation(m_ApiClient);

                    if (location != null)
                    {
                        var pos = new SydeRo.GeoClass(location.Latitude, location.Longitude);
                        switch (pos.countryCode())
                        {
                            case "US":
                                usCheckBox.Checked = true;
                                break;
                            case "AU":
                                ausCheckBox.Checked = true;
                                break;
                            case "NZ":
                                nzCheckBox.Checked = true;
                                break;
                            default:
                                ausCheckBox.Checked = true;
                                break;
                        }
                    }
                }
                return;
            }
            ausCheckBox.Checked = true;
            SydeRo.Utils.Log("Location client connected but no location", "warning");
        }

        public void OnDisconnected()
		{
		}

		public void OnConnectionFailed(Android.Gms.Common.ConnectionResult result)
		{
		}

		public void OnConnectionSuspended(int i)
		{
		}
		#endregion
	}
}
