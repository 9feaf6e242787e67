/*
 * Declares a late-bound COM view of one recipient. Each member call goes through IDispatch::Invoke
 * by its DispId rather than by vtable slot, so the order of members here has no effect, but every
 * DispId must match the one the COM object exposes. Strings cross as BSTRs, and Application and
 * Parent come back as COM interface pointers.
 */
namespace Outlook
{
    using System.Runtime.InteropServices;

	/// <summary>
	/// DispatchInterface Recipient
	/// </summary>
	[ComImport]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[Guid("00063045-0000-0000-C000-000000000046")]
    public interface Recipient
    {
        #region Recipient MemberFunctions

		[DispId(12291)]
        string Address
		{
			[DispId(12291)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		[DispId(61440)]
        Application Application
		{
			[DispId(61440)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		[DispId(106)]
        string AutoResponse
		{
			[DispId(106)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			// The setter reuses DispId 106, and Invoke tells it apart from the getter by the
			// property-put flag.
			[DispId(106)]
			[param: In, MarshalAs(UnmanagedType.BStr)]
			set;
		}

		[DispId(110)]
        void Delete();

		[DispId(61470)]
        string EntryID
		{
			[DispId(61470)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		/// <summary>
		/// CompleteFormat is an optional VARIANT. When a C# caller leaves it out, Type.Missing is
		/// sent, which reaches COM as an argument that was not supplied.
		/// </summary>
		[DispId(111)]
		[return: MarshalAs(UnmanagedType.BStr)]
        string FreeBusy([In] System.DateTime Start, [In] int MinPerChar, [In, Optional, MarshalAs(UnmanagedType.Struct)] object CompleteFormat);

		[DispId(102)]
        OlResponseStatus MeetingResponseStatus
		{
			[DispId(102)]
			get;
			[DispId(102)]
			[param: In]
			set;
		}

		[DispId(12289)]
        string Name
		{
			[DispId(12289)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		/// <summary>
		/// Parent comes back as a raw IDispatch object, so callers must cast it or bind late to use
		/// it.
		/// </summary>
		[DispId(109)]
        object Parent
		{
			[DispId(109)]
			[return: MarshalAs(UnmanagedType.IDispatch)]
			get;
		}

		[DispId(113)]
        bool Resolve();

		[DispId(100)]
        bool Resolved
		{
			[DispId(100)]
			get;
		}

		[DispId(118)]
        OlTrackingStatus TrackingStatus
		{
			[DispId(118)]
			get;
			[DispId(118)]
			[param: In]
			set;
		}

		[DispId(119)]
        System.DateTime TrackingStatusTime
		{
			[DispId(119)]
			get;
			[DispId(119)]
			[param: In]
			set;
		}

		[DispId(112)]
        int Type
		{
			[DispId(112)]
			get;
			[DispId(112)]
			[param: In]
			set;
		}

		#endregion
    }
}
