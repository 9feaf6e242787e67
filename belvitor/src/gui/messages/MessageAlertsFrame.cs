/*
 * Lists the logged user's alert messages that are not accepted yet, and lets the user open the
 * object an alert links to, accept alerts, refresh, or open the history. The base class calls
 * FillFrame on load and on refresh, which rebuilds the list from the active messages and keeps
 * only alert types. Each row's Tag holds its UserMessage, which Alerts, Open and Accept read back.
 * AcceptMessage is static so the conversation window can use it too.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using belvitor.db.dao;
using belvitor.db.model;
using belvitor.gui.main;
using belvitor.gui.tools;

namespace belvitor.gui.messages
{
	/// <summary>
	/// Alerts of the logged user (the MSG_NOTIFY_* messages not accepted yet).
	/// </summary>
	class MessageAlertsFrame : SingleChildFrame
	{
		protected override void FillFrame()
		{
			FillList();
		}

		internal MessageAlertsFrame() : base(ObjTypes.MSG_ALERTS, true)
		{
			InitializeComponent();
		}

		internal static bool IsAlert(UserMessage msg)
		{
			// Alert types are the contiguous MessageType values from MSG_NOTIFY_TASK to
			// MSG_NOTIFY_LICENCE_DATE, both included.
			return msg.msgType >= (int)MessageType.MSG_NOTIFY_TASK && msg.msgType <= (int)MessageType.MSG_NOTIFY_LICENCE_DATE;
		}

		/// <summary>
		/// Lists the active alerts of the logged user.
		/// </summary>
		internal void FillList()
		{
			lstAlerts.BeginUpdate();
			lstAlerts.Items.Clear();
			foreach (UserMessage msg in MessagesDAO.GetActiveUserMessages(Globals.loggedUserID))
			{
				if (!IsAlert(msg))
					continue;
				ListViewItem lvi = new ListViewItem(msg.msgSent.ToString());
				lvi.SubItems.Add(MessageUtils.GetMessageTypeName((MessageType)msg.msgType));
				lvi.SubItems.Add(msg.msgText);
				lvi.SubItems.Add(CacheDAO.GetUserName(msg.msgSentBy));
				lvi.Tag = msg;
				lstAlerts.Items.Add(lvi);
			}
			lstAlerts.EndUpdate();
			// The title shows the row count; for example, three alerts give the resource text
			// followed by " (3)".
			Text = LangUtils.GetResString("objTypeMessage") + " (" + lstAlerts.Items.Count + ")";
		}

		/// <summary>
		/// The alerts listed.
		/// </summary>
		internal ArrayList Alerts
		{
			get
			{
				ArrayList al = new ArrayList();
				foreach (ListViewItem lvi in lstAlerts.Items)
					al.Add(lvi.Tag);
				return al;
			}
		}

		/// <summary>
		/// Marks a message as read by the logged user.
		/// </summary>
		internal static void AcceptMessage(UserMessage msg)
		{
			// The acceptance time comes from the server clock, and the message is saved at once.
			msg.msgAccepted = BaseDAO.GetServerTime();
			msg.msgAcceptedBy = Globals.loggedUserID;
			BaseDAO.SaveData(msg);
		}

		#region handlers
		private void btnOpen_Click(object sender, EventArgs e)
		{
			if (lstAlerts.SelectedItems.Count == 0)
				return;
			try
			{
				UserMessage msg = (UserMessage)lstAlerts.SelectedItems[0].Tag;
				object obj = MessageUtils.GetMessageLinkedObj((MessageType)msg.msgType, msg.msgPar1ID, msg.msgPar2ID);
				// An alert whose linked object cannot be found shows a message instead of opening
				// a window.
				if (obj == null)
					Globals.ShowMessage(LangUtils.GetResString("cannotFindProcess"));
				else
					ObjectFrames.OpenObjectFrame(obj);
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		private void btnAccept_Click(object sender, EventArgs e)
		{
			try
			{
				// One handler serves both buttons: Accept all walks every row, Accept walks only
				// the selected rows. The list is then rebuilt.
				foreach (ListViewItem lvi in (sender == btnAcceptAll ? (IEnumerable)lstAlerts.Items : lstAlerts.SelectedItems))
					AcceptMessage((UserMessage)lvi.Tag);
				FillList();
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		private void btnHistory_Click(object sender, EventArgs e)
		{
			ObjectFrames.OpenObjectFrame(ObjTypes.MSG_HISTORY, (int)MessageType.MSG_NOTIFY_TASK);
		}
		#endregion

		#region designer
		private ListView lstAlerts;
		private Panel pnlButtons;
		private Button btnOpen, btnAccept, btnAcceptAll, btnRefresh, btnHistory;

		private void InitializeComponent()
		{
			lstAlerts = new ListView();
			pnlButtons = new Panel();
			btnOpen = new Button();
			btnAccept = new Button();
			btnAcceptAll = new Button();
			btnRefresh = new Button();
			btnHistory = new Button();
			SuspendLayout();
			lstAlerts.Dock = DockStyle.Fill;
			lstAlerts.View = View.Details;
			lstAlerts.FullRowSelect = true;
			lstAlerts.Columns.Add("Sent", 130);
			lstAlerts.Columns.Add("Type", 130);
			lstAlerts.Columns.Add("Message", 380);
			lstAlerts.Columns.Add("From", 100);
			lstAlerts.DoubleClick += new EventHandler(btnOpen_Click);
			pnlButtons.Dock = DockStyle.Bottom;
			pnlButtons.Height = 36;
			btnOpen.Location = new Point(6, 6);
			btnOpen.Size = new Size(90, 23);
			btnOpen.Text = "Open";
			btnOpen.Click += new EventHandler(btnOpen_Click);
			btnAccept.Location = new Point(102, 6);
			btnAccept.Size = new Size(90, 23);
			btnAccept.Text = "Accept";
			btnAccept.Click += new EventHandler(btnAccept_Click);
			btnAcceptAll.Location = new Point(198, 6);
			btnAcceptAll.Size = new Size(90, 23);
			btnAcceptAll.Text = "Accept all";
			btnAcceptAll.Click += new EventHandler(btnAccept_Click);
			btnRefresh.Location = new Point(294, 6);
			btnRefresh.Size = new Size(90, 23);
			btnRefresh.Text = "Refresh";
			btnRefresh.Click += delegate { RefreshForm(); };
			btnHistory.Location = new Point(390, 6);
			btnHistory.Size = new Size(90, 23);
			btnHistory.Text = "History";
			btnHistory.Click += new EventHandler(btnHistory_Click);
			pnlButtons.Controls.AddRange(new Control[] { btnOpen, btnAccept, btnAcceptAll, btnRefresh, btnHistory });
			ClientSize = new Size(760, 400);
			Controls.Add(lstAlerts);
			Controls.Add(pnlButtons);
			Text = LangUtils.GetResString("objTypeMessage");
			ResumeLayout(false);
		}
		#endregion
	}
}
