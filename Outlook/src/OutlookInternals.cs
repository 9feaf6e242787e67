#pragma warning disable 1591

namespace Outlook
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using Office;
    
    
    /// <summary>
    /// Application and Parent both return Application but use separate DispIds, 61440 and 61441.
    /// CurrentFolder is the only property here with a setter, so assigning to it performs a
    /// property-put through Invoke.
    /// </summary>
    [ComImport()]
    [Guid("00063003-0000-0000-C000-000000000046")]
    [InterfaceType(((short)(2)))]
    public interface Explorer
    {
        [DispId(61440)]
        Application Application
        {
            // With a dispinterface the runtime supplies each call through Invoke, and MarshalAs
            // Interface wraps the returned COM pointer in a runtime callable wrapper typed as the
            // declared interface.
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            [DispId(61440)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        [DispId(8448)]
        CommandBars CommandBars
        {
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            [DispId(8448)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        [DispId(8449)]
        MAPIFolder CurrentFolder
        {
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            [DispId(8449)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
            // The setter takes its value In only and marshals it as an interface pointer, which
            // becomes the argument of the property-put for DispId 8449, the same id the getter
            // uses.
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            [DispId(8449)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.Interface)]
            set;
        }
        [DispId(61441)]
        Application Parent
        {
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            [DispId(61441)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        /// <summary>
        /// Close and Display use DispIds 8451 and 8452, the same ids Inspector uses for its Close
        /// and Display. Here Close takes no arguments and Display takes none either.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(8451)]
        void Close();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(8452)]
        void Display();
    }
    
    /// <summary>
    /// Count, Item and Remove use DispIds 80, 81 and 84, the same three ids Items uses for those
    /// members, so the two collections are indexed and counted the same way.
    /// </summary>
    [ComImport()]
    [Guid("00063040-0000-0000-C000-000000000046")]
    [InterfaceType(((short)(2)))]
    public interface Folders
    {
        [DispId(80)]
        int Count
        {
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            [DispId(80)]
            get;
        }
        /// <summary>
        /// Type is optional and marshaled as a VARIANT (UnmanagedType.Struct). A C# caller may
        /// leave it out, and the compiler then passes Type.Missing, which COM receives as a
        /// missing-parameter VARIANT. Name always travels as a BSTR.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(100)]
        [return: MarshalAs(UnmanagedType.Interface)]
        MAPIFolder Add([In()] [MarshalAs(UnmanagedType.BStr)] string Name, [In()] [Optional()] [MarshalAs(UnmanagedType.Struct)] object Type);
        /// <summary>
        /// Index is a VARIANT, so it can carry either a number or a string. Which forms are
        /// accepted, and what happens when nothing matches, is decided by the server and not by
        /// this declaration.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(81)]
        [return: MarshalAs(UnmanagedType.Interface)]
        MAPIFolder Item([In()] [MarshalAs(UnmanagedType.Struct)] object Index);
        /// <summary>
        /// Unlike Item, Remove accepts only an int position. To remove an entry you know by name,
        /// first find its position.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(84)]
        void Remove([In()] int Index);
    }
    
    /// <summary>
    /// Every property except MessageClass has both a getter and a setter under one shared DispId.
    /// The string properties are marshaled as BSTR in both directions. The bool properties Hidden,
    /// Locked, OneOff and UseWordMail carry no MarshalAs, so they use the runtime's default bool
    /// marshaling for COM calls.
    /// </summary>
    [ComImport()]
    [Guid("00063046-0000-0000-C000-000000000046")]
    [InterfaceType(((short)(2)))]
    public interface FormDescription
    {
        [DispId(13060)]
        string Category
        {
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            [DispId(13060)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            [DispId(13060)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        [DispId(13061)]
        string CategorySub
        {
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            [DispId(13061)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            [DispId(13061)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        [DispId(12292)]
        string Comment
        {
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            [DispId(12292)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            [DispId(12292)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        [DispId(13059)]
        string ContactName
        {
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            [DispId(13059)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            [DispId(13059)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        [DispId(12289)]
        string DisplayName
        {
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            [DispId(12289)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            [DispId(12289)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        [DispId(13063)]
        bool Hidden
        {
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            [DispId(13063)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            [DispId(13063)]
            [param: In()]
            set;
        }
        [DispId(4093)]
        string Icon
        {
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            [DispId(4093)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            [DispId(4093)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        [DispId(102)]
        bool Locked
        {
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            [DispId(102)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            [DispId(102)]
            [param: In()]
            set;
        }
        /// <summary>
        /// MessageClass has no setter, so code that assigns to it will not compile against this
        /// interface.
        /// </summary>
        [DispId(26)]
        string MessageClass
        {
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            [DispId(26)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        [DispId(4092)]
        string MiniIcon
        {
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            [DispId(4092)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            [DispId(4092)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        [DispId(61469)]
        string Name
        {
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            [DispId(61469)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            [DispId(61469)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        [DispId(104)]
        string Number
        {
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            [DispId(104)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            [DispId(104)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        [DispId(101)]
        bool OneOff
        {
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            [DispId(101)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            [DispId(101)]
            [param: In()]
            set;
        }
        /// <summary>
        /// Password follows the same BSTR get and set pattern as the other string properties.
        /// Nothing extra is applied to the value in either direction.
        /// </summary>
        [DispId(103)]
        string Password
        {
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            [DispId(103)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            [DispId(103)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        [DispId(106)]
        string Template
        {
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            [DispId(106)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            [DispId(106)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        [DispId(105)]
        bool UseWordMail
        {
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            [DispId(105)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            [DispId(105)]
            [param: In()]
            set;
        }
        [DispId(13057)]
        string Version
        {
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            [DispId(13057)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            [DispId(13057)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        /// <summary>
        /// Registry is passed as an OlFormRegistry value. Folder is an optional VARIANT, so it may
        /// be left out, and Type.Missing is then sent in its place.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(107)]
        void PublishForm([In()] OlFormRegistry Registry, [In()] [Optional()] [MarshalAs(UnmanagedType.Struct)] object Folder);
    }
    
    /// <summary>
    /// Shares DispIds with Explorer for Application, Parent, CommandBars, Close and Display. Here
    /// Close takes an OlInspectorClose save mode and Display takes an optional Modal VARIANT, so
    /// calls written for one window type do not carry over unchanged.
    /// </summary>
    [ComImport()]
    [Guid("00063005-0000-0000-C000-000000000046")]
    [InterfaceType(((short)(2)))]
    public interface Inspector
    {
        [DispId(61440)]
        Application Application
        {
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            [DispId(61440)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        [DispId(8448)]
        CommandBars CommandBars
        {
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            [DispId(8448)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        /// <summary>
        /// CurrentItem is marshaled as IDispatch and typed object, so the caller gets an untyped
        /// wrapper. It must be cast or tested against the item interface the caller expects before
        /// its members can be used early-bound.
        /// </summary>
        [DispId(8450)]
        object CurrentItem
        {
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            [DispId(8450)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }
        /// <summary>
        /// Returns Pages through an interface pointer. Like every getter here, it is read fresh
        /// through Invoke on each access.
        /// </summary>
        [DispId(8454)]
        Pages ModifiedFormPages
        {
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            [DispId(8454)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        [DispId(61441)]
        Application Parent
        {
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            [DispId(61441)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(8451)]
        void Close([In()] OlInspectorClose SaveMode);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(8452)]
        void Display([In()] [Optional()] [MarshalAs(UnmanagedType.Struct)] object Modal);
        /// <summary>
        /// HideFormPage, SetCurrentFormPage and ShowFormPage each identify the page by name, passed
        /// as a BSTR. None of them returns a value to report whether the name matched.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(8456)]
        void HideFormPage([In()] [MarshalAs(UnmanagedType.BStr)] string PageName);
        /// <summary>
        /// IsWordMail is declared as a method rather than a property, so it is called with
        /// parentheses and invoked as a method on DispId 8453.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(8453)]
        bool IsWordMail();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(8460)]
        void SetCurrentFormPage([In()] [MarshalAs(UnmanagedType.BStr)] string PageName);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(8457)]
        void ShowFormPage([In()] [MarshalAs(UnmanagedType.BStr)] string PageName);
    }
    
    /// <summary>
    /// Unlike Folders, the members that return items (Add, Find, FindNext and Item) all return
    /// IDispatch objects typed as object. Each result therefore needs a cast before it can be used
    /// early-bound.
    /// </summary>
    [ComImport()]
    [Guid("00063041-0000-0000-C000-000000000046")]
    [InterfaceType(((short)(2)))]
    public interface Items
    {
        [DispId(80)]
        int Count
        {
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            [DispId(80)]
            get;
        }
        /// <summary>
        /// IncludeRecurrences is a plain bool property with a getter and a setter on DispId 206.
        /// </summary>
        [DispId(206)]
        bool IncludeRecurrences
        {
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            [DispId(206)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
            [DispId(206)]
            [param: In()]
            set;
        }
        /// <summary>
        /// Type is optional. If it is omitted, Type.Missing reaches the server, and the server
        /// picks the kind of item created.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(200)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Add([In()] [Optional()] [MarshalAs(UnmanagedType.Struct)] object Type);
        /// <summary>
        /// Find takes a filter string and returns the first match as an object. FindNext takes no
        /// arguments, so it continues the search state kept by the same Items object from the
        /// preceding Find. Calling FindNext on a different Items instance does not continue that
        /// search.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(203)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Find([In()] [MarshalAs(UnmanagedType.BStr)] string Filter);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(204)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object FindNext();
        /// <summary>
        /// Index is a VARIANT, as in Folders.Item, so either a position or a name can be passed
        /// through the same method.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(81)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Item([In()] [MarshalAs(UnmanagedType.Struct)] object Index);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(84)]
        void Remove([In()] int Index);
        /// <summary>
        /// Restrict returns a new Items rather than changing this one, so filters chain. For
        /// example, items.Restrict(a).Restrict(b) narrows the set twice, and Sort or Find can then
        /// run on the result.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(202)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Items Restrict([In()] [MarshalAs(UnmanagedType.BStr)] string Filter);
        /// <summary>
        /// Property is the sort key, passed as a BSTR. Descending is an optional VARIANT, and
        /// leaving it out sends Type.Missing.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(205)]
        void Sort([In()] [MarshalAs(UnmanagedType.BStr)] string Property, [In()] [Optional()] [MarshalAs(UnmanagedType.Struct)] object Descending);
    }
}
#pragma warning restore 1591
