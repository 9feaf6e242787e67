/*
 * Export side of the Outlook dialog. It lists the valid program appointments by ID and, for each
 * checked one, reloads it and writes it into an Outlook AppointmentItem. ExportAppoint reuses the
 * item whose EntryID was stored when the appointment was exported or imported before, and
 * otherwise creates one. ConvertAppointToOutlookItem copies the fields and recurrence, saves the
 * item and, for a new item, stores its EntryID back on the appointment.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using belvitor.db.dao;
using belvitor.gui.tools;
using Outlook;

namespace belvitor.gui.appointments.impex
{
	/// <summary>
	/// Exports the checked BelviTor appointments to the Outlook calendar (an item exported or imported before is updated).
	/// </summary>
	internal class OutlookAppointsExportDialog : OutlookAppointsDialog
	{
		internal OutlookAppointsExportDialog()
			: base("Export", "appointsExportedMsg", false)
		{
		}

		protected override List<AppointImpexData> GetAppoints()
		{
			return GetAllBelviTorAppoints();
		}

		protected override int RunAction(List<AppointImpexData> alSelected, ProgressBar pBar)
		{
			return ExportOutlookAppoints(alSelected, pBar);
		}

		#region export
		internal static List<AppointImpexData> GetAllBelviTorAppoints()
		{
			List<AppointImpexData> alData = new List<AppointImpexData>();
			foreach (belvitor.db.model.Appointment appoint in AppointDAO.GetValidAppoints())
			{
				AppointImpexData apData = new AppointImpexData();
				// The ID travels as a string and is parsed back with long.Parse in ExportAppoint.
				apData.AppointID = appoint.apID.ToString();
				apData.Subject = appoint.apSubject ?? string.Empty;
				apData.StartTime = appoint.apStartTime;
				apData.EndTime = appoint.apEndTime;
				apData.IsRecurring = appoint.recurrence != null;
				alData.Add(apData);
			}
			alData.Sort();
			return alData;
		}

		internal static void ConvertAppointToOutlookItem(belvitor.db.model.Appointment appoint, AppointmentItem item, bool bNewItem)
		{
			item.Subject = appoint.apSubject ?? string.Empty;
			item.Location = appoint.apLocation ?? string.Empty;
			item.Body = appoint.apDescription ?? string.Empty;
			// Program importance runs from 1 high to 3 low and Outlook's from 0 low to 2 high, so
			// 1 becomes 2 and 3 becomes 0.
			item.Importance = (OlImportance)(3 - appoint.apImportance);
			item.Sensitivity = appoint.apPrivate ? OlSensitivity.olPrivate : OlSensitivity.olNormal;
			item.ReminderSet = appoint.apReminderMinutes != null;
			if (appoint.apReminderMinutes != null)
				item.ReminderMinutesBeforeStart = appoint.apReminderMinutes.Value;
			belvitor.db.model.AppointmentRecurrence rec = appoint.recurrence;
			if (rec != null && rec.arValid)
			{
				RecurrencePattern rp = item.GetRecurrencePattern();
				// The stored type value is cast straight to Outlook's recurrence type, so both
				// must share the same numbering.
				rp.RecurrenceType = (OlRecurrenceType)rec.arType;
				// Interval is skipped for both yearly kinds; for the other types it is at least 1,
				// so a stored 0 exports as 1.
				if (rec.arType != (int)RecurrenceType.Yearly && rec.arType != (int)RecurrenceType.YearlyNth)
					rp.Interval = Math.Max(1, rec.arInterval);
				// Each pattern field is set only for the types that use it: weekday mask for
				// weekly and the Nth kinds, day of month for monthly and yearly, month for the
				// yearly kinds, and instance for the Nth kinds.
				if (rec.arType == (int)RecurrenceType.Weekly || rec.arType == (int)RecurrenceType.MonthlyNth || rec.arType == (int)RecurrenceType.YearlyNth)
					rp.DayOfWeekMask = (OlDaysOfWeek)rec.arDayOfWeekMask;
				if (rec.arType == (int)RecurrenceType.Monthly || rec.arType == (int)RecurrenceType.Yearly)
					rp.DayOfMonth = rec.arDayOfMonth;
				if (rec.arType == (int)RecurrenceType.Yearly || rec.arType == (int)RecurrenceType.YearlyNth)
					rp.MonthOfYear = rec.arMonthOfYear;
				if (rec.arType == (int)RecurrenceType.MonthlyNth || rec.arType == (int)RecurrenceType.YearlyNth)
					rp.Instance = rec.arInstance;
				rp.PatternStartDate = rec.arStartDate;
				if (rec.arStartTime != null)
					rp.StartTime = rec.arStartTime.Value;
				if (rec.arEndTime != null)
					rp.EndTime = rec.arEndTime.Value;
				// Without an end date the pattern is marked as never ending.
				if (rec.arEndDate != null)
					rp.PatternEndDate = rec.arEndDate.Value;
				else
					rp.NoEndDate = true;
			}
			else
			{
				// An existing item that was recurring loses its pattern before plain start and end
				// times are set.
				if (!bNewItem && item.IsRecurring)
					item.ClearRecurrencePattern();
				item.Start = appoint.apStartTime;
				item.End = appoint.apEndTime;
			}
			item.Save();
			// Only a new item's EntryID, read after Save, is stored, so the next export finds and
			// updates that item instead of adding a copy.
			if (bNewItem)
			{
				appoint.apExtType = "outlook";
				appoint.apExtID = item.EntryID;
				BaseDAO.SaveData(appoint);
			}
		}

		internal static int ExportOutlookAppoints(List<AppointImpexData> alImpexAppoints, ProgressBar pBar)
		{
			return ForEachAppoint(alImpexAppoints, pBar, "Error exporting appointment: ", new AppointAction(ExportAppoint));
		}

		private static void ExportAppoint(Outlook.Application oApp, NameSpace oNS, MAPIFolder oCalendar, AppointImpexData apData)
		{
			belvitor.db.model.Appointment appoint = (belvitor.db.model.Appointment)BaseDAO.GetDataByID(typeof(belvitor.db.model.Appointment), long.Parse(apData.AppointID));
			if (appoint == null)
				throw new System.Exception("Cannot find appointment with ID: " + apData.AppointID);

			// an item exported or imported before is modified, to avoid duplicates
			AppointmentItem item = null;
			if (appoint.apExtType == "outlook" && appoint.apExtID != null && appoint.apExtID.Length > 0)
			{
				try
				{
					item = oNS.GetItemFromID(appoint.apExtID, oCalendar.StoreID) as AppointmentItem;
				}
				catch (System.Exception ex)
				{
					// A failed lookup is only logged; item stays null and a new Outlook item is
					// created.
					Globals.LogError(ex);
				}
			}
			bool bNewItem = (item == null);
			if (bNewItem)
				item = (AppointmentItem)oApp.CreateItem(OlItems.olAppointmentItem);
			ConvertAppointToOutlookItem(appoint, item, bNewItem);
		}
		#endregion
	}
}
