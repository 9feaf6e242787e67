/*
 * Runs one background worker thread at a time, whose work is done by a TrackerThread object. Two
 * manual-reset events are handed to that object: StartTracker resets them and starts the thread,
 * and StopTracker only sets the stop event without waiting. The trackerThread field is cleared
 * when Run returns, which lets IsTrackerAlive report false and allows another start.
 */
using System;
using System.Threading;

using System.Windows.Forms;

namespace belvitor.gui.tracker {

	class TrackerController
	{
	    /// <summary>
	    /// These internal fields are not used in this class; the TrackerThread object receives this
	    /// controller and can reach them.
	    /// </summary>
	    internal NewMessagesAvailableHandler newMessagesAvailableHandler;
	    internal NewRemindersAvailableHandler newRemindersAvailableHandler;
	    internal NewUpdatesAvailableHandler newUpdatesAvailableHandler;
	    internal TrackerFinishedHandler trackerFinishedHandler;
	    internal UpdateOnlineUsersHandler updateOnlineUsersHandler;

	  private System.Windows.Forms.Control control;

		private System.Threading.ManualResetEvent m_EventStopThread;
		private System.Threading.ManualResetEvent m_EventThreadStopped;
		private System.Threading.Thread trackerThread;

	  internal TrackerController(Control control) {
	    this.control = control;

  		m_EventStopThread = new ManualResetEvent(false);
			m_EventThreadStopped = new ManualResetEvent(false);
	  }

		internal void StartTracker() {
      if (trackerThread != null) {
        throw new Exception("Please stop the previous tracker first!");
      }
      
			// Resetting both events clears any stop signal left from an earlier run, so the new
			// thread does not see a stop request at once.
			m_EventStopThread.Reset();
			m_EventThreadStopped.Reset();

      trackerThread = new Thread(TrackerThreadFunction);
      trackerThread.Name = "BelviTor Services";
      // Copying the cultures makes the worker thread format values and load resources the same way
      // as the thread that started it.
      trackerThread.CurrentCulture = Thread.CurrentThread.CurrentCulture;
      trackerThread.CurrentUICulture = Thread.CurrentThread.CurrentUICulture;
      trackerThread.Start();
		}

		internal void StopTracker() {
			if (trackerThread != null) {
				m_EventStopThread.Set();
    	}
  	}

    internal bool IsTrackerAlive()
		{
      return (trackerThread != null);
		}

    private void TrackerThreadFunction()
    {
	    TrackerThread trackerThreadObject = new TrackerThread(m_EventStopThread, m_EventThreadStopped, this, control);
      trackerThreadObject.Run();
      // Clearing the field happens on the worker thread, only after Run returns, so StartTracker
      // keeps throwing until then.
      trackerThread = null;
    }
	}
}
