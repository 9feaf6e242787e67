/*
 * Declares a late-bound IDispatch view of a recipient collection, which hands out Recipient
 * objects through Add and Item.
 */
namespace Outlook
{
    using System.Runtime.InteropServices;

	/// <summary>
	/// DispatchInterface Recipients
	/// </summary>
	[ComImport]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[Guid("0006303B-0000-0000-C000-000000000046")]
    public interface Recipients
    {
        #region Recipients MemberFunctions

		[DispId(111)]
		[return: MarshalAs(UnmanagedType.Interface)]
        Recipient Add([In, MarshalAs(UnmanagedType.BStr)] string Name);

		[DispId(80)]
        int Count
		{
			[DispId(80)]
			get;
		}

		/// <summary>
		/// Index crosses as a VARIANT, so any boxed value the COM side accepts can be passed, while
		/// Remove takes only an int.
		/// </summary>
		[DispId(81)]
		[return: MarshalAs(UnmanagedType.Interface)]
        Recipient Item([In, MarshalAs(UnmanagedType.Struct)] object Index);

		[DispId(84)]
        void Remove([In] int Index);

		[DispId(126)]
        bool ResolveAll();

		#endregion
    }
}
