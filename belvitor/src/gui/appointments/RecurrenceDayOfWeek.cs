/*
 * Day bit mask from Sunday = 1 to Saturday = 64; WEEKDAYS 62 is Monday to Friday, and WEEKENDS 65
 * is Sunday plus Saturday.
 */
namespace belvitor.gui.appointments
{
	public enum RecurrenceDayOfWeek
	{
		Sunday = 1,
		Monday = 2,
		Tuesday = 4,
		Wednesday = 8,
		Thursday = 16,
		Friday = 32,
		Saturday = 64,
		WEEKDAYS = 62,
		WEEKENDS = 65,
		ALL = 127,
		None = 0,			// aliases read by AppointRecurrenceDialog
		Workdays = WEEKDAYS
	}
}
