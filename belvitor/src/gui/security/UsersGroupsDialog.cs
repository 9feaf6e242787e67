/*
 * Edits users and groups on two tabs. FillLists loads the valid users and groups into four lists:
 * users and group members share one user list, and groups and a user's group checkboxes share one
 * group list. curUser and curGroup hold the record being edited, and null means a new record.
 * Saving validates the input, writes the record and syncs membership rows through SetMember.
 * Reload then rebuilds the caches and lists and reselects by ID. Saving a user also creates or
 * updates the user's contact through GetUserContact before the user itself is saved.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using belvitor.db.dao;
using belvitor.db.model;
using belvitor.db.sql;
using belvitor.gui.ds;
using belvitor.gui.main;
using belvitor.gui.tools;

namespace belvitor.gui.security
{
	/// <summary>
	/// Administration of the users (name, password, names, permissions, alerts, groups and their contact)
	/// and of the groups (name, members)
	/// </summary>
	internal class UsersGroupsDialog : Form
	{
		#region fields
		/// <summary>
		/// Set only by ShowUser. A null value makes Save create a new User instead of changing an
		/// existing one.
		/// </summary>
		private User curUser = null;
		private Group curGroup = null;
		/// <summary>
		/// Kept from the last fill so btnSaveGroup can check for duplicate names without another
		/// query.
		/// </summary>
		private ArrayList alGroups;

		private TabControl tabMain;
		private TabPage tabUsers;
		private TabPage tabGroups;
		private ListBox lstUsers;
		private TextBox txtUsername;
		private TextBox txtPassword;
		private TextBox txtFirstName;
		private TextBox txtLastName;
		private CheckBox cbAllowAlerts;
		private CheckedListBox lstPermissions;
		private CheckedListBox lstUserGroups;
		private ListBox lstGroups;
		private TextBox txtGroupName;
		private CheckedListBox lstMembers;
		#endregion

		internal UsersGroupsDialog()
		{
			InitializeComponent();
			FillLists(0, 0);
		}

		#region data
		/// <summary>
		/// The IDs reselect a user and a group after the lists are rebuilt. Setting SelectedItem
		/// raises SelectedIndexChanged, whose handler then shows that record.
		/// </summary>
		private void FillLists(long lUsID, long lGrID)
		{
			ArrayList alUsers = BaseDAO.GetDataList("from User where usValid<>0 order by usUsername", null, (Hashtable)null);
			alGroups = BaseDAO.GetDataList("from Group where grValid<>0 order by grGroup", null, (Hashtable)null);
			tabUsers.Text = "Users (" + UsersGroupsDAO.GetUsersCount() + ")";

			lstUsers.Items.Clear();
			lstUsers.Items.AddRange(alUsers.ToArray());
			lstMembers.Items.Clear();
			lstMembers.Items.AddRange(alUsers.ToArray());
			lstGroups.Items.Clear();
			lstGroups.Items.AddRange(alGroups.ToArray());
			lstUserGroups.Items.Clear();
			lstUserGroups.Items.AddRange(alGroups.ToArray());

			// The editors are cleared first, so if no loaded record matches the IDs, the form is
			// left on a new user and a new group.
			ShowUser(null);
			ShowGroup(null);
			foreach (User us in alUsers)
				if (us.usID == lUsID)
					lstUsers.SelectedItem = us;
			foreach (Group gr in alGroups)
				if (gr.grID == lGrID)
					lstGroups.SelectedItem = gr;
		}

		private void Reload(long lUsID, long lGrID)
		{
			CacheDAO.InitCaches(CacheLoadType.USERS | CacheLoadType.GROUPS | CacheLoadType.USERS_TO_GROUPS);
			FillLists(lUsID, lGrID);
		}

		private void ShowUser(User us)
		{
			curUser = us;
			txtUsername.Text = us != null ? us.usUsername : string.Empty;
			txtPassword.Text = string.Empty;
			txtFirstName.Text = us != null ? us.usFirstName : string.Empty;
			txtLastName.Text = us != null ? us.usLastName : string.Empty;
			// A new user starts with alerts allowed.
			cbAllowAlerts.Checked = us == null || us.usAllowAlerts;
			for (int i = 0; i < lstPermissions.Items.Count; i++)
			{
				// A permission is checked only when all of its bits are set. For example,
				// usPermissions 6 with a permission of 2 gives 6 & 2 = 2, so it is checked; a
				// permission of 8 gives 0, so it is unchecked.
				long lPerm = (long)(PermissionTypes)lstPermissions.Items[i];
				lstPermissions.SetItemChecked(i, us != null && (us.usPermissions & lPerm) == lPerm);
			}
			for (int i = 0; i < lstUserGroups.Items.Count; i++)
				lstUserGroups.SetItemChecked(i, us != null &&
					UsersGroupsDAO.GetValidUserToGroup(((Group)lstUserGroups.Items[i]).grID, us.usID) != null);
		}

		private void ShowGroup(Group gr)
		{
			curGroup = gr;
			txtGroupName.Text = gr != null ? gr.grGroup : string.Empty;
			for (int i = 0; i < lstMembers.Items.Count; i++)
				lstMembers.SetItemChecked(i, gr != null &&
					UsersGroupsDAO.GetValidUserToGroup(gr.grID, ((User)lstMembers.Items[i]).usID) != null);
		}

		/// <summary>
		/// The user's contact: a person of the own company with the user's names, the existing one or a new one
		/// </summary>
		private static Contact GetUserContact(User us)
		{
			// a user who has his contact keeps it, with his new names
			Contact contact = us.usCoID != null ? (Contact)BaseDAO.GetDataByID(typeof(Contact), us.usCoID.Value) : null;
			// Only an existing, valid contact is updated in place. A missing or invalid one is
			// replaced by a new person contact placed under the own company, with that company's
			// category and name.
			bool bOwn = contact != null && contact.coValid;
			if (!bOwn)
			{
				contact = new Contact();
				contact.parentContact = (Contact)BaseDAO.GetSingleData(DmsDataSQL.sqlGetOwnCompanyContact, null);
				contact.contactType = CacheDAO.GetPersonalContactType();
				contact.contactCategory = contact.parentContact.contactCategory;
				contact.coCompanyName = contact.parentContact.coCompanyName;
			}
			contact.coFirstName = us.usFirstName;
			// When both names are empty, the username becomes the last name. For example, empty
			// names with username "jdoe" give last name "jdoe". A first name "Ann" with an empty
			// last name keeps the empty last name.
			contact.coLastName = (us.usFirstName + us.usLastName).Length > 0 ? us.usLastName : us.usUsername;
			if (bOwn)
				TableUtils.SetUserTimestamp(contact, "coModified", "coModifiedBy", Globals.loggedUserID);
			else
			{
				// If a valid contact for these details already exists, it is returned as it is and
				// nothing new is saved.
				Contact coFound = UsersGroupsDAO.GetValidContactForUser(contact);
				if (coFound != null)
					return coFound;
				contact.coValid = true;
				TableUtils.SetUserTimestamp(contact, "coAdded", "coAddedBy", Globals.loggedUserID);
			}
			BaseDAO.SaveData(contact);
			return contact;
		}

		/// <summary>
		/// Writes only on a change: a link is added when membership is wanted and missing, and
		/// deleted when it is present and not wanted. An unchanged state writes nothing.
		/// </summary>
		private static void SetMember(long lGrID, long lUsID, bool bMember)
		{
			UserToGroup ug = UsersGroupsDAO.GetValidUserToGroup(lGrID, lUsID);
			if (bMember && ug == null)
			{
				ug = new UserToGroup();
				ug.ugValid = true;
				ug.ugGrID = lGrID;
				ug.ugUsID = lUsID;
				TableUtils.SetUserTimestamp(ug, "ugAdded", "ugAddedBy", Globals.loggedUserID);
				BaseDAO.SaveData(ug);
			}
			else if (!bMember && ug != null)
				DeleteDS.DeleteRelData(ug, "ug");
		}
		#endregion

		#region users
		private void lstUsers_SelectedIndexChanged(object sender, EventArgs e)
		{
			try
			{
				if (lstUsers.SelectedItem != null)
					ShowUser((User)lstUsers.SelectedItem);
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		private void btnNewUser_Click(object sender, EventArgs e)
		{
			// Clearing the selection raises SelectedIndexChanged with no item, which the handler
			// ignores. The form is then cleared explicitly.
			lstUsers.ClearSelected();
			ShowUser(null);
			txtUsername.Focus();
		}

		private void btnSaveUser_Click(object sender, EventArgs e)
		{
			try
			{
				string sUsername = txtUsername.Text.Trim();
				if (sUsername.Length == 0)
				{
					Globals.ShowMessage(LangUtils.GetResString("usernameMandatory"));
					return;
				}
				long lUsID = UsersGroupsDAO.GetUserID(sUsername);
				// 0 means no user has this name. A match is allowed only when it is the user being
				// edited, so renaming a user to its own name passes.
				if (lUsID != 0 && (curUser == null || lUsID != curUser.usID))
				{
					Globals.ShowMessage(LangUtils.GetResString("usernameDuplicate"));
					return;
				}
				// A password is required only for a new user. For an existing user, a blank field
				// keeps the stored hash, because the assignment below is skipped.
				if (curUser == null && txtPassword.Text.Length == 0)
				{
					Globals.ShowMessage(LangUtils.GetResString("passwordMandatory"));
					return;
				}

				User us = curUser != null ? curUser : new User();
				us.usUsername = sUsername;
				if (txtPassword.Text.Length > 0)
					us.usPassword = LoginDialog.HashPassword(txtPassword.Text);
				us.usFirstName = txtFirstName.Text.Trim();
				us.usLastName = txtLastName.Text.Trim();
				us.usAllowAlerts = cbAllowAlerts.Checked;
				// Permissions are rebuilt from scratch as the OR of the checked values, so
				// unchecking an item clears its bits.
				us.usPermissions = 0;
				foreach (PermissionTypes perm in lstPermissions.CheckedItems)
					us.usPermissions |= (long)perm;
				// The contact is resolved and saved before the user, so the user row is stored
				// with its contact ID.
				us.usCoID = GetUserContact(us).coID;
				if (us.usID == 0)
				{
					us.usValid = true;
					TableUtils.SetUserTimestamp(us, "usAdded", "usAddedBy", Globals.loggedUserID);
				}
				else
					TableUtils.SetUserTimestamp(us, "usModified", "usModifiedBy", Globals.loggedUserID);
				BaseDAO.SaveData(us);

				// Membership needs us.usID, so it is synced only after the user is saved.
				for (int i = 0; i < lstUserGroups.Items.Count; i++)
					SetMember(((Group)lstUserGroups.Items[i]).grID, us.usID, lstUserGroups.GetItemChecked(i));
				// Keeps the current group selected across the reload.
				Reload(us.usID, curGroup != null ? curGroup.grID : 0);
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		private void btnDeleteUser_Click(object sender, EventArgs e)
		{
			try
			{
				if (curUser == null || !Globals.AskAreYouSure())
					return;
				DeleteDS.DeleteUser(curUser);
				// curUser still holds the deleted user's contact ID. The user is asked whether to
				// delete that contact as well.
				if (curUser.usCoID != null && Globals.ShowQuestion(LangUtils.GetResString("userAskDeleteContact")))
					DeleteDS.DeleteContact((Contact)BaseDAO.GetDataByID(typeof(Contact), curUser.usCoID.Value));
				Reload(0, curGroup != null ? curGroup.grID : 0);
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}
		#endregion

		#region groups
		private void lstGroups_SelectedIndexChanged(object sender, EventArgs e)
		{
			try
			{
				if (lstGroups.SelectedItem != null)
					ShowGroup((Group)lstGroups.SelectedItem);
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		private void btnNewGroup_Click(object sender, EventArgs e)
		{
			lstGroups.ClearSelected();
			ShowGroup(null);
			txtGroupName.Focus();
		}

		private void btnSaveGroup_Click(object sender, EventArgs e)
		{
			try
			{
				string sGroup = txtGroupName.Text.Trim();
				if (sGroup.Length == 0)
				{
					Globals.ShowMessage(LangUtils.GetResString("groupNameMandatory"));
					return;
				}
				foreach (Group gr in alGroups)
				{
					// Names are compared without case using the current culture, against the
					// groups from the last fill. The group being edited is excluded by ID.
					if (String.Equals(gr.grGroup, sGroup, StringComparison.CurrentCultureIgnoreCase) &&
						(curGroup == null || gr.grID != curGroup.grID))
					{
						Globals.ShowMessage(LangUtils.GetResString("groupNameDuplicate"));
						return;
					}
				}

				Group group = curGroup != null ? curGroup : new Group();
				group.grGroup = sGroup;
				if (group.grID == 0)
				{
					group.grValid = true;
					TableUtils.SetUserTimestamp(group, "grAdded", "grAddedBy", Globals.loggedUserID);
				}
				else
					TableUtils.SetUserTimestamp(group, "grModified", "grModifiedBy", Globals.loggedUserID);
				BaseDAO.SaveData(group);

				for (int i = 0; i < lstMembers.Items.Count; i++)
					SetMember(group.grID, ((User)lstMembers.Items[i]).usID, lstMembers.GetItemChecked(i));
				Reload(curUser != null ? curUser.usID : 0, group.grID);
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		private void btnDeleteGroup_Click(object sender, EventArgs e)
		{
			try
			{
				if (curGroup == null)
					return;
				// A group that is in use cannot be deleted. This is checked before the
				// confirmation question.
				if (UsersGroupsDAO.IsGroupInUsage(curGroup.grID))
				{
					Globals.ShowMessage(LangUtils.GetResString("groupInUsage"));
					return;
				}
				if (!Globals.AskAreYouSure())
					return;
				DeleteDS.DeleteGroup(curGroup);
				Reload(curUser != null ? curUser.usID : 0, 0);
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}
		#endregion

		#region InitializeComponent
		/// <summary>
		/// Sets the name, the text (only when not null) and the bounds, then adds the control to
		/// the parent. It returns the typed control so the caller can keep it in a field or attach
		/// a Click handler in one expression.
		/// </summary>
		private static T Add<T>(Control parent, T ctl, string sName, string sText, int x, int y, int w, int h) where T : Control
		{
			ctl.Name = sName;
			if (sText != null)
				ctl.Text = sText;
			ctl.Location = new Point(x, y);
			ctl.Size = new Size(w, h);
			parent.Controls.Add(ctl);
			return ctl;
		}

		private void InitializeComponent()
		{
			this.tabMain = Add(this, new TabControl(), "tabMain", null, 8, 8, 610, 440);
			this.tabUsers = new TabPage("Users");
			this.tabUsers.Name = "tabUsers";
			this.tabGroups = new TabPage("Groups");
			this.tabGroups.Name = "tabGroups";
			this.tabMain.TabPages.AddRange(new TabPage[] { this.tabUsers, this.tabGroups });

			// users
			this.lstUsers = Add(this.tabUsers, new ListBox(), "lstUsers", null, 8, 8, 170, 370);
			this.lstUsers.SelectedIndexChanged += new EventHandler(lstUsers_SelectedIndexChanged);
			Add(this.tabUsers, new Label(), "lblUsername", "User name:", 190, 11, 95, 20);
			this.txtUsername = Add(this.tabUsers, new TextBox(), "txtUsername", null, 290, 8, 200, 21);
			Add(this.tabUsers, new Label(), "lblPassword", "Password:", 190, 39, 95, 20);
			this.txtPassword = Add(this.tabUsers, new TextBox(), "txtPassword", null, 290, 36, 200, 21);
			this.txtPassword.UseSystemPasswordChar = true;
			Add(this.tabUsers, new Label(), "lblFirstName", "First name:", 190, 67, 95, 20);
			this.txtFirstName = Add(this.tabUsers, new TextBox(), "txtFirstName", null, 290, 64, 200, 21);
			Add(this.tabUsers, new Label(), "lblLastName", "Last name:", 190, 95, 95, 20);
			this.txtLastName = Add(this.tabUsers, new TextBox(), "txtLastName", null, 290, 92, 200, 21);
			this.cbAllowAlerts = Add(this.tabUsers, new CheckBox(), "cbAllowAlerts", "Allow alerts", 290, 118, 200, 22);
			Add(this.tabUsers, new Label(), "lblPermissions", "Permissions:", 190, 146, 200, 18);
			this.lstPermissions = Add(this.tabUsers, new CheckedListBox(), "lstPermissions", null, 190, 164, 215, 210);
			this.lstPermissions.CheckOnClick = true;
			foreach (PermissionTypes perm in Enum.GetValues(typeof(PermissionTypes)))
				this.lstPermissions.Items.Add(perm);
			Add(this.tabUsers, new Label(), "lblUserGroups", "Groups:", 413, 146, 177, 18);
			this.lstUserGroups = Add(this.tabUsers, new CheckedListBox(), "lstUserGroups", null, 413, 164, 177, 210);
			this.lstUserGroups.CheckOnClick = true;
			Add(this.tabUsers, new Button(), "btnNewUser", "New", 190, 384, 75, 23).Click += new EventHandler(btnNewUser_Click);
			Add(this.tabUsers, new Button(), "btnSaveUser", "Save", 275, 384, 75, 23).Click += new EventHandler(btnSaveUser_Click);
			Add(this.tabUsers, new Button(), "btnDeleteUser", "Delete", 360, 384, 75, 23).Click += new EventHandler(btnDeleteUser_Click);

			// groups
			this.lstGroups = Add(this.tabGroups, new ListBox(), "lstGroups", null, 8, 8, 170, 370);
			this.lstGroups.SelectedIndexChanged += new EventHandler(lstGroups_SelectedIndexChanged);
			Add(this.tabGroups, new Label(), "lblGroupName", "Group name:", 190, 11, 95, 20);
			this.txtGroupName = Add(this.tabGroups, new TextBox(), "txtGroupName", null, 290, 8, 200, 21);
			Add(this.tabGroups, new Label(), "lblMembers", "Members:", 190, 40, 200, 18);
			this.lstMembers = Add(this.tabGroups, new CheckedListBox(), "lstMembers", null, 190, 58, 200, 316);
			this.lstMembers.CheckOnClick = true;
			Add(this.tabGroups, new Button(), "btnNewGroup", "New", 190, 384, 75, 23).Click += new EventHandler(btnNewGroup_Click);
			Add(this.tabGroups, new Button(), "btnSaveGroup", "Save", 275, 384, 75, 23).Click += new EventHandler(btnSaveGroup_Click);
			Add(this.tabGroups, new Button(), "btnDeleteGroup", "Delete", 360, 384, 75, 23).Click += new EventHandler(btnDeleteGroup_Click);

			Button btnClose = Add(this, new Button(), "btnClose", "Close", 543, 456, 75, 23);
			btnClose.DialogResult = DialogResult.Cancel;

			this.ClientSize = new Size(626, 487);
			this.CancelButton = btnClose;
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Users and groups";
		}
		#endregion
	}
}
