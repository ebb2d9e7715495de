// Stand-in for the phone: dotnet run --project stubs/device -- --data DIR [--servers URL]
// It makes DIR the app's data folder (Environment.SpecialFolder.Personal), points the app's server
// settings at the servers' stand-in at URL when given, starts the manifest's launcher activity on
// its UI thread, prints the screen after each step and reads one command a line from stdin:
//   tap ID [N] | tap notification | longtap ID | type ID TEXT | pick ID N |
//   button positive|negative|neutral | menu ID|TITLE | back | wait SECONDS | screen | quit |
//   tapmap ID LAT LON | longtap ID LAT LON | drag ID LAT LON | release ID | pinch ID FACTOR |
//   location LAT LON [ALT SPEED BEARING [ACCURACY]] | gps on|off
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace Device
{
	static class Program
	{
		static int Main (string[] args)
		{
			string data = "device-data", servers = null;
			for (int i = 0; i + 1 < args.Length; i += 2) {
				if (args [i] == "--data")
					data = args [i + 1];
				else if (args [i] == "--servers")
					servers = args [i + 1];
			}
			Directory.CreateDirectory (data);
			Environment.SetEnvironmentVariable ("XDG_DOCUMENTS_DIR", Path.GetFullPath (data));
			if (servers != null)
				foreach (var setting in Servers.Server.SettingsFor (servers.TrimEnd ('/')))
					Environment.SetEnvironmentVariable (setting.Key, setting.Value);

			Console.Write (Phone.Start ());

			string line;
			while ((line = Console.ReadLine ()) != null) {
				line = line.Trim ();
				if (line == "" || line.StartsWith ("#"))
					continue;
				if (line == "quit")
					break;
				Console.Write (Phone.Command (line));
			}
			return 0;
		}
	}
}

namespace Device
{
	/// <summary>The phone: its UI thread, the app started from its manifest, and its commands.</summary>
	public static class Phone
	{
		/// <summary>Starts the UI thread and the manifest's launcher activity; gives the screen.</summary>
		public static string Start ()
		{
			var app = typeof (evvilin.MainActivity).Assembly;
			XDocument manifest;
			using (var stream = app.GetManifestResourceStream ("AndroidManifest.xml"))
				manifest = XDocument.Load (stream);
			XNamespace android = "http://schemas.android.com/apk/res/android";
			Context.Package = (string) manifest.Root.Attribute ("package");
			Android.Content.PM.PackageManager.InstalledVersionName = (string) manifest.Root.Attribute (android + "versionName");
			var launcher = manifest.Descendants ("activity").First (a => a.Descendants ("category").Any (c => (string) c.Attribute (android + "name") == "android.intent.category.LAUNCHER"));
			var launcherType = app.GetType ((string) launcher.Attribute (android + "name"), true);
			if (!Looper.Running) {
				new Thread (() => Looper.Run (CancellationToken.None)) { IsBackground = true, Name = "UI" }.Start ();
				while (!Looper.Running)
					Thread.Sleep (10);
			}
			// A new start ends what an earlier one left running.
			Looper.Post (() => {
				foreach (var activity in Activity.Stack.Reverse ())
					activity.Finish ();
				foreach (var dialog in Dialog.Showing)
					dialog.Dismiss ();
				Android.Gms.Location.LocationServices.Reset ();
				lock (Looper.Crashes)
					Looper.Crashes.Clear ();
			});
			Looper.Post (() => Application.Context.StartActivity (new Intent (Application.Context, launcherType)));
			Screen.Settle (3);
			return Screen.Text ();
		}

		/// <summary>Runs one command, waits for the app to settle, and gives the screen.</summary>
		public static string Command (string line)
		{
			var text = "> " + line + "\n";
			try {
				if (!Commands.Run (line))
					text += "unknown command: " + line + "\n";
			} catch (Exception e) {
				text += "error: " + e.Message + "\n";
			}
			Screen.Settle (line.StartsWith ("wait ") ? double.Parse (line.Substring (5), System.Globalization.CultureInfo.InvariantCulture) : 0.5);
			return text + Screen.Text ();
		}
	}
}
