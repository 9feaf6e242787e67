namespace belvitor.gui.events
{
	/// <summary>
	/// Representa a função que manipulará o evento DocFileClosed.
	/// </summary>
	internal delegate void DocFileClosedHandler(object source, DocFileClosedEventArgs e);
}
