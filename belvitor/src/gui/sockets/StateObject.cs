/*
 * Holds the state of one asynchronous socket file transfer: the socket, a 1024-byte buffer,
 * accumulated text, file name, path, length, position, open stream, cancel flag and a
 * send-completion event.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace belvitor.gui.sockets
{
	/// <summary>
	/// State of an asynchronous socket transfer (a file sent or received).
	/// </summary>
	internal class StateObject
	{
		internal const int BufferSize = 1024;

		internal Socket workSocket = null;
		internal byte[] buffer = new byte[BufferSize];
		internal StringBuilder sb = new StringBuilder();

		internal string sFileName = string.Empty;
		internal string sFilePath = string.Empty;
		internal long lFileLen = 0;
		internal long lFilePos = 0;
		internal FileStream file = null;
		internal bool bCancelled = false;

		/// <summary>
		/// Created unsignalled, so a thread waiting on it blocks until another thread calls Set.
		/// </summary>
		internal ManualResetEvent sendDone = new ManualResetEvent(false);
	}
}
