/*
 * Handler signature for a validating event that carries InputBoxValidatingArgs.
 */
namespace belvitor.gui.components
{
	public delegate void InputBoxValidatingHandler(object sender, InputBoxValidatingArgs e);
}
