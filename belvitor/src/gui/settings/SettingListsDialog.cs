/*
 * Manages several lookup lists through one table, LISTS, whose row is chosen by the combo box.
 * Each row gives the model type, the property prefix, the name property, the resource key, the
 * cache to reload and the query that counts the rows using an entry. FillList loads the valid
 * entries of the current row. Adding and renaming go through an input box whose validator rejects
 * empty or duplicate names, then SaveEntry stores the entry, reloads its cache and refills the
 * list. Deleting is refused while the usage query counts any rows.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

using belvitor.db.dao;
using belvitor.db.model;
using belvitor.gui.components;
using belvitor.gui.ds;
using belvitor.gui.tools;

namespace belvitor.gui.settings
{
	/// <summary>
	/// Lookup lists: adds, renames and deletes the appointment categories, contact categories, contact types,
	/// custom data types, document categories and process statuses; the caches are refreshed after each change
	/// </summary>
	internal class SettingListsDialog : Form
	{
		#region Lists: type, prefix, name field, text key, cache, query of the rows that use an entry
		/// <summary>
		/// Columns are indexed 0 to 5 and rows must stay in the order the combo box lists them,
		/// because CurList picks a row by SelectedIndex. Property names are built from the prefix:
		/// for "ac" they are acID, acValid, acModified, acAdded and so on.
		/// </summary>
		private static readonly object[][] LISTS = new object[][] {
			new object[] { typeof(AppointmentCategory), "ac", "acCategory", "settingAppointCategory", CacheLoadType.APPOINT_CATEGORIES,
				"select count(*) from Appointment where apCatID=?" },
			new object[] { typeof(ContactCategory), "cc", "ccCategory", "settingContactCat", CacheLoadType.CONTACT_CATEGORIES,
				"select count(*) from Contact where contactCategory.ccID=?" },
			new object[] { typeof(ContactType), "ct", "ctType", "settingContactType", CacheLoadType.CONTACT_TYPES,
				"select count(*) from Contact where contactType.ctID=?" },
			new object[] { typeof(CustomDataType), "cdt", "cdtType", "settingCustomDataType", CacheLoadType.CUSTOM_DATA_TYPES,
				"select count(*) from CustomData where customDataType.cdtID=?" },
			new object[] { typeof(DocumentCategory), "dc", "dcCategory", "settingDocCat", CacheLoadType.DOCUMENT_CATEGORIES,
				"select count(*) from Document where documentCategory.dcID=?" },
			new object[] { typeof(ProcessStatus), "ps", "psStatus", "settingProcessStatus", CacheLoadType.PROC_STATUSES,
				"select count(*) from Process where status.psID=?" } };
		#endregion

		/// <summary>
		/// The entry being renamed, or null when adding; the validator skips it, so a rename that
		/// keeps the name or changes only its case is accepted.
		/// </summary>
		private object oEditEntry = null;

		private ComboBox cmbList;
		private ListBox lstEntries;
		private Button btnAdd;
		private Button btnRename;
		private Button btnDelete;
		private Button btnClose;

		internal SettingListsDialog()
		{
			InitializeComponent();
			// The combo text comes from the row's resource key plus "Title", e.g.
			// "settingDocCatTitle".
			foreach (object[] aoList in LISTS)
				this.cmbList.Items.Add(LangUtils.GetResString((string)aoList[3] + "Title"));
			// The SelectedIndexChanged handler is already attached, so this runs FillList and the
			// first list is loaded when the dialog opens.
			this.cmbList.SelectedIndex = 0;
		}

		#region InitializeComponent
		private void InitializeComponent()
		{
			this.cmbList = new ComboBox();
			this.lstEntries = new ListBox();
			this.btnAdd = new Button();
			this.btnRename = new Button();
			this.btnDelete = new Button();
			this.btnClose = new Button();

			this.cmbList.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cmbList.Location = new Point(12, 12);
			this.cmbList.Size = new Size(250, 21);
			this.cmbList.SelectedIndexChanged += delegate { FillList(); };
			this.lstEntries.Location = new Point(12, 42);
			this.lstEntries.Size = new Size(250, 250);
			this.btnAdd.Text = "Add...";
			this.btnAdd.Location = new Point(275, 42);
			this.btnAdd.Click += new EventHandler(btnAdd_Click);
			this.btnRename.Text = "Rename...";
			this.btnRename.Location = new Point(275, 71);
			this.btnRename.Click += new EventHandler(btnRename_Click);
			this.btnDelete.Text = "Delete";
			this.btnDelete.Location = new Point(275, 100);
			this.btnDelete.Click += new EventHandler(btnDelete_Click);
			this.btnClose.Text = "Close";
			this.btnClose.Location = new Point(275, 269);
			this.btnClose.DialogResult = DialogResult.Cancel;

			this.ClientSize = new Size(362, 304);
			this.Controls.AddRange(new Control[] { this.cmbList, this.lstEntries, this.btnAdd, this.btnRename, this.btnDelete, this.btnClose });
			this.CancelButton = this.btnClose;
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Lookup lists";
		}
		#endregion

		#region List
		private object[] CurList
		{
			get { return LISTS[this.cmbList.SelectedIndex]; }
		}

		private void FillList()
		{
			try
			{
				string sPrefix = (string)CurList[1];
				this.lstEntries.Items.Clear();
				this.lstEntries.DisplayMember = (string)CurList[2];
				// For document categories this gives "from DocumentCategory where dcValid<>0 order
				// by dcCategory": only valid entries, sorted by name.
				this.lstEntries.Items.AddRange(BaseDAO.GetDataList("from " + ((Type)CurList[0]).Name + " where " + sPrefix + "Valid<>0 order by "
					+ (string)CurList[2], null, (Hashtable)null).ToArray());
				// SaveEntry copies a new entry's other values from the selected one, so a
				// selection is kept whenever the list has entries.
				if (this.lstEntries.Items.Count > 0)
					this.lstEntries.SelectedIndex = 0;
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		private string GetName(object oEntry)
		{
			return (string)TableUtils.GetPropValue(oEntry, (string)CurList[2]);
		}
		#endregion

		#region Add / rename / delete
		private void btnAdd_Click(object sender, EventArgs e)
		{
			AskName(null);
		}

		private void btnRename_Click(object sender, EventArgs e)
		{
			if (this.lstEntries.SelectedItem != null)
				AskName(this.lstEntries.SelectedItem);
		}

		private void AskName(object oEntry)
		{
			this.oEditEntry = oEntry;
			// The prompt uses the resource key plus "Prompt"; renaming starts from the current
			// name, adding from empty text.
			InputBoxResult ibr = InputBox.Show(LangUtils.GetResString((string)CurList[3] + "Prompt"), LangUtils.GetResString((string)CurList[3] + "Title"),
				oEntry != null ? GetName(oEntry) : string.Empty, new InputBoxValidatingHandler(inputBox_Validating));
			if (ibr.OK)
				SaveEntry(oEntry, ibr.Text.Trim());
		}

		/// <summary>
		/// Refuses an empty name and a name that another entry of the list has
		/// </summary>
		private void inputBox_Validating(object sender, InputBoxValidatingArgs e)
		{
			// Trimmed as AskName trims the saved name, so " A " and "A" are judged alike.
			string sName = e.Text.Trim();
			if (sName.Length == 0)
			{
				e.Cancel = true;
				e.Message = LangUtils.GetResString("settingNameEmpty");
				return;
			}
			foreach (object oEntry in this.lstEntries.Items)
			{
				// Case is ignored in the current culture: "Invoice" is refused while "invoice"
				// exists. Only the valid entries now in the list box are compared.
				if (oEntry != this.oEditEntry && String.Equals(GetName(oEntry), sName, StringComparison.CurrentCultureIgnoreCase))
				{
					e.Cancel = true;
					e.Message = LangUtils.GetResString("settingNameDuplicate");
					return;
				}
			}
		}

		/// <summary>
		/// Saves the entry under the name; a new entry takes the other values (state, type, colour...) of the chosen one
		/// </summary>
		internal void SaveEntry(object oEntry, string sName)
		{
			try
			{
				Type type = (Type)CurList[0];
				string sPrefix = (string)CurList[1];
				if (oEntry == null)
				{
					oEntry = Activator.CreateInstance(type);
					// All writable properties are copied from the selected entry; the fields below
					// then overwrite the copied identity, validity and audit values.
					if (this.lstEntries.SelectedItem != null)
						foreach (PropertyInfo pi in type.GetProperties())
							if (pi.CanWrite)
								pi.SetValue(oEntry, pi.GetValue(this.lstEntries.SelectedItem, null), null);
					// Clears the copied ID so the new object does not carry the source entry's ID.
					TableUtils.SetPropValue(oEntry, sPrefix + "ID", 0L);
					TableUtils.SetPropValue(oEntry, sPrefix + "Valid", true);
					TableUtils.SetPropValue(oEntry, sPrefix + "Modified", null);
					TableUtils.SetPropValue(oEntry, sPrefix + "ModifiedBy", null);
					if (TableUtils.IsPropExist(type, sPrefix + "Default"))
						TableUtils.SetPropValue(oEntry, sPrefix + "Default", false);
					TableUtils.SetUserTimestamp(oEntry, sPrefix + "Added", sPrefix + "AddedBy", Globals.loggedUserID);
				}
				else
					TableUtils.SetUserTimestamp(oEntry, sPrefix + "Modified", sPrefix + "ModifiedBy", Globals.loggedUserID);
				TableUtils.SetPropValue(oEntry, (string)CurList[2], sName);
				BaseDAO.SaveData(oEntry);
				// Reloads only this list's cache.
				CacheDAO.InitCaches((CacheLoadType)CurList[4]);
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
			// Runs after a failed save too, so the list shows what the database holds; if the name
			// is not found, FindStringExact returns -1 and the selection is cleared.
			FillList();
			this.lstEntries.SelectedIndex = this.lstEntries.FindStringExact(sName);
		}

		private void btnDelete_Click(object sender, EventArgs e)
		{
			object oEntry = this.lstEntries.SelectedItem;
			if (oEntry == null)
				return;
			try
			{
				// E.g. a process status used by 3 processes counts 3 and is refused with the
				// in-use message.
				long lID = (long)TableUtils.GetPropValue(oEntry, (string)CurList[1] + "ID");
				if (Convert.ToInt64(BaseDAO.GetSingleData((string)CurList[5], lID)) > 0)
				{
					Globals.ShowMessage(LangUtils.GetResString("settingInUse"));
					return;
				}
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
				// Returns on a failed check, so nothing is deleted unless the usage count was
				// read.
				return;
			}
			// Confirmation is asked only after the usage check has passed.
			if (Globals.AskAreYouSure())
				DeleteEntry(oEntry);
		}

		/// <summary>
		/// Deletes the entry (that nothing uses)
		/// </summary>
		internal void DeleteEntry(object oEntry)
		{
			try
			{
				DeleteDS.DeleteRelData(oEntry, (string)CurList[1]);
				CacheDAO.InitCaches((CacheLoadType)CurList[4]);
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
			// Refilled even when deletion failed.
			FillList();
		}
		#endregion
	}
}
