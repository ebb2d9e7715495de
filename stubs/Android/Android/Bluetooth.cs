// Stand-in for Android.Bluetooth, fed by the device: the lines "NAME,ADDRESS,paired" or
// "NAME,ADDRESS,nearby" of bluetooth.txt in the app's data folder. Paired devices are bonded;
// discovery finds the nearby ones, one ActionFound broadcast each, then ActionDiscoveryFinished.
// A serial (RFCOMM) socket to a device reads what is written to bluetooth-ADDRESS.txt in the data
// folder (the address with '-' for ':'), as it is written.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.App;
using Android.Content;

namespace Android.Bluetooth
{
	/// <summary>
	/// Discovery here ends inside StartDiscovery itself, with no radio scan and no wait in between.
	/// </summary>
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

		/// <summary>
		/// The UUID is ignored here, while Android uses it to find the service on the device.
		/// </summary>
		public BluetoothSocket CreateRfcommSocketToServiceRecord (Java.Util.UUID uuid) => new BluetoothSocket (this);
	}

	public class BluetoothSocket : Java.Lang.Object
	{
		readonly BluetoothDevice device;

		internal BluetoothSocket (BluetoothDevice device)
		{
			this.device = device;
		}

		public Stream InputStream { get; private set; }

		public void Connect ()
		{
			var file = Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.Personal), "bluetooth-" + device.Address.Replace (':', '-') + ".txt");
			if (!File.Exists (file))
				throw new Java.IO.IOException ("read failed, socket might closed or timeout");
			InputStream = new Feed (new FileStream (file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite));
		}

		/// <summary>
		/// A read still waiting in Feed then throws ObjectDisposedException here, where Android
		/// throws IOException.
		/// </summary>
		public void Close () => InputStream?.Dispose ();

		/// <summary>A file read as it grows: a read waits for more, as a socket does.</summary>
		sealed class Feed : Stream
		{
			readonly FileStream file;

			public Feed (FileStream file)
			{
				this.file = file;
			}

			public override int Read (byte[] buffer, int offset, int count)
			{
				int read;
				while ((read = file.Read (buffer, offset, count)) == 0 && file.CanRead)
					System.Threading.Thread.Sleep (200);
				return read;
			}

			protected override void Dispose (bool disposing) => file.Dispose ();

			public override bool CanRead => true;
			public override bool CanSeek => false;
			public override bool CanWrite => false;
			public override long Length => throw new NotSupportedException ();
			public override long Position { get => throw new NotSupportedException (); set => throw new NotSupportedException (); }
			public override void Flush () { }
			public override long Seek (long offset, SeekOrigin origin) => throw new NotSupportedException ();
			public override void SetLength (long value) => throw new NotSupportedException ();
			public override void Write (byte[] buffer, int offset, int count) => throw new NotSupportedException ();
		}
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

		public BluetoothDevice GetRemoteDevice (string address) => Devices.FirstOrDefault (d => d.Address == address) ?? new BluetoothDevice { Address = address };

		public bool IsDiscovering { get; private set; }

		public bool StartDiscovery ()
		{
			// IsDiscovering stays true after ActionDiscoveryFinished until CancelDiscovery is
			// called, unlike Android, where it turns false when discovery ends.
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
