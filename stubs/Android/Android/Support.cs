// Stand-in for the support libraries, permissions and package information: every permission is
// granted; a request for one is answered at once.
using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;

namespace Android
{
	public static class Manifest
	{
		public static class Permission
		{
			public const string AccessFineLocation = "android.permission.ACCESS_FINE_LOCATION";
			public const string AccessCoarseLocation = "android.permission.ACCESS_COARSE_LOCATION";
			public const string WriteExternalStorage = "android.permission.WRITE_EXTERNAL_STORAGE";
		}
	}
}

namespace Android.Content.PM
{
	public enum Permission
	{
		Granted = 0,
		Denied = -1,
	}

	[Flags]
	public enum ConfigChanges
	{
		KeyboardHidden = 0x20,
		Orientation = 0x80,
		ScreenSize = 0x400,
	}

	public class PackageInfo : Java.Lang.Object
	{
		public string VersionName { get; internal set; }
	}

	public class PackageManager : Java.Lang.Object
	{
		/// <summary>The installed app's version: its manifest's versionName, set by the device.</summary>
		public static string InstalledVersionName { get; set; }

		public PackageInfo GetPackageInfo (string packageName, int flags) => new PackageInfo { VersionName = InstalledVersionName };
	}
}

namespace Android.Runtime
{
	[AttributeUsage (AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
	public sealed class GeneratedEnumAttribute : Attribute
	{
	}
}

namespace Android.Graphics.Drawables
{
	public class Drawable : Java.Lang.Object
	{
	}
}

namespace Android.Support.V4.Content
{
	public static class ContextCompat
	{
		public static Android.Content.PM.Permission CheckSelfPermission (Context context, string permission) => Android.Content.PM.Permission.Granted;

		/// <summary>
		/// The id is ignored in this stub and a blank drawable returned, where Android loads the
		/// resource and throws for an id it does not have.
		/// </summary>
		public static Drawable GetDrawable (Context context, int id) => new Drawable ();

		public static int GetColor (Context context, int id) => Android.Graphics.Color.Parse (context.Resources.GetString (id));
	}
}

namespace Android.Support.V4.App
{
	public static class ActivityCompat
	{
		public static void RequestPermissions (Activity activity, string[] permissions, int requestCode)
			=> Looper.Post (() => activity.OnRequestPermissionsResult (requestCode, permissions, permissions.Select (p => Android.Content.PM.Permission.Granted).ToArray ()));
	}
}

namespace Android.Support.V7.Widget
{
	public class Toolbar : Android.Views.ViewGroup
	{
		public Toolbar (Context context, Android.Util.IAttributeSet attrs) : base (context)
		{
		}

		public string Title { get; set; }

		public void SetNavigationIcon (int resId)
		{
		}
	}
}

namespace Android.Support.V7.App
{
	public class ActionBar : Java.Lang.Object
	{
		public void SetDisplayHomeAsUpEnabled (bool showHomeAsUp) { }
		public void SetHomeButtonEnabled (bool enabled) { }
	}

	public class AppCompatActivity : Activity
	{
		public ActionBar SupportActionBar { get; private set; }

		/// <summary>
		/// The toolbar is ignored in this stub: a new ActionBar not tied to it is made, and its
		/// methods do nothing, so no setting reaches the toolbar.
		/// </summary>
		public void SetSupportActionBar (Android.Support.V7.Widget.Toolbar toolbar) => SupportActionBar = new ActionBar ();
	}
}
