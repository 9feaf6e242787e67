/*
 * Import side of the Outlook dialog. GetAllOutlookAppoints lists every appointment item in the
 * default calendar by EntryID. For each checked one, ImportAppoint fetches the item again and
 * passes it, with any program appointment already linked to that EntryID, to
 * ConvertOutlookItemToAppoint. That method fills or creates the appointment and its recurrence
 * from the item, recomputes the reminder time, stamps it as added or modified by the logged-in
 * user and saves it.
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
	/// Imports the checked appointments of the Outlook calendar (an appointment imported before is updated).
	/// </summary>
	internal class OutlookAppointsImportDialog : OutlookAppointsDialog
	{
		internal OutlookAppointsImportDialog()
			: base("Import", "appointsImportedMsg", true)
		{
		}

		protected override List<AppointImpexData> GetAppoints()
		{
			return GetAllOutlookAppoints();
		}

		protected override int RunAction(List<AppointImpexData> alSelected, ProgressBar pBar)
		{
			return ImportOutlookAppoints(alSelected, pBar);
		}

		#region Outlook

		internal static List<AppointImpexData> GetAllOutlookAppoints()
		{
			List<AppointImpexData> alData = new List<AppointImpexData>();
			Outlook.Application oApp = StartOutlook();
			NameSpace oNS = oApp.GetNamespace("MAPI");
			// Opens its own Outlook session for the listing, separate from the one ForEachAppoint
			// opens for the import.
			oNS.Logon(null, null, true, true);
			try
			{
				MAPIFolder oCalendar = oNS.GetDefaultFolder(OlDefaultFolders.olFolderCalendar);
				// Outlook collections are indexed from 1, hence 1 through Count.
				for (int i = 1; i <= oCalendar.Items.Count; i++)
				{
					// Non-appointment entries in the calendar come back null from the cast and are
					// skipped.
					AppointmentItem item = oCalendar.Items.Item(i) as AppointmentItem;
					if (item == null)
						continue;
					AppointImpexData apData = new AppointImpexData();
					apData.AppointID = item.EntryID;
					apData.Subject = item.Subject ?? string.Empty;
					apData.StartTime = item.Start;
					apData.EndTime = item.End;
					apData.IsRecurring = item.IsRecurring;
					alData.Add(apData);
				}
				alData.Sort();
			}
			finally
			{
				oNS.Logoff();
				oApp.Quit();
			}
			return alData;
		}

		private static string GetLimitedString(string sData, int iLimit)
		{
			if (sData == null)
				return string.Empty;
			// Truncates to the limit, so a 150-character subject keeps its first 100; null gives
			// an empty string.
			return (sData.Length > iLimit) ? sData.Substring(0, iLimit) : sData;
		}

		internal static belvitor.db.model.Appointment ConvertOutlookItemToAppoint(AppointmentItem item, belvitor.db.model.Appointment appoint)
		{
			if (appoint == null)
			{
				appoint = new belvitor.db.model.Appointment();
				appoint.apBusyStatus = 2;
				appoint.apMeetingStatus = 1;
			}
			appoint.apExtType = "outlook";
			appoint.apExtID = item.EntryID;
			appoint.apSubject = GetLimitedString(item.Subject, 100);
			appoint.apLocation = GetLimitedString(item.Location, 100);
			appoint.apDescription = item.Body;
			appoint.apStartTime = item.Start;
			appoint.apEndTime = item.End;
			appoint.apImportance = 3 - (int)item.Importance;	// Outlook: 0 low .. 2 high, BelviTor: 1 high .. 3 low
			appoint.apPrivate = item.Sensitivity == OlSensitivity.olPrivate;
			// Once set, quick archive stays set: a private item turns it on, but a non-private one
			// never clears it.
			appoint.apQuickArch = appoint.apQuickArch || appoint.apPrivate;
			// Null when the item has no reminder, so no reminder minutes are kept.
			appoint.apReminderMinutes = item.ReminderSet ? (int?)item.ReminderMinutesBeforeStart : null;

			if (item.IsRecurring)
			{
				// BelviTor's recurrence types and day masks have Outlook's values
				RecurrencePattern rp = item.GetRecurrencePattern();
				belvitor.db.model.AppointmentRecurrence rec = appoint.recurrence ?? new belvitor.db.model.AppointmentRecurrence();
				rec.arType = (int)rp.RecurrenceType;
				rec.arInterval = rp.Interval;
				rec.arDayOfWeekMask = (int)rp.DayOfWeekMask;
				rec.arDayOfMonth = rp.DayOfMonth;
				rec.arMonthOfYear = rp.MonthOfYear;
				rec.arInstance = rp.Instance;
				rec.arOccurrences = rp.Occurrences;
				rec.arStartDate = rp.PatternStartDate.Date;
				rec.arEndDate = rp.NoEndDate ? (DateTime?)null : rp.PatternEndDate.Date;
				rec.arStartTime = rp.StartTime;
				rec.arEndTime = rp.EndTime;
				// An arID of 0 marks a recurrence not yet saved: it is made valid and given added
				// stamps, while an existing one gets only modified stamps.
				if (rec.arID == 0)
				{
					rec.arValid = true;
					TableUtils.SetUserTimestamp(rec, "arAdded", "arAddedBy", Globals.loggedUserID);
				}
				else
				{
					TableUtils.SetUserTimestamp(rec, "arModified", "arModifiedBy", Globals.loggedUserID);
				}
				// Saved before the appointment, so the appointment saved below refers to a stored
				// recurrence.
				BaseDAO.SaveData(rec);
				appoint.recurrence = rec;
			}
			else
			{
				appoint.recurrence = null;
			}

			// Any stored reminder time is dropped, then recomputed by SetAppointReminderTime from
			// the updated appointment.
			appoint.apReminderTime = null;
			AppointUtils.SetAppointReminderTime(appoint);
			if (appoint.apID == 0)
			{
				appoint.apValid = true;
				TableUtils.SetUserTimestamp(appoint, "apAdded", "apAddedBy", Globals.loggedUserID);
			}
			else
			{
				TableUtils.SetUserTimestamp(appoint, "apModified", "apModifiedBy", Globals.loggedUserID);
			}
			BaseDAO.SaveData(appoint);
			return appoint;
		}

		internal static int ImportOutlookAppoints(List<AppointImpexData> alImpexAppoints, ProgressBar pBar)
		{
			return ForEachAppoint(alImpexAppoints, pBar, "Error importing appointment: ", new AppointAction(ImportAppoint));
		}

		private static void ImportAppoint(Outlook.Application oApp, NameSpace oNS, MAPIFolder oCalendar, AppointImpexData apData)
		{
			// When the EntryID yields no appointment item, an exception is thrown, which
			// ForEachAppoint reports before moving on.
			AppointmentItem item = oNS.GetItemFromID(apData.AppointID, oCalendar.StoreID) as AppointmentItem;
			if (item == null)
				throw new System.Exception("Appointment '" + apData.ToString() + "' not found in Outlook calendar. EntryID: " + apData.AppointID);
			// A null from the lookup by external ID makes the converter create a new appointment;
			// a found one is updated in place.
			ConvertOutlookItemToAppoint(item, AppointDAO.GetValidAppointByExtID("outlook", apData.AppointID));
		}
		#endregion
	}
}
