/*
 * Declares a creatable COM-imported coclass whose extern methods have no managed body, so the
 * runtime forwards each call to the COM object created from the CLSID in its Guid.
 * ClassInterfaceType.None stops a class interface from being generated. ComSourceInterfaces names
 * _DItemEvents as the event source behind _DItemEvents_Event.
 */
namespace Outlook
{
    using System.Runtime.InteropServices;

	[ComImport]
	[ClassInterface(ClassInterfaceType.None)]
	[TypeLibType(TypeLibTypeFlags.FCanCreate), Guid("00061060-0000-0000-C000-000000000046")]
	[ComSourceInterfaces(typeof(_DItemEvents))]
	public class RemoteItemClass : _DRemoteItem,RemoteItem,_DItemEvents_Event
	{
		#region _DRemoteItem MemberFunctions
		[DispId(61475)]
		public virtual extern void Close([In] OlInspectorClose SaveMode);

		[DispId(61490)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		public virtual extern object Copy();

		[DispId(61514)]
		public virtual extern void Delete();

		/// <summary>
		/// Modal is an optional VARIANT; if a C# caller omits it, it arrives as Type.Missing.
		/// </summary>
		[DispId(61606)]
		public virtual extern void Display([In, Optional, MarshalAs(UnmanagedType.Struct)] object Modal);

		[DispId(61492)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		public virtual extern object Move([In, MarshalAs(UnmanagedType.Interface)] MAPIFolder DestFldr);

		[DispId(61512)]
		public virtual extern void Save();

		[DispId(61521)]
		public virtual extern void SaveAs([In, MarshalAs(UnmanagedType.BStr)] string Path, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Type);

		[DispId(61491)]
		public virtual extern void PrintOut();


		#endregion
	}
}
