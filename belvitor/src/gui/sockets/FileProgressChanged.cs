namespace belvitor.gui.sockets
{
	/// <summary>
	/// Representa o método ao qual será passado o evento FileProgressChanged.
	/// </summary>
	internal delegate void FileProgressChanged(object sender, FileEventArgs e);
}
