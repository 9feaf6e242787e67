/*
 * Works in one direction chosen by bImport. On load it lists all Outlook contacts (import) or all
 * BelviTor contacts (export) through OutlookContactUtils, each one pre-checked. The action button
 * collects the checked items' Tag objects and passes them, with the progress bar, to the import or
 * export call, then reports the count of its result. bUseCategory is passed on only to the import.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using belvitor.gui.tools;

namespace belvitor.gui.contacts.impex
{
	/// <summary>
	/// Imports the checked contacts of Outlook, or exports the checked BelviTor contacts to Outlook.
	/// </summary>
	internal class OutlookContactsDialog : Form
	{
		/// <summary>
		/// Limits only imports; more checked items stop the import with a message before anything
		/// runs.
		/// </summary>
		internal static int iMaxImport = 1000;	// contacts imported at once

		private bool bImport;
		private bool bUseCategory;

		internal OutlookContactsDialog(bool bImport, bool bUseCategory)
		{
			this.bImport = bImport;
			this.bUseCategory = bUseCategory;
			InitializeComponent();
			this.Icon = ResUtils.GetApplicationIcon();
			this.Load += new EventHandler(OutlookContactsDialog_Load);
		}

		#region handlers
		private void OutlookContactsDialog_Load(object sender, EventArgs e)
		{
			try
			{
				Cursor = Cursors.WaitCursor;
				List<ContactImpexData> alData = (bImport ? OutlookContactUtils.GetAllOutlookContacts() : OutlookContactUtils.GetAllBelviTorContacts());
				foreach (ContactImpexData coData in alData)
					lvContacts.Items.Add(OutlookContactUtils.CoDataToListItem(coData)).Checked = true;
				Cursor = Cursors.Default;
			}
			catch (Exception ex)
			{
				// After a failed load the action button is disabled, so nothing runs on a partial
				// list.
				Cursor = Cursors.Default;
				btnAction.Enabled = false;
				Globals.ShowError(ex);
			}
		}

		/// <summary>
		/// Sets every item to the box's state; checking single items does not update the box.
		/// </summary>
		private void cbSelectAll_CheckedChanged(object sender, EventArgs e)
		{
			foreach (ListViewItem item in lvContacts.Items)
				item.Checked = cbSelectAll.Checked;
		}

		private void btnAction_Click(object sender, EventArgs e)
		{
			List<ContactImpexData> alSelected = new List<ContactImpexData>();
			foreach (ListViewItem item in lvContacts.CheckedItems)
				alSelected.Add((ContactImpexData)item.Tag);
			if (bImport && alSelected.Count > iMaxImport)
			{
				Globals.ShowMessage(LangUtils.GetResString("contactsImportTooMany"));
				return;
			}
			try
			{
				Cursor = Cursors.WaitCursor;
				int iCount = (bImport ? OutlookContactUtils.ImportOutlookContacts(alSelected, pbProgress, bUseCategory).Count
					: OutlookContactUtils.ExportOutlookContacts(alSelected, pbProgress).Count);
				Cursor = Cursors.Default;
				Globals.ShowMessage(string.Format(LangUtils.GetResString(bImport ? "contactsImportedMsg" : "contactsExportedMsg"), iCount));
				// Closes only after success; on an exception the dialog stays open.
				DialogResult = DialogResult.OK;
				Close();
			}
			catch (Exception ex)
			{
				Cursor = Cursors.Default;
				Globals.ShowError(ex);
			}
		}
		#endregion

		#region designer
		private ListView lvContacts;
		private Panel pnlButtons;
		private CheckBox cbSelectAll;
		private ProgressBar pbProgress;
		private Button btnAction, btnClose;

		private void InitializeComponent()
		{
			lvContacts = new ListView();
			pnlButtons = new Panel();
			cbSelectAll = new CheckBox();
			pbProgress = new ProgressBar();
			btnAction = new Button();
			btnClose = new Button();
			pnlButtons.SuspendLayout();
			SuspendLayout();

			lvContacts.Dock = DockStyle.Fill;
			lvContacts.View = View.Details;
			lvContacts.CheckBoxes = true;
			lvContacts.FullRowSelect = true;
			lvContacts.Name = "lvContacts";
			lvContacts.Columns.Add("First name", 100);
			lvContacts.Columns.Add("Last name", 110);
			lvContacts.Columns.Add("Company", 120);
			lvContacts.Columns.Add("ID", 50);
			lvContacts.Columns.Add("Category", 90);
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
			pbProgress.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			btnAction.Location = new Point(312, 33);
			btnAction.Size = new Size(75, 25);
			btnAction.Text = (bImport ? "Import" : "Export");
			btnAction.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			btnAction.Click += new EventHandler(btnAction_Click);
			btnClose.Location = new Point(395, 33);
			btnClose.Size = new Size(75, 25);
			btnClose.Text = "Close";
			btnClose.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			btnClose.DialogResult = DialogResult.Cancel;
			pnlButtons.Controls.AddRange(new Control[] { cbSelectAll, pbProgress, btnAction, btnClose });

			CancelButton = btnClose;
			ClientSize = new Size(480, 400);
			Controls.Add(lvContacts);
			Controls.Add(pnlButtons);
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = LangUtils.GetResString("contactsTitle") + " - MS Outlook";
			pnlButtons.ResumeLayout(false);
			ResumeLayout(false);
		}
		#endregion
	}
}
