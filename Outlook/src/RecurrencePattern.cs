/*
 * Declares a late-bound IDispatch view of a recurrence rule in which every member is a read-write
 * property. Each get and set pair shares one DispId, and Invoke picks the direction from its
 * property-get or property-put flag. DateTime values cross as OLE Automation DATEs, enums as their
 * underlying integers, and bools as VARIANT_BOOL.
 */
namespace Outlook
{
    using System.Runtime.InteropServices;

	/// <summary>
	/// DispatchInterface RecurrencePattern
	/// </summary>
	[ComImport]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[Guid("00063044-0000-0000-C000-000000000046")]
    public interface RecurrencePattern
    {
        #region RecurrencePattern MemberFunctions

		[DispId(4096)]
        int DayOfMonth
		{
			[DispId(4096)]
			get;
			[DispId(4096)]
			[param: In]
			set;
		}

		/// <summary>
		/// DayOfWeekMask crosses as the underlying integer of OlDaysOfWeek, so whatever value the
		/// caller builds is sent with no managed range check.
		/// </summary>
		[DispId(4097)]
        OlDaysOfWeek DayOfWeekMask
		{
			[DispId(4097)]
			get;
			[DispId(4097)]
			[param: In]
			set;
		}

		[DispId(4109)]
        int Duration
		{
			[DispId(4109)]
			get;
			[DispId(4109)]
			[param: In]
			set;
		}

		/// <summary>
		/// EndTime, like the other DateTime members, is converted to an OLE Automation DATE: a
		/// double that holds whole days plus a fraction for the time of day.
		/// </summary>
		[DispId(4108)]
        System.DateTime EndTime
		{
			[DispId(4108)]
			get;
			[DispId(4108)]
			[param: In]
			set;
		}

		[DispId(4099)]
        int Instance
		{
			[DispId(4099)]
			get;
			[DispId(4099)]
			[param: In]
			set;
		}

		[DispId(4100)]
        int Interval
		{
			[DispId(4100)]
			get;
			[DispId(4100)]
			[param: In]
			set;
		}

		[DispId(4102)]
        int MonthOfYear
		{
			[DispId(4102)]
			get;
			[DispId(4102)]
			[param: In]
			set;
		}

		[DispId(4107)]
        bool NoEndDate
		{
			[DispId(4107)]
			get;
			[DispId(4107)]
			[param: In]
			set;
		}

		[DispId(4101)]
        int Occurrences
		{
			[DispId(4101)]
			get;
			[DispId(4101)]
			[param: In]
			set;
		}

		[DispId(4098)]
        System.DateTime PatternEndDate
		{
			[DispId(4098)]
			get;
			[DispId(4098)]
			[param: In]
			set;
		}

		[DispId(4104)]
        System.DateTime PatternStartDate
		{
			[DispId(4104)]
			get;
			[DispId(4104)]
			[param: In]
			set;
		}

		[DispId(4103)]
        OlRecurrenceType RecurrenceType
		{
			[DispId(4103)]
			get;
			[DispId(4103)]
			[param: In]
			set;
		}

		[DispId(4106)]
        bool Regenerate
		{
			[DispId(4106)]
			get;
			[DispId(4106)]
			[param: In]
			set;
		}

		[DispId(4105)]
        System.DateTime StartTime
		{
			[DispId(4105)]
			get;
			[DispId(4105)]
			[param: In]
			set;
		}

		#endregion
    }
}
