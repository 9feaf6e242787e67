/*
 * Tests the appointment logic: recurrence date rules, reminder times and, against the database
 * that TestEnv.StartDb starts, date-range queries, worker links, copy and move, contact links, and
 * the appointment dialogs and frames. Tests that only check recurrences build
 * AppointmentRecurrence objects in memory with Rec and walk their dates with Dates. Database tests
 * save rows through NewAppoint and read them back through AppointDAO or BaseDAO. GUI tests show
 * the real forms, pump messages with Application.DoEvents and reach private controls by field name
 * through F and FC, so renaming a designer field breaks them. The class is in the "BelviTor" xUnit
 * collection, so it does not run in parallel with other tests of that collection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit;

using belvitor.db.dao;
using belvitor.db.model;
using belvitor.gui.appointments;
using belvitor.gui.appointments.impex;
using belvitor.gui.ds;
using belvitor.gui.ds.appointments;
using belvitor.gui.tools;

namespace belvitor.tests
{
	[Collection("BelviTor")]
	public class AppointmentsTests
	{
		#region helpers
		/// <summary>
		/// Reads a private instance field by name through reflection. A wrong name makes GetField
		/// return null, so the call throws NullReferenceException. A field of another type fails
		/// the cast to T.
		/// </summary>
		private static T F<T>(object o, string sField)
		{
			return (T)o.GetType().GetField(sField, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
		}

		/// <summary>
		/// Builds a valid recurrence in memory, not saved, from only its type, start and interval.
		/// Callers set the type-specific fields afterwards: day mask, instance, day of month, month
		/// and end date.
		/// </summary>
		private static AppointmentRecurrence Rec(RecurrenceType type, DateTime dtStart, int iInterval)
		{
			AppointmentRecurrence rec = new AppointmentRecurrence();
			rec.arType = (int)type;
			rec.arStartDate = dtStart;
			rec.arInterval = iInterval;
			rec.arValid = true;
			return rec;
		}

		/// <summary>
		/// Collects at most iCount occurrences by calling GetFirstRecurrentDate and then
		/// GetNextRecurrentDate until one returns null. A series with an end date can therefore
		/// give fewer dates than asked for: the YearlyNth case asks for 5 and expects 2.
		/// </summary>
		private static List<DateTime> Dates(AppointmentRecurrence rec, int iCount)
		{
			List<DateTime> lst = new List<DateTime>();
			for (DateTime? dt = AppointUtils.GetFirstRecurrentDate(rec, true); dt != null && lst.Count < iCount; dt = AppointUtils.GetNextRecurrentDate(rec, dt, true))
				lst.Add(dt.Value);
			return lst;
		}

		/// <summary>
		/// Saves the recurrence before the appointment that holds it, then saves the appointment.
		/// Importance 2 and valid are the same for every appointment made here.
		/// </summary>
		private static Appointment NewAppoint(string sSubject, DateTime dtStart, DateTime dtEnd, AppointmentRecurrence rec)
		{
			Appointment ap = new Appointment();
			ap.apSubject = sSubject;
			ap.apStartTime = dtStart;
			ap.apEndTime = dtEnd;
			ap.apImportance = 2;
			ap.apValid = true;
			if (rec != null)
			{
				BaseDAO.SaveData(rec);
				ap.recurrence = rec;
			}
			BaseDAO.SaveData(ap);
			return ap;
		}

		/// <summary>
		/// Lists the apID of each appointment in list order, so IndexOf on the result gives the
		/// position of the same appointment in the source list.
		/// </summary>
		private static List<long> IDs(ArrayList list)
		{
			List<long> ids = new List<long>();
			foreach (Appointment ap in list)
				ids.Add(ap.apID);
			return ids;
		}
		#endregion

		#region recurrence and reminder rules
		[Fact]
		public void DailyEveryTwoDaysEndsAfterCount()
		{
			// Every 2 days from Jan 30 2024: Jan 30, Feb 1, Feb 3. The 3rd occurrence is also the
			// end date after 3, and Jan 31 lies between two occurrences.
			AppointmentRecurrence rec = Rec(RecurrenceType.Daily, new DateTime(2024, 1, 30), 2);
			Assert.Equal(new[] { new DateTime(2024, 1, 30), new DateTime(2024, 2, 1), new DateTime(2024, 2, 3) }, Dates(rec, 3));
			Assert.Equal(new DateTime(2024, 2, 3), AppointUtils.GetEndDateAfterOccurences(rec, 3, false));
			Assert.False(AppointUtils.IsRecurrenceDate(rec, new DateTime(2024, 1, 31)));
		}

		[Fact]
		public void WeeklyMaskEveryOtherWeekAgreesWithTheRangeSelection()
		{
			// Monday and Wednesday every 2 weeks from Monday 2024-01-01
			AppointmentRecurrence rec = Rec(RecurrenceType.Weekly, new DateTime(2024, 1, 1), 2);
			// The mask is a bitwise OR of weekdays. With interval 2 the week of Jan 8 is skipped,
			// giving Jan 1, 3, 15 and 17. The range query up to Jan 21 must give the same four
			// dates as the walk.
			rec.arDayOfWeekMask = (int)(RecurrenceDayOfWeek.Monday | RecurrenceDayOfWeek.Wednesday);
			List<DateTime> expected = new List<DateTime> { new DateTime(2024, 1, 1), new DateTime(2024, 1, 3), new DateTime(2024, 1, 15), new DateTime(2024, 1, 17) };
			Assert.Equal(expected, Dates(rec, 4));
			Assert.Equal(expected, AppointUtils.GetAllRecurrentDatesInRange(rec, new DateTime(2024, 1, 1), new DateTime(2024, 1, 21)));
			Assert.Equal(new DateTime(2024, 1, 17), AppointUtils.GetEndDateAfterOccurences(rec, 4, false));
		}

		[Fact]
		public void MonthlyNthLastFridayAndMonthlyDayMissingInShortMonths()
		{
			AppointmentRecurrence rec = Rec(RecurrenceType.MonthlyNth, new DateTime(2024, 1, 1), 1);
			// The asserts expect instance 5 to mean the last matching weekday of the month: Jan
			// 26, Feb 23 and Mar 29 2024 are the last Fridays.
			rec.arInstance = 5;
			rec.arDayOfWeekMask = (int)RecurrenceDayOfWeek.Friday;
			Assert.Equal(new[] { new DateTime(2024, 1, 26), new DateTime(2024, 2, 23), new DateTime(2024, 3, 29) }, Dates(rec, 3));

			// day 31: months without it are skipped (and no exception for February)
			AppointmentRecurrence rec31 = Rec(RecurrenceType.Monthly, new DateTime(2024, 2, 10), 1);
			rec31.arDayOfMonth = 31;
			// From Feb 10 the series skips February (no 31st), gives Mar 31, skips April (30
			// days), gives May 31, skips June and gives Jul 31.
			Assert.Equal(new[] { new DateTime(2024, 3, 31), new DateTime(2024, 5, 31), new DateTime(2024, 7, 31) }, Dates(rec31, 3));
			Assert.False(AppointUtils.IsRecurrenceDate(rec31, new DateTime(2024, 4, 30)));
		}

		[Fact]
		public void YearlyOnFebruary29AndYearlyNth()
		{
			AppointmentRecurrence rec = Rec(RecurrenceType.Yearly, new DateTime(2025, 1, 1), 1);
			// Yearly on Feb 29 from 2025: only leap years have the date, so 2028 and 2032 come
			// first.
			rec.arMonthOfYear = 2;
			rec.arDayOfMonth = 29;
			Assert.Equal(new[] { new DateTime(2028, 2, 29), new DateTime(2032, 2, 29) }, Dates(rec, 2));

			// 4th Thursday of November, ending by date
			AppointmentRecurrence recNth = Rec(RecurrenceType.YearlyNth, new DateTime(2024, 1, 1), 1);
			recNth.arMonthOfYear = 11;
			recNth.arInstance = 4;
			recNth.arDayOfWeekMask = (int)RecurrenceDayOfWeek.Thursday;
			recNth.arEndDate = new DateTime(2026, 1, 1);
			// The end date Jan 1 2026 stops the series after Nov 28 2024 and Nov 27 2025, so Dates
			// returns two of the five asked for, and no date in November 2026 is in range.
			Assert.Equal(new[] { new DateTime(2024, 11, 28), new DateTime(2025, 11, 27) }, Dates(recNth, 5));
			Assert.False(AppointUtils.IsRecurrenceInDateRange(recNth, new DateTime(2026, 11, 1), new DateTime(2026, 11, 30)));
		}

		[Fact]
		public void OneDayReminderOfARecurringAppointmentStartedInThePastEnds()
		{
			Appointment ap = new Appointment();
			ap.recurrence = Rec(RecurrenceType.Daily, DateTime.Today.AddDays(-10), 1);
			ap.recurrence.arStartTime = DateTime.Today.AddHours(9);
			ap.apReminderMinutes = 24 * 60;
			// The calculation runs on a task with a 10-second limit, so a calculation that never
			// returns fails the test instead of blocking it.
			Assert.True(Task.Run(() => AppointUtils.SetAppointReminderTime(ap)).Wait(10000), "reminder calculation hangs");
			Assert.Equal(DateTime.Today.AddHours(9), ap.apReminderTime);	// reminds today of tomorrow's occurrence

			AppointUtils.SetAppointReminderTime(ap);	// after the reminder: the next one
			Assert.Equal(DateTime.Today.AddDays(1).AddHours(9), ap.apReminderTime);

			Appointment apSingle = new Appointment();
			// A single appointment reminds apReminderMinutes before its start: 10:00 minus 15
			// minutes gives 9:45.
			apSingle.apStartTime = new DateTime(2030, 5, 6, 10, 0, 0);
			apSingle.apReminderMinutes = 15;
			AppointUtils.SetAppointReminderTime(apSingle);
			Assert.Equal(new DateTime(2030, 5, 6, 9, 45, 0), apSingle.apReminderTime);
		}
		#endregion

		#region jobs on the database
		[Fact]
		public void DateRangeSelectionKeepsOnlyTheAppointmentsOfTheRangeWithTheirWorkers()
		{
			TestEnv.StartDb();
			DateTime d = new DateTime(2031, 3, 12);	// a Wednesday
			Appointment apIn = NewAppoint("in", d.AddHours(10), d.AddHours(11), null);
			// apSpan starts the day before d and ends the day after, so it overlaps the one-day
			// range without starting or ending in it.
			Appointment apSpan = NewAppoint("span", d.AddDays(-1), d.AddDays(1), null);
			Appointment apOut = NewAppoint("out", d.AddDays(10), d.AddDays(10).AddHours(1), null);
			Appointment apGone = NewAppoint("gone", d.AddHours(8), d.AddHours(9), null);
			// Marked invalid after saving, so it must be left out even though its times are in the
			// range.
			apGone.apValid = false;
			BaseDAO.SaveData(apGone);
			// Weekly on Wednesdays from two weeks before d until a week after, so d itself is an
			// occurrence. The Friday series covers the same span but has no occurrence on d, and
			// the daily series ends the day before d.
			AppointmentRecurrence recWed = Rec(RecurrenceType.Weekly, d.AddDays(-14), 1);
			recWed.arDayOfWeekMask = (int)RecurrenceDayOfWeek.Wednesday;
			recWed.arEndDate = d.AddDays(7);
			Appointment apWed = NewAppoint("wednesdays", d.AddDays(-14), d.AddDays(-14), recWed);
			AppointmentRecurrence recFri = Rec(RecurrenceType.Weekly, d.AddDays(-14), 1);
			recFri.arDayOfWeekMask = (int)RecurrenceDayOfWeek.Friday;
			recFri.arEndDate = d.AddDays(7);
			Appointment apFri = NewAppoint("fridays", d.AddDays(-14), d.AddDays(-14), recFri);
			AppointmentRecurrence recEnded = Rec(RecurrenceType.Daily, d.AddDays(-20), 1);
			recEnded.arEndDate = d.AddDays(-1);
			Appointment apEnded = NewAppoint("ended", d.AddDays(-20), d.AddDays(-20), recEnded);

			Contact worker = new Contact();
			worker.coValid = true;
			worker.coFirstName = "Wanda";
			worker.coLastName = "Worker";
			BaseDAO.SaveData(worker);
			// Only apIn gets the worker. The range query is expected to fill apWrID with the IDs
			// of the assigned workers.
			AppointmentsDS.AddAppointWorker(apIn.apID, worker.coID);

			ArrayList list = AppointDAO.GetValidAppointsInDateRange(d, d);
			List<long> ids = IDs(list);
			Assert.Contains(apIn.apID, ids);
			Assert.Contains(apSpan.apID, ids);
			Assert.Contains(apWed.apID, ids);
			foreach (Appointment ap in new[] { apOut, apGone, apFri, apEnded })
				Assert.DoesNotContain(ap.apID, ids);
			Assert.Equal(new ArrayList { worker.coID }, ((Appointment)list[ids.IndexOf(apIn.apID)]).apWrID);

			// filtered by the worker only the assigned one stays
			AppointmentsDS.FilterAppointsByWorkers(list, new ArrayList { worker }, false);
			Assert.Equal(new List<long> { apIn.apID }, IDs(list));

			// the unassigned worker is gone
			AppointmentsDS.DeleteAppointWorker(apIn.apID, worker.coID);
			// After the delete the link row is gone, and a new query gives apIn an empty worker
			// list.
			Assert.Null(AppointDAO.GetAppointToWorker(apIn.apID, worker.coID));
			list = AppointDAO.GetValidAppointsInDateRange(d, d);
			Assert.Empty(((Appointment)list[IDs(list).IndexOf(apIn.apID)]).apWrID);
		}

		[Fact]
		public void NewAppointmentDialogCreatesThePanelEditsAndDeleteRemoves()
		{
			TestEnv.StartDb();
			DateTime dtStart = new DateTime(2032, 6, 7, 14, 0, 0);
			// The dialog gets start, end and subject but no category. It is shown and pumped once
			// with DoEvents before its private controls are read.
			NewAppointmentDialog dlg = new NewAppointmentDialog(null, null, dtStart, dtStart.AddHours(1), "Review");
			dlg.Show();
			Application.DoEvents();
			AppointDataPanel pnl = F<AppointDataPanel>(dlg, "pnlData");
			Assert.Equal(LangUtils.GetResString("appointCategoryNone"), F<ComboBox>(pnl, "cmbCategory").Text);
			F<TextBox>(pnl, "txtLocation").Text = "Room 1";
			F<Button>(dlg, "btnOk").PerformClick();
			Application.DoEvents();
			Appointment ap = dlg.Appointment;
			// If the OK click saved nothing, the messages that TestEnv collected become the
			// failure text.
			Assert.True(ap != null, string.Join("; ", TestEnv.Messages));
			Assert.True(ap.apID > 0);
			// The default reminder is expected 15 minutes before the start: 14:00 gives 13:45.
			Assert.Equal(dtStart.AddMinutes(-15), ap.apReminderTime);
			Appointment apDb = (Appointment)BaseDAO.GetDataByID(typeof(Appointment), ap.apID);
			Assert.Equal("Review", apDb.apSubject);
			Assert.Equal("Room 1", apDb.apLocation);
			Assert.Null(apDb.apCatID);
			Assert.Equal(dtStart, apDb.apStartTime);

			// edit in the data panel of the appointments frame: saved when the field is left
			Form frm = new Form();
			AppointDataPanel pnlEdit = new AppointDataPanel();
			frm.Controls.Add(pnlEdit);
			frm.Show();
			Application.DoEvents();
			// populateGrid loads the saved appointment into a new panel. formClosing is expected
			// to save the changed subject and return the same object.
			pnlEdit.populateGrid(apDb, null, null, apDb.apStartTime, apDb.apEndTime, apDb.apSubject);
			F<TextBox>(pnlEdit, "txtSubject").Text = "Review 2";
			Assert.Same(apDb, pnlEdit.formClosing());
			Assert.Equal("Review 2", ((Appointment)BaseDAO.GetDataByID(typeof(Appointment), ap.apID)).apSubject);
			frm.Close();

			// The delete must remove the appointment from the valid appointments of its day.
			DeleteDS.DeleteAppointment(apDb);
			Assert.DoesNotContain(ap.apID, IDs(AppointDAO.GetValidAppointsInDateRange(dtStart, dtStart)));
		}

		[Fact]
		public void RecurrenceDialogMakesALastFridayRecurrenceEndingAfterThreeTimes()
		{
			Appointment ap = new Appointment();
			ap.apStartTime = new DateTime(2024, 1, 3, 9, 0, 0);
			ap.apEndTime = new DateTime(2024, 1, 3, 10, 0, 0);
			AppointRecurrenceDialog dlg = new AppointRecurrenceDialog(null, ap);
			dlg.Show();
			Application.DoEvents();
			TabControl tab = F<TabControl>(dlg, "tabRecurrence");
			tab.SelectedTab = tab.TabPages["tabMonthly"];
			// The asserts below expect these two indexes to give instance 5 and Friday. Three
			// occurrences from January then end on Mar 29 2024.
			F<ComboBox>(dlg, "cmbMonthWeekNth").SelectedIndex = 4;
			F<ComboBox>(dlg, "cmbMonthWeekday").SelectedIndex = 7;
			F<TextBox>(dlg, "txtMonthNum2").Text = "1";
			F<TextBox>(dlg, "txtOcurrences").Text = "3";
			// Typing into the text fields is expected to check the matching radio buttons without
			// any click on them.
			Assert.True(F<RadioButton>(dlg, "rbEveryMonthWeekday").Checked);
			Assert.True(F<RadioButton>(dlg, "rbEndCount").Checked);
			F<Button>(dlg, "btnOk").PerformClick();
			Application.DoEvents();

			Assert.True(dlg.ClosedWithOk);
			AppointmentRecurrence rec = ap.recurrence;
			Assert.Equal((int)RecurrenceType.MonthlyNth, rec.arType);
			Assert.Equal(5, rec.arInstance);
			Assert.Equal((int)RecurrenceDayOfWeek.Friday, rec.arDayOfWeekMask);
			Assert.Equal(new DateTime(2024, 3, 29), rec.arEndDate);
			// Only the time of day of arStartTime is checked. It must be the 9:00 of the
			// appointment's start.
			Assert.Equal(new TimeSpan(9, 0, 0), rec.arStartTime.Value.TimeOfDay);
		}

		[Fact]
		public void CopyAndMoveAnAppointmentToAnotherDayKeepTheTimes()
		{
			TestEnv.StartDb();
			DateTime d = new DateTime(2033, 9, 5);
			Appointment ap = NewAppoint("copied", d.AddHours(8), d.AddHours(9.5), null);
			// Copying to d+2 is expected to create one new row on that day with the same clock
			// times, 8:00 to 9:30.
			ClipCopyDS.CopyObject(ap, d.AddDays(2));
			List<Appointment> copies = new List<Appointment>();
			foreach (Appointment apDay in AppointDAO.GetValidAppointsInDateRange(d.AddDays(2), d.AddDays(2)))
				if (apDay.apSubject == "copied")
					copies.Add(apDay);
			Assert.Single(copies);
			Appointment apCopy = copies[0];
			Assert.NotEqual(ap.apID, apCopy.apID);
			Assert.Equal(d.AddDays(2).AddHours(8), apCopy.apStartTime);
			Assert.Equal(d.AddDays(2).AddHours(9.5), apCopy.apEndTime);

			// A move keeps the ID and shifts the times: the appointment leaves day d and starts at
			// 8:00 on d+3.
			ClipMoveDS.MoveObject(ap, d.AddDays(3));
			Assert.DoesNotContain(ap.apID, IDs(AppointDAO.GetValidAppointsInDateRange(d, d)));
			Appointment apMoved = (Appointment)BaseDAO.GetDataByID(typeof(Appointment), ap.apID);
			Assert.Equal(d.AddDays(3).AddHours(8), apMoved.apStartTime);

			// one that ends after midnight keeps its length
			Appointment apNight = NewAppoint("night shift", d.AddHours(22), d.AddDays(1).AddHours(1), null);
			ClipCopyDS.CopyObject(apNight, d.AddDays(2));
			Appointment apNightCopy = null;
			foreach (Appointment apDay in AppointDAO.GetValidAppointsInDateRange(d.AddDays(2), d.AddDays(2)))
				if (apDay.apSubject == "night shift")
					apNightCopy = apDay;
			// 22:00 to 01:00 copied to d+2 must end at 01:00 on d+3. The same appointment moved to
			// d+4 ends at 01:00 on d+5.
			Assert.Equal(d.AddDays(3).AddHours(1), apNightCopy.apEndTime);
			ClipMoveDS.MoveObject(apNight, d.AddDays(4));
			Assert.Equal(d.AddDays(5).AddHours(1), ((Appointment)BaseDAO.GetDataByID(typeof(Appointment), apNight.apID)).apEndTime);
		}

		[Fact]
		public void CopyOfARecurringAppointmentGetsItsOwnRecurrence()
		{
			TestEnv.StartDb();
			DateTime d = new DateTime(2033, 10, 3);
			// Ticks in the subject keep the query by subject from matching appointments that other
			// tests save.
			string sSubject = "series " + DateTime.Now.Ticks;
			Appointment ap = NewAppoint(sSubject, d.AddHours(8), d.AddHours(9), Rec(RecurrenceType.Daily, d, 2));
			ClipCopyDS.CopyObject(ap, d.AddDays(7));
			Appointment apCopy = null;
			foreach (Appointment apFound in BaseDAO.GetDataList("from Appointment where apSubject=?", sSubject, null))
				if (apFound.apID != ap.apID)
					apCopy = apFound;
			Assert.Equal(d.AddDays(7).AddHours(8), apCopy.apStartTime);
			// The copy must point to a new recurrence row with the same interval instead of
			// sharing the original one.
			Assert.NotEqual(ap.recurrence.arID, apCopy.recurrence.arID);
			Assert.Equal(2, apCopy.recurrence.arInterval);
		}

		[Fact]
		public void AContactLinkedToAnAppointmentIsListedByItsDataSource()
		{
			TestEnv.StartDb();
			Appointment ap = NewAppoint("with contact", new DateTime(2034, 1, 2, 9, 0, 0), new DateTime(2034, 1, 2, 10, 0, 0), null);
			Contact co = new Contact();
			co.coValid = true;
			co.coFirstName = "Carl";
			co.coLastName = "Client";
			BaseDAO.SaveData(co);
			// The second data source reads back what the first one saved. Adding the same contact
			// twice must still give one link.
			AppointContactsDS ds = new AppointContactsDS(ap);
			ds.AddRelData(co);
			ds.AddRelData(co);	// linked once only
			IList list = new AppointContactsDS(ap).GetDataList(false);
			Assert.Single(list);
			Assert.Equal(co.coID, ((Contact)list[0]).coID);
		}

		[Fact]
		public void CalendarAndAppointmentsFramesShowTheSelectedDays()
		{
			TestEnv.StartDb();
			// d comes from today plus 7 days through GetPrevDayOfWeekDate with Monday, so the
			// dates change with the current day.
			DateTime d = DateUtils.GetPrevDayOfWeekDate(DateTime.Today.AddDays(7), DayOfWeek.Monday);
			AppointmentRecurrence rec = Rec(RecurrenceType.Daily, d.AddDays(-3), 1);
			rec.arStartTime = d.AddHours(7);
			rec.arEndTime = d.AddHours(8);
			// Daily at 7:00 to 8:00 from d-3 to d+5, so each day of the selected span d to d+2 has
			// one occurrence and three entries are expected.
			rec.arEndDate = d.AddDays(5);
			Appointment apDaily = NewAppoint("daily", d.AddDays(-3).AddHours(7), d.AddDays(-3).AddHours(8), rec);
			Appointment apOnce = NewAppoint("once", d.AddDays(1).AddHours(12), d.AddDays(1).AddHours(13), null);

			CalendarFrame cal = new CalendarFrame();
			cal.MdiParent = Globals.mainForm;
			cal.Show();
			Application.DoEvents();
			Pabo.Calendar.MonthCalendar calAppoints = F<Pabo.Calendar.MonthCalendar>(cal, "calAppoints");
			calAppoints.ClearSelection();
			calAppoints.SelectArea(d, d.AddDays(2));
			// Read after SelectArea. Each shown occurrence is its own Calendar.Appointment, tagged
			// with the same Appointment, and the occurrences of a series are expected to be
			// Locked.
			List<Calendar.Appointment> shown = F<List<Calendar.Appointment>>(cal, "m_Appointments");
			int iDaily = shown.FindAll(a => ((Appointment)a.Tag).apID == apDaily.apID).Count;
			Assert.Equal(3, iDaily);	// one per day, not editable in place
			Assert.True(shown.Find(a => ((Appointment)a.Tag).apID == apDaily.apID).Locked);
			Assert.Single(shown.FindAll(a => ((Appointment)a.Tag).apID == apOnce.apID));
			cal.Close();

			// The list frame for the single day d+1 must show both the daily series and the
			// one-time appointment.
			DateRangeData range = new DateRangeData();
			range.DateFrom = d.AddDays(1);
			range.DateTill = d.AddDays(1);
			AppointmentsFrame frame = new AppointmentsFrame(range);
			frame.MdiParent = Globals.mainForm;
			frame.Show();
			Application.DoEvents();
			List<long> ids = new List<long>();
			foreach (ListViewItem item in F<ListView>(frame, "lstAppoints").Items)
				ids.Add(((Appointment)item.Tag).apID);
			Assert.Contains(apDaily.apID, ids);
			Assert.Contains(apOnce.apID, ids);
			frame.Close();
		}

		[Fact]
		public void OutlookImportAndExportEndInOutlookNotInstalled()
		{
			TestEnv.StartDb();
			// Without Outlook both the import and the export are expected to throw with exactly
			// this message.
			Exception ex = Assert.ThrowsAny<Exception>(() => OutlookAppointsImportDialog.GetAllOutlookAppoints());
			Assert.Equal("MS Outlook probably not installed!", ex.Message);
			AppointImpexData apData = new AppointImpexData();
			apData.AppointID = "1";
			apData.Subject = "x";
			ex = Assert.ThrowsAny<Exception>(() => OutlookAppointsExportDialog.ExportOutlookAppoints(new List<AppointImpexData> { apData }, null));
			Assert.Equal("MS Outlook probably not installed!", ex.Message);
		}
		#endregion

		#region reminders, recurring times, workers
		/// <summary>
		/// Like F, but looks the field up on EditContactDialog itself, because GetField on a
		/// derived type does not return private fields of its base class. NewContactDialog objects
		/// are passed here too.
		/// </summary>
		private static T FC<T>(object dlgContact, string sField)
		{
			return (T)typeof(belvitor.gui.contacts.EditContactDialog).GetField(sField, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dlgContact);
		}

		/// <summary>
		/// Returns the first item whose Text equals sText, or null if there is none.
		/// </summary>
		private static ListViewItem FindItem(ListView lst, string sText)
		{
			foreach (ListViewItem lvi in lst.Items)
				if (lvi.Text == sText)
					return lvi;
			return null;
		}

		[Fact]
		public void DueReminderShowsInTheRemindersWindowOpensAndOnceDismissedMovesToTheNextOccurrence()
		{
			TestEnv.StartDb();
			// The occurrence is set 10 minutes ahead and cut to whole minutes. With a 15-minute
			// reminder the reminder time is already 5 minutes past, so the reminder is due at
			// once.
			DateTime dtOccur = DateTime.Now.AddMinutes(10);
			dtOccur = dtOccur.Date.AddHours(dtOccur.Hour).AddMinutes(dtOccur.Minute);
			string sSubject = "due " + DateTime.Now.Ticks;
			AppointmentRecurrence rec = Rec(RecurrenceType.Daily, dtOccur.Date.AddDays(-3), 1);
			rec.arStartTime = dtOccur;
			rec.arEndTime = dtOccur.AddMinutes(30);
			Appointment ap = NewAppoint(sSubject, rec.arStartDate, rec.arStartDate, rec);
			ap.apReminderMinutes = 15;
			AppointUtils.SetAppointReminderTime(ap);
			BaseDAO.SaveData(ap);
			DateTime dtReminder = ap.apReminderTime.Value;

			// the main window's tracker hands the due reminder to the reminders window
			typeof(belvitor.gui.main.MainForm).GetMethod("StartTracker", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Globals.mainForm, null);
			AppointRemindersDialog dlg = null;
			ListViewItem lvi = null;
			// Polls for at most 30 seconds, pumping messages each round, until a reminders dialog
			// is open and lists this subject.
			for (DateTime dtEnd = DateTime.Now.AddSeconds(30); lvi == null && DateTime.Now < dtEnd; Application.DoEvents())
			{
				foreach (Form frm in Application.OpenForms)
					if (frm is AppointRemindersDialog)
						dlg = (AppointRemindersDialog)frm;
				lvi = dlg != null ? FindItem(F<ListView>(dlg, "lstReminders"), sSubject) : null;
			}
			// The tracker is stopped before the asserts, so a failing assert does not leave it
			// running.
			F<belvitor.gui.tracker.TrackerController>(Globals.mainForm, "tracker").StopTracker();
			Assert.NotNull(lvi);
			Assert.Equal(DateUtils.DateTimeToString(dtReminder.AddMinutes(15)), lvi.SubItems[1].Text);	// not overdue: its start
			lvi.Selected = true;

			// Open is expected to bring up the appointments frame with this appointment selected.
			F<Button>(dlg, "btnOpen").PerformClick();
			Application.DoEvents();
			AppointmentsFrame frame = (AppointmentsFrame)Globals.mainForm.GetChildForm(belvitor.gui.main.ObjTypes.APPOINTMENTS, 0);
			Assert.Equal(ap.apID, ((Appointment)F<ListView>(frame, "lstAppoints").SelectedItems[0].Tag).apID);
			frame.Close();

			// changed since the reminder showed: dismissing keeps the change
			ap.apLocation = "Room 2";
			BaseDAO.SaveData(ap);
			// Dismissing is expected to move the reminder to the next daily occurrence one day
			// later. The location saved after the reminder appeared must stay.
			F<Button>(dlg, "btnDismiss").PerformClick();
			// The dialog may already be disposed once its last item is gone, so the list is only
			// searched while it exists.
			Assert.Null(dlg.IsDisposed ? null : FindItem(F<ListView>(dlg, "lstReminders"), sSubject));
			Appointment apDb = (Appointment)BaseDAO.GetDataByID(typeof(Appointment), ap.apID);
			Assert.Equal(dtReminder.AddDays(1), apDb.apReminderTime);
			Assert.Equal("Room 2", apDb.apLocation);
			Assert.False(AppointUtils.IsToRemindAppointment(apDb));
			if (!dlg.IsDisposed)
				dlg.Close();
		}

		[Fact]
		public void ASeriesTypedAsNineToNineFifteenShowsAtItsTimesInTheDayView()
		{
			TestEnv.StartDb();
			DateTime d = new DateTime(2035, 4, 2);
			NewAppointmentDialog dlg = new NewAppointmentDialog(null, null, d, d, "standup");	// as the calendar's new appointment of a day
			dlg.Show();
			Application.DoEvents();
			AppointDataPanel pnl = F<AppointDataPanel>(dlg, "pnlData");
			// Both pickers are checked and set to 9:00 and 9:15 (9.25 hours).
			F<DateTimePicker>(pnl, "dtpStartTime").Checked = true;
			F<DateTimePicker>(pnl, "dtpStartTime").Value = d.AddHours(9);
			F<DateTimePicker>(pnl, "dtpEndTime").Checked = true;
			F<DateTimePicker>(pnl, "dtpEndTime").Value = d.AddHours(9.25);
			Timer tmr = new Timer();	// the recurrence dialog (weekly on the start's weekday) is confirmed as it is
			tmr.Interval = 200;
			tmr.Tick += delegate
			{
				foreach (Form frm in Application.OpenForms)
					if (frm is AppointRecurrenceDialog)
						F<Button>(frm, "btnOk").PerformClick();
			};
			tmr.Start();
			// Checking cbRecurrence is expected to open the recurrence dialog and return only once
			// that dialog has closed. The timer, started before and stopped after, clicks its OK
			// in the meantime.
			F<CheckBox>(pnl, "cbRecurrence").Checked = true;
			tmr.Stop();
			F<Button>(dlg, "btnOk").PerformClick();
			Appointment ap = dlg.Appointment;
			Assert.NotNull(ap.recurrence);

			CalendarFrame cal = new CalendarFrame();
			cal.MdiParent = Globals.mainForm;
			cal.Show();
			Application.DoEvents();
			Pabo.Calendar.MonthCalendar calAppoints = F<Pabo.Calendar.MonthCalendar>(cal, "calAppoints");
			calAppoints.ClearSelection();
			// The eight days d to d+7 of a weekly series hold two occurrences, d and d+7, both
			// from 9:00 to 9:15.
			calAppoints.SelectArea(d, d.AddDays(7));
			List<Calendar.Appointment> shown = F<List<Calendar.Appointment>>(cal, "m_Appointments").FindAll(a => ((Appointment)a.Tag).apID == ap.apID);
			Assert.Equal(2, shown.Count);
			foreach (Calendar.Appointment apShown in shown)
			{
				Assert.Equal(new TimeSpan(9, 0, 0), apShown.StartDate.TimeOfDay);
				Assert.Equal(new TimeSpan(9, 15, 0), apShown.EndDate.TimeOfDay);
			}
			Assert.Equal(d.AddDays(7), shown[1].StartDate.Date);
			cal.Close();
		}

		[Fact]
		public void ARecurringAppointmentsListRowEndsAtItsEndTime()
		{
			TestEnv.StartDb();
			AppointmentRecurrence rec = Rec(RecurrenceType.Daily, DateTime.Today, 1);
			rec.arStartTime = DateTime.Today.AddHours(9);
			rec.arEndTime = DateTime.Today.AddHours(9.25);
			Appointment ap = new Appointment();
			ap.apSubject = "daily";
			ap.recurrence = rec;
			// The appointment has no times of its own. The second column is expected to show the
			// recurrence end time, 09:15 (9.25 hours).
			ListViewItem lvi = AppointUtils.AppointToListItem(ap);
			Assert.Equal("09:15", lvi.SubItems[1].Text);
		}

		[Fact]
		public void AMovedDraggedOrCopiedAppointmentRemindsAtItsNewTime()
		{
			TestEnv.StartDb();
			DateTime d = new DateTime(2036, 2, 4);
			Appointment ap = NewAppoint("remind moved", d.AddHours(10), d.AddHours(11), null);
			ap.apReminderMinutes = 15;
			AppointUtils.SetAppointReminderTime(ap);
			BaseDAO.SaveData(ap);

			// Moved from 10:00 on d to d+1, the reminder must follow to 9:45 on d+1, 15 minutes
			// before the start.
			ClipMoveDS.MoveObject(ap, d.AddDays(1));
			Assert.Equal(d.AddDays(1).AddHours(9.75), ((Appointment)BaseDAO.GetDataByID(typeof(Appointment), ap.apID)).apReminderTime);

			ClipCopyDS.CopyObject(ap, d.AddDays(2));
			Appointment apCopy = null;
			foreach (Appointment apDay in AppointDAO.GetValidAppointsInDateRange(d.AddDays(2), d.AddDays(2)))
				if (apDay.apSubject == "remind moved")
					apCopy = apDay;
			// The copy on d+2 gets its own reminder at 9:45 on d+2.
			Assert.Equal(d.AddDays(2).AddHours(9.75), apCopy.apReminderTime);

			// dragged in the day view to 14:00
			CalendarFrame cal = new CalendarFrame();
			Calendar.Appointment apView = new Calendar.Appointment();
			apView.Tag = ap;
			apView.StartDate = d.AddDays(1).AddHours(14);
			apView.EndDate = d.AddDays(1).AddHours(15);
			// The private drag handler is called by reflection with a null sender. Moving to 14:00
			// on d+1 should put the reminder at 13:45.
			typeof(CalendarFrame).GetMethod("dayView_AppoinmentMove", BindingFlags.NonPublic | BindingFlags.Instance)
				.Invoke(cal, new object[] { null, new Calendar.AppointmentEventArgs(apView) });
			cal.Dispose();
			Assert.Equal(d.AddDays(1).AddHours(13.75), ((Appointment)BaseDAO.GetDataByID(typeof(Appointment), ap.apID)).apReminderTime);
		}

		[Fact]
		public void AContactGivenAGroupAppearsAsAWorkerAndCanBeAssigned()
		{
			TestEnv.StartDb();
			belvitor.gui.contacts.NewContactDialog dlg = new belvitor.gui.contacts.NewContactDialog(null, null);
			dlg.Show();
			Application.DoEvents();
			FC<TextBox>(dlg, "txtLastName").Text = "Grouped " + DateTime.Now.Ticks;
			CheckedListBox lstGroups = FC<CheckedListBox>(dlg, "lstGroups");
			// At least one contact group must exist, and the first one is checked.
			Assert.NotEmpty(lstGroups.Items);
			lstGroups.SetItemChecked(0, true);
			FC<Button>(dlg, "btnOK").PerformClick();
			Contact co = dlg.DataObj;
			dlg.Dispose();
			Assert.NotNull(co);

			DateTime d = new DateTime(2036, 3, 5);
			Appointment ap = NewAppoint("with worker", d.AddHours(10), d.AddHours(11), null);
			// The frame opens on the appointment. Its worker list is expected to contain the
			// contact because of its group.
			AppointmentsFrame frame = new AppointmentsFrame(ap);
			frame.MdiParent = Globals.mainForm;
			frame.Show();
			Application.DoEvents();
			CheckedListBox lstWorkers = F<CheckedListBox>(frame, "lstWorkers");
			int iWorker = -1;
			for (int i = 0; i < lstWorkers.Items.Count; i++)
				if (((Contact)lstWorkers.Items[i]).coID == co.coID)
					iWorker = i;
			Assert.True(iWorker >= 0, "the contact is no worker");
			lstWorkers.SetItemChecked(iWorker, true);
			frame.Close();
			// The link is expected in the database once the item has been checked and the frame
			// closed.
			Assert.NotNull(AppointDAO.GetAppointToWorker(ap.apID, co.coID));

			// its group taken away in the edit dialog: no worker any more
			belvitor.gui.contacts.EditContactDialog dlgEdit = new belvitor.gui.contacts.EditContactDialog((Contact)BaseDAO.GetDataByID(typeof(Contact), co.coID));
			dlgEdit.Show();
			Application.DoEvents();
			Assert.True(FC<CheckedListBox>(dlgEdit, "lstGroups").GetItemChecked(0));
			FC<CheckedListBox>(dlgEdit, "lstGroups").SetItemChecked(0, false);
			FC<Button>(dlgEdit, "btnOK").PerformClick();
			dlgEdit.Dispose();
			// With its group removed, the contact must no longer be among the logged-in user's
			// visible contacts read through CacheDAO.
			Assert.DoesNotContain(co.coID, IDsOfContacts(CacheDAO.GetUserVisibleContacts(Globals.loggedUserID)));
		}

		/// <summary>
		/// Lists the coID of each contact in list order.
		/// </summary>
		private static List<long> IDsOfContacts(ArrayList list)
		{
			List<long> ids = new List<long>();
			foreach (Contact co in list)
				ids.Add(co.coID);
			return ids;
		}
		#endregion
	}
}
