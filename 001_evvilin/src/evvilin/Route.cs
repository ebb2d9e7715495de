using System.Collections.Generic;
using System.Linq;
using Android.Graphics;
using SydeRo;
using Location = US.Sollanex.ME.Location;

namespace evvilin
{
	/// <summary>
	/// The route flown on the map: its legs in order, and the active one. A route of one point is
	/// one leg without an end point.
	/// </summary>
	public class Route
	{
		readonly List<RouteLeg> legs = new List<RouteLeg>();

		/// <summary>The index of the leg being flown.</summary>
		public int m_activeLeg;

		public string name;

		public Route(string name)
		{
			this.name = name;
		}

		public int getNumberofLegs() => legs.Count;

		public RouteLeg getFirstLeg() => legs.FirstOrDefault();

		public RouteLeg[] getRouteLegsArray() => legs.ToArray();

		public List<RouteLeg> getAllLegs() => legs.ToList();

		/// <summary>The points in route order: each leg's start, then the last leg's end.</summary>
		public List<RoutePoint> getRoutepoints()
		{
			var points = legs.Select(l => l.startPoint).ToList();
			if (legs.Count > 0 && legs.Last().endPoint != null)
				points.Add(legs.Last().endPoint);
			return points;
		}

		/// <summary>The points as the rows of the route database, numbered in route order.</summary>
		public List<NavDataObject> getAllRoutePoints() => getRoutepoints().Select((p, i) => new NavDataObject
		{
			ID = i + 1,
			identifier = p.name,
			name = p.name,
			latitude = (float)p.location.Latitude,
			longitude = (float)p.location.Longitude,
		}).ToList();

		/// <summary>The legs after the active one.</summary>
		public List<RouteLeg> getRemainingLegs() => legs.Skip(m_activeLeg + 1).ToList();

		public RoutePoint getRouteEndPoint() => legs.Last().endPoint ?? legs.Last().startPoint;

		public RouteLeg GetActiveLeg() => legs[m_activeLeg];

		public void SetActiveLeg(RouteLeg leg) => m_activeLeg = legs.IndexOf(leg);

		public void addRouteLeg(RouteLeg leg, int index) => legs.Insert(index, leg);

		public void deleteRouteLeg(RouteLeg leg) => legs.Remove(leg);

		public void RemoveAllLegs()
		{
			legs.Clear();
			m_activeLeg = 0;
		}

		/// <summary>The length in NM of the legs after the active one.</summary>
		public double GetLengthOfNextLegs() => getRemainingLegs().Sum(l => l.length);
	}

	/// <summary>A point of the route: its name, where it is and its name label for the map.</summary>
	public class RoutePoint
	{
		public string name;
		public Location location = new Location();
		public Bitmap label;

		public RoutePoint(string identifier, float density)
		{
			name = identifier;
			label = Bitmap.CreateBitmap((int)(80 * density), (int)(24 * density), Bitmap.Config.Argb8888);
			var paint = new Paint { AntiAlias = true, Color = Color.Black, TextSize = 16 * density };
			new Canvas(label).DrawText(identifier, 20 * density, 16 * density, paint);
		}
	}

	/// <summary>
	/// A leg of the route, along the great circle from its start to its end point: its true and
	/// magnetic bearing, its length in NM, a location every NM for the mile markers, and its label
	/// (the rocket box), to read along the leg and turned round to read the other way.
	/// </summary>
	public class RouteLeg
	{
		static int legs;

		public string name = "Leg" + System.Threading.Interlocked.Increment(ref legs);
		public RoutePoint startPoint, endPoint;
		public float bearingT, bearingM;
		public double length;
		public List<Location> markerLocations = new List<Location>();
		public Bitmap rocketBox, invertedRocketbox;

		public RouteLeg(RoutePoint start, RoutePoint end)
		{
			startPoint = start;
			endPoint = end;
			if (end == null)
				return;
			bearingT = (float)US.Sollanex.ME.Math.CourseFromLocation(start.location, end.location);
			bearingM = Utils.addHeadings(bearingT, -new GeoClass(start.location.Latitude, start.location.Longitude).getMagVar());
			length = US.Sollanex.ME.Math.NauticalMilesInRoute(new[] { start.location, end.location });
			for (int mile = 0; mile <= length; mile++)
				markerLocations.Add(US.Sollanex.ME.Math.LocationOnRadial(start.location, bearingT, mile));
			rocketBox = Utils.generateRocketbox(((int)System.Math.Round(bearingM)).ToString("000"), length.ToString("0.0"), false);
			invertedRocketbox = Utils.generateRocketbox(((int)System.Math.Round(bearingM)).ToString("000"), length.ToString("0.0"), true);
		}

		/// <summary>The great circle from start to end, in the given number of pieces.</summary>
		public Location[] getRouteLegCoordinates(int pieces) => Enumerable.Range(0, pieces + 1)
			.Select(i => i == pieces ? endPoint.location : US.Sollanex.ME.Math.LocationOnRadial(startPoint.location, bearingT, length * i / pieces)).ToArray();
	}
}
