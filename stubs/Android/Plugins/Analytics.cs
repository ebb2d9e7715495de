// Stand-in for the app's analytics service (Google Analytics): events are counted here and go
// nowhere.
namespace evvilin
{
	public class GAService
	{
		static readonly GAService instance = new GAService ();

		public static GAService GetGASInstance () => instance;

		public int EventsTracked { get; private set; }

		public void Track_App_Event (string category, string message) => EventsTracked++;
	}
}
