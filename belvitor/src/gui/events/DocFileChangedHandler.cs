namespace belvitor.gui.events
{
	/// <summary>
	/// Representa a função que manipulará o evento DocFileChanged.
	/// </summary>
	internal delegate void DocFileChangedHandler(object source, DocFileChangedEventArgs e);
}
