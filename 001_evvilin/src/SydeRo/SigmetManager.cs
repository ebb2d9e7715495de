using System.Threading.Tasks;

namespace SydeRo
{
	/// <summary>
	/// The SIGMET states the map refreshes. The map's two-minute refresh timer is never started,
	/// so there is nothing to refresh yet: only what the map's code names is here.
	/// </summary>
	public class SigmetManager
	{
		static readonly SigmetManager instance = new SigmetManager();

		public static SigmetManager GetInstance()
		{
			return instance;
		}

		public Task updateSigmetStates()
		{
			return Task.CompletedTask;
		}
	}
}
