// Stand-in for the Pebble watch and its SDK (PebbleKit), which no registry serves: a watch is
// connected, and it keeps the last message it got, which the device shows.
using Android.Content;

namespace Com.Getpebble.Android.Kit
{
	public static class PebbleKit
	{
		/// <summary>The last message the watch got, as JSON.</summary>
		public static string LastMessage { get; private set; }

		public static bool IsWatchConnected (Context context) => true;

		public static void SendDataToPebble (Context context, Java.Util.UUID watchappUuid, Util.PebbleDictionary data) => LastMessage = data.ToJsonString ();
	}
}

namespace Com.Getpebble.Android.Kit.Util
{
	public class PebbleDictionary : Java.Lang.Object
	{
		string json;

		public static PebbleDictionary FromJson (string jsonString) => new PebbleDictionary { json = jsonString };

		public string ToJsonString () => json;
	}
}
