#pragma warning disable 1591

namespace Outlook
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    
    /// <summary>
    /// No InterfaceType attribute is given, so the runtime treats this ComImport interface as dual
    /// and binds early-bound calls to vtable slots in declaration order. The members must keep
    /// exactly this order and count, because moving, inserting or removing one shifts every later
    /// call onto the wrong COM method. The Guid is the interface identifier the runtime asks for
    /// when a wrapper is cast to this type, and the cast throws InvalidCastException if the object
    /// does not answer to it.
    /// </summary>
    [TypeLibType(((short)(16)))]
    [Guid("00063136-0000-0000-C000-000000000046")]
    [ComImport()]
    public interface _ITaskRequestItem
    {
        
        /// <summary>
        /// The DispId is the dispatch identifier used when this member is invoked late-bound
        /// through IDispatch; it has to agree with the COM type library, and the same values appear
        /// unchanged in _ITaskRequestUpdateItem.
        /// </summary>
        [DispId(63511)]
        Actions Actions
        {
            // MarshalAs Interface returns a COM interface pointer that the runtime wraps as an
            // Actions wrapper; that wrapper keeps a COM reference alive until it is released or
            // collected.
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        [DispId(61440)]
        Application Application
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        [DispId(63509)]
        Attachments Attachments
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        [DispId(34101)]
        string BillingInformation
        {
            // The getter receives a BSTR that the marshaller copies into a managed string and then
            // frees, so the caller owns only the managed copy.
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            // In marks the value as flowing only to COM; the marshaller sends a BSTR built from
            // the string and copies nothing back, and a null string goes out as a null BSTR.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        [DispId(37120)]
        string Body
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        [DispId(36865)]
        string Categories
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        [DispId(34107)]
        string Companies
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// DateTime with no MarshalAs crosses as an OLE Automation DATE, a double counting days and
        /// fractions of a day, so the value is converted on each read.
        /// </summary>
        [DispId(12295)]
        DateTime CreationTime
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Only a getter is declared, so the identifier cannot be assigned through this interface
        /// and an assignment would not compile.
        /// </summary>
        [DispId(61470)]
        string EntryID
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        [DispId(61589)]
        FormDescription FormDescription
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Although named like a method, this is a read-only property, so callers write it without
        /// parentheses.
        /// </summary>
        [DispId(61502)]
        Inspector GetInspector
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Enum properties carry no MarshalAs and cross as their underlying integer; the marshaller
        /// does not check that a value written through the setter is defined in OlImportance.
        /// </summary>
        [DispId(23)]
        OlImportance Importance
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            set;
        }
        
        [DispId(12296)]
        DateTime LastModificationTime
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        [DispId(26)]
        string MessageClass
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        [DispId(34100)]
        string Mileage
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// bool with no MarshalAs on a COM interface crosses as VARIANT_BOOL, where true is -1 and
        /// false is 0, and the marshaller converts in both directions.
        /// </summary>
        [DispId(34062)]
        bool NoAging
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            set;
        }
        
        [DispId(34130)]
        string OutlookInternalVersion
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        [DispId(34132)]
        string OutlookVersion
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// The parent comes back as an IDispatch pointer typed as object, so callers must cast it
        /// or use dynamic to reach its members; a cast to a ComImport interface asks the object for
        /// that interface.
        /// </summary>
        [DispId(61441)]
        object Parent
        {
            [return: MarshalAs(UnmanagedType.IDispatch)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Read-only here; the flag can be queried but not reset through this interface.
        /// </summary>
        [DispId(61603)]
        bool Saved
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        [DispId(54)]
        OlSensitivity Sensitivity
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// Read-only int; the value is produced on the COM side and cannot be written.
        /// </summary>
        [DispId(3592)]
        int Size
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        [DispId(55)]
        string Subject
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        [DispId(61468)]
        bool UnRead
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            set;
        }
        
        [DispId(63510)]
        UserProperties UserProperties
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// SaveMode is an enum passed by value; In only states the direction and changes nothing
        /// for a value type.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Close([In()] OlInspectorClose SaveMode);
        
        /// <summary>
        /// The result is an IDispatch pointer in an object, so the copy must be cast before use;
        /// this declaration does not fix which interface the copy supports.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Copy();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Delete();
        
        /// <summary>
        /// Optional with MarshalAs Struct makes Modal a VARIANT that may be left out; C# fills an
        /// omitted optional object argument on a ComImport interface with Type.Missing, which
        /// reaches COM as a missing-parameter VARIANT.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Display([In(), Optional(), MarshalAs(UnmanagedType.Struct)] object Modal);
        
        /// <summary>
        /// DestFldr is sent as an interface pointer taken from the wrapper the caller passes; the
        /// moved item comes back as IDispatch in an object, like Copy.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Move([In(), MarshalAs(UnmanagedType.Interface)] MAPIFolder DestFldr);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Save();
        
        /// <summary>
        /// Path is required and goes out as a BSTR, while Type is an optional VARIANT that may be
        /// omitted in the same way as Modal in Display.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SaveAs([In(), MarshalAs(UnmanagedType.BStr)] string Path, [In(), Optional(), MarshalAs(UnmanagedType.Struct)] object Type);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        void PrintOut();
        
        /// <summary>
        /// AddToTaskList is a bool sent as VARIANT_BOOL; the returned TaskItem is a new wrapper
        /// over the interface pointer the COM side hands back.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        TaskItem GetAssociatedTask([In()] bool AddToTaskList);
    }
    
    /// <summary>
    /// Declares the same members with the same DispIds in the same order as _ITaskRequestItem, but
    /// under its own Guid, so COM and the runtime treat the two as unrelated interfaces. An edit to
    /// one is not carried to the other, and a wrapper that casts to one type may still fail a cast
    /// to the other.
    /// </summary>
    [TypeLibType(((short)(16)))]
    [Guid("00063137-0000-0000-C000-000000000046")]
    [ComImport()]
    public interface _ITaskRequestUpdateItem
    {
        
        /// <summary>
        /// As in _ITaskRequestItem, the position of each member fixes its vtable slot; this block
        /// has to stay in step with the COM definition of this interface, not with the other
        /// declaration.
        /// </summary>
        [DispId(63511)]
        Actions Actions
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        [DispId(61440)]
        Application Application
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        [DispId(63509)]
        Attachments Attachments
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        [DispId(34101)]
        string BillingInformation
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        [DispId(37120)]
        string Body
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        [DispId(36865)]
        string Categories
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        [DispId(34107)]
        string Companies
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        [DispId(12295)]
        DateTime CreationTime
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Getter only, like every identifier, version, time, size and Saved property in this
        /// interface, so those values can be read but not assigned here.
        /// </summary>
        [DispId(61470)]
        string EntryID
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        [DispId(61589)]
        FormDescription FormDescription
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// A read-only property despite the method-like name; each read returns an Inspector
        /// wrapper over whatever interface pointer the COM side returns.
        /// </summary>
        [DispId(61502)]
        Inspector GetInspector
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        [DispId(23)]
        OlImportance Importance
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            set;
        }
        
        [DispId(12296)]
        DateTime LastModificationTime
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        [DispId(26)]
        string MessageClass
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        [DispId(34100)]
        string Mileage
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        [DispId(34062)]
        bool NoAging
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            set;
        }
        
        [DispId(34130)]
        string OutlookInternalVersion
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        [DispId(34132)]
        string OutlookVersion
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        [DispId(61441)]
        object Parent
        {
            [return: MarshalAs(UnmanagedType.IDispatch)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Read-only bool crossing as VARIANT_BOOL, the same as Saved on _ITaskRequestItem.
        /// </summary>
        [DispId(61603)]
        bool Saved
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        [DispId(54)]
        OlSensitivity Sensitivity
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            set;
        }
        
        [DispId(3592)]
        int Size
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        [DispId(55)]
        string Subject
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        [DispId(61468)]
        bool UnRead
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In()]
            set;
        }
        
        [DispId(63510)]
        UserProperties UserProperties
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Close takes the enum by value; if the COM method fails, its HRESULT surfaces as a
        /// managed exception because the signature is not marked PreserveSig.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Close([In()] OlInspectorClose SaveMode);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Copy();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Delete();
        
        /// <summary>
        /// Modal may be omitted; the marshaller then passes the missing-parameter VARIANT, as in
        /// _ITaskRequestItem.Display.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Display([In(), Optional(), MarshalAs(UnmanagedType.Struct)] object Modal);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Move([In(), MarshalAs(UnmanagedType.Interface)] MAPIFolder DestFldr);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Save();
        
        /// <summary>
        /// The two parameters cross differently: Path as a BSTR that must be supplied, Type as a
        /// VARIANT that may be omitted.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SaveAs([In(), MarshalAs(UnmanagedType.BStr)] string Path, [In(), Optional(), MarshalAs(UnmanagedType.Struct)] object Type);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        void PrintOut();
        
        /// <summary>
        /// Returns a TaskItem wrapper; the bool argument is converted to VARIANT_BOOL before the
        /// call.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        TaskItem GetAssociatedTask([In()] bool AddToTaskList);
    }
    
    /// <summary>
    /// A collection interface whose five members occupy the vtable in this order: Count, Add, Find,
    /// Item, Remove. As with the item interfaces, reordering them would send calls to the wrong COM
    /// methods.
    /// </summary>
    [TypeLibType(((short)(16)))]
    [Guid("0006313D-0000-0000-C000-000000000046")]
    [ComImport()]
    public interface _IUserProperties
    {
        
        /// <summary>
        /// Read-only count, fetched from the COM object on each access rather than cached on the
        /// managed side.
        /// </summary>
        [DispId(80)]
        int Count
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Name and Type are required; AddToFolderFields and DisplayFormat are optional VARIANTs,
        /// so either or both may be omitted and the missing marker is passed for each one left out.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        UserProperty Add([In(), MarshalAs(UnmanagedType.BStr)] string Name, [In()] OlUserPropertyType Type, [In(), Optional(), MarshalAs(UnmanagedType.Struct)] object AddToFolderFields, [In(), Optional(), MarshalAs(UnmanagedType.Struct)] object DisplayFormat);
        
        /// <summary>
        /// Name goes out as a BSTR and Custom is an optional VARIANT; the result is returned as a
        /// UserProperty wrapper, and failures reported by COM surface as exceptions.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        UserProperty Find([In(), MarshalAs(UnmanagedType.BStr)] string Name, [In(), Optional(), MarshalAs(UnmanagedType.Struct)] object Custom);
        
        /// <summary>
        /// Index is a VARIANT rather than an int, so any value the marshaller can turn into a
        /// VARIANT compiles here, while Remove accepts only an int; which values the COM side
        /// accepts is not fixed by this declaration.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        UserProperty Item([In(), MarshalAs(UnmanagedType.Struct)] object Index);
        
        /// <summary>
        /// Takes a plain int index with no VARIANT wrapping, unlike Item, so only numeric indexes
        /// can be passed to Remove.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Remove([In()] int Index);
    }
}
#pragma warning restore 1591
