/*
 * Collects the data of a new workflow for one category without saving it. The constructor creates
 * the unsaved workflow with WorkflowsDS.CreateWorkflow and fills the controls from its defaults
 * and the logged user's groups. OK validates the description, copies every control into that
 * workflow and exposes it through DataObj; Cancel leaves DataObj null. The caller saves the
 * workflow and then calls CreateWorkflowGroups, which needs the workflow's ID.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using belvitor.db.dao;
using belvitor.db.model;
using belvitor.gui.tools;
using belvitor.gui.ds.workflows;

namespace belvitor.gui.workflows
{
	/// <summary>
	/// Asks the data of a new workflow of a category (saved by the caller).
	/// </summary>
	internal class NewWorkflowDialog : Form
	{
		#region fields
		private Category category;
		private Workflow workflow;
		private object dataObj = null;
		#endregion

		internal NewWorkflowDialog(Category cat)
		{
			InitializeComponent();
			category = cat;
			workflow = WorkflowsDS.CreateWorkflow(cat, string.Empty, false);

			foreach (ImpDataObj imp in ImportanceUtils.GetImpDataList())
				cmbImportance.Items.Add(imp);
			// The second importance entry is chosen when there are at least two, otherwise the
			// only one; with three entries the index is 1, and with none it is -1, meaning no
			// selection.
			cmbImportance.SelectedIndex = (cmbImportance.Items.Count > 1 ? 1 : cmbImportance.Items.Count - 1);
			cbPrivate.Checked = workflow.wfPrivate;
			cbSensData.Checked = workflow.wfSensData;
			cbQuickArch.Checked = workflow.wfQuickArch;
			foreach (Group group in CacheDAO.GetUserGroups(Globals.loggedUserID))
				lstGroups.Items.Add(group, workflow.wfGrID.Contains(group.grID));
		}

		#region properties
		/// <summary>
		/// The new (unsaved) workflow, or null if cancelled.
		/// </summary>
		internal object DataObj
		{
			get { return dataObj; }
		}
		#endregion

		/// <summary>
		/// Saves the groups checked for the (saved) workflow.
		/// </summary>
		internal void CreateWorkflowGroups(Workflow wf)
		{
			// Uses wf.wfID, so this only makes sense after the workflow has been saved and given
			// its ID; wfGrID holds the groups that were checked when OK was pressed.
			foreach (long lGrID in wf.wfGrID)
				WorkflowsDS.AddWorkflowGroup(wf.wfID, lGrID, false);
		}

		#region handlers
		private void btnOk_Click(object sender, EventArgs e)
		{
			string sDesc = txtDesc.Text.Trim();
			// The description is trimmed first, so one made only of spaces counts as empty; the
			// accepted length is 1 to 250 characters.
			if (sDesc.Length == 0)
			{
				Globals.ShowMessage(LangUtils.GetResString("processDescEmpty"));
				return;
			}
			if (sDesc.Length > 250)
			{
				Globals.ShowMessage(LangUtils.GetResString("processDescTooLong"));
				return;
			}
			workflow.wfWorkflowDesc = sDesc;
			ImpDataObj imp = cmbImportance.SelectedItem as ImpDataObj;
			if (imp != null)
				workflow.wfImportance = imp.impID;
			// Zero days is stored as null rather than 0; for example, 5 is stored as 5.
			workflow.wfDueDays = (numDueDays.Value > 0 ? (int?)numDueDays.Value : null);
			workflow.wfPrivate = cbPrivate.Checked;
			workflow.wfSensData = cbSensData.Checked;
			workflow.wfQuickArch = cbQuickArch.Checked;
			// A new list replaces the default group IDs from CreateWorkflow, so only the groups
			// checked now are kept.
			workflow.wfGrID = new ArrayList();
			foreach (Group group in lstGroups.CheckedItems)
				workflow.wfGrID.Add(group.grID);
			dataObj = workflow;
			DialogResult = DialogResult.OK;
			Close();
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			dataObj = null;
			DialogResult = DialogResult.Cancel;
			Close();
		}
		#endregion

		#region designer
		private Label lblDesc, lblImportance, lblDueDays, lblGroups;
		private TextBox txtDesc;
		private ComboBox cmbImportance;
		private NumericUpDown numDueDays;
		private CheckBox cbPrivate, cbSensData, cbQuickArch;
		private CheckedListBox lstGroups;
		private Button btnOk, btnCancel;

		private void InitializeComponent()
		{
			lblDesc = new Label();
			lblImportance = new Label();
			lblDueDays = new Label();
			lblGroups = new Label();
			txtDesc = new TextBox();
			cmbImportance = new ComboBox();
			numDueDays = new NumericUpDown();
			cbPrivate = new CheckBox();
			cbSensData = new CheckBox();
			cbQuickArch = new CheckBox();
			lstGroups = new CheckedListBox();
			btnOk = new Button();
			btnCancel = new Button();
			SuspendLayout();

			lblDesc.Location = new Point(12, 15);
			lblDesc.Size = new Size(100, 20);
			lblDesc.Text = "Description:";
			txtDesc.Location = new Point(115, 12);
			txtDesc.Size = new Size(300, 20);
			txtDesc.MaxLength = 250;
			lblImportance.Location = new Point(12, 45);
			lblImportance.Size = new Size(100, 20);
			lblImportance.Text = "Importance:";
			cmbImportance.Location = new Point(115, 42);
			cmbImportance.Size = new Size(150, 21);
			cmbImportance.DropDownStyle = ComboBoxStyle.DropDownList;
			lblDueDays.Location = new Point(12, 75);
			lblDueDays.Size = new Size(100, 20);
			lblDueDays.Text = "Due in days:";
			numDueDays.Location = new Point(115, 72);
			numDueDays.Size = new Size(80, 20);
			numDueDays.Maximum = 9999;
			cbPrivate.Location = new Point(115, 100);
			cbPrivate.Size = new Size(100, 20);
			cbPrivate.Text = "Private";
			cbSensData.Location = new Point(215, 100);
			cbSensData.Size = new Size(100, 20);
			cbSensData.Text = "Sensitive";
			cbQuickArch.Location = new Point(315, 100);
			cbQuickArch.Size = new Size(100, 20);
			cbQuickArch.Text = "Quick archive";
			lblGroups.Location = new Point(12, 130);
			lblGroups.Size = new Size(100, 20);
			lblGroups.Text = "Groups:";
			lstGroups.Location = new Point(115, 130);
			lstGroups.Size = new Size(300, 100);
			lstGroups.CheckOnClick = true;
			btnOk.Location = new Point(259, 242);
			btnOk.Size = new Size(75, 23);
			btnOk.Text = "OK";
			btnOk.Click += new EventHandler(btnOk_Click);
			btnCancel.Location = new Point(340, 242);
			btnCancel.Size = new Size(75, 23);
			btnCancel.Text = "Cancel";
			btnCancel.Click += new EventHandler(btnCancel_Click);

			AcceptButton = btnOk;
			CancelButton = btnCancel;
			ClientSize = new Size(430, 277);
			Controls.AddRange(new Control[] { lblDesc, txtDesc, lblImportance, cmbImportance, lblDueDays, numDueDays,
				cbPrivate, cbSensData, cbQuickArch, lblGroups, lstGroups, btnOk, btnCancel });
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = LangUtils.GetResString("newWorkflow");
			ResumeLayout(false);
			PerformLayout();
		}
		#endregion
	}
}
