using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

using belvitor.db;
using belvitor.db.dao;
using belvitor.db.model;
using belvitor.db.repo;
using belvitor.gui.components;
using belvitor.gui.documents;
using belvitor.gui.ds.processes;
using belvitor.gui.main;
using belvitor.gui.settings;
using belvitor.gui.tools;

namespace belvitor.tests
{
	[Collection("BelviTor")]
	public class AdministrationTests
	{
		#region helpers
		private static T F<T>(object o, string sField)
		{
			return (T)o.GetType().GetField(sField, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
		}

		private static Process NewProcess(string sName)
		{
			TestEnv.StartDb();
			TreeView tv = new TreeView();
			TreeUtils.BuildCategoriesTree(tv, null, null);
			return ProcessesDS.CreateProcess(tv.Nodes[0].Tag, sName + DateTime.Now.Ticks, true);
		}

		private static void Clear()
		{
			lock (TestEnv.Messages) { TestEnv.Messages.Clear(); }
		}
		#endregion

		[Fact]
		public void DeletedDocumentComesBackWithItsRelationAndPageAndAPurgedOneIsGone()
		{
			Process proc = NewProcess("deleted");
			ProcessDocumentsDS ds = new ProcessDocumentsDS(proc);
			string sFile = Path.Combine(TestEnv.NewTempDir("deleted"), "a.txt");
			File.WriteAllText(sFile, "page");
			DocumentCategory dc = (DocumentCategory)CacheDAO.GetValidDocCategories()[0];
			Document docBack = DocumentsListPanel.ImportDocument(proc, sFile, dc, false, "Back" + proc.prID);
			Document docGone = DocumentsListPanel.ImportDocument(proc, sFile, dc, false, "Gone" + proc.prID);
			ds.DeleteData(docBack);
			ds.DeleteData(docGone);
			Assert.Equal(0, DocumentDAO.GetDocPagesNumber(docBack.docID));

			using (DeletedItemsDialog dlg = new DeletedItemsDialog())
			{
				dlg.Show();
				ListView lv = F<ListView>(dlg, "lvItems");
				ListViewItem item = lv.Items.Cast<ListViewItem>().First(i => i.Text == docBack.docSubject);
				Assert.Equal(proc.ToString(), item.SubItems[3].Text);
				item.Selected = true;
				F<Button>(dlg, "btnUndelete").PerformClick();
				Assert.DoesNotContain(lv.Items.Cast<ListViewItem>(), i => i.Text == docBack.docSubject);
				Assert.Contains(docBack.docID, ds.GetDataList(false).Cast<Document>().Select(d => d.docID));
				Assert.Equal(1, DocumentDAO.GetDocPagesNumber(docBack.docID));

				lv.Items.Cast<ListViewItem>().First(i => i.Text == docGone.docSubject).Selected = true;
				dlg.PurgeSelected();
				Assert.Null(BaseDAO.GetDataByID(typeof(Document), docGone.docID));
				Assert.Empty(RepoHelperDAO.GetDocPages(docGone.docID, true, true));
				Assert.DoesNotContain(lv.Items.Cast<ListViewItem>(), i => i.Text == docGone.docSubject);
			}
		}

		[Fact]
		public void DbAdminDialogBacksUpAndRestoresDmsDataAndSaysWhenTheBackupIsMissing()
		{
			TestEnv.StartDb();
			string sBackup = Path.Combine(DbAdminUtils.GetDatabaseDir(TestEnv.DbInfo.dbDmsData, TestEnv.DbInfo.dbInSharedDir), TestEnv.DbInfo.dbDmsData + ".fbk");
			string sRepoBackup = Path.Combine(DbAdminUtils.GetDatabaseDir(TestEnv.DbInfo.dbDmsRepo, TestEnv.DbInfo.dbInSharedDir), TestEnv.DbInfo.dbDmsRepo + ".fbk");
			File.Delete(sBackup);
			File.Delete(sRepoBackup);
			using (DbAdminDialog dlg = new DbAdminDialog())
			{
				dlg.Show();
				Clear();
				F<Button>(dlg, "btnBackup").PerformClick();
				Assert.True(TestEnv.WasShown(LangUtils.GetResString("dbaUserMandatory")));
				Assert.False(File.Exists(sBackup));

				F<TextBox>(dlg, "txtDbaUser").Text = "SYSDBA";
				F<TextBox>(dlg, "txtDbaPassword").Text = "masterkey";
				F<Button>(dlg, "btnBackup").PerformClick();
				Assert.True(File.Exists(sBackup));
				Assert.True(TestEnv.WasShown(LangUtils.GetResString("dbOpSuccess")));

				Clear();
				F<Button>(dlg, "btnRestore").PerformClick();
				Assert.True(TestEnv.WasShown(LangUtils.GetResString("dbOpSuccess")), string.Join("; ", TestEnv.Messages));
				Assert.NotEmpty(BaseDAO.GetDataList("from ProcessStatus", null, null));

				F<ComboBox>(dlg, "cmbDatabase").SelectedIndex = 1;
				F<Button>(dlg, "btnRestore").PerformClick();
				Assert.True(TestEnv.WasShown(LangUtils.GetResString("dbBackupNotFound")));
			}
		}

		[Fact]
		public void DbAdminDialogRunsTheChosenUpdaterFile()
		{
			TestEnv.StartDb();
			string sDir = TestEnv.NewTempDir("dbaupd");
			string sSetting = "custUpd" + DateTime.Now.Ticks;
			string sCode = "using belvitor.gui.custom.updater; using System.Collections.Generic;\n" +
				"public class Upd : BaseSingleUpdate { public override string GetSingleUpdateName() { return \"one\"; }\n" +
				" public override void RunSingleUpdate(NHibernate.ISession d, NHibernate.ISession r) { d.CreateSQLQuery(\"insert into SHAREDSETTINGS " +
				"(ssID, ssValid, ssSetting, ssValue, ssType) values (gen_id(HIBERNATE_SEQUENCE, 1), 1, '" + sSetting + "', 'done', 't')\").ExecuteUpdate(); } }\n" +
				"public class Cust : BaseCustomUpdater { public override string GetUpdaterName() { return \"Customer\"; }\n" +
				" public override List<ISingleUpdate> GetUpdatesList() { return new List<ISingleUpdate> { new Upd() }; } }\n";
			System.CodeDom.Compiler.CompilerParameters cp = new System.CodeDom.Compiler.CompilerParameters(new string[] { "System.dll",
				typeof(belvitor.gui.custom.updater.ICustomUpdater).Assembly.Location, typeof(NHibernate.ISession).Assembly.Location },
				Path.Combine(sDir, "Upd.dll"));
			Assert.False(new Microsoft.CSharp.CSharpCodeProvider().CompileAssemblyFromSource(cp, sCode).Errors.HasErrors);

			using (DbAdminDialog dlg = new DbAdminDialog())
			{
				dlg.Show();
				TextBox txtUpdater = F<TextBox>(dlg, "txtUpdater");
				Button btnRun = F<Button>(dlg, "btnRunUpdater");
				txtUpdater.Text = Path.Combine(sDir, "missing.dll");
				btnRun.PerformClick();
				Assert.True(TestEnv.WasShown("File not found: " + txtUpdater.Text));
				txtUpdater.Text = typeof(Uri).Assembly.Location;
				btnRun.PerformClick();
				Assert.True(TestEnv.WasShown("No custom updater in: " + txtUpdater.Text));

				Clear();
				txtUpdater.Text = cp.OutputAssembly;
				btnRun.PerformClick();
				Assert.True(TestEnv.WasShown(LangUtils.GetResString("updaterFinished")), string.Join("; ", TestEnv.Messages));
				Assert.Equal("done", SharedSettings.GetSharedSettingDirect(sSetting, null));
			}
		}

		[Fact]
		public void OptionsSetTheStartScreenTheProxyAndForAnAdministratorTheCompanyWideSettings()
		{
			TestEnv.StartDb();
			long lAdminID = Globals.loggedUserID;
			Globals.loggedUserID = -1;	// a user without rights
			using (OptionsDialog dlg = new OptionsDialog())
			{
				dlg.Show();
				Assert.False(F<GroupBox>(dlg, "grpShared").Enabled);
				F<CheckBox>(dlg, "chkShowDocumentParents").Checked = true;
				F<Button>(dlg, "btnOK").PerformClick();
			}
			Globals.loggedUserID = lAdminID;
			Assert.False(SharedSettings.GetSharedSettingBool("showDocumentParents", false));

			using (OptionsDialog dlg = new OptionsDialog())
			{
				dlg.Show();
				Assert.True(F<GroupBox>(dlg, "grpShared").Enabled);
				ComboBox cmbStartup = F<ComboBox>(dlg, "cmbStartup");
				cmbStartup.SelectedIndex = cmbStartup.FindStringExact(LangUtils.GetResString("stupContacts"));
				F<TextBox>(dlg, "txtProxy").Text = "http://127.0.0.1:3128/";
				F<CheckBox>(dlg, "chkShowDocumentParents").Checked = true;
				F<Button>(dlg, "btnOK").PerformClick();
			}
			try
			{
				Assert.Equal(StartupType.STUP_CONTACTS, AppSettings.StartupScreen);
				Assert.Equal("http://127.0.0.1:3128/", AppSettings.HttpProxyUri);
				Assert.True(SharedSettings.GetSharedSettingBool("showDocumentParents", false));
				using (OptionsDialog dlg = new OptionsDialog())
					Assert.Equal(LangUtils.GetResString("stupContacts"), F<ComboBox>(dlg, "cmbStartup").Text);
				typeof(MainForm).GetMethod("ShowStartupScreen", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Globals.mainForm, null);
				Assert.NotNull(Globals.mainForm.GetChildForm(ObjTypes.CONTACTS, 0));
			}
			finally
			{
				SharedSettings.SetSharedSettingBool("showDocumentParents", false);
				AppSettings.HttpProxyUri = string.Empty;
				AppSettings.StartupScreen = StartupType.STUP_PROCESSES;
			}
		}

		[Fact]
		public void LookupListsRefuseEmptyDuplicateAndInUseEntriesAndRefreshTheCache()
		{
			NewProcess("lookup");
			using (SettingListsDialog dlg = new SettingListsDialog())
			{
				dlg.Show();
				ComboBox cmbList = F<ComboBox>(dlg, "cmbList");
				ListBox lstEntries = F<ListBox>(dlg, "lstEntries");
				cmbList.SelectedIndex = cmbList.FindStringExact(LangUtils.GetResString("settingDocCatTitle"));
				// Add asks the name in an InputBox: each name is typed into it and refused on OK, then the box is cancelled
				string[][] aCases = new[] { new[] { " ", "settingNameEmpty" }, new[] { "document", "settingNameDuplicate" } };
				bool[] abRefused = new bool[aCases.Length];
				string[] asMessage = new string[aCases.Length];
				Exception exTick = null;
				Timer tmr = new Timer();
				tmr.Interval = 100;
				tmr.Tick += delegate
				{
					InputBox box = Application.OpenForms.OfType<InputBox>().FirstOrDefault();
					if (box == null)
						return;
					tmr.Stop();
					try
					{
						for (int i = 0; i < aCases.Length; i++)
						{
							F<TextBox>(box, "txtInput").Text = aCases[i][0];
							F<Button>(box, "btnOK").PerformClick();
							abRefused[i] = box.DialogResult == DialogResult.None;
							asMessage[i] = F<Label>(box, "lblError").Text;
						}
					}
					catch (Exception ex)
					{
						exTick = ex;
					}
					finally
					{
						box.DialogResult = DialogResult.Cancel;
					}
				};
				tmr.Start();
				F<Button>(dlg, "btnAdd").PerformClick();
				tmr.Dispose();
				if (exTick != null)
					throw exTick;
				for (int i = 0; i < aCases.Length; i++)
				{
					Assert.True(abRefused[i]);
					Assert.Equal(LangUtils.GetResString(aCases[i][1]), asMessage[i]);
				}

				string sName = "Offer" + DateTime.Now.Ticks;
				dlg.SaveEntry(null, sName);
				Assert.NotNull(CacheDAO.GetDocCategory(sName));
				dlg.SaveEntry(lstEntries.SelectedItem, sName + "b");
				Assert.Null(CacheDAO.GetDocCategory(sName));
				Assert.Equal(sName + "b", lstEntries.Text);
				dlg.DeleteEntry(lstEntries.SelectedItem);
				Assert.Null(CacheDAO.GetDocCategory(sName + "b"));
				Assert.Equal(-1, lstEntries.FindStringExact(sName + "b"));

				cmbList.SelectedIndex = cmbList.FindStringExact(LangUtils.GetResString("settingProcessStatusTitle"));
				lstEntries.SelectedIndex = lstEntries.FindStringExact(CacheDAO.GetProcStatusStarted().psStatus);
				F<Button>(dlg, "btnDelete").PerformClick();
				Assert.True(TestEnv.WasShown(LangUtils.GetResString("settingInUse")));
				Assert.NotNull(CacheDAO.GetProcStatusStarted());
			}
		}
	}
}
