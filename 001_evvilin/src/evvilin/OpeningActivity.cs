using System;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.IO;
using SydeRo;
using Android.App;
using Android.Widget;
using Android.Views;
using Android.Text.Method;
using Android.Preferences;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Runtime;
using Android.OS;
using Android.Content;
using Android.Database;
using SQLite;
using Plugin.Connectivity;
using Firebase.Crash;

namespace evvilin
{
    // Opening Activity
    //
    // This activity is the first to launch and checks subscriptions, databases before launching the app proper

    [Android.App.ActivityAttribute(Label = "OpeningActivity")]
    public class OpeningActivity : Android.App.Activity, LocationDialogFragment.ILocationDialogDismissListener
    {
        /// <summary>
        /// Horizontal bar that stays invisible until a NavData download or decompression starts;
        /// DownloadHandler progress callbacks and the decompress step drive it, always through
        /// RunOnUiThread.
        /// </summary>
        ProgressBar m_progressbar;
        /// <summary>
        /// Running status log for the user; it is only appended to through writeStatus, which posts
        /// to the UI thread, so background steps can write to it.
        /// </summary>
        TextView m_status_text;
        /// <summary>
        /// Broadcast receiver whose completed and clicked events are wired once in OnCreate; it is
        /// registered in OnStart and unregistered in OnStop, so events only arrive while the
        /// activity is started.
        /// </summary>
        DownloadMonitor m_downloadMonitor;
        /// <summary>
        /// System download service, used to query the status, title and local URI of a download by
        /// id and to remove downloads that are finished, failed, cancelled or no longer tracked.
        /// </summary>
        DownloadManager m_downloadManager;
        /// <summary>
        /// The details button opens the Login dialog; the enter button is only hidden in OnCreate
        /// and is not used anywhere else in this activity.
        /// </summary>
        Button m_loginDetailsButton, m_loginEnterButton;
        /// <summary>
        /// Keeps CheckSubscription from stacking its login-related dialogs; it is set when the "Not
        /// logged in" prompt is shown and cleared when the login dialog closes by success or by
        /// Cancel.
        /// </summary>
        bool m_loginDialogShowing = false;

        /// <summary>
        /// Request codes passed to RequestPermissions and matched again in
        /// OnRequestPermissionsResult; their values only need to differ from each other.
        /// </summary>
        const int LOCATIONPERMISSION = 666;
        const int STORAGEPERMISSION = 667;


        /// <summary>
        /// Sets up the views and the download events, wipes data if requested, then starts the
        /// permission check; every later step runs asynchronously from that call.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.loading);

            m_progressbar = (ProgressBar)FindViewById(Resource.Id.progressBar);
            // Invisible rather than Gone, so the bar keeps its place in the layout and the status
            // text does not jump when the bar appears.
            m_progressbar.Visibility = ViewStates.Invisible;

            m_loginDetailsButton = (Button)FindViewById(Resource.Id.loginBtn);
            m_loginEnterButton = (Button)FindViewById(Resource.Id.enterBtn);
            m_loginEnterButton.Visibility = ViewStates.Invisible;

            m_loginDetailsButton.Click += delegate
            {
                Login();
            };

            // Swaps in the app's own horizontal drawable so the download and decompress progress
            // uses that style.
            var drawable = ContextCompat.GetDrawable(this, Resource.Drawable.horizontal_progressbar);
            m_progressbar.ProgressDrawable = drawable;

            m_status_text = (TextView)FindViewById(Resource.Id.statusTextView);
            // Lets the status text scroll once the appended lines overflow the view.
            m_status_text.MovementMethod = new ScrollingMovementMethod();

            // DownloadService is the Context constant for the system download service; the cast
            // gives the DownloadManager used by every query and removal below.
            m_downloadManager = (DownloadManager)BaseContext.GetSystemService(DownloadService);
            m_downloadMonitor = new DownloadMonitor();

            // Delete all data
            if (SydeRo.Utils.getBoolSetting("DeleteAllData", false) == true)
            {
                SydeRo.Utils.Log("Deleting all App Data", "info");

                // Settings tables are emptied first, each in its own try block, so one failure
                // does not stop the rest of the wipe.
                deleteSettingsDBTables();

                //delete all directories
                try
                {
                    // Recursive delete of the whole file folder; a failure is logged and reported
                    // and startup carries on, and CheckInfrastructure later recreates the folders
                    // and empty database files it needs.
                    System.IO.Directory.Delete(SydeRo.Utils.FILE_DIR, true);
                }
                catch (System.Exception ex)
                {
                    SydeRo.Utils.Log("Error deleting all files: " + ex.Message, "info");
                    Firebase.Crash.FirebaseCrash.Report(ex);
                }

                writeStatus("Deleted all Data...\n");
            }

            // Reads this package's own version name (flags 0) so the status log starts with the
            // installed version.
            var appVersion = this.PackageManager.GetPackageInfo(this.PackageName, 0);
            string version = appVersion.VersionName;
            writeStatus("Fentadex EFB Version " + version);

            writeStatus("Subscriptions: \n");

            // The async lambda awaits DownloadCompleted, which catches its own exceptions, so a
            // failure while handling a finished download is logged rather than thrown on the
            // receiver's thread.
            m_downloadMonitor.OnDownloadCompleted += async (downloadID) =>
            {
                await DownloadCompleted(downloadID);
            };

            // Tapping a download's system notification raises OnDownloadClicked, which offers to
            // cancel that download.
            m_downloadMonitor.OnDownloadClicked += (downloadId) =>
            {
                CancelDownload(downloadId);
            };

            // Starts the whole chain; the returned flag is not needed here because each later step
            // is triggered by callbacks.
            CheckAppPermissions();
        }

        protected override void OnStart()
        {
            base.OnStart();
            //Register download manager and monitor to check when download completes; OnStop
            //unregisters them, so they are registered again at each start.
            BaseContext.RegisterReceiver(m_downloadMonitor, new IntentFilter(DownloadManager.ActionDownloadComplete));
            // A second registration with the notification-clicked filter, so the monitor also gets
            // the broadcasts that raise OnDownloadClicked.
            BaseContext.RegisterReceiver(m_downloadMonitor, new IntentFilter(DownloadManager.ActionNotificationClicked));
        }

        protected override void OnPause()
        {
            base.OnPause();
        }

        protected override void OnResume()
        {
            base.OnResume();
        }

        protected override void OnStop()
        {
            base.OnStop();
            try
            {
                // UnregisterReceiver throws when the receiver is not registered, so the exception
                // is reported and logged instead of crashing the stop.
                BaseContext.UnregisterReceiver(m_downloadMonitor);
            }
            catch (System.Exception e)
            {
                Firebase.Crash.FirebaseCrash.Report(e);
                SydeRo.Utils.Log("Error on OpeningsActivity OnStop: " + e.Message, "info");
            }
        }

        // Check the app has all the permissions required

        public bool CheckAppPermissions()
        {

            // Location is checked first: fine and coarse must both be granted, or both are
            // requested. Storage is only requested after location is granted. This method runs
            // again from OnRequestPermissionsResult after each grant, so the chain moves forward
            // one permission at a time and only starts once both are in place.
            if (!(ContextCompat.CheckSelfPermission(this, Android.Manifest.Permission.AccessFineLocation).Equals(Android.Content.PM.Permission.Granted) && ContextCompat.CheckSelfPermission(this, Android.Manifest.Permission.AccessCoarseLocation).Equals(Android.Content.PM.Permission.Granted)))
            {
                ActivityCompat.RequestPermissions(this, new string[] { Android.Manifest.Permission.AccessFineLocation, Android.Manifest.Permission.AccessCoarseLocation }, LOCATIONPERMISSION);
            }
            else if (!ContextCompat.CheckSelfPermission(this, Android.Manifest.Permission.WriteExternalStorage).Equals(Android.Content.PM.Permission.Granted))
            {
                ActivityCompat.RequestPermissions(this, new string[] { Android.Manifest.Permission.WriteExternalStorage }, STORAGEPERMISSION);
            }
            else
            {
                //start the activity check sequence
                Task.Run(async () => await checkUserLicenseAgreement());
                return true;
            }
            return false;
        }

        /// <summary>
        /// When the agreement setting is false, it shows a license dialog whose OnUserAgreed event
        /// continues into CheckInfrastructure; if the user has already agreed, it goes straight to
        /// CheckInfrastructure. This method does not write the agreement setting itself.
        /// </summary>
        public async Task checkUserLicenseAgreement()
        {
            SydeRo.Utils.Log("checking user license agreement", "info");
            if (SydeRo.Utils.getBoolSetting("userAgreedToLicenseAgreement", false) == false)
            {
                // The transaction is built on the background thread, but Show is posted to the UI
                // thread below.
                Android.App.FragmentTransaction ft = FragmentManager.BeginTransaction();
                licenseAgreementDialogFragment licenseFragment = new licenseAgreementDialogFragment();
                // Not cancelable, because only the agree event moves startup forward; dismissing
                // the dialog another way would leave the activity stuck on the status screen.
                licenseFragment.Cancelable = false;

                licenseFragment.OnUserAgreed += async () =>
                {
                    SydeRo.Utils.Log("User has clicked agree button, hooraaah!", "info");
                    await CheckInfrastructure();
                };
                RunOnUiThread(() => licenseFragment.Show(ft, "license_fragment"));
            }
            else
            {
                SydeRo.Utils.Log("User has previously agreed to agreement", "info");
                await CheckInfrastructure();
            }
        }

        // Delete the database tables for SettingsDB 

        private void deleteSettingsDBTables()
        {
            // Locks on the shared settings helper instance, the same object CheckInfrastructure
            // locks while it updates MapDataDownload rows, so the wipe and those updates do not
            // interleave; every DeleteAll sits in its own try block so one failing table still
            // lets the rest be emptied.
            lock (SettingsDBHelper.Instance)
            {
                try
                {
                    SettingsDBHelper.Instance.DeleteAll<TerminalWeatherDatabaseModel>();
                }
                catch (Exception ex)
                {
                    FirebaseCrash.Log("Could not delete Table TerminalWeatherDatabaseModel");
                    FirebaseCrash.Report(ex);
                }

                try
                {
                    SettingsDBHelper.Instance.DeleteAll<ARFORDatabaseModel>();
                }
                catch (Exception ex)
                {
                    FirebaseCrash.Log("Could not delete Table ARFORDatabaseModel");
                    FirebaseCrash.Report(ex);
                }

                try
                {
                    SettingsDBHelper.Instance.DeleteAll<WaypointDatabaseModel>();
                }
                catch (Exception ex)
                {
                    FirebaseCrash.Log("Could not delete Table WaypointDatabaseModel");
                    FirebaseCrash.Report(ex);
                }
                try
                {
                    SettingsDBHelper.Instance.DeleteAll<TrackPoint>();
                }
                catch (Exception ex)
                {
                    FirebaseCrash.Log("Could not delete Table TrackPoint");
                    FirebaseCrash.Report(ex);
                }
                try
                {
                    SettingsDBHelper.Instance.DeleteAll<ActiveDownload>();
                }
                catch (Exception ex)
                {
                    FirebaseCrash.Log("Could not delete Table ActiveDownload");
                    FirebaseCrash.Report(ex);
                }
                try
                {
                    SettingsDBHelper.Instance.DeleteAll<Database>();
                }
                catch (Exception ex)
                {
                    FirebaseCrash.Log("Could not delete Table Database");
                    FirebaseCrash.Report(ex);
                }
                try
                {
                    SettingsDBHelper.Instance.DeleteAll<MapDataDownload>();
                }
                catch (Exception ex)
                {
                    FirebaseCrash.Log("Could not delete Table MapDataDownload");
                    FirebaseCrash.Report(ex);
                }
            }
        }

        //once the permissions are returned

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Android.Content.PM.Permission[] grantResults)
        {
            // Android returns an empty grantResults array when a request is interrupted, so the
            // length checks treat that as a denial. When the request is granted,
            // CheckAppPermissions runs again to ask for the next permission or start the chain. A
            // denial is only logged, and nothing asks again in this activity.
            switch (requestCode)
            {
                case LOCATIONPERMISSION:
                    if (grantResults.Length == 2 && grantResults[0] == Android.Content.PM.Permission.Granted
                        && grantResults[1] == Android.Content.PM.Permission.Granted)
                    {
                        SydeRo.Utils.Log("Location permission has now been granted.", "info");
                        CheckAppPermissions();
                    }
                    else
                    {
                        SydeRo.Utils.Log("Location permission was not granted.", "info");
                        Firebase.Crash.FirebaseCrash.Log("Location permission was not granted.");
                    }

                    break;
                case STORAGEPERMISSION:
                    // The storage request names a single permission, so exactly one granted result
                    // is expected.
                    if (grantResults.Length == 1 && grantResults[0] == Android.Content.PM.Permission.Granted)
                    {
                        SydeRo.Utils.Log("Storage permission has now been granted.", "info");
                        CheckAppPermissions();
                    }
                    else
                    {
                        SydeRo.Utils.Log("Storage permission was not granted.", "info");
                        Firebase.Crash.FirebaseCrash.Log("Storage permission was not granted.");
                    }

                    break;
            }
        }

        // This is invoked when a download that is in progress is clicked by the user

        private void CancelDownload(long downloadId)
        {
            // Looks up the download's title by id; if the manager no longer knows the id, the
            // cursor is empty and no dialog is shown.
            DownloadManager.Query query = new DownloadManager.Query();
            query.SetFilterById(downloadId);
            ICursor cursor = m_downloadManager.InvokeQuery(query);
            string title;

            if (cursor.MoveToFirst())
            {
                int titleIndex = cursor.GetColumnIndex(DownloadManager.ColumnTitle);
                title = cursor.GetString(titleIndex);

                AlertDialog.Builder alert = new AlertDialog.Builder(this);
                alert.SetTitle("Cancel Download");
                alert.SetCancelable(false);
                alert.SetMessage("Do you want to cancel the download: " + title + " ?" + "\n\nThis will close the app");
                // Yes removes both the app's ActiveDownload record and the system download, which
                // cancels it if it is still running; No leaves everything as it is.
                alert.SetPositiveButton(Resource.String.Yes, (senderAlert, args) =>
                {

                    DatabaseManager.RemoveActiveDownloadFromDatabase(downloadId);
                    m_downloadManager.Remove(downloadId);

                });

                alert.SetNegativeButton(Resource.String.No, (sender, e) =>
                {

                });

                RunOnUiThread(() =>
                {
                    alert.Show();
                });
            }

            // The cursor is closed whether or not a row was found.
            cursor.Close();
        }

        // This is invoked when a download has been successfully completed
        // This checks whether an active download that has been completed is required by the app.
        // It also checks whether it is NavData, and if it is opens it accordingly

        private async Task DownloadCompleted(long downloadID)
        {
            // The whole body is wrapped so that any exception from the database, the cursor or the
            // unpacking is logged and reported; nothing is retried in that case, and the activity
            // stays on its status screen.
            try
            {
                // Downloads with no ActiveDownload record (null) are ignored here;
                // CheckInfrastructure removes such strays from the manager.
                ActiveDownload Ad = DatabaseManager.GetActiveDownload(downloadID);
                if (Ad != null)
                {
                    // It carries on only for downloads marked required, or whose record name
                    // contains "navdata" in any letter case; other finished downloads are left
                    // alone.
                    if (DatabaseManager.IsActiveDownloadRequired(downloadID) || Ad.name.ToLower().Contains("navdata"))
                    {
                        //Get download status
                        DownloadManager.Query query = new DownloadManager.Query();

                        query.SetFilterById(downloadID);
                        ICursor cursor = m_downloadManager.InvokeQuery(query);

                        if (cursor.MoveToFirst())
                        {

                            int statusIndex = cursor.GetColumnIndex(DownloadManager.ColumnStatus);
                            // The status and reason columns come from the same row; the reason
                            // only matters for the Failed branch below.
                            int completionStatus = cursor.GetInt(statusIndex);

                            int reasonIndex = cursor.GetColumnIndex(DownloadManager.ColumnReason);
                            int reason = cursor.GetInt(reasonIndex);

                            if (completionStatus == (int)DownloadStatus.Successful)
                            {
                                int uriIndex = cursor.GetColumnIndex(DownloadManager.ColumnUri);
                                string uriString = cursor.GetString(uriIndex);

                                int localURL = cursor.GetColumnIndex(DownloadManager.ColumnLocalUri);
                                string readFrom = cursor.GetString(localURL);

                                SydeRo.Utils.Log("Download successful: " + readFrom, "info");

                                // Only successful downloads whose local URI contains lowercase
                                // "navdata" are unpacked; other successful required downloads pass
                                // through without any action here.
                                if (readFrom.ToLower().Contains("navdata"))
                                {
                                    writeStatus("Decompressing NavData");
                                    // After a successful unpack, both download records are
                                    // removed, the wipe flag is cleared and LoadingComplete
                                    // validates the new database and finishes the activity.
                                    if (await DecompressDatabaseAndSetup(readFrom))
                                    {
                                        SydeRo.Utils.Log("DecompressDatabaseAndSetup successful", "info");
                                        DatabaseManager.RemoveActiveDownloadFromDatabase(downloadID);
                                        m_downloadManager.Remove(downloadID);
                                        // The flag is only written when initialSetup or
                                        // DeleteAllData is true; when both are false,
                                        // DeleteAllData already reads false and there is nothing
                                        // to clear.
                                        if ((SydeRo.Utils.getBoolSetting("initialSetup", false) == true) || (SydeRo.Utils.getBoolSetting("DeleteAllData", false) == true))
                                        {
                                            SydeRo.Utils.saveSetting("DeleteAllData", false);
                                        }
                                        LoadingComplete();
                                    }
                                    else
                                    {
                                        SydeRo.Utils.Log("Error Unpacking", "error");
                                        DatabaseManager.RemoveActiveDownloadFromDatabase(downloadID);
                                        m_downloadManager.Remove(downloadID);
                                        // When unpacking fails, the download is discarded and the
                                        // infrastructure and subscription checks run again, which
                                        // request a fresh NavData download if no valid database
                                        // remains.
                                        await CheckInfrastructure();
                                    }
                                }

                            }
                            else if (completionStatus == (int)DownloadStatus.Failed)
                            {

                                string error = "";

                                // Maps the manager's reason code to text; the manager reports HTTP
                                // error statuses directly as the reason, so 404 gets its own case.
                                // For example, reason 404 gives the message "Error: File not
                                // found" followed by the retry line, and any code not listed reads
                                // "Unknown Error".
                                switch (reason)
                                {
                                    case (int)DownloadError.CannotResume:
                                        error = "Cannot Resume";
                                        break;
                                    case (int)DownloadError.DeviceNotFound:
                                        error = "Device Not Found";
                                        break;
                                    case (int)DownloadError.FileAlreadyExists:
                                        error = "File Already Exist";
                                        break;
                                    case (int)DownloadError.FileError:
                                        error = "File Error";
                                        break;
                                    case (int)DownloadError.HttpDataError:
                                        error = "HTTP Data Error";
                                        break;
                                    case (int)DownloadError.InsufficientSpace:
                                        error = "Insufficient Space";
                                        break;
                                    case (int)DownloadError.TooManyRedirects:
                                        error = "Too Many Redirects";
                                        break;
                                    case (int)DownloadError.UnhandledHttpCode:
                                        error = "Unhandled Http Code";
                                        break;
                                    case 404:
                                        error = "File not found";
                                        break;
                                    case (int)DownloadError.Unknown:
                                    default:
                                        error = "Unknown Error";
                                        break;

                                }

                                SydeRo.Utils.Log("Download Failed: " + error, "error");

                                AlertDialog.Builder alert = new AlertDialog.Builder(this);
                                alert.SetTitle("Download Failed");
                                alert.SetCancelable(false);
                                alert.SetMessage("Error: " + error + " \nPress OK to try again.");
                                // OK restarts from CheckInfrastructure, which goes on to ask for a
                                // new download if the NavData is still missing.
                                alert.SetPositiveButton(Resource.String.ok, async (senderAlert, args) =>
                                {
                                    await CheckInfrastructure();
                                });

                                ActiveDownload ad = DatabaseManager.GetActiveDownload(downloadID);

                                Database db = DatabaseManager.GetDatabase("currentDownloading");

                                // The "currentDownloading" record is only dropped when its URL
                                // matches the failed download, so a record that belongs to a
                                // different download survives.
                                if (db != null && db.Url.Equals(ad.url))
                                {
                                    DatabaseManager.RemoveDBfromDatabase(db);
                                }

                                DatabaseManager.RemoveActiveDownloadFromDatabase(downloadID);
                                m_downloadManager.Remove(downloadID);

                                // The dialog is skipped when the activity is already finishing,
                                // since it could not be shown on a closing window.
                                if (!IsFinishing)
                                {
                                    RunOnUiThread(() =>
                                    {
                                        alert.Show();
                                    });
                                }


                            }

                        }

                        // Closes the status cursor for every outcome of the required-download
                        // path.
                        cursor.Close();
                    }

                }
            }
            catch (Exception e)
            {
                SydeRo.Utils.Log(e.Message, "info");
                Firebase.Crash.FirebaseCrash.Report(e);
            }
        }

        //Login Dialog Fragment

        private void Login()
        {
            // custom dialog
            View alertView = LayoutInflater.Inflate(Resource.Layout.login, null);

            // The buttons get null handlers so the builder still creates them but does not dismiss
            // the dialog automatically; the real handlers are attached to the Button objects after
            // Show, which lets the dialog stay open when validation fails.
            AlertDialog.Builder alert = new AlertDialog.Builder(this);
            alert.SetTitle("Login");
            alert.SetPositiveButton("Login", (EventHandler<DialogClickEventArgs>)null);
            alert.SetNegativeButton("Cancel", (EventHandler<DialogClickEventArgs>)null);
            alert.SetNeutralButton("Forgot Password", (EventHandler<DialogClickEventArgs>)null);
            alert.SetView(alertView);
            alert.SetCancelable(false);

            AlertDialog dialog = alert.Create();
            // GetButton only returns the buttons once the dialog has been shown, so Show must come
            // first.
            dialog.Show();

            EditText username = alertView.FindViewById<EditText>(Resource.Id.username);
            EditText password = alertView.FindViewById<EditText>(Resource.Id.password);

            Button yesBtn = dialog.GetButton((int)DialogButtonType.Positive);
            Button noBtn = dialog.GetButton((int)DialogButtonType.Negative);
            Button neutralBtn = dialog.GetButton((int)DialogButtonType.Neutral);

            // Prefilled with the credentials saved after the last successful login; the password
            // is passed through ConvertStringtoMD5 only when it is sent to UserLogIn.
            username.Text = SydeRo.Utils.getSetting("userEmail");
            password.Text = SydeRo.Utils.getSetting("userPassword");

            // Pressing Go on the password field clicks Login; any other editor action is left
            // unhandled so the keyboard's default behaviour applies.
            password.EditorAction += (sender, e) =>
            {
                e.Handled = false;
                if (e.ActionId == Android.Views.InputMethods.ImeAction.Go)
                {
                    /* handle action here */
                    yesBtn.PerformClick();
                    e.Handled = true;
                }
            };

            // Checks run in order: empty username, then empty password, then the server login with
            // the MD5 of the password and the device UUID. Every login failure is shown as a
            // password error. On success, the credentials are saved and the whole chain restarts
            // from CheckInfrastructure.
            yesBtn.Click += async (loginSender, loginArgs) =>
            {
                if (username.Text.Equals(""))
                {
                    username.Error = "Enter your Username";
                }
                else if (password.Text.Equals(""))
                {
                    password.Error = "Password cannot be blank";
                }
                else if (await SydeRo.Utils.UserLogIn(username.Text, SydeRo.Utils.ConvertStringtoMD5(password.Text), SydeRo.Utils.UUID()))
                {
                    password.Error = null;
                    username.Error = null;

                    SydeRo.Utils.Log("User logged in successully", "info");
                    SydeRo.Utils.saveSetting("userEmail", username.Text);
                    SydeRo.Utils.saveSetting("userPassword", password.Text);
                    Toast.MakeText(BaseContext, "Successfully logged in", ToastLength.Short).Show();

                    // Runs on a thread-pool thread without being awaited, so the dialog closes at
                    // once while the checks continue in the background.
                    Task.Run(async () => await CheckInfrastructure());

                    m_loginDialogShowing = false;
                    dialog.Dismiss();
                }
                else
                {
                    password.Error = "Please check your password";
                }
            };

            noBtn.Click += (loginSender, loginArgs) =>
            {
                // Clearing the flag lets CheckSubscription show its prompts again the next time it
                // runs.
                m_loginDialogShowing = false;
                dialog.Dismiss();
            };

            neutralBtn.Click += (sender, e) =>
            {
                // The reset needs the email typed in the username field; with the field empty,
                // only a toast is shown.
                if (username.Text.Equals(""))
                {
                    Android.Widget.Toast.MakeText(this, "Please provide your email address", Android.Widget.ToastLength.Long).Show();
                }
                else
                {
                    AlertDialog.Builder alert2 = new AlertDialog.Builder(this);
                    alert2.SetTitle("Reset Password");
                    alert2.SetMessage("A new password will be sent to: " + username.Text);

                    alert2.SetPositiveButton("Reset", (senderAlert, args) =>
                    {
                        // ResetPassword is called synchronously inside the click handler, so the
                        // dialog button waits for its result before the toast appears.
                        if (SydeRo.Utils.ResetPassword(username.Text))
                        {
                            Android.Widget.Toast.MakeText(this, "Password reset, check your email", Android.Widget.ToastLength.Long).Show();
                        }
                        else
                        {
                            Android.Widget.Toast.MakeText(this, "Could not reset password", Android.Widget.ToastLength.Long).Show();
                        }
                        
                    });

                    alert2.SetNegativeButton("Cancel", (senderAlert, args) =>
                    {

                    });

                    alert2.Show();
                }
            };
        }

        // checkInfrastructure ...iterates through databaed locations, also download manager loops through previous requests

        public async Task CheckInfrastructure()
        {
            // Seeds default preferences and storage, creates the NavData tables, then runs two
            // passes that match the DownloadManager queue against the ActiveDownload records
            // before branching on first run into either the location dialog or the subscription
            // check.
            SydeRo.Utils.Log("Checking Infrastructure", "info");
                // Initialize Shared preferences
                ISharedPreferences prefs = PreferenceManager.GetDefaultSharedPreferences(global::Android.App.Application.Context);

                // Each default is written only when its key is missing, so values the user has
                // changed survive; every write commits synchronously through its own editor.
                if (!prefs.Contains("showPlanningPane"))
                {
                    prefs.Edit().PutBoolean("showPlanningPane", true).Commit();
                }

                if (!prefs.Contains("showHud"))
                {
                    prefs.Edit().PutBoolean("showHud", true).Commit();
                }

                if (!prefs.Contains("aircraftIcon"))
                {
                    prefs.Edit().PutString("aircraftIcon", "bonanza").Commit();
                }

                if (!prefs.Contains("showTrack"))
                {
                    prefs.Edit().PutBoolean("showTrack", true).Commit();
                }

                // All twelve HudBox slots are seeded together, keyed on HudBox1 alone; if HudBox1
                // exists, the other eleven are not checked.
                if (!prefs.Contains("HudBox1"))
                {
                    prefs.Edit().PutInt("HudBox1", 9).Commit();
                    prefs.Edit().PutInt("HudBox2", 5).Commit();
                    prefs.Edit().PutInt("HudBox3", 4).Commit();
                    prefs.Edit().PutInt("HudBox4", 1).Commit();
                    prefs.Edit().PutInt("HudBox5", 14).Commit();
                    prefs.Edit().PutInt("HudBox6", 13).Commit();
                    prefs.Edit().PutInt("HudBox7", 8).Commit();
                    prefs.Edit().PutInt("HudBox8", 6).Commit();
                    prefs.Edit().PutInt("HudBox9", 11).Commit();
                    prefs.Edit().PutInt("HudBox10", 7).Commit();
                    prefs.Edit().PutInt("HudBox11", 10).Commit();
                    prefs.Edit().PutInt("HudBox12", 12).Commit();
                }

                if (!prefs.Contains("show10nmDistanceRing"))
                {
                    prefs.Edit().PutBoolean("show10nmDistanceRing", true).Commit();
                }

                if (!prefs.Contains("showRocketBoxes"))
                {
                    prefs.Edit().PutBoolean("showRocketBoxes", true).Commit();
                }

                if (!prefs.Contains("showDistanceRings"))
                {
                    prefs.Edit().PutBoolean("showDistanceRings", true).Commit();
                }

                if (!prefs.Contains("globalLighting"))
                {
                    prefs.Edit().PutBoolean("globalLighting", true).Commit();
                }

                if (!prefs.Contains("trackEnabled"))
                {
                    prefs.Edit().PutBoolean("trackEnabled", true).Commit();
                }

                if (!prefs.Contains("aircraftTas"))
                {
                    // The four aircraft defaults are written as a group, keyed on aircraftTas
                    // only.
                    prefs.Edit().PutFloat("aircraftTas", 100).Commit();
                    prefs.Edit().PutFloat("aircraftCost", 200).Commit();
                    prefs.Edit().PutFloat("aircraftFuelBurn", 10).Commit();
                    prefs.Edit().PutFloat("aircraftFuelCost", 2).Commit();
                }

                if (!prefs.Contains("flightLogPaneWeight"))
                {
                    // Stored as the string "2" rather than a number, so readers of this key must
                    // parse it.
                    prefs.Edit().PutString("flightLogPaneWeight", "2").Commit();
                }

                // If they dont exist create them ======================
                if (!System.IO.File.Exists(SydeRo.Utils.FILE_DIR + "/maps"))
                {
                    Directory.CreateDirectory(SydeRo.Utils.FILE_DIR + "/maps");
                }
                if (!File.Exists(SydeRo.Utils.FILE_DIR + "/terrain"))
                {
                    Directory.CreateDirectory(SydeRo.Utils.FILE_DIR + "/terrain");
                }
                // DATABASEDIR is where DecompressDatabaseAndSetup unpacks NavData archives, so it
                // has to exist before any download completes.
                if (!Directory.Exists(SydeRo.Utils.DATABASEDIR))
                {
                    Directory.CreateDirectory(SydeRo.Utils.DATABASEDIR);
                }
                if (!Directory.Exists(SydeRo.Utils.GAF_DIR))
                {
                    Directory.CreateDirectory(SydeRo.Utils.GAF_DIR);
                }
                if (!System.IO.File.Exists(SydeRo.Utils.SETTINGS_DB_PATH))
                {
                    // Creates an empty file and closes its stream at once, so no open handle is
                    // kept on the database file.
                    System.IO.File.Create(SydeRo.Utils.SETTINGS_DB_PATH).Dispose();
                }
                if (!System.IO.File.Exists(SydeRo.Utils.DOWNLOADS_DB_PATH))
                {
                    System.IO.File.Create(SydeRo.Utils.DOWNLOADS_DB_PATH).Dispose();
                }
                if (!System.IO.File.Exists(SydeRo.Utils.ROUTE_DB_PATH))
                {
                    System.IO.File.Create(SydeRo.Utils.ROUTE_DB_PATH).Dispose();
                }
                if (!System.IO.File.Exists(SydeRo.Utils.WEATHER_DB_PATH))
                {
                    System.IO.File.Create(SydeRo.Utils.WEATHER_DB_PATH).Dispose();
                }
                if (!Directory.Exists(SydeRo.Utils.FILE_DIR + "/databases"))
                {
                    Directory.CreateDirectory(SydeRo.Utils.FILE_DIR + "/databases");
                }
            // ======================================================

            // Create empty navdataDB tables , if they dont already exist
            DatabaseManager.CreateTables();

            // Check on all active downloads if they are done

            DownloadManager.Query query = new DownloadManager.Query();
            // The status flags are OR-ed together, so the query returns the app's downloads in
            // every state.
            query.SetFilterByStatus(DownloadStatus.Successful | DownloadStatus.Failed | DownloadStatus.Pending | DownloadStatus.Paused | DownloadStatus.Running);
            ICursor cursor = m_downloadManager.InvokeQuery(query);

            // First pass, from the manager's side: each download the manager knows is matched by
            // id against the ActiveDownload records.
            if (cursor.MoveToFirst())
            {
                do
                {
                    int completionStatus = cursor.GetInt(cursor.GetColumnIndex(DownloadManager.ColumnStatus));

                    long id = cursor.GetLong(cursor.GetColumnIndex(DownloadManager.ColumnId));

                    string url = cursor.GetString(cursor.GetColumnIndex(DownloadManager.ColumnUri));

                    string localURL = cursor.GetString(cursor.GetColumnIndex(DownloadManager.ColumnLocalUri));

                    SydeRo.Utils.Log("OpeningActivity: Download found: (" + id + ") " + url, "info");
                    SydeRo.Utils.Log("Download Name: " + localURL, "info");

                    // For a known, required download: Successful goes through DownloadCompleted,
                    // which may unpack it and finish the activity. Failed removes both the record
                    // and the system download. Paused, pending and running ones only get a status
                    // line. Known downloads that are not required are left alone, and ids with no
                    // record are removed from the manager.
                    if (DatabaseManager.GetActiveDownloadsIds().Contains(id))
                    {
                        if (DatabaseManager.IsActiveDownloadRequired(id))
                        {
                            switch (completionStatus)
                            {
                                case (int)DownloadStatus.Successful:
                                    await DownloadCompleted(id);
                                    break;
                                case (int)DownloadStatus.Failed:
                                    DatabaseManager.RemoveActiveDownloadFromDatabase(id);
                                    m_downloadManager.Remove(id);//delete from activedownload, and download manager
                                    break;
                                case (int)DownloadStatus.Paused:
                                case (int)DownloadStatus.Pending:
                                case (int)DownloadStatus.Running:
                                    // Shows only the last part of the URL, so a URL ending in
                                    // "/nav.zip" is listed as "Waiting for download: nav.zip".
                                    string filename = Path.GetFileName(url);
                                    writeStatus("Waiting for download: " + filename + "\n");
                                    break;
                                default:
                                    break;
                            }
                        }
                    }
                    else
                    {
                        // We cannot find this download id, just delete
                        SydeRo.Utils.Log("Download unknown, deleting ", "info");
                        m_downloadManager.Remove(id);
                    }
                    url = null;

                } while (cursor.MoveToNext());
            }

            //closing stuff
            cursor.Close();

            //loop through all active downloads and see if they exist
            foreach (long downloadId in DatabaseManager.GetActiveDownloadsIds())
            {
                // Second pass, from the records' side: an ActiveDownload whose id the manager no
                // longer returns is removed.
                ActiveDownload Ad = DatabaseManager.GetActiveDownload(downloadId);

                SydeRo.Utils.Log("Found active download in Database: " + Ad.name, "info");

                query = new DownloadManager.Query();
                query.SetFilterById(downloadId);
                cursor = m_downloadManager.InvokeQuery(query);
                if (!cursor.MoveToFirst())
                {

                    // setting map data download status to redownload and failed
                    lock (SettingsDBHelper.Instance)
                    {
                        // Under the shared settings lock, every MapDataDownload with the same URL
                        // as the lost download is set back to NotDownloaded so it can be
                        // downloaded again.
                        List<MapDataDownload> mdd_db = SettingsDBHelper.Instance.Table<MapDataDownload>().Where(v => v.url.Equals(Ad.url)).ToList();

                        foreach (MapDataDownload mdd in mdd_db)
                        {
                            mdd.status = (int)MapDataStatus.NotDownloaded;
                            new MapDataDownloadDAO(SettingsDBHelper.Instance, null).UpdateMapDataDownload(mdd);
                        }
                    }

                    DatabaseManager.RemoveActiveDownloadFromDatabase(downloadId);//delete from activedownload
                    SydeRo.Utils.Log("Removed download", "info");
                }
                // The per-id cursor is closed on every iteration, whether or not the id was found.
                cursor.Close();
            }

            // On the very first run, initialSetup is saved before the location dialog shows, and
            // the chain continues only when that dialog is dismissed
            // (OnLocationDialogDismissListener then calls CheckSubscription). If the app closes
            // before dismissal, the next launch skips the dialog.
            if (prefs.Contains("initialSetup") == false)
            {
                prefs.Edit().PutBoolean("initialSetup", true).Commit();
                Android.App.FragmentTransaction transaction = FragmentManager.BeginTransaction();
                LocationDialogFragment dialogFragment = new LocationDialogFragment();

                RunOnUiThread(() => dialogFragment.Show(transaction, "dialog_fragment"));
            }
            else
            {
                await CheckSubscription();
            }
        }
        // check Subscriptions

        public async Task CheckSubscription()
        {
            // Tries the locally stored subscriptions first. If none qualify and the device is
            // online, it logs in with the saved credentials, or with blank single-space ones,
            // reloads subscriptions from the server and checks the local ones again. It then
            // proceeds to the NavData check or shows a login or no-subscription prompt.
            SydeRo.Utils.Log("Checking Subscriptions", "info");
            // The local check only returns true for a valid subscription whose name contains
            // "lite", "vfr" or "demo", so any other valid subscription still triggers the server
            // reload.
            if (await CheckLocalSubscriptions()) // Check for local subscriptions, lets user get into app faster, opposed to hitting our server everytime.
            {
                await CheckNavDataDBs();
            }
            else
            {
                // Offline with no qualifying local subscription: the OK button runs this whole
                // method again, and it returns early so none of the later prompts stack up.
                if (CrossConnectivity.Current.IsConnected)
                {
                    if (await LogUserInAuto())
                    {
                        writeStatus("Logged in as " + SydeRo.Utils.getSetting("userEmail") + "\n");
                         // Force updates subscriptions
                        await SydeRo.Utils.LoadAllUserSubscriptions(SydeRo.Utils.getSetting("userEmail"), SydeRo.Utils.ConvertStringtoMD5(SydeRo.Utils.getSetting("userPassword")));
                    }
                    else
                    {
                        SydeRo.Utils.Log("User not logged in, see if we can get demo subscription", "info");
                        // Without a successful login, subscriptions are still loaded, using
                        // single-space credentials.
                        await SydeRo.Utils.LoadAllUserSubscriptions(" ", " ");
                    }
                }
                else
                {
                    AlertDialog.Builder alert = new AlertDialog.Builder(this);
                    alert.SetTitle("No internet connection");
                    alert.SetMessage("Please connect to the internet and press OK.");
                    alert.SetPositiveButton(Resource.String.ok, async (senderAlert, args) =>
                    {
                        await CheckSubscription();
                    });

                    RunOnUiThread(() =>
                    {
                        alert.Show();
                    });

                    return;
                }

                // Adds a blank line to the status log between the server reload and the second
                // local check.
                writeStatus("\n");

                // Checks the local store again, because the reload above may have saved new
                // subscriptions.
                if (await CheckLocalSubscriptions())
                {
                    await CheckNavDataDBs();
                }
                else if (SydeRo.Utils.getSetting("userEmail").Equals(""))
                {
                    //create login dialog
                    if (!m_loginDialogShowing)
                    {
                        m_loginDialogShowing = true;
                        AlertDialog.Builder alert = new AlertDialog.Builder(this);
                        alert.SetTitle("Not logged in");
                        alert.SetCancelable(false);
                        alert.SetMessage("Please log in to retrieve your current subscriptions");
                        alert.SetPositiveButton(Resource.String.ok, (senderAlert, args) =>
                        {
                            Login();
                        });

                        RunOnUiThread(() =>
                        {
                            alert.Show();
                        });
                    }
                }
                else
                {
                    // An email is saved but there is still no qualifying subscription: Try Again
                    // reopens the login dialog, and the other button opens the store page in a
                    // browser through an ActionView intent.
                    if (!m_loginDialogShowing)
                    {
                        AlertDialog.Builder alert = new AlertDialog.Builder(this);
                        alert.SetTitle("No Valid Subscriptions");
                        alert.SetMessage("Could not find any valid subscriptions");
                        alert.SetCancelable(false);
                        alert.SetPositiveButton("Try Again", (senderAlert, args) =>
                        {
                            Login();
                        });

                        alert.SetNegativeButton("Visit FentaDex Store", (senderAlert, args) =>
                        {
                            Intent intent = new Intent(Android.Content.Intent.ActionView);
                            intent.SetData(Android.Net.Uri.Parse("http://www.pilotstore.example/shop"));
                            StartActivity(intent);
                        });

                        RunOnUiThread(() =>
                        {
                            alert.Show();
                        });
                    }
                }
            }
        }

        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            // Request codes 0 and 1 resume the subscription check and 2 restarts the NavData
            // download, both on thread-pool threads; the result code and data are not looked at.
            switch (requestCode)
            {
                case 0:
                case 1:
                    Task.Run(async () => await CheckSubscription());
                    break;
                case 2:
                    Task.Run(async () => await DownloadCurrentNavdata());
                    break;
            }
        }
        //Check local subscriptions

        public async Task<bool> CheckLocalSubscriptions()
        {
            // Lists each valid local subscription in the status log and returns true if any of
            // their names contains "lite", "vfr" or "demo"; invalid subscriptions are skipped and
            // an empty list returns false.
            SydeRo.Utils.Log("Checking Local Subscriptions", "info");
            SubscriptionManager subMan = new SubscriptionManager();
            bool vfr = false;

            // ConfigureAwait(false) lets the rest of the method continue on a pool thread, which
            // is why the status output goes through writeStatus.
            List<Subscription> subs = await subMan.GetAllLocalSubscriptions().ConfigureAwait(false);
            foreach (Subscription sub in subs)
            {
                if (sub.IsValid())
                {
                    string payload = sub.name;
                    // Uses the string resource named after the lowercased subscription name as the
                    // display text when it exists; GetIdentifier returns 0 when it does not, and
                    // the raw name is shown instead.
                    int resourceId = Resources.GetIdentifier(sub.name.ToLower(), "string", this.PackageName);
                    if (resourceId > 0)
                    {
                        payload = GetString(resourceId);
                    }

                    writeStatus(payload);

                    // The match is case-sensitive on the original name, so "vfr_pack" counts but
                    // "VFR" does not.
                    if (new string[3] { "lite", "vfr", "demo" }.Any(sub.name.Contains))
                    {
                        vfr = true;
                    }
                }
            }
            return vfr;
        }

        private void writeStatus(string status)
        {
            // Can be called from any thread because the append is posted to the UI thread; each
            // call adds its own newline, so text that already ends in "\n" leaves a blank line.
            RunOnUiThread(() =>
            {
                m_status_text.Append(status + "\n");
            });
        }

        //login user on Opening, in background
        protected async Task<bool> LogUserInAuto()
        {
            // Uses whatever credentials are saved, even empty ones, and hashes the password before
            // it is sent, the same way the manual login does.
            string email = SydeRo.Utils.getSetting("userEmail");
            string password = SydeRo.Utils.ConvertStringtoMD5(SydeRo.Utils.getSetting("userPassword"));
            string UUID = SydeRo.Utils.UUID();
            return await SydeRo.Utils.UserLogIn(email, password, UUID);
        }

        //checkDatabase on Opening

        public async Task CheckNavDataDBs()
        {
            // Order of checks: a current database that has a path and has not expired finishes
            // loading. Otherwise a next database that has a path is promoted if it is in date, or
            // offered to the user if it is expired. Failing both, a new download starts when the
            // device is online, or a retry prompt is shown when it is not.
            SydeRo.Utils.Log("Checking NavDataDBs", "info");
            Database currentDB = DatabaseManager.GetDatabase("current");
            Database nextDB = DatabaseManager.GetDatabase("next");

            if (currentDB != null)
            {
                if (currentDB.Path != null)
                {
                    // ValidEnd is parsed with Convert.ToDateTime under the current culture and
                    // compared against today at midnight; only an end date strictly after today
                    // counts as valid, so a database ending today is treated as expired.
                    if (DateTime.Compare(Convert.ToDateTime(currentDB.ValidEnd), DateTime.Now.Date) > 0)//current has not expired
                    {
                        LoadingComplete();
                        return;
                    }
                }
            }

            if (nextDB != null)
            {
                if (nextDB.Path != null)
                {
                    if (DateTime.Compare(Convert.ToDateTime(nextDB.ValidEnd), DateTime.Now.Date) > 0) //next is within date
                    {
                        // SwitchToNextDB is handed both records so the next database can take the
                        // current one's place; a false result leads to the choice dialog below.
                        bool result = DatabaseManager.SwitchToNextDB(nextDB, currentDB);
                        writeStatus("Switching NavData...");
                        if (result)
                        {
                            writeStatus("\nNavdata Switched");
                            LoadingComplete();
                            return;
                        }
                        else
                        {
                            AlertDialog.Builder alert = new AlertDialog.Builder(this);
                            alert.SetTitle("Error switching NavData");
                            alert.SetMessage("There was an error switching to the new NavData, click OK to redownload, or Cancel to enter with expired NavData");
                            // Cancel enters the app anyway, and LoadingComplete then runs the
                            // table check on whatever the current database is.
                            alert.SetNeutralButton(Resource.String.cancel, (senderAlert, args) =>
                            {
                                LoadingComplete();
                            });

                            alert.SetPositiveButton(Resource.String.ok, async (senderAlert, args) =>
                            {
                                await DownloadCurrentNavdata();
                            });

                            RunOnUiThread(() =>
                            {
                                alert.Show();
                            });
                            return;
                        }
                    }
                    else
                    {
                        AlertDialog.Builder alert = new AlertDialog.Builder(this);
                        alert.SetTitle("NavData Expired");
                        alert.SetMessage("Next NavData expired , click OK to download new NavData, or Cancel to enter with expired NavData");
                        // Cancel here still tries to promote the expired next database; only if
                        // that switch fails is the user sent on to a new download.
                        alert.SetNeutralButton(Resource.String.cancel, (senderAlert, args) =>
                        {
                            if (DatabaseManager.SwitchToNextDB(nextDB, currentDB))
                            {
                                LoadingComplete();
                            }
                            else
                            {
                                AlertDialog.Builder alert2 = new AlertDialog.Builder(this);
                                alert2.SetTitle("Error switching NavData");
                                alert2.SetMessage("There was an error with the next NavData, click OK to download new NavData");
                                alert2.SetPositiveButton(Resource.String.ok, async (senderAlert2, args2) =>
                                {
                                    await DownloadCurrentNavdata();
                                });

                                RunOnUiThread(() =>
                                {
                                    alert2.Show();
                                });

                            }
                        });

                        alert.SetPositiveButton(Resource.String.ok, async (senderAlert, args) =>
                        {
                            await DownloadCurrentNavdata();
                        });


                        RunOnUiThread(() =>
                        {
                            alert.Show();
                        });
                        return;
                    }
                }
            }

            // Reached when neither database is usable, including when both records are missing or
            // have no path.
            if (CrossConnectivity.Current.IsConnected)
            {
                await DownloadCurrentNavdata();
            }
            else
            {
                AlertDialog.Builder alert = new AlertDialog.Builder(this);
                alert.SetTitle("Please connect to the internet");
                alert.SetMessage("FentaDex needs the internet to update critical data. Please connect to the internet and press OK.");
                alert.SetPositiveButton(Resource.String.ok, async (senderAlert, args) =>
                {
                    await CheckNavDataDBs();
                });

                RunOnUiThread(() =>
                {
                    alert.Show();
                });

                return;
            }
        }

        // Download NavDat (may be current or next)

        protected async Task DownloadCurrentNavdata()
        {
            // Asks the server for version information, takes the first line as the current
            // database description and decides whether to start a download. An existing
            // "currentDownloading" record for the same URL that is still in progress is left alone
            // to finish.
            SydeRo.Utils.Log("DownloadCurrentNavdata()", "info");
            string response = "";
            string currentDBUrl = "";
            try
            {
                // Any failure leaves response empty, which the check below turns into a retry
                // dialog.
                response = await ServiceManager.GetDatabaseVersionInformation();
            }
            catch (Exception ex)
            {
                SydeRo.Utils.Log("Cannot get database details" + ex, "error");
                Firebase.Crash.FirebaseCrash.Report(ex);
            }

            // Splits at the first newline only; the first line describes the current database and
            // the remainder is not used here.
            string[] responses = response.Split(new char[] { '\n' }, 2);
            // An empty response, or one with no newline, offers a retry that calls this method
            // again.
            if (response.Equals("") || responses.Count() != 2)
            {
                AlertDialog.Builder alert = new AlertDialog.Builder(this);
                alert.SetTitle("Error getting NavData information");
                alert.SetMessage("Could not retrieve NavData information, click OK to try again.");
                alert.SetPositiveButton(Resource.String.ok, async (senderAlert, args) =>
                {
                    await DownloadCurrentNavdata();

                });

                RunOnUiThread(() =>
                {
                    alert.Show();
                });
                return;
            }
                

            SydeRo.Utils.Log("OpeningActivity DownloadNavData; currentDB = " + responses[0], "info");
            string[] contentString = responses[0].Split(new char[] { ',' }, 5);
            if (contentString.Count() == 5)
            {
                currentDBUrl = contentString[4].TrimEnd('\n');
            }
            else
            {
                AlertDialog.Builder alert = new AlertDialog.Builder(this);
                alert.SetTitle("Error getting NavData information");
                alert.SetMessage("Server returned wrong format, click OK to try again.");
                FirebaseCrash.Log("NavData Response from Fentadex Server:" + response);
                alert.SetPositiveButton(Resource.String.ok, async (senderAlert, args) =>
                {
                    await DownloadCurrentNavdata();

                });

                RunOnUiThread(() =>
                {
                    alert.Show();
                });
                return;
            }


            //does this or next nav need downloading
            var downloadingDatabases = DatabaseManager.GetAllDatabases("currentDownloading");

            // More than one downloading record is only logged; each one is still handled by the
            // loop below.
            if (downloadingDatabases.Count > 1)
            {
                SydeRo.Utils.Log("Multiple databases marked as downloading, somethings wrong...", "warning");
            }

            // Each "currentDownloading" record is compared with the localised server URL. A
            // different URL means its download is removed, the record is marked expired and a new
            // download starts. The same URL is restarted only when its download is missing,
            // finished or failed. With no such records at all, a download starts straight away.
            if (downloadingDatabases.Any())
            {
                foreach (Database database in downloadingDatabases)
                {

                    if (!database.Url.Equals(SydeRo.Utils.getLocalisedNavDataUrl(currentDBUrl)))
                    {
                        long downloadId = DatabaseManager.GetActiveDownloadID(database.Url);
                        // GetActiveDownloadID returns -1 when no ActiveDownload record matches the
                        // URL, so there is no system download to remove.
                        if (downloadId != -1)
                        {
                            m_downloadManager.Remove(downloadId);
                        }

                        database.Status = "expired";
                        DatabaseManager.UpdateDBInfo(database);

                        SydeRo.Utils.Log(String.Format("Found database {0} that is marked as downloading but a more current one is available, cancelled old download",database.Name),"info");
                        downloadNavData(contentString);
                    }

                    else
                    {
                        //Check existing activedownloads
                        long downloadingDBs = DatabaseManager.GetActiveDownloadID(database.Url);

                        // Same URL but no ActiveDownload record: the stale record is expired and
                        // the download started again.
                        if (downloadingDBs.Equals(-1))
                        {
                            //no active download found, create and return
                            database.Status = "expired";
                            DatabaseManager.UpdateDBInfo(database);
                            downloadNavData(contentString);
                        }
                        else
                        {
                            //we know there is an active download with the same ID in dB, but maybe it was completed
                            DownloadManager.Query query = new DownloadManager.Query();
                            query.SetFilterById(downloadingDBs);
                            ICursor cursor = m_downloadManager.InvokeQuery(query);

                            if (cursor.MoveToFirst())
                            {
                                int titleIndex = cursor.GetColumnIndex(DownloadManager.ColumnTitle);
                                string title = cursor.GetString(titleIndex);
                                SydeRo.Utils.Log("Found download: " + title, "info");


                                int statusIndex = cursor.GetColumnIndex(DownloadManager.ColumnStatus);
                                int completionStatus = cursor.GetInt(statusIndex);

                                int reasonIndex = cursor.GetColumnIndex(DownloadManager.ColumnReason);
                                // Read as a string for the log path but not used further; only the
                                // title and the status decide what happens.
                                string reason = cursor.GetString(reasonIndex);


                                //Check again that it has not completed or failed
                                if (completionStatus.Equals((int)DownloadStatus.Successful) || completionStatus.Equals((int)DownloadStatus.Failed))
                                {
                                    //it seems it has!
                                    SydeRo.Utils.Log("Found download that already finished or failed, so deleting " + title, "info");

                                    // ensure cancel
                                    m_downloadManager.Remove(downloadingDBs);

                                    //remove old activedownloads from db
                                    DatabaseManager.RemoveActiveDownloadFromDatabase(downloadingDBs);//delete from activedownload

                                    // The earlier download had already finished or failed, so it
                                    // is removed from the manager and the records and a new one is
                                    // started; a download still running, paused or pending falls
                                    // through and is left to finish.
                                    downloadNavData(contentString);
                                }

                            }
                            else
                            {
                                // The manager no longer knows this id, so only the record is
                                // dropped before downloading again.
                                DatabaseManager.RemoveActiveDownloadFromDatabase(downloadingDBs);//delete from activedownload

                                downloadNavData(contentString);
                            }
                            // Closes the cursor whether or not the manager still had the download.
                            cursor.Close();
                        }
                    }
                }
            }
            else
            {
                // No NavData download is in progress, so the current version is fetched.
                downloadNavData(contentString);
            }
        }

        //downloadNavData ..download nav data;

        private void downloadNavData(string[] contentString)
        {
            // Saves a new "currentDownloading" record built from the five server fields, then
            // builds a required NavData ActiveDownload whose path is the URL's file name. Being
            // required is what makes DownloadCompleted and CheckInfrastructure act on it later.
            // Completion arrives through the download monitor, not through this method.
            Database datab = new Database(contentString, "currentDownloading");
            DatabaseManager.AddDBToDatabase(datab);

            string path = System.IO.Path.GetFileName(datab.Url);

            ActiveDownload Ad = new ActiveDownload();
            Ad.name = datab.Name;
            Ad.url = datab.Url;
            Ad.path = path;
            Ad.dateStarted = DateTime.UtcNow;
            Ad.download_type = DownloadType.NavData;
            Ad.required = true;

            writeStatus("\nDownloading " + Ad.name);

            RunOnUiThread(() =>
            {
                m_progressbar.Visibility = ViewStates.Visible;
            });

            DownloadHandler downMan = new DownloadHandler(this);

            // The handler's id argument is ignored; each progress value is posted straight to the
            // bar on the UI thread.
            downMan.OnProgressChanged += (int id, int progress) =>
            {
                RunOnUiThread(() =>
                {
                    m_progressbar.Progress = progress;
                });
            };
            downMan.DownloadFile(Ad);
        }

        //All loading done

        private void LoadingComplete()
        {
            // Checks the current database's tables. If they pass, it returns Result.Ok with an
            // intent naming MainActivity to whoever started this activity and finishes; it does
            // not start MainActivity itself.
            SydeRo.Utils.Log("Checking NavDataDB integrity", "info");
            writeStatus("Checking Database integrity...\n");
            if (checkDBIntegrity())
            {
                Intent intent = new Intent(this, typeof(MainActivity));
                SetResult(Result.Ok, intent);
                Finish();
            }
            else
            {
                // A failed check marks the current record expired, so later runs of
                // CheckNavDataDBs will not accept it, and OK starts a new download.
                SydeRo.Utils.Log("Invalid current NavData.. ", "error");
                writeStatus("NavData Corrupt");
                Database db = DatabaseManager.GetDatabase("current");
                db.Status = "expired";
                DatabaseManager.UpdateDBInfo(db);
                AlertDialog.Builder alert = new AlertDialog.Builder(this);
                alert.SetTitle("NavData corrupt");
                alert.SetMessage("FentaDex has detected data corruption in the NavData, click OK to download new NavData.");

                alert.SetPositiveButton(Resource.String.ok, async (senderAlert, args) =>
                {
                    await DownloadCurrentNavdata();

                });

                RunOnUiThread(() =>
                {
                    alert.Show();
                });
            }
        }

        // Continue with the subscription check once the location dialog is dismissed

        void LocationDialogFragment.ILocationDialogDismissListener.OnLocationDialogDismissListener()
        {
            // The first-run location dialog calls this on dismissal, which resumes the chain at
            // CheckSubscription on a pool thread without waiting for it.
            Task.Run(() => CheckSubscription());
        }

        // check DB integrity , checks that the essential tables exist...

        public bool checkDBIntegrity()
        {
            // Every required table is checked even after one is missing, so each missing table is
            // logged and tracked; a null connection or any exception also makes the result false.
            bool valid = true;

            SQLite.SQLiteConnection conn = DatabaseManager.GetCurrentDBConnection();
            if (conn == null)
            {
                return false;
            }
            // The using block disposes the connection after the checks, so each call opens and
            // releases its own connection.
            using (conn)
            {
                try
                {
                    if (!DatabaseManager.TableExists("BOUNDARY_POINT", conn))
                    {
                        SydeRo.Utils.Log("Table BOUNDARY_POINT not found", "info");
                        GAService.GetGASInstance().Track_App_Event("ERROR", "Boundary point Table not found");
                        valid = false;
                    }
                    if (!DatabaseManager.TableExists("ZAIRPORT", conn))
                    {
                        SydeRo.Utils.Log("Table ZAIRPORT not found", "info");
                        GAService.GetGASInstance().Track_App_Event("ERROR", "ZAIRPORT Table not found");
                        valid = false;
                    }
                    if (!DatabaseManager.TableExists("ZCHART", conn))
                    {
                        SydeRo.Utils.Log("Table ZCHART not found", "info");
                        GAService.GetGASInstance().Track_App_Event("ERROR", "ZCHART Table not found");
                        valid = false;
                    }
                    if (!DatabaseManager.TableExists("ZCOMMS", conn))
                    {
                        SydeRo.Utils.Log("Table ZCOMMS not found", "info");
                        GAService.GetGASInstance().Track_App_Event("ERROR", "ZCOMMS Table not found");
                        valid = false;
                    }
                    if (!DatabaseManager.TableExists("ZDAPCHARTS", conn))
                    {
                        SydeRo.Utils.Log("Table ZDAPCHARTS not found", "info");
                        GAService.GetGASInstance().Track_App_Event("ERROR", "ZDAPCHARTS Table not found");
                        valid = false;
                    }
                    if (!DatabaseManager.TableExists("ZDOCUMENT", conn))
                    {
                        SydeRo.Utils.Log("Table ZDOCUMENT not found", "info");
                        GAService.GetGASInstance().Track_App_Event("ERROR", "ZDOCUMENT Table not found");
                        valid = false;
                    }
                    if (!DatabaseManager.TableExists("ZDOWNLOAD", conn))
                    {
                        SydeRo.Utils.Log("Table ZDOWNLOAD not found", "info");
                        GAService.GetGASInstance().Track_App_Event("ERROR", "ZDOWNLOAD Table not found");
                        valid = false;
                    }
                    if (!DatabaseManager.TableExists("ZDOWNLOADSECTION", conn))
                    {
                        SydeRo.Utils.Log("Table ZDOWNLOADSECTION not found", "info");
                        GAService.GetGASInstance().Track_App_Event("ERROR", "ZDOWNLOADSECTION Table not found");
                        valid = false;
                    }
                    if (!DatabaseManager.TableExists("ZNAVAID", conn))
                    {
                        SydeRo.Utils.Log("Table ZNAVAID not found", "info");
                        GAService.GetGASInstance().Track_App_Event("ERROR", "ZNAVAID Table not found");
                        valid = false;
                    }
                    if (!DatabaseManager.TableExists("ZOBSTACLE", conn))
                    {
                        SydeRo.Utils.Log("Table ZOBSTACLE not found", "info");
                        GAService.GetGASInstance().Track_App_Event("ERROR", "ZOBSTACLE Table not found");
                        valid = false;
                    }
                }
                catch (Exception e)
                {
                    SydeRo.Utils.Log("Error with current navdata" + e.Message, "error");
                    Firebase.Crash.FirebaseCrash.Report(e);
                    valid = false;
                }
            }

            return valid;
        }

        // Decompress database

        async Task<bool> DecompressDatabaseAndSetup(string readFrom)
        {
            // Find download to compare against
            Database db = DatabaseManager.GetDatabase("currentDownloading");
            // Prefers the "currentDownloading" record and falls back to "nextDownloading"; if
            // neither exists, false is returned and the caller discards the download and checks
            // again.
            if (db == null)
            {
                db = DatabaseManager.GetDatabase("nextDownloading");
            }
            if (db == null)
            {
                return false;
            }

            RunOnUiThread(() =>
            {
                m_progressbar.Visibility = ViewStates.Visible;
            });

            // dump onto database dir
            SydeRo.Utils.Log("about to decompress navdata from : " + readFrom, "info");
            // The archive is unpacked into DATABASEDIR with the bar showing progress;
            // ConfigureAwait(false) means the rest of the method may run off the UI thread, which
            // is why the bar updates below are posted.
            if (await SydeRo.Utils.Decompress(readFrom, SydeRo.Utils.DATABASEDIR, m_progressbar).ConfigureAwait(false))
            {
                SydeRo.Utils.Log("decompress successful", "info");
                RunOnUiThread(() =>
                {
                    m_progressbar.Progress = 100;
                });
                // The database path is built from the download URL: a URL ending in "nav_a.zip"
                // gives DATABASEDIR/nav_a.sqllite.
                string name = Path.GetFileNameWithoutExtension(db.Url);
                db.Path = System.IO.Path.Combine(SydeRo.Utils.DATABASEDIR, name+".sqllite");

                // update download
                DatabaseManager.UpdateDBInfo(db);

                SydeRo.Utils.Log(String.Format("NavData Database Path = {0}", db.Path), "info");

                // The new path is also written to the downloads database, alongside the record
                // update just before.
                DatabaseManager.UpdateDownloadsDatabase(db);

                // check if this is a current or next
                if (db.Status.Equals("currentDownloading"))
                {
                    // Promotion: the existing "current" record, if there is one, becomes "expired"
                    // and the unpacked one becomes "current"; the "next" branch works the same
                    // way, so each status has only one live record.
                    Database currentDb = DatabaseManager.GetDatabase("current");

                    if (currentDb != null)
                    {
                        currentDb.Status = "expired";
                        DatabaseManager.UpdateDBInfo(currentDb);
                    }
                    db.Status = "current";

                    SydeRo.Utils.Log("OpeningsActivity: updated current NavDataDB", "info");
                }
                else if (db.Status.Equals("nextDownloading"))
                {
                    Database nextDb = DatabaseManager.GetDatabase("next");

                    if (nextDb != null)
                    {
                        nextDb.Status = "expired";
                        DatabaseManager.UpdateDBInfo(nextDb);
                    }
                    db.Status = "next";

                    SydeRo.Utils.Log("OpeningsActivity: updated next NavDataDB", "info");
                }
                // Saved again because the status changed after the path was stored above; a record
                // in neither downloading state keeps its status.
                DatabaseManager.UpdateDBInfo(db);

                SydeRo.Utils.Log("DecompressDatabaseAndSetup Done", "info");
                return true;
            }
            else
            {
                // On failure the bar is removed from the layout and false is returned, so the
                // caller discards the download and starts the checks again.
                RunOnUiThread(() =>
                {
                    m_progressbar.Visibility = ViewStates.Gone;
                });
                return false;
            }
        }
    }
}
