using System;
using Android.Content;
using Android.Widget;
using SydeRo;

namespace evvilin
{
	/// <summary>What a HUD box shows, in the order of the "Select Info" list (Resource.Array.selectinfO).</summary>
	public enum HudBoxType
	{
		Destination,
		GroundSpeed,
		Latitude,
		Longitude,
		Altitude,
		Track,
		HeightAboveGround,
		Distance,
		ETI,
		ETA,
		DesiredTrack,
		RemainingDistance,
		CrossTrackError,
		UTCTime,
		Timer,
	}

	/// <summary>The request codes of the activities the map starts for a result.</summary>
	public enum ActivityResults
	{
		TerminalsDialog = 3,
	}

	/// <summary>
	/// A box of the map's HUD: its text view (box) shows the value of its type as the map reports
	/// it. The type is kept in the setting HudBox&lt;name&gt;; box 0 is the destination box.
	/// </summary>
	public class HudBox : LinearLayout
	{
		public readonly string name;
		public readonly TextView box;
		HudBoxType type;
		readonly DateTime started = DateTime.UtcNow;

		public HudBox(string name, MapFragment owner, Context context) : base(context)
		{
			this.name = name;
			box = new TextView(context) { Text = "---", Tag = name, ContentDescription = "HudBox" + name };
			AddView(box);
			// A box without a setting (box 0) shows the destination.
			type = (HudBoxType)System.Math.Max(0, Utils.getIntSetting("HudBox" + name));
			owner.OnDestinationChanged += destination => Show(HudBoxType.Destination, destination);
			owner.OnAirCraftGroundSpeedChanged += speed => Show(HudBoxType.GroundSpeed, speed + " kt");
			owner.OnAirCraftLocationChanged += location =>
			{
				Show(HudBoxType.Latitude, new AvPlanCoordinate().FromDouble(location.Latitude).ToStringDM("Lat"));
				Show(HudBoxType.Longitude, new AvPlanCoordinate().FromDouble(location.Longitude).ToStringDM("Long"));
			};
			owner.OnAirCraftAltitudeChanged += altitude => Show(HudBoxType.Altitude, altitude + " ft");
			owner.OnAirCraftDirectionChanged += track => Show(HudBoxType.Track, string.Format("{0:000}°", track));
			owner.OnAglChanged += agl => Show(HudBoxType.HeightAboveGround, agl + " ft AGL");
			owner.OnDistanceChanged += distance => Show(HudBoxType.Distance, string.Format("{0:0.0} nm", distance));
			owner.OnETIChanged += eti => Show(HudBoxType.ETI, eti.ToString(@"hh\:mm"));
			owner.OnETAChanged += eta => Show(HudBoxType.ETA, eta.ToString("HH:mm") + "Z");
			owner.OnDesiredTrackChanged += dtk => Show(HudBoxType.DesiredTrack, string.Format("DTK {0:000}°", dtk));
			owner.OnRemainingDistanceChanged += distance => Show(HudBoxType.RemainingDistance, string.Format("{0:0.0} nm to go", distance));
			owner.OnCrossTrackErrorChanged += xte => Show(HudBoxType.CrossTrackError, string.Format("XTE {0:0.0} nm", xte));
			owner.OnTimerElapsed += () =>
			{
				Show(HudBoxType.UTCTime, DateTime.UtcNow.ToString("HH:mm:ss") + "Z");
				Show(HudBoxType.Timer, (DateTime.UtcNow - started).ToString(@"hh\:mm\:ss"));
			};
			owner.OnRouteCleared += () =>
			{
				if (type >= HudBoxType.Distance && type <= HudBoxType.CrossTrackError)
					box.Text = "---";
			};
		}

		void Show(HudBoxType shown, string value)
		{
			if (shown == type)
				box.Text = value;
		}

		/// <summary>Shows another kind of value from now on, and keeps it.</summary>
		public void SetType(HudBoxType newType)
		{
			type = newType;
			box.Text = "---";
			Utils.saveSetting("HudBox" + name, (int)newType);
		}

		public void setBigHudSize(bool big)
		{
			box.SetTextSize(Android.Util.ComplexUnitType.Sp, big ? 28 : 16);
		}
	}
}
