using System;
using System.Net;
using System.Net.Sockets;
using System.Collections.Generic;
using belvitor.db.dao;
using belvitor.db.model;
using belvitor.gui.settings;
using belvitor.gui.tools;


namespace belvitor.gui.tools
{
	/// <summary>
	/// Groups Windows adapter enumeration through GetAdaptersInfo, host-name and local-server
	/// checks, connectivity probes, and the saving of UserHost records for the logged user.
	/// </summary>
	internal class NetUtils
	{
		#region structs

		#region IP_ADAPTER_INFO
		/// <summary>
		/// Managed copy of one native adapter record, read field by field from raw memory at fixed
		/// byte offsets instead of through automatic marshalling.
		/// </summary>
		internal class IP_ADAPTER_INFO
		{
			internal IntPtr Next;
			internal uint ComboIndex;

			internal String AdapterName;
			internal String Description;

			internal uint AddressLength;
			internal byte[] Address;
			internal uint Index;
			internal uint Type;
			internal uint DhcpEnabled;

			internal IP_ADDR_STRING CurrentIpAddress;
			internal IP_ADDR_STRING IpAddressList;
			internal IP_ADDR_STRING GatewayList;
			internal IP_ADDR_STRING DhcpServer;

			internal uint HaveWins;

			internal IP_ADDR_STRING PrimaryWinsServer;
			internal IP_ADDR_STRING SecondaryWinsServer;

			internal DateTime LeaseObtained;
			internal DateTime LeaseExpires;


			/// <summary>
			/// A zero address leaves every field at its default, so Address, the strings and the
			/// nested lists all stay null.
			/// </summary>
			internal IP_ADAPTER_INFO (IntPtr baseAddress)
			{
				if (baseAddress != IntPtr.Zero)
				{
					this.Next = CustomMarshal.GetIntPtr(baseAddress, 0);
					this.ComboIndex = CustomMarshal.GetUInt32(baseAddress, 4);
					this.AdapterName = CustomMarshal.PtrToStringAscii(baseAddress, 8, 256);
					this.Description = CustomMarshal.PtrToStringAscii(baseAddress, 268, 128);
					this.AddressLength = CustomMarshal.GetUInt32(baseAddress, 400);
					this.Address=CustomMarshal.GetByteArray(baseAddress, 404, 8);
					this.Index = CustomMarshal.GetUInt32(baseAddress, 412);
					this.Type = CustomMarshal.GetUInt32(baseAddress, 416);
					this.DhcpEnabled = CustomMarshal.GetUInt32(baseAddress, 420);
					// Read as a pointer at 424, unlike the lists below, which are embedded in the
					// record; when that pointer is zero the IP_ADDR_STRING stays empty and its
					// IpAddress stays null.
					this.CurrentIpAddress = new IP_ADDR_STRING(CustomMarshal.GetIntPtr(baseAddress, 424));
					// Each embedded IP_ADDR_STRING takes 40 bytes (4-byte pointer, two 16-byte
					// strings, 4-byte context), so the blocks sit at 428, 468 and 508, and
					// HaveWins follows at 548.
					this.IpAddressList = new IP_ADDR_STRING(new IntPtr((int)baseAddress + 428));
					this.GatewayList = new IP_ADDR_STRING(new IntPtr((int)baseAddress + 468));
					this.DhcpServer = new IP_ADDR_STRING(new IntPtr((int)baseAddress + 508));
					this.HaveWins = CustomMarshal.GetUInt32(baseAddress, 548);
					this.PrimaryWinsServer = new IP_ADDR_STRING(new IntPtr((int)baseAddress + 552));
					this.SecondaryWinsServer = new IP_ADDR_STRING(new IntPtr((int)baseAddress + 592));
					// Lease times are stored as 32-bit second counts and converted to UTC DateTime
					// values.
					this.LeaseObtained = CustomMarshal.Time_tToDateTime(CustomMarshal.GetUInt32(baseAddress, 632));
					this.LeaseExpires = CustomMarshal.Time_tToDateTime(CustomMarshal.GetUInt32(baseAddress, 636));
				}
			}
		}
		#endregion

		#region IP_ADDR_STRING
		internal class IP_ADDR_STRING
		{
			internal IntPtr Next;
			internal IP_ADDRESS_STRING IpAddress;
			internal IP_ADDRESS_STRING IpMask;
			internal Int32 Context;

			/// <summary>
			/// The offsets follow the 40-byte layout: Next at 0, address text at 4 to 19, mask text
			/// at 20 to 35 and Context at 36.
			/// </summary>
			internal IP_ADDR_STRING(IntPtr baseAddress)
			{
				if (baseAddress != IntPtr.Zero)
				{
					this.Next = CustomMarshal.GetIntPtr(baseAddress, 0);
					this.IpAddress = new IP_ADDRESS_STRING(baseAddress, 4);
					this.IpMask = new IP_ADDRESS_STRING(baseAddress, 20);
					this.Context = CustomMarshal.GetInt32(baseAddress, 36);
				}
			}
		}
		#endregion

		#region IP_ADDRESS_STRING
		internal class IP_ADDRESS_STRING 
		{
			internal String String;

			/// <summary>
			/// Reads a fixed 16-byte ASCII buffer, which fits the longest dotted IPv4 text, 15
			/// characters, plus its terminator.
			/// </summary>
			internal IP_ADDRESS_STRING(IntPtr baseAddress, int offset)
			{
				if (baseAddress != IntPtr.Zero)
				{
					this.String = CustomMarshal.PtrToStringAscii(baseAddress, offset, 16);
				}
			}
		}
		#endregion

		#region CustomMarshal
		/// <summary>
		/// Helpers that read primitive values and strings at a byte offset from a raw pointer, plus
		/// wrappers for LocalAlloc and LocalFree. Each read copies bytes into a managed array and
		/// converts them with BitConverter in the machine's byte order.
		/// </summary>
		internal class CustomMarshal 
		{
			const uint LMEM_FIXED   = 0x0000;
			const uint LMEM_MOVEABLE = 0x0002;
			const uint LMEM_ZEROINIT = 0x0040;
			/// <summary>
			/// LPTR requests fixed memory filled with zeros.
			/// </summary>
			const uint LPTR         = (LMEM_FIXED | LMEM_ZEROINIT);

			[System.Runtime.InteropServices.DllImport("Kernel32.dll", SetLastError = true)]
			internal static extern IntPtr LocalAlloc(uint uFlags, uint Bytes);

			[System.Runtime.InteropServices.DllImport("Kernel32.dll", SetLastError = true)]
			internal static extern IntPtr LocalFree(IntPtr hMem);

			/// <summary>
			/// The pointer is read as a 32-bit value, which matches the 4-byte pointer fields in
			/// the offsets used above.
			/// </summary>
			internal static IntPtr GetIntPtr(IntPtr ptr, int ofs)
			{
				int i = GetInt32(ptr, ofs);
				return new IntPtr(i);
			}

			internal static int GetInt32(IntPtr ptr, int ofs)
			{
				byte[] bb = new byte[4];
				System.Runtime.InteropServices.Marshal.Copy(new IntPtr((int)ptr + ofs), bb, 0, 4);
				return BitConverter.ToInt32(bb, 0);
			}

			internal static uint GetUInt32(IntPtr ptr, int ofs)
			{
				byte[] bb = new byte[4];
				System.Runtime.InteropServices.Marshal.Copy(new IntPtr((int)ptr + ofs), bb, 0, 4);
				return BitConverter.ToUInt32(bb, 0);
			}

			internal static short GetInt16(IntPtr ptr, int ofs)
			{
				byte[] bb = new byte[2];
				System.Runtime.InteropServices.Marshal.Copy(new IntPtr((int)ptr + ofs), bb, 0, 2);
				return BitConverter.ToInt16(bb, 0);
			}

			internal static ushort GetUInt16(IntPtr ptr, int ofs)
			{
				byte[] bb = new byte[2];
				System.Runtime.InteropServices.Marshal.Copy(new IntPtr((int)ptr + ofs), bb, 0, 2);
				return BitConverter.ToUInt16(bb, 0);
			}

			internal static string PtrToStringUni(IntPtr ptr, int ofs,int len)
			{
				int sdcs = System.Runtime.InteropServices.Marshal.SystemDefaultCharSize;
				int l = len * sdcs;
				byte[] bb = new byte[l];
				System.Runtime.InteropServices.Marshal.Copy(new IntPtr((int)ptr + ofs), bb, 0, l);
				string s = System.Text.Encoding.Unicode.GetString(bb,0, len);
				int i = s.IndexOf('\0');
				if (i > -1)
				s = s.Substring(0, i);
				return s;
			}

			/// <summary>
			/// Reads exactly len bytes whatever they hold and cuts the text at the first NUL. For
			/// example, the bytes of "eth0" followed by 0 and leftover data give "eth0". A buffer
			/// with no NUL gives all len characters.
			/// </summary>
			internal static string PtrToStringAscii(IntPtr ptr, int ofs, int len)
			{
				int l = len;
				byte[] bb = new byte[l];
				System.Runtime.InteropServices.Marshal.Copy(new IntPtr((int)ptr + ofs), bb, 0, l);
				string s = System.Text.Encoding.ASCII.GetString(bb,0, len);
				int i = s.IndexOf('\0');
				if (i > -1)
					s = s.Substring(0, i);
				return s;
			}

			internal static char GetChar(IntPtr ptr, int ofs)
			{
				byte[] bb = new byte[System.Runtime.InteropServices.Marshal.SystemDefaultCharSize];
				System.Runtime.InteropServices.Marshal.Copy(new IntPtr((int)ptr + ofs), bb, 0, bb.Length);
				return BitConverter.ToChar(bb, 0);
			}

			internal static byte[] GetByteArray(IntPtr ptr, int ofs, int len)
			{
				byte[] bb = new byte[len];
				System.Runtime.InteropServices.Marshal.Copy(new IntPtr((int)ptr + ofs), bb, 0, len);
				return bb;
			}

			/// <summary>
			/// The returned memory must be released through FreeHLocal; GetMyAdaptersInfo does this
			/// in its finally block.
			/// </summary>
			internal static IntPtr AllocHLocal( uint cb )
			{
				return LocalAlloc(LPTR, cb);
			}

			/// <summary>
			/// A zero handle is ignored, so callers can free without checking whether the
			/// allocation happened.
			/// </summary>
			internal static void FreeHLocal( IntPtr hMem )
			{
				if(hMem != IntPtr.Zero)
					LocalFree(hMem);
			}

			/// <summary>
			/// Multiplying time_t seconds by 10,000,000 gives 100-nanosecond ticks, and the added
			/// constant moves the count from the Unix epoch to the file-time epoch. A time_t of 0
			/// therefore yields the Unix epoch in UTC.
			/// </summary>
			internal static DateTime Time_tToDateTime(uint time_t)
			{
				long ft = ((long)time_t) * 10000000 + 116444736000000000;
				return DateTime.FromFileTimeUtc(ft);
			}
		}
		#endregion
		#endregion

		#region imports
		[System.Runtime.InteropServices.DllImport("iphlpapi.dll")]
		private static extern Int32 GetAdaptersInfo(IntPtr pAdapterInfo, ref Int32 OutBufferLen);
		#endregion

		#region methods
		/// <summary>
		/// A literal address is returned as parsed, whatever its family. Otherwise DNS is queried
		/// and the first IPv4 entry is returned, so a name that resolves only to IPv6 addresses
		/// throws.
		/// </summary>
		internal static IPAddress HostNameToIP(string sHostName)
		{
			if (sHostName == null || sHostName.Length == 0)
				throw new Exception("Empty host name not allowed!");

			IPAddress parsedIp;
			if(IPAddress.TryParse(sHostName, out parsedIp))
			{
				return parsedIp;
			}

			IPHostEntry he = Dns.GetHostEntry(sHostName);
			foreach (IPAddress ip in he.AddressList)
			{
				if (ip.AddressFamily == AddressFamily.InterNetwork)
				{
					return ip;
				}
			}
			throw new Exception("No IP address found for host: " + sHostName);
		}



		/// <summary>
		/// A failure is logged and turned into an empty string instead of an exception.
		/// </summary>
		internal static string GetLocalHostName()
		{
			try
			{
				string sLocal = Dns.GetHostName();
				return sLocal;
			}
			catch (System.Exception ex)
			{
				Globals.LogError(ex);
			}
			return string.Empty;
		}

		/// <summary>
		/// Only the part before a backslash instance separator is compared, so
		/// "localhost\SQLEXPRESS" is tested as "localhost". Matching is a case-insensitive prefix
		/// test against the loopback aliases and the machine name.
		/// </summary>
		internal static bool IsDbServerLocalHost(string sServerName)
		{
			string sServerPart = sServerName == null ? string.Empty : sServerName;
			int nInstancePos = sServerPart.IndexOf(@"\");
			if (nInstancePos >= 0)
				sServerPart = sServerPart.Substring(0, nInstancePos);

			bool bIsLocal = sServerPart.StartsWith("localhost", StringComparison.OrdinalIgnoreCase)
				|| sServerPart.StartsWith("127.0.0.1", StringComparison.OrdinalIgnoreCase)
				|| sServerPart.StartsWith("(local)", StringComparison.OrdinalIgnoreCase)
				|| sServerPart.StartsWith(".", StringComparison.OrdinalIgnoreCase)
				|| sServerPart.StartsWith(NetUtils.GetLocalHostName(), StringComparison.OrdinalIgnoreCase);

			return bIsLocal;
		}

		/// <summary>
		/// Returns null when no proxy URI is configured. Otherwise the proxy bypasses local
		/// addresses and authenticates with the current user's default credentials.
		/// </summary>
		internal static IWebProxy GetWebProxy()
		{
			IWebProxy proxy = null;
			string sProxyUri = AppSettings.HttpProxyUri;
			if (sProxyUri != null && sProxyUri.Length > 0)
			{
				proxy = new WebProxy(sProxyUri, true);
				proxy.Credentials = System.Net.CredentialCache.DefaultCredentials;
			}
			return proxy;
		}

		/// <summary>
		/// The result is the hexadecimal hardware address of the last adapter kept by
		/// GetMyAdaptersInfo. It is an empty string when no adapter is found, the native call
		/// fails, or an error is logged.
		/// </summary>
		internal static string GetLocalHostIP() 
		{
			try
			{
				IP_ADAPTER_INFO e=null;
				List<IP_ADAPTER_INFO> hexMac=null;
				bool result = GetMyAdaptersInfo(out hexMac);
				e= result && hexMac.Count>0? hexMac[hexMac.Count-1]:null;
				if(result && e!=null)
				{
					string hex = HexUtils.ByteArray2hex(e.Address, 0, (int)e.AddressLength);
					return hex;
				}
			}
			catch (System.Exception ex)
			{
				Globals.LogError(ex);
			}
			return string.Empty;
		}
		/// <summary>
		/// Only the last adapter kept by the filter is examined; it counts as connected when its
		/// current IP address text is non-empty. Exceptions are not caught here.
		/// </summary>
		internal static bool IsAnyAdapterConnected()
		{
			bool result = false;
			IP_ADAPTER_INFO e=null;
			List<IP_ADAPTER_INFO> hexMac = null;
			bool bres = GetMyAdaptersInfo(out hexMac);
			e = bres && hexMac.Count>0? hexMac[hexMac.Count-1]:null;
			if(bres && e!=null && e.CurrentIpAddress.IpAddress!=null && e.CurrentIpAddress.IpAddress.String.Length>0)
				result=true;

			return result;
		}

		/// <summary>
		/// Any status other than 200 OK gives false, and so does any exception, including a failed
		/// connection or an error status raised by GetResponse.
		/// </summary>
		internal static bool IsHttpOK()
		{
			HttpWebRequest wrq = null;
			HttpWebResponse wrs = null;
			string connectivityCheckUrl = @"http://www.connectivity-check.example/";
			bool result = false;
			try
			{
				wrq = (HttpWebRequest)WebRequest.Create(connectivityCheckUrl);
				wrs = (HttpWebResponse)wrq.GetResponse();
				if (wrs.StatusCode == HttpStatusCode.OK)
				{
					result = true;
				}
				wrs.GetResponseStream().Close();
			}
			catch (WebException)
			{
				result = false;
			}
			catch (Exception)
			{
				result = false;
			}
			finally
			{
				wrq = null;
				wrs = null;
			}
			return result;
		}

		/// <summary>
		/// Returns true once a TCP connection to destination and port succeeds. The client is
		/// closed in finally, and any failure, such as a failed name lookup or a refused
		/// connection, gives false.
		/// </summary>
		internal bool IsTcpOK(string destination, int port)
		{
			TcpClient client = null;
			bool result = false;
			try
			{
				client = new TcpClient();
				client.Connect(destination, port);
				result = true;
			}
			catch (Exception)
			{
				result = false;
			}
			finally
			{
				if (client != null)
				{
					client.Close();
				}
				client = null;
			}
			return result;
		}

		/// <summary>
		/// The HTTP probe runs only when an adapter looks connected and the caller asks for it.
		/// With checkInternetConnectivity true the result is the HTTP outcome, otherwise the
		/// adapter outcome. An exception from the adapter check still propagates, because there is
		/// no catch.
		/// </summary>
		internal bool IsNetworkOn(bool checkInternetConnectivity)
		{
			bool result = false;
			bool isNetConnected = false;
			bool isInternetConnected = false;
			try
			{
				isNetConnected = NetUtils.IsAnyAdapterConnected();
				if (isNetConnected)
				{
					if (checkInternetConnectivity)
					{
						isInternetConnected = NetUtils.IsHttpOK();
					}
				}
			}
			finally
			{
				if (checkInternetConnectivity)
					result = isInternetConnected;
				else
					result = isNetConnected;
			}
			return result;
		}
		#endregion

		#region user host
		/// <summary>
		/// Returns null when no user is logged in (ID 0). Otherwise it resolves the local host name
		/// to an address and saves a new valid record. The added time comes from the local clock
		/// and the modified time from the server, and a failed name resolution throws before
		/// anything is saved.
		/// </summary>
		internal static UserHost CreateUserHost()
		{
			if (Globals.loggedUserID == 0)
				return null;

			UserHost host = new UserHost();
			host.uhUsID = Globals.loggedUserID;
			host.uhIP = NetUtils.HostNameToIP(NetUtils.GetLocalHostName()).ToString();
			host.uhValid = true;
			host.uhAdded = DateTime.Now;
			host.uhAddedBy = Globals.loggedUserID;
			host.uhModified = BaseDAO.GetServerTime();
			host.uhModifiedBy = Globals.loggedUserID;

			BaseDAO.SaveData(host);

			return host;

		}

		/// <summary>
		/// Null or invalidated records are left untouched, so an update after DeleteUserHost does
		/// nothing.
		/// </summary>
		internal static void UpdateUserHost(UserHost host)
		{
			if (host == null || !host.uhValid)
				return;

			host.uhModified = BaseDAO.GetServerTime();
			host.uhModifiedBy = Globals.loggedUserID;
			BaseDAO.SaveData(host);
		}

		/// <summary>
		/// Soft delete: the record is kept but flagged invalid, with the deletion time and user.
		/// This also makes repeated calls do nothing.
		/// </summary>
		internal static void DeleteUserHost(UserHost host)
		{
			if (host == null || !host.uhValid)
				return;

			host.uhValid = false;
			host.uhDeleted = DateTime.Now;
			host.uhDeletedBy = Globals.loggedUserID;

			BaseDAO.SaveData(host);
		}

		#endregion user host

		// returns availible list of all active adapter configurations of the host
		private static bool GetMyAdaptersInfo(out List<IP_ADAPTER_INFO> alInfo)
		{
			// The first GetAdaptersInfo call, with a null buffer and a size of 0, only reports the
			// required size in structSize; the second call fills the allocated buffer. A non-zero
			// result from the second call returns false with an empty list.
			int	structSize = 0;
			IntPtr pArray = IntPtr.Zero;
			int ret = 0;
			// alInfo is assigned before anything can fail, so callers get a list even when the
			// method returns false.
			alInfo = new List<IP_ADAPTER_INFO>();

			try
			{
				// Get the required size
				ret = GetAdaptersInfo(pArray, ref structSize);
				pArray = CustomMarshal.AllocHLocal((uint)structSize);
				ret = GetAdaptersInfo(pArray, ref structSize);

				if (ret != 0)
					return false;

				// Each record's fields are copied into managed objects before the native buffer is
				// freed in the finally block.
				IP_ADAPTER_INFO ai = new IP_ADAPTER_INFO(pArray);
				string sDescription; 
				do
				{
					// skip locally administered MAC addresses
					sDescription = (ai.Description != null) ? ai.Description.ToLower() : string.Empty;
					// For example, a first byte of 0x00 passes the check, while 0x02 or 0x06 is
					// dropped. Descriptions are compared in lower case.
					if (ai.Address != null && ai.Address.Length >= 1 && 
						(ai.Address[0] & 0x02) != 0x02 && 
						sDescription.IndexOf("bluetooth") < 0 && // skip BT PAN
						!sDescription.StartsWith("tap") // skip TAP (VM usb lan, LogMeIn)
						)
						alInfo.Add(ai);
					// Walks the native linked list through Next until that pointer is zero.
					ai = (ai.Next != IntPtr.Zero) ? new IP_ADAPTER_INFO(ai.Next) : null;
				}
				while (ai != null && ai.Address != null);
			}
			finally
			{
				CustomMarshal.FreeHLocal(pArray);
			}
			return true;
		}

	}

  /// <summary>
  /// The IOleMessageFilter interface declared in objidl.h has its
  /// methods' return value declared as a DWORD. The .NET Framework
  /// will reject DWORD as a return type, so the IOleMessageFilter
  /// interface needs to be redeclared with these values declared
  /// as unsigned ints.
  /// 
  /// - each thread using the message filter must register itself
  /// </summary>
  internal class MessageFilter : IOleMessageFilter
  {
	  /// <summary>
	  /// Must run on each thread that makes the COM calls. Any previously registered filter
	  /// returned in oldFilter is discarded and is not restored by Revoke.
	  /// </summary>
	  internal static void Register()
	  {
		  IOleMessageFilter newFilter = new MessageFilter();
		  IOleMessageFilter oldFilter = null;
		  CoRegisterMessageFilter(newFilter, out oldFilter);
	  }


	  /// <summary>
	  /// Passing null removes the filter registered for this thread.
	  /// </summary>
	  internal static void Revoke()
	  {
		  IOleMessageFilter oldFilter = null;
		  CoRegisterMessageFilter(null, out oldFilter);
	  }
    /// <summary>
    /// CoRegisterMessageFilter declared in Ole32.dll.
    /// </summary>
    /// <returns>The previously registered message filter.</returns>
    [System.Runtime.InteropServices.DllImport("Ole32.dll")]
    private static extern int CoRegisterMessageFilter(
      IOleMessageFilter newFilter, out IOleMessageFilter oldFilter);

    #region IOleMessageFilter implementation

    int IOleMessageFilter.HandleInComingCall(
      int dwCallType, System.IntPtr hTaskCaller, int dwTickCount, System.IntPtr lpInterfaceInfo)
    {
      //Return the flag SERVERCALL_ISHANDLED.
      return 0;
    }

    /// <summary>
    /// Under the COM message filter contract, a return from 0 to 99 makes COM retry the call at
    /// once, and -1 cancels it. Only rejections of type SERVERCALL_RETRYLATER are retried.
    /// </summary>
    int IOleMessageFilter.RetryRejectedCall(
      System.IntPtr hTaskCallee, int dwTickCount, int dwRejectType)
    {
      // caller is busy - retry if possible
      if (dwRejectType ==
        (int)SERVERCALL.SERVERCALL_RETRYLATER)
        // NOTE: of no positive value is returned call VB of VBA will raise exceptions like
        // ID:FormsDataLibraryp1  Unhandled Error exception
        return 99;

      // Return the flag SERVERCALL_REJECTED.
      return -1;
    }

    int IOleMessageFilter.MessagePending(
      System.IntPtr hTaskCallee, int dwTickCount, int dwPendingType)
    {
      //Return the flag PENDINGMSG_WAITDEFPROCESS.
      return 2;
    }
    #endregion IOleMessageFilter implementation
  }
}
