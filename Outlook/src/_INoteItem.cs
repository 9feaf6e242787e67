/*
 * Declares the COM interface for a note item, covering its text, categories, colour and the
 * integers Left, Top, Width and Height, plus the common close, save, copy, move, display and print
 * operations. Each accessor and method forwards straight to the underlying COM object and nothing
 * is cached on the managed side, so each read or write crosses the interop boundary.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
namespace Outlook
{
	/// <summary>
	/// As with the other ComImport interfaces, the vtable follows declaration order, so members
	/// must not be reordered or removed.
	/// </summary>
	[Guid("00063125-0000-0000-C000-000000000046"), TypeLibType((short) 16), ComImport]
	public interface _INoteItem
	{
		[DispId(61440)]
		Application Application
		{
			[return: MarshalAs(UnmanagedType.Interface)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}
		[DispId(37120)]
		string Body
		{
			[return: MarshalAs(UnmanagedType.BStr)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: MarshalAs(UnmanagedType.BStr), In]
			set;
		}
		[DispId(36865)]
		string Categories
		{
			[return: MarshalAs(UnmanagedType.BStr)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: MarshalAs(UnmanagedType.BStr), In]
			set;
		}
		/// <summary>
		/// Color is an OlNoteColor enum and crosses the boundary as its underlying integer value.
		/// </summary>
		[DispId(35584)]
		OlNoteColor Color
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			set;
		}
		[DispId(12295)]
		DateTime CreationTime
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}
		[DispId(61470)]
		string EntryID
		{
			[return: MarshalAs(UnmanagedType.BStr)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}
		[DispId(61502)]
		Inspector GetInspector
		{
			[return: MarshalAs(UnmanagedType.Interface)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}
		/// <summary>
		/// Height, Left, Top and Width are 32-bit ints with setters. Each assignment is a separate
		/// COM call, so setting all four makes four round trips.
		/// </summary>
		[DispId(35587)]
		int Height
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			set;
		}
		[DispId(12296)]
		DateTime LastModificationTime
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}
		[DispId(35588)]
		int Left
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			set;
		}
		[DispId(26)]
		string MessageClass
		{
			[return: MarshalAs(UnmanagedType.BStr)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: MarshalAs(UnmanagedType.BStr), In]
			set;
		}
		/// <summary>
		/// Parent is typed as MAPIFolder here rather than as a bare object.
		/// </summary>
		[DispId(61441)]
		MAPIFolder Parent
		{
			[return: MarshalAs(UnmanagedType.Interface)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}
		[DispId(61603)]
		bool Saved
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}
		[DispId(3592)]
		int Size
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}
		/// <summary>
		/// Subject has only a getter and its own DispId, so unlike Body it cannot be assigned
		/// through this interface.
		/// </summary>
		[DispId(63392)]
		string Subject
		{
			[return: MarshalAs(UnmanagedType.BStr)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}
		[DispId(35589)]
		int Top
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			set;
		}
		[DispId(35586)]
		int Width
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			set;
		}
		[MethodImpl(MethodImplOptions.InternalCall)]
		void Close([In] OlInspectorClose SaveMode);
		/// <summary>
		/// Copy and Move return IDispatch references that must be cast before typed use. The
		/// MAPIFolder that Move takes can come from _INameSpace.GetDefaultFolder or
		/// GetFolderFromID.
		/// </summary>
		[return: MarshalAs(UnmanagedType.IDispatch)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		object Copy();
		[MethodImpl(MethodImplOptions.InternalCall)]
		void Delete();
		/// <summary>
		/// Modal is an optional VARIANT, and C# callers that omit it pass Type.Missing.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		void Display([Optional, In, MarshalAs(UnmanagedType.Struct)] object Modal);
		[return: MarshalAs(UnmanagedType.IDispatch)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		object Move([In, MarshalAs(UnmanagedType.Interface)] MAPIFolder DestFldr);
		[MethodImpl(MethodImplOptions.InternalCall)]
		void Save();
		/// <summary>
		/// Path is required, and Type is an optional VARIANT handled like Modal.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		void SaveAs([MarshalAs(UnmanagedType.BStr), In] string Path, [Optional, In, MarshalAs(UnmanagedType.Struct)] object Type);
		[MethodImpl(MethodImplOptions.InternalCall)]
		void PrintOut();
	}
}
