using System;

namespace belvitor.gui.events
{
	/// <summary>
	/// Summary description for RestartAppEventArgs.
	/// </summary>
	internal class RestartAppEventArgs:EventArgs
	{
        /// <summary>
        /// Carries no data; raising the event is the whole message.
        /// </summary>
        internal RestartAppEventArgs()
		{
		}		
	}
}
