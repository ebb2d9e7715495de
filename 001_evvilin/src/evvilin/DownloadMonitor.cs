using System;
using Android.App;
using Android.Content;

namespace evvilin
{
	/// <summary>
	/// Receives the download manager's broadcasts: a finished download, and a tap on a download's
	/// notification.
	/// </summary>
	public class DownloadMonitor : BroadcastReceiver
	{
		public event Action<long> OnDownloadCompleted;
		public event Action<long> OnDownloadClicked;

		public override void OnReceive(Context context, Intent intent)
		{
			if (intent.Action == DownloadManager.ActionDownloadComplete)
			{
				OnDownloadCompleted?.Invoke(intent.GetLongExtra(DownloadManager.ExtraDownloadId, -1));
			}
			else if (intent.Action == DownloadManager.ActionNotificationClicked)
			{
				OnDownloadClicked?.Invoke(intent.GetLongExtra(DownloadManager.ExtraNotificationClickDownloadIds, -1));
			}
		}
	}
}
