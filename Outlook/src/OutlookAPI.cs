/*
 * Declares managed COM interop views of two task-request item kinds, one for accepting and one for
 * declining. .NET code uses them to read and change the fields of such an item and to act on it
 * through the runtime-callable wrapper. Each interface is bound to its COM counterpart by GUID.
 * Every member is an extern call into the COM object, with string, interface and VARIANT
 * marshaling set member by member. Both interfaces list the same members in the same order with
 * the same DispIds; only their GUIDs differ.
 */
namespace Outlook
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// ComImport with this GUID lets the runtime cast a COM object to this interface through
    /// QueryInterface. With no InterfaceType attribute the interface is treated as dual, so managed
    /// calls go through vtable slots in declaration order. Inserting, removing or reordering
    /// members shifts every later slot. FHidden only hides the type when the type library is
    /// browsed.
    /// </summary>
    [ComImport()]
    [GuidAttribute("00063138-0000-0000-C000-000000000046")]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    public interface _ITaskRequestAcceptItem
    {
        /// <summary>
        /// DispId sets the identifier used for late-bound IDispatch calls, and the decline
        /// interface reuses the same number for this property. Interface marshaling wraps the
        /// returned COM pointer as the managed type.
        /// </summary>
        [DispId(63511)]
        Actions Actions { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        [DispId(61440)]
        Application Application { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        [DispId(63509)]
        Attachments Attachments { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        /// <summary>
        /// BStr marshaling converts between managed strings and COM BSTRs both ways. In on the
        /// setter marks the value as flowing only into the COM object.
        /// </summary>
        [DispId(34101)]
        string BillingInformation { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In(), MarshalAs(UnmanagedType.BStr)] set; }

        [DispId(37120)]
        string Body { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In(), MarshalAs(UnmanagedType.BStr)] set; }

        [DispId(36865)]
        string Categories { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In(), MarshalAs(UnmanagedType.BStr)] set; }

        [DispId(34107)]
        string Companies { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In(), MarshalAs(UnmanagedType.BStr)] set; }

        /// <summary>
        /// Read-only here because there is no setter; the value comes back as a DateTime through
        /// the default COM date conversion.
        /// </summary>
        [DispId(12295)]
        DateTime CreationTime { [MethodImpl(MethodImplOptions.InternalCall)] get; }

        [DispId(61470)]
        string EntryID { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(61589)]
        FormDescription FormDescription { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        /// <summary>
        /// Declared as a read-only property despite its method-like name, so each read returns an
        /// Inspector interface for this item.
        /// </summary>
        [DispId(61502)]
        Inspector GetInspector { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        /// <summary>
        /// Enum-typed members such as this one pass their underlying integer value without any
        /// MarshalAs attribute.
        /// </summary>
        [DispId(23)]
        OlImportance Importance { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In()] set; }

        [DispId(12296)]
        DateTime LastModificationTime { [MethodImpl(MethodImplOptions.InternalCall)] get; }

        [DispId(26)]
        string MessageClass { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In(), MarshalAs(UnmanagedType.BStr)] set; }

        [DispId(34100)]
        string Mileage { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In(), MarshalAs(UnmanagedType.BStr)] set; }

        [DispId(34062)]
        bool NoAging { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In()] set; }

        [DispId(34130)]
        string OutlookInternalVersion { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(34132)]
        string OutlookVersion { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        /// <summary>
        /// Parent arrives as an untyped IDispatch object, so callers must cast it or use late
        /// binding to reach its members.
        /// </summary>
        [DispId(61441)]
        object Parent { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }

        /// <summary>
        /// Saved has only a getter, so managed code can read this flag but not assign it.
        /// </summary>
        [DispId(61603)]
        bool Saved { [MethodImpl(MethodImplOptions.InternalCall)] get; }

        [DispId(54)]
        OlSensitivity Sensitivity { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In()] set; }

        /// <summary>
        /// Size is exposed as a 32-bit int with default marshaling.
        /// </summary>
        [DispId(3592)]
        int Size { [MethodImpl(MethodImplOptions.InternalCall)] get; }

        [DispId(55)]
        string Subject { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In(), MarshalAs(UnmanagedType.BStr)] set; }

        [DispId(61468)]
        bool UnRead { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In()] set; }

        [DispId(63510)]
        UserProperties UserProperties { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        /// <summary>
        /// The methods declare no DispId; managed calls reach them by vtable position, which
        /// depends on where they sit after the properties above.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Close([In()] OlInspectorClose SaveMode);

        /// <summary>
        /// The copy comes back as a plain IDispatch object that the caller must cast to the item
        /// interface it expects.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Copy();

        [MethodImpl(MethodImplOptions.InternalCall)]
        void Delete();

        /// <summary>
        /// Modal is marshaled as a VARIANT. Because it is Optional, C# callers may leave it out and
        /// the runtime passes a missing value in its place.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Display([In(), Optional(), MarshalAs(UnmanagedType.Struct)] object Modal);

        /// <summary>
        /// DestFldr is passed in as a COM interface pointer, and the moved item is returned as an
        /// untyped IDispatch object, as with Copy.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Move([In(), MarshalAs(UnmanagedType.Interface)] MAPIFolder DestFldr);

        [MethodImpl(MethodImplOptions.InternalCall)]
        void Save();

        /// <summary>
        /// Path goes across as a BSTR. Type is an optional VARIANT that may be omitted in the same
        /// way as Modal in Display.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SaveAs([In(), MarshalAs(UnmanagedType.BStr)] string Path, [In(), Optional(), MarshalAs(UnmanagedType.Struct)] object Type);

        [MethodImpl(MethodImplOptions.InternalCall)]
        void PrintOut();

        /// <summary>
        /// Unlike Copy and Move, this returns a typed TaskItem interface, so callers need no cast.
        /// AddToTaskList is passed in as a bool.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        TaskItem GetAssociatedTask([In()] bool AddToTaskList);
    }

    /// <summary>
    /// Same members and slot order as the accept interface, bound by a different GUID. The
    /// vtable-order rule applies here too: any change made to one interface's member list has to be
    /// weighed against its slot layout.
    /// </summary>
    [ComImport()]
    [GuidAttribute("00063139-0000-0000-C000-000000000046")]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    public interface _ITaskRequestDeclineItem
    {
        /// <summary>
        /// The DispIds in this interface match those of the accept interface member for member.
        /// </summary>
        [DispId(63511)]
        Actions Actions { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        [DispId(61440)]
        Application Application { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        [DispId(63509)]
        Attachments Attachments { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        /// <summary>
        /// In written without parentheses is the same attribute as In() in the accept interface.
        /// </summary>
        [DispId(34101)]
        string BillingInformation { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        [DispId(37120)]
        string Body { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        [DispId(36865)]
        string Categories { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        [DispId(34107)]
        string Companies { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        [DispId(12295)]
        DateTime CreationTime { [MethodImpl(MethodImplOptions.InternalCall)] get; }

        [DispId(61470)]
        string EntryID { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(61589)]
        FormDescription FormDescription { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        /// <summary>
        /// As in the accept interface, this is a property read that returns an Inspector, not a
        /// method call.
        /// </summary>
        [DispId(61502)]
        Inspector GetInspector { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        [DispId(23)]
        OlImportance Importance { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        [DispId(12296)]
        DateTime LastModificationTime { [MethodImpl(MethodImplOptions.InternalCall)] get; }

        [DispId(26)]
        string MessageClass { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        [DispId(34100)]
        string Mileage { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        [DispId(34062)]
        bool NoAging { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        [DispId(34130)]
        string OutlookInternalVersion { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(34132)]
        string OutlookVersion { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(61441)]
        object Parent { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }

        /// <summary>
        /// Read-only flag as in the accept interface, with no setter to assign it.
        /// </summary>
        [DispId(61603)]
        bool Saved { [MethodImpl(MethodImplOptions.InternalCall)] get; }

        [DispId(54)]
        OlSensitivity Sensitivity { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        [DispId(3592)]
        int Size { [MethodImpl(MethodImplOptions.InternalCall)] get; }

        [DispId(55)]
        string Subject { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        [DispId(61468)]
        bool UnRead { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        [DispId(63510)]
        UserProperties UserProperties { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        /// <summary>
        /// From here on the methods again carry no DispId and are bound by vtable position after
        /// the properties.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Close([In] OlInspectorClose SaveMode);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Copy();

        [MethodImpl(MethodImplOptions.InternalCall)]
        void Delete();

        /// <summary>
        /// Modal is an optional VARIANT, so a C# call may pass nothing and the runtime supplies a
        /// missing value.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Display([In, Optional, MarshalAs(UnmanagedType.Struct)] object Modal);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Move([In, MarshalAs(UnmanagedType.Interface)] MAPIFolder DestFldr);

        [MethodImpl(MethodImplOptions.InternalCall)]
        void Save();

        /// <summary>
        /// Path is sent as a BSTR, and the optional Type VARIANT may be left out.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SaveAs([In, MarshalAs(UnmanagedType.BStr)] string Path, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Type);

        [MethodImpl(MethodImplOptions.InternalCall)]
        void PrintOut();

        /// <summary>
        /// Returns a typed TaskItem interface rather than IDispatch, and AddToTaskList is passed in
        /// as a bool.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        TaskItem GetAssociatedTask([In] bool AddToTaskList);
    }
}
