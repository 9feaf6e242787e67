namespace belvitor.gui.tracker
{
	/// <summary>
	/// Representa a função que manipulará evento NewMessagesAvailable.
	/// </summary>
	internal delegate void NewMessagesAvailableHandler(object sender, ListEventArgs e);
}
