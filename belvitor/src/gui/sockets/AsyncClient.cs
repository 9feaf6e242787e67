/*
 * Downloads one file over TCP: StartClient resolves the host, connects, sends a GETFILE line
 * naming the file, then writes the reply into a local file until the expected byte count has
 * arrived. Each Begin call is paired with a callback that sets a static ManualResetEvent, and the
 * calling thread blocks on that event, so the socket work runs in sequence from the caller's view.
 * Start, progress, finish, cancel and failure are reported by invoking the static delegates
 * through fileProgressForm, and a report is raised only when both the form and that delegate are
 * set. All events and delegates are static and shared by every call.
 */
using System;
using System.Threading;
using System.Net;
using System.Net.Sockets;
using System.IO;
using belvitor.gui.tools;
using System.Windows.Forms;

namespace belvitor.gui.sockets
{
    class AsyncClient
    {
        /// <summary>
        /// Holds the last text reply gathered by ReceiveCallback and exposed through Response; it
        /// is replaced only when a reply has more than one character.
        /// </summary>
        static string response = string.Empty;        
        /// <summary>
        /// Each event is reset before its Begin call and set by the matching callback, including
        /// after an error, so a waiting thread is released either way.
        /// </summary>
        internal static ManualResetEvent connectDone = new ManualResetEvent(false);
        internal static ManualResetEvent sendDone = new ManualResetEvent(false);
        internal static ManualResetEvent receiveDone = new ManualResetEvent(false);

        /// <summary>
        /// Control whose Invoke runs the report delegates on its UI thread and blocks until the
        /// handler returns; each handler receives a null sender and a FileEventArgs.
        /// </summary>
        internal static Control fileProgressForm = null;
        internal static FileOpStarted fileOpStarted = null;
        internal static FileProgressChanged fileProgressChanged = null;
        internal static FileOpFinished fileOpFinished = null;
        internal static FileOpCanceled fileOpCanceled = null;
        internal static FileOpFailed fileOpFailed = null;

        /// <summary>
        /// Builds download state without a file name, leaving sFileName as StateObject initializes
        /// it; StartClient appends that value to the GETFILE command unchanged.
        /// </summary>
        internal static StateObject CreateFileState(long lFileSize, string sFileSaveTo)
        {
            StateObject state = new StateObject();
            state.sFilePath = sFileSaveTo;
            state.lFileLen = lFileSize;

            return state;
        }

        /// <summary>
        /// sFileName is sent to the server, sFilePath is where the bytes are written, and lFileSize
        /// is the byte count ReceiveFile waits for.
        /// </summary>
        internal static StateObject CreateFileState(long lFileSize, string sFileName, string sFileSaveTo)
        {
            StateObject state = new StateObject();
            state.sFileName = sFileName;
            state.sFilePath = sFileSaveTo;
            state.lFileLen = lFileSize;

            return state;
        }

        /// <summary>
        /// Runs on the calling thread and returns only after the transfer completes, is canceled,
        /// times out or fails. Failures caught here are reported with no path and zero length;
        /// failures inside ReceiveFile are reported there with the state's path and length.
        /// </summary>
        internal static void StartClient(string sHostName, int iPort, StateObject state)
        {
            Socket client = null;

            try
            {
                //Establish the remote endpoint for the socket.
                IPAddress ipAddress = NetUtils.HostNameToIP(sHostName);
                IPEndPoint remoteEP = new IPEndPoint(ipAddress, iPort);

                // Reset the event.
                connectDone.Reset();

                // Connect to the remote endpoint.
                Globals.LogMessage("  establishing socket connection to host: " + ipAddress 
                    + ", port:" + iPort);
                client = new Socket(AddressFamily.InterNetwork,
                    SocketType.Stream, ProtocolType.Tcp);
                client.BeginConnect(remoteEP,
                    new AsyncCallback(ConnectCallback), client);
                // ConnectCallback sets connectDone whether or not EndConnect succeeded, so the
                // connection is checked below; on failure the callback has already reported it and
                // nothing more happens here.
                connectDone.WaitOne();

                if (client.Connected == true)
                {
                    state.workSocket = client;

                    // Send the GETFILE command.
                    string strSend = "GETFILE " + state.sFileName + "\r\n";
                    // The request is the file name followed by CRLF; waiting on sendDone keeps
                    // file data from being read before the request has gone out.
                    Send(client, strSend);
                    sendDone.WaitOne();

                    // ReceiveFile closes the local file before returning, which lets the length
                    // check below inspect and delete it.
                    ReceiveFile(state);

                    FileInfo fileInfo = new FileInfo(state.sFilePath);
                    // Any shortfall, whether from cancellation, timeout or error, removes the
                    // partial file: 600 of 1000 expected bytes deletes it, while a complete
                    // 1000-byte file is kept.
                    if (fileInfo.Exists && fileInfo.Length < state.lFileLen)
                    {
                        Globals.LogMessage("  deleting incomplete file: " + state.sFilePath);
                        fileInfo.Delete();
                    }
                }
            }
            catch (Exception ex)
            {
                Globals.LogError(ex);
                InvokeEventFailed(null, 0, ex);
            }
            finally
            {
                if (client != null)
                {
                    Globals.LogMessage("  closing socket connection to host: " + sHostName + 
                        ", port:" + iPort);
                    // Shutdown is attempted only on a connected socket; Close runs in every case.
                    if (client.Connected)
                        client.Shutdown(SocketShutdown.Both);
                    client.Close();
                }
            }
        }

        /// <summary>
        /// Completes BeginConnect on a pool thread; an EndConnect failure is logged and reported,
        /// and connectDone is set afterwards in every case so StartClient does not wait forever.
        /// </summary>
        private static void ConnectCallback(IAsyncResult ar)
        {
            try
            {
                Globals.LogMessage("  completing connection started ...");

                // Retrieve the socket from the state object.
                Socket client = (Socket)ar.AsyncState;

                // Complete the connection.
                client.EndConnect(ar);

                Globals.LogMessage("  socket connected to " +
                    client.RemoteEndPoint.ToString());

            }
            catch (Exception ex)
            {
                Globals.LogError(ex);
                InvokeEventFailed(null, 0, ex);
            }

            // Signal that the connection has been made.
            connectDone.Set();
        }

        /// <summary>
        /// Writes the socket stream into sFilePath until lFilePos reaches lFileLen, starting one
        /// ReceiveFileCallback chain per loop pass and watching for stalls. A null state returns
        /// without any report.
        /// </summary>
        private static void ReceiveFile(StateObject state)
        {            
            if (state == null)
                return;

            try
            {
                Globals.LogMessage("  starting file receiving for file: " + Path.GetFileName(state.sFilePath) + " ...");

                // Retrieve the socket from the state object.
                Socket client = state.workSocket;

                // Create the local file.
                string sFilePath = state.sFilePath;
                // FileMode.Create truncates an existing file, matching the reset of lFilePos to
                // zero.
                state.file = new FileStream(sFilePath, FileMode.Create, FileAccess.Write);
                state.lFilePos = 0;
                Globals.LogMessage("  file receiving started for file " + Path.GetFileName(sFilePath) + " ...");
                if (fileProgressForm != null && fileOpStarted != null)
                {
                    FileEventArgs e = new FileEventArgs(state.sFilePath, state.lFileLen);
                    fileProgressForm.Invoke(fileOpStarted, new object[] { null, e });
                }

                // Retrieve the file content.
                DateTime timeStamp = DateTime.Now;
                // lFilePos and timeStamp mark the last observed progress and when it was seen; the
                // timeout rules below compare against them.
                long lFilePos = state.lFilePos;
                while (state.lFilePos < state.lFileLen)
                {
                    // Reset the event.
                    receiveDone.Reset();

                    // Cancellation is checked only between passes; ReceiveFileCallback also stops
                    // writing once bCancelled is set and releases the wait.
                    if (state.bCancelled == true)
                    {
                        Globals.LogMessage("  file receiving canceled for file " + Path.GetFileName(sFilePath) + " ...");
                        if (fileProgressForm != null && fileOpCanceled != null)
                        {
                            FileEventArgs e = new FileEventArgs(state.sFilePath, state.lFileLen);
                            fileProgressForm.Invoke(fileOpCanceled, new object[] { null, e });
                        }
                        break;
                    }

                    // Begin receiving the data from the remote device.
                    Globals.LogDebugMessage("  waiting for file data on socket " + 
                        client.RemoteEndPoint.ToString() + " ...");
                    // ReceiveFileCallback keeps issuing receives itself and sets receiveDone only
                    // when the file is complete, zero bytes arrive, the transfer is canceled or an
                    // error occurs.
                    client.BeginReceive(state.buffer, 0, state.buffer.Length, 0,
                        new AsyncCallback(ReceiveFileCallback), state);

                    // Wait for the response, and then return the received data back to the caller.
                    while (!receiveDone.WaitOne(TimeSpan.FromSeconds(30)))
                    {
                        // A 30-second wait that ends without the event fails only if no byte
                        // arrived since the last mark; with progress the mark moves and waiting
                        // goes on.
                        if (state.lFilePos == lFilePos)
                            throw new Exception("Receive time out");
                        lFilePos = state.lFilePos;
                        timeStamp = DateTime.Now;
                    }
                    // After the event, a pass with no new bytes, such as when the peer has closed
                    // and returned zero bytes, throws once 30 seconds have passed since the last
                    // progress; otherwise the loop starts another receive.
                    if (state.lFilePos != lFilePos)
                    {
                        lFilePos = state.lFilePos;
                        timeStamp = DateTime.Now;
                    }
                    else
                    {
                        TimeSpan timeSpan = DateTime.Now.Subtract(timeStamp);
                        if (timeSpan.TotalSeconds >= 30)
                        {
                            // time out, deletes an incomplete file
                            throw new Exception("Receive time out");
                        }
                    }
                    Globals.LogDebugMessage("  data receiving continues for file " + 
                        Path.GetFileName(state.sFilePath) + ", totally " + state.lFilePos 
                        + " bytes received");

                    // Call user handler
                    if (fileProgressForm != null && fileProgressChanged != null)
                    {
                        // Reports the position reached by this pass on the form's thread.
                        FileEventArgs e = new FileEventArgs(state.sFilePath, state.lFileLen);
                        e.FilePos = state.lFilePos;
                        fileProgressForm.Invoke(fileProgressChanged, new object[] { null, e });
                    }
                }

                // Call user handler
                if (state.bCancelled == false)
                {
                    // Without cancellation the loop ends only when lFilePos has reached lFileLen,
                    // so this marks a complete download.
                    Globals.LogMessage("  file receiving completed for file: " + Path.GetFileName(state.sFilePath));
                    if (state.bCancelled == false && fileProgressForm != null && fileOpFinished != null)
                    {
                        FileEventArgs e = new FileEventArgs(state.sFilePath, state.lFileLen);
                        fileProgressForm.Invoke(fileOpFinished, new object[] { null, e });
                    }
                }
    
            }
            catch (Exception ex)
            {
                Globals.LogError(ex);
                // Timeouts and I/O errors are reported with the state's path and length;
                // StartClient then deletes the partial file.
                InvokeEventFailed(state.sFilePath, state.lFileLen, ex);
            }
            finally
            {
                // Closing in every outcome releases the write handle before StartClient checks the
                // file length.
                if (state.file != null)
                {
                    state.file.Close();
                    state.file = null;
                }
            }
        }

        /// <summary>
        /// Runs on a pool thread for each completed receive, appending the bytes to the file and
        /// advancing lFilePos. With lFileLen 1000, reads of 600 then 400 bring lFilePos to 1000, so
        /// no further receive is issued and receiveDone is set.
        /// </summary>
        private static void ReceiveFileCallback(IAsyncResult ar)
        {
            try
            {
                Globals.LogDebugMessage("  completing file data receiving on socket ...");

                // Retrieve the state object and the client socket 
                // from the asynchronous state object.
                StateObject state = (StateObject)ar.AsyncState;
                Socket client = state.workSocket;

                // Read data from the remote device.
                int bytesRead = client.EndReceive(ar);
                Globals.LogDebugMessage("  received " + bytesRead + " bytes of file data on socket");

                // Zero bytes, meaning the peer closed its side, or a set bCancelled ends the chain
                // without writing.
                if (bytesRead > 0 && !state.bCancelled)
                {
                    // There might be more data, so store the data received so far.
                    state.file.Write(state.buffer, 0, bytesRead);
                    state.lFilePos += bytesRead;
                    Globals.LogDebugMessage("  internal data receiving continues for file " +
                        Path.GetFileName(state.sFilePath) + ", totally " + state.lFilePos + " bytes received");

                    // Call user handler
                    if (fileProgressForm != null && fileProgressChanged != null)
                    {
                        FileEventArgs e = new FileEventArgs(state.sFilePath, state.lFileLen);
                        e.FilePos = state.lFilePos;
                        fileProgressForm.Invoke(fileProgressChanged, new object[] { null, e });
                    }

                    // Get the rest of the data.
                    Globals.LogDebugMessage("  internal waiting for file data on socket " +
                        client.RemoteEndPoint.ToString() + " ...");
                    // Chaining from here keeps data flowing without a round trip through
                    // ReceiveFile's loop, which wakes only when the chain ends.
                    if (state.lFilePos < state.lFileLen)
                        client.BeginReceive(state.buffer, 0, StateObject.BufferSize, 0,
                            new AsyncCallback(ReceiveFileCallback), state);
                    else
                        receiveDone.Set();
                }
                else
                {
                    receiveDone.Set();
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and only release the wait; ReceiveFile then decides from its
                // progress marks whether to continue or time out.
                Globals.LogError(ex);
                receiveDone.Set();
            }
        }

        /// <summary>
        /// Starts reading a text reply into a fresh StateObject; completion is signaled through
        /// receiveDone and the text is published through Response.
        /// </summary>
        private static void Receive(Socket client)
        {
            Globals.LogDebugMessage("  waiting for data on socket " +
                client.RemoteEndPoint.ToString() + " ...");

            // Create the state object.
            StateObject state = new StateObject();
            state.workSocket = client;

            // Reset the event.
            receiveDone.Reset();

            // Begin receiving the data from the remote device.
            client.BeginReceive(state.buffer, 0, StateObject.BufferSize, 0,
                new AsyncCallback(ReceiveCallback), state);
        }

        /// <summary>
        /// Appends each chunk decoded as UTF-8 and keeps receiving until the peer sends zero bytes,
        /// then publishes the accumulated text.
        /// </summary>
        private static void ReceiveCallback(IAsyncResult ar)
        {
            try
            {
                Globals.LogDebugMessage("  completing data receiving on socket ...");

                // Retrieve the state object and the client socket 
                // from the asynchronous state object.
                StateObject state = (StateObject)ar.AsyncState;
                Socket client = state.workSocket;

                // Read data from the remote device.
                int bytesRead = client.EndReceive(ar);
                Globals.LogDebugMessage("  received " + bytesRead + " bytes of data on socket");

                if (bytesRead > 0)
                {
                    // There might be more data, so store the data received so far.
                    state.sb.Append(StringUtils.BytesToStringUtf8(state.buffer, 0, bytesRead));
                    Globals.LogDebugMessage("  internal waiting for data on socket " +
                        client.RemoteEndPoint.ToString() + " ...");

                    // Get the rest of the data.
                    client.BeginReceive(state.buffer, 0, StateObject.BufferSize, 0,
                        new AsyncCallback(ReceiveCallback), state);
                }
                else
                {
                    // All the data has arrived; put it in response.
                    if (state.sb.Length > 1)
                    {
                        // Only text longer than one character replaces response; a shorter reply
                        // leaves the earlier value in place.
                        response = state.sb.ToString();
                    }
                    // Signal that all bytes have been received.
                    receiveDone.Set();
                }
            }
            catch (Exception ex)
            {
                Globals.LogError(ex);
                receiveDone.Set();
            }
        }

        /// <summary>
        /// Encodes the text as UTF-8 and starts the send; the caller waits on sendDone, which
        /// SendCallback sets.
        /// </summary>
        private static void Send(Socket client, string data)
        {
            Globals.LogDebugMessage("  sending text data on socket: " + data);

            // Convert the string data to byte data using UTF8 encoding.
            byte[] byteData = StringUtils.StringToBytesUtf8(data);

            // Reset the event.
            sendDone.Reset();

            // Begin sending the data to the remote device.
            client.BeginSend(byteData, 0, byteData.Length, 0,
                new AsyncCallback(SendCallback), client);
        }

        /// <summary>
        /// sendDone is set in finally so a failed send still releases the caller; the failure is
        /// only logged, not reported to the form.
        /// </summary>
        private static void SendCallback(IAsyncResult ar)
        {
            try
            {
                Globals.LogDebugMessage("  completing data sending on socket ...");

                // Retrieve the socket from the state object.
                Socket client = (Socket)ar.AsyncState;

                // Complete sending the data to the remote device.
                int bytesSent = client.EndSend(ar);

                Globals.LogDebugMessage("  sent " + bytesSent + " bytes of data on socket");
            }
            catch (Exception ex)
            {
                Globals.LogError(ex);
            }
            finally
            {
                sendDone.Set();
            }
        }

        /// <summary>
        /// Raises the failure report with the exception attached; any failure in Invoke or the
        /// handler is logged and swallowed, so the catch blocks calling this do not throw.
        /// </summary>
        private static void InvokeEventFailed(string sFilePath, long lFileLen, Exception ex)
        {
            try
            {
                if (fileProgressForm != null && fileOpFailed != null)
                {
                    FileEventArgs e = new FileEventArgs(sFilePath, lFileLen);
                    e.FileSendException = ex;
                    fileProgressForm.Invoke(fileOpFailed, new object[] { null, e });
                }
            }
            catch (Exception AppException)
            {
                Globals.LogError(AppException);
            }
        }

        /// <summary>
        /// Returns the last reply stored by ReceiveCallback; it stays empty until such a reply
        /// arrives.
        /// </summary>
        internal static string Response
        {
            get { return response; }
        }
    }
}
