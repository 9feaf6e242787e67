/*
 * Drives the process, workflow, messaging, file-transfer, search and notes features end to end
 * against the test database. It works through real WinForms screens and the data-access classes in
 * the same way the application's own screens call them. Each test calls Start first, which opens
 * the database and makes the administrator the logged user in the shared static
 * Globals.loggedUserID. Tests that act as another user switch that static and put the
 * administrator back in a finally block. Assertions mostly reload from the DAOs, so they check
 * what reached the database rather than what a form holds. Private controls and handlers are
 * reached by reflection, and Application.DoEvents is pumped while timers or worker threads run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

using belvitor.db.dao;
using belvitor.db.model;
using belvitor.gui.ds.categories;
using belvitor.gui.ds.contacts;
using belvitor.gui.ds.docs;
using belvitor.gui.ds.processes;
using belvitor.gui.ds.workflows;
using belvitor.gui.messages;
using belvitor.gui.notes;
using belvitor.gui.processes;
using belvitor.gui.search;
using belvitor.gui.settings;
using belvitor.gui.sockets;
using belvitor.gui.tools;
using belvitor.gui.tracker;
using belvitor.gui.workflows;

namespace belvitor.tests
{
	/// <summary>
	/// The tests share the static logged user, the cached admin ID and the file server. Placing
	/// them in one xUnit collection keeps them from running in parallel with each other.
	/// </summary>
	[Collection("BelviTor")]
	public class ProcessesMessagesTests
	{
		#region helpers
		/// <summary>
		/// Cached ID of the administrator. A value of 0 means it has not been looked up yet, so the
		/// lookup runs once per test run.
		/// </summary>
		private static long lAdminID = 0;

		/// <summary>
		/// The database has to be started before the user lookup can run. The logged user is reset
		/// on every call, so each test begins as the administrator whatever an earlier test left
		/// behind.
		/// </summary>
		private static void Start()
		{
			TestEnv.StartDb();
			if (lAdminID == 0)
				lAdminID = UsersGroupsDAO.GetUserID(TestEnv.AdminUser);
			Globals.loggedUserID = lAdminID;
		}

		/// <summary>
		/// Builds the categories tree into a throwaway TreeView and returns the Tag of its first
		/// top-level node. The tree needs at least one node, or the indexer throws. The Tag is read
		/// before the using block disposes the view.
		/// </summary>
		private static Category RootCategory()
		{
			using (TreeView tv = new TreeView())
			{
				TreeUtils.BuildCategoriesTree(tv, null, null);
				return (Category)tv.Nodes[0].Tag;
			}
		}

		// a user with its own contact who takes alerts
		private static User NewUser(string sName)
		{
			// The contact is saved first so that it has a coID, which the user then points to
			// through usCoID.
			Contact co = new Contact();
			co.coValid = true;
			co.coFirstName = sName;
			co.coLastName = "Tester";
			BaseDAO.SaveData(co);
			User us = new User();
			// The Ticks suffix keeps user names distinct across tests and runs, for example
			// "walter" followed by the current tick count.
			us.usUsername = sName.ToLower() + DateTime.Now.Ticks;
			us.usPassword = "x";
			us.usFirstName = sName;
			us.usLastName = "Tester";
			// The new user gets the administrator's permissions, so screens act for this user
			// without being refused. The viewer test later narrows them on purpose.
			us.usPermissions = CacheDAO.GetUserByID(lAdminID).usPermissions;
			us.usCoID = co.coID;
			us.usAllowAlerts = true;
			us.usValid = true;
			BaseDAO.SaveData(us);
			// Reloads the user cache so that CacheDAO lookups and alerts see the user just saved.
			CacheDAO.InitCaches(CacheLoadType.USERS);
			return us;
		}

		private static ProcessStatus Status(ProcStatusState state)
		{
			// Takes the first cached status of the given state. If the cache holds no status in
			// that state, the indexer throws.
			return (ProcessStatus)CacheDAO.GetProcStatusesList(state)[0];
		}

		private static List<UserMessage> Active(long lUsID, MessageType type)
		{
			// Active messages come back untyped and msgType is stored as an int, so the enum is
			// cast to compare.
			return MessagesDAO.GetActiveUserMessages(lUsID).Cast<UserMessage>().Where(m => m.msgType == (int)type).ToList();
		}

		private static int HistoryCount(Process root, ProcChangeType pct)
		{
			// The counts asserted below include the steps' entries when read from the root. For
			// example, finishing a root with two steps gives three PCT_FINISHED entries.
			return ProcessesDAO.GetProcessHistory(root, true).Cast<ProcessHistory>().Count(h => h.phChangeType == (int)pct);
		}
		#endregion

		[Fact]
		public void WorkflowWithStepsStartsAProcessWithItsStepsAndGroups()
		{
			Start();
			Category cat = RootCategory();
			// as the workflows screen's "new workflow": the dialog gives the unsaved workflow, the screen saves it
			NewWorkflowDialog dlgNew = new NewWorkflowDialog(cat);
			dlgNew.Show();
			// The description is typed into the first TextBox found on the dialog.
			dlgNew.Controls.OfType<TextBox>().First().Text = "Order handling";
			((Button)dlgNew.AcceptButton).PerformClick();
			Workflow wf = (Workflow)dlgNew.DataObj;
			new WorkflowsDS(cat).SaveData(wf);
			// Groups are created after the save, because they need the wfID that the save assigns.
			dlgNew.CreateWorkflowGroups(wf);
			dlgNew.Dispose();
			// The administrator's first group is added only if the workflow lacks it. That way the
			// later check that every copied step carries this group holds either way.
			long lGrID = ((Group)CacheDAO.GetUserGroups(lAdminID)[0]).grID;
			if (!WorkflowsDAO.GetValidWorkflowGroups(wf.wfID).Contains(lGrID))
				WorkflowsDS.AddWorkflowGroup(wf.wfID, lGrID, true);

			SingleWorkflowForm frmWf = new SingleWorkflowForm(wf);
			frmWf.RefreshForm();
			Workflow wsCheck = frmWf.AddStep("Check order");
			// AddStep inserts below the selected step, and the step just added becomes the
			// selection.
			frmWf.AddStep("Check stock");			// under "Check order", the selected step
			// Selecting the workflow itself returns to the root, so "Ship" becomes the second
			// direct step rather than a child of "Check stock".
			frmWf.SelectedProcStep = wf;
			frmWf.AddStep("Ship");
			// The count covers all three step nodes, nested ones included, while GetDirectSteps
			// returns only the two top-level steps, numbered 1 and 2.
			Assert.Equal(3, frmWf.StepNodesCount);
			frmWf.Dispose();
			ArrayList alDirect = WorkflowsDAO.GetDirectSteps(wf.wfID);
			Assert.Equal(new[] { "Check order", "Ship" }, alDirect.Cast<Workflow>().Select(w => w.wfWorkflowDesc).ToArray());
			Assert.Equal(new[] { 1, 2 }, alDirect.Cast<Workflow>().Select(w => w.wfStepNo).ToArray());

			// as the workflows screen does it: groups reloaded, description asked before the worker runs
			Workflow wfTempl = (Workflow)BaseDAO.GetDataByID(typeof(Workflow), wf.wfID);
			// The template is reread from the database and its group list refilled, because
			// CopyWorkflowToProcess gives the new process and its steps the groups found in
			// wfGrID.
			wfTempl.wfGrID = WorkflowsDAO.GetValidWorkflowGroups(wf.wfID);
			// The copy starts the root process. Its steps begin as NOT_STARTED, and the nesting of
			// "Check stock" under "Check order" is kept.
			Process pr = ProcessesDS.CopyWorkflowToProcess(wfTempl, cat, "Order 4711", null);

			Assert.Equal(wf.wfID, pr.prWfID);
			Assert.Equal("Order 4711", pr.prProcessDesc);
			Assert.Equal((int)ProcStatusState.STARTED, pr.status.psState);
			ArrayList alSteps = ProcessesDAO.GetProcSteps(pr.prID);
			Assert.Equal(3, alSteps.Count);
			Assert.All(alSteps.Cast<Process>(), s => Assert.Equal((int)ProcStatusState.NOT_STARTED, s.status.psState));
			Assert.All(alSteps.Cast<Process>(), s => Assert.Contains(lGrID, s.prGrID.Cast<long>()));
			Assert.Contains(lGrID, ProcessesDAO.GetValidProcessGroups(pr.prID).Cast<long>());
			Process prCheck = alSteps.Cast<Process>().Single(s => s.prProcessDesc == "Check order");
			Assert.Equal("Check stock", ((Process)ProcessesDAO.GetDirectSteps(prCheck.prID)[0]).prProcessDesc);
			Assert.Equal(3, HistoryCount(pr, ProcChangeType.PCT_CREATED));	// the root and its direct steps

			// the workflows screen and the workflow chooser read their layout from their resources
			WorkflowsForm frmWfs = new WorkflowsForm();
			frmWfs.Show();
			// The search is recursive, so the grid is found inside nested panels and splitters.
			TreeView tvCats = (TreeView)frmWfs.Controls.Find("treeCategories", true)[0];
			// Selecting the category node is what fills the workflows grid for that category.
			tvCats.SelectedNode = TreeUtils.FindTreeNode(tvCats.Nodes, cat);
			Assert.NotEmpty(((DataGridView)frmWfs.Controls.Find("gridProcesses", true)[0]).Rows.Cast<DataGridViewRow>());
			frmWfs.Dispose();
			SelectWorkflowDialog dlgSel = new SelectWorkflowDialog(cat);
			dlgSel.Show();
			// Lets any work queued while the dialog was shown run before its template list is
			// read.
			Application.DoEvents();
			Assert.Contains(((ListView)dlgSel.Controls.Find("lstTemplates", true)[0]).Items.Cast<ListViewItem>(), i => ((Workflow)i.Tag).wfID == wf.wfID);
			dlgSel.Dispose();

			ProcessesForm frmList = new ProcessesForm();
			frmList.RefreshForm();
			// Selecting the category fills the process list. The copy made above belongs to that
			// category, so the count is at least one.
			frmList.SelectCategory(cat);
			Assert.True(frmList.ProcessCount > 0);
			frmList.Dispose();
		}

		[Fact]
		public void StateCascadesToStepsWithHistoryAndAlerts()
		{
			Start();
			User worker = NewUser("Walter");
			Process pr = ProcessesDS.CreateProcess(RootCategory(), "Audit", true);
			SingleProcessForm frm = new SingleProcessForm(pr);
			frm.RefreshForm();
			Process step1 = frm.AddStep("Collect");
			frm.SelectedProcStep = pr;
			frm.AddStep("Report");
			frm.SelectedProcStep = pr;
			// The selection is set back to the root before the worker is assigned, because AddStep
			// left the last step selected.
			frm.SetWorker((long)worker.usCoID, true);

			frm.SelectedProcStep = pr;
			// With the second argument true, the status cascades from the root to both steps. Each
			// of them is finished, stamped with prFinishedOn and marked.
			frm.SetProcessStatus(Status(ProcStatusState.FINISHED), true);
			// The root is reread together with its steps, because the pr object in memory does not
			// reflect changes made through the form.
			foreach (Process p in ProcessesDAO.GetProcSteps(pr.prID).Cast<Process>().Concat(new[] { ProcessesDAO.GetProcessByID(pr.prID) }))
			{
				Assert.Equal((int)ProcStatusState.FINISHED, p.status.psState);
				Assert.NotNull(p.prFinishedOn);
				Assert.True(p.IsChecked);
			}
			// Three entries each, one for the root and one for each of the two steps.
			Assert.Equal(3, HistoryCount(pr, ProcChangeType.PCT_FINISHED));
			Assert.Equal(3, HistoryCount(pr, ProcChangeType.PCT_MARKED));
			Assert.True(frm.HistoryCount > 0);
			// The worker is told of the root's state change, and of the check on step1, as
			// separate message types.
			Assert.Contains(Active(worker.usID, MessageType.MSG_NOTIFY_PROC_STATE), m => m.msgPar1ID == pr.prID);
			Assert.Contains(Active(worker.usID, MessageType.MSG_NOTIFY_PROC_CHECK), m => m.msgPar1ID == step1.prID);

			// one step back to work: only that step, restored, no longer finished
			frm.SelectedProcStep = step1;
			// With the second argument false, only step1 changes. The root stays FINISHED and a
			// single PCT_RESTORED entry is written.
			frm.SetProcessStatus(Status(ProcStatusState.STARTED), false);
			Process stepNow = ProcessesDAO.GetProcessByID(step1.prID);
			Assert.Equal((int)ProcStatusState.STARTED, stepNow.status.psState);
			Assert.Null(stepNow.prFinishedOn);
			Assert.Equal((int)ProcStatusState.FINISHED, ProcessesDAO.GetProcessByID(pr.prID).status.psState);
			Assert.Equal(1, HistoryCount(pr, ProcChangeType.PCT_RESTORED));
			frm.Dispose();

			// only the unfinished step can take an appointment
			SelectActiveProcessDialog dlg = new SelectActiveProcessDialog();
			// The tree has to be filled before SelectProcess can find a node. It returns false for
			// the finished root and true for the started step.
			dlg.FillTree();
			Assert.True(dlg.SelectProcess(step1.prID));
			Assert.False(dlg.SelectProcess(pr.prID));
			// The OK handler is called directly with a null sender. SelectedProcess is then taken
			// from the selected node.
			dlg.btnOk_Click(null, EventArgs.Empty);
			Assert.Equal(step1.prID, dlg.SelectedProcess.prID);
			dlg.Dispose();
		}

		[Fact]
		public void AlertAppearsForAProcessAssignedToAUser()
		{
			Start();
			User worker = NewUser("Wilma");
			Process pr = ProcessesDS.CreateProcess(RootCategory(), "Pay invoice", true);
			// A due date of yesterday is what makes the process appear in the upcoming-processes
			// list below.
			pr.prDueDate = DateTime.Today.AddDays(-1);
			BaseDAO.SaveData(pr);
			SingleProcessForm frm = new SingleProcessForm(pr);
			frm.RefreshForm();
			Process step = frm.AddStep("Approve");
			// This applies to the new step, which AddStep left selected. A NOT_STARTED step then
			// raises no task alert when the worker is set.
			frm.SetProcessStatus(Status(ProcStatusState.NOT_STARTED), false);
			frm.SetWorker((long)worker.usCoID, true);		// the step: not running, no alert
			frm.SelectedProcStep = pr;
			frm.SetWorker((long)worker.usCoID, true);
			frm.Dispose();

			// The alert frames read messages for Globals.loggedUserID, so the test acts as the
			// worker until the finally block restores the administrator.
			Globals.loggedUserID = worker.usID;
			try
			{
				MessageAlertsFrame frmAlerts = new MessageAlertsFrame();
				frmAlerts.FillList();
				// Single requires exactly one task alert for the root. A duplicate alert would
				// throw here.
				UserMessage alert = frmAlerts.Alerts.Cast<UserMessage>().Single(m => m.msgType == (int)MessageType.MSG_NOTIFY_TASK && m.msgPar1ID == pr.prID);
				Assert.DoesNotContain(frmAlerts.Alerts.Cast<UserMessage>(), m => m.msgPar1ID == step.prID);
				// GetMessageLinkedObj resolves the alert's first parameter to the process it
				// points to.
				Assert.Equal(pr.prID, ((Process)MessageUtils.GetMessageLinkedObj(MessageType.MSG_NOTIFY_TASK, alert.msgPar1ID, alert.msgPar2ID)).prID);

				UpcomingProcessesFrame frmUp = new UpcomingProcessesFrame();
				frmUp.FillList();
				Assert.Contains(frmUp.Processes.Cast<Process>(), p => p.prID == pr.prID);

				// Accepting the alert takes it out of the active list, so refilling the frame no
				// longer shows it.
				MessageAlertsFrame.AcceptMessage(alert);
				frmAlerts.FillList();
				Assert.DoesNotContain(frmAlerts.Alerts.Cast<UserMessage>(), m => m.msgID == alert.msgID);
				frmAlerts.Dispose();
				frmUp.Dispose();
			}
			finally
			{
				Globals.loggedUserID = lAdminID;
			}
		}

		[Fact]
		public void TwoUsersExchangeMessagesAndSeeEachOtherOnline()
		{
			Start();
			User userA = CacheDAO.GetUserByID(lAdminID);
			User userB = NewUser("Bob");
			// CreateUserHost registers a host for whichever user is logged in, so the logged user
			// is switched around the second call to give each user a host.
			UserHost hostA = NetUtils.CreateUserHost();
			Globals.loggedUserID = userB.usID;
			UserHost hostB = NetUtils.CreateUserHost();
			Globals.loggedUserID = lAdminID;
			try
			{
				MessageContactsFrame frmUsers = new MessageContactsFrame();
				frmUsers.RefreshForm();
				// "user" is the state shown for a user with a registered host. Once the host is
				// deleted it turns to "user_off".
				Assert.Equal("user", frmUsers.GetUserState(userB.usID));
				UserMessage msgToB;
				using (ConversationFrame frmToB = new ConversationFrame(userB))
					msgToB = frmToB.SendMessage("{\\rtf1 Hello Bob}", "Hello Bob", null);

				// B's tracker reports the new message and who is online
				Globals.loggedUserID = userB.usID;
				// The tracker is given a shown form to work with.
				Form frmHost = new Form();
				frmHost.Show();
				TrackerController tracker = new TrackerController(frmHost);
				IList alNew = null, alOnline = null;
				bool bFinished = false;
				tracker.newMessagesAvailableHandler = delegate(object s, ListEventArgs e) { alNew = e.DataList; };
				tracker.updateOnlineUsersHandler = delegate(object s, ListEventArgs e) { alOnline = e.DataList; };
				tracker.trackerFinishedHandler = delegate { bFinished = true; };
				// A 200 ms polling interval lets the tracker report within the wait below. The
				// finally block puts 30000 back.
				TrackerThread.iInterval = 200;
				tracker.StartTracker();
				DateTime dtEnd = DateTime.Now.AddSeconds(30);
				// Pumps the message loop until both the new-message and the online-users events
				// have arrived, or until 30 seconds pass.
				while ((alNew == null || alOnline == null) && DateTime.Now < dtEnd)
					Application.DoEvents();
				tracker.StopTracker();
				// After the stop, the loop waits up to ten more seconds for the thread to end and
				// the finished handler to run.
				while ((tracker.IsTrackerAlive() || !bFinished) && DateTime.Now < dtEnd.AddSeconds(10))
					Application.DoEvents();
				frmHost.Dispose();
				Assert.True(bFinished);
				UserMessage msgGot = alNew.Cast<UserMessage>().Single(m => m.msgID == msgToB.msgID);
				Assert.Contains(lAdminID, alOnline.Cast<long>());
				Assert.Contains(userB.usID, alOnline.Cast<long>());

				using (ConversationFrame frmB = new ConversationFrame(userA))
				{
					// Receiving the message in B's conversation uses it up, so B is left with no
					// active talk messages. B's answer is then stored for A.
					frmB.ReceiveMessage(msgGot, false);
					frmB.SendMessage("{\\rtf1 Hello Alice}", "Hello Alice", null);
				}
				Assert.Empty(Active(userB.usID, MessageType.MSG_USER_TALK));

				// A reads B's answer; the history holds both once read
				Globals.loggedUserID = lAdminID;
				// A reads each of B's messages the same way, through a conversation with B.
				foreach (UserMessage m in Active(lAdminID, MessageType.MSG_USER_TALK).Where(m => m.msgSentBy == userB.usID))
					using (ConversationFrame frmRead = new ConversationFrame(userB))
						frmRead.ReceiveMessage(m, false);
				using (ConversationFrame frmA = new ConversationFrame(userB))
				{
					// RefreshForm reloads the stored history, which has to hold both sides of the
					// talk.
					frmA.RefreshForm();
					Assert.Contains("Hello Bob", frmA.HistoryText);
					Assert.Contains("Hello Alice", frmA.HistoryText);
				}
				using (SearchMsgsFrame frmSearch = new SearchMsgsFrame { SearchText = "Hello Alice" })
					Assert.NotEmpty(frmSearch.Search());

				// Deleting B's host is enough for the contacts frame to show B as offline after a
				// refresh.
				NetUtils.DeleteUserHost(hostB);
				frmUsers.RefreshForm();
				Assert.Equal("user_off", frmUsers.GetUserState(userB.usID));
				frmUsers.Dispose();
			}
			finally
			{
				NetUtils.DeleteUserHost(hostA);
				TrackerThread.iInterval = 30000;
				Globals.loggedUserID = lAdminID;
			}
		}

		[Fact]
		public void TalkFoundBySearchOpensItsConversationEvenWhenOlderThanTheHistory()
		{
			Start();
			User userB = NewUser("Olga");
			UserMessage msg;
			// The user name in the text carries a tick count, so a search for this text matches
			// only this message.
			using (ConversationFrame frmToB = new ConversationFrame(userB))
				msg = frmToB.SendMessage("{\\rtf1 Old talk}", "Old talk " + userB.usUsername, null);
			// Moves the message five days past the window the conversation loads as history. It
			// then shows only because the search opens it.
			msg.msgSent = msg.msgSent.AddDays(-(ConversationFrame.iHistoryDays + 5));
			BaseDAO.SaveData(msg);

			// The search frame is opened through ObjectFrames, as the main window does, so the
			// conversation it opens is registered with Globals.mainForm.
			SearchMsgsFrame frmSearch = (SearchMsgsFrame)belvitor.gui.main.ObjectFrames.OpenObjectFrame(belvitor.gui.main.ObjTypes.SEARCH_MSGS);
			frmSearch.SearchText = msg.msgText;
			frmSearch.Search();
			ListView lstMessages = Field<ListView>(frmSearch, "lstMessages");
			lstMessages.Items[0].Selected = true;
			// Runs the private double-click handler by reflection, with the first search hit
			// selected.
			typeof(SearchMsgsFrame).GetMethod("lstMessages_DoubleClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
				.Invoke(frmSearch, new object[] { null, EventArgs.Empty });
			// The main form finds the opened conversation by object type and the other user's ID.
			ConversationFrame frmConv = (ConversationFrame)Globals.mainForm.GetChildForm(belvitor.gui.main.ObjTypes.MSG_CONVERSATION, userB.usID);
			Assert.Contains(msg.msgText, frmConv.HistoryText);
			frmConv.Dispose();
			frmSearch.Dispose();
		}

		[Fact]
		public void FileSentToAUserArrivesOverTcpAndThroughTheDatabase()
		{
			Start();
			User userA = CacheDAO.GetUserByID(lAdminID);
			User userB = NewUser("Fred");
			UserHost hostA = NetUtils.CreateUserHost();
			string sDir = TestEnv.NewTempDir("files");
			// The fixed seed gives the same 300000 random bytes on every run. Both transfers are
			// compared against them byte for byte.
			byte[] btData = new byte[300000];
			new Random(7).NextBytes(btData);
			string sSrc = Path.Combine(sDir, "report.bin");
			File.WriteAllBytes(sSrc, btData);
			Globals.loggedUserID = userB.usID;
			UserHost hostB = NetUtils.CreateUserHost();
			Globals.loggedUserID = lAdminID;
			try
			{
				// directly: the sender serves the file to the receiver's host, both found through the user hosts
				int iPort = ConversationFrame.StartFileServer();
				// The file is registered for the receiver's host IP, which is looked up through
				// B's user host.
				AsyncServer.AddHostFile(MessageFileUtils.GetUserHostIP(userB), sSrc);
				UserMessage msgAsk = MessageFileUtils.SendFileDirectAskMessage("conv-files", userB.usID, new[] { sSrc }, iPort);

				Globals.loggedUserID = userB.usID;
				UserMessage msg = Active(userB.usID, MessageType.MSG_FILE_DIRECT_ASK).Single(m => m.msgID == msgAsk.msgID);
				// Accepting a direct offer returns a new message of type MSG_FILE_ACCEPT.
				Assert.Equal((int)MessageType.MSG_FILE_ACCEPT, MessageFileUtils.AcceptDirectFile(msg).msgType);
				// The offer's settings are parsed into a hashtable. The keys read below give the
				// offered file's name and size and the port to connect to.
				Hashtable ht = ClientSettings.GetProviderSettingsAsHashtable(msg.msgSettings);
				SendFileInfo file = new SendFileInfo(ClientSettings.GetHashSetting(ht, "0_FILE_NAME", ""), Path.Combine(sDir, "direct.bin"));
				file.FileSize = ClientSettings.GetHashSettingLong(ht, "0_FILE_SIZE", 0);
				// The receiving thread connects to the sender's host IP. The message loop is
				// pumped until the thread ends.
				Thread thread = ConversationFrame.ReceiveDirectFiles(msg, MessageFileUtils.GetUserHostIP(userA),
					ClientSettings.GetHashSettingInt(ht, "PORT_CONNECT", 0), new List<SendFileInfo> { file });
				while (thread.IsAlive)
					Application.DoEvents();
				Assert.Equal(btData, File.ReadAllBytes(file.FilePath));

				// through the database
				Globals.loggedUserID = lAdminID;
				UserMessage msgSrv = MessageFileUtils.SendFileServerMessage("conv-files", userB.usID, sSrc);
				Globals.loggedUserID = userB.usID;
				msg = Active(userB.usID, MessageType.MSG_FILE_SERVER_SEND).Single(m => m.msgID == msgSrv.msgID);
				// AcceptDirectFile returns null for a message that is not a direct offer.
				Assert.Null(MessageFileUtils.AcceptDirectFile(msg));		// not a direct offer
				string sDst = Path.Combine(sDir, "server.bin");
				Assert.NotNull(MessageFileUtils.AcceptServerFile(msg, sDst));
				Assert.Equal(btData, File.ReadAllBytes(sDst));
				// After the file has been accepted from the server, the stored message has no
				// msgExtra left.
				Assert.Null(((UserMessage)BaseDAO.GetDataByID(typeof(UserMessage), msg.msgID)).msgExtra);
			}
			finally
			{
				// Cleanup runs whether or not an assertion failed, so later tests find no file
				// server running and no extra hosts.
				ConversationFrame.StopFileServer();
				NetUtils.DeleteUserHost(hostB);
				NetUtils.DeleteUserHost(hostA);
				Globals.loggedUserID = lAdminID;
			}
		}

		[Fact]
		public void SearchFindsADocumentByItsTextAndByItsCustomData()
		{
			Start();
			Category cat = RootCategory();
			// The tick suffixes make both search terms distinct, so the searches below hit only
			// this document.
			string sWord = "Quux" + DateTime.Now.Ticks;
			string sOrderNo = "ORD-" + DateTime.Now.Ticks;
			Document doc = new Document();
			doc.docSubject = "Delivery note";
			doc.documentCategory = (DocumentCategory)CacheDAO.GetValidDocCategories()[0];
			doc.docVersion = 1;
			doc.docValid = true;
			doc.docAdded = DateTime.Now;
			doc.docAddedBy = lAdminID;
			BaseDAO.SaveData(doc);
			string sText = "goods delivered: " + sWord + " pallets";
			// The same text goes into the document data twice: once as UTF-8 bytes and once as
			// plain text.
			DocumentDS.CreateDocData(doc.docID, 0, "0", null, null, StringUtils.StringToBytesUtf8(sText), sText);
			CategoryDocumentsDS.AddDocument(doc, cat);
			CustomData cd = new CustomData();
			cd.customDataType = CacheDAO.GetDefaultCustomDataType();
			cd.cdDescr = "Order no";
			cd.cdValue = sOrderNo;
			cd.cdValid = true;
			// Custom data is saved through the document's data source, which ties it to the
			// document. The parent lookup below finds the document again.
			new DocumentCustomDataDS(doc).SaveData(cd);

			SearchFrame frm = new SearchFrame();
			frm.SearchText = sWord;
			frm.Search();
			Assert.Contains(frm.Results.OfType<Document>(), d => d.docID == doc.docID);

			frm.SearchText = sOrderNo;
			frm.Search();
			// Searching by the custom value returns exactly one CustomData entry, whose parent
			// resolves to the document.
			CustomData cdFound = frm.Results.OfType<CustomData>().Single();
			Assert.Equal(doc.docID, ((Document)ParentUtils.GetObjectParent(cdFound, false)).docID);

			// only within an owner: the document's folder keeps it, a process drops it
			frm.SearchText = sWord;
			// With an owner filter set, the document is found only within its own category. A new
			// process with no documents gives no results.
			frm.FilterByOwner = cat;
			frm.Search();
			Assert.Contains(frm.Results.OfType<Document>(), d => d.docID == doc.docID);
			frm.FilterByOwner = ProcessesDS.CreateProcess(cat, "Unrelated", true);
			frm.Search();
			Assert.Empty(frm.Results);
			frm.Dispose();
		}

		#region grids, deletes and marks of the processes and workflows screens
		// the next question box is answered Yes (the message watchdog waits meanwhile)
		private static void AnswerYes(Action act)
		{
			// The test environment's private watchdog timer is fetched by reflection. It is
			// stopped while the action runs and restarted afterwards.
			System.Windows.Forms.Timer tmrWatchdog = (System.Windows.Forms.Timer)typeof(TestEnv).GetField("tmrWatchdog", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null);
			System.Windows.Forms.Timer tmrYes = new System.Windows.Forms.Timer();
			tmrYes.Interval = 50;
			// Every 50 ms, any open form whose type name contains "MessageBox" gets DialogResult
			// Yes, which closes the question box.
			tmrYes.Tick += delegate
			{
				// Open forms are copied to a list first, because closing a box changes
				// Application.OpenForms during the loop.
				foreach (Form frm in Application.OpenForms.Cast<Form>().ToList())
					if (frm.GetType().Name.Contains("MessageBox"))
						frm.DialogResult = DialogResult.Yes;
			};
			tmrWatchdog.Stop();
			tmrYes.Start();
			// The action runs on this thread. While a modal question box is open, its message loop
			// runs the timer that answers it.
			try { act(); }
			finally
			{
				tmrYes.Dispose();
				tmrWatchdog.Start();
			}
		}

		// a control of a screen, by its field
		private static T Field<T>(object frm, string sName)
		{
			// Walks from the object's type up through its base classes until the private field is
			// found. The field must exist somewhere in that chain.
			for (Type type = frm.GetType(); ; type = type.BaseType)
			{
				System.Reflection.FieldInfo fi = type.GetField(sName, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
				if (fi != null)
					return (T)fi.GetValue(frm);
			}
		}

		private static object[] Column(DataGridView grid, string sColumn)
		{
			// Uses FormattedValue, so the assertions compare the text the grid shows rather than
			// the stored value.
			return grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[sColumn].FormattedValue).ToArray();
		}

		[Fact]
		public void ProcessesGridShowsItsValuesAndDeletesIntoTheDatabase()
		{
			Start();
			// A fresh category holds only the two processes made here, so the grid rows are
			// exactly these.
			Category cat = CategoriesDS.CreateCategory(RootCategory(), "Invoices " + DateTime.Now.Ticks, true);
			Process pr1 = ProcessesDS.CreateProcess(cat, "Invoice 1", true);
			pr1.prDueDate = new DateTime(2030, 1, 31);
			BaseDAO.SaveData(pr1);
			Process pr2 = ProcessesDS.CreateProcess(cat, "Invoice 2", true);
			SingleProcessForm frmPr = new SingleProcessForm(pr1);
			frmPr.RefreshForm();
			Process step = frmPr.AddStep("Check invoice");
			frmPr.Dispose();

			// Baseline of the messages the test environment has collected. The count must be
			// unchanged at the end.
			int iMessages = TestEnv.Messages.Count;
			ProcessesForm frm = new ProcessesForm();
			frm.Show();
			frm.SelectCategory(cat);
			DataGridView grid = Field<DataGridView>(frm, "gridProcesses");
			Assert.Equal(new object[] { "Invoice 1", "Invoice 2" }, Column(grid, "prProcessDesc"));
			Assert.Equal(new object[] { pr1.status.ToString(), pr2.status.ToString() }, Column(grid, "status"));
			// The column shows the numbered current or next step. A process without steps shows an
			// empty string.
			Assert.Equal(new object[] { "1. Check invoice", "" }, Column(grid, "curOrNextStep"));
			// Reads the raw cell Value rather than the formatted text, so the date is compared as
			// a DateTime.
			Assert.Equal(new DateTime(2030, 1, 31), grid["prDueDate", 0].Value);

			grid.Rows[0].Selected = true;
			grid.Rows[1].Selected = true;
			// a user who may only view processes deletes none
			User viewer = NewUser("Viewer");
			// Narrows the viewer to PROCESS_VIEW only. The cache is then reloaded so the
			// permission check sees the change.
			viewer.usPermissions = (long)belvitor.gui.security.PermissionTypes.PROCESS_VIEW;
			BaseDAO.SaveData(viewer);
			CacheDAO.InitCaches(CacheLoadType.USERS);
			Globals.loggedUserID = viewer.usID;
			try
			{
				// The delete runs as the viewer with the question answered Yes. pr1 staying valid
				// shows that nothing was deleted.
				AnswerYes(() => frm.ProcessSysAction(belvitor.gui.main.SysAction.DELETE_ITEM));
			}
			finally
			{
				Globals.loggedUserID = lAdminID;
			}
			Assert.True(ProcessesDAO.GetProcessByID(pr1.prID).prValid);
			// As the administrator, the same delete invalidates both selected processes and also
			// pr1's step.
			AnswerYes(() => frm.ProcessSysAction(belvitor.gui.main.SysAction.DELETE_ITEM));
			Assert.All(new[] { pr1, pr2, step }, p => Assert.False(ProcessesDAO.GetProcessByID(p.prID).prValid));
			frm.RefreshForm();
			Assert.Equal(0, grid.Rows.Count);
			Assert.Equal(iMessages, TestEnv.Messages.Count);
			frm.Dispose();
		}

		[Fact]
		public void WorkflowsGridShowsItsValuesOpensItsMenuAndDeletesIntoTheDatabase()
		{
			Start();
			Category cat = CategoriesDS.CreateCategory(RootCategory(), "Orders " + DateTime.Now.Ticks, true);
			Workflow wf1 = WorkflowsDS.CreateWorkflow(cat, "Order", true);
			Workflow wf2 = WorkflowsDS.CreateWorkflow(cat, "Return", true);
			SingleWorkflowForm frmWf = new SingleWorkflowForm(wf1);
			frmWf.RefreshForm();
			Workflow step = frmWf.AddStep("Check stock");
			frmWf.Dispose();

			int iMessages = TestEnv.Messages.Count;
			WorkflowsForm frm = new WorkflowsForm();
			frm.Show();
			TreeView tvCats = Field<TreeView>(frm, "treeCategories");
			// Selecting the category node fills the workflows grid.
			tvCats.SelectedNode = TreeUtils.FindTreeNode(tvCats.Nodes, cat);
			DataGridView grid = Field<DataGridView>(frm, "gridProcesses");
			Assert.Equal(new object[] { "Order", "Return" }, Column(grid, "wfWorkflowDesc"));
			Assert.Equal(false, grid["wfPrivate", 0].Value);

			// The current cell is set before the context menu opens. DoEvents lets the menu's
			// opening handlers run before it is closed.
			grid.CurrentCell = grid["wfWorkflowDesc", 0];
			ContextMenuStrip menu = Field<ContextMenuStrip>(frm, "menuProcesses");
			menu.Show(grid, new System.Drawing.Point(20, 30));
			Application.DoEvents();
			menu.Close();

			grid.Rows[0].Selected = true;
			grid.Rows[1].Selected = true;
			// Clicking Delete with both rows selected invalidates both workflows and wf1's step
			// once the question is answered Yes.
			AnswerYes(() => Field<Button>(frm, "btnDelete").PerformClick());
			Assert.All(new[] { wf1, wf2, step }, w => Assert.False(((Workflow)BaseDAO.GetDataByID(typeof(Workflow), w.wfID)).wfValid));
			Assert.Equal(iMessages, TestEnv.Messages.Count);
			frm.Dispose();
		}

		[Fact]
		public void MarkingAProcessChangesOnlyItsMarkAndStepsShowTheirNumberOnce()
		{
			Start();
			Process pr = ProcessesDS.CreateProcess(RootCategory(), "Invoice 3", true);
			SingleProcessForm frm = new SingleProcessForm(pr);
			frm.RefreshForm();
			Process step = frm.AddStep("Check invoice");
			// Applies to the step, which AddStep left selected. Its finish time is recorded to
			// compare after the root is marked.
			frm.SetProcessStatus(Status(ProcStatusState.FINISHED), false);
			DateTime? dtFinished = ProcessesDAO.GetProcessByID(step.prID).prFinishedOn;
			// The step node text carries the step number once, as "1. Check invoice".
			Assert.Equal("1. Check invoice", Field<TreeView>(frm, "treeSteps").Nodes[0].Nodes[0].Text);

			frm.SelectedProcStep = ProcessesDAO.GetProcessByID(pr.prID);
			// Re-applies the root's own current status with the cascade flag. The step keeps
			// FINISHED and its original prFinishedOn, and only its mark changes.
			frm.SetProcessStatus(ProcessesDAO.GetProcessByID(pr.prID).status, true);
			Process stepNow = ProcessesDAO.GetProcessByID(step.prID);
			Assert.Equal((int)ProcStatusState.FINISHED, stepNow.status.psState);
			Assert.Equal(dtFinished, stepNow.prFinishedOn);
			Assert.True(stepNow.IsChecked);
			Assert.True(ProcessesDAO.GetProcessByID(pr.prID).IsChecked);
			frm.Dispose();
		}
		#endregion

		/// <summary>
		/// The administrator offers a 50 MB file (big.bin) to a new user, as the conversation's Send file does; the user's side
		/// receives it into sTarget below the files' folder. act gets the offer, the sender's window, the received file and the receiving thread.
		/// </summary>
		private static void OfferBigFile(string sUser, string sTarget, Action<UserMessage, FileProgressForm, SendFileInfo, Thread> act)
		{
			// Everything the delegate does runs before the finally block. The file server and both
			// hosts are cleaned up after act returns.
			Start();
			User userA = CacheDAO.GetUserByID(lAdminID);
			User userB = NewUser(sUser);
			UserHost hostA = NetUtils.CreateUserHost();
			string sDir = TestEnv.NewTempDir("files");
			string sSrc = Path.Combine(sDir, "big.bin");
			// Writes a file of 50000000 zero bytes. The same size is given to the receiving
			// SendFileInfo below.
			File.WriteAllBytes(sSrc, new byte[50000000]);
			Globals.loggedUserID = userB.usID;
			UserHost hostB = NetUtils.CreateUserHost();
			Globals.loggedUserID = lAdminID;
			try
			{
				int iPort = ConversationFrame.StartFileServer();
				AsyncServer.AddHostFile(MessageFileUtils.GetUserHostIP(userB), sSrc);
				UserMessage msgAsk = MessageFileUtils.SendFileDirectAskMessage("conv-big", userB.usID, new[] { sSrc }, iPort);
				// GetForm(true) returns the sender's progress window and GetForm(false) the
				// receiver's. The tests check both.
				FileProgressForm frmSend = FileProgressForm.GetForm(true);
				frmSend.AddFile(AsyncServer.GetHostFile(MessageFileUtils.GetUserHostIP(userB), sSrc), msgAsk);
				SendFileInfo file = new SendFileInfo("big.bin", Path.Combine(sDir, sTarget));
				file.FileSize = 50000000;
				// ReceiveDirectFiles is called as act's argument, so the receiving thread has
				// already started when the delegate begins.
				act(msgAsk, frmSend, file, ConversationFrame.ReceiveDirectFiles(msgAsk, MessageFileUtils.GetUserHostIP(userA), iPort, new List<SendFileInfo> { file }));
			}
			finally
			{
				ConversationFrame.StopFileServer();
				NetUtils.DeleteUserHost(hostB);
				NetUtils.DeleteUserHost(hostA);
				Globals.loggedUserID = lAdminID;
			}
		}

		/// <summary>
		/// The window has to be visible and show the file name. The bytes label has to hold exactly
		/// one end text. For example, "x - Failed: y" splits into two parts, while a second
		/// appended end would make three.
		/// </summary>
		private static void AssertEndedOnce(FileProgressForm frm, string sFile, string sEnd)
		{
			Assert.True(frm.Visible);
			Assert.Equal(sFile, Field<Label>(frm, "lblFile").Text);
			string[] asParts = Field<Label>(frm, "lblBytes").Text.Split(new[] { " - " }, StringSplitOptions.None);
			Assert.Equal(2, asParts.Length);
			Assert.StartsWith(sEnd, asParts[1]);
		}

		[Fact]
		public void DirectFileThatCannotBeSavedIsReportedFailedOnceByEachSide()
		{
			// the receiver's target folder does not exist
			OfferBigFile("Gina", Path.Combine("none", "got.bin"), delegate(UserMessage msgAsk, FileProgressForm frmSend, SendFileInfo file, Thread thread)
			{
				// Waits up to 40 seconds, until the receiving thread has ended and the receiver
				// has a MSG_FILE_FAILED message for this offer.
				DateTime dtEnd = DateTime.Now.AddSeconds(40);
				while ((thread.IsAlive || !Active(msgAsk.msgUsID, MessageType.MSG_FILE_FAILED).Any(m => m.msgPar1ID == msgAsk.msgID)) && DateTime.Now < dtEnd)
					Application.DoEvents();
				// Pumps two more seconds so that a late second failure report or window update
				// would show up in the checks below.
				for (DateTime dtMore = DateTime.Now.AddSeconds(2); DateTime.Now < dtMore; )
					Application.DoEvents();

				// each side's window shows its file and its end once; each side reports its failure once
				AssertEndedOnce(FileProgressForm.GetForm(false), "got.bin", "Failed: ");
				AssertEndedOnce(frmSend, "big.bin", "Failed: ");
				// The receiver holds exactly one failure report for the offer, and the
				// administrator, as sender, holds exactly one as well.
				Assert.Single(Active(msgAsk.msgUsID, MessageType.MSG_FILE_FAILED), m => m.msgPar1ID == msgAsk.msgID);
				UserMessage msgFailed = Active(lAdminID, MessageType.MSG_FILE_FAILED).Single(m => m.msgPar1ID == msgAsk.msgID);

				// the sender's conversation shows the failure
				using (ConversationFrame frmA = new ConversationFrame(CacheDAO.GetUserByID(msgAsk.msgUsID)))
				{
					frmA.ReceiveMessage(msgFailed, false);
					// Only the resource text before its first '{' placeholder is matched, because
					// the rest is filled in when formatted.
					Assert.Contains(LangUtils.GetResString("msgSendFileFailed").Split('{')[0], frmA.HistoryText);
				}
			});
		}

		[Fact]
		public void DirectFileCancelledByTheSenderEndsCancelledAtTheReceiver()
		{
			OfferBigFile("Hugo", "got.bin", delegate(UserMessage msgAsk, FileProgressForm frmSend, SendFileInfo file, Thread thread)
			{
				// Waits until the sender's window is working on this offer, or the thread has
				// ended, before Cancel is clicked.
				while (thread.IsAlive && Field<UserMessage>(frmSend, "msgCur") != msgAsk)
					Application.DoEvents();
				Field<Button>(frmSend, "btnCancel").PerformClick();

				// the receiver's conversation gets the cancel message
				Globals.loggedUserID = msgAsk.msgUsID;
				UserMessage msgCancel = Active(msgAsk.msgUsID, MessageType.MSG_FILE_CANCEL).Single(m => m.msgPar1ID == msgAsk.msgID);
				using (ConversationFrame frmB = new ConversationFrame(CacheDAO.GetUserByID(lAdminID)))
					frmB.ReceiveMessage(msgCancel, false);
				DateTime dtEnd = DateTime.Now.AddSeconds(40);	// past the receiver's 30-second time-out
				while (thread.IsAlive && DateTime.Now < dtEnd)
					Application.DoEvents();
				AssertEndedOnce(FileProgressForm.GetForm(false), "got.bin", "Cancelled");
				// The cancelled transfer leaves no file at the target path, and the sender gets no
				// failure report for it.
				Assert.False(File.Exists(file.FilePath));
				Assert.Empty(Active(lAdminID, MessageType.MSG_FILE_FAILED).Where(m => m.msgPar1ID == msgAsk.msgID));
			});
		}

		[Fact]
		public void WorkerOfAProcessGetsTheAlertOfANewNote()
		{
			Start();
			User worker = NewUser("Nora");
			Process pr = ProcessesDS.CreateProcess(RootCategory(), "Check contract", true);
			using (SingleProcessForm frm = new SingleProcessForm(pr))
			{
				frm.RefreshForm();
				// The worker is set on the process. That worker is whom the new-note alert goes
				// to.
				frm.SetWorker((long)worker.usCoID, true);
			}
			using (NotesListPanel pnl = new NotesListPanel())
			{
				// The panel needs its data source before the private New handler can add a note to
				// this process.
				pnl.populateGrid(new ProcessNotesDS(pr));
				typeof(NotesListPanel).GetMethod("btnNew_Click", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
					.Invoke(pnl, new object[] { null, EventArgs.Empty });
			}
			// Exactly one note alert for the process reaches the worker.
			Assert.Single(Active(worker.usID, MessageType.MSG_NOTIFY_NOTE).Where(m => m.msgPar1ID == pr.prID));
		}
	}
}
