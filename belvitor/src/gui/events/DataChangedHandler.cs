namespace belvitor.gui.events
{
	/// <summary>
	/// Representa a função que manipulará o evento DataChanged.
	/// </summary>
	internal delegate void DataChangedHandler(object source, DataChangeEventArgs e);
}
