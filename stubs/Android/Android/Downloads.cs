// Stand-in for Android's DownloadManager: a download is fetched with HttpClient to its
// destination in the background; each running download shows as a notification; completion is
// broadcast (ActionDownloadComplete), and a tap on a notification too (ActionNotificationClicked).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Android.Content;
using Android.Database;

namespace Android.Database
{
	/// <summary>
	/// Downloads here start at once on a thread-pool task, with no network check, pause or retry,
	/// which Android applies before marking a download failed.
	/// </summary>
	public interface ICursor : Android.Runtime.IJavaObject
	{
		bool MoveToFirst ();
		bool MoveToNext ();
		int GetColumnIndex (string columnName);
		string GetString (int columnIndex);
		int GetInt (int columnIndex);
		long GetLong (int columnIndex);
		void Close ();
	}
}

namespace Android.App
{
	public class DownloadManager : Java.Lang.Object
	{
		public const string ActionDownloadComplete = "android.intent.action.DOWNLOAD_COMPLETE";
		public const string ActionNotificationClicked = "android.intent.action.DOWNLOAD_NOTIFICATION_CLICKED";
		public const string ExtraDownloadId = "extra_download_id";
		public const string ExtraNotificationClickDownloadIds = "extra_click_download_ids";
		public const string ColumnId = "_id";
		public const string ColumnTitle = "title";
		public const string ColumnStatus = "status";
		public const string ColumnReason = "reason";
		public const string ColumnUri = "uri";
		public const string ColumnLocalUri = "local_uri";
		public const string ColumnBytesDownloadedSoFar = "bytes_so_far";
		public const string ColumnTotalSizeBytes = "total_size";
		static readonly string[] columns = { ColumnId, ColumnTitle, ColumnStatus, ColumnReason, ColumnUri, ColumnLocalUri, ColumnBytesDownloadedSoFar, ColumnTotalSizeBytes };

		internal static DownloadManager Instance { get; } = new DownloadManager ();

		sealed class Download
		{
			public long Id;
			public string Title, Uri, LocalUri;
			public DownloadStatus Status = DownloadStatus.Pending;
			public int Reason;
			public long Bytes, Total = -1;
			public CancellationTokenSource Cancel = new CancellationTokenSource ();

			public object [] Row => new object [] { Id, Title, (int) Status, Reason, Uri, LocalUri, Bytes, Total };
		}

		readonly List<Download> downloads = new List<Download> ();
		long lastId;

		/// <summary>The notifications of the downloads that are running: id and title.</summary>
		public IEnumerable<(long Id, string Title, int Percent)> Notifications {
			get {
				lock (downloads)
					return downloads.Where (d => d.Status == DownloadStatus.Pending || d.Status == DownloadStatus.Running)
						.Select (d => (d.Id, d.Title, d.Total > 0 ? (int) (d.Bytes * 100 / d.Total) : 0)).ToList ();
			}
		}

		public long Enqueue (Request request)
		{
			var download = new Download { Title = request.Title, Uri = request.Uri.ToString (), LocalUri = request.Destination?.ToString () };
			lock (downloads) {
				download.Id = ++lastId;
				downloads.Add (download);
			}
			Task.Run (() => Fetch (download));
			return download.Id;
		}

		async Task Fetch (Download download)
		{
			try {
				download.Status = DownloadStatus.Running;
				using (var client = new HttpClient ())
				using (var response = await client.GetAsync (download.Uri, HttpCompletionOption.ResponseHeadersRead, download.Cancel.Token)) {
					if (!response.IsSuccessStatusCode) {
						download.Reason = (int) response.StatusCode;
						download.Status = DownloadStatus.Failed;
					} else {
						download.Total = response.Content.Headers.ContentLength ?? -1;
						// Without SetDestinationUri, LocalUri is null and this throws, so the
						// download fails with HttpDataError, where Android saves the file in its
						// own cache.
						var path = new System.Uri (download.LocalUri).LocalPath;
						Directory.CreateDirectory (Path.GetDirectoryName (path));
						using (var source = await response.Content.ReadAsStreamAsync ())
						using (var file = File.Create (path)) {
							var buffer = new byte [65536];
							int read;
							while ((read = await source.ReadAsync (buffer, 0, buffer.Length, download.Cancel.Token)) > 0) {
								await file.WriteAsync (buffer, 0, read);
								download.Bytes += read;
							}
						}
						download.Status = DownloadStatus.Successful;
					}
				}
			} catch (OperationCanceledException) {
				return;
			} catch (Exception) {
				download.Reason = (int) DownloadError.HttpDataError;
				download.Status = DownloadStatus.Failed;
			}
			Application.Context.SendBroadcast (new Intent (ActionDownloadComplete).PutExtra (ExtraDownloadId, download.Id));
		}

		/// <summary>A tap on a download's notification, as the device makes it.</summary>
		public void ClickNotification (long id) => Application.Context.SendBroadcast (new Intent (ActionNotificationClicked).PutExtra (ExtraNotificationClickDownloadIds, id));

		/// <summary>
		/// The file, whole or partial, stays on disk here, while Android deletes it along with the
		/// download.
		/// </summary>
		public int Remove (params long[] ids)
		{
			lock (downloads) {
				var removed = downloads.Where (d => ids.Contains (d.Id)).ToList ();
				foreach (var download in removed) {
					download.Cancel.Cancel ();
					downloads.Remove (download);
				}
				return removed.Count;
			}
		}

		public ICursor InvokeQuery (Query query)
		{
			lock (downloads)
				return new Cursor (downloads.Where (d => (query.Ids == null || query.Ids.Contains (d.Id)) && (query.Status == 0 || (query.Status & d.Status) != 0)).Select (d => d.Row).ToList ());
		}

		sealed class Cursor : Java.Lang.Object, ICursor
		{
			readonly List<object []> rows;
			int position = -1;

			public Cursor (List<object []> rows)
			{
				this.rows = rows;
			}

			public bool MoveToFirst () => (position = 0) < rows.Count;
			public bool MoveToNext () => ++position < rows.Count;
			public int GetColumnIndex (string columnName) => Array.IndexOf (columns, columnName);
			public string GetString (int columnIndex) => rows [position] [columnIndex]?.ToString ();
			public int GetInt (int columnIndex) => Convert.ToInt32 (rows [position] [columnIndex]);
			public long GetLong (int columnIndex) => Convert.ToInt64 (rows [position] [columnIndex]);
			public void Close () { }
		}

		public class Request : Java.Lang.Object
		{
			public Request (Android.Net.Uri uri)
			{
				Uri = uri;
			}

			internal Android.Net.Uri Uri { get; }
			internal Android.Net.Uri Destination { get; private set; }
			internal string Title { get; private set; }

			public Request SetTitle (string title)
			{
				Title = title;
				return this;
			}

			public Request SetDestinationUri (Android.Net.Uri uri)
			{
				Destination = uri;
				return this;
			}
		}

		public class Query : Java.Lang.Object
		{
			internal long[] Ids { get; private set; }
			internal DownloadStatus Status { get; private set; }

			public Query SetFilterById (params long[] ids)
			{
				Ids = ids;
				return this;
			}

			public Query SetFilterByStatus (DownloadStatus flags)
			{
				Status = flags;
				return this;
			}
		}
	}
}
