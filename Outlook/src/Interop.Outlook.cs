/*
 * Declares managed COM interop types for calling a COM server: two creatable coclass wrappers for
 * the application and for appointment and contact items, plus dispatch interfaces for actions and
 * attachments and their collections. No member has a managed body. Each extern member is marked
 * InternalCall, so the runtime forwards the call to the wrapped COM object, and the DispId chooses
 * which server member runs. Typed results come back as interface wrappers the caller can use
 * directly. Untyped results come back as IDispatch-wrapped objects the caller must cast. Strings
 * cross as BSTR, and optional arguments cross as VARIANT.
 */
namespace Outlook
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// TypeLibType(2) is TypeLibTypeFlags.FCanCreate and ClassInterface((short)0) is
    /// ClassInterfaceType.None, so no class interface is generated and members are reached through
    /// the implemented interfaces. Because the class is ComImport with a Guid, `new
    /// ApplicationClass()` asks COM to create the object with that class id instead of running
    /// managed constructor code.
    /// </summary>
    [TypeLibType(2)]
    [Guid("0006F033-0000-0000-C000-000000000046")]
    [ClassInterface((short)0)]
    [ComImport]
    public class ApplicationClass : _DApplication, Application
    {
        
        /// <summary>
        /// Marshalled as Interface, so the returned pointer arrives already wrapped as an Explorer
        /// and needs no cast. CreateItem below works differently: it returns a plain IDispatch
        /// object.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(273)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual Explorer ActiveExplorer();
        
        /// <summary>
        /// Same return handling as ActiveExplorer: the result is typed as Inspector, so it is
        /// usable without a cast.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(274)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual Inspector ActiveInspector();
        
        /// <summary>
        /// The result is marshalled as IDispatch, so managed code receives a bare object and casts
        /// it to the item interface it expects. If the object does not support that interface, the
        /// cast throws InvalidCastException at the cast site, not inside this call.
        /// </summary>
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [DispId(266)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual object CreateItem([In] OlItems ItemType);
        
        /// <summary>
        /// InFolder is optional and crosses as a VARIANT. Omitting it, or passing Type.Missing,
        /// sends the "parameter not found" marker. Passing a folder wrapper sends that object
        /// inside the variant.
        /// </summary>
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [DispId(267)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual object CreateItemFromTemplate([In, MarshalAs(UnmanagedType.BStr)] string TemplatePath, [In, Optional, MarshalAs(UnmanagedType.Struct)] object InFolder);
        
        /// <summary>
        /// ObjectName is passed through as a BSTR without any managed check. The IDispatch result
        /// is an untyped object, so it can only be used through a cast or late binding such as
        /// dynamic.
        /// </summary>
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [DispId(277)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual object CreateObject([In, MarshalAs(UnmanagedType.BStr)] string ObjectName);
        
        /// <summary>
        /// Unlike CreateObject, the result is declared as the NameSpace interface, so callers get a
        /// typed wrapper. The Type string is forwarded unchanged.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(272)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual NameSpace GetNamespace([In, MarshalAs(UnmanagedType.BStr)] string Type);
        
        /// <summary>
        /// Takes and returns nothing. Wrappers obtained earlier from this object are separate RCWs,
        /// and this call does not release them.
        /// </summary>
        [DispId(275)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual void Quit();
    }
    
    /// <summary>
    /// InterfaceType(2) is ComInterfaceType.InterfaceIsIDispatch, so every call goes through
    /// IDispatch::Invoke by DispId rather than through a vtable slot. Member order here has no
    /// effect, but each DispId must match the server's.
    /// </summary>
    [ComImport]
    [Guid("0006303E-0000-0000-C000-000000000046")]
    [InterfaceType(2)]
    public interface Actions
    {
        /// <summary>
        /// Read-only collection size, exposed as a getter only.
        /// </summary>
        [DispId(80)]
        int Count { [DispId(80)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] get; }
        
        /// <summary>
        /// Takes no arguments and returns the new element already typed as Action.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(100)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        Action Add();
        
        /// <summary>
        /// Index is marshalled as Struct, meaning VARIANT, so the caller decides the value's type
        /// and the server interprets it. Remove below instead accepts only an int.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(81)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        Action Item([In, MarshalAs(UnmanagedType.Struct)] object Index);
        
        /// <summary>
        /// Accepts only an integer position. Other index forms that Item might accept cannot be
        /// used here.
        /// </summary>
        [DispId(82)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void Remove([In] int Index);
    }
    
    /// <summary>
    /// Also a dispinterface. For each read-write property, the property and both accessors carry
    /// the same DispId. IDispatch tells get and put apart by invoke flags, not by id, so editing
    /// one accessor's id alone would send that direction to a different member.
    /// </summary>
    [Guid("00063043-0000-0000-C000-000000000046")]
    [InterfaceType(2)]
    [ComImport]
    public interface Action
    {
        /// <summary>
        /// Enum values cross as their underlying integer. C# lets any integer be cast to
        /// OlActionCopyLike, and nothing on the managed side checks that the value is defined
        /// before it reaches the server.
        /// </summary>
        [DispId(100)]
        OlActionCopyLike CopyLike { 
            [DispId(100)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] get; 
            [DispId(100)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [param: In] set; 
        }
        
        /// <summary>
        /// A bool property crosses as an automation boolean inside the dispatch call. The getter
        /// and setter share DispId 103.
        /// </summary>
        [DispId(103)]
        bool Enabled { 
            [DispId(103)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] get; 
            [DispId(103)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [param: In] set; 
        }
        
        /// <summary>
        /// The getter's return MarshalAs and the setter's param MarshalAs both say BStr. Keep them
        /// in step, or the two directions marshal differently.
        /// </summary>
        [DispId(26)]
        string MessageClass { 
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispId(26)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] get; 
            [DispId(26)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; 
        }
        
        /// <summary>
        /// DispId 12289 is also used by Attachment.DisplayName. Dispatch ids are scoped to their
        /// own interface, so there is no clash.
        /// </summary>
        [DispId(12289)]
        string Name { 
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispId(12289)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] get; 
            [DispId(12289)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; 
        }
        
        /// <summary>
        /// Read-only and returned as an untyped IDispatch object. The caller must cast it to
        /// whatever interface it expects.
        /// </summary>
        [DispId(61441)]
        object Parent { [return: MarshalAs(UnmanagedType.IDispatch)] [DispId(61441)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] get; }
        
        /// <summary>
        /// String property with the same BSTR handling in both directions as MessageClass.
        /// </summary>
        [DispId(61)]
        string Prefix { 
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispId(61)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] get; 
            [DispId(61)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; 
        }
        
        /// <summary>
        /// Enum-typed property with the same unchecked integer passing as CopyLike.
        /// </summary>
        [DispId(101)]
        OlActionReplyStyle ReplyStyle { 
            [DispId(101)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] get; 
            [DispId(101)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [param: In] set; 
        }
        
        /// <summary>
        /// Enum-typed and read-write, with the getter and setter sharing DispId 102.
        /// </summary>
        [DispId(102)]
        OlActionResponseStyle ResponseStyle { 
            [DispId(102)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] get; 
            [DispId(102)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [param: In] set; 
        }
        
        /// <summary>
        /// Enum-typed and read-write, with the getter and setter sharing DispId 105.
        /// </summary>
        [DispId(105)]
        OlActionShowOn ShowOn { 
            [DispId(105)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] get; 
            [DispId(105)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [param: In] set; 
        }
        
        /// <summary>
        /// This interface's Delete uses DispId 108, while Attachment.Delete uses 105. When copying
        /// a member declaration between interfaces, take the id from the target interface.
        /// </summary>
        [DispId(108)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void Delete();
        
        /// <summary>
        /// Returns an untyped IDispatch object that the caller must cast before using any typed
        /// members.
        /// </summary>
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [DispId(106)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        object Execute();
    }
    
    /// <summary>
    /// Uses the same creatable, no-class-interface attributes as ApplicationClass. The
    /// ComSourceInterfaces string is a null-separated list of source interface names ended by a
    /// double null. Here it names one event interface, and events are exposed to managed code
    /// through _DItemEvents_Event.
    /// </summary>
    [TypeLibType(2)]
    [ComImport]
    [Guid("00061030-0000-0000-C000-000000000046")]
    [ClassInterface((short)0)]
    [ComSourceInterfaces("Outlook._DItemEvents\0\0")]
    public class AppointmentItemClass : _DAppointmentItem, AppointmentItem, _DItemEvents_Event
    {
        /// <summary>
        /// DispIds 61514, 61512, 61521, 61475, 61490, 61606, 61492, 61491 and 61470 are the same on
        /// ContactItemClass for the members of the same name. Each class binds them independently.
        /// </summary>
        [DispId(61514)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual void Delete();
        
        [DispId(61512)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual void Save();
        
        /// <summary>
        /// Path is required and sent as a BSTR. Type is optional and sent as a VARIANT, so it can
        /// be omitted.
        /// </summary>
        [DispId(61521)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual void SaveAs([In, MarshalAs(UnmanagedType.BStr)] string Path, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Type);
        
        /// <summary>
        /// SaveMode is required: there is no Optional marker, so every call must supply an
        /// OlInspectorClose value.
        /// </summary>
        [DispId(61475)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual void Close([In] OlInspectorClose SaveMode);
        
        /// <summary>
        /// Returns an untyped IDispatch object. It must be cast to an item interface before typed
        /// members can be used.
        /// </summary>
        [DispId(61490)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        public extern virtual object Copy();
        
        /// <summary>
        /// Modal is optional and crosses as a VARIANT. When it is left out, the server receives the
        /// "parameter not found" marker rather than a value.
        /// </summary>
        [DispId(61606)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual void Display([In, Optional, MarshalAs(UnmanagedType.Struct)] object Modal);
        
        /// <summary>
        /// DestFldr is marshalled as an interface pointer, so it must be a MAPIFolder wrapper. The
        /// result comes back untyped. The order of the MethodImpl and return attributes has no
        /// effect.
        /// </summary>
        [DispId(61492)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        public extern virtual object Move([In, MarshalAs(UnmanagedType.Interface)] MAPIFolder DestFldr);
        
        [DispId(61491)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual void PrintOut();
        
        /// <summary>
        /// Takes and returns nothing. Its companion GetRecurrencePattern below returns a typed
        /// interface.
        /// </summary>
        [DispId(61605)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual void ClearRecurrencePattern();
        
        /// <summary>
        /// Returns a typed RecurrencePattern wrapper, so no cast is needed, unlike Copy and Move.
        /// </summary>
        [DispId(61604)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public extern virtual RecurrencePattern GetRecurrencePattern();
        
        /// <summary>
        /// Response is required. The two flags after it are optional VARIANTs, so either can be
        /// omitted, and the server receives the "parameter not found" marker for whichever is left
        /// out. The result is an untyped IDispatch object.
        /// </summary>
        [DispId(62722)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        public extern virtual object Respond([In] OlMeetingResponse Response, [In, Optional, MarshalAs(UnmanagedType.Struct)] object fNoUI, [In, Optional, MarshalAs(UnmanagedType.Struct)] object fAdditionalTextDialog);
        
        /// <summary>
        /// Takes and returns nothing. A server-side failure surfaces as a managed exception rather
        /// than a return code.
        /// </summary>
        [DispId(61557)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual void Send();
        
        /// <summary>
        /// Getter only, so this identifier cannot be assigned through this class.
        /// </summary>
        [DispId(61470)]
        public extern virtual string EntryID { [return: MarshalAs(UnmanagedType.BStr)] [DispId(61470)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] get; }
        
        /// <summary>
        /// Each read-write property repeats its DispId on the property and on both accessors. All
        /// three must change together, or reads and writes would reach different server members.
        /// </summary>
        [DispId(55)]
        public extern virtual string Subject { [return: MarshalAs(UnmanagedType.BStr)] [DispId(55)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] get; [DispId(55)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        
        [DispId(33288)]
        public extern virtual string Location { [return: MarshalAs(UnmanagedType.BStr)] [DispId(33288)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] get; [DispId(33288)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        
        [DispId(37120)]
        public extern virtual string Body { [return: MarshalAs(UnmanagedType.BStr)] [DispId(37120)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] get; [DispId(37120)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        
        /// <summary>
        /// Enum passed as its integer value, with no managed check that the value is defined.
        /// </summary>
        [DispId(23)]
        public extern virtual OlImportance Importance { [DispId(23)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] get; [DispId(23)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [param: In] set; }
        
        [DispId(54)]
        public extern virtual OlSensitivity Sensitivity { [DispId(54)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] get; [DispId(54)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [param: In] set; }
        
        /// <summary>
        /// A DateTime crosses as an OLE Automation DATE, which is a double and holds no time-zone
        /// kind. A value read back comes with Kind Unspecified and may lose sub-millisecond ticks
        /// written earlier.
        /// </summary>
        [DispId(33293)]
        public extern virtual System.DateTime Start { [DispId(33293)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] get; [DispId(33293)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [param: In] set; }
        
        /// <summary>
        /// Same DATE conversion as Start, so Kind and the finest ticks are not preserved here
        /// either.
        /// </summary>
        [DispId(33294)]
        public extern virtual System.DateTime End { [DispId(33294)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] get; [DispId(33294)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [param: In] set; }
        
        /// <summary>
        /// Getter only. There is no setter here, so assigning it does not compile.
        /// </summary>
        [DispId(33315)]
        public extern virtual bool IsRecurring { [DispId(33315)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] get; }
        
        [DispId(34051)]
        public extern virtual bool ReminderSet { [DispId(34051)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] get; [DispId(34051)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [param: In] set; }
        
        /// <summary>
        /// A plain 32-bit integer. Nothing in this declaration limits its range before the value is
        /// sent.
        /// </summary>
        [DispId(34049)]
        public extern virtual int ReminderMinutesBeforeStart { [DispId(34049)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] get; [DispId(34049)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [param: In] set; }
    }
    
    /// <summary>
    /// Uses the same attribute set and the same event source string as AppointmentItemClass. Its
    /// members repeat many of the same DispIds, each bound through this class's own interfaces.
    /// </summary>
    [TypeLibType(2)]
    [Guid("00061031-0000-0000-C000-000000000046")]
    [ComImport]
    [ClassInterface((short)0)]
    [ComSourceInterfaces("Outlook._DItemEvents\0\0")]
    public class ContactItemClass : _DContactItem, ContactItem, _DItemEvents_Event
    {
        /// <summary>
        /// DispId 61514, the same as AppointmentItemClass.Delete.
        /// </summary>
        [DispId(61514)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual void Delete();
        
        [DispId(61512)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual void Save();
        
        /// <summary>
        /// Same signature and optional VARIANT Type as the appointment SaveAs.
        /// </summary>
        [DispId(61521)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual void SaveAs([In, MarshalAs(UnmanagedType.BStr)] string Path, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Type);
        
        /// <summary>
        /// Returns an untyped IDispatch object that the caller casts.
        /// </summary>
        [DispId(61490)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        public extern virtual object Copy();
        
        /// <summary>
        /// DestFldr must be a MAPIFolder wrapper. The result is untyped.
        /// </summary>
        [DispId(61492)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        public extern virtual object Move([In, MarshalAs(UnmanagedType.Interface)] MAPIFolder DestFldr);
        
        [DispId(61491)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual void PrintOut();
        
        /// <summary>
        /// SaveMode is required here as well.
        /// </summary>
        [DispId(61475)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual void Close([In] OlInspectorClose SaveMode);
        
        /// <summary>
        /// Modal is optional and crosses as a VARIANT.
        /// </summary>
        [DispId(61606)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual void Display([In, Optional, MarshalAs(UnmanagedType.Struct)] object Modal);
        
        /// <summary>
        /// Getter only, as on the appointment class.
        /// </summary>
        [DispId(61470)]
        public extern virtual string EntryID { [return: MarshalAs(UnmanagedType.BStr)] [DispId(61470)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] get; }
        
        /// <summary>
        /// A single BSTR string. Any inner structure of its content is left to the server.
        /// </summary>
        [DispId(36865)]
        public extern virtual string Categories { [return: MarshalAs(UnmanagedType.BStr)] [DispId(36865)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] get; [DispId(36865)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        
        /// <summary>
        /// Each string property below has a BSTR getter and setter that share one DispId.
        /// </summary>
        [DispId(14870)]
        public extern virtual string CompanyName { [return: MarshalAs(UnmanagedType.BStr)] [DispId(14870)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] get; [DispId(14870)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        
        [DispId(14854)]
        public extern virtual string FirstName { [return: MarshalAs(UnmanagedType.BStr)] [DispId(14854)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] get; [DispId(14854)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        
        [DispId(14865)]
        public extern virtual string LastName { [return: MarshalAs(UnmanagedType.BStr)] [DispId(14865)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] get; [DispId(14865)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        
        [DispId(14917)]
        public extern virtual string Title { [return: MarshalAs(UnmanagedType.BStr)] [DispId(14917)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] get; [DispId(14917)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        
        [DispId(14916)]
        public extern virtual string MiddleName { [return: MarshalAs(UnmanagedType.BStr)] [DispId(14916)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] get; [DispId(14916)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        
        [DispId(14871)]
        public extern virtual string JobTitle { [return: MarshalAs(UnmanagedType.BStr)] [DispId(14871)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] get; [DispId(14871)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        
        [DispId(14857)]
        public extern virtual string HomeTelephoneNumber { [return: MarshalAs(UnmanagedType.BStr)] [DispId(14857)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] get; [DispId(14857)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        
        [DispId(14885)]
        public extern virtual string HomeFaxNumber { [return: MarshalAs(UnmanagedType.BStr)] [DispId(14885)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] get; [DispId(14885)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        
        [DispId(14876)]
        public extern virtual string MobileTelephoneNumber { [return: MarshalAs(UnmanagedType.BStr)] [DispId(14876)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] get; [DispId(14876)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        
        [DispId(14856)]
        public extern virtual string BusinessTelephoneNumber { [return: MarshalAs(UnmanagedType.BStr)] [DispId(14856)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] get; [DispId(14856)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        
        [DispId(14884)]
        public extern virtual string BusinessFaxNumber { [return: MarshalAs(UnmanagedType.BStr)] [DispId(14884)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] get; [DispId(14884)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        
        /// <summary>
        /// The DispIds for the two email addresses are not adjacent. Each property binds only by
        /// its own id, so declaration order is irrelevant.
        /// </summary>
        [DispId(32899)]
        public extern virtual string Email1Address { [return: MarshalAs(UnmanagedType.BStr)] [DispId(32899)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] get; [DispId(32899)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        
        [DispId(32915)]
        public extern virtual string Email2Address { [return: MarshalAs(UnmanagedType.BStr)] [DispId(32915)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] get; [DispId(32915)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        
        /// <summary>
        /// Getter only. The BusinessAddressStreet, City, State and PostalCode properties that
        /// follow each have a setter, but this one does not.
        /// </summary>
        [DispId(32795)]
        public extern virtual string BusinessAddress { [return: MarshalAs(UnmanagedType.BStr)] [DispId(32795)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] get; }
        
        [DispId(32837)]
        public extern virtual string BusinessAddressStreet { [return: MarshalAs(UnmanagedType.BStr)] [DispId(32837)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] get; [DispId(32837)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        
        [DispId(32838)]
        public extern virtual string BusinessAddressCity { [return: MarshalAs(UnmanagedType.BStr)] [DispId(32838)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] get; [DispId(32838)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        
        [DispId(32839)]
        public extern virtual string BusinessAddressState { [return: MarshalAs(UnmanagedType.BStr)] [DispId(32839)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] get; [DispId(32839)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        
        [DispId(32840)]
        public extern virtual string BusinessAddressPostalCode { [return: MarshalAs(UnmanagedType.BStr)] [DispId(32840)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] get; [DispId(32840)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        
        /// <summary>
        /// Getter only, like BusinessAddress. The HomeAddress part properties below have setters.
        /// </summary>
        [DispId(32794)]
        public extern virtual string HomeAddress { [return: MarshalAs(UnmanagedType.BStr)] [DispId(32794)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] get; }
        
        /// <summary>
        /// DispId 14941 is higher than the City, State and PostalCode ids that follow. Ids need no
        /// ordering, because each accessor binds by its own value.
        /// </summary>
        [DispId(14941)]
        public extern virtual string HomeAddressStreet { [return: MarshalAs(UnmanagedType.BStr)] [DispId(14941)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] get; [DispId(14941)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        
        [DispId(14937)]
        public extern virtual string HomeAddressCity { [return: MarshalAs(UnmanagedType.BStr)] [DispId(14937)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] get; [DispId(14937)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        
        [DispId(14940)]
        public extern virtual string HomeAddressState { [return: MarshalAs(UnmanagedType.BStr)] [DispId(14940)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] get; [DispId(14940)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        
        [DispId(14939)]
        public extern virtual string HomeAddressPostalCode { [return: MarshalAs(UnmanagedType.BStr)] [DispId(14939)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] get; [DispId(14939)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
    }
    
    /// <summary>
    /// Dispinterface, so calls are dispatched by DispId through IDispatch::Invoke.
    /// </summary>
    [ComImport]
    [Guid("00063007-0000-0000-C000-000000000046")]
    [InterfaceType(2)]
    public interface Attachment
    {
        /// <summary>
        /// Returns the typed Application interface, so no cast is needed.
        /// </summary>
        [DispId(61440)]
        Application Application { [return: MarshalAs(UnmanagedType.Interface)] [DispId(61440)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] get; }
        
        /// <summary>
        /// Read-write. It shares DispId 12289 with Action.Name, which is allowed because ids are
        /// per interface.
        /// </summary>
        [DispId(12289)]
        string DisplayName { 
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispId(12289)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] get; 
            [DispId(12289)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; 
        }
        
        /// <summary>
        /// Getter only, as are PathName and Type below. Position is the only read-write property
        /// besides DisplayName.
        /// </summary>
        [DispId(14084)]
        string FileName { [return: MarshalAs(UnmanagedType.BStr)] [DispId(14084)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] get; }
        
        /// <summary>
        /// Untyped IDispatch result. It uses DispId 113, not the 61441 that Action.Parent and
        /// Attachments.Parent use.
        /// </summary>
        [DispId(113)]
        object Parent { [return: MarshalAs(UnmanagedType.IDispatch)] [DispId(113)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] get; }
        
        [DispId(14088)]
        string PathName { [return: MarshalAs(UnmanagedType.BStr)] [DispId(14088)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] get; }
        
        /// <summary>
        /// Read-write integer. The managed side applies no range check before the value reaches the
        /// server.
        /// </summary>
        [DispId(114)]
        int Position { [DispId(114)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] get; [DispId(114)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [param: In] set; }
        
        /// <summary>
        /// Read-only enum. The integer comes back from the server and is cast to OlAttachmentType
        /// even if that value is undefined in the enum.
        /// </summary>
        [DispId(14085)]
        OlAttachmentType Type { [DispId(14085)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] get; }
        
        /// <summary>
        /// Uses DispId 105 here, unlike Action.Delete.
        /// </summary>
        [DispId(105)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void Delete();
        
        /// <summary>
        /// Path is sent as a BSTR and nothing is returned. A server-side failure surfaces as a
        /// managed exception.
        /// </summary>
        [DispId(104)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void SaveAsFile([In, MarshalAs(UnmanagedType.BStr)] string Path);
    }
    
    /// <summary>
    /// Collection dispinterface with the same Count and Item ids as Actions. Its Add and Remove ids
    /// differ from those in Actions.
    /// </summary>
    [Guid("0006303C-0000-0000-C000-000000000046")]
    [InterfaceType(2)]
    [ComImport]
    public interface Attachments
    {
        [DispId(80)]
        int Count { [DispId(80)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] get; }
        
        /// <summary>
        /// Untyped IDispatch parent with a getter only.
        /// </summary>
        [DispId(61441)]
        object Parent { [return: MarshalAs(UnmanagedType.IDispatch)] [DispId(61441)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] get; }
        
        /// <summary>
        /// Source is required. Type, Position and DisplayName are optional VARIANTs. The C#
        /// compiler fills omitted optional object arguments of COM methods with Type.Missing, so a
        /// later argument can be set while earlier ones are skipped.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(101)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        Attachment Add([In, MarshalAs(UnmanagedType.Struct)] object Source, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Type, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Position, [In, Optional, MarshalAs(UnmanagedType.Struct)] object DisplayName);
        
        /// <summary>
        /// Index crosses as a VARIANT, as in Actions.Item.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(81)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        Attachment Item([In, MarshalAs(UnmanagedType.Struct)] object Index);
        
        /// <summary>
        /// Takes an int only and uses DispId 84, whereas Actions.Remove uses 82.
        /// </summary>
        [DispId(84)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void Remove([In] int Index);
    }
}
