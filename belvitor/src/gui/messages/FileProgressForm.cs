using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using belvitor.db.dao;
using belvitor.db.model;
using belvitor.gui.sockets;
using belvitor.gui.tools;

namespace belvitor.gui.messages
{
	/// <summary>
	/// Progress of a direct file transfer: the sockets' fileProgressForm (AsyncServer when sending, AsyncClient when receiving).
	/// Cancel stops the transfer and tells the peer; a failure is reported to the peer.
	/// </summary>
	internal class FileProgressForm : Form
	{
		#region fields
		/// <summary>
		/// One window per direction, reused until it is disposed.
		/// </summary>
		private static FileProgressForm frmSend, frmReceive;
		private bool bSendMode;
		private Hashtable htFiles = new Hashtable();	// sent file path -> SendFileInfo (its cancel flag)
		private Hashtable htMsgs = new Hashtable();		// sent file path -> offer message
		private object oCur;							// current transfer: SendFileInfo or StateObject
		private UserMessage msgCur;						// offer message of the current transfer
		private bool bStarted;							// the current file's transfer has started
		#endregion

		/// <summary>
		/// The progress window of the sending (AsyncServer) or receiving (AsyncClient) side; made on the UI thread.
		/// </summary>
		internal static FileProgressForm GetForm(bool bSendMode)
		{
			FileProgressForm frm = (bSendMode ? frmSend : frmReceive);
			if (frm != null && !frm.IsDisposed)
				return frm;
			frm = new FileProgressForm();
			frm.bSendMode = bSendMode;
			IntPtr hWnd = frm.Handle;	// the sockets' threads Invoke it before it is shown
			if (bSendMode)
			{
				frmSend = frm;
				// The static handlers follow the newest form. They are replaced only when a
				// disposed form is made again.
				AsyncServer.fileOpStarted = frm.OnStarted;
				AsyncServer.fileProgressChanged = frm.OnProgressChanged;
				AsyncServer.fileOpFinished = frm.OnFinished;
				AsyncServer.fileOpCanceled = frm.OnCanceled;
				AsyncServer.fileOpFailed = frm.OnFailed;
				AsyncServer.fileProgressForm = frm;
			}
			else
			{
				frmReceive = frm;
				AsyncClient.fileOpStarted = frm.OnStarted;
				AsyncClient.fileProgressChanged = frm.OnProgressChanged;
				AsyncClient.fileOpFinished = frm.OnFinished;
				AsyncClient.fileOpCanceled = frm.OnCanceled;
				AsyncClient.fileOpFailed = frm.OnFailed;
				AsyncClient.fileProgressForm = frm;
			}
			return frm;
		}

		/// <summary>
		/// A file offered to a peer (sending side).
		/// </summary>
		internal void AddFile(SendFileInfo info, UserMessage msg)
		{
			if (info == null)
				return;
			htFiles[info.FilePath] = info;
			htMsgs[info.FilePath] = msg;
		}

		/// <summary>
		/// The file being received now (receiving side).
		/// </summary>
		internal void SetCurrent(StateObject state, UserMessage msg)
		{
			oCur = state;
			msgCur = msg;
		}

		/// <summary>
		/// The peer cancelled its offer: the file being received from it now stops (receiving side).
		/// </summary>
		internal static void CancelByPeer(long? lMsgAskID)
		{
			FileProgressForm frm = frmReceive;
			// A null lMsgAskID never matches, because the lifted comparison is false.
			if (frm != null && frm.msgCur != null && frm.msgCur.msgID == lMsgAskID && frm.oCur is StateObject)
				((StateObject)frm.oCur).bCancelled = true;
		}

		private void SelectFile(string sFilePath)
		{
			// Only the sending side looks files up by path. On the receiving side SetCurrent sets
			// the current transfer.
			if (bSendMode && sFilePath != null && htFiles.Contains(sFilePath))
			{
				oCur = htFiles[sFilePath];
				msgCur = (UserMessage)htMsgs[sFilePath];
			}
		}

		#region FileOp* handlers
		private void OnStarted(object sender, FileEventArgs e)
		{
			SelectFile(e.FileName);
			bStarted = true;
			lblFile.Text = Path.GetFileName(e.FileName);
			ShowProgress(e);
			btnCancel.Text = "Cancel";
			btnCancel.Enabled = true;
			Show();
		}

		private void OnProgressChanged(object sender, FileEventArgs e)
		{
			ShowProgress(e);
		}

		private void OnFinished(object sender, FileEventArgs e)
		{
			// The position is forced to the full size, so the bar and byte count show completion
			// even if the last progress event came short.
			e.FilePos = e.FileSize;
			ShowProgress(e);
			EndTransfer("Finished");
		}

		private void OnCanceled(object sender, FileEventArgs e)
		{
			EndTransfer("Cancelled");
		}

		private void OnFailed(object sender, FileEventArgs e)
		{
			SelectFile(e.FileName);
			// the failure of a transfer that has ended already (the server's socket closed after it) is not reported again
			if (oCur == null)
				return;
			if (!bStarted)
			{
				// failed before it started: the window shows this file
				StateObject state = oCur as StateObject;
				// When receiving, the state holds the file's path and length. Otherwise the
				// event's own data is shown.
				FileEventArgs eFile = (state != null ? new FileEventArgs(state.sFilePath, state.lFileLen) : e);
				lblFile.Text = Path.GetFileName(eFile.FileName);
				ShowProgress(eFile);
				Show();
			}
			string sError = (e.FileSendException != null ? e.FileSendException.Message : null);
			try
			{
				// a transfer that the peer cancelled is not reported back as failed
				if (oCur is StateObject && ((StateObject)oCur).bCancelled)
				{
					EndTransfer("Cancelled");
					return;
				}
				// If the current offer already has a cancel message, the transfer counts as
				// cancelled and no failure is reported.
				foreach (UserMessage msg in MessagesDAO.GetActiveUserMessages(Globals.loggedUserID))
					if (msgCur != null && msg.msgType == (int)MessageType.MSG_FILE_CANCEL && msg.msgPar1ID == msgCur.msgID)
					{
						EndTransfer("Cancelled");
						return;
					}
				if (msgCur != null)
					MessageFileUtils.FileTransferFailed(msgCur, sError, bSendMode);
			}
			catch (Exception ex)
			{
				Globals.LogError(ex);
			}
			EndTransfer("Failed: " + sError);
		}
		#endregion

		private void ShowProgress(FileEventArgs e)
		{
			// Clamped to 0–100, because ProgressBar.Value throws outside Minimum..Maximum.
			pbProgress.Value = Math.Min(100, Math.Max(0, e.FilePercent));
			lblBytes.Text = e.FilePos + " of " + e.FileSize + " bytes";
		}

		private void EndTransfer(string sState)
		{
			lblBytes.Text += " - " + sState;
			btnCancel.Text = "Close";
			btnCancel.Enabled = true;
			// Only the sending side keeps path tables. Removing the entry stops later events for
			// that path from selecting it.
			if (oCur is SendFileInfo)
			{
				htFiles.Remove(((SendFileInfo)oCur).FilePath);
				htMsgs.Remove(((SendFileInfo)oCur).FilePath);
			}
			bStarted = false;
			// A null oCur means no transfer. Cancel then only hides the window, and later failures
			// are ignored.
			oCur = null;
			msgCur = null;
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			if (oCur == null)
			{
				Hide();
				return;
			}
			try
			{
				// the peer is told first: its failure on the cut connection is then not reported back
				if (msgCur != null)
					MessageFileUtils.CancelFileTransfer(msgCur, bSendMode);
				if (oCur is SendFileInfo)
					((SendFileInfo)oCur).Cancelled = true;
				else
					((StateObject)oCur).bCancelled = true;
				// The button stays disabled until an end event turns it into Close.
				btnCancel.Enabled = false;
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		private void FileProgressForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			// stays the sockets' window: only hidden
			if (e.CloseReason == CloseReason.UserClosing)
			{
				// Closing is cancelled and the form is hidden, so the same instance keeps
				// receiving socket events.
				e.Cancel = true;
				Hide();
			}
		}

		#region designer
		private Label lblFile, lblBytes;
		private ProgressBar pbProgress;
		private Button btnCancel;

		private void InitializeComponent()
		{
			lblFile = new Label();
			lblBytes = new Label();
			pbProgress = new ProgressBar();
			btnCancel = new Button();
			SuspendLayout();
			lblFile.Location = new Point(12, 12);
			lblFile.Size = new Size(360, 20);
			pbProgress.Location = new Point(12, 36);
			pbProgress.Size = new Size(360, 20);
			pbProgress.Minimum = 0;
			pbProgress.Maximum = 100;
			lblBytes.Location = new Point(12, 62);
			lblBytes.Size = new Size(360, 20);
			btnCancel.Location = new Point(297, 88);
			btnCancel.Size = new Size(75, 23);
			btnCancel.Text = "Cancel";
			btnCancel.Click += new EventHandler(btnCancel_Click);
			ClientSize = new Size(384, 122);
			Controls.AddRange(new Control[] { lblFile, pbProgress, lblBytes, btnCancel });
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterScreen;
			FormClosing += new FormClosingEventHandler(FileProgressForm_FormClosing);
			ResumeLayout(false);
		}
		#endregion

		private FileProgressForm()
		{
			InitializeComponent();
			Text = "File transfer";
		}
	}
}
