/*
 * Lists the soft-deleted records of one type and lets the user undelete or purge the selected one.
 * The type is chosen in a combo box whose index picks a TYPES row. Choosing a type runs FillList,
 * which reloads the list and stores each record in its item's Tag. Both buttons read the record
 * from the Tag, pass it to the UndeleteDS or PurgeDS method that matches its runtime type, and
 * then refill the list.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using belvitor.db.dao;
using belvitor.db.model;
using belvitor.gui.ds;
using belvitor.gui.tools;

namespace belvitor.gui.main
{
	/// <summary>
	/// Deleted items: lists the deleted objects of one type, undeletes the chosen one or purges it from the database
	/// </summary>
	internal class DeletedItemsDialog : Form
	{
		#region Object types: type, prefix, list label
		/// <summary>
		/// Row order must match the combo items. The constructor adds the labels in this order, and
		/// SelectedType and SelectedPrefix index TYPES by the combo's SelectedIndex.
		/// </summary>
		private static readonly object[][] TYPES = new object[][] {
			new object[] { typeof(Document), "doc", "Documents" },
			new object[] { typeof(Category), "cat", "Categories" },
			new object[] { typeof(Process), "pr", "Processes" },
			new object[] { typeof(Workflow), "wf", "Workflows" },
			new object[] { typeof(Contact), "co", "Contacts" },
			new object[] { typeof(Appointment), "ap", "Appointments" } };
		#endregion

		private ComboBox cmbType;
		private Label lblCount;
		private ListView lvItems;
		private Button btnUndelete;
		private Button btnPurge;
		private Button btnClose;

		internal DeletedItemsDialog()
		{
			InitializeComponent();
			foreach (object[] aoType in TYPES)
				this.cmbType.Items.Add(aoType[2]);
			// The SelectedIndexChanged handler is already attached, so this assignment fills the
			// list for the first type as soon as the dialog opens.
			this.cmbType.SelectedIndex = 0;
		}

		#region InitializeComponent
		private void InitializeComponent()
		{
			this.cmbType = new ComboBox();
			this.lblCount = new Label();
			this.lvItems = new ListView();
			this.btnUndelete = new Button();
			this.btnPurge = new Button();
			this.btnClose = new Button();

			this.cmbType.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cmbType.Location = new Point(12, 12);
			this.cmbType.Size = new Size(200, 21);
			this.cmbType.SelectedIndexChanged += delegate { FillList(); };
			this.lblCount.Location = new Point(225, 15);
			this.lblCount.Size = new Size(300, 20);
			this.lvItems.View = View.Details;
			this.lvItems.FullRowSelect = true;
			this.lvItems.HideSelection = false;
			this.lvItems.MultiSelect = false;
			this.lvItems.Location = new Point(12, 42);
			this.lvItems.Size = new Size(600, 300);
			this.lvItems.Columns.Add("Name", 250);
			this.lvItems.Columns.Add("Deleted", 120);
			this.lvItems.Columns.Add("Deleted by", 100);
			this.lvItems.Columns.Add("In", 120);
			this.btnUndelete.Text = "Undelete";
			this.btnUndelete.Location = new Point(12, 352);
			this.btnUndelete.Click += new EventHandler(btnUndelete_Click);
			this.btnPurge.Text = "Purge";
			this.btnPurge.Location = new Point(93, 352);
			this.btnPurge.Click += new EventHandler(btnPurge_Click);
			this.btnClose.Text = "Close";
			this.btnClose.Location = new Point(537, 352);
			this.btnClose.DialogResult = DialogResult.Cancel;

			this.ClientSize = new Size(624, 387);
			this.Controls.AddRange(new Control[] { this.cmbType, this.lblCount, this.lvItems, this.btnUndelete, this.btnPurge, this.btnClose });
			this.CancelButton = this.btnClose;
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Deleted items";
		}
		#endregion

		#region List
		private Type SelectedType
		{
			get { return (Type)TYPES[this.cmbType.SelectedIndex][0]; }
		}

		private string SelectedPrefix
		{
			get { return (string)TYPES[this.cmbType.SelectedIndex][1]; }
		}

		/// <summary>
		/// Lists the deleted objects of the chosen type; a document shows the categories and processes it was deleted from
		/// </summary>
		private void FillList()
		{
			try
			{
				string sPrefix = SelectedPrefix;
				this.lvItems.Items.Clear();
				// The prefix builds both property and sort names. For Document, "doc" gives the
				// sort "docDeleted desc" (newest deletion first) and the properties docDeleted and
				// docDeletedBy read below.
				foreach (object oData in DeletedDAO.GetDataList(SelectedType, sPrefix, null, sPrefix + "Deleted desc"))
				{
					ListViewItem item = new ListViewItem(Convert.ToString(oData));
					item.SubItems.Add(Convert.ToString(TableUtils.GetPropValue(oData, sPrefix + "Deleted")));
					item.SubItems.Add(CacheDAO.GetUserName((long?)TableUtils.GetPropValue(oData, sPrefix + "DeletedBy")));
					// Only documents get the fourth "In" column. It joins with commas the names of
					// the categories and then the processes whose relation rows point to the
					// document.
					if (oData is Document)
					{
						ArrayList alParents = DeletedDAO.GetRelDataList(typeof(CategoryDocument), "cd", "category", "document", oData);
						alParents.AddRange(DeletedDAO.GetRelDataList(typeof(ProcessDocument), "pd", "process", "document", oData));
						ArrayList alNames = new ArrayList();
						foreach (object oParent in alParents)
							alNames.Add(Convert.ToString(oParent));
						item.SubItems.Add(String.Join(", ", (string[])alNames.ToArray(typeof(string))));
					}
					item.Tag = oData;
					this.lvItems.Items.Add(item);
				}
				// The count comes from its own query with the same type, prefix and null filter,
				// not from the number of rows just listed.
				this.lblCount.Text = "Deleted: " + DeletedDAO.GetDataCount(SelectedType, sPrefix, null);
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		private object SelectedItem
		{
			// MultiSelect is off, so at most one row is selected; null means no row is selected.
			get { return this.lvItems.SelectedItems.Count > 0 ? this.lvItems.SelectedItems[0].Tag : null; }
		}
		#endregion

		#region Undelete / purge
		private void btnUndelete_Click(object sender, EventArgs e)
		{
			object oData = SelectedItem;
			if (oData == null)
				return;
			try
			{
				// The undelete call is chosen by runtime type, and a type not in this chain is
				// left unchanged.
				if (oData is Document)
					UndeleteDS.UndeleteDocument((Document)oData);
				else if (oData is Category)
					UndeleteDS.UndeleteCategory((Category)oData);
				else if (oData is Process)
					UndeleteDS.UndeleteProcess((Process)oData);
				else if (oData is Workflow)
					UndeleteDS.UndeleteWorkflow((Workflow)oData);
				else if (oData is Contact)
					UndeleteDS.UndeleteContact((Contact)oData);
				else if (oData is Appointment)
					UndeleteDS.UndeleteAppointment((Appointment)oData);
				// The category cache is reloaded after an undelete of any type, not only of
				// categories.
				CacheDAO.InitCaches(CacheLoadType.CATEGORIES);
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
			// The list is refilled even after a failure, so it shows what is now in the database.
			FillList();
		}

		private void btnPurge_Click(object sender, EventArgs e)
		{
			// The confirmation is asked only when a row is selected.
			if (SelectedItem != null && Globals.AskAreYouSure())
				PurgeSelected();
		}

		/// <summary>
		/// Removes the chosen object and its relations from the database
		/// </summary>
		internal void PurgeSelected()
		{
			// Reads the selection itself. With nothing selected, oData is null, no type test
			// matches, and the call only refills the list.
			object oData = SelectedItem;
			try
			{
				if (oData is Document)
					PurgeDS.PurgeDocument((Document)oData);
				else if (oData is Category)
					PurgeDS.PurgeCategory((Category)oData);
				else if (oData is Process)
					PurgeDS.PurgeProcess((Process)oData);
				else if (oData is Workflow)
					PurgeDS.PurgeWorkflow((Workflow)oData);
				else if (oData is Contact)
					PurgeDS.PurgeContact((Contact)oData);
				else if (oData is Appointment)
					PurgeDS.PurgeAppointment((Appointment)oData);
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
			FillList();
		}
		#endregion
	}
}
