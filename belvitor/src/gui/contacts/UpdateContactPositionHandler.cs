/*
 * Handler signature that passes UpdateContactPositionEventArgs for contact position updates.
 */
namespace belvitor.gui.contacts
{
	internal delegate void UpdateContactPositionHandler(object source, UpdateContactPositionEventArgs e);
}
