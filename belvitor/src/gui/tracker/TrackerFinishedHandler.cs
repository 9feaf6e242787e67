using System;

namespace belvitor.gui.tracker
{
/// <summary>
	/// Representa a função que manipulará evento TrackerFinished.
	/// </summary>
	internal delegate void TrackerFinishedHandler(object sender, EventArgs e);
}
