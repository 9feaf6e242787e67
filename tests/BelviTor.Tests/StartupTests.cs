using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Xunit;

using belvitor.db;
using belvitor.gui.db.config;
using belvitor.gui.main;
using belvitor.gui.tools;

namespace belvitor.tests
{
	[Collection("BelviTor")]
	public class StartupTests
	{
		[Fact]
		public void StartupCreatesDatabasesAndLogsInTheAdministrator()
		{
			TestEnv.StartDb();

			DbAdminInfo dbaInfo = new DbAdminInfo();
			dbaInfo.dbaUserName = "SYSDBA";
			dbaInfo.dbaPassword = "masterkey";
			Assert.True(DbAdminUtils.IsDatabaseExists(TestEnv.DbInfo, dbaInfo, TestEnv.DbInfo.dbDmsData));
			Assert.True(DbAdminUtils.IsDatabaseExists(TestEnv.DbInfo, dbaInfo, TestEnv.DbInfo.dbDmsRepo));
			Assert.True(Globals.loggedUserID > 0);
			Assert.NotNull(Globals.userHost);
			Assert.StartsWith("BelviTor 1.8.", Globals.mainForm.Text);

			long lUserID = Globals.loggedUserID;
			Assert.Equal("loginFailed", LoginDialog.Login(TestEnv.AdminUser, "wrong"));
			Assert.Equal("usernameMandatory", LoginDialog.Login(" ", "x"));
			Assert.Null(LoginDialog.Login(TestEnv.AdminUser.ToUpper(), TestEnv.AdminPassword));
			Assert.Equal(lUserID, Globals.loggedUserID);
		}

		[Fact]
		public void EachMainMenuEntryOpensItsScreenOnce()
		{
			TestEnv.StartDb();
			List<ToolStripMenuItem> items = new List<ToolStripMenuItem>();
			foreach (ToolStripMenuItem top in Globals.mainForm.MainMenuStrip.Items)
				foreach (ToolStripItem item in top.DropDownItems)
					if (item.Tag is ObjTypes)
						items.Add((ToolStripMenuItem)item);
			Assert.Equal(14, items.Count);

			foreach (ToolStripMenuItem item in items)
			{
				ObjTypes objType = (ObjTypes)item.Tag;
				item.PerformClick();
				Application.DoEvents();
				Form frm = Globals.mainForm.GetChildForm(objType, 0);
				Assert.True(frm != null, "no screen for " + objType + ": " + string.Join("; ", TestEnv.Messages));
				int iChildren = Globals.mainForm.MdiChildren.Length;

				item.PerformClick();
				Application.DoEvents();
				Assert.Same(frm, Globals.mainForm.GetChildForm(objType, 0));
				Assert.Equal(iChildren, Globals.mainForm.MdiChildren.Length);
			}
		}

		[Fact]
		public void LicenceCheckRefusesWithoutLicenceFile()
		{
			TestEnv.StartDb();
			bool bManager = false;
			Assert.False(LicenceMailTests.CheckLicenceWithManager(delegate { bManager = true; }));
			Assert.True(bManager, "the licence manager did not open");
			for (int i = 0; i < 20 && !TestEnv.WasShown(LangUtils.GetResString("lmFirstUse")); i++)
				Application.DoEvents();
			Assert.True(TestEnv.WasShown(LangUtils.GetResString("lmFirstUse")));
		}
	}
}
