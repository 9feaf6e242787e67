using System;
using System.Windows.Forms;
using System.Collections;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.IO;

using belvitor.gui.tools;

namespace belvitor.gui.sockets
{
	/// <summary>
	/// Serves registered files. AddHostFile registers a file for a host; a client then connects and
	/// sends "GETFILE name\r\n" or "CANCEL name\r\n", one command per connection.
	/// </summary>
	internal class AsyncServer
	{
		////////////////////////////////////////////
		//	Fields and Properties
		////////////////////////////////////////////

		internal static ManualResetEvent allDone = new ManualResetEvent(false);
		internal static bool stopListening = false;

		//File sending logic
		internal static Control fileProgressForm;
		internal static FileOpStarted fileOpStarted;
		internal static FileProgressChanged fileProgressChanged;
		internal static FileOpFinished fileOpFinished;
		internal static FileOpCanceled fileOpCanceled;
		internal static FileOpFailed fileOpFailed;
		private static Hashtable hmFiles = new Hashtable(); //list of file under sending on backup agents

		//locker that is used to synchronize the updates on hmFiles table
		private static Object oHashLock = new Object();


		////////////////////////////////////////////////
		//	Adding/Removing/Getting files
		////////////////////////////////////////////////

		//Adding file to the list of files to be sent
		internal static void AddHostFile(String sHostName, String sFilePath)
		{
			//calculcate the key of the file
			String sKey = NetUtils.HostNameToIP(sHostName) + "_" + Path.GetFileName(sFilePath);

			//adding the file info to the hash table
			lock (oHashLock)
			{
				// Adding an existing key keeps the earlier entry and its path.
				if (!hmFiles.Contains(sKey))
				{
					SendFileInfo file = new SendFileInfo(sFilePath);
					hmFiles.Add(sKey, file);
					Globals.LogMessage("  adding file to list: " + sKey);
				}
			}
			return;
		}

		//Removing file from the list of files to be sent
		internal static void DelHostFile(String sHostName, String sFilePath)
		{
			//calculcate the key of the file
			String sKey = NetUtils.HostNameToIP(sHostName) + "_" + Path.GetFileName(sFilePath);

			//removing the file info from the hash table
			lock (oHashLock)
			{
				if (hmFiles.Contains(sKey))
				{
					hmFiles.Remove(sKey);
					Globals.LogMessage("  removing file from list: " + sKey);
				}
			}
			return;
		}

		//Removing all files to be sent
		internal static void DelAllFiles()
		{
			//cleanup the hash table from all entitties
			lock (oHashLock)
			{
				hmFiles.Clear();
				Globals.LogMessage("  clearing files' list");
			}
			return;
		}

		//Getting the file from the list of files to be sent
		internal static SendFileInfo GetHostFile(String sHostName, String sFilePath)
		{
			// The host is resolved to an address so the key can be built from the client's remote
			// address string in ReadCallback.
			String sKey = NetUtils.HostNameToIP(sHostName) + "_" + Path.GetFileName(sFilePath);
			lock (oHashLock)
			{
				if (hmFiles.Contains(sKey))
					return (SendFileInfo)hmFiles[sKey];
				else
					return null;

			}
		}

		////////////////////////////////////////////
		//	Finding a port for connection
		///////////////////////////////////////////

		internal static int GetAvailablePort(int iPortBeg, int iPortEnd)
		{
			//Creating a socket/getting a local IP address
			IPAddress ip = (IPAddress)NetUtils.HostNameToIP(Dns.GetHostName());
			// One socket is reused for every attempt.
			Socket testSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream,
				ProtocolType.Tcp);

			//Trying different ports in specified port range
			int iPort = iPortBeg;
			bool bFound = false;
			// iPortEnd is exclusive: a range of 5000 to 5010 tries 5000 through 5009, and 0 is
			// returned if none can be bound.
			while ((!bFound) && (iPort < iPortEnd))
			{
				try
				{
					IPEndPoint localEndPoint = new IPEndPoint(ip, iPort);
					testSocket.Bind(localEndPoint);
					testSocket.Listen(10);
					bFound = true;
				}
				catch (Exception ex)
				{
					Globals.LogError(ex);
					iPort++;
				}
			}

			if (bFound)
			{
				// Closing frees the port for StartListening; another process may take it in
				// between.
				testSocket.Close();
				Globals.LogMessage("  port for connection found: " + iPort);
				return iPort;
			}
			else
			{
				Globals.LogMessage("  no available port for connection found: ");
				return 0; //did not found suitable port
			}	
		}


		////////////////////////////////////////////
		//	File Sending Logic
		////////////////////////////////////////////

		internal static void StartListening(int iPort)
		{
			//Creating a socket/getting a local IP address
			IPAddress ip = (IPAddress)NetUtils.HostNameToIP(Dns.GetHostName());
			Socket listener = new Socket(AddressFamily.InterNetwork, SocketType.Stream,
				ProtocolType.Tcp);

			//Binding the network socket
			try
			{
				Globals.LogMessage("  starting listener on host: " + ip + ", port:" + iPort);
				IPEndPoint localEndPoint = new IPEndPoint(ip, iPort);
				listener.Bind(localEndPoint);
				listener.Listen(10);

				// Cleared on each start so an earlier stop does not end the new loop at once.
				stopListening = false;
				while (true)
				{
					// stopListening is read only when the loop wakes, that is after the pending
					// accept completes.
					allDone.Reset();
					if (stopListening)
						break;

					Globals.LogMessage("  waiting for connection on host: " + ip + ", port:" + iPort);
					listener.BeginAccept(new AsyncCallback(AcceptCallback), listener);
					allDone.WaitOne();
				}

				//Listening stopped, closing the listener
				Globals.LogMessage("  closing listener on host: " + ip + ", port:" + iPort);
				listener.Close();

			}
			catch (Exception ex)
			{
				Globals.LogError(ex);
				InvokeEventFailed(null, 0, ex);
			}
		}


		internal static void AcceptCallback(IAsyncResult ar)
		{
			try
			{
				// Set first so the listener loop starts the next accept while this client is
				// handled, even if EndAccept throws.
				allDone.Set();

				//Completing socket connection on server side
				Globals.LogMessage("  accepting connection started ...");
				Socket listener = (Socket)ar.AsyncState;
				Socket handler = listener.EndAccept(ar);
				IPEndPoint remEndPoint = (IPEndPoint)handler.RemoteEndPoint;
				Globals.LogMessage("  client connected: " + remEndPoint.Address.ToString());

				//Starting listen the client socket for incoming data
				StateObject state = new StateObject();
				state.workSocket = handler;
				Globals.LogDebugMessage("  waiting for socket data... ");
				handler.BeginReceive(state.buffer, 0, StateObject.BufferSize, SocketFlags.None,
					new AsyncCallback(ReadCallback), state);
			}
			catch (Exception ex)
			{//socket could be terminated due to server stop
				// Closing the listener makes EndAccept throw; with stopListening set this is
				// logged as normal.
				if (stopListening)
				{
					Globals.LogMessage("  accepting connection terminated, because listener stopped.");
				}
				else
				{
					Globals.LogError(ex);
					InvokeEventFailed(null, 0, ex);
				}
			}
			return;
		}


		internal static void ReadCallback(IAsyncResult ar)
		{
			StateObject state = null;

			try
			{
				//Retrieving the state object and the handler socket
				//from the asynchronous state object
				Globals.LogDebugMessage("  reading socket data started ...");
				state = (StateObject)ar.AsyncState;
				Socket handler = state.workSocket;

				//Reading data from the remote device
				int bytesRead = handler.EndReceive(ar);
				Globals.LogDebugMessage("  " + bytesRead + " bytes received");

				//Checking does it have enough data to be received
				if (bytesRead > 0)
				{
					//Storing the command received from the remote device
					state.sb.Append(StringUtils.BytesToStringUtf8(state.buffer, 0, bytesRead));
					String sTemp = state.sb.ToString();

					//Processing data if we received all commands
					String sFilePath = String.Empty;
					// A command counts as complete only when it ends with "\n"; partial data stays
					// in sb for the next read.
					if (sTemp.EndsWith("\n"))
					{
						Globals.LogDebugMessage("  got command: " + sTemp);
						if (sTemp.StartsWith("GETFILE ", StringComparison.CurrentCultureIgnoreCase))
						{
							//we need to extract file name from the command
							int iPos = sTemp.IndexOf(' ');
							// Everything after the first space, trimmed: "GETFILE a.bak\r\n" gives
							// "a.bak". Only the file-name part enters the key.
							sFilePath = sTemp.Substring(iPos + 1).Trim();
							String sHostName = ((IPEndPoint)handler.RemoteEndPoint).Address.ToString();

							//Finding specified file
							SendFileInfo fileInfo = GetHostFile(sHostName, sFilePath);
							//
							//Removing existing entry for this host-file pair
							//  we used to have it earlier and can not have few
							//  instances anyway
							//
							DelHostFile(sHostName, sFilePath);

							if (fileInfo != null)
								SendFile(state, fileInfo);
						}
						else if (sTemp.StartsWith("CANCEL ", StringComparison.CurrentCultureIgnoreCase))
						{
							int iPos = sTemp.IndexOf(' ');
							sFilePath = sTemp.Substring(iPos + 1).Trim();
							String sHostName = ((IPEndPoint)handler.RemoteEndPoint).Address.ToString();

							//
							//Removing the entry from the list of files to be sent
							//
							DelHostFile(sHostName, sFilePath);
							Send(state.workSocket, "OK\r\n");
						}

						// do not listen for additional data anymore
						handler.Shutdown(SocketShutdown.Both);
						handler.Close();
					}
					else
					{//waiting while get more data from the remote client
						Globals.LogDebugMessage("  waiting for socket data... ");
						handler.BeginReceive(state.buffer, 0, StateObject.BufferSize, SocketFlags.None,
							new AsyncCallback(ReadCallback), state);
					}
				}
			}
			catch (Exception ex)
			{
				Globals.LogError(ex);
				InvokeEventFailed(state != null ? state.sFilePath : String.Empty,
					state != null ? state.lFileLen : 0, ex);
			}
			return;
		}


		private static void SendFile(StateObject state, SendFileInfo fileInfo)
		{
			try
			{
				Globals.LogMessage("  starting file sending for file: " + fileInfo.ToString() + " ...");

				//Initializing socket and file
				Socket handler = state.workSocket;
				String sFilePath = fileInfo.FilePath;
				FileInfo file = new FileInfo(sFilePath);

				//Initializing state variables
				state.sFilePath = sFilePath;
				state.lFilePos = 0;
				// The length is read at the start; bytes appended to the file later are not sent.
				state.lFileLen = file.Length;
				state.file = new FileStream(sFilePath, FileMode.Open, FileAccess.Read);

				//Sending file asynchronously
				state.sendDone.Reset();
				Globals.LogMessage("  file sending started for file " +
					Path.GetFileName(sFilePath) + " ...");

				if ((fileProgressForm != null) && (fileOpStarted != null))
				{
					//Notify about file sending started
					FileEventArgs e = new FileEventArgs(state.sFilePath, state.lFileLen);
					fileProgressForm.Invoke(fileOpStarted, new object[] { null, e });
				}

				DateTime dtTimeOut = DateTime.Now;
				long lPrevPos = state.lFilePos;
				while (state.lFilePos < state.lFileLen)
				{
					state.sendDone.Reset();

					//Check if backup canceled
					if (fileInfo.Cancelled)
					{
						Globals.LogMessage("  file sending canceled for file " +
							Path.GetFileName(sFilePath) + " ...");
						if ((fileProgressForm != null) && (fileOpCanceled != null))
						{
							FileEventArgs e = new FileEventArgs(state.sFilePath, state.lFileLen);
							fileProgressForm.Invoke(fileOpCanceled, new object[] { null, e });
						}
						break;
					}

					//Reading the next chunk of data from the file
					int iReadBytes = state.file.Read(state.buffer, 0, state.buffer.Length);

					//Sending data to the remote device
					Globals.LogDebugMessage("  sending " + iReadBytes +
						" bytes of data to client");
					handler.BeginSend(state.buffer, 0, iReadBytes, SocketFlags.None,
						new AsyncCallback(SendFileCallback), state);
					// Waiting for each chunk to complete keeps the next Read from overwriting the
					// buffer while it is still being sent.
					state.sendDone.WaitOne();

					//Check that we get some progress in sending data at least each 30 seconds
					//  if not - then abort the file copying
					if (state.lFilePos != lPrevPos)
					{
						lPrevPos = state.lFilePos;
						dtTimeOut = DateTime.Now;
					}
					else
					{//if no progress in sending data - abort the file sending
						DateTime dtNow = DateTime.Now;
						TimeSpan ts = dtNow.Subtract(dtTimeOut);
						if (ts.TotalSeconds >= 30)
							throw new Exception("Send time out");
					}

					if ((fileProgressForm != null) && (fileProgressChanged != null))
					{
						Globals.LogDebugMessage("  file sending continues for file " +
							Path.GetFileName(sFilePath) + ", totally " +
							state.lFilePos + " bytes sent");
						FileEventArgs e = new FileEventArgs(state.sFilePath, state.lFileLen);
						e.FilePos = state.lFilePos;
						fileProgressForm.Invoke(fileProgressChanged, new object[] { null, e });
					}
				}

				// Cancelled is checked again: a cancel that arrives after the last chunk
				// suppresses the finished event.
				if (!fileInfo.Cancelled)
				{
					Globals.LogMessage("  file sending completed for file: " + Path.GetFileName(state.sFilePath));
					if (!fileInfo.Cancelled && (fileProgressForm != null) && (fileOpFinished != null))
					{
						FileEventArgs e = new FileEventArgs(state.sFilePath, state.lFileLen);
						fileProgressForm.Invoke(fileOpFinished, new object[] { null, e });
					}
				}
			}
			catch (Exception ex)
			{
				Globals.LogError(ex);
				InvokeEventFailed(state.sFilePath, state.lFileLen, ex);
			}
			finally
			{
				//Closing the file
				if ((state != null) && (state.file != null))
				{
					state.file.Close();
					state.file = null;
				}
			}
			return;
		}


		private static void SendFileCallback(IAsyncResult ar)
		{
			StateObject state = null;

			try
			{
				//Retrieving the state object and the handler socket
				//from the asynchronous state object
				Globals.LogDebugMessage("  completing file data sending to client ...");
				state = (StateObject)ar.AsyncState;
				Socket handler = state.workSocket;

				//Completing sending the data to the remote device
				int bytesSent = handler.EndSend(ar);
				Globals.LogDebugMessage("  sent " + bytesSent + " bytes of file data to client");

				//Updating position in file
				state.lFilePos += bytesSent;
			}
			catch (Exception ex)
			{
				Globals.LogError(ex);
			}

			//Signaling that we are completing to send the file
			if (state != null)
				state.sendDone.Set();

			return;
		}


		private static void Send(Socket handler, byte[] byteData)
		{
			Globals.LogDebugMessage("  sending " + byteData.Length + " bytes of data to client ...");
			handler.BeginSend(byteData, 0, byteData.Length, SocketFlags.None,
				new AsyncCallback(SendCallback), handler);
			return;
		}


		private static void Send(Socket handler, String data)
		{
			//Preparing data
			Globals.LogDebugMessage("  sending text data to client: " + data);
			byte[] byteData = StringUtils.StringToBytesUtf8(data);

			Globals.LogDebugMessage("  sending " + byteData.Length + " bytes of data to client ...");
			handler.BeginSend(byteData, 0, byteData.Length, SocketFlags.None,
				new AsyncCallback(SendCallback), handler);
			return;
		}


		//Callback function
		private static void SendCallback(IAsyncResult ar)
		{
			try
			{
				Globals.LogDebugMessage("  completing data sending to client ...");

				// Complete sending the data to the remote device.
				Socket handler = (Socket)ar.AsyncState;

				//Check if we dropped the connection
				if (handler != null)
				{
					int bytesSent = handler.EndSend(ar);
					Globals.LogDebugMessage("  sent " + bytesSent + " bytes of data to client");
				}
			}
			catch (Exception ex)
			{
				Globals.LogError(ex);
			}

			return;
		}


		private static void InvokeEventFailed(String sFilePath, long lFileLen, Exception ex)
		{
			// Exceptions from Invoke are logged and swallowed so a failure report never throws out
			// of a callback.
			try
			{
				if ((fileProgressForm != null) && (fileOpFailed != null))
				{
					FileEventArgs e = new FileEventArgs(sFilePath, lFileLen);
					e.FileSendException = ex;
					fileProgressForm.Invoke(fileOpFailed, new object[] { null, e });
				}
			}
			catch (Exception ex1)
			{
				Globals.LogError(ex1);
			}
		}
	}
}
