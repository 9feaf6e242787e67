namespace belvitor.gui.tracker
{
	/// <summary>
	/// Representa a função que manipulará os eventos de atualização de usuários online.
	/// </summary>
	internal delegate void UpdateOnlineUsersHandler(object sender, ListEventArgs e);
}
