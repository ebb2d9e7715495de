/*
 * Shows the licence page bundled with the app. It inflates the licence layout, hides the progress
 * bar, sets up its WebView to fit the page to the screen width with zoom controls, and loads
 * license.htm from the app's assets. Failures are logged through SydeRo.Utils.Log and reported to
 * Firebase Crash. If inflating or setup throws, the layout is inflated again through the supplied
 * inflater and returned without the WebView being set up.
 */
using System;
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Webkit;
using Android.Widget;


namespace evvilin
{
    [Register("evvilin.licenceFragment")]
    public class LicenceFragment : Fragment
    {
        private ProgressBar pb;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            try
            {
                View view = Activity.LayoutInflater.Inflate(Resource.Layout.licence, null);
                WebView webView = view.FindViewById<WebView>(Resource.Id.webView);
                pb = view.FindViewById<ProgressBar>(Resource.Id.progressBar1);
                pb.Visibility = ViewStates.Invisible;
                // LoadWithOverviewMode together with UseWideViewPort zooms out, so a wide page
                // fits the width of the view.
                webView.Settings.LoadWithOverviewMode = true;
                webView.Settings.UseWideViewPort = true;
                webView.Settings.BuiltInZoomControls = true;
                try
                {
                    webView.LoadUrl("file:///android_asset/license.htm");
                }
                catch (Exception e)
                {
                    SydeRo.Utils.Log("Error retrieving URL", "info");
                    SydeRo.Utils.Log("settings Exception : " + e, "info");
                    Firebase.Crash.FirebaseCrash.Report(e);
                }
                return view;
            }
            catch (Exception e)
            {
                SydeRo.Utils.Log("settings Exception, button license: " + e, "error");
                Firebase.Crash.FirebaseCrash.Report(e);
            }

            return inflater.Inflate(Resource.Layout.licence, container, false);
        }
    }
}
