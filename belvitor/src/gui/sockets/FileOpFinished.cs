namespace belvitor.gui.sockets
{
	/// <summary>
	/// Representa o método ao qual será passado o evento FileOpFinished.
	/// </summary>
	internal delegate void FileOpFinished(object sender, FileEventArgs e);
}
