/*
 * Drives the reports window as a user would: it picks a report by its display text, ticks filter
 * entries, then builds the report window and reads one grid column as strings. The single test
 * first saves its own contact categories, contacts, and a process with workers and steps. It then
 * checks four reports against those rows. It relies on TestEnv.StartDb for the shared database and
 * the main window.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

using CrystalDecisions.Windows.Forms;

using belvitor.db.dao;
using belvitor.db.model;
using belvitor.gui.ds.processes;
using belvitor.gui.processes;
using belvitor.gui.reports;
using belvitor.gui.reports.providers;
using belvitor.gui.tools;

namespace belvitor.tests
{
	[Collection("BelviTor")]
	public class ReportsTests
	{
		// the reports window with the report chosen, as the user leaves it
		private static ReportsForm OpenReport(string sReport)
		{
			ReportsForm frm = new ReportsForm();
			frm.Show();
			ListBox lstReports = (ListBox)frm.Controls.Find("lstReports", true)[0];
			// Single throws when no entry, or more than one, has this text, so a renamed report
			// fails here instead of another report running.
			lstReports.SelectedItem = lstReports.Items.Cast<object>().Single(o => o.ToString() == sReport);
			return frm;
		}

		// runs the chosen report: the rows the report engine shows, one column's values
		private static string[] Run(ReportsForm frm, string sColumn)
		{
			// The provider is the list's current selection, so OpenReport and any Check calls must
			// come first. The window is disposed after reading, so each Run builds the report
			// anew.
			using (Form frmReport = frm.CreateReportWindow((ReportProvider)((ListBox)frm.Controls.Find("lstReports", true)[0]).SelectedItem))
			{
				frmReport.Show();
				DataGridView grid = frmReport.Controls.OfType<CrystalReportViewer>().Single().Controls.OfType<DataGridView>().Single();
				// Cells are looked up by column name and cast to string; a column name the grid
				// lacks throws.
				return grid.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[sColumn].Value).ToArray();
			}
		}

		private static void Check(ReportsForm frm, string sList, object item)
		{
			CheckedListBox lst = (CheckedListBox)frm.Controls.Find(sList, true)[0];
			// IndexOf gives -1 for an item the list does not hold, and SetItemChecked then throws,
			// so the passed entity must equal one of the list's items.
			lst.SetItemChecked(lst.Items.IndexOf(item), true);
		}

		private static ContactCategory NewContactCategory(string sName, params string[] asContacts)
		{
			ContactCategory cc = new ContactCategory();
			// The tick count keeps each category name distinct, while the prefix keeps A, B and C
			// in name order.
			cc.ccCategory = sName + DateTime.Now.Ticks;
			cc.ccValid = true;
			BaseDAO.SaveData(cc);
			foreach (string sContact in asContacts)
			{
				Contact co = new Contact();
				co.coValid = true;
				co.coFirstName = sContact;
				// Every contact shares this last name, so the Name column reads e.g. "Zora
				// Report".
				co.coLastName = "Report";
				co.contactCategory = cc;
				BaseDAO.SaveData(co);
			}
			return cc;
		}

		[Fact]
		public void ContactsByCategoryProcessHistoryWhatIsFinishedAndProcessesByCategoryShowTheirRows()
		{
			TestEnv.StartDb();
			Globals.loggedUserID = UsersGroupsDAO.GetUserID(TestEnv.AdminUser);

			// contacts: the chosen categories only, by category name first, then by contact name
			ContactCategory ccA = NewContactCategory("A report ", "Zora");
			ContactCategory ccB = NewContactCategory("B report ", "Anna", "Bert");
			NewContactCategory("C report ", "Carl");
			ReportsForm frm = OpenReport("Contacts by category");
			Check(frm, "lstCategories", ccB);
			Check(frm, "lstCategories", ccA);
			// Zora comes first although B was ticked first and Anna sorts before Zora, because
			// rows group by category name, A before B. Carl is absent because C is not ticked.
			Assert.Equal(new[] { "Zora Report", "Anna Report", "Bert Report" }, Run(frm, "Name"));
			frm.Dispose();

			// process history: the steps of the chosen process of the chosen status, by step number
			Process pr;
			using (TreeView tv = new TreeView())
			{
				TreeUtils.BuildCategoriesTree(tv, null, null);
				pr = ProcessesDS.CreateProcess((Category)tv.Nodes[0].Tag, "Inventory", true);
			}
			SingleProcessForm frmProc = new SingleProcessForm(pr);
			frmProc.RefreshForm();
			long lCoID = CacheDAO.GetUserByID(Globals.loggedUserID).usCoID.Value;
			frmProc.SetWorker(lCoID, true);
			Contact coOther = new Contact();
			coOther.coValid = true;
			coOther.coFirstName = "Other";
			coOther.coLastName = "Worker";
			coOther.contactType = CacheDAO.GetPersonalContactType();
			BaseDAO.SaveData(coOther);
			// There are two workers, the administrator's contact and a separate person, so What is
			// finished can show that only the ticked worker appears.
			frmProc.SetWorker(coOther.coID, true);
			ProcessStatus psFinished = (ProcessStatus)CacheDAO.GetProcStatusesList(ProcStatusState.FINISHED)[0];
			foreach (string sStep in new[] { "Count", "Compare", "Book" })
			{
				// Each step is added under the process itself. The expected "1. Count" and "3.
				// Book" show them numbered in the order added, and Compare is left unfinished.
				frmProc.SelectedProcStep = pr;
				Process step = frmProc.AddStep(sStep);
				frmProc.SelectedProcStep = step;
				if (sStep != "Compare")
					frmProc.SetProcessStatus(psFinished, false);
			}
			frmProc.Dispose();
			frm = OpenReport("Processes history");
			// The empty result is checked before cmbProcess is set.
			Assert.Empty(Run(frm, "Process"));		// no process chosen: an empty table
			((ComboBox)frm.Controls.Find("cmbProcess", true)[0]).SelectedItem = pr;
			Check(frm, "lstStatuses", psFinished);
			// Only the two finished steps pass the status filter; step 2, Compare, drops out.
			Assert.Equal(new[] { "1. Count", "3. Book" }, Run(frm, "Process"));
			frm.Dispose();

			// what is finished, no process chosen, a worker chosen: the process of the finished steps, with the chosen worker only
			frm = OpenReport("What is finished");
			Check(frm, "lstWorkers", CacheDAO.GetUserByID(Globals.loggedUserID));
			// When the process has no row, IndexOf gives -1 and the indexing below throws, failing
			// the test.
			int iRow = Array.IndexOf(Run(frm, "Process"), pr.ToString());
			Assert.Equal(ContactsDAO.GetContactBaseInfo(lCoID), Run(frm, "Workers")[iRow]);
			frm.Dispose();

			// processes by category: the last finished step
			frm = OpenReport("Processes by category");
			iRow = Array.IndexOf(Run(frm, "Process"), pr.ToString());
			// The last finished step is 3. Book, even though step 2 is unfinished. Each Run
			// rebuilds the report, so the row found in the first call must hold the same place in
			// the second.
			Assert.Equal("3. Book", Run(frm, "Last finished step")[iRow]);
			frm.Dispose();
		}
	}
}
