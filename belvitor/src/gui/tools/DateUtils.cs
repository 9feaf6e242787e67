/*
 * Converts between nullable DateTime values and culture-formatted strings, and does calendar
 * arithmetic for the GUI: week positions, day ranges and coarse date differences. The string
 * parsers all run input through FixDateTimeString before DateTime.Parse with the current culture,
 * and they return null instead of throwing, logging the exception through Globals.LogError. Week
 * calculations follow the current culture's FirstDayOfWeek, except GetMondayDate and IsWeekday,
 * which are fixed to Monday through Friday.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using belvitor.gui.appointments;
// DateInterval: belvitor.gui.tools (stubs/CalendarDayView.cs)

namespace belvitor.gui.tools
{
    internal class DateUtils
    {
        internal static string DateToString(DateTime? dt)
        {
            if (!dt.HasValue)
            {
                return "";
            }
            else
            {
                // The "d" format gives the current culture's short date pattern, so any time of
                // day is dropped.
                return string.Format("{0:d}", dt);
            }
        }

        internal static DateTime? StringToDate(string sDt)
        {
            if (sDt == null || sDt.Length == 0)
            {
                return null;
            }
            try
            {
                sDt = FixDateTimeString(sDt);
                return DateTime.Parse(sDt, CultureInfo.CurrentCulture);
            }
            catch (Exception ex)
            {
                Globals.LogError(ex);
            }

            return null;
        }

        internal static string DateTimeToString(DateTime? dt)
        {
            if (!dt.HasValue)
            {
                return "";
            }
            DateTime dts = dt.Value;
            // A value at exactly midnight counts as date-only and is shown without a time.
            if (dts.Equals(dts.Date))
            {
                return dts.ToShortDateString();
            }
            return dts.ToShortDateString() + " " + dts.ToShortTimeString();
        }

        internal static DateTime? StringToDateTime(string sDt)
        {
            if (sDt == null || sDt.Length == 0)
            {
                return null;
            }
            try
            {
                sDt = FixDateTimeString(sDt);
                return DateTime.Parse(sDt, CultureInfo.CurrentCulture);
            }
            catch (Exception ex)
            {
                Globals.LogError(ex);
            }

            return null;
        }

        internal static string TimeToString(DateTime? dt)
        {
            if (!dt.HasValue)
            {
                return "";
            }
            DateTime dts = dt.Value;
            if (dts.Equals(dts.Date))
            {
                // A midnight value returns the short date, not a time string.
                return dts.ToShortDateString();
            }

            return dts.ToShortTimeString();
        }

        internal static DateTime? StringToTime(string sDt)
        {
            if (sDt == null || sDt.Length == 0)
            {
                return null;
            }
            try
            {
                // A string holding only a time parses to that time on the current date, as
                // DateTime.Parse fills in today when no date is given.
                sDt = FixDateTimeString(sDt);
                return DateTime.Parse(sDt, CultureInfo.CurrentCulture);
            }
            catch (Exception ex)
            {
                Globals.LogError(ex);
            }

            return null;
        }

        internal static DateTime? GetDatePart(DateTime? dt)
        {
            if (!dt.HasValue)
                return null;
            return dt.Value.Date;
        }

        internal static DateTime GetDatePart(DateTime dt)
        {
            return dt.Date;
        }

        internal static DateTime? GetTimePart(DateTime? dt)
        {
            if (!dt.HasValue)
                return null;

            // Getting the time part means formatting the time alone and parsing it back, so the
            // result carries the current date rather than the input's date.
            string s = "";
            DateTime? dtd;
            try
            {
                s = dt.Value.ToLongTimeString();
                s = FixDateTimeString(s);
                dtd = DateTime.Parse(s, CultureInfo.CurrentCulture);
            }
            catch (Exception e)
            {
                Globals.LogError(e);
                return null;
            }
            return dtd;
        }
        internal static DateTime GetTimePart(DateTime dt)
        {
            // Unlike the nullable overload, this one lets any parse exception reach the caller.
            string s = dt.ToLongTimeString().Trim();
            s = FixDateTimeString(s);
            return DateTime.Parse(s, CultureInfo.CurrentCulture);
        }

        private static string FixDateTimeString(string sDateTime)
        {
            // Strings ending in AM or PM, in any case, are returned unchanged; otherwise every
            // trailing character that is not an ASCII digit is removed, so "10:15:00 h" becomes
            // "10:15:00".
            if( !sDateTime.EndsWith("AM", StringComparison.CurrentCultureIgnoreCase) && 
                !sDateTime.EndsWith("PM", StringComparison.CurrentCultureIgnoreCase) 
                )
            {
                while (sDateTime[sDateTime.Length - 1] < '0' ||
                    sDateTime[sDateTime.Length - 1] > '9')
                {
                    sDateTime = sDateTime.Substring(0, sDateTime.Length - 1);
                }
            }
            return sDateTime;
        }


        internal static IList<DateRangeData> GetDateRanges(ICollection lstDates)
        {
            IList<DateRangeData> aRes = new List<DateRangeData>();
            if (lstDates == null || lstDates.Count == 0)
                return aRes;

            // Copying into an ArrayList allows sorting without changing the caller's collection;
            // every element must be a DateTime for the sort and the foreach cast to succeed.
            ArrayList lst = new ArrayList(lstDates);
            lst.Sort();
            DateRangeData currentRange = null;
            // expectedDate is always the day after the last date added to the current range; a
            // date that does not match it closes that range and opens a new one.
            DateTime expectedDate = DateTime.MinValue.Date;
            // Example: dates 3, 4, 5 and 8 give ranges 3..5 and 8..8. DateFrom keeps the first
            // date's time of day, while DateTill is always a bare date.
            foreach (DateTime dt in lst)
            {
                if (!dt.Date.Equals(expectedDate))
                {
                    if (currentRange != null)
                    {
                        currentRange.DateTill = expectedDate.AddDays(-1);
                        aRes.Add(currentRange);
                    }
                    currentRange = new DateRangeData();
                    currentRange.DateFrom = dt;
                    expectedDate = dt.Date;
                }
                expectedDate = expectedDate.AddDays(1);
            }
            if (currentRange != null)
            {
                currentRange.DateTill = expectedDate.AddDays(-1);
                aRes.Add(currentRange);
            }
            return aRes;
        }

        internal static int GetDayOfWeekIndex(DateTime dt)
        {
            // Returns the day's zero-based position in a week that starts on the culture's first
            // day; with Monday first, Sunday is 0 - 1 + 7 = 6.
            int days = (int)dt.DayOfWeek;
            int dw = (int)CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek;
            if (days >= dw)
                return days - dw;
            else
                return days - dw + 7;
        }

        internal static DateTime GetFirstDateOfWeek(DateTime dt)
        {
            int days = GetDayOfWeekIndex(dt);
            // The time of day is kept; only whole days are subtracted.
            DateTime dtFirstDate = dt.AddDays(-days);
            return dtFirstDate;
        }
        internal static int GetWeekNumberInMonth(DateTime dt)
        {
            DateTime date = dt.Date;
            DateTime dtFirstDate = date;
            // Stepping back a week at a time until the month changes, then forward one week, finds
            // the earliest date in the month on the same weekday, always day 1 to 7.
            while (dtFirstDate.Month == date.Month)
            {
                dtFirstDate = dtFirstDate.AddDays(-7);
            }
            dtFirstDate = dtFirstDate.AddDays(7);
            int iWeek = 1;
            // The count is then the number of 7-day blocks from that date; for the 15th, the
            // blocks start on the 1st, 8th and 15th, giving week 3.
            while (date > dtFirstDate.AddDays(6))
            {
                dtFirstDate = dtFirstDate.AddDays(7);
                iWeek++;
            }
            return iWeek;
        }

        internal static long DateDiff(DateInterval Interval, DateTime StartDate, DateTime EndDate)
        {
            long lngDateDiffValue = 0;
            // The span is negative when EndDate is earlier, and every cast below truncates toward
            // zero.
            TimeSpan TS = new TimeSpan(EndDate.Ticks - StartDate.Ticks);
            switch (Interval)
            {
                case DateInterval.Day:
                    lngDateDiffValue = (long)TS.Days;
                    break;
                case DateInterval.Hour:
                    lngDateDiffValue = (long)TS.TotalHours;
                    break;
                case DateInterval.Minute:
                    lngDateDiffValue = (long)TS.TotalMinutes;
                    break;
                case DateInterval.Month:
                    // Months, quarters and years are approximated as 30, 90 and 365 days with
                    // integer division; 100 days gives Month 3, Quarter 1, Week 14 and Year 0.
                    lngDateDiffValue = (long)(TS.Days / 30);
                    break;
                case DateInterval.Quarter:
                    lngDateDiffValue = (long)((TS.Days / 30) / 3);
                    break;
                case DateInterval.Second:
                    lngDateDiffValue = (long)TS.TotalSeconds;
                    break;
                case DateInterval.Week:
                    lngDateDiffValue = (long)(TS.Days / 7);
                    break;
                case DateInterval.Year:
                    lngDateDiffValue = (long)(TS.Days / 365);
                    break;
            }
            // An Interval that matches no case leaves the result at 0.
            return (lngDateDiffValue);
        }

        internal static bool IsWeekday(DateTime date)
        {
            DayOfWeek dayOfWeek = date.DayOfWeek;
            // Monday through Friday are the DayOfWeek values 1 to 5, regardless of culture.
            return dayOfWeek >= DayOfWeek.Monday && dayOfWeek <= DayOfWeek.Friday;
        }

        internal static DateTime GetMondayDate(DateTime date)
        {
            int dayOfWeek = (int)date.DayOfWeek;
            // Sunday is counted as 7 so that it belongs to the week starting the Monday before it,
            // six days back.
            if (dayOfWeek == (int)DayOfWeek.Sunday)
                dayOfWeek = 7;
            int daysDiff = dayOfWeek - (int)DayOfWeek.Monday;
            return date.AddDays(-daysDiff);
        }

        internal static DateTime GetPrevDayOfWeekDate(DateTime date, DayOfWeek dayToFind)
        {
            // Returns the date itself when it already falls on dayToFind, so at most six days are
            // stepped back, and the time of day is kept.
            while (date.DayOfWeek != dayToFind)
            {
                date = date.AddDays(-1);
            }
            return date;
        }

        internal static bool IsEqualDates(DateTime? date1, DateTime? date2)
        {
            // A null value becomes DateTime.MinValue, so two nulls compare equal, and a null also
            // equals any value on MinValue's date.
            DateTime dt1 = (date1.HasValue) ? date1.Value.Date : DateTime.MinValue;
            DateTime dt2 = (date2.HasValue) ? date2.Value.Date : DateTime.MinValue;
            return dt1 == dt2;
        }
    }
}
