/*
 * Walks the account screen through sign-in, password reset, sign-up, password change and sign-out,
 * sending text commands to the phone and checking the screen text each one returns. Stored
 * credentials are blanked first so the screen opens empty, and the server grant made before
 * logging in is what the subscription line reflects.
 */
using System;
using SydeRo;
using Xunit;

namespace evvilin.Tests
{
	public class AccountTests
	{
		static string Do (string command) => Device.Phone.Command (command);

		[Fact]
		public void TheAccountScreenSignsInChangesPasswordsAndSignsOut ()
		{
			SettingsTests.StartBehindTheChecks ();
			Utils.saveSetting ("userEmail", "");
			Utils.saveSetting ("userPassword", "");
			var screen = Do ("tap tab_fragment_subscription");
			Assert.Contains ("user_email_edit [EditText] \"\"", screen);

			Do ("type user_email_edit ifr2@example.com");
			// An email alone is refused with a blank-password error.
			Assert.Contains ("error: Password cannot be blank", Do ("tap user_login_button"));
			AppData.Server.Grant ("ifr2@example.com", "au.com.albenor.avplan.avplan20ifr", DateTime.Today);
			Assert.Matches ("user_password_edit \\[EditText\\] \"secret\".* \\(password\\)", Do ("type user_password_edit secret"));
			StartTests.WaitFor ("toast: Successfully logged in", Do ("tap user_login_button"));
			// A subscription granted today is listed as ending twelve months and two days on.
			StartTests.WaitFor ($"avplan20ifr ( {DateTime.Today.AddMonths (12).AddDays (2).ToShortDateString ()} )");
			Assert.Equal ("ifr2@example.com", Utils.getSetting ("userEmail"));
			Assert.Equal (Utils.getSetting ("userID"), FireBaseDatabaseManager.GetInstance ().user.Uid);

			Do ("tap reset_password_button");
			Assert.Contains ("toast: Password reset, check your email", Do ("button positive"));
			Do ("tap user_signup_button");
			Assert.Contains ("toast: Successfully signed up", Do ("button positive"));

			Do ("type change_password abc");
			Assert.Contains ("login_errors [TextView] \"Passwords don't match\"", Do ("tap change_button"));
			Do ("type change_password_2 abc");
			// With both fields now matching, "abc" at three characters fails the four-character
			// minimum.
			Assert.Contains ("Please enter a password of at least 4 characters", Do ("tap change_button"));
			Do ("type change_password newsecret");
			Do ("type change_password_2 newsecret");
			Assert.Contains ("dialog: Change Password", Do ("tap change_button"));
			// The confirmation dialog asks for the current password, which is still "secret".
			Do ("type edit secret");
			Assert.Contains ("toast: Password successfully changed", Do ("button positive"));
			Assert.Equal ("newsecret", Utils.getSetting ("userPassword"));

			Do ("tap user_logout_button");
			Assert.Contains ("toast: Successfully signed out", Do ("button positive"));
			Assert.Equal ("", Utils.getSetting ("userEmail"));
		}
	}
}
