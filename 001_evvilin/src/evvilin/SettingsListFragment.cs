/*
 * Builds the settings menu and shows the chosen page beside it when the layout has a details pane,
 * or in place of it otherwise. Each page's fragment is tagged with its menu title. m_currentPage
 * keeps that title so a Back press can find the page again. For the external devices page, Back
 * goes to that fragment first until it reports its own menu is on top. The last menu entry opens
 * an email chooser instead of a page.
 */
using System;
using Android.App;
using Android.OS;
using Android.Content;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;

namespace evvilin
{
	public class SettingsListFragment : Fragment
	{
		private IOnItemSelectedListener m_Callback;
		String[] itemsArray = { "User Settings", "License", "External Devices", "About", "Contact Us" };
		ListView m_menuList;
		/// <summary>
		/// True when the inflated layout has a details container, meaning the two-pane layout.
		/// </summary>
		bool m_dualpane;
		string m_currentPage;

		public interface IOnItemSelectedListener
		{
			void OnItemSelected(int position);
		}

		public void OnBackPressed()
		{
			switch (m_currentPage)
			{
			case "External Devices":
				// The page is found by its menu-title tag, which switchMenu sets.
				ExternalDevicesFragment externalDevices = (ExternalDevicesFragment)FragmentManager.FindFragmentByTag(m_currentPage);
				if (externalDevices != null)
				{
					// While an inner page is open, the child steps back one level and this menu
					// stays as it is.
					if (!externalDevices.isTopFragment())
					{
						externalDevices.OnBackPressed();
					}
					else
					{
						closeChildFragment();
					}
				}
				break;
			default:
				closeChildFragment();
				break;
			}

		}
		private void closeChildFragment()
		{
			Android.App.Fragment innerFragment = FragmentManager.FindFragmentByTag(m_currentPage);
			Android.App.FragmentTransaction ft = FragmentManager.BeginTransaction();
			if (innerFragment != null)
			{
				// The page is hidden rather than removed, and the menu is shown again.
				ft.Hide(innerFragment);
			}
			ft.Commit();

			m_menuList.Visibility = ViewStates.Visible;
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			var v = inflater.Inflate(Resource.Layout.fragment_settings_list, container, false);
			m_dualpane = v.FindViewById(Resource.Id.details) != null;

			FrameLayout frame = (FrameLayout)v.FindViewById(Resource.Id.frameLayout1);
			m_menuList = new ListView(Activity.BaseContext);
			m_menuList.Adapter = new ArrayAdapter<String>(Activity, Resource.Layout.settings_menu_item, itemsArray);
			m_menuList.ItemClick += (sender, e) =>
			{
				switchMenu(e.Position);
			};
			frame.AddView(m_menuList);

			// In two-pane mode the first page is shown at once so the details pane does not start
			// empty.
			if (m_dualpane)
				switchMenu(0);

			return v;
		}

		private void switchMenu(int position)
		{
			m_menuList.SetItemChecked(position, true);

			var ft = FragmentManager.BeginTransaction();
			Fragment newFragment = null;
			switch (position)
			{
			case 0:
				newFragment = new UserSettingsFragment();
				break;
			case 1:
				newFragment = new LicenceFragment();
				break;
			case 2:
				newFragment = new ExternalDevicesFragment();
				break;
			case 3:
				newFragment = new AboutFragment();
				break;
			case 4:
				var email = new Intent(Android.Content.Intent.ActionSend);
				email.SetType("text/html");
				email.PutExtra(Intent.ExtraEmail, new[] { "support@efb-support.example" });
				email.PutExtra(Intent.ExtraSubject, "FentaDex Lite for Android Request");
				email.PutExtra(Intent.ExtraText, "\n\n\nSent from the FentaDex Lite Contact Us Form.");
				StartActivity(Intent.CreateChooser(email, "Send Email"));
				// This returns before any transaction is committed, so m_currentPage keeps the
				// previous page.
				return;
			}

			if (m_dualpane)
			{
				ft.Replace(Resource.Id.details, newFragment, itemsArray[position]);
			}
			else
			{
				ft.Replace(Resource.Id.frameLayout1, newFragment, itemsArray[position]);
				// In single-pane mode the menu is hidden while the page fills the same frame;
				// closeChildFragment shows it again.
				m_menuList.Visibility = ViewStates.Gone;
			}
			ft.Commit();
			m_currentPage = itemsArray[position];
		}

		public override void OnAttach(Context activity)
		{
			base.OnAttach(activity);

			// The cast throws InvalidCastException if the hosting activity does not implement
			// IOnItemSelectedListener.
			m_Callback = (IOnItemSelectedListener)activity;

		}

	}
}
