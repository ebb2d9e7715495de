/*
 * Shows a dialog where the user types a street address, geocodes it with the Android Geocoder and
 * reports the chosen result through the OnAddressFound event. The search button, or the keyboard's
 * search action, clears earlier results and runs findAddress. A missing geocoder or no match
 * leaves a message line in the results layout. A single match is reported at once and closes the
 * dialog, and several matches become tappable lines that each report their own address.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Android.App;
using Android.Content;
using Android.Gms.Common.Apis;
using Android.Gms.Location;
using Android.Locations;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.Content;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using SydeRo;
using Android.Util;

namespace evvilin
{
	public class FindStreetAddressFragment : DialogFragment
	{
		/// <summary>
		/// Subscribers receive the picked Address: either the lone geocoder result or the line the
		/// user tapped.
		/// </summary>
		public delegate void AddressFoundHandler (Address address);
		public event AddressFoundHandler OnAddressFound;

		EditText addressEditText;
		Button searchButton;
        LinearLayout scroll;

		public override void OnCreate (Bundle savedInstanceState)
		{
			base.OnCreate (savedInstanceState);
		}

		public override View OnCreateView (LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			var view = inflater.Inflate (Resource.Layout.find_address_dialog, container, false);

			addressEditText = view.FindViewById<EditText> (Resource.Id.addressEditText);
			searchButton = view.FindViewById<Button> (Resource.Id.searchButton);
			scroll = view.FindViewById<LinearLayout> (Resource.Id.scroll);

			// The keyboard's search key reuses the button's click handler, then hides the soft
			// keyboard.
			addressEditText.EditorAction += delegate(object sender, TextView.EditorActionEventArgs e) {
				if (e.ActionId == Android.Views.InputMethods.ImeAction.Search) {
					searchButton.PerformClick ();
					InputMethodManager inputManager = (InputMethodManager)Context.GetSystemService (Context.InputMethodService);
					inputManager.HideSoftInputFromWindow (addressEditText.WindowToken, 0);
				}
			};

			searchButton.Click += async delegate(object s, EventArgs a) {
				// Clearing first keeps results from earlier searches from piling up in the layout.
				scroll.RemoveAllViews ();
				await findAddress (addressEditText.Text);
			};

			return view;
		}

		public async Task findAddress (string addressStr)
		{
			if (!Geocoder.IsPresent) {
				var label = new TextView (Activity){ 
					Text = "GeoCoder not available",
                };
				label.SetTextSize(ComplexUnitType.Sp, 18);
                scroll.AddView (label);
				return;
			}

			var coder = new Geocoder (Activity);
			try {
				IList<Address> addresses = new List<Address>();
				// An empty text field skips the geocoder, so the list stays empty and the "No
				// Address found" line is shown; otherwise up to five matches are requested.
				if (!addressEditText.Text.Equals (""))
					addresses = await coder.GetFromLocationNameAsync (addressStr, 5);

				if (addresses.Count() == 0) {
					var label = new TextView (Activity){ 
						Text = "No Address found" 
					};
					label.SetTextSize(ComplexUnitType.Sp, 18);
                    scroll.AddView (label);
					return;
				} else if (addresses.Count == 1) {
					if (OnAddressFound != null)
						OnAddressFound (addresses [0]);
					Dismiss ();
					return;
				} else {
					foreach (var address in addresses) {
						var label = new TextView (Activity){ 
							Text = address.GetAddressLine(0)
						};
						label.SetTextSize(ComplexUnitType.Sp, 18);
                        // Each handler captures its own loop address, so tapping a line reports
                        // that line's result.
                        label.Click += delegate(object z, EventArgs b) {
							if (OnAddressFound != null)
								OnAddressFound (address);
							Dismiss ();
						};
                        scroll.AddView (label);
					}
					return;
				}
			} catch (Exception ex) {
				Utils.Log ("Error getting address: " + ex.Message, "info");
			}
		}
	}
}
