/*
 * Declares managed views of Outlook COM types so .NET code can drive task items, task requests,
 * appointments, user properties and the application object. No member here has a managed body:
 * each one is either extern or an interface member, and the runtime forwards the call to the COM
 * server. The ComImport classes are bound to the server through their Guid. They expose item
 * operations under the same DispIds that _DAppointmentItem uses for its matching members. Item
 * events come through the _DItemEvents source interface. Results typed as object are IDispatch
 * pointers, so callers cast them to the interface they expect.
 */
namespace Outlook
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// COM class for a task item. Because of ClassInterfaceType.None, callers reach it only through
    /// the interfaces it lists, not through a generated class interface. The ComSourceInterfaces
    /// string is a double-null-terminated list that names a single event interface, and
    /// _DItemEvents_Event is how managed handlers attach to it.
    /// </summary>
    [ComImport, ClassInterface(ClassInterfaceType.None), ComSourceInterfaces("Outlook._DItemEvents\0\0"), TypeLibType((short) 2), Guid("00061032-0000-0000-C000-000000000046")]
    public class TaskItemClass : _DTaskItem, TaskItem, _DItemEvents_Event
    {
        /// <summary>
        /// Extern methods here have no IL body. InternalCall lets the runtime supply the call into
        /// COM, and the DispId picks the server member, so changing a DispId sends the call to a
        /// different member.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0xf023)]
        public virtual extern void Close([In] OlInspectorClose SaveMode);
        /// <summary>
        /// The copy comes back as a bare IDispatch object, so callers must cast it to TaskItem or
        /// another item interface themselves.
        /// </summary>
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0xf032)]
        public virtual extern object Copy();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0xf04a)]
        public virtual extern void Delete();
        /// <summary>
        /// Modal is an optional VARIANT, so any boxed value the caller passes goes to the server
        /// unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0xf0a6)]
        public virtual extern void Display([Optional, In, MarshalAs(UnmanagedType.Struct)] object Modal);
        /// <summary>
        /// The destination folder is marshaled as an interface pointer. The moved item is returned
        /// as an untyped IDispatch object.
        /// </summary>
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0xf034)]
        public virtual extern object Move([In, MarshalAs(UnmanagedType.Interface)] MAPIFolder DestFldr);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0xf048)]
        public virtual extern void Save();
        /// <summary>
        /// Path goes as a BSTR. Type is an optional VARIANT whose accepted values are decided by
        /// the server.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0xf051)]
        public virtual extern void SaveAs([In, MarshalAs(UnmanagedType.BStr)] string Path, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Type);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0xf033)]
        public virtual extern void PrintOut();
        /// <summary>
        /// Unlike Copy, the result here is typed as the TaskItem interface, so no cast is needed.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0xf620)]
        public virtual extern TaskItem Assign();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0xf622)]
        public virtual extern void CancelResponseState();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0xf0a5)]
        public virtual extern void ClearRecurrencePattern();
        /// <summary>
        /// Here the pattern is returned as an untyped IDispatch object, while _DAppointmentItem
        /// declares the same DispId with a RecurrencePattern return.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0xf0a4)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        public virtual extern object GetRecurrencePattern();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0xf60d)]
        public virtual extern void MarkComplete();
        /// <summary>
        /// Neither fNoUI nor fAdditionalTextDialog is marked Optional here, so callers must pass
        /// both, unlike the appointment Respond below.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0xf621)]
        public virtual extern TaskItem Respond([In] OlTaskResponse Response, [In, MarshalAs(UnmanagedType.Struct)] object fNoUI, [In, MarshalAs(UnmanagedType.Struct)] object fAdditionalTextDialog);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0xf075)]
        public virtual extern void Send();
        /// <summary>
        /// The server's result is marshaled to a managed bool.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0xf624)]
        public virtual extern bool SkipRecurrence();
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0xf612)]
        public virtual extern object StatusReport();
    }

    /// <summary>
    /// COM class for a task request. It shares the _DItemEvents event source and the common item
    /// DispIds (Close, Copy, Delete, Display, Move, Save, SaveAs, PrintOut) with TaskItemClass, so
    /// code written against those members works for both.
    /// </summary>
    [ComImport, ClassInterface(ClassInterfaceType.None), ComSourceInterfaces("Outlook._DItemEvents\0\0"), Guid("00061050-0000-0000-C000-000000000046"), TypeLibType((short) 2)]
    public class TaskRequestItemClass : _DTaskRequestItem, TaskRequestItem, _DItemEvents_Event
    {
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0xf023)]
        public virtual extern void Close([In] OlInspectorClose SaveMode);
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0xf032)]
        public virtual extern object Copy();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0xf04a)]
        public virtual extern void Delete();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0xf0a6)]
        public virtual extern void Display([Optional, In, MarshalAs(UnmanagedType.Struct)] object Modal);
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0xf034)]
        public virtual extern object Move([In, MarshalAs(UnmanagedType.Interface)] MAPIFolder DestFldr);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0xf048)]
        public virtual extern void Save();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0xf051)]
        public virtual extern void SaveAs([In, MarshalAs(UnmanagedType.BStr)] string Path, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Type);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0xf033)]
        public virtual extern void PrintOut();
        /// <summary>
        /// Returns the related task as a typed TaskItem. AddToTaskList is passed straight to the
        /// server as a bool.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0xf014)]
        public virtual extern TaskItem GetAssociatedTask([In] bool AddToTaskList);
    }

    /// <summary>
    /// Collection of custom properties on an item. Because the interface is InterfaceIsIDispatch,
    /// each call is late-bound through IDispatch using the member's DispId, not through a vtable
    /// slot.
    /// </summary>
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("0006303D-0000-0000-C000-000000000046")]
    public interface UserProperties
    {
        /// <summary>
        /// Read-only count, fetched from the server on each access rather than cached.
        /// </summary>
        [DispId(80)]
        int Count { [DispId(80), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] get; }
        /// <summary>
        /// Name is sent as a BSTR and Type as the OlUserPropertyType value. The two trailing
        /// VARIANTs are optional and are forwarded as given.
        /// </summary>
        [DispId(0x66), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        UserProperty Add([In, MarshalAs(UnmanagedType.BStr)] string Name, [In] OlUserPropertyType Type, [MarshalAs(UnmanagedType.Struct), Optional, In] object AddToFolderFields, [MarshalAs(UnmanagedType.Struct), Optional, In] object DisplayFormat);
        /// <summary>
        /// Custom is an optional VARIANT. The lookup itself runs on the server.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x67)]
        UserProperty Find([In, MarshalAs(UnmanagedType.BStr)] string Name, [Optional, In, MarshalAs(UnmanagedType.Struct)] object Custom);
        /// <summary>
        /// Index is marshaled as a VARIANT, so the boxed value's runtime type decides what the
        /// server receives. Remove, by contrast, accepts only an int.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x51)]
        UserProperty Item([MarshalAs(UnmanagedType.Struct), In] object Index);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x52)]
        void Remove([In] int Index);
    }

    /// <summary>
    /// A single custom property. DefaultMember("Value") matches DispId 0, the COM default-value
    /// member, so a default access on the object resolves to Value.
    /// </summary>
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("00063042-0000-0000-C000-000000000046"), DefaultMember("Value")]
    public interface UserProperty
    {
        /// <summary>
        /// The getter and setter share one DispId and differ only in invoke kind. Strings cross as
        /// BSTRs both ways.
        /// </summary>
        [DispId(0x67)]
        string Formula { [DispId(0x67), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x67)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        /// <summary>
        /// Read-only; this interface declares no setter for Name.
        /// </summary>
        [DispId(0x3001)]
        string Name { [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x3001)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        /// <summary>
        /// The owner comes back as an untyped IDispatch object.
        /// </summary>
        [DispId(0xf001)]
        object Parent { [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0xf001)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        /// <summary>
        /// Read-only here, so a property's type cannot be changed through this interface.
        /// </summary>
        [DispId(0x6d)]
        OlUserPropertyType Type { [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x6d)] get; }
        [DispId(0x68)]
        string ValidationFormula { [DispId(0x68), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x68)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(0x69)]
        string ValidationText { [DispId(0x69), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x69)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        /// <summary>
        /// Value travels as a VARIANT in both directions, so the managed type seen on get depends
        /// on what the server returns.
        /// </summary>
        [DispId(0)]
        object Value { [DispId(0), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0)] [param: In, MarshalAs(UnmanagedType.Struct)] set; }
        /// <summary>
        /// Removes the property on the server. The managed reference remains a live COM wrapper
        /// afterward.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x6c)]
        void Delete();
    }

    /// <summary>
    /// Application-level entry point, late-bound through IDispatch like the other interfaces here.
    /// </summary>
    [ComImport, Guid("00063001-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _DApplication
    {
        /// <summary>
        /// Returns the typed Explorer interface for the current explorer window.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(0x111), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        Explorer ActiveExplorer();
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(0x112), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        Inspector ActiveInspector();
        /// <summary>
        /// The OlItems value selects which kind of item the server creates. The result is an
        /// IDispatch object that the caller casts to the matching item interface.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x10a)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object CreateItem([In] OlItems ItemType);
        /// <summary>
        /// TemplatePath is sent as a BSTR. InFolder is an optional VARIANT.
        /// </summary>
        [DispId(0x10b), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object CreateItemFromTemplate([MarshalAs(UnmanagedType.BStr), In] string TemplatePath, [Optional, MarshalAs(UnmanagedType.Struct), In] object InFolder);
        [DispId(0x115), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object CreateObject([In, MarshalAs(UnmanagedType.BStr)] string ObjectName);
        /// <summary>
        /// The Type string is passed as a BSTR and the server decides which names it accepts. The
        /// result is the typed NameSpace interface.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x110)]
        NameSpace GetNamespace([In, MarshalAs(UnmanagedType.BStr)] string Type);
        [DispId(0x113), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void Quit();
    }

    /// <summary>
    /// Appointment item interface. Its common item members use the same DispIds as the task classes
    /// above.
    /// </summary>
    [ComImport, Guid("00063033-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _DAppointmentItem
    {
        [DispId(0xf023), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void Close([In] OlInspectorClose SaveMode);
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0xf032)]
        object Copy();
        [DispId(0xf04a), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void Delete();
        [DispId(0xf0a6), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void Display([Optional, MarshalAs(UnmanagedType.Struct), In] object Modal);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0xf034)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Move([In, MarshalAs(UnmanagedType.Interface)] MAPIFolder DestFldr);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0xf048)]
        void Save();
        [DispId(0xf051), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void SaveAs([In, MarshalAs(UnmanagedType.BStr)] string Path, [In, MarshalAs(UnmanagedType.Struct), Optional] object Type);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0xf033)]
        void PrintOut();
        [DispId(0xf0a5), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void ClearRecurrencePattern();
        /// <summary>
        /// Unlike TaskItemClass, the pattern here is returned as the typed RecurrencePattern
        /// interface.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0xf0a4)]
        RecurrencePattern GetRecurrencePattern();
        /// <summary>
        /// Both flags are Optional here, so callers may pass only the response. The reply comes
        /// back as an untyped IDispatch object.
        /// </summary>
        [DispId(0xf502), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Respond([In] OlMeetingResponse Response, [In, Optional, MarshalAs(UnmanagedType.Struct)] object fNoUI, [In, Optional, MarshalAs(UnmanagedType.Struct)] object fAdditionalTextDialog);
        [DispId(0xf075), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void Send();
    }
}
