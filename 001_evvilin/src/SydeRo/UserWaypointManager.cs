using System.Collections.Generic;
using System.Linq;

namespace SydeRo
{
	/// <summary>The user's own waypoints, kept in the settings database.</summary>
	public class UserWaypointManager
	{
		static readonly UserWaypointManager instance = new UserWaypointManager();

		public delegate void WaypointsChangedHandler();
		public event WaypointsChangedHandler OnWaypointsChanged;

		public static UserWaypointManager GetInstance()
		{
			return instance;
		}

		public List<WaypointDatabaseModel> GetAllUserWaypoints()
		{
			lock (SettingsDBHelper.Instance)
			{
				return SettingsDBHelper.Instance.Table<WaypointDatabaseModel>().Where(v => v.deleted.Equals(false)).ToList();
			}
		}

		/// <summary>Saves a new waypoint under the next free id and tells who listens.</summary>
		public void SaveUserWaypoint(WaypointDatabaseModel waypoint)
		{
			lock (SettingsDBHelper.Instance)
			{
				waypoint.ID = SettingsDBHelper.Instance.Table<WaypointDatabaseModel>().ToList().Select(v => v.ID).DefaultIfEmpty().Max() + 1;
				SettingsDBHelper.Instance.Insert(waypoint);
			}
			OnWaypointsChanged?.Invoke();
		}
	}
}
