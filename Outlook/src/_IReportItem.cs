/*
 * Declares a COM interop interface through which managed code reads and edits a report item held
 * by the host application. Its properties get or set fields such as subject, body and importance,
 * and its methods close, copy, move, save, display, print or delete the item. Nothing is
 * implemented here: the runtime builds a wrapper that forwards each call to the unmanaged object,
 * so members work only on an instance obtained from the host's object model.
 */
namespace Outlook
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// ComImport with this Guid tells the runtime the interface already exists in COM under that
    /// IID. With no InterfaceType attribute it is treated as dual, so calls go through vtable slots
    /// in declaration order, and inserting or moving members would shift every later slot. FHidden
    /// only hides it in type library browsers.
    /// </summary>
    [Guid("00063126-0000-0000-C000-000000000046")]
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    public interface _IReportItem
    {
        /// <summary>
        /// Each DispId is the dispatch number used when a member is reached by late binding through
        /// IDispatch; the getter and setter repeat the property's number.
        /// </summary>
        [DispId(63511)]
        Actions Actions { [DispId(63511), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(61440)]
        Application Application { [DispId(61440), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(63509)]
        Attachments Attachments { [DispId(63509), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        /// <summary>
        /// Strings cross as BSTRs; setters are marked In, so the value only travels to the object
        /// and nothing is copied back.
        /// </summary>
        [DispId(0x8535)]
        string BillingInformation { [DispId(0x8535), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(0x8535), MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(0x9100)]
        string Body { [DispId(0x9100), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(0x9100), MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(0x9001)]
        string Categories { [DispId(0x9001), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(0x9001), MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(0x853b)]
        string Companies { [DispId(0x853b), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(0x853b), MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        /// <summary>
        /// COM dates arrive as System.DateTime; CreationTime and LastModificationTime have getters
        /// only, so they are read-only here.
        /// </summary>
        [DispId(12295)]
        System.DateTime CreationTime { [DispId(12295), MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(61470)]
        string EntryID { [DispId(61470), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(61589)]
        FormDescription FormDescription { [DispId(61589), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        /// <summary>
        /// Despite its name, GetInspector is a read-only property and is read without parentheses.
        /// </summary>
        [DispId(61502)]
        Inspector GetInspector { [DispId(61502), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(0x17)]
        OlImportance Importance { [DispId(0x17), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(0x17), MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }
        [DispId(12296)]
        System.DateTime LastModificationTime { [DispId(12296), MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(0x1a)]
        string MessageClass { [DispId(0x1a), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(0x1a), MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(0x8534)]
        string Mileage { [DispId(0x8534), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(0x8534), MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(0x850e)]
        bool NoAging { [DispId(0x850e), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(0x850e), MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }
        [DispId(0x8552)]
        string OutlookInternalVersion { [DispId(0x8552), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(0x8554)]
        string OutlookVersion { [DispId(0x8554), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        /// <summary>
        /// Parent comes back as a bare IDispatch object rather than a typed interface, so callers
        /// must cast it or use late binding.
        /// </summary>
        [DispId(61441)]
        object Parent { [DispId(61441), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        [DispId(61603)]
        bool Saved { [DispId(61603), MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(0x36)]
        OlSensitivity Sensitivity { [DispId(0x36), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(0x36), MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }
        [DispId(0xe08)]
        int Size { [DispId(0xe08), MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(0x37)]
        string Subject { [DispId(0x37), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(0x37), MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(61468)]
        bool UnRead { [DispId(61468), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(61468), MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }
        [DispId(63510)]
        UserProperties UserProperties { [DispId(63510), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        /// <summary>
        /// The methods carry no DispId and are bound by their vtable position after the properties,
        /// another reason not to reorder the interface.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Close([In] OlInspectorClose SaveMode);
        /// <summary>
        /// Copy and Move hand back the resulting item as an untyped IDispatch object that the
        /// caller has to cast.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Copy();
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Delete();
        /// <summary>
        /// Modal is optional and marshaled as a VARIANT, so callers may omit it; SaveAs treats its
        /// Type argument the same way.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Display([In, Optional, MarshalAs(UnmanagedType.Struct)] object Modal);
        /// <summary>
        /// DestFldr is passed as a COM interface pointer to the destination folder.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Move([In, MarshalAs(UnmanagedType.Interface)] MAPIFolder DestFldr);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Save();
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SaveAs([In, MarshalAs(UnmanagedType.BStr)] string Path, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Type);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void PrintOut();
    }
}
