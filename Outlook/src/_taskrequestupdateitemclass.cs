/*
 * Declares a managed class bound to the COM object named by its Guid, with every member an extern
 * call answered by that object. DispId values pick the dispatched member, and the MarshalAs
 * attributes set how strings, VARIANTs and interface pointers cross the boundary. Item events from
 * the source interface are exposed through _DItemEvents_Event. No managed state is kept.
 */
namespace Outlook
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The interface list ends with a double null and holds one entry.
    /// </summary>
    [ComSourceInterfaces("Outlook._DItemEvents\0\0")]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("00061051-0000-0000-C000-000000000046")]
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FCanCreate)]
    [ComImport]
    public class _TaskRequestUpdateItemClass : _DTaskRequestUpdateItem, _TaskRequestUpdateItem, _DItemEvents_Event
    {
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(61475)]
        public virtual extern void Close([In] OlInspectorClose SaveMode);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(61490)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        public virtual extern object Copy();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(61514)]
        public virtual extern void Delete();

        /// <summary>
        /// Modal travels as a VARIANT and may be omitted because of the Optional attribute.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(61606)]
        public virtual extern void Display([In, Optional, MarshalAs(UnmanagedType.Struct)] object Modal);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(61492)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        public virtual extern object Move([In, MarshalAs(UnmanagedType.Interface)] MAPIFolder DestFldr);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(61512)]
        public virtual extern void Save();

        /// <summary>
        /// Path is converted to a BSTR, and the optional Type travels as a VARIANT.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(61521)]
        public virtual extern void SaveAs([In, MarshalAs(UnmanagedType.BStr)] string Path, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Type);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(61491)]
        public virtual extern void PrintOut();

        /// <summary>
        /// AddToTaskList is passed as a bool, and the TaskItem comes back as a wrapped interface
        /// pointer.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(61460)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern TaskItem GetAssociatedTask([In] bool AddToTaskList);
    }
}
