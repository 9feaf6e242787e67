namespace belvitor.gui.tracker
{
	/// <summary>
	/// Representa a função que manipulará evento NewUpdatesAvailableHandler.
	/// </summary>
	internal delegate void NewUpdatesAvailableHandler(object sender, ListEventArgs e);
}
