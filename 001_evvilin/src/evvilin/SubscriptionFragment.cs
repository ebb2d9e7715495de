/*
 * Lets the user sign in, sign out, sign up, reset or change a password, and lists the user's
 * subscriptions. OnCreateView binds the views, refills the email and password fields from saved
 * settings and shows subscriptions stored on the device. It then wires each button to Utils calls.
 * Passwords go through Utils.ConvertStringtoMD5 before they are sent, while the settings keep the
 * text as typed. After sign-in, the saved credentials drive GetListAsync, which loads the server
 * list off the UI thread, and DisplaySubscriptions writes that list into the subscriptions view.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Widget;
using Android.Views;
using SydeRo;
using Android.Graphics;
using Android.Text.Method;
using Android.Text;

using System.Threading.Tasks;

namespace evvilin
{
    [Register("evvilin.SubscriptionFragment")]
    public class SubscriptionFragment : Fragment
    {
        EditText m_emailEdit;
        EditText m_passwordEdit;
        Button m_signInButton;
        Button m_signUpButton;
        Button m_signOutButton;

        TextView m_subscriptions;
        TextView m_errorText;

        EditText m_newPassword;
        EditText m_confirmPassword;
        Button m_changePassword;
        Button m_resetPassword;

        ProgressBar m_progressBar;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.fragment_subscriptions, container, false);

            m_emailEdit = (EditText)view.FindViewById(Resource.Id.user_email_edit);
            m_passwordEdit = (EditText)view.FindViewById(Resource.Id.user_password_edit);
            m_signInButton = (Button)view.FindViewById(Resource.Id.user_login_button);
            m_signUpButton = (Button)view.FindViewById(Resource.Id.user_signup_button);
            m_signOutButton = (Button)view.FindViewById(Resource.Id.user_logout_button);

            m_subscriptions = (TextView)view.FindViewById(Resource.Id.user_subscriptions);
            m_newPassword = (EditText)view.FindViewById(Resource.Id.change_password);
            m_confirmPassword = (EditText)view.FindViewById(Resource.Id.change_password_2);
            m_changePassword = (Button)view.FindViewById(Resource.Id.change_button);
            m_resetPassword = (Button)view.FindViewById(Resource.Id.reset_password_button);
            m_progressBar = (ProgressBar)view.FindViewById(Resource.Id.progressBar1);

            m_errorText = (TextView)view.FindViewById(Resource.Id.login_errors);
            m_errorText.SetTextColor(Color.Red);

            // With an input type of 0, the field has no password variation until a saved password
            // is loaded below or the field gains focus.
            m_passwordEdit.InputType = 0;
            
            m_emailEdit.SetSelectAllOnFocus(true);
            m_passwordEdit.SetSelectAllOnFocus(true);

            m_newPassword.SetSelectAllOnFocus(true);
            m_confirmPassword.SetSelectAllOnFocus(true);

            String userEmail = Utils.getSetting("userEmail");
            if (!userEmail.Equals(""))
            {
                m_emailEdit.Text = userEmail;
                DisplayLocalSubscriptions();
            }

            String userPassword = Utils.getSetting("userPassword");
            if (!userPassword.Equals(""))
            {
                // Masking is switched on only when there is a saved password to hide; the focus
                // handler below does the same once the user starts typing.
                m_passwordEdit.InputType = Android.Text.InputTypes.ClassText | Android.Text.InputTypes.TextVariationPassword;
                m_passwordEdit.TransformationMethod = new PasswordTransformationMethod();
                m_passwordEdit.Text = userPassword;
            }
            m_passwordEdit.FocusChange += (sender, e) => {
                // Masking is applied when the field gains focus and is never removed when it loses
                // focus.
                if (m_passwordEdit.IsFocused)              
                    m_passwordEdit.InputType = Android.Text.InputTypes.ClassText | Android.Text.InputTypes.TextVariationPassword;
            };

            m_signOutButton.Click += (loginSender, loginArgs) =>
            {
                m_errorText.Text = "";
                Android.App.AlertDialog.Builder alert = new Android.App.AlertDialog.Builder(Activity);
                alert.SetTitle("Sign Out");
                alert.SetMessage("You will be signed out from this device, are you sure?");

                // Confirming restores the default username and password texts, deletes every
                // stored subscription and blanks the saved credentials, so the next OnCreateView
                // skips the local subscription list.
                alert.SetPositiveButton("Sign Out", async (senderAlert, args) =>
                {
                    m_emailEdit.Error = null;
                    m_passwordEdit.Error = null;
                    m_emailEdit.Text = GetString(Resource.String.default_username);
                    m_passwordEdit.Text = GetString(Resource.String.default_password);

                    m_subscriptions.Text = "";             
                    new SubscriptionManager().RemoveAllSubscriptions();
                    Utils.saveSetting("userEmail", "");
                    Utils.saveSetting("userPassword", "");
                    Toast.MakeText(Activity, "Successfully signed out", ToastLength.Short).Show();
                });

                alert.SetNegativeButton("Cancel", (senderAlert, args) =>
                {
                    return;
                });

                alert.Show();
            };

            m_signInButton.Click += async (loginSender, loginArgs) =>
            {
                m_errorText.Text = "";
                // The default username text counts as empty, so after a sign-out the user must
                // type an address before signing in.
                if (m_emailEdit.Text.Equals("") || m_emailEdit.Text.Equals(GetString(Resource.String.default_username)))
                {
                    m_emailEdit.Error = "Enter a valid email address";
                }
                else if (m_passwordEdit.Text.Equals(""))
                {
                    m_passwordEdit.Error = "Password cannot be blank";
                }
                else if (await Utils.UserLogIn(m_emailEdit.Text, Utils.ConvertStringtoMD5(m_passwordEdit.Text), Utils.UUID()))
                {
                    Toast.MakeText(Activity, "Successfully logged in", ToastLength.Short).Show();
                    m_emailEdit.Error = null;
                    m_passwordEdit.Error = null;
                    Utils.Log("User logged in successully", "info");
                    // The settings are saved before DisplaySubscriptions runs, because
                    // GetListAsync reads the email and password back from them.
                    Utils.saveSetting("userEmail", m_emailEdit.Text);
                    Utils.saveSetting("userPassword", m_passwordEdit.Text);
                    // Stored subscriptions are cleared so that only the newly signed-in user's
                    // server list is shown.
                    new SubscriptionManager().RemoveAllSubscriptions();
                    DisplaySubscriptions();
                }
                else
                {
                    m_errorText.Text = "Login error, email address or password incorrect";
                    m_emailEdit.Error = "Please check your username";
                    m_passwordEdit.Error = "Please check your password";
                }
            };

            m_resetPassword.Click += (object sender, EventArgs e) =>
            {
                m_errorText.Text = "";
                Android.App.AlertDialog.Builder alert = new Android.App.AlertDialog.Builder(Activity);
                alert.SetTitle("Reset Password");
                // Reset uses whatever email is in the field at that moment, even if it differs
                // from the saved one.
                alert.SetMessage("A new password will be sent to: " + m_emailEdit.Text);

                alert.SetPositiveButton("Reset", (senderAlert, args) =>
                {
                    if (Utils.ResetPassword(m_emailEdit.Text))
                    {
                        Toast.MakeText(Activity, "Password reset, check your email", ToastLength.Long).Show();
                    }
                    else
                    {
                        Toast.MakeText(Activity, "Could not reset password", ToastLength.Long).Show();
                        m_errorText.Text = "Could not reset password, please check the email address";
                    }
                });

                alert.SetNegativeButton("Cancel", (senderAlert, args) =>
                {
                    return;
                });

                alert.Show();
            };

            m_signUpButton.Click += (object sender, EventArgs e) =>
            {
                m_errorText.Text = "";
                Android.App.AlertDialog.Builder alert = new Android.App.AlertDialog.Builder(Activity);
                alert.SetTitle("Sign Up");
                alert.SetMessage("Create an account with Fentadex EFB");

                alert.SetPositiveButton("Create", (senderAlert, args) =>
                {
                    // Trailing characters of Environment.NewLine are stripped before matching, so
                    // a reply of EXISTS followed by a newline still reaches the EXISTS case; any
                    // reply that matches no case shows Unknown Error.
                    String ret = Utils.SignUpUser(m_emailEdit.Text, Utils.ConvertStringtoMD5(m_passwordEdit.Text)).TrimEnd(Environment.NewLine.ToCharArray());
                    switch (ret)
                    {
                        case "YES":
                            Toast.MakeText(Activity, "Successfully signed up", ToastLength.Long).Show();
                            break;
                        case "NO":
                            m_errorText.Text = "Could not create account";
                            break;
                        case "EXISTS":
                            m_errorText.Text = "User already exists";
                            break;
                        case "EXCEPTION":
                            m_errorText.Text = "An exception occured, please try again";
                            break;
                        case "NOINTERNET":
                            m_errorText.Text = "Could not connect to the server";
                            break;
                        default:
                            m_errorText.Text = "Unknown Error";
                            break;


                    }
                });

                alert.SetNegativeButton("Cancel", (senderAlert, args) =>
                {

                });

                alert.Show();
            };

            m_changePassword.Click += (object sender, EventArgs e) =>
            {
                m_errorText.Text = "";
                // The checks run in order: the two new entries must match, be at least 4
                // characters long and not be the literal text Password; each failure stops before
                // any dialog opens.
                if (!m_newPassword.Text.Equals(m_confirmPassword.Text))
                {
                    m_errorText.Text = "Passwords don't match";
                    return;
                }
                if (m_newPassword.Text.Length < 4)
                {
                    m_errorText.Text = "Please enter a password of at least 4 characters";
                    return;
                }
                if (m_newPassword.Text.Equals("Password"))
                {
                    m_errorText.Text = "Please enter and re-enter the new password";
                    return;
                }
                Android.App.AlertDialog.Builder alert = new Android.App.AlertDialog.Builder(Activity);
                alert.SetTitle("Change Password");
                alert.SetMessage("Please enter your current password");

                // The current password is typed into a field built inside the dialog and is read
                // only when Change is pressed.
                EditText currentPassword = new EditText(Activity);
                alert.SetView(currentPassword);
                alert.SetPositiveButton("Change", (senderAlert, args) =>
                {
                    // Both the current and the new password are hashed the same way as at sign-in
                    // before they are sent.
                    string cPass = Utils.ConvertStringtoMD5(currentPassword.Text);
                    string nPass = Utils.ConvertStringtoMD5(m_newPassword.Text);
                    if (Utils.changePassword(m_emailEdit.Text, cPass, nPass))
                    {
                        Toast.MakeText(Activity, "Password successfully changed", ToastLength.Long).Show();
                        // On success, the saved password and the sign-in field are updated so
                        // later subscription loads use the new password.
                        Utils.saveSetting("userPassword", m_newPassword.Text);
                        m_passwordEdit.Text = m_newPassword.Text;
                    }
                    else
                    {
                        m_errorText.Text = "Error: Could not change password";
                        Toast.MakeText(Activity, "Error: Password was not changed", ToastLength.Long).Show();
                    }
                });

                alert.SetNegativeButton("Cancel", (senderAlert, args) =>
                {
                    return;
                });

                alert.Show();
            };

            return view;
        }

        /// <summary>
        /// Shows the progress bar on the UI thread, then runs the blocking subscription load on the
        /// thread pool and returns that task unawaited; DisplaySubscriptions hides the bar when the
        /// task finishes.
        /// </summary>
        private Task<List<Subscription>> GetListAsync()
        {
            Activity.RunOnUiThread(() =>
            {
                m_progressBar.Visibility = ViewStates.Visible;
            });
            var task = Task.Run(() => {
                // The credentials come from settings, not from the text fields, so they must be
                // saved before this call.
                return Utils.LoadValidUserSubscriptions(Utils.getSetting("userEmail"), Utils.ConvertStringtoMD5(Utils.getSetting("userPassword")));
            });

            return task;
        }

        public async void DisplaySubscriptions()
        {
            // The view is cleared before the await so old entries disappear while the new list
            // loads.
            m_subscriptions.Text = "";
            List<Subscription> subs = await GetListAsync();
            // After the await the fragment may have been detached, which leaves Activity null; the
            // results are then dropped.
            if (IsAdded)
            {
                Activity.RunOnUiThread(() =>
                {
                    foreach (Subscription s in subs)
                    {
                        String name = getLocalisedSubName(s.name);
                        // Each line reads name ( date ), with the expiry date in the device's
                        // short date format.
                        m_subscriptions.Append(name + " ( " + s.GetExpiryDate().ToShortDateString() + " )" + "\n");
                    }
                    m_progressBar.Visibility = ViewStates.Gone;
                });
                
            }
        }

        /// <summary>
        /// Lists the subscriptions stored on the device without any network call, checks each one
        /// again with IsValid before showing it, and hides the progress bar in case it was left
        /// visible.
        /// </summary>
        public void DisplayLocalSubscriptions()
        {
            m_subscriptions.Text = "";
            SubscriptionManager subMgr = new SubscriptionManager();
            List<Subscription> subs = subMgr.GetAllValidSubscriptions();
            foreach (Subscription s in subs)
            {
                if (s.IsValid())
                {
                    String name = getLocalisedSubName(s.name);
                    m_subscriptions.Append(name + " ( " + s.GetExpiryDate().ToShortDateString() + " )" + "\n");
                }
            }
            m_progressBar.Visibility = ViewStates.Gone;
        }
        /*** Helper function for changing subscription name from server to appropriate language ***/
        private String getLocalisedSubName(String subName)
        {
            String name = subName;
            // * Get localised version
            int resource = Resources.GetIdentifier(subName.ToLower(), "string", Activity.PackageName);
            if (resource > 0)
                name = GetString(resource);
            return name;
        }
    }
}
