using System;

namespace SydeRo
{
    /// <summary>
    /// Holds a forecast's raw text and validity strings, plus its issue time turned into a UTC date
    /// using the current month and year.
    /// </summary>
    public class Taf {

    	

        public string text { get; }
        public string timeStr { get; }

        public DateTime time { get; }
        public string validFrom { get; }
        public string validTo { get; }

	    public Taf(string Text, string Time, string ValidFrom, string ValidTo){
            this.text = Text;
            this.timeStr = Time;
            this.validFrom = ValidFrom;
            this.validTo = ValidTo;

            // The issue time must be at least six characters as day, hour, minute, e.g. "281530"
            // gives the 28th at 15:30; shorter input throws from Substring.
            var day = timeStr.Substring(0, 2);
            var hour = timeStr.Substring(2, 2);
            var min = timeStr.Substring(4, 2);
            int _day = 0, _hour = 0, _min = 0;
            // A part that fails to parse stays 0, and a day of 0 makes the DateTime constructor
            // throw.
            int.TryParse(day, out _day);
            int.TryParse(hour, out _hour);
            int.TryParse(min, out _min);
            var _month = DateTime.UtcNow.Month;
            var _year = DateTime.UtcNow.Year;
            // When the day is above 20 and later than today the month is stepped back, e.g.
            // "302350" read on 1 January becomes 30 December of the previous year.
            if (_day > 20){//The report may be for last month
                if (_day > DateTime.UtcNow.Day){
                    //we are in a new month but the data is for last month
                    if(_month > 1){//all months after Jan
                        _month--;
                    } else { //Jan so report is for December of the previous year
                        _month = 12;
                        _year--;
                    }
                }
            }
            time = new DateTime(_year, _month, _day, _hour, _min, 0);
	    }
	}
}
