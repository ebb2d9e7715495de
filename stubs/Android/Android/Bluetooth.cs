// Stand-in for Android.Bluetooth, fed by the device: the lines "NAME,ADDRESS,paired" or
// "NAME,ADDRESS,nearby" of bluetooth.txt in the app's data folder. Paired devices are bonded;
// discovery finds the nearby ones, one ActionFound broadcast each, then ActionDiscoveryFinished.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.App;
using Android.Content;

namespace Android.Bluetooth
{
	public enum Bond
	{
		None = 10,
		Bonding = 11,
		Bonded = 12,
	}

	public class BluetoothDevice : Java.Lang.Object
	{
		public const string ActionFound = "android.bluetooth.device.action.FOUND";
		public const string ExtraDevice = "android.bluetooth.device.extra.DEVICE";

		public string Name { get; internal set; }
		public string Address { get; internal set; }
		public Bond BondState { get; internal set; }
	}

	public class BluetoothAdapter : Java.Lang.Object
	{
		public const string ActionDiscoveryFinished = "android.bluetooth.adapter.action.DISCOVERY_FINISHED";

		public static BluetoothAdapter DefaultAdapter { get; } = new BluetoothAdapter ();

		static IEnumerable<BluetoothDevice> Devices {
			get {
				var file = Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.Personal), "bluetooth.txt");
				return (File.Exists (file) ? File.ReadAllLines (file) : new string [0]).Select (l => l.Split (',')).Where (p => p.Length == 3)
					.Select (p => new BluetoothDevice { Name = p [0].Trim (), Address = p [1].Trim (), BondState = p [2].Trim () == "paired" ? Bond.Bonded : Bond.None });
			}
		}

		public ICollection<BluetoothDevice> BondedDevices => Devices.Where (d => d.BondState == Bond.Bonded).ToList ();

		public bool IsDiscovering { get; private set; }

		public bool StartDiscovery ()
		{
			IsDiscovering = true;
			foreach (var device in Devices.Where (d => d.BondState != Bond.Bonded))
				Application.Context.SendBroadcast (new Intent (BluetoothDevice.ActionFound).PutExtra (BluetoothDevice.ExtraDevice, device));
			Application.Context.SendBroadcast (new Intent (ActionDiscoveryFinished));
			return true;
		}

		public bool CancelDiscovery ()
		{
			IsDiscovering = false;
			return true;
		}
	}
}
