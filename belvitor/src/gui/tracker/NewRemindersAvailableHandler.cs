namespace belvitor.gui.tracker
{
	/// <summary>
	/// Representa a função que manipulará evento NewRemindersAvailable.
	/// </summary>
	internal delegate void NewRemindersAvailableHandler(object sender, ListEventArgs e);
}
