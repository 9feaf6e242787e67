/*
 * Declares COM interop types for the Outlook object model: one user-property interface and six
 * ComImport classes for meeting-response, document and task-request items. None of the members has
 * a managed body. Every extern method and interface accessor is forwarded by the runtime to the
 * underlying COM object, and the DispId, MarshalAs and Guid attributes fix how each call and its
 * arguments cross that boundary. All six classes share an item surface (Copy, Delete, Display,
 * Move, Save, SaveAs, PrintOut, Close) with the same dispatch IDs, so a late-bound call resolves
 * the same way whichever of these item types is at hand. Objects returned by Copy or Move arrive
 * as IDispatch-backed objects that the caller casts to the interface it needs.
 */
namespace Outlook
{
    using System;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// _IUserProperty Interface
    /// </summary>
    [DefaultMember("Value")]
    [Guid("00063142-0000-0000-C000-000000000046")]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ComImport]
    public interface _IUserProperty
    {
        #region Methods
        /// <summary>
        /// _IUserProperty.Delete
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void Delete();
        #endregion

        #region Properties
        /// <summary>
        /// _IUserProperty.Formula
        /// </summary>
        [DispId(103)]
        string Formula 
        {
            // Declaration order fixes vtable slot order in a ComImport interface. With no
            // InterfaceType attribute the interface is treated as dual, so its slots follow the
            // IUnknown and IDispatch methods. Reordering members or these set/get accessors would
            // send calls to the wrong slot.
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
            // The returned BSTR is converted to a managed string, so the caller never handles the
            // native string.
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// _IUserProperty.Name
        /// </summary>
        [DispId(12289)]
        string Name 
        {
            // Name has only a getter, so code that assigns to it fails to compile rather than
            // failing at run time.
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// _IUserProperty.Parent
        /// </summary>
        [DispId(61441)]
        object Parent 
        {
            // The parent comes back as an IDispatch pointer wrapped in a plain object, so the
            // caller must cast it to whatever interface it expects.
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }

        /// <summary>
        /// _IUserProperty.Type
        /// </summary>
        [DispId(109)]
        OlUserPropertyType Type 
        {
            // The enum needs no MarshalAs and crosses the boundary as its underlying integer.
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// _IUserProperty.ValidationFormula
        /// </summary>
        [DispId(104)]
        string ValidationFormula 
        {
            // Uses the same BSTR set/get pairing as Formula, with the setter declared first, and
            // that slot order must stay as it is.
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// _IUserProperty.ValidationText
        /// </summary>
        [DispId(105)]
        string ValidationText 
        {
            // The text is marshaled as a BSTR in both directions, like the other string properties
            // of this interface.
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// _IUserProperty.Value
        /// </summary>
        [DispId(0)]
        object Value 
        {
            // DispId 0 is the dispatch value ID and matches DefaultMember("Value") on the
            // interface. Late-bound callers reading the object itself therefore reach this
            // property. The setter packs the managed object into a VARIANT, so a boxed int becomes
            // VT_I4 and a string becomes VT_BSTR.
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [param: In]
            [param: MarshalAs(UnmanagedType.Struct)]
            set;
            // The getter unpacks the VARIANT into a boxed managed value, so callers must cast or
            // convert the result.
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }
        #endregion
    }

    /// <summary>
    /// Class implementing the _MeetingCanceledItem interface
    /// </summary>
    [ComSourceInterfaces(typeof(_DItemEvents))]
    [TypeLibType(TypeLibTypeFlags.FCanCreate | TypeLibTypeFlags.FHidden)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("00061040-0000-0000-C000-000000000046")]
    [ComImport]
    public class _MeetingCanceledItemClass : _DMeetingCanceledItem, _MeetingCanceledItem, _DItemEvents_Event
    {
        /// <summary>
        /// The copy comes back as an IDispatch-wrapped object to be cast to the item interface.
        /// DispId 61490 is used for Copy in all six classes.
        /// </summary>
        [DispId(61490)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern object Copy();

        /// <summary>
        /// Like every member of these classes, this is extern with InternalCall: there is no
        /// managed body, and the call goes straight to the COM object under DispId 61514.
        /// </summary>
        [DispId(61514)]
        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void Delete();

        /// <summary>
        /// Modal is marked Optional, so callers may leave it out. When given, it is packed into a
        /// VARIANT.
        /// </summary>
        [DispId(61606)]
        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void Display([In, Optional, MarshalAs(UnmanagedType.Struct)] object Modal);

        /// <summary>
        /// The destination folder is passed as a raw interface pointer. The moved item is returned
        /// as an IDispatch-backed object under DispId 61492.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(61492)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        public virtual extern object Move([MarshalAs(UnmanagedType.Interface), In] MAPIFolder DestFldr);

        /// <summary>
        /// Save takes no arguments, so any failure can only surface from the COM call itself.
        /// </summary>
        [DispId(61512)]
        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void Save();

        /// <summary>
        /// Path is required and travels as a BSTR, while Type is optional and goes as a VARIANT
        /// when supplied.
        /// </summary>
        [DispId(61521)]
        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void SaveAs([In, MarshalAs(UnmanagedType.BStr)] string Path, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Type);

        /// <summary>
        /// PrintOut uses DispId 61491 in all six classes.
        /// </summary>
        [DispId(61491)]
        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void PrintOut();

        /// <summary>
        /// With no MarshalAs, the bool is sent in COM's default VARIANT_BOOL form, where true is -1
        /// and false is 0. The result comes back as an AppointmentItem interface pointer.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(63328)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern AppointmentItem GetAssociatedAppointment([In] bool AddToCalendar);

        /// <summary>
        /// Send under DispId 61557 appears in the four meeting classes but not in the document or
        /// task-request classes.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(61557)]
        public virtual extern void Send();

        /// <summary>
        /// The SaveMode enum is passed by value as its integer, under DispId 61475, which is shared
        /// by Close in every class.
        /// </summary>
        [DispId(61475)]
        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void Close([In] OlInspectorClose SaveMode);
    }
    
    /// <summary>
    /// Class implementing the _MeetingRequestAcceptedItem interface
    /// </summary>
    [ComSourceInterfaces(typeof(_DItemEvents))]
    [TypeLibType(TypeLibTypeFlags.FCanCreate | TypeLibTypeFlags.FHidden)]
    [Guid("00061042-0000-0000-C000-000000000046")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComImport]
    public class _MeetingRequestAcceptedItemClass : _DMeetingRequestAcceptedItem, _MeetingRequestAcceptedItem, _DItemEvents_Event
    {
        /// <summary>
        /// This class repeats the member set, DispIds and marshaling of the canceled-item class.
        /// Its attribute order differs, but C# gives attribute order no meaning.
        /// </summary>
        [DispId(61490)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern object Copy();

        /// <summary>
        /// Delete uses the same DispId 61514 as in the other classes, so late binding lands on the
        /// same member.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(61514)]
        public virtual extern void Delete();

        /// <summary>
        /// Modal may again be omitted, and when present it is passed as a VARIANT.
        /// </summary>
        [DispId(61606)]
        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void Display([In, Optional, MarshalAs(UnmanagedType.Struct)] object Modal);

        /// <summary>
        /// Move takes an interface-pointer folder and returns an IDispatch-backed object, as in the
        /// other classes.
        /// </summary>
        [DispId(61492)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern object Move([MarshalAs(UnmanagedType.Interface), In] MAPIFolder DestFldr);

        [DispId(61512)]
        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void Save();

        /// <summary>
        /// SaveAs pairs a required BSTR path with an optional VARIANT type here as well.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(61521)]
        public virtual extern void SaveAs([In, MarshalAs(UnmanagedType.BStr)] string Path, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Type);

        [DispId(61491)]
        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void PrintOut();

        /// <summary>
        /// GetAssociatedAppointment uses the same DispId 63328 and VARIANT_BOOL argument as in the
        /// canceled-item class.
        /// </summary>
        [DispId(63328)]
        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern AppointmentItem GetAssociatedAppointment([In] bool AddToCalendar);

        [DispId(61557)]
        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void Send();

        /// <summary>
        /// Close keeps the integer-marshaled SaveMode under DispId 61475.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(61475)]
        public virtual extern void Close([In] OlInspectorClose SaveMode);
    }

    /// <summary>
    /// Class implementing the _MeetingRequestDeclinedItem interface
    /// </summary>
    [Guid("00061043-0000-0000-C000-000000000046")]
    [ComSourceInterfaces(typeof(_DItemEvents))]
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FCanCreate | TypeLibTypeFlags.FHidden)]
    [ComImport]
    public class _MeetingRequestDeclinedItemClass : _DMeetingRequestDeclinedItem, _MeetingRequestDeclinedItem, _DItemEvents_Event
    {
        /// <summary>
        /// This class has the same member layout again, with Copy returning an IDispatch-wrapped
        /// copy under DispId 61490.
        /// </summary>
        [DispId(61490)]
        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        public virtual extern object Copy();

        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(61514)]
        public virtual extern void Delete();

        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(61606)]
        public virtual extern void Display([In, Optional, MarshalAs(UnmanagedType.Struct)] object Modal);

        /// <summary>
        /// Writing [In, MarshalAs] instead of [MarshalAs, In] changes nothing, because parameter
        /// attribute order is not significant.
        /// </summary>
        [DispId(61492)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern object Move([In, MarshalAs(UnmanagedType.Interface)] MAPIFolder DestFldr);

        [DispId(61512)]
        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void Save();

        /// <summary>
        /// The path is still marshaled as a BSTR and the optional type as a VARIANT, whatever the
        /// order of the attribute list.
        /// </summary>
        [DispId(61521)]
        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void SaveAs([MarshalAs(UnmanagedType.BStr), In] string Path, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Type);

        [DispId(61491)]
        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void PrintOut();

        /// <summary>
        /// AddToCalendar is passed as a VARIANT_BOOL, and the appointment comes back as an
        /// interface pointer.
        /// </summary>
        [DispId(63328)]
        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern AppointmentItem GetAssociatedAppointment([In] bool AddToCalendar);

        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(61557)]
        public virtual extern void Send();

        /// <summary>
        /// SaveMode crosses as the enum's integer value.
        /// </summary>
        [DispId(61475)]
        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void Close([In] OlInspectorClose SaveMode);
    }

    /// <summary>
    /// Class implementing the _MeetingRequestTentativeItem interface
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FCanCreate | TypeLibTypeFlags.FHidden)]
    [ComSourceInterfaces(typeof(_DItemEvents))]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("00061044-0000-0000-C000-000000000046")]
    [ComImport]
    public class _MeetingRequestTentativeItemClass : _DMeetingRequestTentativeItem, _MeetingRequestTentativeItem, _DItemEvents_Event
    {
        /// <summary>
        /// This class repeats the meeting-response layout; only its Guid differs from the accepted
        /// and declined classes.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(61490)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        public virtual extern object Copy();

        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(61514)]
        public virtual extern void Delete();

        /// <summary>
        /// Modal is optional, and a supplied value is sent as a VARIANT.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(61606)]
        public virtual extern void Display([In, Optional, MarshalAs(UnmanagedType.Struct)] object Modal);

        /// <summary>
        /// The folder goes as an interface pointer, and the moved item returns through IDispatch.
        /// </summary>
        [DispId(61492)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern object Move([MarshalAs(UnmanagedType.Interface), In] MAPIFolder DestFldr);

        [DispId(61512)]
        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void Save();

        /// <summary>
        /// SaveAs keeps the same argument marshaling and DispId 61521 as every other class.
        /// </summary>
        [DispId(61521)]
        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void SaveAs([MarshalAs(UnmanagedType.BStr), In] string Path, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Type);

        [DispId(61491)]
        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void PrintOut();

        /// <summary>
        /// GetAssociatedAppointment keeps DispId 63328 and the VARIANT_BOOL argument here too.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(63328)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern AppointmentItem GetAssociatedAppointment([In] bool AddToCalendar);

        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(61557)]
        public virtual extern void Send();

        /// <summary>
        /// Close keeps DispId 61475, matching the other classes.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(61475)]
        public virtual extern void Close([In] OlInspectorClose SaveMode);
    }

    /// <summary>
    /// Class implementing the _OfficeDocumentItem interface
    /// </summary>
    [Guid("00061061-0000-0000-C000-000000000046")]
    [ComSourceInterfaces(typeof(_DItemEvents))]
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FCanCreate | TypeLibTypeFlags.FHidden)]
    [ComImport]
    public class _OfficeDocumentItemClass : _DOfficeDocumentItem, _OfficeDocumentItem, _DItemEvents_Event
    {
        /// <summary>
        /// This class declares only the common item members: it has no Send and no GetAssociated
        /// method. Copy still returns an IDispatch-wrapped object.
        /// </summary>
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(61490)]
        public virtual extern object Copy();

        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(61514)]
        public virtual extern void Delete();

        /// <summary>
        /// Modal is marked Optional and goes as a VARIANT when supplied.
        /// </summary>
        [DispId(61606)]
        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void Display([In, Optional, MarshalAs(UnmanagedType.Struct)] object Modal);

        /// <summary>
        /// Move passes the folder as an interface pointer and returns the moved item as an
        /// IDispatch-backed object.
        /// </summary>
        [DispId(61492)]
        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        public virtual extern object Move([In, MarshalAs(UnmanagedType.Interface)] MAPIFolder DestFldr);

        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(61512)]
        public virtual extern void Save();

        /// <summary>
        /// SaveAs keeps the BSTR path and optional VARIANT type used by the other classes.
        /// </summary>
        [DispId(61521)]
        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void SaveAs([MarshalAs(UnmanagedType.BStr), In] string Path, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Type);

        [DispId(61491)]
        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void PrintOut();

        /// <summary>
        /// This is the last member of this class, and SaveMode is marshaled as its integer.
        /// </summary>
        [DispId(61475)]
        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void Close([In] OlInspectorClose SaveMode);
    }

    /// <summary>
    /// Class implementing the _TaskRequestAcceptItem interface
    /// </summary>
    [Guid("00061052-0000-0000-C000-000000000046")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComSourceInterfaces(typeof(_DItemEvents))]
    [TypeLibType(TypeLibTypeFlags.FCanCreate | TypeLibTypeFlags.FHidden)]
    [ComImport]
    public class _TaskRequestAcceptItemClass : _DTaskRequestAcceptItem, _TaskRequestAcceptItem, _DItemEvents_Event
    {
        /// <summary>
        /// The task-request class shares the common surface under the same DispIds. Its one extra
        /// member is GetAssociatedTask rather than GetAssociatedAppointment.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(61490)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        public virtual extern object Copy();

        [DispId(61514)]
        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void Delete();

        [DispId(61606)]
        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void Display([In, Optional, MarshalAs(UnmanagedType.Struct)] object Modal);

        /// <summary>
        /// The folder goes as an interface pointer, and the moved item comes back through IDispatch
        /// under DispId 61492.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(61492)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        public virtual extern object Move([MarshalAs(UnmanagedType.Interface), In] MAPIFolder DestFldr);

        [DispId(61512)]
        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void Save();

        /// <summary>
        /// The path travels as a BSTR, and Type may be omitted or given as a VARIANT.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(61521)]
        public virtual extern void SaveAs([MarshalAs(UnmanagedType.BStr), In] string Path, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Type);

        [DispId(61491)]
        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void PrintOut();

        /// <summary>
        /// AddToTaskList is sent as a VARIANT_BOOL by default, and the result is a TaskItem
        /// interface pointer under DispId 61460.
        /// </summary>
        [DispId(61460)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern TaskItem GetAssociatedTask([In] bool AddToTaskList);

        /// <summary>
        /// Close keeps the shared DispId 61475 and integer-marshaled SaveMode, like every class in
        /// this file.
        /// </summary>
        [DispId(61475)]
        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void Close([In] OlInspectorClose SaveMode);
    }
}
