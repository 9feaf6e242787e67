namespace belvitor.gui.sockets
{
	/// <summary>
	/// Representa o método ao qual será passado o evento FileOpStarted.
	/// </summary>
	internal delegate void FileOpStarted(object sender, FileEventArgs e);
}
