namespace belvitor.gui.sockets
{
	/// <summary>
	/// Representa o método ao qual será passado o evento FileOpCanceled.
	/// </summary>
	internal delegate void FileOpCanceled(object sender, FileEventArgs e);
}
