/*
 * Stamp kinds with power-of-two values, so several can be combined bitwise.
 */
namespace Extended.Windows.Forms
{
	public enum StampActions
	{
		EditedBy = 1,
		DateTime = 2,
		Custom = 4
	}
}
