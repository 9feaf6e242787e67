/*
 * Works the users and groups dialog through its named controls, as an administrator would. It
 * creates groups and users and sets passwords, permissions, contacts and group membership. It then
 * checks the stored user, contact and groups through the DAOs and the login. Other cases check the
 * refusals the dialog shows as message boxes, which TestEnv's watchdog records. Tests that log in
 * as another user log the administrator back in, in a finally block, so later tests still run as
 * the administrator.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

using belvitor.db.dao;
using belvitor.db.model;
using belvitor.gui.main;
using belvitor.gui.security;
using belvitor.gui.tools;

namespace belvitor.tests
{
	[Collection("BelviTor")]
	public class UsersGroupsTests
	{
		private static T Find<T>(Control parent, string sName) where T : Control
		{
			Control[] found = parent.Controls.Find(sName, true);
			// Controls.Find searches nested containers too. The assert names the missing control
			// instead of failing later with an index error.
			Assert.True(found.Length > 0, "no control " + sName);
			return (T)found[0];
		}

		// opens the window as the Tools > Administration menu does (the menu is there for the administrator)
		private static UsersGroupsDialog OpenDialog()
		{
			TestEnv.StartDb();
			// OpenDialog logs the administrator in itself, so it does not depend on which user an
			// earlier test left logged in.
			Assert.Null(LoginDialog.Login(TestEnv.AdminUser, TestEnv.AdminPassword));
			ToolStripItem mnuAdmin = null;
			foreach (ToolStripItem top in Globals.mainForm.MainMenuStrip.Items)
				mnuAdmin = mnuAdmin ?? ((ToolStripMenuItem)top).DropDownItems["mnuAdministration"];
			Assert.True(mnuAdmin.Available);
			UsersGroupsDialog dlg = new UsersGroupsDialog();
			dlg.Show();
			return dlg;
		}

		private static void Check(CheckedListBox lst, string sItem)
		{
			// Items are matched by display text. An unknown text gives index -1, and
			// SetItemChecked then throws.
			lst.SetItemChecked(lst.Items.Cast<object>().Select(o => o.ToString()).ToList().IndexOf(sItem), true);
		}

		private static void SaveGroup(UsersGroupsDialog dlg, string sName)
		{
			// Tab 1 holds the group controls; unlike SaveUser, this helper also clicks save.
			Find<TabControl>(dlg, "tabMain").SelectedIndex = 1;
			Find<Button>(dlg, "btnNewGroup").PerformClick();
			Find<TextBox>(dlg, "txtGroupName").Text = sName;
			Find<Button>(dlg, "btnSaveGroup").PerformClick();
		}

		private static void SaveUser(UsersGroupsDialog dlg, string sName, string sPassword)
		{
			Find<TabControl>(dlg, "tabMain").SelectedIndex = 0;
			Find<Button>(dlg, "btnNewUser").PerformClick();
			Find<TextBox>(dlg, "txtUsername").Text = sName;
			// SaveUser does not save: the caller fills the remaining fields and clicks btnSaveUser
			// itself.
			Find<TextBox>(dlg, "txtPassword").Text = sPassword;
		}

		[Fact]
		public void NewUserWithContactAndGroupLogsIn()
		{
			long lCoID;
			UsersGroupsDialog dlg = OpenDialog();
			try
			{
				SaveGroup(dlg, "Sales");
				Assert.Contains("Sales", Find<ListBox>(dlg, "lstGroups").Items.Cast<object>().Select(o => o.ToString()));

				SaveUser(dlg, "jane", "secret");
				Find<TextBox>(dlg, "txtFirstName").Text = "Jane";
				Find<TextBox>(dlg, "txtLastName").Text = "Dow";
				Check(Find<CheckedListBox>(dlg, "lstPermissions"), "PROCESS_VIEW");
				Check(Find<CheckedListBox>(dlg, "lstUserGroups"), "Sales");
				Find<Button>(dlg, "btnSaveUser").PerformClick();
				Assert.Equal("jane", Find<ListBox>(dlg, "lstUsers").SelectedItem.ToString());
				// The contact id taken after the first save is compared after the rename, to show
				// that the same contact is kept.
				lCoID = CacheDAO.GetUserByID(UsersGroupsDAO.GetUserID("jane")).usCoID.Value;
				// renamed: she keeps her contact, under the new name
				Find<TextBox>(dlg, "txtLastName").Text = "Doe";
				Find<Button>(dlg, "btnSaveUser").PerformClick();
			}
			finally
			{
				dlg.Dispose();
			}

			// the user, its contact (a person of the own company) and its group, as the workers list and the login see them
			User us = CacheDAO.GetUserByID(UsersGroupsDAO.GetUserID("jane"));
			// The permissions hold exactly the value of the one ticked flag.
			Assert.Equal((long)PermissionTypes.PROCESS_VIEW, us.usPermissions);
			Assert.Equal(lCoID, us.usCoID);
			Contact co = (Contact)BaseDAO.GetDataByID(typeof(Contact), us.usCoID.Value);
			Assert.Equal("Jane Doe", co.ToString());
			// Saving the user created a contact placed under the own company.
			Assert.Equal("Own company", co.parentContact.coCompanyName);
			Assert.Equal(new[] { "Sales" }, CacheDAO.GetUserGroups(us.usID).Cast<Group>().Select(g => g.grGroup).ToArray());
			Assert.NotNull(CacheDAO.GetUserByID(UsersGroupsDAO.GetUserID(TestEnv.AdminUser)).usCoID);
			try
			{
				// The upper-case "Jane" logs in the user saved as "jane".
				Assert.Null(LoginDialog.Login("Jane", "secret"));
				Assert.Equal(us.usID, Globals.loggedUserID);
			}
			finally
			{
				Assert.Null(LoginDialog.Login(TestEnv.AdminUser, TestEnv.AdminPassword));
			}
		}

		[Fact]
		public void OwnPasswordIsChangedAndAMismatchRefused()
		{
			UsersGroupsDialog dlg = OpenDialog();
			SaveUser(dlg, "max", "old");
			Find<Button>(dlg, "btnSaveUser").PerformClick();
			dlg.Dispose();
			try
			{
				Assert.Null(LoginDialog.Login("max", "old"));
				using (ChangePasswordDialog dlgPassword = new ChangePasswordDialog())
				{
					dlgPassword.Show();
					Find<TextBox>(dlgPassword, "txtPassword").Text = "new";
					Find<TextBox>(dlgPassword, "txtConfirm").Text = "neu";
					dlgPassword.AcceptButton.PerformClick();
					// A mismatch shows a message box and leaves DialogResult at None, so the
					// dialog stays open for a second try.
					Assert.True(TestEnv.WasShown(LangUtils.GetResString("passwordNotMatching")));
					Assert.Equal(DialogResult.None, dlgPassword.DialogResult);
					Find<TextBox>(dlgPassword, "txtConfirm").Text = "new";
					dlgPassword.AcceptButton.PerformClick();
					Assert.Equal(DialogResult.OK, dlgPassword.DialogResult);
				}
				// The old password is now refused: Login returns an error key instead of null.
				Assert.NotNull(LoginDialog.Login("max", "old"));
				Assert.Null(LoginDialog.Login("max", "new"));
			}
			finally
			{
				Assert.Null(LoginDialog.Login(TestEnv.AdminUser, TestEnv.AdminPassword));
			}
		}

		[Fact]
		public void MistakesAndGroupInUseAreRefused()
		{
			UsersGroupsDialog dlg = OpenDialog();
			try
			{
				SaveUser(dlg, " ", "x");
				Find<Button>(dlg, "btnSaveUser").PerformClick();
				Assert.True(TestEnv.WasShown(LangUtils.GetResString("usernameMandatory")));
				SaveUser(dlg, "ADMIN", "x");
				Find<Button>(dlg, "btnSaveUser").PerformClick();
				// The duplicate check ignores case, so "ADMIN" clashes with the existing "admin".
				Assert.True(TestEnv.WasShown(LangUtils.GetResString("usernameDuplicate")));
				// Exactly one user is blank or admin, namely the existing administrator, so
				// neither refused save added an entry.
				Assert.Single(Find<ListBox>(dlg, "lstUsers").Items.Cast<User>(), u => u.usUsername.Trim().Length == 0 || u.usUsername.ToLower() == "admin");

				SaveGroup(dlg, "");
				Assert.True(TestEnv.WasShown(LangUtils.GetResString("groupNameMandatory")));
				// The lower-case name still clashes with the existing Administrators group.
				SaveGroup(dlg, "administrators");
				Assert.True(TestEnv.WasShown(LangUtils.GetResString("groupNameDuplicate")));

				// the administrators' group has the admin as member
				ListBox lstGroups = Find<ListBox>(dlg, "lstGroups");
				// First throws if no group has this exact name.
				lstGroups.SelectedItem = lstGroups.Items.Cast<Group>().First(g => g.grGroup == "Administrators");
				Find<Button>(dlg, "btnDeleteGroup").PerformClick();
				Assert.True(TestEnv.WasShown(LangUtils.GetResString("groupInUsage")));
				// After the refused delete the group is still listed exactly once, and the refused
				// saves added no blank or duplicate group.
				Assert.Single(lstGroups.Items.Cast<Group>(), g => g.grGroup.Length == 0 || g.grGroup.ToLower() == "administrators");
			}
			finally
			{
				dlg.Dispose();
			}
		}
	}
}
