/*
 * Handler signature that receives ScrollItemEventArgs for a data-bound scroll item.
 */
namespace belvitor.gui.components
{
	public delegate void ScrollItemDataBound(object sender, ScrollItemEventArgs e);
}
