namespace belvitor.gui.licmgr.chk
{
	/// <summary>
	/// Representa o método LicenseExpired.
	/// </summary>
	internal delegate void LicenseExpiredHandler();
}
