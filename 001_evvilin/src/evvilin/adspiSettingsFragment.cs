using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using SydeRo;

namespace evvilin
{
	/// <summary>
	/// Settings of the ADS-Pi traffic receiver: its address, saved as the setting the traffic
	/// feed connects to, and a button that connects.
	/// </summary>
	public class adspiSettingsFragment : Fragment
	{
		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			View view = inflater.Inflate(Resource.Layout.adspi_settings, container, false);
			EditText address = view.FindViewById<EditText>(Resource.Id.adspiIP);
			TextView status = view.FindViewById<TextView>(Resource.Id.adspiStatus);
			address.Text = Utils.getSetting("adspiIP");
			view.FindViewById<Button>(Resource.Id.adspiConnect).Click += delegate
			{
				Utils.saveSetting("adspiIP", address.Text);
				AdspiConnection.connect();
				Utils.saveSetting("AdsPiEnabled", true);
				status.Text = "Connecting to " + address.Text;
			};
			return view;
		}
	}
}
