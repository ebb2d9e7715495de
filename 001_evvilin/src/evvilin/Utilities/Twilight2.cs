using System;

namespace evvilin.Utilities
{
	/// <summary>The times of a day at a place.</summary>
	public class SunAndMoonData
	{
		/// <summary>Beginning of daylight: the sun 6° below the horizon in the morning.</summary>
		public DateTime CivilTwilightStart { get; set; }

		/// <summary>End of daylight: the sun 6° below the horizon in the evening.</summary>
		public DateTime CivilTwilightEnd { get; set; }
	}

	/// <summary>
	/// Civil twilight from the sun's position (the almanac's sunrise equation, zenith 96°). Where
	/// the sun does not reach the zenith that day, the start and end are the day's midnight.
	/// </summary>
	public class Twilight2
	{
		const double CivilZenith = 96;

		static double Sin(double degrees) => Math.Sin(degrees * Math.PI / 180);
		static double Cos(double degrees) => Math.Cos(degrees * Math.PI / 180);
		static double Normal(double value, double range) => (value % range + range) % range;

		/// <summary>The day's civil twilight at the place, in the time zone of the offset (hours from UTC).</summary>
		public SunAndMoonData GetData(DateTime date, float latitude, float longitude, int utcOffset)
		{
			return new SunAndMoonData
			{
				CivilTwilightStart = Time(date, latitude, longitude, utcOffset, true),
				CivilTwilightEnd = Time(date, latitude, longitude, utcOffset, false),
			};
		}

		static DateTime Time(DateTime date, double latitude, double longitude, int utcOffset, bool morning)
		{
			double lngHour = longitude / 15;
			double t = date.DayOfYear + ((morning ? 6 : 18) - lngHour) / 24;
			double M = 0.9856 * t - 3.289;
			double L = Normal(M + 1.916 * Sin(M) + 0.020 * Sin(2 * M) + 282.634, 360);
			double RA = Normal(Math.Atan(0.91764 * Math.Tan(L * Math.PI / 180)) * 180 / Math.PI, 360);
			RA = (RA + Math.Floor(L / 90) * 90 - Math.Floor(RA / 90) * 90) / 15;
			double sinDec = 0.39782 * Sin(L);
			double cosDec = Math.Cos(Math.Asin(sinDec));
			double cosH = (Cos(CivilZenith) - sinDec * Sin(latitude)) / (cosDec * Cos(latitude));
			if (cosH > 1 || cosH < -1)
			{
				return date.Date;
			}
			double H = Math.Acos(cosH) * 180 / Math.PI;
			H = (morning ? 360 - H : H) / 15;
			double UT = Normal(H + RA - 0.06571 * t - 6.622 - lngHour, 24);
			return date.Date.AddHours(Normal(UT + utcOffset, 24));
		}
	}
}
