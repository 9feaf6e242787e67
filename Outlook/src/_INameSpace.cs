/*
 * Declares the COM interface for a session namespace, the object from which folders, the current
 * user, recipients and items are reached by ID or by default-folder kind, and which also offers
 * Logon and Logoff. CreateRecipient, GetRecipientFromID and CurrentUser all yield a Recipient,
 * which is the type GetSharedDefaultFolder takes, so their results can feed that call.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
namespace Outlook
{
	/// <summary>
	/// Keep the members in this order, because the dual-interface vtable slots follow declaration
	/// order.
	/// </summary>
	[Guid("00063102-0000-0000-C000-000000000046"), TypeLibType((short) 16), ComImport]
	public interface _INameSpace
	{
		[DispId(61440)]
		Application Application
		{
			[return: MarshalAs(UnmanagedType.Interface)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}
		[DispId(8449)]
		Recipient CurrentUser
		{
			[return: MarshalAs(UnmanagedType.Interface)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}
		[DispId(8451)]
		Folders Folders
		{
			[return: MarshalAs(UnmanagedType.Interface)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}
		/// <summary>
		/// Parent is typed as Application here, not as a bare object, so no cast is needed.
		/// </summary>
		[DispId(61441)]
		Application Parent
		{
			[return: MarshalAs(UnmanagedType.Interface)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}
		[DispId(8452)]
		string Type
		{
			[return: MarshalAs(UnmanagedType.BStr)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		Recipient CreateRecipient([MarshalAs(UnmanagedType.BStr), In] string RecipientName);
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		MAPIFolder GetDefaultFolder([In] OlDefaultFolders FolderType);
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		MAPIFolder GetFolderFromID([MarshalAs(UnmanagedType.BStr), In] string EntryIDFolder, [Optional, In, MarshalAs(UnmanagedType.Struct)] object EntryIDStore);
		/// <summary>
		/// EntryIDStore is an optional VARIANT that C# passes as Type.Missing when omitted, and the
		/// IDispatch result must be cast before typed use.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		object GetItemFromID([MarshalAs(UnmanagedType.BStr), In] string EntryIDItem, [Optional, In, MarshalAs(UnmanagedType.Struct)] object EntryIDStore);
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		Recipient GetRecipientFromID([MarshalAs(UnmanagedType.BStr), In] string EntryID);
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		MAPIFolder GetSharedDefaultFolder([MarshalAs(UnmanagedType.Interface), In] Recipient Recipient, [In] OlDefaultFolders FolderType);
		[MethodImpl(MethodImplOptions.InternalCall)]
		void Logoff();
		/// <summary>
		/// All four arguments are optional VARIANTs, so any subset may be given, and the omitted
		/// ones arrive as Type.Missing.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		void Logon([Optional, In, MarshalAs(UnmanagedType.Struct)] object Profile, [Optional, In, MarshalAs(UnmanagedType.Struct)] object Password, [Optional, In, MarshalAs(UnmanagedType.Struct)] object ShowDialog, [Optional, In, MarshalAs(UnmanagedType.Struct)] object NewSession);
	}
}
