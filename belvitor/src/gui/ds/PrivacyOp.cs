/*
 * Privacy flags: 1, 2 and 4 are bits, 5 and 6 combine archive with one of the others, and -1 sets
 * every bit.
 */
namespace belvitor.gui.ds
{
	public enum PrivacyOp
	{
		FLAG_ALL = -1,
		FLAG_PRIVATE = 1,
		FLAG_SENS_DATA = 2,
		FLAG_QUICK_ARCH = 4,
		FLAG_PRIVATE_AND_ARCH = 5,
		FLAG_SENS_DATA_AND_ARCH = 6
	}
}
