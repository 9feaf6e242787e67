/*
 * Recurrence patterns; the numbering skips 4, so a cast from 4 names no member.
 */
namespace belvitor.gui.appointments
{
	public enum RecurrenceType
	{
		Daily = 0,
		Weekly = 1,
		Monthly = 2,
		MonthlyNth = 3,
		Yearly = 5,
		YearlyNth = 6
	}
}
