/*
 * Declares COM interop views of Outlook task items, task-request items and an action collection,
 * through which managed code calls the objects behind runtime-callable wrappers. The five
 * underscore-D interfaces are dispatch-only (InterfaceType 2 is
 * ComInterfaceType.InterfaceIsIDispatch), so each call is routed through IDispatch by its DispId
 * rather than by vtable slot. The four request interfaces repeat the same nine members with
 * identical DispIds, and _DTaskItem shares the first eight of them before adding task operations.
 * _IActions declares no InterfaceType and is therefore treated as dual, which makes its
 * declaration order significant. Values returned as IDispatch arrive as plain object and must be
 * cast by the caller.
 */
namespace Outlook
{
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Casting a wrapper to this interface queries the COM object for this Guid, and each call then
    /// goes through IDispatch by DispId, so the Guid and the DispIds must stay exactly as declared
    /// while member order does not matter.
    /// </summary>
    [Guid("00063036-0000-0000-C000-000000000046")]
    [ComImport]
    [InterfaceType((short) 2)]
    public interface _DTaskRequestItem
    {
        /// <summary>
        /// SaveMode is an OlInspectorClose value and crosses to the object as its underlying
        /// integer.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(61475)]
        void Close([In] OlInspectorClose SaveMode);
        /// <summary>
        /// The result is marshaled as IDispatch and typed as object, so callers must cast it to
        /// whatever interface they expect before using it.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(61490)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Copy();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(61514)]
        void Delete();
        /// <summary>
        /// Modal is marshaled as a VARIANT; because it is Optional, C# callers may omit it, and the
        /// compiler then passes Type.Missing, which arrives as a missing-argument VARIANT.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(61606)]
        void Display([In] [Optional] [MarshalAs(UnmanagedType.Struct)]  object Modal);
        /// <summary>
        /// DestFldr is passed as an interface pointer; the return value again comes back as
        /// IDispatch typed as object and needs a cast.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(61492)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Move([In] [MarshalAs(UnmanagedType.Interface)]  MAPIFolder DestFldr);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(61512)]
        void Save();
        /// <summary>
        /// Path is marshaled as a BSTR, and Type is an optional VARIANT that can be omitted the
        /// same way as Modal in Display.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(61521)]
        void SaveAs([In] [MarshalAs(UnmanagedType.BStr)]  string Path, [In] [Optional] [MarshalAs(UnmanagedType.Struct)]  object Type);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(61491)]
        void PrintOut();
        /// <summary>
        /// AddToTaskList is required; the result is marshaled as an interface pointer typed as
        /// TaskItem, so unlike Copy and Move no cast is needed.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(61460)]
        [return: MarshalAs(UnmanagedType.Interface)]
        TaskItem GetAssociatedTask([In] bool AddToTaskList);
    }

    /// <summary>
    /// Same nine members and DispIds as _DTaskRequestItem under its own Guid; TypeLibType 16 is
    /// TypeLibTypeFlags.FHidden, which marks the interface hidden in its type library.
    /// </summary>
    [Guid("00063037-0000-0000-C000-000000000046")]
    [ComImport]
    [TypeLibType((short) 16)]
    [InterfaceType((short) 2)]
    public interface _DTaskRequestUpdateItem
    {
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(61475)]
        void Close([In] OlInspectorClose SaveMode);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(61490)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Copy();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(61514)]
        void Delete();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(61606)]
        void Display([In] [Optional] [MarshalAs(UnmanagedType.Struct)]  object Modal);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(61492)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Move([In] [MarshalAs(UnmanagedType.Interface)]  MAPIFolder DestFldr);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(61512)]
        void Save();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(61521)]
        void SaveAs([In] [MarshalAs(UnmanagedType.BStr)]  string Path, [In] [Optional] [MarshalAs(UnmanagedType.Struct)]  object Type);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(61491)]
        void PrintOut();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(61460)]
        [return: MarshalAs(UnmanagedType.Interface)]
        TaskItem GetAssociatedTask([In] bool AddToTaskList);
    }

    /// <summary>
    /// Differs from _DTaskRequestUpdateItem only in its Guid; the order in which attributes are
    /// listed carries no meaning, so the varying order across these declarations changes nothing.
    /// </summary>
    [Guid("00063038-0000-0000-C000-000000000046")]
    [TypeLibType((short) 16)]
    [ComImport]
    [InterfaceType((short) 2)]
    public interface _DTaskRequestAcceptItem
    {
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(61475)]
        void Close([In] OlInspectorClose SaveMode);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(61490)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Copy();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(61514)]
        void Delete();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(61606)]
        void Display([In] [Optional] [MarshalAs(UnmanagedType.Struct)]  object Modal);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(61492)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Move([In] [MarshalAs(UnmanagedType.Interface)]  MAPIFolder DestFldr);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(61512)]
        void Save();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(61521)]
        void SaveAs([In] [MarshalAs(UnmanagedType.BStr)]  string Path, [In] [Optional] [MarshalAs(UnmanagedType.Struct)]  object Type);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(61491)]
        void PrintOut();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(61460)]
        [return: MarshalAs(UnmanagedType.Interface)]
        TaskItem GetAssociatedTask([In] bool AddToTaskList);
    }

    /// <summary>
    /// Members mirror the other three request interfaces one for one with identical DispIds, so a
    /// call written against one of them translates to the others after casting to the right Guid.
    /// </summary>
    [Guid("00063039-0000-0000-C000-000000000046")]
    [ComImport]
    [InterfaceType((short) 2)]
    [TypeLibType((short) 16)]
    public interface _DTaskRequestDeclineItem
    {
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(61475)]
		void Close([In] OlInspectorClose SaveMode);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(61490)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Copy();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(61514)]
        void Delete();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(61606)]
        void Display([In] [Optional] [MarshalAs(UnmanagedType.Struct)]  object Modal);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(61492)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Move([In] [MarshalAs(UnmanagedType.Interface)]  MAPIFolder DestFldr);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(61512)]
        void Save();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(61521)]
        void SaveAs([In] [MarshalAs(UnmanagedType.BStr)]  string Path, [In] [Optional] [MarshalAs(UnmanagedType.Struct)]  object Type);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(61491)]
        void PrintOut();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(61460)]
        [return: MarshalAs(UnmanagedType.Interface)]
        TaskItem GetAssociatedTask([In] bool AddToTaskList);
    }

    /// <summary>
    /// Dispatch view of the task item itself: the first eight members reuse the DispIds of the
    /// request interfaces, and the remaining ones add task operations, still bound only by Guid and
    /// DispId.
    /// </summary>
    [Guid("00063035-0000-0000-C000-000000000046")]
    [ComImport]
    [InterfaceType((short) 2)]
    public interface _DTaskItem
    {
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(61475)]
        void Close([In] OlInspectorClose SaveMode);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(61490)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Copy();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(61514)]
        void Delete();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(61606)]
        void Display([In] [Optional] [MarshalAs(UnmanagedType.Struct)]  object Modal);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(61492)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Move([In] [MarshalAs(UnmanagedType.Interface)]  MAPIFolder DestFldr);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(61512)]
        void Save();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(61521)]
        void SaveAs([In] [MarshalAs(UnmanagedType.BStr)]  string Path, [In] [Optional] [MarshalAs(UnmanagedType.Struct)]  object Type);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(61491)]
        void PrintOut();
        /// <summary>
        /// Assign and Respond return TaskItem directly as interface pointers, whereas
        /// GetRecurrencePattern and StatusReport return bare IDispatch objects that the caller has
        /// to cast.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(63008)]
        [return: MarshalAs(UnmanagedType.Interface)]
        TaskItem Assign();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(63010)]
        void CancelResponseState();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(61605)]
        void ClearRecurrencePattern();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(61604)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object GetRecurrencePattern();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(62989)]
        void MarkComplete();
        /// <summary>
        /// Unlike Display and SaveAs, fNoUI and fAdditionalTextDialog are not Optional, so both
        /// VARIANT arguments must be supplied on every call; Response is sent as the integer value
        /// of OlTaskResponse.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(63009)]
        [return: MarshalAs(UnmanagedType.Interface)]
        TaskItem Respond([In] OlTaskResponse Response, [In] [MarshalAs(UnmanagedType.Struct)]  object fNoUI, [In] [MarshalAs(UnmanagedType.Struct)]  object fAdditionalTextDialog);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(61557)]
        void Send();
        /// <summary>
        /// The boolean result is converted from the VARIANT that the dispatch call returns.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(63012)]
        bool SkipRecurrence();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(62994)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object StatusReport();
    }

    /// <summary>
    /// No InterfaceType is given, so the runtime treats this interface as dual and calls through
    /// vtable slots that follow the IDispatch methods in declaration order; reordering or inserting
    /// members would shift every slot after the change, and TypeLibType 16 again marks it hidden.
    /// </summary>
    [Guid("0006313E-0000-0000-C000-000000000046")]
    [ComImport]
    [TypeLibType((short) 16)]
    public interface _IActions
    {
        /// <summary>
        /// Count is read-only; its getter takes the first custom vtable slot, and DispId 80 only
        /// comes into play for callers going through IDispatch.
        /// </summary>
        [DispId(80)]
        int Count { [MethodImpl(MethodImplOptions.InternalCall)] get; }

        /// <summary>
        /// Takes no arguments and returns an Action marshaled as an interface pointer, so no cast
        /// is needed.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Action Add();
        /// <summary>
        /// Index is marshaled as a VARIANT, so any boxed managed value converts on the way in,
        /// whereas Remove accepts only an int.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Action Item([In] [MarshalAs(UnmanagedType.Struct)]  object Index);
        /// <summary>
        /// Index is a plain 32-bit integer, and no other signature for removal is declared here.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Remove([In] int Index);
    }
}
