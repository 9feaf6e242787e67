/*
 * Lists every chat user except the logged one, marks each online or offline, and opens a
 * conversation on double-click. RefreshForm overrides the base version, so there is no wait cursor
 * and no error dialog: it reads the online ids and only logs errors. FillList can also be called
 * with a given list of online ids, and GetUserState then reports the image key stored on that
 * user's row.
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
	/// The users to talk with, online or not.
	/// </summary>
	class MessageContactsFrame : SingleChildFrame
	{
		public override void RefreshForm()
		{
			try
			{
				FillList(MessagesDAO.GetActiveUsersIDs());
			}
			catch (Exception ex)
			{
				Globals.LogError(ex);
			}
		}

		internal MessageContactsFrame() : base(ObjTypes.MSG_USERS, true)
		{
			InitializeComponent();
		}

		/// <summary>
		/// Lists the other valid users; alActiveUsID: the online ones (tracker's UpdateOnlineUsers).
		/// </summary>
		internal void FillList(IList alActiveUsID)
		{
			ArrayList alActive = new ArrayList(alActiveUsID);
			lstUsers.BeginUpdate();
			lstUsers.Items.Clear();
			foreach (User user in MessagesDAO.GetChatUsers())
			{
				if (user.usID == Globals.loggedUserID)
					continue;
				// The image key sets both the dot and the State text; any key other than "user"
				// reads as offline.
				string sKey = MessageUtils.GetUserImageKey(user, alActive);
				ListViewItem lvi = new ListViewItem(user.ToString(), sKey);
				lvi.SubItems.Add(sKey == "user" ? "online" : "offline");
				lvi.Tag = user;
				lstUsers.Items.Add(lvi);
			}
			lstUsers.EndUpdate();
		}

		/// <summary>
		/// The image key ("user" online, "user_off" offline) shown for a user, null if not listed.
		/// </summary>
		internal string GetUserState(long lUsID)
		{
			foreach (ListViewItem lvi in lstUsers.Items)
				if (((User)lvi.Tag).usID == lUsID)
					return lvi.ImageKey;
			return null;
		}

		private void lstUsers_DoubleClick(object sender, EventArgs e)
		{
			// Without a selection, the double-click does nothing.
			if (lstUsers.SelectedItems.Count == 0)
				return;
			try
			{
				ObjectFrames.OpenObjectFrame(ObjTypes.MSG_CONVERSATION, lstUsers.SelectedItems[0].Tag);
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		#region designer
		private ListView lstUsers;
		private ImageList imgUsers;

		private static Bitmap NewDot(Color color)
		{
			Bitmap bmp = new Bitmap(16, 16);
			// Draws a 10-pixel dot inside a 16-pixel image, inset 3 pixels; it is used for the
			// online and offline icons.
			using (Graphics g = Graphics.FromImage(bmp))
			using (Brush brush = new SolidBrush(color))
				g.FillEllipse(brush, 3, 3, 10, 10);
			return bmp;
		}

		private void InitializeComponent()
		{
			lstUsers = new ListView();
			imgUsers = new ImageList();
			SuspendLayout();
			imgUsers.ImageSize = new Size(16, 16);
			imgUsers.Images.Add("user", NewDot(Color.Green));
			imgUsers.Images.Add("user_off", NewDot(Color.Gray));
			lstUsers.Dock = DockStyle.Fill;
			lstUsers.View = View.Details;
			lstUsers.FullRowSelect = true;
			lstUsers.SmallImageList = imgUsers;
			lstUsers.Columns.Add("User", 200);
			lstUsers.Columns.Add("State", 80);
			lstUsers.DoubleClick += new EventHandler(lstUsers_DoubleClick);
			ClientSize = new Size(300, 400);
			Controls.Add(lstUsers);
			Text = LangUtils.GetResString("msgTypeUserTalk");
			ResumeLayout(false);
		}
		#endregion
	}
}
