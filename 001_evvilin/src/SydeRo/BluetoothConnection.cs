using System;
using System.Collections.Generic;
using System.IO;
using Android.Bluetooth;

namespace SydeRo
{
	/// <summary>The Enigma ADS-B receiver over Bluetooth: one shared manager, for the device chosen.</summary>
	public static class BluetoothConnection
	{
		public static BluetoothHandler BTManager;

		/// <summary>Stops any manager running and reads the device at this address on a pool thread.</summary>
		public static void connect(string address)
		{
			BTManager?.stop();
			BTManager = new BluetoothHandler(address);
			System.Threading.ThreadPool.QueueUserWorkItem(o => BTManager.start());
		}
	}

	/// <summary>Reads the receiver's text lines from its serial port into its traffic, by aircraft address.</summary>
	public class BluetoothHandler
	{
		static readonly Java.Util.UUID SerialPort = Java.Util.UUID.FromString("00001101-0000-1000-8000-00805F9B34FB");
		readonly string address;
		readonly Dictionary<string, AdsbTraffic> m_traffic = new Dictionary<string, AdsbTraffic>();
		readonly System.Timers.Timer m_updateTimer = new System.Timers.Timer(15000);
		BluetoothSocket socket;
		bool m_running;

		public BluetoothHandler(string address)
		{
			this.address = address;
			// Silent aircraft go as the ADS-Pi's do.
			m_updateTimer.Elapsed += delegate { AdspiHandler.forgetSilentTraffic(m_traffic); };
			m_updateTimer.Start();
		}

		public bool isRunning() => m_running;

		public Dictionary<string, AdsbTraffic> getTraffic()
		{
			lock (m_traffic)
			{
				return new Dictionary<string, AdsbTraffic>(m_traffic);
			}
		}

		public void start()
		{
			try
			{
				socket = BluetoothAdapter.DefaultAdapter.GetRemoteDevice(address).CreateRfcommSocketToServiceRecord(SerialPort);
				socket.Connect();
				m_running = true;
				using (var reader = new StreamReader(socket.InputStream))
				{
					string line;
					while (m_running && (line = reader.ReadLine()) != null)
					{
						var fields = line.Split(',');
						if (fields.Length < 5)
						{
							continue;
						}
						lock (m_traffic)
						{
							if (!m_traffic.TryGetValue(fields[4], out var traffic))
							{
								m_traffic[fields[4]] = traffic = new AdsbTraffic { source = AdsbTraffic.Source.Enigma };
							}
							traffic.update(line);
						}
					}
				}
			}
			catch (Exception e)
			{
				Utils.Log("BluetoothHandler: could not read the receiver " + e.Message, "info");
			}
			m_running = false;
		}

		public void stop()
		{
			m_running = false;
			m_updateTimer.Stop();
			socket?.Close();
		}
	}
}
