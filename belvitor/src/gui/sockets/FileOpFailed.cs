namespace belvitor.gui.sockets
{
	/// <summary>
	/// Representa o método ao qual será passado o evento FileOpFailed.
	/// </summary>
	internal delegate void FileOpFailed(object sender, FileEventArgs e);
}
