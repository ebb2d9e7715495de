using System.Collections.Generic;

namespace SydeRo
{
	/// <summary>A position report for live sharing.</summary>
	public class PositionReport
	{
		public int altitude, groundSpeed, heading, status;
		public double latitude, longitude;
		public string callsign, udid;

		public void setUDID(string udid)
		{
			this.udid = udid;
		}
	}

	/// <summary>TODO(issue 11): live position sharing.</summary>
	public static class FentaDexLiveConnection
	{
		public static LiveHandler Handler;

		public static void Connect()
		{
		}

		public class LiveHandler
		{
			public void Send(PositionReport report)
			{
			}

			public Dictionary<string, AdsbTraffic> GetTraffic() => new Dictionary<string, AdsbTraffic>();
		}
	}

	/// <summary>TODO(issue 11): Bluetooth traffic receiver.</summary>
	public static class BluetoothConnection
	{
		public static AdspiHandler BTManager;
	}
}
