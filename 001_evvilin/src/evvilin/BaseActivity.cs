/*
 * Base for activities that share a toolbar setup. Each subclass supplies its layout through
 * LayoutResource. OnCreate inflates that layout and, if it has a top toolbar, installs it as the
 * support action bar with home/up enabled. The bottom toolbar is looked up without a null check,
 * so every layout given by LayoutResource needs a toolbar_bottom view.
 */
using Android.App;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Support.V7.App;
using SydeRo;
using Android.Content;
using Android.Locations;
using Android.Content.PM;
using Android.Net;
using System.Runtime;
using Android.Preferences;
using Android.Runtime;
using Android.Support.V4.App;

namespace evvilin
{
    public abstract class BaseActivity : AppCompatActivity
    {
        protected abstract int LayoutResource
        {
            get;
        }

        public Android.Support.V7.Widget.Toolbar Toolbar { get; set; }
        public Android.Support.V7.Widget.Toolbar ToolbarBottom { get; set; }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(LayoutResource);

            Toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            if (Toolbar != null)
            {
                SetSupportActionBar(Toolbar);
                SupportActionBar.SetDisplayHomeAsUpEnabled(true);
                SupportActionBar.SetHomeButtonEnabled(true);
            }

            ToolbarBottom = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar_bottom);
            ToolbarBottom.Title = null; //fixes bug that sets main title instead of empty to start with
        }

        protected int ActionBarIcon
        {
            set
            {
                // This only works after OnCreate has found a top toolbar; it goes straight to
                // Toolbar.
                Toolbar.SetNavigationIcon(value);
            }
        }


    }
}
