/*
 * Browses the message history of selected users, one day at a time. The constructor fills two
 * checked lists with the chat users and the message types, all ticked. FillDates asks for the
 * distinct days that have messages of the ticked users within the chosen number of days back, then
 * selects the first day. That selection raises lstDates_SelectedIndexChanged, which loads the
 * day's messages, filtered by the ticked users and types, into the list view. Each row keeps its
 * UserMessage in Tag, so a double-click can open the object the message links to.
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
	/// Messages exchanged with the chosen users, per day, of the chosen types.
	/// </summary>
	class MessagesHistoryFrame : SingleChildFrame
	{
		protected override void FillFrame()
		{
			FillDates();
		}

		internal MessagesHistoryFrame() : base(ObjTypes.MSG_HISTORY, true)
		{
			InitializeComponent();
			// Every user and every type starts ticked, so the first view covers all of them.
			foreach (User user in MessagesDAO.GetChatUsers())
				lstUsers.Items.Add(user, true);
			foreach (MessageTypeData mtd in MessageUtils.GetMessageTypes())
				lstTypes.Items.Add(mtd, true);
		}

		/// <summary>
		/// Shows only the messages of this type.
		/// </summary>
		internal int SelMsgType
		{
			set
			{
				// Ticks only the type whose ID equals the value and unticks all others; an ID that
				// matches no type leaves nothing ticked.
				for (int i = 0; i < lstTypes.Items.Count; i++)
					lstTypes.SetItemChecked(i, ((MessageTypeData)lstTypes.Items[i]).MsgTypeID == value);
				// Before the window handle exists, the setter only changes the ticks and does not
				// refresh.
				if (IsHandleCreated)
					RefreshForm();
			}
		}

		/// <summary>
		/// The IDs of the checked users, as a list string.
		/// </summary>
		internal static string GetCheckedUsers(CheckedListBox lstUsers)
		{
			// IDs are collected in the list's own order, and only from ticked items.
			ArrayList al = new ArrayList();
			foreach (User user in lstUsers.CheckedItems)
				al.Add(user.usID);
			return StringUtils.ListToString(al);
		}

		/// <summary>
		/// The IDs of the checked message types, as a list string.
		/// </summary>
		internal static string GetCheckedTypes(CheckedListBox lstTypes)
		{
			ArrayList al = new ArrayList();
			foreach (MessageTypeData mtd in lstTypes.CheckedItems)
				al.Add(mtd.MsgTypeID);
			return StringUtils.ListToString(al);
		}

		/// <summary>
		/// Lists the messages: sent, from, to, type and text.
		/// </summary>
		internal static void ListMessages(ListView lstMessages, IList alMsgs)
		{
			// BeginUpdate and EndUpdate stop the list from repainting on each added row.
			lstMessages.BeginUpdate();
			lstMessages.Items.Clear();
			foreach (UserMessage msg in alMsgs)
			{
				ListViewItem lvi = new ListViewItem(msg.msgSent.ToString());
				// The sub-items must follow the column order set in InitializeComponent: From is
				// msgSentBy and To is msgUsID.
				lvi.SubItems.Add(CacheDAO.GetUserName(msg.msgSentBy));
				lvi.SubItems.Add(CacheDAO.GetUserName(msg.msgUsID));
				lvi.SubItems.Add(MessageUtils.GetMessageTypeName((MessageType)msg.msgType));
				lvi.SubItems.Add(msg.msgText);
				// Tag keeps the message so lstMessages_DoubleClick can read its type and parameter
				// IDs.
				lvi.Tag = msg;
				lstMessages.Items.Add(lvi);
			}
			lstMessages.EndUpdate();
		}

		/// <summary>
		/// The days with messages of the checked users.
		/// </summary>
		internal void FillDates()
		{
			lstDates.Items.Clear();
			// The messages are cleared too, so a search that finds no days leaves no rows from the
			// previously shown day.
			lstMessages.Items.Clear();
			// numDaysBack ranges from 0 to 3650 and defaults to 30; its decimal value is truncated
			// to an int.
			foreach (DateTime dt in MessagesDAO.GetDistinctMessageDatesForUsers(GetCheckedUsers(lstUsers), (int)numDaysBack.Value))
				lstDates.Items.Add(dt);
			// Setting SelectedIndex from -1 to 0 raises SelectedIndexChanged, which loads that
			// day's messages.
			if (lstDates.Items.Count > 0)
				lstDates.SelectedIndex = 0;
		}

		/// <summary>
		/// The messages of the day.
		/// </summary>
		internal void FillMessages(DateTime dtDate)
		{
			ListMessages(lstMessages, MessagesDAO.GetValidMessagesForDateUsersAndTypes(dtDate, GetCheckedUsers(lstUsers), GetCheckedTypes(lstTypes)));
		}

		internal int DatesCount
		{
			get { return lstDates.Items.Count; }
		}

		internal int MessagesCount
		{
			get { return lstMessages.Items.Count; }
		}

		private void lstDates_SelectedIndexChanged(object sender, EventArgs e)
		{
			try
			{
				// SelectedItem is null while the date list is being cleared. Errors are shown to
				// the user and not thrown out of the event handler.
				if (lstDates.SelectedItem != null)
					FillMessages((DateTime)lstDates.SelectedItem);
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		private void lstMessages_DoubleClick(object sender, EventArgs e)
		{
			if (lstMessages.SelectedItems.Count == 0)
				return;
			try
			{
				UserMessage msg = (UserMessage)lstMessages.SelectedItems[0].Tag;
				// The linked object is resolved from the message type and its two parameter IDs;
				// when the result is null, nothing opens.
				object obj = MessageUtils.GetMessageLinkedObj((MessageType)msg.msgType, msg.msgPar1ID, msg.msgPar2ID);
				if (obj != null)
					ObjectFrames.OpenObjectFrame(obj);
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		#region designer
		private Panel pnlLeft;
		private CheckedListBox lstUsers, lstTypes;
		private Label lblUsers, lblTypes, lblDaysBack;
		private NumericUpDown numDaysBack;
		private Button btnRefresh;
		private ListBox lstDates;
		private ListView lstMessages;

		private void InitializeComponent()
		{
			pnlLeft = new Panel();
			lstUsers = new CheckedListBox();
			lstTypes = new CheckedListBox();
			lblUsers = new Label();
			lblTypes = new Label();
			lblDaysBack = new Label();
			numDaysBack = new NumericUpDown();
			btnRefresh = new Button();
			lstDates = new ListBox();
			lstMessages = new ListView();
			SuspendLayout();
			pnlLeft.Dock = DockStyle.Left;
			pnlLeft.Width = 210;
			lblUsers.Location = new Point(4, 4);
			lblUsers.Size = new Size(200, 18);
			lblUsers.Text = "Users:";
			lstUsers.Location = new Point(4, 24);
			lstUsers.Size = new Size(200, 130);
			lstUsers.CheckOnClick = true;
			lblTypes.Location = new Point(4, 160);
			lblTypes.Size = new Size(200, 18);
			lblTypes.Text = "Message types:";
			lstTypes.Location = new Point(4, 180);
			lstTypes.Size = new Size(200, 150);
			lstTypes.CheckOnClick = true;
			lblDaysBack.Location = new Point(4, 340);
			lblDaysBack.Size = new Size(90, 18);
			lblDaysBack.Text = "Days back:";
			numDaysBack.Location = new Point(100, 338);
			numDaysBack.Size = new Size(60, 20);
			numDaysBack.Maximum = 3650;
			numDaysBack.Value = 30;
			btnRefresh.Location = new Point(4, 366);
			btnRefresh.Size = new Size(200, 23);
			btnRefresh.Text = "Show";
			btnRefresh.Click += delegate { RefreshForm(); };
			pnlLeft.Controls.AddRange(new Control[] { lblUsers, lstUsers, lblTypes, lstTypes, lblDaysBack, numDaysBack, btnRefresh });
			lstDates.Dock = DockStyle.Left;
			lstDates.Width = 110;
			lstDates.FormatString = "d";
			lstDates.FormattingEnabled = true;
			lstDates.SelectedIndexChanged += new EventHandler(lstDates_SelectedIndexChanged);
			lstMessages.Dock = DockStyle.Fill;
			lstMessages.View = View.Details;
			lstMessages.FullRowSelect = true;
			lstMessages.Columns.Add("Sent", 130);
			lstMessages.Columns.Add("From", 90);
			lstMessages.Columns.Add("To", 90);
			lstMessages.Columns.Add("Type", 110);
			lstMessages.Columns.Add("Message", 300);
			lstMessages.DoubleClick += new EventHandler(lstMessages_DoubleClick);
			ClientSize = new Size(900, 420);
			Controls.Add(lstMessages);
			Controls.Add(lstDates);
			Controls.Add(pnlLeft);
			Text = LangUtils.GetResString("objTypeMessage");
			ResumeLayout(false);
		}
		#endregion
	}
}
