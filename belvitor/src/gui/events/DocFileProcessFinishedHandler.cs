namespace belvitor.gui.events
{
	/// <summary>
	/// Representa a função que manipulará o evento DocFileProcessFinished.
	/// </summary>
	internal delegate void DocFileProcessFinishedHandler(object source, DocFileProcessFinishedEventArgs e);
}
