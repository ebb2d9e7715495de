using System.Collections.Generic;
using Android.Content;
using Com.Getpebble.Android.Kit;
using Newtonsoft.Json;

namespace SydeRo
{
	/// <summary>The keys of the map's message to the Pebble watch app.</summary>
	public enum PebbleMessageKey
	{
		AppKeyAltitude,
		AppKeyGroundspeed,
		AppKeyInFlight,
	}

	/// <summary>A message for the watch app: text values by key, as JSON in PebbleKit's form.</summary>
	public class PebbleDictionary
	{
		readonly List<Dictionary<string, object>> pairs = new List<Dictionary<string, object>>();

		public void addPair(PebbleMessageKey key, string value)
		{
			pairs.Add(new Dictionary<string, object> { ["key"] = (int)key, ["type"] = "string", ["length"] = value.Length + 1, ["value"] = value });
		}

		public string toJsonString() => JsonConvert.SerializeObject(pairs);
	}

	/// <summary>The Pebble watch app that shows the flight's data, reached through PebbleKit.</summary>
	public class Pebble
	{
		static readonly Java.Util.UUID AppUuid = Java.Util.UUID.FromString("2f3a1c5e-8b7d-4e6f-9a0b-1c2d3e4f5a6b");
		readonly Context context;

		public Pebble(Context context)
		{
			this.context = context;
		}

		/// <summary>Sends a message (PebbleDictionary's JSON) to the watch app when a watch is connected.</summary>
		public void sendMessage(string json)
		{
			if (PebbleKit.IsWatchConnected(context))
			{
				PebbleKit.SendDataToPebble(context, AppUuid, Com.Getpebble.Android.Kit.Util.PebbleDictionary.FromJson(json));
			}
		}
	}
}
