// Stand-in for Plugin.Connectivity: the device is connected (to the servers' stand-ins) unless
// it is told otherwise.
namespace Plugin.Connectivity
{
	public interface IConnectivity
	{
		bool IsConnected { get; }
	}

	public static class CrossConnectivity
	{
		public static IConnectivity Current { get; } = new Connectivity ();
	}

	public sealed class Connectivity : IConnectivity
	{
		public bool IsConnected { get; set; } = true;
	}
}
