using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using belvitor.db.dao;
using belvitor.gui.tools;
using Outlook;

namespace belvitor.gui.appointments.impex
{
	/// <summary>
	/// Exports the checked BelviTor appointments to the Outlook calendar (an item exported or imported before is updated).
	/// </summary>
	internal class OutlookAppointsExportDialog : Form
	{
		internal OutlookAppointsExportDialog()
		{
			InitializeComponent();
			this.Icon = ResUtils.GetApplicationIcon();
			this.Load += new EventHandler(OutlookAppointsExportDialog_Load);
		}

		#region export
		internal static List<AppointImpexData> GetAllBelviTorAppoints()
		{
			List<AppointImpexData> alData = new List<AppointImpexData>();
			foreach (belvitor.db.model.Appointment appoint in AppointDAO.GetValidAppoints())
			{
				AppointImpexData apData = new AppointImpexData();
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
			item.Importance = (OlImportance)(3 - appoint.apImportance);
			item.Sensitivity = appoint.apPrivate ? OlSensitivity.olPrivate : OlSensitivity.olNormal;
			item.ReminderSet = appoint.apReminderMinutes != null;
			if (appoint.apReminderMinutes != null)
				item.ReminderMinutesBeforeStart = appoint.apReminderMinutes.Value;
			belvitor.db.model.AppointmentRecurrence rec = appoint.recurrence;
			if (rec != null && rec.arValid)
			{
				RecurrencePattern rp = item.GetRecurrencePattern();
				rp.RecurrenceType = (OlRecurrenceType)rec.arType;
				if (rec.arType != (int)RecurrenceType.Yearly && rec.arType != (int)RecurrenceType.YearlyNth)
					rp.Interval = Math.Max(1, rec.arInterval);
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
				if (rec.arEndDate != null)
					rp.PatternEndDate = rec.arEndDate.Value;
				else
					rp.NoEndDate = true;
			}
			else
			{
				if (!bNewItem && item.IsRecurring)
					item.ClearRecurrencePattern();
				item.Start = appoint.apStartTime;
				item.End = appoint.apEndTime;
			}
			item.Save();
			if (bNewItem)
			{
				appoint.apExtType = "outlook";
				appoint.apExtID = item.EntryID;
				BaseDAO.SaveData(appoint);
			}
		}

		internal static int ExportOutlookAppoints(List<AppointImpexData> alImpexAppoints, ProgressBar pBar)
		{
			int iExported = 0;
			if (alImpexAppoints == null || alImpexAppoints.Count == 0)
				return iExported;

			Outlook.Application oApp = OutlookAppointsImportDialog.StartOutlook();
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
								Globals.LogError(ex);
							}
						}
						bool bNewItem = (item == null);
						if (bNewItem)
							item = (AppointmentItem)oApp.CreateItem(OlItems.olAppointmentItem);
						ConvertAppointToOutlookItem(appoint, item, bNewItem);
						iExported++;
					}
					catch (System.Exception ex)
					{
						Globals.ShowError("Error exporting appointment: " + apData.ToString(), ex);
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
			return iExported;
		}
		#endregion

		#region handlers
		private void OutlookAppointsExportDialog_Load(object sender, EventArgs e)
		{
			try
			{
				foreach (AppointImpexData apData in GetAllBelviTorAppoints())
					lstAppoints.Items.Add(apData, true);
			}
			catch (System.Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		private void cbSelectAll_CheckedChanged(object sender, EventArgs e)
		{
			for (int i = 0; i < lstAppoints.Items.Count; i++)
				lstAppoints.SetItemChecked(i, cbSelectAll.Checked);
		}

		private void btnExport_Click(object sender, EventArgs e)
		{
			try
			{
				List<AppointImpexData> alSelected = new List<AppointImpexData>();
				foreach (AppointImpexData apData in lstAppoints.CheckedItems)
					alSelected.Add(apData);
				Cursor = Cursors.WaitCursor;
				int iCount = ExportOutlookAppoints(alSelected, pbProgress);
				Cursor = Cursors.Default;
				Globals.ShowMessage(string.Format(LangUtils.GetResString("appointsExportedMsg"), iCount));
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
		private Button btnExport, btnClose;

		private void InitializeComponent()
		{
			lstAppoints = new CheckedListBox(); pnlButtons = new Panel(); cbSelectAll = new CheckBox();
			pbProgress = new ProgressBar(); btnExport = new Button(); btnClose = new Button();
			pnlButtons.SuspendLayout();
			SuspendLayout();

			lstAppoints.Dock = DockStyle.Fill; lstAppoints.CheckOnClick = true; lstAppoints.Name = "lstAppoints";
			pnlButtons.Dock = DockStyle.Bottom; pnlButtons.Size = new Size(480, 66);
			cbSelectAll.Location = new Point(8, 6); cbSelectAll.Size = new Size(200, 20); cbSelectAll.Text = "Select all";
			cbSelectAll.Checked = true; cbSelectAll.Name = "cbSelectAll";
			cbSelectAll.CheckedChanged += new EventHandler(cbSelectAll_CheckedChanged);
			pbProgress.Location = new Point(8, 34); pbProgress.Size = new Size(290, 23); pbProgress.Name = "pbProgress";
			pbProgress.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			btnExport.Location = new Point(312, 33); btnExport.Size = new Size(75, 25); btnExport.Text = "Export"; btnExport.Name = "btnExport";
			btnExport.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			btnExport.Click += new EventHandler(btnExport_Click);
			btnClose.Location = new Point(395, 33); btnClose.Size = new Size(75, 25); btnClose.Text = "Close"; btnClose.Name = "btnClose";
			btnClose.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			btnClose.Click += new EventHandler(btnClose_Click);
			pnlButtons.Controls.AddRange(new Control[] { cbSelectAll, pbProgress, btnExport, btnClose });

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
