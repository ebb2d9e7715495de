// Stand-in for Plugin.Connectivity: the device is always connected (to the servers' stand-ins).
namespace Plugin.Connectivity
{
	public interface IConnectivity
	{
		bool IsConnected { get; }
	}

	public static class CrossConnectivity
	{
		public static IConnectivity Current { get; } = new Connectivity ();

		sealed class Connectivity : IConnectivity
		{
			public bool IsConnected => true;
		}
	}
}
