using System;
using System.Collections;
using System.Windows.Forms;

using belvitor.db.dao;
using belvitor.db.model;
using belvitor.gui.main;
using belvitor.gui.tools;

namespace belvitor.gui.messages
{
	/// <summary>
	/// The lists the messages screens share (history, search of messages): users, message types and messages.
	/// </summary>
	internal static class MessageListUtils
	{
		/// <summary>
		/// Lists the chat users and the message types, all checked.
		/// </summary>
		internal static void FillUsersAndTypes(CheckedListBox lstUsers, CheckedListBox lstTypes)
		{
			foreach (User user in MessagesDAO.GetChatUsers())
				lstUsers.Items.Add(user, true);
			foreach (MessageTypeData mtd in MessageUtils.GetMessageTypes())
				lstTypes.Items.Add(mtd, true);
		}

		/// <summary>
		/// The IDs of the checked users, as a list string.
		/// </summary>
		internal static string GetCheckedUsers(CheckedListBox lstUsers)
		{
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
		internal static void FillMessages(ListView lstMessages, IList alMsgs)
		{
			lstMessages.BeginUpdate();
			lstMessages.Items.Clear();
			foreach (UserMessage msg in alMsgs)
			{
				ListViewItem lvi = new ListViewItem(msg.msgSent.ToString());
				lvi.SubItems.Add(CacheDAO.GetUserName(msg.msgSentBy));
				lvi.SubItems.Add(CacheDAO.GetUserName(msg.msgUsID));
				lvi.SubItems.Add(MessageUtils.GetMessageTypeName((MessageType)msg.msgType));
				lvi.SubItems.Add(msg.msgText);
				lvi.Tag = msg;
				lstMessages.Items.Add(lvi);
			}
			lstMessages.EndUpdate();
		}

		/// <summary>
		/// Opens the object the message is about; false when it has none.
		/// </summary>
		internal static bool OpenLinkedObject(UserMessage msg)
		{
			object obj = MessageUtils.GetMessageLinkedObj((MessageType)msg.msgType, msg.msgPar1ID, msg.msgPar2ID);
			if (obj != null)
				ObjectFrames.OpenObjectFrame(obj);
			return obj != null;
		}

	}
}
