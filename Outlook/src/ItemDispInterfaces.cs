/*
 * Declares late-bound COM views of Outlook items and their event set: four item interfaces,
 * `_DItemEvents`, and one handler delegate for each `_DItemEvents` member. Each interface is
 * marked IDispatch-only, so the runtime routes every call through `IDispatch` using the `DispId`
 * on the member, not a vtable slot. Arguments cross as COM types: strings as `BSTR`, `[Optional]`
 * objects as `VARIANT`s, and items and folders as interface pointers. No member has a managed
 * body; the `InternalCall`/`Runtime` attributes leave the runtime to supply every call. The item
 * interfaces repeat the same `DispId` for their shared members, so one number means the same
 * operation on each item kind.
 */
namespace Outlook
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Handler shape for a custom property change: one `BSTR` name, no result. It matches
    /// `_DItemEvents.CustomPropertyChange` exactly. `ComVisible(false)` keeps the delegate type out
    /// of anything exported to COM.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DItemEvents_CustomPropertyChangeEventHandler([In, MarshalAs(UnmanagedType.BStr)] string Name);

    /// <summary>
    /// The `InterfaceType` value 2 is `ComInterfaceType.InterfaceIsIDispatch`, so member order does
    /// not matter here, but each `DispId` must equal the server's. Changing a `DispId` would invoke
    /// a different member or fail at call time. The `Guid` is the interface identity the runtime
    /// uses for this type.
    /// </summary>
    [ComImport, Guid("00063021-0000-0000-C000-000000000046"), InterfaceType((short) 2)]
    public interface _DContactItem
    {
        /// <summary>
        /// `SaveMode` is an `OlInspectorClose` enum, sent to the server as its underlying integer
        /// value.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0xf023)]
        void Close([In] OlInspectorClose SaveMode);
        /// <summary>
        /// The copy comes back as a bare `IDispatch` pointer typed as object. Callers must cast it
        /// to a concrete item interface before using item members.
        /// </summary>
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0xf032)]
        object Copy();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0xf04a)]
        void Delete();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0xf0a6)]
        void Display([In, Optional, MarshalAs(UnmanagedType.Struct)] object Modal);
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0xf034)]
        object Move([In, MarshalAs(UnmanagedType.Interface)] MAPIFolder DestFldr);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0xf048)]
        void Save();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0xf051)]
        void SaveAs([In, MarshalAs(UnmanagedType.BStr)] string Path, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Type);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0xf033)]
        void PrintOut();
    }

    /// <summary>
    /// Unlike the item interfaces, this one only describes notifications. Each member here has the
    /// same name and signature as one `_DItemEvents_*EventHandler` delegate in this file, which is
    /// how the two sets line up.
    /// </summary>
    [ComImport, Guid("0006303A-0000-0000-C000-000000000046"), InterfaceType(2)]
    public interface _DItemEvents
    {
        /// <summary>
        /// Eight members of this interface return bool and the two property-change members return
        /// nothing. The delegates below split the same way, so a handler's return type must follow
        /// its member.
        /// </summary>
        [DispId(0xf001), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool Read();
        [DispId(0xf002), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool Write();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0xf003)]
        bool Open();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0xf004)]
        bool Close();
        [DispId(0xf005), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool Send();
        /// <summary>
        /// `Reply`, `ReplyAll` and `Forward` each receive the newly created item as an untyped
        /// `IDispatch` object rather than a typed interface.
        /// </summary>
        [DispId(0xf466), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool Reply([In, MarshalAs(UnmanagedType.IDispatch)] object Response);
        [DispId(0xf467), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool ReplyAll([In, MarshalAs(UnmanagedType.IDispatch)] object Response);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0xf468)]
        bool Forward([In, MarshalAs(UnmanagedType.IDispatch)] object Forward);
        /// <summary>
        /// Both `Action` and `Response` arrive as `IDispatch` objects; the pair is passed in that
        /// order.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0xf006)]
        bool CustomAction([In, MarshalAs(UnmanagedType.IDispatch)] object Action, [In, MarshalAs(UnmanagedType.IDispatch)] object Response);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0xf008)]
        void CustomPropertyChange([In, MarshalAs(UnmanagedType.BStr)] string Name);
        /// <summary>
        /// Like `CustomPropertyChange`, this receives only the property name as a `BSTR` and
        /// returns nothing.
        /// </summary>
        [DispId(0xf009), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void PropertyChange([In, MarshalAs(UnmanagedType.BStr)] string Name);
    }

    /// <summary>
    /// Matches `_DItemEvents.Close` (no arguments, bool result). It is distinct from the item
    /// interfaces' `Close`, which takes a save mode.
    /// </summary>
    [ComVisible(false)]
    public delegate bool _DItemEvents_CloseEventHandler();

    /// <summary>
    /// Takes the same two `IDispatch` objects, in the same order, as `_DItemEvents.CustomAction`.
    /// </summary>
    [ComVisible(false)]
    public delegate bool _DItemEvents_CustomActionEventHandler([In, MarshalAs(UnmanagedType.IDispatch)] object Action, [In, MarshalAs(UnmanagedType.IDispatch)] object Response);

    [ComVisible(false)]
    public delegate bool _DItemEvents_ForwardEventHandler([In, MarshalAs(UnmanagedType.IDispatch)] object Forward);

    [ComVisible(false)]
    public delegate bool _DItemEvents_OpenEventHandler();

    /// <summary>
    /// Void handler taking the changed property's name, mirroring `_DItemEvents.PropertyChange`.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DItemEvents_PropertyChangeEventHandler([In, MarshalAs(UnmanagedType.BStr)] string Name);

    [ComVisible(false)]
    public delegate bool _DItemEvents_ReadEventHandler();

    [ComVisible(false)]
    public delegate bool _DItemEvents_ReplyAllEventHandler([In, MarshalAs(UnmanagedType.IDispatch)] object Response);

    [ComVisible(false)]
    public delegate bool _DItemEvents_ReplyEventHandler([In, MarshalAs(UnmanagedType.IDispatch)] object Response);

    [ComVisible(false)]
    public delegate bool _DItemEvents_SendEventHandler();

    [ComVisible(false)]
    public delegate bool _DItemEvents_WriteEventHandler();

    /// <summary>
    /// Starts with the same eight members and `DispId`s as `_DContactItem`. It then adds reply,
    /// forward and timer operations.
    /// </summary>
    [ComImport, InterfaceType((short) 2), Guid("00063022-0000-0000-C000-000000000046")]
    public interface _DJournalItem
    {
        [DispId(0xf023), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Close([In] OlInspectorClose SaveMode);
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0xf032)]
        object Copy();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0xf04a)]
        void Delete();
        [DispId(0xf0a6), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Display([In, Optional, MarshalAs(UnmanagedType.Struct)] object Modal);
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [DispId(0xf034), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        object Move([In, MarshalAs(UnmanagedType.Interface)] MAPIFolder DestFldr);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0xf048)]
        void Save();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0xf051)]
        void SaveAs([In, MarshalAs(UnmanagedType.BStr)] string Path, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Type);
        [DispId(0xf033), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void PrintOut();
        /// <summary>
        /// `Forward`, `Reply` and `ReplyAll` return a typed `MailItem` interface, so no cast is
        /// needed, unlike `Copy` and `Move`. Their `DispId`s are the same in `_DMailItem`.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0xf813)]
        MailItem Forward();
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0xf810)]
        MailItem Reply();
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0xf811)]
        MailItem ReplyAll();
        /// <summary>
        /// `StartTimer` and `StopTimer` take no arguments and return nothing. They are a pair of
        /// separate dispatch calls with consecutive `DispId`s.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0xf725)]
        void StartTimer();
        [DispId(0xf726), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void StopTimer();
    }

    /// <summary>
    /// Shares the eight common item members with the other item interfaces. It adds conversation,
    /// reply and send members, whose `DispId`s repeat in `_DJournalItem` and the meeting
    /// interfaces.
    /// </summary>
    [ComImport, Guid("00063034-0000-0000-C000-000000000046"), InterfaceType(2)]
    public interface _DMailItem
    {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0xf023)]
        void Close([In] OlInspectorClose SaveMode);
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [DispId(0xf032), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        object Copy();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0xf04a)]
        void Delete();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0xf0a6)]
        void Display([In, Optional, MarshalAs(UnmanagedType.Struct)] object Modal);
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [DispId(0xf034), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        object Move([In, MarshalAs(UnmanagedType.Interface)] MAPIFolder DestFldr);
        [DispId(0xf048), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Save();
        [DispId(0xf051), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void SaveAs([In, MarshalAs(UnmanagedType.BStr)] string Path, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Type);
        [DispId(0xf033), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void PrintOut();
        /// <summary>
        /// Takes no arguments and returns nothing. Any effect lies entirely in the server's
        /// handling of this `DispId`.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0xf822)]
        void ClearConversationIndex();
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(0xf813), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        MailItem Forward();
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(0xf810), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        MailItem Reply();
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(0xf811), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        MailItem ReplyAll();
        /// <summary>
        /// Uses the same `DispId` as `Send` on both meeting interfaces below. It differs from
        /// `_DItemEvents.Send`, which is a notification with its own number.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0xf075)]
        void Send();
    }

    /// <summary>
    /// `TypeLibType` value 16 is `TypeLibTypeFlags.FHidden`, which marks the interface hidden in
    /// type-library terms. It has no effect on how calls are dispatched.
    /// </summary>
    [ComImport, Guid("00063028-0000-0000-C000-000000000046"), InterfaceType(2), TypeLibType((short) 16)]
    public interface _DMeetingCanceledItem
    {
        [DispId(0xf023), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Close([In] OlInspectorClose SaveMode);
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [DispId(0xf032), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        object Copy();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0xf04a)]
        void Delete();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0xf0a6)]
        void Display([In, Optional, MarshalAs(UnmanagedType.Struct)] object Modal);
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [DispId(0xf034), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        object Move([In, MarshalAs(UnmanagedType.Interface)] MAPIFolder DestFldr);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0xf048)]
        void Save();
        [DispId(0xf051), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void SaveAs([In, MarshalAs(UnmanagedType.BStr)] string Path, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Type);
        [DispId(0xf033), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void PrintOut();
        /// <summary>
        /// `AddToCalendar` is a managed bool passed through the dispatch call. The result is typed
        /// as an `AppointmentItem` interface, so it is usable without a cast.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(0xf760), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        AppointmentItem GetAssociatedAppointment([In] bool AddToCalendar);
        /// <summary>
        /// Same `DispId` as `_DMailItem.Send`; it takes no arguments.
        /// </summary>
        [DispId(0xf075), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Send();
    }

    /// <summary>
    /// Has the same member list, `DispId`s and `TypeLibType` flag as `_DMeetingCanceledItem`. Only
    /// the `Guid` differs, so the runtime treats them as separate interfaces.
    /// </summary>
    [ComImport, Guid("00063030-0000-0000-C000-000000000046"), InterfaceType(2), TypeLibType((short) 16)]
    public interface _DMeetingRequestAcceptedItem
    {
        [DispId(0xf023), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Close([In] OlInspectorClose SaveMode);
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [DispId(0xf032), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        object Copy();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0xf04a)]
        void Delete();
        [DispId(0xf0a6), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Display([In, Optional, MarshalAs(UnmanagedType.Struct)] object Modal);
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [DispId(0xf034), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        object Move([In, MarshalAs(UnmanagedType.Interface)] MAPIFolder DestFldr);
        [DispId(0xf048), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Save();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0xf051)]
        void SaveAs([In, MarshalAs(UnmanagedType.BStr)] string Path, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Type);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0xf033)]
        void PrintOut();
        /// <summary>
        /// Same `DispId` and signature as the canceled-meeting version: a bool argument and a typed
        /// `AppointmentItem` result.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0xf760)]
        AppointmentItem GetAssociatedAppointment([In] bool AddToCalendar);
        /// <summary>
        /// Final member, sharing `DispId` 0xf075 with the other `Send` members of the item
        /// interfaces.
        /// </summary>
        [DispId(0xf075), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Send();
    }
}
