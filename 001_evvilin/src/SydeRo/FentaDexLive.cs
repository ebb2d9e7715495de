using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using Newtonsoft.Json;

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

	/// <summary>
	/// Live position sharing: each report goes to the live server, which answers with the last
	/// reports of the other aircraft as traffic records (AdsbTraffic.update(byte[])).
	/// </summary>
	public static class FentaDexLiveConnection
	{
		public static LiveHandler Handler;

		public static void Connect()
		{
			if (Handler == null)
			{
				Handler = new LiveHandler();
			}
		}

		public class LiveHandler
		{
			const int RecordLength = 44;
			static readonly HttpClient client = new HttpClient();
			readonly Dictionary<string, AdsbTraffic> m_traffic = new Dictionary<string, AdsbTraffic>();

			/// <summary>Sends the report and keeps the traffic the server answers; aircraft no longer in it are hidden.</summary>
			public void Send(PositionReport report)
			{
				try
				{
					var content = new StringContent(JsonConvert.SerializeObject(report), Encoding.UTF8, "application/json");
					var records = client.PostAsync(Utils.ServerAddress("LIVE_URL", "https://live.fentadex.example/position"), content).Result.Content.ReadAsByteArrayAsync().Result;
					lock (m_traffic)
					{
						foreach (var traffic in m_traffic.Values)
						{
							traffic.Show = false;
						}
						for (int i = 0; i + RecordLength <= records.Length; i += RecordLength)
						{
							var traffic = new AdsbTraffic();
							traffic.update(records[i..(i + RecordLength)]);
							traffic.Show = true;
							m_traffic[traffic.trafficID] = traffic;
						}
					}
				}
				catch (Exception e)
				{
					Utils.Log("FentaDex Live: could not send the position " + e.Message, "info");
				}
			}

			public Dictionary<string, AdsbTraffic> GetTraffic()
			{
				lock (m_traffic)
				{
					return new Dictionary<string, AdsbTraffic>(m_traffic);
				}
			}
		}
	}
}
