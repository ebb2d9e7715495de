/*
 * Launcher activity that immediately starts MainActivity and finishes itself, so Back from
 * MainActivity does not return here.
 */
using Android.App;
using Android.Content;
using Android.OS;

namespace evvilin
{
	[Activity (Label = "SplashActivity", MainLauncher = true)]
	public class SplashActivity : Activity
	{
		protected override void OnCreate (Bundle savedInstanceState)
		{
			base.OnCreate (savedInstanceState);
            StartActivity(new Intent(this, typeof(MainActivity)));
			Finish ();
        }
    }
}
