using System;
using System.Collections.Generic;
using System.Globalization;
using Firebase.Database;
using Java.Util;

namespace SydeRo
{
	/// <summary>A METAR of an aerodrome: its text and issue time (UTC).</summary>
	public class Metar
	{
		public string text { get; set; }
		public DateTime time { get; set; }
	}

	/// <summary>An ATIS of an aerodrome.</summary>
	public class Atis
	{
		public string text { get; set; }
	}

	/// <summary>A NOTAM: its id, text and when it was made (UTC).</summary>
	public class Notam
	{
		public string notam { get; set; }
		public string text { get; set; }
		public DateTime created { get; set; }
	}

	/// <summary>Reads the METAR (child METAR: metar_text, time) of an airport's snapshot; null where there is none.</summary>
	public class MetarExtractor : Java.Lang.Object, IValueEventListener
	{
		readonly Action<Metar> action;

		public MetarExtractor(Action<Metar> action)
		{
			this.action = action;
		}

		public void OnDataChange(DataSnapshot dataSnapshot)
		{
			try
			{
				var metar = dataSnapshot.Child("METAR");
				action(metar.Exists() ? new Metar { text = metar.Child("metar_text").Value.ToString(), time = DateTime.Parse(metar.Child("time").Value.ToString(), CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal) } : null);
			}
			catch (Exception e)
			{
				Utils.Log($"ERROR getting FireBase METAR: {e}", "info");
				action(null);
			}
		}

		public void OnCancelled(DatabaseError databaseError)
		{
			Utils.Log("Error reading FB Metar database: " + databaseError, "info");
		}
	}

	/// <summary>Reads the ATIS (child ATIS: atis_text) of an airport's snapshot; null where there is none.</summary>
	public class AtisExtractor : Java.Lang.Object, IValueEventListener
	{
		readonly Action<Atis> action;

		public AtisExtractor(Action<Atis> action)
		{
			this.action = action;
		}

		public void OnDataChange(DataSnapshot dataSnapshot)
		{
			var atis = dataSnapshot.Child("ATIS/atis_text");
			action(atis.Exists() ? new Atis { text = atis.Value.ToString() } : null);
		}

		public void OnCancelled(DatabaseError databaseError)
		{
			Utils.Log("Error reading FB ATIS database: " + databaseError, "info");
		}
	}

	/// <summary>Reads the NOTAMs (children of NOTAM: notam, text, created) of an airport's snapshot.</summary>
	public class NotamExtractor : Java.Lang.Object, IValueEventListener
	{
		readonly Action<List<Notam>> action;

		public NotamExtractor(Action<List<Notam>> action)
		{
			this.action = action;
		}

		public void OnDataChange(DataSnapshot dataSnapshot)
		{
			var notams = new List<Notam>();
			IIterator children = dataSnapshot.Child("NOTAM").Children.Iterator();
			while (children.HasNext)
			{
				var child = (DataSnapshot)children.Next();
				notams.Add(new Notam
				{
					notam = child.Child("notam").Value.ToString(),
					text = child.Child("text").Value.ToString(),
					created = DateTime.Parse(child.Child("created").Value.ToString(), CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal),
				});
			}
			action(notams);
		}

		public void OnCancelled(DatabaseError databaseError)
		{
			Utils.Log("Error reading FB NOTAM database: " + databaseError, "info");
		}
	}

	/// <summary>Tells of the read state of the user's NOTAMs (children keyed by NOTAM id, '/' as '_').</summary>
	public class NotamReadManager : Java.Lang.Object, IChildEventListener
	{
		static readonly NotamReadManager instance = new NotamReadManager();

		public delegate void NotamReadStateChangedHandler(string notam, bool read);
		public event NotamReadStateChangedHandler OnNotamReadStateChanged;

		public static NotamReadManager GetInstance()
		{
			return instance;
		}

		void Tell(DataSnapshot snapshot, bool present)
		{
			OnNotamReadStateChanged?.Invoke(snapshot.Key, present && snapshot.Value?.ToString() == "true");
		}

		public void OnChildAdded(DataSnapshot snapshot, string previousChildName) => Tell(snapshot, true);
		public void OnChildChanged(DataSnapshot snapshot, string previousChildName) => Tell(snapshot, true);
		public void OnChildMoved(DataSnapshot snapshot, string previousChildName) { }
		public void OnChildRemoved(DataSnapshot snapshot) => Tell(snapshot, false);
		public void OnCancelled(DatabaseError error) { }
	}
}
