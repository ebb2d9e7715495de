using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Gms.Maps.Model;
using Android.OS;
using Android.Views;
using SydeRo;

namespace evvilin
{
	/// <summary>
	/// The app proper: it starts OpeningActivity to check subscriptions and NavData, and once that
	/// succeeds reads the download areas and shows the tabs that host the app's screens.
	/// </summary>
	[Activity(Label = "evvilin")]
	public class MainActivity : BaseActivity, MapDataDownloadUpdateInterface, SettingsListFragment.IOnItemSelectedListener
	{
		/// <summary>The fragment class of each tab, by tag; the tab's button has the tag as its id.</summary>
		static readonly Dictionary<string, Type> tabs = new Dictionary<string, Type>
		{
			["tab_fragment_map"] = typeof(MapFragment),
			["tab_fragment_notepad"] = typeof(NotepadFragment),
			["tab_fragment_terminal"] = typeof(TerminalFragment),
			["tab_fragment_download"] = typeof(DataDownloadMapFragment),
			["tab_fragment_settings"] = typeof(SettingsListFragment),
			["tab_fragment_subscription"] = typeof(SubscriptionFragment),
		};

		public delegate void DownloadUpdatedHandler(MapDataDownload download);
		public event DownloadUpdatedHandler OnDownloadUpdated;

		public bool readingBoundsDone;
		public List<DownloadSection> m_AreaListLow = new List<DownloadSection>();
		public List<DownloadSection> m_AreaListHigh = new List<DownloadSection>();
		public Dictionary<int, PolygonOptions> m_PolyOptionsLow = new Dictionary<int, PolygonOptions>();
		public Dictionary<int, PolygonOptions> m_PolyOptionsHigh = new Dictionary<int, PolygonOptions>();

		protected override int LayoutResource => Resource.Layout.main;

		DownloadMonitor m_downloadMonitor;

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
			m_downloadMonitor = new DownloadMonitor();
			m_downloadMonitor.OnDownloadCompleted += DownloadCompleted;
			RegisterReceiver(m_downloadMonitor, new IntentFilter(DownloadManager.ActionDownloadComplete));
			foreach (var tab in tabs.Keys)
			{
				var button = FindViewById(Resources.GetIdentifier(tab, "id", PackageName));
				button.Click += (sender, e) => SelectTab(tab, false, null);
			}
			var lockMap = FindViewById<Android.Widget.CheckBox>(Resource.Id.lock_map);
			lockMap.Click += (sender, e) => (FragmentManager.FindFragmentByTag("tab_fragment_map") as MapFragment)?.SetLocked(lockMap.Checked);
			StartActivityForResult(new Intent(this, typeof(OpeningActivity)), Utils.INITAPP);
		}

		protected override void OnDestroy()
		{
			UnregisterReceiver(m_downloadMonitor);
			base.OnDestroy();
		}

		protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
		{
			base.OnActivityResult(requestCode, resultCode, data);
			if (requestCode != Utils.INITAPP)
			{
				return;
			}
			if (resultCode != Result.Ok)
			{
				Finish();
				return;
			}
			NavDataDBHelper.setPath(DatabaseManager.GetDatabase("current").Path);
			Task.Run(() => ReadDownloadAreas());
			if (tabs.Count > 0)
			{
				SelectTab(tabs.Keys.First(), false, null);
			}
		}

		/// <summary>The low and high altitude download areas of the current NavData, with their outlines.</summary>
		void ReadDownloadAreas()
		{
			ReadDownloadAreas(1, m_AreaListLow, m_PolyOptionsLow);
			ReadDownloadAreas(2, m_AreaListHigh, m_PolyOptionsHigh);
			readingBoundsDone = true;
		}

		static void ReadDownloadAreas(int section, List<DownloadSection> areas, Dictionary<int, PolygonOptions> outlines)
		{
			foreach (var area in DatabaseManager.getDownloadsForSection(section))
			{
				area.bounds.AddRange(DatabaseManager.SearchDatabaseForAreaBounds(area.Id));
				var outline = new PolygonOptions();
				outline.Points.AddRange(area.bounds.Select(b => new LatLng(b.latitude, b.longitude)));
				outlines[area.Id] = outline;
				areas.Add(area);
			}
		}

		/// <summary>Shows the tab's screen in place of the one shown; each tab keeps its screen once made.</summary>
		public void SelectTab(string tag, bool addToBackStack, Bundle arguments)
		{
			var transaction = FragmentManager.BeginTransaction();
			foreach (var shown in FragmentManager.Fragments.Where(f => f.Id == Resource.Id.content && !f.IsHidden && f.Tag != tag))
			{
				transaction.Hide(shown);
			}
			var fragment = FragmentManager.FindFragmentByTag(tag);
			if (fragment == null)
			{
				fragment = (Fragment)Activator.CreateInstance(tabs[tag]);
				fragment.Arguments = arguments;
				transaction.Add(Resource.Id.content, fragment, tag);
			}
			else if (fragment.IsHidden)
			{
				transaction.Show(fragment);
			}
			if (addToBackStack)
			{
				transaction.AddToBackStack(tag);
			}
			transaction.Commit();
		}

		/// <summary>Back goes first to the tab's screen, where it has its own way back.</summary>
		public override void OnBackPressed()
		{
			switch (FragmentManager.Fragments.FirstOrDefault(f => f.Id == Resource.Id.content && !f.IsHidden))
			{
				case SettingsListFragment settings:
					settings.OnBackPressed();
					break;
				case TerminalFragment terminal:
					terminal.OnBackPressed();
					break;
				case DataDownloadMapFragment downloads:
					downloads.OnBackPressed();
					break;
				default:
					base.OnBackPressed();
					break;
			}
		}

		/// <summary>
		/// A finished map, chart or terrain download: its rows are marked downloaded, with the file's
		/// path, or not downloaded when it failed. NavData is the opening screen's: one that finishes
		/// once the app is open (re-downloaded from the settings) is handed to it again.
		/// </summary>
		void DownloadCompleted(long downloadId)
		{
			ActiveDownload download = DatabaseManager.GetActiveDownload(downloadId);
			if (download == null || download.download_type == DownloadType.NavData)
			{
				if (download != null && readingBoundsDone)
				{
					readingBoundsDone = false;
					m_AreaListLow.Clear();
					m_AreaListHigh.Clear();
					StartActivityForResult(new Intent(this, typeof(OpeningActivity)), Utils.INITAPP);
				}
				return;
			}
			var downloadManager = (DownloadManager)GetSystemService(DownloadService);
			var cursor = downloadManager.InvokeQuery(new DownloadManager.Query().SetFilterById(downloadId));
			bool succeeded = cursor.MoveToFirst() && cursor.GetInt(cursor.GetColumnIndex(DownloadManager.ColumnStatus)) == (int)DownloadStatus.Successful;
			string path = succeeded ? Android.Net.Uri.Parse(cursor.GetString(cursor.GetColumnIndex(DownloadManager.ColumnLocalUri))).Path : null;
			cursor.Close();
			foreach (MapDataDownload mapData in DatabaseManager.GetAllMapDataDownloadsFromUrl(download.url))
			{
				mapData.status = (int)(succeeded ? MapDataStatus.Downloaded : MapDataStatus.NotDownloaded);
				mapData.path = path;
				new MapDataDownloadDAO(SettingsDBHelper.Instance, this).UpdateMapDataDownload(mapData);
			}
			DatabaseManager.RemoveActiveDownloadFromDatabase(downloadId);
			downloadManager.Remove(downloadId);
		}

		/// <summary>The settings list shows its own pages; the host has nothing to add.</summary>
		public void OnItemSelected(int position)
		{
		}

		public bool updateDownload(MapDataDownload download)
		{
			OnDownloadUpdated?.Invoke(download);
			return true;
		}
	}
}
