namespace Outlook
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    [TypeLibType(2)]
    [Guid("0006F033-0000-0000-C000-000000000046")]
    [ClassInterface((short)0)]
    [ComImport]
    public class ApplicationClass : _DApplication, Application
    {
        
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(273)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual Explorer ActiveExplorer();
        
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(274)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual Inspector ActiveInspector();
        
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [DispId(266)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual object CreateItem([In] OlItems ItemType);
        
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [DispId(267)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual object CreateItemFromTemplate([In, MarshalAs(UnmanagedType.BStr)] string TemplatePath, [In, Optional, MarshalAs(UnmanagedType.Struct)] object InFolder);
        
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [DispId(277)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual object CreateObject([In, MarshalAs(UnmanagedType.BStr)] string ObjectName);
        
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(272)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual NameSpace GetNamespace([In, MarshalAs(UnmanagedType.BStr)] string Type);
        
        [DispId(275)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual void Quit();
    }
    
    [ComImport]
    [Guid("0006303E-0000-0000-C000-000000000046")]
    [InterfaceType(2)]
    public interface Actions
    {
        [DispId(80)]
        int Count { [DispId(80)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] get; }
        
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(100)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        Action Add();
        
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(81)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        Action Item([In, MarshalAs(UnmanagedType.Struct)] object Index);
        
        [DispId(82)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void Remove([In] int Index);
    }
    
    [Guid("00063043-0000-0000-C000-000000000046")]
    [InterfaceType(2)]
    [ComImport]
    public interface Action
    {
        [DispId(100)]
        OlActionCopyLike CopyLike { 
            [DispId(100)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] get; 
            [DispId(100)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [param: In] set; 
        }
        
        [DispId(103)]
        bool Enabled { 
            [DispId(103)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] get; 
            [DispId(103)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [param: In] set; 
        }
        
        [DispId(26)]
        string MessageClass { 
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispId(26)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] get; 
            [DispId(26)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; 
        }
        
        [DispId(12289)]
        string Name { 
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispId(12289)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] get; 
            [DispId(12289)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; 
        }
        
        [DispId(61441)]
        object Parent { [return: MarshalAs(UnmanagedType.IDispatch)] [DispId(61441)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] get; }
        
        [DispId(61)]
        string Prefix { 
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispId(61)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] get; 
            [DispId(61)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; 
        }
        
        [DispId(101)]
        OlActionReplyStyle ReplyStyle { 
            [DispId(101)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] get; 
            [DispId(101)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [param: In] set; 
        }
        
        [DispId(102)]
        OlActionResponseStyle ResponseStyle { 
            [DispId(102)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] get; 
            [DispId(102)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [param: In] set; 
        }
        
        [DispId(105)]
        OlActionShowOn ShowOn { 
            [DispId(105)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] get; 
            [DispId(105)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [param: In] set; 
        }
        
        [DispId(108)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void Delete();
        
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [DispId(106)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        object Execute();
    }
    
    [TypeLibType(2)]
    [ComImport]
    [Guid("00061030-0000-0000-C000-000000000046")]
    [ClassInterface((short)0)]
    [ComSourceInterfaces("Outlook._DItemEvents\0\0")]
    public class AppointmentItemClass : _DAppointmentItem, AppointmentItem, _DItemEvents_Event
    {
        [DispId(61514)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual void Delete();
        
        [DispId(61512)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual void Save();
        
        [DispId(61521)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual void SaveAs([In, MarshalAs(UnmanagedType.BStr)] string Path, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Type);
        
        [DispId(61475)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual void Close([In] OlInspectorClose SaveMode);
        
        [DispId(61490)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        public extern virtual object Copy();
        
        [DispId(61606)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual void Display([In, Optional, MarshalAs(UnmanagedType.Struct)] object Modal);
        
        [DispId(61492)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        public extern virtual object Move([In, MarshalAs(UnmanagedType.Interface)] MAPIFolder DestFldr);
        
        [DispId(61491)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual void PrintOut();
        
        [DispId(61605)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual void ClearRecurrencePattern();
        
        [DispId(61604)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public extern virtual RecurrencePattern GetRecurrencePattern();
        
        [DispId(62722)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        public extern virtual object Respond([In] OlMeetingResponse Response, [In, Optional, MarshalAs(UnmanagedType.Struct)] object fNoUI, [In, Optional, MarshalAs(UnmanagedType.Struct)] object fAdditionalTextDialog);
        
        [DispId(61557)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual void Send();
    }
    
    [TypeLibType(2)]
    [Guid("00061031-0000-0000-C000-000000000046")]
    [ComImport]
    [ClassInterface((short)0)]
    [ComSourceInterfaces("Outlook._DItemEvents\0\0")]
    public class ContactItemClass : _DContactItem, ContactItem, _DItemEvents_Event
    {
        [DispId(61514)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual void Delete();
        
        [DispId(61512)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual void Save();
        
        [DispId(61521)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual void SaveAs([In, MarshalAs(UnmanagedType.BStr)] string Path, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Type);
        
        [DispId(61490)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        public extern virtual object Copy();
        
        [DispId(61492)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        public extern virtual object Move([In, MarshalAs(UnmanagedType.Interface)] MAPIFolder DestFldr);
        
        [DispId(61491)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual void PrintOut();
        
        [DispId(61475)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual void Close([In] OlInspectorClose SaveMode);
        
        [DispId(61606)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public extern virtual void Display([In, Optional, MarshalAs(UnmanagedType.Struct)] object Modal);
    }
    
    [ComImport]
    [Guid("00063007-0000-0000-C000-000000000046")]
    [InterfaceType(2)]
    public interface Attachment
    {
        [DispId(61440)]
        Application Application { [return: MarshalAs(UnmanagedType.Interface)] [DispId(61440)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] get; }
        
        [DispId(12289)]
        string DisplayName { 
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispId(12289)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] get; 
            [DispId(12289)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; 
        }
        
        [DispId(14084)]
        string FileName { [return: MarshalAs(UnmanagedType.BStr)] [DispId(14084)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] get; }
        
        [DispId(113)]
        object Parent { [return: MarshalAs(UnmanagedType.IDispatch)] [DispId(113)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] get; }
        
        [DispId(14088)]
        string PathName { [return: MarshalAs(UnmanagedType.BStr)] [DispId(14088)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] get; }
        
        [DispId(114)]
        int Position { [DispId(114)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] get; [DispId(114)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [param: In] set; }
        
        [DispId(14085)]
        OlAttachmentType Type { [DispId(14085)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] get; }
        
        [DispId(105)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void Delete();
        
        [DispId(104)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void SaveAsFile([In, MarshalAs(UnmanagedType.BStr)] string Path);
    }
    
    [Guid("0006303C-0000-0000-C000-000000000046")]
    [InterfaceType(2)]
    [ComImport]
    public interface Attachments
    {
        [DispId(80)]
        int Count { [DispId(80)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] get; }
        
        [DispId(61441)]
        object Parent { [return: MarshalAs(UnmanagedType.IDispatch)] [DispId(61441)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] get; }
        
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(101)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        Attachment Add([In, MarshalAs(UnmanagedType.Struct)] object Source, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Type, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Position, [In, Optional, MarshalAs(UnmanagedType.Struct)] object DisplayName);
        
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(81)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        Attachment Item([In, MarshalAs(UnmanagedType.Struct)] object Index);
        
        [DispId(84)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void Remove([In] int Index);
    }
}
