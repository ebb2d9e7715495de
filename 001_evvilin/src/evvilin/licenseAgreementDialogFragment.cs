/*
 * Shows the bundled license page in a non-cancelable dialog and records the user's agreement.
 * Tapping the agree button saves the userAgreedToLicenseAgreement setting as true, raises
 * OnUserAgreed and dismisses the dialog. Errors from loading the page are logged and reported to
 * Firebase Crash.
 */
using System;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Preferences;
using Android.Runtime;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using Firebase.Crash;

namespace evvilin
{
    public class licenseAgreementDialogFragment : DialogFragment
    {
        public delegate void agreedHandler();
        public event agreedHandler OnUserAgreed;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // With Cancelable false, the agree button is the only way to close the dialog.
            Cancelable = false;

            var activity = this.Activity;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.licenseagreement, container, false);
            WebView browser = view.FindViewById<WebView>(Resource.Id.license);
            Button button = view.FindViewById<Button>(Resource.Id.agreedButton);
            ProgressBar progress = view.FindViewById<ProgressBar>(Resource.Id.progressBar);
            // Together these settings fit the page to the view width while still allowing pinch
            // zoom.
            browser.Settings.LoadWithOverviewMode = true;
            browser.Settings.UseWideViewPort = true;
            browser.Settings.BuiltInZoomControls = true;

            try
            {
                browser.LoadUrl("file:///android_asset/license.htm");
            }
            catch (Exception ex)
            {
                SydeRo.Utils.Log("Error retrieving URL", "info");
                SydeRo.Utils.Log("settings Exception : " + ex, "info");
                FirebaseCrash.Report(ex);
            }

            // The spinner is hidden right after LoadUrl is called, not when the page finishes
            // loading, since LoadUrl returns without waiting for the load.
            progress.Visibility = ViewStates.Gone;

            button.Click += delegate {
                SydeRo.Utils.saveSetting("userAgreedToLicenseAgreement", true);
                if (OnUserAgreed != null)
                    OnUserAgreed();
                Dismiss();
            };

            return view;
        }
    }
}
