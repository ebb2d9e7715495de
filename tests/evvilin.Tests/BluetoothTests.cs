/*
 * Writes a file of paired and nearby devices, opens a Caller screen, and from it starts the device
 * list for a result, so the picked address comes back the way it does to the app's own callers.
 * Looper.Post runs each step on the app's looper, and each "wait 1" gives it time to finish.
 */
using System.IO;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using SydeRo;
using Xunit;

namespace evvilin.Tests
{
	public class BluetoothTests
	{
		/// <summary>A screen that asks for a device, as the app's callers do.</summary>
		public class Caller : Activity
		{
			/// <summary>
			/// Static so the test can read it once the activity has handled the result; it stays
			/// set across tests.
			/// </summary>
			public static string Address;

			protected override void OnActivityResult (int requestCode, Result resultCode, Intent data)
			{
				// Only an OK result for the connect request sets the address.
				if (requestCode == Utils.REQUEST_CONNECT_DEVICE && resultCode == Result.Ok)
					Address = data.GetStringExtra (DeviceListActivity.EXTRA_DEVICE_ADDRESS);
			}
		}

		[Fact]
		public void TheDeviceListReturnsTheAddressPicked ()
		{
			File.WriteAllLines (Path.Combine (AppData.Folder, "bluetooth.txt"), new [] { "Garmin GDL 39,00:11:22:33:44:55,paired", "Traffic receiver,66:77:88:99:AA:BB,nearby" });
			Device.Phone.Start ();
			Looper.Post (() => Application.Context.StartActivity (new Intent (Application.Context, typeof (Caller))));
			Device.Phone.Command ("wait 1");
			Looper.Post (() => Activity.Stack.OfType<Caller> ().Last ().StartActivityForResult (new Intent (Application.Context, typeof (DeviceListActivity)), Utils.REQUEST_CONNECT_DEVICE));
			var screen = Device.Phone.Command ("wait 1");
			Assert.Contains ("paired_devices [ListView] 0: Garmin GDL 39\\n00:11:22:33:44:55", screen);
			Assert.Contains ("new_devices [ListView] 0: Traffic receiver\\n66:77:88:99:AA:BB", Device.Phone.Command ("tap button_scan"));
			Device.Phone.Command ("pick new_devices 0");
			Assert.Equal ("66:77:88:99:AA:BB", Caller.Address);
		}
	}
}
