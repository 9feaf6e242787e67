namespace belvitor.gui.events
{
	/// <summary>
	/// Representa a função que manipulará o evento RestartApp.
	/// </summary>
	internal delegate void RestartAppHandler(object source, RestartAppEventArgs e);
}
