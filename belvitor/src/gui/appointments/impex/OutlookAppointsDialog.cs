/*
 * Shared form for moving appointments between the program and the Outlook calendar. On Load it
 * lists the subclass's GetAppoints items, all checked. The action button passes the checked ones
 * to RunAction, then reports the count with the message under sDoneMsgKey. ForEachAppoint is the
 * common loop: it starts Outlook, logs on to MAPI, opens the default calendar and calls the given
 * action for each item, reporting each failure and moving on. It logs off and quits Outlook in a
 * finally block.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using belvitor.gui.tools;
using Outlook;

namespace belvitor.gui.appointments.impex
{
	/// <summary>
	/// Base of the Outlook appointments export and import dialogs: the checked appointments ("select all"),
	/// the progress, the action and close buttons; the run over the appointments in the Outlook calendar.
	/// </summary>
	internal abstract class OutlookAppointsDialog : Form
	{
		/// <summary>
		/// The per-item step that ForEachAppoint calls with the open session and calendar; an
		/// exception thrown from it counts that item as failed.
		/// </summary>
		internal delegate void AppointAction(Outlook.Application oApp, NameSpace oNS, MAPIFolder oCalendar, AppointImpexData apData);

		/// <summary>
		/// Resource key of a format string that receives the number done as {0}.
		/// </summary>
		private string sDoneMsgKey;
		private bool bOutlookList;		// the list comes from Outlook: wait cursor, no action when it fails

		protected OutlookAppointsDialog(string sAction, string sDoneMsgKey, bool bOutlookList)
		{
			this.sDoneMsgKey = sDoneMsgKey;
			this.bOutlookList = bOutlookList;
			InitializeComponent(sAction);
			this.Icon = ResUtils.GetApplicationIcon();
			this.Load += new EventHandler(OutlookAppointsDialog_Load);
		}

		protected abstract List<AppointImpexData> GetAppoints();
		protected abstract int RunAction(List<AppointImpexData> alSelected, ProgressBar pBar);

		#region Outlook
		internal static Outlook.Application StartOutlook()
		{
			try
			{
				return NewOutlookApplication();
			}
			catch (System.Exception e)
			{
				// Any failure to create the Outlook object is rethrown with this message, keeping
				// the original as the inner exception.
				throw new System.Exception("MS Outlook probably not installed!", e);
			}
		}

		private static Outlook.Application NewOutlookApplication()
		{
			return new Outlook.Application();
		}

		/// <summary>
		/// Runs the action on each appointment with the Outlook calendar (an error is shown, the next one done); the number done.
		/// </summary>
		internal static int ForEachAppoint(List<AppointImpexData> alImpexAppoints, ProgressBar pBar, string sError, AppointAction action)
		{
			int iDone = 0;
			// A null or empty list returns 0 without starting Outlook.
			if (alImpexAppoints == null || alImpexAppoints.Count == 0)
				return iDone;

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
						action(oApp, oNS, oCalendar, apData);
						iDone++;
					}
					catch (System.Exception ex)
					{
						// The error is shown per item with the item's text after the prefix, so
						// one bad item stops neither the loop nor the count of the others.
						Globals.ShowError(sError + apData.ToString(), ex);
					}
					if (pBar != null)
					{
						pBar.Value++;
						// Lets the form repaint the bar during the loop, which runs on the UI
						// thread.
						System.Windows.Forms.Application.DoEvents();
					}
				}
			}
			finally
			{
				oNS.Logoff();
				oApp.Quit();
			}
			return iDone;
		}
		#endregion

		#region handlers
		private void OutlookAppointsDialog_Load(object sender, EventArgs e)
		{
			try
			{
				if (bOutlookList)
					Cursor = Cursors.WaitCursor;
				foreach (AppointImpexData apData in GetAppoints())
					lstAppoints.Items.Add(apData, true);
				Cursor = Cursors.Default;
			}
			catch (System.Exception ex)
			{
				Cursor = Cursors.Default;
				// When the Outlook list fails to load, the action button is disabled, so an empty
				// list can't be sent to RunAction.
				if (bOutlookList)
					btnAction.Enabled = false;
				Globals.ShowError(ex);
			}
		}

		private void cbSelectAll_CheckedChanged(object sender, EventArgs e)
		{
			// Sets every item to the box's state; the box starts checked to match the items added
			// checked on Load.
			for (int i = 0; i < lstAppoints.Items.Count; i++)
				lstAppoints.SetItemChecked(i, cbSelectAll.Checked);
		}

		private void btnAction_Click(object sender, EventArgs e)
		{
			try
			{
				List<AppointImpexData> alSelected = new List<AppointImpexData>();
				foreach (AppointImpexData apData in lstAppoints.CheckedItems)
					alSelected.Add(apData);
				Cursor = Cursors.WaitCursor;
				int iCount = RunAction(alSelected, pbProgress);
				Cursor = Cursors.Default;
				Globals.ShowMessage(string.Format(LangUtils.GetResString(sDoneMsgKey), iCount));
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
		private Button btnAction, btnClose;

		private void InitializeComponent(string sAction)
		{
			lstAppoints = new CheckedListBox();
			pnlButtons = new Panel();
			cbSelectAll = new CheckBox();
			pbProgress = new ProgressBar();
			btnAction = new Button();
			btnClose = new Button();
			pnlButtons.SuspendLayout();
			SuspendLayout();

			lstAppoints.Dock = DockStyle.Fill;
			lstAppoints.CheckOnClick = true;
			lstAppoints.Name = "lstAppoints";
			pnlButtons.Dock = DockStyle.Bottom;
			pnlButtons.Size = new Size(480, 66);
			cbSelectAll.Location = new Point(8, 6);
			cbSelectAll.Size = new Size(200, 20);
			cbSelectAll.Text = "Select all";
			cbSelectAll.Checked = true;
			cbSelectAll.Name = "cbSelectAll";
			cbSelectAll.CheckedChanged += new EventHandler(cbSelectAll_CheckedChanged);
			pbProgress.Location = new Point(8, 34);
			pbProgress.Size = new Size(290, 23);
			pbProgress.Name = "pbProgress";
			pbProgress.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			btnAction.Location = new Point(312, 33);
			btnAction.Size = new Size(75, 25);
			btnAction.Text = sAction;
			btnAction.Name = "btn" + sAction;
			btnAction.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			btnAction.Click += new EventHandler(btnAction_Click);
			btnClose.Location = new Point(395, 33);
			btnClose.Size = new Size(75, 25);
			btnClose.Text = "Close";
			btnClose.Name = "btnClose";
			btnClose.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			btnClose.Click += new EventHandler(btnClose_Click);
			pnlButtons.Controls.AddRange(new Control[] { cbSelectAll, pbProgress, btnAction, btnClose });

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
