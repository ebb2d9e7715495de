/*
 * Builds the about screen in code, without a layout file: a vertical LinearLayout holding one
 * black TextView that shows a title line with the installed package's version name, followed by
 * the about_description string resource.
 */
using System;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Net;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Java.IO;
using SydeRo;

namespace evvilin
{
    [Register("evvilin.aboutFragment")]
    public class AboutFragment : Fragment
    {

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            LinearLayout settings = new LinearLayout(Activity.BaseContext);
            // GetPackageInfo with flags 0 reads this app's own package entry, and VersionName is
            // the version name it was built with.
            string version = Activity.PackageManager.GetPackageInfo(Activity.PackageName, 0).VersionName;

            settings.Orientation = Android.Widget.Orientation.Vertical;

            TextView tv = new TextView(Activity.BaseContext);
            tv.SetTextColor(Android.Graphics.Color.Black);
            tv.Append("FentaDex Lite Version " + version + "\n\n");
            tv.Append(Resources.GetString(Resource.String.about_description));
            settings.AddView(tv);

            return settings;
        }
    }
}
