using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using belvitor.db.dao;
using belvitor.gui.tools;
using Outlook;

namespace belvitor.gui.appointments.impex
{
	/// <summary>
	/// Imports the checked appointments of the Outlook calendar (an appointment imported before is updated).
	/// </summary>
	internal class OutlookAppointsImportDialog : Form
	{
		internal OutlookAppointsImportDialog()
		{
			InitializeComponent();
			this.Icon = ResUtils.GetApplicationIcon();
			this.Load += new EventHandler(OutlookAppointsImportDialog_Load);
		}

		#region Outlook
		internal static Outlook.Application StartOutlook()
		{
			try
			{
				return NewOutlookApplication();
			}
			catch (System.Exception e)
			{
				throw new System.Exception("MS Outlook probably not installed!", e);
			}
		}

		private static Outlook.Application NewOutlookApplication()
		{
			return new Outlook.Application();
		}

		internal static List<AppointImpexData> GetAllOutlookAppoints()
		{
			List<AppointImpexData> alData = new List<AppointImpexData>();
			Outlook.Application oApp = StartOutlook();
			NameSpace oNS = oApp.GetNamespace("MAPI");
			oNS.Logon(null, null, true, true);
			try
			{
				MAPIFolder oCalendar = oNS.GetDefaultFolder(OlDefaultFolders.olFolderCalendar);
				for (int i = 1; i <= oCalendar.Items.Count; i++)
				{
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
			appoint.apQuickArch = appoint.apQuickArch || appoint.apPrivate;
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
				if (rec.arID == 0)
				{
					rec.arValid = true;
					TableUtils.SetUserTimestamp(rec, "arAdded", "arAddedBy", Globals.loggedUserID);
				}
				else
				{
					TableUtils.SetUserTimestamp(rec, "arModified", "arModifiedBy", Globals.loggedUserID);
				}
				BaseDAO.SaveData(rec);
				appoint.recurrence = rec;
			}
			else
			{
				appoint.recurrence = null;
			}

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
			int iImported = 0;
			if (alImpexAppoints == null || alImpexAppoints.Count == 0)
				return iImported;

			Outlook.Application oApp = StartOutlook();
			NameSpace oNS = oApp.GetNamespace("MAPI");
			oNS.Logon(null, null, true, true);
			try
			{
				MAPIFolder oCalendar = oNS.GetDefaultFolder(OlDefaultFolders.olFolderCalendar);
				if (pBar != null)
				{
					pBar.Maximum = alImpexAppoints.Count;
					pBar.Value = 0;
				}
				foreach (AppointImpexData apData in alImpexAppoints)
				{
					try
					{
						AppointmentItem item = oNS.GetItemFromID(apData.AppointID, oCalendar.StoreID) as AppointmentItem;
						if (item == null)
							throw new System.Exception("Appointment '" + apData.ToString() + "' not found in Outlook calendar. EntryID: " + apData.AppointID);
						ConvertOutlookItemToAppoint(item, AppointDAO.GetValidAppointByExtID("outlook", apData.AppointID));
						iImported++;
					}
					catch (System.Exception ex)
					{
						Globals.ShowError("Error importing appointment: " + apData.ToString(), ex);
					}
					if (pBar != null)
					{
						pBar.Value++;
						System.Windows.Forms.Application.DoEvents();
					}
				}
			}
			finally
			{
				oNS.Logoff();
				oApp.Quit();
			}
			return iImported;
		}
		#endregion

		#region handlers
		private void OutlookAppointsImportDialog_Load(object sender, EventArgs e)
		{
			try
			{
				Cursor = Cursors.WaitCursor;
				foreach (AppointImpexData apData in GetAllOutlookAppoints())
					lstAppoints.Items.Add(apData, true);
				Cursor = Cursors.Default;
			}
			catch (System.Exception ex)
			{
				Cursor = Cursors.Default;
				btnImport.Enabled = false;
				Globals.ShowError(ex);
			}
		}

		private void cbSelectAll_CheckedChanged(object sender, EventArgs e)
		{
			for (int i = 0; i < lstAppoints.Items.Count; i++)
				lstAppoints.SetItemChecked(i, cbSelectAll.Checked);
		}

		private void btnImport_Click(object sender, EventArgs e)
		{
			try
			{
				List<AppointImpexData> alSelected = new List<AppointImpexData>();
				foreach (AppointImpexData apData in lstAppoints.CheckedItems)
					alSelected.Add(apData);
				Cursor = Cursors.WaitCursor;
				int iCount = ImportOutlookAppoints(alSelected, pbProgress);
				Cursor = Cursors.Default;
				Globals.ShowMessage(string.Format(LangUtils.GetResString("appointsImportedMsg"), iCount));
				DialogResult = DialogResult.OK;
				Close();
			}
			catch (System.Exception ex)
			{
				Cursor = Cursors.Default;
				Globals.ShowError(ex);
			}
		}

		private void btnClose_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}
		#endregion

		#region designer
		private CheckedListBox lstAppoints;
		private Panel pnlButtons;
		private CheckBox cbSelectAll;
		private ProgressBar pbProgress;
		private Button btnImport, btnClose;

		private void InitializeComponent()
		{
			lstAppoints = new CheckedListBox(); pnlButtons = new Panel(); cbSelectAll = new CheckBox();
			pbProgress = new ProgressBar(); btnImport = new Button(); btnClose = new Button();
			pnlButtons.SuspendLayout();
			SuspendLayout();

			lstAppoints.Dock = DockStyle.Fill; lstAppoints.CheckOnClick = true; lstAppoints.Name = "lstAppoints";
			pnlButtons.Dock = DockStyle.Bottom; pnlButtons.Size = new Size(480, 66);
			cbSelectAll.Location = new Point(8, 6); cbSelectAll.Size = new Size(200, 20); cbSelectAll.Text = "Select all";
			cbSelectAll.Checked = true; cbSelectAll.Name = "cbSelectAll";
			cbSelectAll.CheckedChanged += new EventHandler(cbSelectAll_CheckedChanged);
			pbProgress.Location = new Point(8, 34); pbProgress.Size = new Size(290, 23); pbProgress.Name = "pbProgress";
			pbProgress.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			btnImport.Location = new Point(312, 33); btnImport.Size = new Size(75, 25); btnImport.Text = "Import"; btnImport.Name = "btnImport";
			btnImport.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			btnImport.Click += new EventHandler(btnImport_Click);
			btnClose.Location = new Point(395, 33); btnClose.Size = new Size(75, 25); btnClose.Text = "Close"; btnClose.Name = "btnClose";
			btnClose.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			btnClose.Click += new EventHandler(btnClose_Click);
			pnlButtons.Controls.AddRange(new Control[] { cbSelectAll, pbProgress, btnImport, btnClose });

			CancelButton = btnClose;
			ClientSize = new Size(480, 400);
			Controls.Add(lstAppoints);
			Controls.Add(pnlButtons);
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = LangUtils.GetResString("appointmentsTitle") + " - MS Outlook";
			pnlButtons.ResumeLayout(false);
			ResumeLayout(false);
		}
		#endregion
	}
}
