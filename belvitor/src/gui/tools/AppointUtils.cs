/*
 * Holds the static helpers behind the appointment screens: list rows, reminder choices, localized
 * recurrence text and the date arithmetic that turns a recurrence rule into concrete occurrence
 * dates. Recurrence dates come in two ways. IsRecurrenceDate tests a single day, and the range
 * helpers and SetMonthBusyDates build on it by scanning day by day. GetFirstRecurrentDate and
 * GetNextRecurrentDate step from one occurrence to the next, and GetEndDateAfterOccurences,
 * SetAppointReminderTime and GetAppointStartTimeAfterDate use them. Day-of-week rules are bit
 * masks tested with RecurrenceDayOfWeek flags, and all user-visible wording comes from LangUtils
 * resources or the current culture.
 */
namespace belvitor.gui.tools {
	using System;
	using System.Collections.Generic;
	using System.Text;
	using System.Windows.Forms;

	using Pabo.Calendar;

	using belvitor.db.dao;
	using belvitor.db.model;
	using belvitor.gui.appointments;


	internal class AppointUtils {


		#region Fields

		/// <summary>
		/// Equals 14 × 24 × 60 minutes, the same span as MaxReminderDays and as the largest entry
		/// produced by GetAllRemindersList.
		/// </summary>
		private const int iMaxReminderMinutes = 20160; // 2 weeks

		#endregion

		#region GetAllRemindersList

		/// <summary>
		/// Builds the reminder choices as minute values paired with localized text, always in
		/// ascending order of minutes; GetAppointmentOverdue depends on that order when it scans
		/// from the end. With bIncludeEmpty the list also starts with -1 for "no reminder" and 0
		/// minutes. For example, the "3 days" entry carries 3 × 24 × 60 = 4320 minutes.
		/// </summary>
		internal static List<AppointReminderData> GetAllRemindersList(bool bIncludeEmpty) {
			List<AppointReminderData> lstReminders = new List<AppointReminderData>();
			string sMinutes = LangUtils.GetResString("appointReminderMinutes");
			string sHour = LangUtils.GetResString("appointReminderHour");
			string sHours = LangUtils.GetResString("appointReminderHours");
			string sDay = LangUtils.GetResString("appointReminderDay");
			string sDays = LangUtils.GetResString("appointReminderDays");
			string sWeek = LangUtils.GetResString("appointReminderWeek");
			string sWeeks = LangUtils.GetResString("appointReminderWeeks");
			// -1 marks "no reminder" and is kept apart from 0, which means a reminder at the start
			// time itself.
			if (bIncludeEmpty) {
				lstReminders.Add(new AppointReminderData(-1, LangUtils.GetResString("appointReminderNone")));
				lstReminders.Add(new AppointReminderData(0, "0 " + sMinutes));
			}
			lstReminders.Add(new AppointReminderData(5, "5 " + sMinutes));
			lstReminders.Add(new AppointReminderData(10, "10 " + sMinutes));
			lstReminders.Add(new AppointReminderData(15, "15 " + sMinutes));
			lstReminders.Add(new AppointReminderData(20, "20 " + sMinutes));
			lstReminders.Add(new AppointReminderData(30, "30 " + sMinutes));
			lstReminders.Add(new AppointReminderData(45, "45 " + sMinutes));
			lstReminders.Add(new AppointReminderData(1 * 60, "1 " + sHour));
			lstReminders.Add(new AppointReminderData(2 * 60, "2 " + sHours));
			lstReminders.Add(new AppointReminderData(3 * 60, "3 " + sHours));
			lstReminders.Add(new AppointReminderData(4 * 60, "4 " + sHours));
			lstReminders.Add(new AppointReminderData(5 * 60, "5 " + sHours));
			lstReminders.Add(new AppointReminderData(6 * 60, "6 " + sHours));
			lstReminders.Add(new AppointReminderData(7 * 60, "7 " + sHours));
			lstReminders.Add(new AppointReminderData(8 * 60, "8 " + sHours));
			lstReminders.Add(new AppointReminderData(9 * 60, "9 " + sHours));
			lstReminders.Add(new AppointReminderData(10 * 60, "10 " + sHours));
			lstReminders.Add(new AppointReminderData(11 * 60, "11 " + sHours));
			lstReminders.Add(new AppointReminderData(1 * 24 * 60, "1 " + sDay));
			lstReminders.Add(new AppointReminderData(2 * 24 * 60, "2 " + sDays));
			lstReminders.Add(new AppointReminderData(3 * 24 * 60, "3 " + sDays));
			lstReminders.Add(new AppointReminderData(4 * 24 * 60, "4 " + sDays));
			lstReminders.Add(new AppointReminderData(5 * 24 * 60, "5 " + sDays));
			lstReminders.Add(new AppointReminderData(6 * 24 * 60, "6 " + sDays));
			lstReminders.Add(new AppointReminderData(1 * 7 * 24 * 60, "1 " + sWeek));
			lstReminders.Add(new AppointReminderData(2 * 7 * 24 * 60, "2 " + sWeeks));
			return lstReminders;
		}

		#endregion

		/// <summary>
		/// Turns an appointment into a three-column row: next start, end and subject. For a
		/// recurrent appointment the start is the first occurrence on or after today, not the
		/// series start. The row is colored by its category, and Tag keeps the appointment so
		/// handlers can get it back from the selected row.
		/// </summary>
		internal static ListViewItem AppointToListItem(Appointment appoint) {
			// A missing category ID is looked up as 0.
			AppointmentCategory cat = CacheDAO.GetAppointCategoryByID(appoint.apCatID ?? 0, true);
			DateTime dtStart = GetAppointStartTimeAfterDate(appoint, DateTime.Today);
			DateTime dtEnd = GetAppointEndTimeAfterStart(appoint, dtStart);
			string[] sItems = new string[3];

			sItems[0] = string.Format("{0:dd.MM - HH:mm}", dtStart);
			// The end shows only the time when it falls on the start's day. For example, 05.03 -
			// 09:00 to 10:30 shows "10:30", but an end on the next day shows "06.03 - 10:30".
			if (dtStart.Date == dtEnd.Date) {
				sItems[1] = string.Format("{0:HH:mm}", dtEnd);
			} else {
				sItems[1] = string.Format("{0:dd.MM - HH:mm}", dtEnd);
			}
			sItems[2] = appoint.apSubject;
			ListViewItem lvi = new ListViewItem(sItems);
			lvi.BackColor = HexUtils.Hex2Color(cat.acColor);
			lvi.ForeColor = HexUtils.Hex2ColorInv(cat.acColor);
			lvi.ImageKey = GetAppointIconKey(appoint);
			lvi.Tag = appoint;

			return lvi;
		}

		/// <summary>
		/// Gives an empty string when there is no recurrence; otherwise both times are placed into
		/// the localized "apTipRecurTime" pattern as its arguments 0 and 1.
		/// </summary>
		internal static string GetRecurrenceTimesDesc(AppointmentRecurrence recurrence) {
			if (recurrence != null) {
				return string.Format(LangUtils.GetResString("apTipRecurTime"), recurrence.arStartTime, recurrence.arEndTime);
			}
			return string.Empty;
		}

		/// <summary>
		/// A recurrent appointment is described by its series start date with the year. A single
		/// appointment is described by day, month and time, without the year.
		/// </summary>
		internal static string GetAppointStartDateDesc(Appointment appoint) {
			string sDesc = string.Empty;
			if (appoint.recurrence != null) {
				sDesc = string.Format("{0:dd.MM.yyyy}", appoint.recurrence.arStartDate);
			} else {
				sDesc = string.Format("{0:dd.MM - HH:mm}", appoint.apStartTime);
			}
			return sDesc;
		}

		/// <summary>
		/// Stays empty for a recurrence with no end date, so an open-ended series shows a blank
		/// end.
		/// </summary>
		internal static string GetAppointEndDateDesc(Appointment appoint) {
			string sDesc = string.Empty;
			if (appoint.recurrence != null) {
				if (appoint.recurrence.arEndDate != null)
					sDesc = string.Format("{0:dd.MM.yyyy}", appoint.recurrence.arEndDate.Value);
			} else {
				sDesc = string.Format("{0:dd.MM - HH:mm}", appoint.apEndTime);
			}
			return sDesc;
		}

		internal static int MaxReminderMinutes {
			get { return iMaxReminderMinutes; }
		}

		internal static int MaxReminderDays {
			get { return 14; }
		}

		/// <summary>
		/// True once the current time has reached or passed the stored reminder time. Appointments
		/// without a reminder time are never due.
		/// </summary>
		internal static bool IsToRemindAppointment(Appointment appoint) {
			if (appoint == null || appoint.apReminderTime == null)
				return false;			// no appointment or reminder time

			if (DateTime.Now < appoint.apReminderTime.Value)
				return false;			// it's not time to remind

			return true;				// otherwize do remind
		}

		/// <summary>
		/// Describes how long ago the appointment started, using the largest reminder step that the
		/// elapsed time strictly exceeds. Ticks are 100 ns, so one minute is 60 × 10^7 =
		/// 600,000,000 ticks.
		/// </summary>
		internal static string GetAppointmentOverdue(Appointment appoint) {
			long lDiffInTicks = DateTime.Now.Ticks - appoint.apStartTime.Ticks;
			int iDiffInMinutes = (int)(lDiffInTicks / 600000000L); // 1 Tick = 100ns, 1 Min = 600*10^6 Ticks

			if (iDiffInMinutes <= 0)
				return string.Empty;			// to be started in the future

			// Scanning from the largest entry down picks the biggest step that fits. For example,
			// 90 minutes late first passes 60, giving "1 hour"; 3 minutes late passes no entry and
			// yields an empty string.
			List<AppointReminderData> lrd = GetAllRemindersList(false);
			for (int i = lrd.Count - 1; i >= 0; i--) {
				if (iDiffInMinutes > lrd[i].RemindMinutes) {
					return lrd[i].DisplayText;
				}
			}

			return string.Empty;
		}

		/// <summary>
		/// Builds a two-column row for the reminder list. The second column holds the overdue text
		/// with the localized suffix, or the formatted start time when nothing is overdue yet. The
		/// importance value is used directly as the image index.
		/// </summary>
		internal static ListViewItem RemindAppointToListItem(Appointment appoint) {
			AppointmentCategory cat = CacheDAO.GetAppointCategoryByID(appoint.apCatID ?? 0, true);
			string sOverdue = GetAppointmentOverdue(appoint);
			string sOverdueResult = LangUtils.GetResString("appointReminderOverdue");
			string[] sItems = new string[2];

			sItems[0] = appoint.apSubject;
			sItems[1] = (sOverdue != null && sOverdue.Length > 0) ? (sOverdue + " " + sOverdueResult) : DateUtils.DateTimeToString(appoint.apStartTime);

			ListViewItem lvi = new ListViewItem(sItems);
			lvi.BackColor = HexUtils.Hex2Color(cat.acColor);
			lvi.ForeColor = HexUtils.Hex2ColorInv(cat.acColor);
			lvi.ImageIndex = appoint.apImportance;
			lvi.Tag = appoint;

			return lvi;
		}

		/// <summary>
		/// Counts how many of the seven low day bits are set; higher bits are ignored. For example,
		/// mask 62 (bits 2 through 32) counts 5. GetNextRecurrentDate uses the count to choose
		/// between jumping whole weeks and searching for the next day in the mask.
		/// </summary>
		internal static int GetRecurrencesInWeek(int iDayOfWeekMask) {
			int iCount = 0;
			if ((iDayOfWeekMask & 2) != 0)
				iCount++;
			if ((iDayOfWeekMask & 4) != 0)
				iCount++;
			if ((iDayOfWeekMask & 8) != 0)
				iCount++;
			if ((iDayOfWeekMask & 16) != 0)
				iCount++;
			if ((iDayOfWeekMask & 32) != 0)
				iCount++;
			if ((iDayOfWeekMask & 64) != 0)
				iCount++;
			if ((iDayOfWeekMask & 1) != 0)
				iCount++;
			return iCount;
		}

		/// <summary>
		/// Maps the framework's DayOfWeek to the matching RecurrenceDayOfWeek flag, so a date can
		/// be ANDed against a stored day mask.
		/// </summary>
		internal static RecurrenceDayOfWeek GetRecurDayOfWeekFromDate(DateTime dt) {
			switch (dt.DayOfWeek) {
				case DayOfWeek.Monday: return RecurrenceDayOfWeek.Monday;
				case DayOfWeek.Tuesday: return RecurrenceDayOfWeek.Tuesday;
				case DayOfWeek.Wednesday: return RecurrenceDayOfWeek.Wednesday;
				case DayOfWeek.Thursday: return RecurrenceDayOfWeek.Thursday;
				case DayOfWeek.Friday: return RecurrenceDayOfWeek.Friday;
				case DayOfWeek.Saturday: return RecurrenceDayOfWeek.Saturday;
				case DayOfWeek.Sunday: return RecurrenceDayOfWeek.Sunday;
				default: throw new Exception("Unknown day of week: " + dt.DayOfWeek);
			}
		}

		/// <summary>
		/// The exact inverse of ComboIndexToDayOfWeekMask, and the two must be changed together.
		/// Only the ten listed values have an index; any other combination of day flags throws.
		/// </summary>
		internal static int DayOfWeekMaskToComboIndex(RecurrenceDayOfWeek dow) {
			switch (dow) {
				case RecurrenceDayOfWeek.ALL: return 0;
				case RecurrenceDayOfWeek.WEEKDAYS: return 1;
				case RecurrenceDayOfWeek.WEEKENDS: return 2;
				case RecurrenceDayOfWeek.Monday: return 3;
				case RecurrenceDayOfWeek.Tuesday: return 4;
				case RecurrenceDayOfWeek.Wednesday: return 5;
				case RecurrenceDayOfWeek.Thursday: return 6;
				case RecurrenceDayOfWeek.Friday: return 7;
				case RecurrenceDayOfWeek.Saturday: return 8;
				case RecurrenceDayOfWeek.Sunday: return 9;
				default: throw new Exception("Unknown day of week mask: " + dow);
			}
		}

		internal static RecurrenceDayOfWeek ComboIndexToDayOfWeekMask(int dowIndex) {
			switch (dowIndex) {
				case 0: return RecurrenceDayOfWeek.ALL;
				case 1: return RecurrenceDayOfWeek.WEEKDAYS;
				case 2: return RecurrenceDayOfWeek.WEEKENDS;
				case 3: return RecurrenceDayOfWeek.Monday;
				case 4: return RecurrenceDayOfWeek.Tuesday;
				case 5: return RecurrenceDayOfWeek.Wednesday;
				case 6: return RecurrenceDayOfWeek.Thursday;
				case 7: return RecurrenceDayOfWeek.Friday;
				case 8: return RecurrenceDayOfWeek.Saturday;
				case 9: return RecurrenceDayOfWeek.Sunday;
				default: throw new Exception("Unknown combo index for day of week: " + dowIndex);
			}
		}

		/// <summary>
		/// ALL, WEEKDAYS and WEEKENDS must match exactly to get their single localized word. Any
		/// other mask lists the culture's day names for each set flag, Monday first and Sunday
		/// last, joined by ", ". For example, Monday|Friday gives "Monday, Friday" in English.
		/// </summary>
		internal static string GetDayOfWeekMaskDescription(RecurrenceDayOfWeek dow) {
			StringBuilder sb = new StringBuilder();
			// DayNames starts with Sunday at index 0, so Monday is index 1 and Sunday is appended
			// last from index 0.
			string[] weekdays = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.DayNames;

			if (dow == RecurrenceDayOfWeek.ALL) {
				sb.Append(LangUtils.GetResString("recurDescDaysAll"));
				return sb.ToString();
			}
			if (dow == RecurrenceDayOfWeek.WEEKDAYS) {
				if (sb.Length > 0)
					sb.Append(", ");
				sb.Append(LangUtils.GetResString("recurDescDaysWeekday"));
				return sb.ToString();
			}
			if (dow == RecurrenceDayOfWeek.WEEKENDS) {
				if (sb.Length > 0)
					sb.Append(", ");
				sb.Append(LangUtils.GetResString("recurDescDaysWeekend"));
				return sb.ToString();
			}
			if ((dow & RecurrenceDayOfWeek.Monday) != 0) {
				if (sb.Length > 0)
					sb.Append(", ");
				sb.Append(weekdays[1]);
			}
			if ((dow & RecurrenceDayOfWeek.Tuesday) != 0) {
				if (sb.Length > 0)
					sb.Append(", ");
				sb.Append(weekdays[2]);
			}
			if ((dow & RecurrenceDayOfWeek.Wednesday) != 0) {
				if (sb.Length > 0)
					sb.Append(", ");
				sb.Append(weekdays[3]);
			}
			if ((dow & RecurrenceDayOfWeek.Thursday) != 0) {
				if (sb.Length > 0)
					sb.Append(", ");
				sb.Append(weekdays[4]);
			}
			if ((dow & RecurrenceDayOfWeek.Friday) != 0) {
				if (sb.Length > 0)
					sb.Append(", ");
				sb.Append(weekdays[5]);
			}
			if ((dow & RecurrenceDayOfWeek.Saturday) != 0) {
				if (sb.Length > 0)
					sb.Append(", ");
				sb.Append(weekdays[6]);
			}
			if ((dow & RecurrenceDayOfWeek.Sunday) != 0) {
				if (sb.Length > 0)
					sb.Append(", ");
				sb.Append(weekdays[0]);
			}
			return sb.ToString();
		}

		/// <summary>
		/// Instance 5 is worded as "last", which matches GetInstanceDate treating 5 as the final
		/// matching day of the month.
		/// </summary>
		internal static string GetInstanceDescription(int iRecurrentInstance) {
			switch (iRecurrentInstance) {
				case 1: return LangUtils.GetResString("recurDescInst1st");
				case 2: return LangUtils.GetResString("recurDescInst2nd");
				case 3: return LangUtils.GetResString("recurDescInst3rd");
				case 4: return LangUtils.GetResString("recurDescInst4th");
				case 5: return LangUtils.GetResString("recurDescInstLast");
				default: throw new Exception("Unknown recurrence instance: " + iRecurrentInstance);
			}
		}

		/// <summary>
		/// MonthNames is zero-based with January at 0, so month numbers 1 to 12 are shifted down by
		/// one. Any other value throws.
		/// </summary>
		internal static string GetMonthDescription(int iMonth) {
			string[] months = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.MonthNames;
			if (iMonth >= 1 && iMonth <= 12) {
				return months[iMonth - 1];
			}
			throw new Exception("Unknown month number: " + iMonth);
		}

		/// <summary>
		/// Assembles the full localized sentence: a fixed opening word, the pattern text for the
		/// recurrence type, then the start date, and the end date, start time and end time where
		/// each is present. Resource patterns receive their values as format arguments. For
		/// example, Monthly with interval 3 passes the day of month as {0} and 3 as {1}.
		/// </summary>
		internal static string GetRecurrenceDescription(AppointmentRecurrence recurrence) {
			if (recurrence == null)
				return string.Empty;
			StringBuilder sb = new StringBuilder();
			sb.Append(LangUtils.GetResString("recurDescBegin")).Append(' ');
			switch ((RecurrenceType)recurrence.arType) {
				case RecurrenceType.Daily:
					if (recurrence.arInterval <= 1) {
						sb.Append(LangUtils.GetResString("recurDescDaily1"));
					} else {
						sb.Append(recurrence.arInterval.ToString()).Append(' ').Append(LangUtils.GetResString("recurDescDailyX"));
					}
					break;
				case RecurrenceType.Weekly:
					// Mask 62 is described with the single weekday wording and without any
					// interval text.
					if (recurrence.arDayOfWeekMask == 62) {
						sb.Append(GetDayOfWeekMaskDescription(RecurrenceDayOfWeek.WEEKDAYS));
					} else {
						sb.Append(GetDayOfWeekMaskDescription((RecurrenceDayOfWeek)recurrence.arDayOfWeekMask));
						if (recurrence.arInterval > 1) {
							string sWeekly = string.Format(LangUtils.GetResString("recurDescWeeklyX"), recurrence.arInterval);
							sb.Append(' ').Append(sWeekly);
						}
					}
					break;
				case RecurrenceType.Monthly:
					if (recurrence.arInterval <= 1) {
						string sMonthly = string.Format(LangUtils.GetResString("recurDescMonthly1"), recurrence.arDayOfMonth);
						sb.Append(sMonthly);
					} else {
						string sMonthly = string.Format(LangUtils.GetResString("recurDescMonthlyX"), recurrence.arDayOfMonth, recurrence.arInterval);
						sb.Append(sMonthly);
					}
					break;
				case RecurrenceType.MonthlyNth:
					if (recurrence.arInterval <= 1) {
						string sMonthlyNth = string.Format(LangUtils.GetResString("recurDescMonthlyNth1"), GetInstanceDescription(recurrence.arInstance), GetDayOfWeekMaskDescription((RecurrenceDayOfWeek)recurrence.arDayOfWeekMask));
						sb.Append(sMonthlyNth);
					} else {
						string sMonthlyNth = string.Format(LangUtils.GetResString("recurDescMonthlyNthX"), GetInstanceDescription(recurrence.arInstance), GetDayOfWeekMaskDescription((RecurrenceDayOfWeek)recurrence.arDayOfWeekMask), recurrence.arInterval);
						sb.Append(sMonthlyNth);
					}
					break;
				case RecurrenceType.Yearly:
					string sYearly = string.Format(LangUtils.GetResString("recurDescYearly"), recurrence.arDayOfMonth, GetMonthDescription(recurrence.arMonthOfYear));
					sb.Append(sYearly);
					break;
				case RecurrenceType.YearlyNth:
					string sYearlyNth = string.Format(LangUtils.GetResString("recurDescYearlyNth"), GetInstanceDescription(recurrence.arInstance), GetDayOfWeekMaskDescription((RecurrenceDayOfWeek)recurrence.arDayOfWeekMask), GetMonthDescription(recurrence.arMonthOfYear));
					sb.Append(sYearlyNth);
					break;
				default:
					throw new Exception("Invalid recurrence type: " + recurrence.arType);
			}
			sb.Append(' ').Append(LangUtils.GetResString("recurDescStartDate")).Append(' ').Append(recurrence.arStartDate.ToShortDateString());
			if (recurrence.arEndDate != null)
				sb.Append(' ').Append(LangUtils.GetResString("recurDescEndDate")).Append(' ').Append(recurrence.arEndDate.Value.ToShortDateString());
			if (recurrence.arStartTime != null)
				sb.Append(' ').Append(LangUtils.GetResString("recurDescStartTime")).Append(' ').Append(recurrence.arStartTime.Value.ToShortTimeString());
			if (recurrence.arEndTime != null)
				sb.Append(' ').Append(LangUtils.GetResString("recurDescEndTime")).Append(' ').Append(recurrence.arEndTime.Value.ToShortTimeString());
			return sb.ToString();
		}

		/// <summary>
		/// Returns the first date from dtStart onward whose weekday is in the mask. If dtEnd is
		/// reached without a match, the first date past dtEnd is returned, so callers must compare
		/// the result with the end. A mask with none of the seven day bits set is rejected up
		/// front.
		/// </summary>
		private static DateTime GetDayOfWeekByMask(int dowMask, DateTime dtStart, DateTime? dtEnd) {
			if ((dowMask & 0x7F) == 0)
				throw new Exception("Invalid recurrence day of week mask: " + dowMask);

			DateTime dt = dtStart;
			DateTime dtMax = dtEnd.HasValue ? dtEnd.Value : DateTime.MaxValue;
			while (dt <= dtMax) {
				if (((int)GetRecurDayOfWeekFromDate(dt) & dowMask) != 0)
					break;
				dt = dt.AddDays(1.0);
			}
			return dt;
		}

		/// <summary>
		/// Finds the next date from dtFrom that is both in the day mask and in an active week.
		/// Active weeks are counted from the week holding the series start, so with interval 2 the
		/// start week, then 2 weeks later, and so on. Each rejected date restarts the mask search
		/// on the following day.
		/// </summary>
		private static DateTime GetWeeklyDate(AppointmentRecurrence recurrence, DateTime dtFrom, DateTime dtEnd) {
			// next day of the mask in a week of the interval (counted from the week of the start date)
			DateTime dt = GetDayOfWeekByMask(recurrence.arDayOfWeekMask, dtFrom, dtEnd);
			DateTime dtWeekStart = DateUtils.GetFirstDateOfWeek(recurrence.arStartDate.Date);
			while (recurrence.arInterval > 1 && dt < dtEnd && DateUtils.DateDiff(DateInterval.Week, dtWeekStart, dt) % recurrence.arInterval != 0)
				dt = GetDayOfWeekByMask(recurrence.arDayOfWeekMask, dt.AddDays(1.0), dtEnd);
			return dt;
		}

		/// <summary>
		/// Finds the Nth matching day in a month, where instance 5 means the last matching day. For
		/// a single weekday such as Tuesday, it finds the first Tuesday and then adds 7 days per
		/// further instance: 2nd Tuesday = first + 7. For all days (0x7F) instance N is simply day
		/// N. For the weekday and weekend masks it steps one day at a time, skipping days outside
		/// the mask.
		/// </summary>
		private static DateTime GetInstanceDate(int iYear, int iMonth, int dowMask, int iInstance) {
			if (iInstance < 1 || iInstance > 5)
				throw new Exception("Invalid recurrence instance value: " + iInstance);
			if ((dowMask & 0x7F) == 0)
				throw new Exception("Invalid recurrence day of week mask: " + dowMask);

			DateTime dtFirstMonth = new DateTime(iYear, iMonth, 1);
			DateTime dtLastMonth = dtFirstMonth.AddMonths(1).AddDays(-1.0);
			DateTime dt = dtFirstMonth;
			if (iInstance < 5) {
				// Finding next matching day of week
				while (dt <= dtLastMonth) {
					if (((int)GetRecurDayOfWeekFromDate(dt) & dowMask) != 0)
						break;
					dt = dt.AddDays(1.0);
				}
				int j = 7;
				// Step one day for the every-day, weekday and weekend masks and one week
				// otherwise. With the one-day step, the inner loops below skip over non-matching
				// days.
				if (dowMask == 0x7F || dowMask == 0x3E || dowMask == 0x41) { // 1st, Weekdays, Weekends
					j = 1;
				}
				for (int i = iInstance - 1; dt <= dtLastMonth && i > 0; i--) {
					dt = dt.AddDays(j);
					if (dowMask == 0x3E) { // "Weekdays"
						while (dt <= dtLastMonth && ((int)GetRecurDayOfWeekFromDate(dt) & dowMask) == 0)
							dt = dt.AddDays(j);
					} else if (dowMask == 0x41) { // "Weekends"
						while (dt <= dtLastMonth && ((int)GetRecurDayOfWeekFromDate(dt) & dowMask) == 0)
							dt = dt.AddDays(j);
					}
				}
			} else {
				// The "last" instance scans backwards from the month's final day to the first day
				// whose weekday is in the mask.
				dt = dtLastMonth;
				while (dt >= dtFirstMonth) {
					if (((int)GetRecurDayOfWeekFromDate(dt) & dowMask) != 0)
						break;
					dt = dt.AddDays(-1.0);
				}
			}
			return dt;
		}

		/// <summary>
		/// Decides whether one day is an occurrence. Days before the series start or after a set
		/// end date are rejected before the type-specific test. Interval tests measure the distance
		/// from the start: Daily with start 1 Mar and interval 3 accepts 7 Mar because 6 % 3 == 0.
		/// </summary>
		internal static bool IsRecurrenceDate(AppointmentRecurrence recurrence, DateTime dtDate) {
			if (dtDate < recurrence.arStartDate)
				return false;
			if (recurrence.arEndDate != null) {
				if (dtDate > recurrence.arEndDate.Value)
					return false;
			}
			switch ((RecurrenceType)recurrence.arType) {
				case RecurrenceType.Daily:
					if (recurrence.arInterval <= 1)
						return true;
					int iDiff = (int)DateUtils.DateDiff(DateInterval.Day, recurrence.arStartDate, dtDate);
					return iDiff % recurrence.arInterval == 0;
				case RecurrenceType.Weekly:
					RecurrenceDayOfWeek dow = GetRecurDayOfWeekFromDate(dtDate);
					if ((dow & (RecurrenceDayOfWeek)recurrence.arDayOfWeekMask) == 0)
						return false;
					if (recurrence.arInterval <= 1)
						return true;
					DateTime dtWeekStart = DateUtils.GetFirstDateOfWeek(recurrence.arStartDate);
					int iWeeks = (int)DateUtils.DateDiff(DateInterval.Week, dtWeekStart, dtDate);
					return iWeeks % recurrence.arInterval == 0;
				case RecurrenceType.Monthly:
					if (dtDate.Day != recurrence.arDayOfMonth)
						return false;
					if (recurrence.arInterval <= 1)
						return true;
					// Months are counted as year × 12 + month, so the distance ignores the day.
					// For example, from Nov 2023 to Feb 2024 is 3 months.
					int iMonths = (dtDate.Year * 12 + dtDate.Month) - (recurrence.arStartDate.Year * 12 + recurrence.arStartDate.Month);
					return iMonths % recurrence.arInterval == 0;
				case RecurrenceType.MonthlyNth:
					// The day must be exactly the computed Nth instance of its own month. This
					// equality works because callers pass midnight dates, as the range helpers do
					// with .Date.
					DateTime dt = GetInstanceDate(dtDate.Year, dtDate.Month, recurrence.arDayOfWeekMask, recurrence.arInstance);
					if (dtDate != dt)
						return false;
					if (recurrence.arInterval <= 1)
						return true;
					int i = (dtDate.Year * 12 + dtDate.Month) - (recurrence.arStartDate.Year * 12 + recurrence.arStartDate.Month);
					return i % recurrence.arInterval == 0;
				case RecurrenceType.Yearly:
					if (dtDate.Day != recurrence.arDayOfMonth || dtDate.Month != recurrence.arMonthOfYear)
						return false;
					return true;
				case RecurrenceType.YearlyNth:
					if (dtDate.Month != recurrence.arMonthOfYear)
						return false;
					dt = GetInstanceDate(dtDate.Year, dtDate.Month, recurrence.arDayOfWeekMask, recurrence.arInstance);
					if (dtDate != dt)
						return false;
					return true;
				default:
					throw new Exception("Invalid recurrence type: " + recurrence.arType);
			}
		}

		/// <summary>
		/// Scans every day of the range and stops at the first occurrence, so the cost grows with
		/// the length of the range. The start and end checks cut the scan when the range lies
		/// wholly outside the series.
		/// </summary>
		internal static bool IsRecurrenceInDateRange(AppointmentRecurrence recurrence, DateTime dtDateFrom, DateTime dtDateTo) {
			if (recurrence == null)
				return false;
			if (dtDateTo < recurrence.arStartDate)
				return false;
			if (recurrence.arEndDate != null) {
				if (dtDateFrom > recurrence.arEndDate.Value)
					return false;
			}
			for (DateTime dt = dtDateFrom.Date; dt <= dtDateTo.Date; dt = dt.AddDays(1.0)) {
				if (IsRecurrenceDate(recurrence, dt))
					return true;
			}
			return false;
		}

		/// <summary>
		/// Uses the same day-by-day scan as IsRecurrenceInDateRange, but returns the matching date
		/// instead of a flag, or null when no day in the range matches.
		/// </summary>
		internal static DateTime? GetFirstRecurrenceDateInRange(AppointmentRecurrence recurrence, DateTime dtDateFrom, DateTime dtDateTo) {
			if (recurrence == null)
				return null;
			if (dtDateTo < recurrence.arStartDate)
				return null;
			if (recurrence.arEndDate != null) {
				if (dtDateFrom > recurrence.arEndDate.Value)
					return null;
			}
			for (DateTime dt = dtDateFrom.Date; dt <= dtDateTo.Date; dt = dt.AddDays(1.0)) {
				if (IsRecurrenceDate(recurrence, dt))
					return dt;
			}
			return null;
		}

		/// <summary>
		/// Collects every occurrence in the range as midnight dates in ascending order.
		/// SetMonthBusyDates uses it to mark recurrent appointments in a month.
		/// </summary>
		internal static List<DateTime> GetAllRecurrentDatesInRange(AppointmentRecurrence recurrence, DateTime dtDateFrom, DateTime dtDateTo) {
			List<DateTime> lstDates = new List<DateTime>();
			if (recurrence == null)
				return lstDates;
			if (dtDateTo < recurrence.arStartDate)
				return lstDates;
			if (recurrence.arEndDate != null) {
				if (dtDateFrom > recurrence.arEndDate.Value)
					return lstDates;
			}
			for (DateTime dt = dtDateFrom.Date; dt <= dtDateTo.Date; dt = dt.AddDays(1.0)) {
				if (IsRecurrenceDate(recurrence, dt))
					lstDates.Add(dt);
			}
			return lstDates;
		}

		/// <summary>
		/// Computes the first occurrence on or after the series start date. It returns null when
		/// the result lies past the end date (when bMindEndDate is set) or when no fitting month or
		/// year is found within the search limit. Daily always returns the start date itself.
		/// </summary>
		internal static DateTime? GetFirstRecurrentDate(AppointmentRecurrence recurrence, bool bMindEndDate) {
			DateTime dtStart = recurrence.arStartDate.Date;
			DateTime dtEnd = (bMindEndDate && recurrence.arEndDate != null) ? recurrence.arEndDate.Value : DateTime.MaxValue;
			DateTime dtFirst = dtStart;
			switch ((RecurrenceType)recurrence.arType) {
				case RecurrenceType.Daily:
					return dtStart;
				case RecurrenceType.Weekly:
					dtFirst = GetWeeklyDate(recurrence, dtStart, dtEnd);
					return dtFirst;
				case RecurrenceType.Monthly:	// first month (start month, then every interval) that has the day
					dtFirst = new DateTime(dtStart.Year, dtStart.Month, 1);
					// Tries the start month and then every interval-th month until the day of
					// month exists in that month and is not before the start. For example, start
					// 15 Jan with day 10 moves to 10 Feb. The search gives up after 49 tries.
					for (int i = 0; dtFirst.AddDays(recurrence.arDayOfMonth - 1).Month != dtFirst.Month || dtFirst.AddDays(recurrence.arDayOfMonth - 1) < dtStart; i++) {
						if (i > 48)
							return null;
						dtFirst = dtFirst.AddMonths(Math.Max(1, recurrence.arInterval));
					}
					dtFirst = dtFirst.AddDays(recurrence.arDayOfMonth - 1);
					break;
				case RecurrenceType.MonthlyNth:
					dtFirst = GetInstanceDate(dtStart.Year, dtStart.Month, recurrence.arDayOfWeekMask, recurrence.arInstance);
					// If this month's instance lies before the start, the search jumps one
					// interval ahead from the first of that month and takes that month's instance.
					if (dtFirst < dtStart) {
						dtFirst = new DateTime(dtFirst.Year, dtFirst.Month, 1).AddMonths(Math.Max(1, recurrence.arInterval));
						dtFirst = GetInstanceDate(dtFirst.Year, dtFirst.Month, recurrence.arDayOfWeekMask, recurrence.arInstance);
					}
					break;
				case RecurrenceType.Yearly:		// first year that has the day (Feb 29)
					dtFirst = new DateTime(dtStart.Year, recurrence.arMonthOfYear, 1);
					// Advances year by year until the month holds the day and it is not before the
					// start. This lets 29 Feb wait up to the next leap year, with at most 9 tries.
					for (int i = 0; dtFirst.AddDays(recurrence.arDayOfMonth - 1).Month != dtFirst.Month || dtFirst.AddDays(recurrence.arDayOfMonth - 1) < dtStart; i++) {
						if (i > 8)
							return null;
						dtFirst = dtFirst.AddYears(1);
					}
					dtFirst = dtFirst.AddDays(recurrence.arDayOfMonth - 1);
					break;
				case RecurrenceType.YearlyNth:
					dtFirst = GetInstanceDate(dtStart.Year, recurrence.arMonthOfYear, recurrence.arDayOfWeekMask, recurrence.arInstance);
					if (dtFirst < dtStart) {
						dtFirst = dtFirst.AddYears(1);
						dtFirst = GetInstanceDate(dtFirst.Year, recurrence.arMonthOfYear, recurrence.arDayOfWeekMask, recurrence.arInstance);
					}
					break;
				default:
					throw new Exception("Invalid recurrence type: " + recurrence.arType);
			}

			if (dtFirst <= dtEnd)
				return dtFirst;
			return null;
		}

		/// <summary>
		/// Computes the occurrence after dtCurrent, working on its date part only, so any time of
		/// day is dropped. It returns null when dtCurrent is null or when the result passes the end
		/// date under bMindEndDate.
		/// </summary>
		internal static DateTime? GetNextRecurrentDate(AppointmentRecurrence recurrence, DateTime? dtCurrent, bool bMindEndDate) {
			if (dtCurrent == null)
				return null;
			DateTime dtStart = recurrence.arStartDate.Date;
			DateTime dtEnd = (bMindEndDate && recurrence.arEndDate != null) ? recurrence.arEndDate.Value : DateTime.MaxValue;
			DateTime dtNext = dtCurrent.Value.Date;
			switch ((RecurrenceType)recurrence.arType) {
				case RecurrenceType.Daily:
					if (recurrence.arInterval <= 1) {
						dtNext = dtNext.AddDays(1.0);
					} else {
						dtNext = dtNext.AddDays(recurrence.arInterval);
					}
					break;
				case RecurrenceType.Weekly:
					// With one day in the mask, stepping 7 × interval days always lands on the
					// next valid date. With several days, the next day in the mask has to be
					// searched for, and GetWeeklyDate also keeps to the active weeks.
					if (GetRecurrencesInWeek(recurrence.arDayOfWeekMask) <= 1) {
						if (recurrence.arInterval <= 1) {	// next week
							dtNext = dtNext.AddDays(7.0);
						} else {							// next number of weeks
							dtNext = dtNext.AddDays(7 * recurrence.arInterval);
						}
					} else {
						dtNext = GetWeeklyDate(recurrence, dtNext.AddDays(1.0), dtEnd);
					}
					break;
				case RecurrenceType.Monthly:
					// If adding the interval clips the day, the code retries from the original
					// date with growing multiples of the interval until the day survives. For
					// example, 31 Jan + 1 month gives 28 Feb, so it tries +2 months and gets 31
					// Mar.
					DateTime dtCurrMonth = dtNext;
					int iStep = Math.Max(1, recurrence.arInterval);
					int iAdd = iStep * 2;
					if (recurrence.arInterval <= 1) {		// next month
						dtNext = dtCurrMonth.AddMonths(1);
					} else {								// next number of months
						dtNext = dtCurrMonth.AddMonths(recurrence.arInterval);
					}
					while (dtNext.Day != dtCurrMonth.Day) {	// to not miss any recurrence please
						dtNext = dtCurrMonth.AddMonths(iAdd);
						iAdd += iStep;
					}
					break;
				case RecurrenceType.MonthlyNth:
					if (recurrence.arInterval <= 1) {		// next month
						dtNext = dtNext.AddMonths(1);
					} else {								// next number of months
						dtNext = dtNext.AddMonths(recurrence.arInterval);
					}
					dtNext = GetInstanceDate(dtNext.Year, dtNext.Month, recurrence.arDayOfWeekMask, recurrence.arInstance);
					break;
				case RecurrenceType.Yearly:
					// The first pass always adds one year. If the day was clipped, more years are
					// tried, up to 8 in all. For example, 29 Feb 2024 goes to 28 Feb 2025, then
					// 2026 and 2027, and then 29 Feb 2028, where the loop stops.
					for (int i = 1; i == 1 || (dtNext.Day != dtCurrent.Value.Day && i < 9); i++)	// Feb 29 only in leap years
						dtNext = dtCurrent.Value.Date.AddYears(i);
					break;
				case RecurrenceType.YearlyNth:
					dtNext = dtNext.AddYears(1);
					dtNext = GetInstanceDate(dtNext.Year, recurrence.arMonthOfYear, recurrence.arDayOfWeekMask, recurrence.arInstance);
					break;
				default:
					throw new Exception("Invalid recurrence type: " + recurrence.arType);
			}

			if (dtNext <= dtEnd)
				return dtNext;
			return null;
		}

		/// <summary>
		/// Walks from the first occurrence through iOccurences − 1 further steps and returns the
		/// last date reached, or null if the series runs out first. For example, Daily with
		/// interval 2 from 1 Mar and 3 occurrences gives 1, 3 and 5 Mar, so 5 Mar. A count below 1
		/// returns the series start date.
		/// </summary>
		internal static DateTime? GetEndDateAfterOccurences(AppointmentRecurrence recurrence, int iOccurences, bool bMindEndDate) {
			if (recurrence == null)
				return null;
			if (iOccurences < 1)
				return recurrence.arStartDate;
			DateTime? dt = GetFirstRecurrentDate(recurrence, bMindEndDate);
			for (int i = iOccurences - 1; dt != null && i > 0; i--)
				dt = GetNextRecurrentDate(recurrence, dt, bMindEndDate);
			return dt;
		}

		/// <summary>
		/// Sets the next reminder time. For a single appointment it is the start time minus the
		/// reminder minutes. For a recurrent one it moves occurrence by occurrence until the
		/// reminder is not before today, and it stays null when no reminder minutes are set.
		/// </summary>
		internal static void SetAppointReminderTime(Appointment appoint) {
			if (appoint.recurrence != null && appoint.recurrence.arValid) {	// recurrent appointment
				// iterate over the occurrence itself: the reminder time may lie on an earlier day
				DateTime? dtOccur = appoint.apReminderTime;
				if (dtOccur != null && appoint.apReminderMinutes != null)
					dtOccur = dtOccur.Value.AddMinutes(appoint.apReminderMinutes.Value);
				do {
					if (dtOccur == null)		// appointment processed first time
						dtOccur = GetFirstRecurrentDate(appoint.recurrence, true);
					else									// appointment processed some times already
						dtOccur = GetNextRecurrentDate(appoint.recurrence, dtOccur, true);
					appoint.apReminderTime = dtOccur;

					if (appoint.apReminderTime != null) {
						if (appoint.recurrence.arStartTime != null)
							appoint.apReminderTime = appoint.apReminderTime.Value.Add(appoint.recurrence.arStartTime.Value.TimeOfDay);
						// The series start time is added before subtracting the reminder minutes.
						// With 09:00 and 15 minutes, an occurrence on 11 Mar gives a reminder at
						// 11 Mar 08:45.
						appoint.apReminderTime = appoint.apReminderMinutes == null ? (DateTime?)null : appoint.apReminderTime.Value.AddMinutes(-appoint.apReminderMinutes.Value);
					}
				} while (appoint.apReminderTime != null && appoint.apReminderTime.Value < DateTime.Today);
			} else {
				appoint.apReminderTime = appoint.apReminderMinutes == null ? (DateTime?)null : appoint.apStartTime.AddMinutes(-appoint.apReminderMinutes.Value);
			}
		}

		/// <summary>
		/// Returns the first start at or after dtCurrent, including the series start time of day.
		/// If the series ends before dtCurrent, it falls back to the last occurrence, and it
		/// returns MinValue when there is none at all or no appointment. A single appointment
		/// always returns its own start time.
		/// </summary>
		internal static DateTime GetAppointStartTimeAfterDate(Appointment appoint, DateTime dtCurrent) {
			DateTime? dtFirst = null, dtNext = null;

			if (appoint == null)
				return DateTime.MinValue;

			if (appoint.recurrence != null && appoint.recurrence.arValid) {	// recurrent appointment
				do {
					// dtFirst keeps the previous occurrence, so it still holds the last one when
					// the series runs out and dtNext becomes null.
					dtFirst = dtNext;
					if (dtNext == null)
						dtNext = GetFirstRecurrentDate(appoint.recurrence, true);
					else
						dtNext = GetNextRecurrentDate(appoint.recurrence, dtNext, true);

					if (dtNext != null) {
						if (appoint.recurrence.arStartTime != null)
							dtNext = dtNext.Value.Add(appoint.recurrence.arStartTime.Value.TimeOfDay);
					}
					if (dtNext == null)
						break;
				} while (dtNext.Value < dtCurrent);
			} else {
				dtNext = appoint.apStartTime;
				dtFirst = dtNext;
			}
			if (dtNext != null)
				return dtNext.Value;
			if (dtFirst != null)
				return dtFirst.Value;
			return DateTime.MinValue;
		}
		/// <summary>
		/// For a recurrent appointment the end is the series end time on the start's own day, or
		/// the start itself when no end time is set. A single appointment keeps its stored end
		/// time.
		/// </summary>
		internal static DateTime GetAppointEndTimeAfterStart(Appointment appoint, DateTime dtStartTime) {
			if (appoint == null)
				return dtStartTime;

			if (appoint.recurrence != null && appoint.recurrence.arValid) {	// recurrent appointment
				if (appoint.recurrence.arEndTime != null)
					return dtStartTime.Date.Add(appoint.recurrence.arEndTime.Value.TimeOfDay);
				return dtStartTime;
			} else {
				return appoint.apEndTime;
			}
		}

		/// <summary>
		/// Bolds every day of the calendar's visible month on which a valid appointment takes
		/// place. A single appointment marks each day from its start date to its end date, and a
		/// recurrent one marks each occurrence inside the month. Errors are shown to the user
		/// instead of being thrown.
		/// </summary>
		internal static void SetMonthBusyDates(Pabo.Calendar.MonthCalendar calAppoints) {
			try {
				DateTime dtFirstDate = new DateTime(calAppoints.ActiveMonth.Year, calAppoints.ActiveMonth.Month, 1);
				DateTime dtLastDate = dtFirstDate.AddMonths(1);
				dtLastDate = dtLastDate.AddDays(-1);
				System.Collections.ArrayList appoints = AppointDAO.GetValidAppointsInDateRange(dtFirstDate, dtLastDate);
				IList<DateTime> iDatesBusy = new List<DateTime>();
				foreach (Appointment appoint in appoints) {
					CacheDAO.GetAppointCategoryByID(appoint.apCatID ?? 0, true);
					if (appoint.recurrence == null) { // simple appointment that may lasts several days
						// A single appointment spanning several days marks every day it covers,
						// which may include days outside the month.
						for (DateTime dt = appoint.apStartTime.Date; dt <= appoint.apEndTime.Date; dt = dt.AddDays(1.0)) {
							if (!iDatesBusy.Contains(dt))
								iDatesBusy.Add(dt);
						}
					} else {						// recurrent appointment
						List<DateTime> lstDates = GetAllRecurrentDatesInRange(appoint.recurrence, dtFirstDate, dtLastDate);
						foreach (DateTime dt in lstDates) {
							if (!iDatesBusy.Contains(dt))
								iDatesBusy.Add(dt);
						}
					}
				}
				// Earlier marks are cleared first so that days from a previously shown month, or
				// from deleted appointments, are not left bold.
				calAppoints.ResetDateInfo();
				DateItem item;
				foreach (DateTime dt in iDatesBusy) {
					item = new DateItem();
					item.Date = dt;
					item.BoldedDate = true;
					calAppoints.AddDateInfo(item);
				}
			} catch (Exception ex) {
				Globals.ShowError(ex);
			}
		}

		/// <summary>
		/// Chooses the list icon in order of priority: a valid recurrence first, then importance 2
		/// with a reminder set, then the icon for the importance value. Null gives an empty key.
		/// </summary>
		internal static string GetAppointIconKey(Appointment appoint) {
			if (appoint == null)
				return string.Empty;
			if (appoint.recurrence != null && appoint.recurrence.arValid)
				return "recurrence";
			if (appoint.apImportance == 2) {
				if (appoint.apReminderTime != null)
					return "reminder";
			}
			return ImportanceUtils.GetImpImageKeyByID(appoint.apImportance);
		}

	}		// class AppointUtils

}		// namespace belvitor.gui.tools
