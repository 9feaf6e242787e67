/*
 * Shows the messages that match a search text, the checked users, the checked message types and a
 * days-back limit. The constructor fills the user and type lists with every chat user and message
 * type, all checked. Search passes these filters to SearchDAO.SearchMessages and fills the result
 * list through MessagesHistoryFrame helpers. FillFrame also runs Search, so the frame shows
 * results as soon as it is filled. Double-clicking a row opens the object linked to the message,
 * or, for a user talk, the conversation with the other party.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using belvitor.db.dao;
using belvitor.db.model;
using belvitor.gui.main;
using belvitor.gui.messages;
using belvitor.gui.tools;

namespace belvitor.gui.search
{
	/// <summary>
	/// Search of the messages exchanged with the chosen users.
	/// </summary>
	class SearchMsgsFrame : SingleChildFrame
	{
		/// <summary>
		/// Runs with the starting filters, which are all users and types checked and 30 days back.
		/// </summary>
		protected override void FillFrame()
		{
			Search();
		}

		internal SearchMsgsFrame() : base(ObjTypes.SEARCH_MSGS, false)
		{
			InitializeComponent();
			foreach (User user in MessagesDAO.GetChatUsers())
				lstUsers.Items.Add(user, true);
			foreach (MessageTypeData mtd in MessageUtils.GetMessageTypes())
				lstTypes.Items.Add(mtd, true);
		}

		internal string SearchText
		{
			get { return txtSearch.Text; }
			set { txtSearch.Text = value; }
		}

		/// <summary>
		/// Runs the search; returns the messages found.
		/// </summary>
		internal ArrayList Search()
		{
			// The text is trimmed before searching. Days back comes from a decimal control with
			// range 0 to 3650, so the cast to int cannot overflow.
			ArrayList alMsgs = SearchDAO.SearchMessages(txtSearch.Text.Trim(), MessagesHistoryFrame.GetCheckedUsers(lstUsers),
				MessagesHistoryFrame.GetCheckedTypes(lstTypes), (int)numDaysBack.Value, null);
			MessagesHistoryFrame.ListMessages(lstMessages, alMsgs);
			return alMsgs;
		}

		private void btnSearch_Click(object sender, EventArgs e)
		{
			try
			{
				Search();
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		private void lstMessages_DoubleClick(object sender, EventArgs e)
		{
			// A double-click on empty space selects no row, so there is nothing to open.
			if (lstMessages.SelectedItems.Count == 0)
				return;
			try
			{
				// The row's Tag must hold a UserMessage. Any other Tag makes the cast throw, and
				// the error is shown by the catch below.
				UserMessage msg = (UserMessage)lstMessages.SelectedItems[0].Tag;
				object obj = MessageUtils.GetMessageLinkedObj((MessageType)msg.msgType, msg.msgPar1ID, msg.msgPar2ID);
				if (obj != null)
					ObjectFrames.OpenObjectFrame(obj);
				else if (msg.msgType == (int)MessageType.MSG_USER_TALK)
				{
					// The partner is the side other than the logged-in user. For example, a
					// message sent by user 5 to user 7, opened by user 5, gives partner 7; opened
					// by user 7, it gives partner 5.
					long lPartner = (msg.msgSentBy == Globals.loggedUserID ? msg.msgUsID : msg.msgSentBy);
					((ConversationFrame)ObjectFrames.OpenObjectFrame(ObjTypes.MSG_CONVERSATION, CacheDAO.GetUserByID(lPartner))).ShowConversation(msg.msgConvID);
				}
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		#region designer
		private Panel pnlLeft;
		private Label lblSearch, lblUsers, lblTypes, lblDaysBack;
		private TextBox txtSearch;
		private CheckedListBox lstUsers, lstTypes;
		private NumericUpDown numDaysBack;
		private Button btnSearch;
		private ListView lstMessages;

		private void InitializeComponent()
		{
			pnlLeft = new Panel();
			lblSearch = new Label();
			lblUsers = new Label();
			lblTypes = new Label();
			lblDaysBack = new Label();
			txtSearch = new TextBox();
			lstUsers = new CheckedListBox();
			lstTypes = new CheckedListBox();
			numDaysBack = new NumericUpDown();
			btnSearch = new Button();
			lstMessages = new ListView();
			SuspendLayout();
			pnlLeft.Dock = DockStyle.Left;
			pnlLeft.Width = 210;
			lblSearch.Location = new Point(4, 4);
			lblSearch.Size = new Size(200, 18);
			lblSearch.Text = "Text:";
			txtSearch.Location = new Point(4, 24);
			txtSearch.Size = new Size(200, 20);
			lblUsers.Location = new Point(4, 50);
			lblUsers.Size = new Size(200, 18);
			lblUsers.Text = "Users:";
			lstUsers.Location = new Point(4, 70);
			lstUsers.Size = new Size(200, 110);
			lstUsers.CheckOnClick = true;
			lblTypes.Location = new Point(4, 186);
			lblTypes.Size = new Size(200, 18);
			lblTypes.Text = "Message types:";
			lstTypes.Location = new Point(4, 206);
			lstTypes.Size = new Size(200, 130);
			lstTypes.CheckOnClick = true;
			lblDaysBack.Location = new Point(4, 344);
			lblDaysBack.Size = new Size(90, 18);
			lblDaysBack.Text = "Days back:";
			numDaysBack.Location = new Point(100, 342);
			numDaysBack.Size = new Size(60, 20);
			numDaysBack.Maximum = 3650;
			numDaysBack.Value = 30;
			btnSearch.Location = new Point(4, 370);
			btnSearch.Size = new Size(200, 23);
			btnSearch.Text = "Search";
			btnSearch.Click += new EventHandler(btnSearch_Click);
			pnlLeft.Controls.AddRange(new Control[] { lblSearch, txtSearch, lblUsers, lstUsers, lblTypes, lstTypes, lblDaysBack, numDaysBack, btnSearch });
			lstMessages.Dock = DockStyle.Fill;
			lstMessages.View = View.Details;
			lstMessages.FullRowSelect = true;
			lstMessages.Columns.Add("Sent", 130);
			lstMessages.Columns.Add("From", 90);
			lstMessages.Columns.Add("To", 90);
			lstMessages.Columns.Add("Type", 110);
			lstMessages.Columns.Add("Message", 300);
			lstMessages.DoubleClick += new EventHandler(lstMessages_DoubleClick);
			AcceptButton = btnSearch;
			ClientSize = new Size(800, 420);
			Controls.Add(lstMessages);
			Controls.Add(pnlLeft);
			Text = "Search messages";
			ResumeLayout(false);
		}
		#endregion
	}
}
