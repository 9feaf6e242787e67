/*
 * Runs a chat window with one partner: it shows recent history, sends talk messages, offers files,
 * and handles the incoming messages that the static ShowNewMessages routes to it. Talk messages
 * carry sConvID, which is replaced by the conversation id of an incoming talk or of a conversation
 * opened with ShowConversation, so both sides stay in the same thread. Files go directly when the
 * partner's host answers. In that case one static listener thread serves them and a shared
 * FileProgressForm tracks them; otherwise each file is sent as a database message. Reject, cancel
 * and failure messages withdraw the offered files from the listener.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;

using belvitor.db.dao;
using belvitor.db.model;
using belvitor.gui.main;
using belvitor.gui.settings;
using belvitor.gui.sockets;
using belvitor.gui.tools;

namespace belvitor.gui.messages
{
	/// <summary>
	/// Talk with one user; files are sent directly (sockets) or through the database.
	/// </summary>
	class ConversationFrame : Form, IChildForm
	{
		#region fields
		private User partner;
		/// <summary>
		/// A fresh random id of 32 hex digits without dashes, kept until an incoming talk or
		/// ShowConversation replaces it.
		/// </summary>
		private string sConvID = Guid.NewGuid().ToString("N");
		/// <summary>
		/// Shared by all conversation windows; StartFileServer starts a new thread only when this
		/// one is not alive.
		/// </summary>
		private static Thread threadListener = null;
		/// <summary>
		/// How many days back RefreshForm reads the history.
		/// </summary>
		internal static int iHistoryDays = 7;
		#endregion

		#region Implementation of IChildForm interface
		public ObjTypes GetObjType()
		{
			return ObjTypes.MSG_CONVERSATION;
		}

		public long GetObjID()
		{
			return partner.usID;
		}

		public void RefreshForm()
		{
			try
			{
				rtbHistory.Clear();
				// Rebuilds the history from the messages with the partner over the last
				// iHistoryDays days (7 unless changed).
				foreach (UserMessage msg in MessagesDAO.GetHistoryUserMessages(partner.usID, DateTime.Now.AddDays(-iHistoryDays), -1, 100))
					AppendMessage(msg);
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		public bool ProcessSysAction(SysAction action)
		{
			return false;
		}
		#endregion

		internal ConversationFrame(User partner)
		{
			this.partner = partner;
			InitializeComponent();
			Icon = ResUtils.GetApplicationIcon();
			Text = LangUtils.GetResString("msgTypeUserTalk") + " - " + partner.ToString();
			// History loads on Load, after InitializeComponent has created the text boxes.
			Load += delegate { RefreshForm(); };
		}

		#region incoming messages
		/// <summary>
		/// Shows the new messages the tracker found: talks and files in the partner's conversation,
		/// alerts in the alerts screen (MainForm: TrackerController.newMessagesAvailableHandler).
		/// </summary>
		internal static void ShowNewMessages(IList alMsgs)
		{
			bool bAlerts = false;
			foreach (UserMessage msg in alMsgs)
			{
				// Alerts are never shown in a talk window; they only make the alerts screen
				// refresh once, after the loop.
				if (MessageAlertsFrame.IsAlert(msg))
				{
					bAlerts = true;
					continue;
				}
				try
				{
					// A message from an unknown sender, or one whose window is not a
					// ConversationFrame, is not shown. Errors are logged per message, so one bad
					// message does not stop the others.
					User sender = CacheDAO.GetUserByID(msg.msgSentBy);
					ConversationFrame frm = (sender != null ? ObjectFrames.OpenObjectFrame(ObjTypes.MSG_CONVERSATION, sender) as ConversationFrame : null);
					if (frm != null)
						frm.ReceiveMessage(msg, true);
				}
				catch (Exception ex)
				{
					Globals.LogError(ex);
				}
			}
			if (bAlerts)
			{
				IChildForm frmAlerts = ObjectFrames.OpenObjectFrame(ObjTypes.MSG_ALERTS) as IChildForm;
				if (frmAlerts != null)
					frmAlerts.RefreshForm();
			}
		}

		/// <summary>
		/// Shows and accepts a message of the partner; bAsk: ask about files (else they are rejected).
		/// </summary>
		internal void ReceiveMessage(UserMessage msg, bool bAsk)
		{
			// The message is marked accepted before anything else, including a file offer that is
			// rejected afterwards.
			MessageAlertsFrame.AcceptMessage(msg);
			// Only a talk message with a conversation id switches this window to that id, so
			// replies continue the partner's thread.
			if (msg.msgConvID != null && msg.msgType == (int)MessageType.MSG_USER_TALK)
				sConvID = msg.msgConvID;
			AppendMessage(msg);

			switch ((MessageType)msg.msgType)
			{
				case MessageType.MSG_FILE_DIRECT_ASK:
					// When bAsk is false or the user answers No, the offer is rejected.
					if (bAsk && AskYesNo(msg.msgText))
					{
						MessageFileUtils.AcceptDirectFile(msg);
						int iPort;
						// The offer carries the file list and the port to connect to; the host
						// address comes from the sender's user record.
						List<SendFileInfo> files = MessageFileUtils.GetDirectFilesInfo(msg, out iPort);
						string sHost = MessageFileUtils.GetUserHostIP(CacheDAO.GetUserByID(msg.msgSentBy));
						ReceiveDirectFiles(msg, sHost, iPort, files);
					}
					else
						MessageFileUtils.RejectFileTransfer(msg);
					break;
				case MessageType.MSG_FILE_SERVER_SEND:
					if (bAsk && AskYesNo(msg.msgText))
					{
						// When GetServerFileInfo returns null, nothing more is done with the
						// offer.
						SendFileInfo info = MessageFileUtils.GetServerFileInfo(msg);
						if (info != null)
							MessageFileUtils.AcceptServerFile(msg, info.FilePath);
					}
					else
						MessageFileUtils.RejectFileTransfer(msg);
					break;
				case MessageType.MSG_FILE_REJECT:
				case MessageType.MSG_FILE_CANCEL:
				case MessageType.MSG_FILE_FAILED:
					// the peer cancelled its offer: stop receiving its file
					if (msg.msgType == (int)MessageType.MSG_FILE_CANCEL)
						FileProgressForm.CancelByPeer(msg.msgPar1ID);
					// the peer will not fetch the offered files: stop serving them
					UserMessage msgAsk = (msg.msgPar1ID.HasValue ? (UserMessage)BaseDAO.GetDataByID(typeof(UserMessage), msg.msgPar1ID.Value) : null);
					string sPeerHost = MessageFileUtils.GetUserHostIP(partner);
					if (msgAsk != null && msgAsk.msgType == (int)MessageType.MSG_FILE_DIRECT_ASK && !String.IsNullOrEmpty(sPeerHost))	// an offline peer has no host
					{
						Hashtable ht = ClientSettings.GetProviderSettingsAsHashtable(msgAsk.msgSettings);
						// The original offer's settings hold NUM_FILES names stored under numbered
						// keys. For example, NUM_FILES 2 removes 0_FILE_NAME and 1_FILE_NAME from
						// the listener for the peer's host.
						for (int i = 0; ht != null && i < ClientSettings.GetHashSettingInt(ht, "NUM_FILES", 0); i++)
							AsyncServer.DelHostFile(sPeerHost, ClientSettings.GetHashSetting(ht, i + "_FILE_NAME", string.Empty));
					}
					break;
			}
		}

		/// <summary>
		/// Gets the files offered directly by a peer on a background thread, one at a time (the client's events are static);
		/// the progress window shows them, cancels them and reports a failure to the peer.
		/// </summary>
		internal static Thread ReceiveDirectFiles(UserMessage msg, string sHost, int iPort, List<SendFileInfo> files)
		{
			// The receiving progress window is fetched on the calling thread, before the worker
			// starts.
			FileProgressForm frmProgress = FileProgressForm.GetForm(false);
			Thread thread = new Thread(delegate ()
			{
				foreach (SendFileInfo file in files)
				{
					StateObject state = AsyncClient.CreateFileState(file.FileSize, file.FileName, file.FilePath);
					frmProgress.SetCurrent(state, msg);
					AsyncClient.StartClient(sHost, iPort, state);
					// A cancelled file ends the loop, so the files after it are not fetched.
					if (state.bCancelled)
						break;
				}
			});
			// As a background thread, it does not keep the process alive at exit.
			thread.IsBackground = true;
			thread.Start();
			return thread;
		}

		private bool AskYesNo(string sText)
		{
			return MessageBox.Show(this, sText, Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
		}

		private void AppendMessage(UserMessage msg)
		{
			// The caret moves to the end, the sender and time are written in bold, the text in the
			// normal font, and the box then scrolls to the end.
			rtbHistory.SelectionStart = rtbHistory.TextLength;
			rtbHistory.SelectionFont = new Font(rtbHistory.Font, FontStyle.Bold);
			rtbHistory.AppendText(CacheDAO.GetUserName(msg.msgSentBy) + " (" + msg.msgSent + "):" + Environment.NewLine);
			rtbHistory.SelectionFont = rtbHistory.Font;
			rtbHistory.AppendText(msg.msgText + Environment.NewLine);
			rtbHistory.ScrollToCaret();
		}

		/// <summary>
		/// Shows the messages of one conversation (a talk opened from the search) and goes on with it.
		/// </summary>
		internal void ShowConversation(string sMsgConvID)
		{
			sConvID = sMsgConvID;
			rtbHistory.Clear();
			foreach (UserMessage msg in MessagesDAO.GetConversationMessages(sMsgConvID))
				AppendMessage(msg);
		}

		internal string HistoryText
		{
			get { return rtbHistory.Text; }
		}
		#endregion

		#region sending
		/// <summary>
		/// Sends a talk message to the partner (linked object optional).
		/// </summary>
		internal UserMessage SendMessage(string sRtf, string sText, object oLinked)
		{
			long? lPar1 = null, lPar2 = null;
			if (oLinked != null)
			{
				// A linked object is sent as its parent object type in par1 and its id in par2.
				// The id is read from the property named by its prefix plus "ID".
				lPar1 = (long)ParentUtils.GetParentObjType(oLinked);
				lPar2 = (long)TableUtils.GetPropValue(oLinked, ParentUtils.GetParentPrefix(oLinked) + "ID");
			}
			UserMessage msg = MessageUtils.SendUserMessage(MessageType.MSG_USER_TALK, partner.usID, lPar1, lPar2, sRtf, sText, null, sConvID);
			AppendMessage(msg);
			return msg;
		}

		private void btnSend_Click(object sender, EventArgs e)
		{
			// Blank or whitespace-only input is not sent. After a successful send the input is
			// cleared; on error it is kept.
			if (rtbInput.Text.Trim().Length == 0)
				return;
			try
			{
				SendMessage(rtbInput.Rtf, rtbInput.Text, null);
				rtbInput.Clear();
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		/// <summary>
		/// Offers files to the partner: directly when its host answers, else through the database.
		/// </summary>
		internal UserMessage SendFiles(string[] sFilePaths)
		{
			string sHost = MessageFileUtils.GetUserHostIP(partner);
			// With no host, or when the host does not answer, each file becomes its own database
			// message. Only the last message is returned, and null for an empty path list.
			if (sHost == null || !MessageFileUtils.CheckUserHost(sHost))
			{
				UserMessage msgLast = null;
				foreach (string sPath in sFilePaths)
					msgLast = MessageFileUtils.SendFileServerMessage(sConvID, partner.usID, sPath);
				return msgLast;
			}
			// Direct path: start or reuse the listener, register the files for the host, send one
			// offer listing them all with the port, then add each registered file to the sending
			// progress window under that offer.
			int iPort = StartFileServer();
			foreach (string sPath in sFilePaths)
				AsyncServer.AddHostFile(sHost, sPath);
			UserMessage msgAsk = MessageFileUtils.SendFileDirectAskMessage(sConvID, partner.usID, sFilePaths, iPort);
			FileProgressForm frmProgress = FileProgressForm.GetForm(true);
			foreach (string sPath in sFilePaths)
				frmProgress.AddFile(AsyncServer.GetHostFile(sHost, sPath), msgAsk);
			return msgAsk;
		}

		private static int iServerPort = 0;

		/// <summary>
		/// Starts (once) the listener that serves the offered files; returns its port.
		/// </summary>
		internal static int StartFileServer()
		{
			// A live listener is reused together with its port.
			if (threadListener != null && threadListener.IsAlive)
				return iServerPort;
			// A free port in the range 11000 to 11100 is chosen; the thread captures the local
			// copy.
			iServerPort = AsyncServer.GetAvailablePort(11000, 11100);
			int iPort = iServerPort;
			threadListener = new Thread(delegate () { AsyncServer.StartListening(iPort); });
			threadListener.IsBackground = true;
			threadListener.Start();
			return iServerPort;
		}

		/// <summary>
		/// Stops the file listener (program end).
		/// </summary>
		internal static void StopFileServer()
		{
			if (threadListener == null)
				return;
			// Setting the stop flag and signalling allDone lets the listener's wait return. Join
			// waits up to 5 seconds, and then the shared files are dropped.
			AsyncServer.stopListening = true;
			AsyncServer.allDone.Set();
			threadListener.Join(5000);
			threadListener = null;
			AsyncServer.DelAllFiles();
		}

		private void btnSendFile_Click(object sender, EventArgs e)
		{
			OpenFileDialog dlg = new OpenFileDialog();
			dlg.Multiselect = true;
			if (dlg.ShowDialog(this) != DialogResult.OK)
				return;
			try
			{
				UserMessage msg = SendFiles(dlg.FileNames);
				if (msg != null)
					AppendMessage(msg);
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		private void rtbInput_DragEnter(object sender, DragEventArgs e)
		{
			// Only dropped files are accepted, as a copy.
			e.Effect = (e.Data.GetDataPresent(DataFormats.FileDrop) ? DragDropEffects.Copy : DragDropEffects.None);
		}

		private void rtbInput_DragDrop(object sender, DragEventArgs e)
		{
			try
			{
				// Dropped files go through SendFiles, the same path as files picked in the dialog.
				string[] sFiles = (string[])e.Data.GetData(DataFormats.FileDrop);
				if (sFiles != null && sFiles.Length > 0)
				{
					UserMessage msg = SendFiles(sFiles);
					if (msg != null)
						AppendMessage(msg);
				}
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}
		#endregion

		#region designer
		private SplitContainer splMain;
		private RichTextBox rtbHistory, rtbInput;
		private Panel pnlButtons;
		private Button btnSend, btnSendFile;

		private void InitializeComponent()
		{
			splMain = new SplitContainer();
			rtbHistory = new RichTextBox();
			rtbInput = new RichTextBox();
			pnlButtons = new Panel();
			btnSend = new Button();
			btnSendFile = new Button();
			SuspendLayout();
			splMain.Dock = DockStyle.Fill;
			splMain.Orientation = Orientation.Horizontal;
			splMain.Size = new Size(500, 400);
			splMain.SplitterDistance = 260;
			rtbHistory.Dock = DockStyle.Fill;
			rtbHistory.ReadOnly = true;
			rtbHistory.BackColor = SystemColors.Window;
			rtbInput.Dock = DockStyle.Fill;
			rtbInput.AllowDrop = true;
			rtbInput.DragEnter += new DragEventHandler(rtbInput_DragEnter);
			rtbInput.DragDrop += new DragEventHandler(rtbInput_DragDrop);
			pnlButtons.Dock = DockStyle.Right;
			pnlButtons.Width = 100;
			btnSend.Location = new Point(8, 8);
			btnSend.Size = new Size(85, 23);
			btnSend.Text = "Send";
			btnSend.Click += new EventHandler(btnSend_Click);
			btnSendFile.Location = new Point(8, 38);
			btnSendFile.Size = new Size(85, 23);
			btnSendFile.Text = "Send file";
			btnSendFile.Click += new EventHandler(btnSendFile_Click);
			pnlButtons.Controls.AddRange(new Control[] { btnSend, btnSendFile });
			splMain.Panel1.Controls.Add(rtbHistory);
			splMain.Panel2.Controls.Add(rtbInput);
			splMain.Panel2.Controls.Add(pnlButtons);
			ClientSize = new Size(500, 400);
			Controls.Add(splMain);
			ResumeLayout(false);
		}
		#endregion
	}
}
