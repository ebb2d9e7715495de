/*
 * Starts a system download for an ActiveDownload, records it in the settings database, then polls
 * the download manager every half second on a background task. While it polls it raises
 * OnProgressChanged with a whole-number percentage, and it stops once the download succeeds, fails
 * or is no longer known to the manager.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Database;
using SydeRo;

namespace evvilin
{
	/// <summary>
	/// Hands downloads to the system's download manager, books them as active downloads, and
	/// reports their progress in percent until they end.
	/// </summary>
	public class DownloadHandler
	{
		readonly DownloadManager m_downloadManager;

		public event Action<int, int> OnProgressChanged;

		public DownloadHandler(Context context)
		{
			m_downloadManager = (DownloadManager)context.GetSystemService(Context.DownloadService);
		}

		public long DownloadFile(ActiveDownload download)
		{
			var destination = new Java.IO.File(Utils.GetLocalFilename(download.url, download.download_type));
			var request = new DownloadManager.Request(Android.Net.Uri.Parse(download.url));
			request.SetTitle(download.name);
			request.SetDestinationUri(Android.Net.Uri.FromFile(destination));

			download.downloadId = m_downloadManager.Enqueue(request);
			lock (SettingsDBHelper.Instance)
			{
				SettingsDBHelper.Instance.Insert(download);
			}
			// Polling starts without being awaited, so DownloadFile returns the id at once and
			// progress events are raised on a thread-pool thread.
			Task.Run(() => ReportProgress(download.downloadId));
			return download.downloadId;
		}

		public void CancelDownload(long downloadId)
		{
			m_downloadManager.Remove(downloadId);
			DatabaseManager.RemoveActiveDownloadFromDatabase(downloadId);
		}

		async Task ReportProgress(long downloadId)
		{
			while (true)
			{
				ICursor cursor = m_downloadManager.InvokeQuery(new DownloadManager.Query().SetFilterById(downloadId));
				// No row means the manager no longer knows the id, for example after
				// CancelDownload removed it, so polling ends.
				if (!cursor.MoveToFirst())
				{
					return;
				}
				var status = (DownloadStatus)cursor.GetInt(cursor.GetColumnIndex(DownloadManager.ColumnStatus));
				long total = cursor.GetLong(cursor.GetColumnIndex(DownloadManager.ColumnTotalSizeBytes));
				long done = cursor.GetLong(cursor.GetColumnIndex(DownloadManager.ColumnBytesDownloadedSoFar));
				cursor.Close();
				// Sizes of zero or less are skipped, which avoids dividing by zero. Integer
				// division truncates, so 1999 of 4000 bytes reports 49.
				if (total > 0)
				{
					OnProgressChanged?.Invoke((int)downloadId, (int)(done * 100 / total));
				}
				if (status == DownloadStatus.Successful || status == DownloadStatus.Failed)
				{
					return;
				}
				await Task.Delay(500);
			}
		}
	}
}
