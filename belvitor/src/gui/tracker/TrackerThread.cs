using System;
using System.Collections;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

using belvitor.db;
using belvitor.db.dao;
using belvitor.db.model;
using belvitor.gui.tools;
using belvitor.gui.webupdater;

namespace belvitor.gui.tracker
{
	/// <summary>
	/// The services thread: user host heartbeat, new messages, online users, reminders and a new version of the program.
	/// </summary>
	internal class TrackerThread
	{
		#region fields
		/// <summary>Pause between two passes (ms); under the 2 minutes of the online window.</summary>
		internal static int iInterval = 30000;

		private ManualResetEvent stop;
		private ManualResetEvent stopped;
		private TrackerController owner;
		private Control control;

		// messages and reminders already reported (reported once)
		private Hashtable htReported = new Hashtable();
		// the vendor's server is asked for a new version once a run
		private bool bUpdatesChecked = false;
		#endregion

		internal TrackerThread(ManualResetEvent stop, ManualResetEvent stopped, TrackerController owner, Control control)
		{
			this.stop = stop;
			this.stopped = stopped;
			this.owner = owner;
			this.control = control;
		}

		#region Run
		/// <summary>
		/// Runs one pass at once, then another every iInterval ms until stop is set. The WaitOne
		/// doubles as the pause and the stop check. A failing pass is logged and the loop goes on.
		/// </summary>
		internal void Run()
		{
			try
			{
				do
				{
					try
					{
						// Passes are skipped, but the wait still runs, until the data are inited
						// and a user is logged in.
						if (HibernateUtil.IsDataInited() && Globals.loggedUserID != 0)
							DoPass();
					}
					catch (Exception ex)
					{
						Globals.LogError(ex);
					}
				}
				while (!stop.WaitOne(iInterval, false));
			}
			finally
			{
				// stopped is set before the finished handler is posted. BeginInvoke only queues
				// the call, so this thread can end even while the UI thread is blocked.
				stopped.Set();
				if (owner.trackerFinishedHandler != null && CanInvoke())
				{
					try { control.BeginInvoke(owner.trackerFinishedHandler, this, EventArgs.Empty); }
					catch (Exception ex) { Globals.LogError(ex); }
				}
			}
		}

		private void DoPass()
		{
			// The ID is read once so that the whole pass works for a single user, even if the
			// login changes meanwhile.
			long lUsID = Globals.loggedUserID;

			// heartbeat
			NetUtils.UpdateUserHost(Globals.userHost);

			// new messages
			if (MessagesDAO.CheckForActiveUserMessages(lUsID) > 0)
			{
				ArrayList alNew = new ArrayList();
				foreach (UserMessage msg in MessagesDAO.GetActiveUserMessages(lUsID))
				{
					// The prefixes keep message, process and appointment IDs apart in one table.
					// Nothing is ever removed, so each key is reported at most once per run.
					if (!htReported.ContainsKey("msg" + msg.msgID))
					{
						htReported["msg" + msg.msgID] = true;
						alNew.Add(msg);
					}
				}
				if (alNew.Count > 0)
					Raise(owner.newMessagesAvailableHandler, new ListEventArgs(alNew));
			}

			// online users
			Raise(owner.updateOnlineUsersHandler, new ListEventArgs(MessagesDAO.GetActiveUsersIDs()));

			// reminders: due processes and appointments to remind
			ArrayList alReminders = new ArrayList();
			foreach (Process proc in ProcessesDAO.GetActiveDueProcessesForUser(CacheDAO.GetUserByID(lUsID), DateTime.Now))
			{
				if (!htReported.ContainsKey("pr" + proc.prID))
				{
					htReported["pr" + proc.prID] = true;
					alReminders.Add(proc);
				}
			}
			// Appointments from MaxReminderDays before today to MaxReminderDays after it are
			// checked.
			foreach (Appointment appoint in AppointDAO.GetValidAppointsInDateRange(DateTime.Today.AddDays(-AppointUtils.MaxReminderDays), DateTime.Today.AddDays(AppointUtils.MaxReminderDays)))
			{
				// once per reminder time: a dismissed or snoozed reminder comes again at its next time
				if (AppointUtils.IsToRemindAppointment(appoint) && !htReported.ContainsKey("ap" + appoint.apID + "@" + appoint.apReminderTime))
				{
					htReported["ap" + appoint.apID + "@" + appoint.apReminderTime] = true;
					alReminders.Add(appoint);
				}
			}
			if (alReminders.Count > 0)
				Raise(owner.newRemindersAvailableHandler, new ListEventArgs(alReminders));

			// new version: the version data (version, download link) of the updates server
			if (!bUpdatesChecked && owner.newUpdatesAvailableHandler != null)
			{
				// The flag is set before the download, so a check that throws is not retried in
				// this run.
				bUpdatesChecked = true;
				// Line one is the version; the whole list is passed on, and UpdateDialog takes
				// line two as the download link. Empty content gives no lines and no event.
				string[] asData = FileDownloader.GetServiceContent("version", true).Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
				Version v = Assembly.GetExecutingAssembly().GetName().Version;
				// Only Major.Minor.Build are compared, and the revision is ignored. For example, a
				// server "2.1.5" against a running 2.1.4.x raises the event.
				if (asData.Length > 0 && Globals.CompareVersions(asData[0].Trim(), v.Major + "." + v.Minor + "." + v.Build) > 0)
					Raise(owner.newUpdatesAvailableHandler, new ListEventArgs(asData));
			}
		}
		#endregion

		#region events
		private bool CanInvoke()
		{
			return control != null && !control.IsDisposed && control.IsHandleCreated;
		}

		private void Raise(Delegate handler, ListEventArgs e)
		{
			if (handler == null || !CanInvoke())
				return;
			// Invoke blocks this thread until the handler has run on the UI thread.
			control.Invoke(handler, this, e);
		}
		#endregion
	}
}
