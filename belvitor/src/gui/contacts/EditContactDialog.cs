/*
 * Edits one contact in a fixed-layout form. The constructor fills the combo boxes and text boxes
 * from the contact through populateData. It then enables the three field groups by edit
 * permission, and the privacy checkboxes and group list by control permission. OK runs
 * SaveContact, which checks type and name and copies the trimmed texts back onto the same contact
 * object. It then saves the contact as new (coID 0) or modified, applies privacy changes to an
 * existing contact, and syncs group links in SaveGroupData. DataObj hands the contact out only
 * after all of that has returned.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using belvitor.db.dao;
using belvitor.db.model;
using belvitor.db.sql;
using belvitor.gui.ds;
using belvitor.gui.security;
using belvitor.gui.tools;

namespace belvitor.gui.contacts
{
	///////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Dialog to edit the data of one contact (company, organisation or person)
	/// </summary>
	internal class EditContactDialog : Form
	{
		protected Contact contact;
		/// <summary>
		/// Set only as the last step of SaveContact, so DataObj stays null after a cancel, a failed
		/// check or an exception, even if fields of contact were already overwritten.
		/// </summary>
		private bool bSaved = false;

		private IContainer components = null;
		private GroupBox gboxContact;
		private GroupBox gboxBusiness;
		private GroupBox gboxHome;
		private GroupBox gboxGroups;
		private CheckedListBox lstGroups;
		private ComboBox cmbType;
		private ComboBox cmbCategory;
		private ComboBox cmbParent;
		private TextBox txtCompanyName;
		private TextBox txtCompanyType;
		private TextBox txtTitle;
		private TextBox txtFirstName;
		private TextBox txtMiddleNames;
		private TextBox txtLastName;
		private TextBox txtJobTitle;
		private TextBox txtToken;
		private TextBox txtAddress1;
		private TextBox txtAddress2;
		private TextBox txtCity;
		private TextBox txtState;
		private TextBox txtZIP;
		private TextBox txtPhone;
		private TextBox txtFax;
		private TextBox txtMobile;
		private TextBox txtEmail;
		private TextBox txtHomeAddress1;
		private TextBox txtHomeAddress2;
		private TextBox txtHomeCity;
		private TextBox txtHomeState;
		private TextBox txtHomeZIP;
		private TextBox txtHomePhone;
		private TextBox txtHomeFax;
		private TextBox txtHomeEmail;
		private CheckBox cbPrivate;
		private CheckBox cbSensData;
		private CheckBox cbQuickArch;
		private Button btnOK;
		private Button btnCancel;

		///////////////////////////////////////////////////////////////////////
		internal EditContactDialog(Contact contact)
		{
			this.contact = contact;
			InitializeComponent();
			Icon = ResUtils.GetApplicationIcon();
			// A suffix is added only for a stored contact (coID not 0), so a new contact's title
			// is just the type name.
			Text = LangUtils.GetResString("objTypeContact") + (contact != null && contact.coID != 0 ? " - " + contact.ToString() : "");

			// Failures while loading lists or permissions are shown, and the dialog still opens
			// with whatever was filled so far.
			try
			{
				populateData();
				bool bEdit = Permissions.IsEditContactUser();
				bool bControl = Permissions.IsControlContactUser();
				// The field groups follow edit permission, while the privacy flags and group links
				// follow control permission; OK is usable with either.
				foreach (Control ctl in new Control[] { gboxContact, gboxBusiness, gboxHome })
					ctl.Enabled = bEdit;
				cbPrivate.Enabled = bControl;
				cbSensData.Enabled = bControl;
				cbQuickArch.Enabled = bControl;
				lstGroups.Enabled = bControl;
				btnOK.Enabled = bEdit || bControl;
			}
			catch (Exception exc)
			{
				Globals.ShowError(exc);
			}
		}

		///////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Saved contact, null while not saved (dialog cancelled)
		/// </summary>
		internal Contact DataObj
		{
			get { return bSaved ? contact : null; }
		}

		///////////////////////////////////////////////////////////////////////
		private static void SelectItem(ComboBox cmb, object oItem)
		{
			// Clearing first means a null item leaves nothing selected unless the first entry is a
			// string (the blank entry populateData puts into cmbParent).
			cmb.SelectedIndex = -1;
			if (oItem == null)
			{
				if (cmb.Items.Count > 0 && cmb.Items[0] is string)
					cmb.SelectedIndex = 0;
				return;
			}
			// Items are matched with oItem.Equals. A value missing from the list, for example a
			// type no longer in the valid list, is appended and selected so the stored value is
			// kept.
			for (int i = 0; i < cmb.Items.Count; i++)
			{
				if (oItem.Equals(cmb.Items[i]))
				{
					cmb.SelectedIndex = i;
					return;
				}
			}
			cmb.SelectedIndex = cmb.Items.Add(oItem);
		}

		///////////////////////////////////////////////////////////////////////
		private void populateData()
		{
			cmbType.Items.AddRange(ContactsDAO.GetValidContactTypes().ToArray());
			cmbCategory.Items.AddRange(ContactsDAO.GetValidContactCategories().ToArray());
			// The blank first entry stands for no parent; SaveContact reads it with "as Contact",
			// which yields null.
			cmbParent.Items.Add(string.Empty);
			foreach (Contact company in ContactsDAO.GetValidCompsAndOrgs())
			{
				// The contact is left out of its own parent list.
				if (contact == null || company.coID != contact.coID)
					cmbParent.Items.Add(company);
			}
			// A null contact only gets the lists filled, with no field values.
			if (contact == null)
				return;

			SelectItem(cmbType, contact.contactType);
			SelectItem(cmbCategory, contact.contactCategory);
			SelectItem(cmbParent, contact.parentContact);
			txtCompanyName.Text = contact.coCompanyName;
			txtCompanyType.Text = contact.coCompanyType;
			txtTitle.Text = contact.coTitle;
			txtFirstName.Text = contact.coFirstName;
			txtMiddleNames.Text = contact.coMiddleNames;
			txtLastName.Text = contact.coLastName;
			txtJobTitle.Text = contact.coJobTitle;
			txtToken.Text = contact.coToken;
			txtAddress1.Text = contact.coAddress1;
			txtAddress2.Text = contact.coAddress2;
			txtCity.Text = contact.coCity;
			txtState.Text = contact.coState;
			txtZIP.Text = contact.coZIP;
			txtPhone.Text = contact.coPhone;
			txtFax.Text = contact.coFax;
			txtMobile.Text = contact.coMobile;
			txtEmail.Text = contact.coEmail;
			txtHomeAddress1.Text = contact.coHomeAddress1;
			txtHomeAddress2.Text = contact.coHomeAddress2;
			txtHomeCity.Text = contact.coHomeCity;
			txtHomeState.Text = contact.coHomeState;
			txtHomeZIP.Text = contact.coHomeZIP;
			txtHomePhone.Text = contact.coHomePhone;
			txtHomeFax.Text = contact.coHomeFax;
			txtHomeEmail.Text = contact.coHomeEmail;
			cbPrivate.Checked = contact.coPrivate;
			cbSensData.Checked = contact.coSensData;
			cbQuickArch.Checked = contact.coQuickArch;

			// groups whose users see the contact (as a worker)
			ArrayList alContactGroups = contact.coID == 0 ? new ArrayList() : BaseDAO.GetDataList(DmsDataSQL.sqlGetValidContactGroups, contact.coID, null);
			// Only the logged user's groups are listed, so links to any other group are neither
			// shown nor changed by SaveGroupData.
			foreach (Group group in CacheDAO.GetUserGroups(Globals.loggedUserID))
				lstGroups.Items.Add(group, alContactGroups.Contains(group.grID));
		}

		///////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Writes the checked groups of the contact (ContactToGroup)
		/// </summary>
		private void SaveGroupData()
		{
			// Re-reads the links at save time. A checked group without a link gets a new valid
			// ContactToGroup row with an added stamp, an unchecked group with a link has its row
			// deleted, and unchanged items are left alone.
			ArrayList alContactGroups = BaseDAO.GetDataList(DmsDataSQL.sqlGetValidContactGroups, contact.coID, null);
			for (int i = 0; i < lstGroups.Items.Count; i++)
			{
				Group group = (Group)lstGroups.Items[i];
				if (lstGroups.GetItemChecked(i) && !alContactGroups.Contains(group.grID))
				{
					ContactToGroup cg = new ContactToGroup();
					cg.cgCoID = contact.coID;
					cg.cgGrID = group.grID;
					cg.cgValid = true;
					TableUtils.SetUserTimestamp(cg, "cgAdded", "cgAddedBy", Globals.loggedUserID);
					BaseDAO.SaveData(cg);
				}
				else if (!lstGroups.GetItemChecked(i) && alContactGroups.Contains(group.grID))
				{
					DeleteDS.DeleteRelData(BaseDAO.GetSingleData(DmsDataSQL.sqlGetContactToGroup, contact.coID, group.grID), "cg");
				}
			}
		}

		///////////////////////////////////////////////////////////////////////
		private static string GetText(TextBox txt)
		{
			// Whitespace-only input becomes null, so empty fields are stored as null; "  Smith "
			// becomes "Smith".
			string s = txt.Text.Trim();
			return s.Length > 0 ? s : null;
		}

		///////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Checks the fields and saves them to the contact (new or existing)
		/// </summary>
		internal bool SaveContact()
		{
			// A type is required. A type with ctParent set needs a company name, and any other
			// type needs a first or a last name; a person with only "Smith" as last name passes.
			ContactType ct = cmbType.SelectedItem as ContactType;
			Contact parent = cmbParent.SelectedItem as Contact;
			bool bCompany = ct != null && ct.ctParent;
			if (ct == null || (bCompany && GetText(txtCompanyName) == null) ||
				(!bCompany && GetText(txtFirstName) == null && GetText(txtLastName) == null))
			{
				Globals.ShowMessage(LangUtils.GetResString("contactDataInvalid"));
				return false;
			}
			// Compared before anything is assigned. For an existing contact the flags are never
			// set directly, only through SetPrivacyForContact below.
			bool bPrivacyChanged = contact.coPrivate != cbPrivate.Checked || contact.coSensData != cbSensData.Checked ||
				contact.coQuickArch != cbQuickArch.Checked;

			contact.contactType = ct;
			contact.contactCategory = cmbCategory.SelectedItem as ContactCategory;
			// A company-like type never keeps a parent.
			contact.parentContact = bCompany ? null : parent;
			contact.coCompanyName = GetText(txtCompanyName);
			// A person with no company name takes the parent's name, e.g. parent "Acme" gives
			// "Acme".
			if (contact.coCompanyName == null && contact.parentContact != null)
				contact.coCompanyName = contact.parentContact.coCompanyName;
			contact.coCompanyType = GetText(txtCompanyType);
			contact.coTitle = GetText(txtTitle);
			contact.coFirstName = GetText(txtFirstName);
			contact.coMiddleNames = GetText(txtMiddleNames);
			contact.coLastName = GetText(txtLastName);
			contact.coJobTitle = GetText(txtJobTitle);
			// The token is stored upper-case: " ab1 " becomes "AB1".
			contact.coToken = GetText(txtToken) != null ? GetText(txtToken).ToUpper() : null;
			contact.coAddress1 = GetText(txtAddress1);
			contact.coAddress2 = GetText(txtAddress2);
			contact.coCity = GetText(txtCity);
			contact.coState = GetText(txtState);
			contact.coZIP = GetText(txtZIP);
			contact.coPhone = GetText(txtPhone);
			contact.coFax = GetText(txtFax);
			contact.coMobile = GetText(txtMobile);
			contact.coEmail = GetText(txtEmail);
			contact.coHomeAddress1 = GetText(txtHomeAddress1);
			contact.coHomeAddress2 = GetText(txtHomeAddress2);
			contact.coHomeCity = GetText(txtHomeCity);
			contact.coHomeState = GetText(txtHomeState);
			contact.coHomeZIP = GetText(txtHomeZIP);
			contact.coHomePhone = GetText(txtHomePhone);
			contact.coHomeFax = GetText(txtHomeFax);
			contact.coHomeEmail = GetText(txtHomeEmail);

			// Only a new contact takes the three flags from the checkboxes, is marked valid and
			// gets the added stamp.
			if (contact.coID == 0)
			{
				contact.coPrivate = cbPrivate.Checked;
				contact.coSensData = cbSensData.Checked;
				contact.coQuickArch = cbQuickArch.Checked;
				contact.coValid = true;
				TableUtils.SetUserTimestamp(contact, "coAdded", "coAddedBy", Globals.loggedUserID);
				BaseDAO.SaveData(contact);
			}
			else
			{
				TableUtils.SetUserTimestamp(contact, "coModified", "coModifiedBy", Globals.loggedUserID);
				BaseDAO.SaveData(contact);
				if (bPrivacyChanged)
					PrivacyDS.SetPrivacyForContact(contact, PrivacyOp.FLAG_ALL, cbPrivate.Checked, cbSensData.Checked, cbQuickArch.Checked);
			}
			// Group links are written after the contact itself is saved.
			SaveGroupData();
			bSaved = true;
			return true;
		}

		///////////////////////////////////////////////////////////////////////
		private void btnOK_Click(object sender, EventArgs e)
		{
			try
			{
				// A false result keeps the dialog open for correction. An exception is shown and
				// the dialog also stays open.
				if (SaveContact())
				{
					DialogResult = DialogResult.OK;
					Close();
				}
			}
			catch (Exception exc)
			{
				Globals.ShowError(exc);
			}
		}

		///////////////////////////////////////////////////////////////////////
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		///////////////////////////////////////////////////////////////////////
		private static T AddField<T>(GroupBox gbox, string sName, string sLabel, int iRow) where T : Control, new()
		{
			Label lbl = new Label();
			lbl.AutoSize = true;
			lbl.Location = new Point(8, 22 + iRow * 25);
			lbl.Name = "lbl" + sName;
			lbl.Text = sLabel;
			T ctl = new T();
			ctl.Location = new Point(110, 19 + iRow * 25);
			ctl.Name = (typeof(T) == typeof(ComboBox) ? "cmb" : "txt") + sName;
			ctl.Size = new Size(180, 20);
			ctl.TabIndex = iRow;
			gbox.Controls.Add(lbl);
			gbox.Controls.Add(ctl);
			return ctl;
		}

		///////////////////////////////////////////////////////////////////////
		private void InitializeComponent()
		{
			this.gboxContact = new GroupBox();
			this.gboxBusiness = new GroupBox();
			this.gboxHome = new GroupBox();
			this.gboxGroups = new GroupBox();
			this.lstGroups = new CheckedListBox();
			this.cbPrivate = new CheckBox();
			this.cbSensData = new CheckBox();
			this.cbQuickArch = new CheckBox();
			this.btnOK = new Button();
			this.btnCancel = new Button();
			this.SuspendLayout();
			// 
			// gboxContact
			// 
			this.gboxContact.Location = new Point(8, 8);
			this.gboxContact.Name = "gboxContact";
			this.gboxContact.Size = new Size(300, 300);
			this.gboxContact.Text = "Contact";
			this.cmbType = AddField<ComboBox>(gboxContact, "Type", "Type:", 0);
			this.cmbCategory = AddField<ComboBox>(gboxContact, "Category", "Category:", 1);
			this.cmbParent = AddField<ComboBox>(gboxContact, "Parent", "Belongs to:", 2);
			this.txtCompanyName = AddField<TextBox>(gboxContact, "CompanyName", "Company:", 3);
			this.txtCompanyType = AddField<TextBox>(gboxContact, "CompanyType", "Company type:", 4);
			this.txtTitle = AddField<TextBox>(gboxContact, "Title", "Title:", 5);
			this.txtFirstName = AddField<TextBox>(gboxContact, "FirstName", "First name:", 6);
			this.txtMiddleNames = AddField<TextBox>(gboxContact, "MiddleNames", "Middle names:", 7);
			this.txtLastName = AddField<TextBox>(gboxContact, "LastName", "Last name:", 8);
			this.txtJobTitle = AddField<TextBox>(gboxContact, "JobTitle", "Job title:", 9);
			this.txtToken = AddField<TextBox>(gboxContact, "Token", "Token:", 10);
			this.cmbType.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cmbCategory.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cmbParent.DropDownStyle = ComboBoxStyle.DropDownList;
			// 
			// gboxBusiness
			// 
			this.gboxBusiness.Location = new Point(316, 8);
			this.gboxBusiness.Name = "gboxBusiness";
			this.gboxBusiness.Size = new Size(300, 300);
			this.gboxBusiness.Text = "Business";
			this.txtAddress1 = AddField<TextBox>(gboxBusiness, "Address1", "Address:", 0);
			this.txtAddress2 = AddField<TextBox>(gboxBusiness, "Address2", "", 1);
			this.txtCity = AddField<TextBox>(gboxBusiness, "City", "City:", 2);
			this.txtState = AddField<TextBox>(gboxBusiness, "State", "State:", 3);
			this.txtZIP = AddField<TextBox>(gboxBusiness, "ZIP", "ZIP:", 4);
			this.txtPhone = AddField<TextBox>(gboxBusiness, "Phone", "Phone:", 5);
			this.txtFax = AddField<TextBox>(gboxBusiness, "Fax", "Fax:", 6);
			this.txtMobile = AddField<TextBox>(gboxBusiness, "Mobile", "Mobile:", 7);
			this.txtEmail = AddField<TextBox>(gboxBusiness, "Email", "E-mail:", 8);
			// 
			// gboxHome
			// 
			this.gboxHome.Location = new Point(624, 8);
			this.gboxHome.Name = "gboxHome";
			this.gboxHome.Size = new Size(300, 300);
			this.gboxHome.Text = "Home";
			this.txtHomeAddress1 = AddField<TextBox>(gboxHome, "HomeAddress1", "Address:", 0);
			this.txtHomeAddress2 = AddField<TextBox>(gboxHome, "HomeAddress2", "", 1);
			this.txtHomeCity = AddField<TextBox>(gboxHome, "HomeCity", "City:", 2);
			this.txtHomeState = AddField<TextBox>(gboxHome, "HomeState", "State:", 3);
			this.txtHomeZIP = AddField<TextBox>(gboxHome, "HomeZIP", "ZIP:", 4);
			this.txtHomePhone = AddField<TextBox>(gboxHome, "HomePhone", "Phone:", 5);
			this.txtHomeFax = AddField<TextBox>(gboxHome, "HomeFax", "Fax:", 6);
			this.txtHomeEmail = AddField<TextBox>(gboxHome, "HomeEmail", "E-mail:", 7);
			// 
			// gboxGroups
			// 
			this.gboxGroups.Location = new Point(932, 8);
			this.gboxGroups.Name = "gboxGroups";
			this.gboxGroups.Size = new Size(200, 300);
			this.gboxGroups.Text = "Groups";
			this.gboxGroups.Controls.Add(this.lstGroups);
			this.lstGroups.CheckOnClick = true;
			this.lstGroups.Dock = DockStyle.Fill;
			this.lstGroups.IntegralHeight = false;
			this.lstGroups.Name = "lstGroups";
			// 
			// cbPrivate
			// 
			this.cbPrivate.AutoSize = true;
			this.cbPrivate.Location = new Point(12, 318);
			this.cbPrivate.Name = "cbPrivate";
			this.cbPrivate.Text = "Private";
			this.cbPrivate.UseVisualStyleBackColor = true;
			// 
			// cbSensData
			// 
			this.cbSensData.AutoSize = true;
			this.cbSensData.Location = new Point(112, 318);
			this.cbSensData.Name = "cbSensData";
			this.cbSensData.Text = "Sensitive data";
			this.cbSensData.UseVisualStyleBackColor = true;
			// 
			// cbQuickArch
			// 
			this.cbQuickArch.AutoSize = true;
			this.cbQuickArch.Location = new Point(232, 318);
			this.cbQuickArch.Name = "cbQuickArch";
			this.cbQuickArch.Text = "Quick archive";
			this.cbQuickArch.UseVisualStyleBackColor = true;
			// 
			// btnOK
			// 
			this.btnOK.Location = new Point(768, 316);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new Size(75, 23);
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Location = new Point(849, 316);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new Size(75, 23);
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// EditContactDialog
			// 
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new Size(1140, 348);
			this.Controls.Add(this.gboxContact);
			this.Controls.Add(this.gboxBusiness);
			this.Controls.Add(this.gboxHome);
			this.Controls.Add(this.gboxGroups);
			this.Controls.Add(this.cbPrivate);
			this.Controls.Add(this.cbSensData);
			this.Controls.Add(this.cbQuickArch);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "EditContactDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
