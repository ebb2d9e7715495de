/*
 * Shows a menu of external device options inside settings. A choice either swaps a settings
 * fragment over the menu or, for the Bluetooth entry, launches DeviceListActivity and connects to
 * the address it returns. m_currentPage holds the tag of the inner fragment being shown and is
 * empty while the menu itself shows. This lets the parent ask whether Back should close this
 * screen or only the inner page.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Widget;
using Android.Graphics;
using Android.Text.Method;
using Android.Text;
using Android.Views;
using SydeRo;

namespace evvilin
{
	[Register("evvilin.externalDevicesFragment")]
	public class ExternalDevicesFragment : Fragment
	{

		ListView m_menuList;
		/// <summary>
		/// An empty string means the menu is on top; otherwise it holds the menu position used as
		/// the inner fragment's tag.
		/// </summary>
		string m_currentPage = "";
		string[] items;
		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			items = new string[] { "ADS-Pi", "Enigma (Bluetooth)" };
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			View view = inflater.Inflate(Resource.Layout.fragment_external_devices_list, container, false);

			FrameLayout frame = (FrameLayout)view.FindViewById(Resource.Id.frameLayout2);
			m_menuList = new ListView(Activity.BaseContext);
			m_menuList.Adapter = new ArrayAdapter<String>(Activity, Android.Resource.Layout.SimpleListItem1, items);
			m_menuList.ItemClick += (sender, e) =>
			{
				switchMenu(e.Position);
			};
			frame.AddView(m_menuList);
			return view;

		}

		private void switchMenu(int position)
		{
			Android.App.FragmentTransaction ft = FragmentManager.BeginTransaction();
			Android.App.Fragment newFragment;

            if (position == 0)
            {
                newFragment = new adspiSettingsFragment();
            }
            else if (position == 1)
            {
                // No fragment is swapped in for this entry and m_currentPage stays empty; the
                // chosen address arrives in OnActivityResult.
                StartActivityForResult(new Android.Content.Intent(Activity, typeof(DeviceListActivity)), Utils.REQUEST_CONNECT_DEVICE);
                return;
            }
            else
            {
                newFragment = new Android.App.Fragment();
            }
   
			// The position becomes the tag, for example "0", which OnBackPressed later finds
			// through m_currentPage.
			ft.Replace(Resource.Id.frameLayout2, newFragment, position.ToString());
			m_menuList.Visibility = ViewStates.Gone;
			ft.Commit();

			m_currentPage = position.ToString();
		}
		/// <summary>The Bluetooth device chosen: its traffic is read and shown.</summary>
		public override void OnActivityResult(int requestCode, Result resultCode, Android.Content.Intent data)
		{
			base.OnActivityResult(requestCode, resultCode, data);
			// A cancelled pick leaves the connection and the saved setting untouched.
			if (requestCode == Utils.REQUEST_CONNECT_DEVICE && resultCode == Result.Ok)
			{
				BluetoothConnection.connect(data.GetStringExtra(DeviceListActivity.EXTRA_DEVICE_ADDRESS));
				Utils.saveSetting("EnigmaEnabled", true);
			}
		}

		public bool isTopFragment()
		{
			return (m_currentPage.Equals("")); 
		}
		public void OnBackPressed()
		{
			Android.App.Fragment innerFragment = FragmentManager.FindFragmentByTag(m_currentPage);
			Android.App.FragmentTransaction ft = FragmentManager.BeginTransaction();
			if (innerFragment != null)
			{
				// The inner fragment is removed and the menu shown again, which returns to the
				// state isTopFragment reports as top.
				ft.Remove(innerFragment);
			}
			ft.Commit();

			m_menuList.Visibility = ViewStates.Visible;
			m_currentPage = "";
		}
	}
}
