/*
 * Downloads one HTTP resource into a directory and names the local file after the last segment of
 * the URL. A caller builds it with the URL and directory, may set ProxyUri and subscribe to the
 * three events, and then calls StartDownload. StartDownload raises DownloadStarting and copies the
 * body through ReadFully, which raises DownloadProgressChanged after each chunk; DownloadCompleted
 * comes last. Setting IsDownloadCanceled, for example from a progress handler, stops the copy
 * after the current chunk, and the partial file is deleted. The size, percent and status fields
 * are shared between the copy loop and the read-only properties.
 */
using System;
using System.IO;
using System.Net;

namespace FirebirdInstallAction {
    class FileDownloader {
        private string _DocumentUrl = String.Empty;
        private string _DirectoryPath = String.Empty;
        private bool _IsDownloading = false;
        private bool _IsDownloadSuccessful = false;
        private bool _IsDownloadCanceled = false;
        private long _DownloadedSize = 0;
        private long _DownloadFileSize = 0;
        private int _DownloadPercent = 0;

        private string proxyUri = String.Empty;

        internal delegate void _delDownloadStarting(FileDownloader thread);
        internal event _delDownloadStarting DownloadStarting;
        internal delegate void _delDownloadProgressChanged(FileDownloader thread, int progressPercent, long sizeDownload, long sizeFile);
        internal event _delDownloadProgressChanged DownloadProgressChanged;
        internal delegate void _delDownloadCompleted(FileDownloader thread, bool isSuccess);
        internal event _delDownloadCompleted DownloadCompleted;

        internal FileDownloader(String documentUrl, String directory) {
            _DocumentUrl = documentUrl;
            _DirectoryPath = directory;
        }

        /// <summary>
        /// Returns the full path of the written file, or an empty string on failure or
        /// cancellation. The two argument checks throw; every later error is caught and logged
        /// instead. DownloadCompleted is raised only when the copy finishes or is canceled, so a
        /// failed request raises no completion event.
        /// </summary>
        internal string StartDownload() {
            if (_DocumentUrl == null || _DocumentUrl.Length == 0) {
                throw new ArgumentException("Please supply a document url.");
            } else if (_DirectoryPath == null || _DirectoryPath.Length == 0) {
                throw new ArgumentException("Please supply a directory.");
            }

            if (DownloadStarting != null) {
                DownloadStarting(this);
            }

            _IsDownloading = true;
            _IsDownloadSuccessful = false;

            Stream downloadStream = null;
            FileStream fileStream = null;
            try {
                // Open a connection.
                string destFile = this._DirectoryPath + System.IO.Path.DirectorySeparatorChar + FileName;
                // The replace runs on the whole combined path. For a URL ending in
                // setup%20x64.exe, the file is written as "setup x64.exe".
                destFile = destFile.Replace("/", " ").Replace("%20", " ");

                IWebProxy proxy = null;
                if (ProxyUri != null && ProxyUri.Length > 0) {
                    // Passing true makes the proxy bypass local addresses. The current Windows
                    // credentials are handed to the proxy.
                    proxy = new WebProxy(ProxyUri, true);
                    proxy.Credentials = System.Net.CredentialCache.DefaultCredentials;
                }

                HttpWebRequest Request = (HttpWebRequest)WebRequest.Create(_DocumentUrl);
                if (proxy != null) Request.Proxy = proxy;

                HttpWebResponse Response = (HttpWebResponse)Request.GetResponse();
                // Error statuses already throw inside GetResponse. This check turns any other
                // non-200 code into a failure that goes to the catch block.
                if (Response.StatusCode != HttpStatusCode.OK) {
                    throw new Exception("Invalid URL response (status " + Response.StatusCode.ToString() + "): " + _DocumentUrl);
                }

                downloadStream = Response.GetResponseStream();
                // ContentLength is -1 when the server sends no length. ReadFully then reads until
                // the stream ends and reports 0 percent throughout.
                _DownloadFileSize = Response.ContentLength;
                _DownloadedSize = 0;
                _DownloadPercent = 0;

                fileStream = new FileStream(destFile, FileMode.Create, FileAccess.Write);
                ReadFully(downloadStream, _DownloadFileSize, fileStream);

                fileStream.Close();
                fileStream = null;

                downloadStream.Close();
                downloadStream = null;

                _IsDownloadSuccessful = true;
                _IsDownloading = false;

                // Both streams are closed by this point, so the partial file can be deleted. The
                // method still raises DownloadCompleted with false and returns an empty string.
                if (_IsDownloadCanceled) {
                    _IsDownloadSuccessful = false;
                    if (destFile != null && destFile.Length > 0 && System.IO.File.Exists(destFile)) {
                        System.IO.File.Delete(destFile);
                    }
                    destFile = String.Empty;
                }

                if (DownloadCompleted != null) {
                    DownloadCompleted(this, this.IsDownloadSuccessful);
                }

                return destFile;
            } catch (Exception ex) {
                String sMsg = "Error downloading " + _DocumentUrl + " to " + _DirectoryPath;
                Globals.LogError(sMsg, ex);
                _IsDownloading = false;
                _IsDownloadSuccessful = false;
            } finally {
                // On success both references are already null, so this only closes streams that an
                // exception left open.
                if (fileStream != null) fileStream.Close();
                fileStream = null;
                if (downloadStream != null) downloadStream.Close();
                downloadStream = null;
            }

            return String.Empty;
        }

        /// <summary>
        /// Copies the response into fstream in 32 KB chunks. After each chunk it updates the shared
        /// size and percent fields and raises a progress event, and it raises one more event when
        /// the loop ends.
        /// </summary>
        internal void ReadFully(Stream stream, long length, FileStream fstream) {
            int bufferSize = 32768;
            byte[] resultBuffer = new byte[bufferSize];

            int total = 0;
            int byteSize = 0;

            // The loop stops once the known size is reached or Read returns 0. With an unknown
            // (negative) size, only the end of the stream stops it.
            while ((_DownloadFileSize < 0 || _DownloadedSize < _DownloadFileSize) && (byteSize = stream.Read(resultBuffer, 0, resultBuffer.Length)) > 0) {
                total += byteSize;
                fstream.Write(resultBuffer, 0, byteSize);

                _DownloadedSize = total;
                // The percent is integer and floored: 16384 of 65536 bytes gives 25. Multiplying
                // the long by 100 before dividing keeps the precision.
                _DownloadPercent = _DownloadFileSize > 0 ? (int)(_DownloadedSize * 100 / _DownloadFileSize) : 0;
                if (DownloadProgressChanged != null) {
                    DownloadProgressChanged(this, this.DownloadPercent, this.DownloadedSize, this.DownloadFileSize);
                }

                // Returning here skips the final progress event. StartDownload then sees the flag
                // and deletes the file.
                if (_IsDownloadCanceled) return;
            }

            _DownloadedSize = total;
            _DownloadPercent = _DownloadFileSize > 0 ? (int)(_DownloadedSize * 100 / _DownloadFileSize) : 0;
            if (DownloadProgressChanged != null) {
                DownloadProgressChanged(this, this.DownloadPercent, this.DownloadedSize, this.DownloadFileSize);
            }
            return;
        }

        internal string ProxyUri {
            get { return this.proxyUri; }
            set { this.proxyUri = value; }
        }
        internal string FileName {
            get {
                if (_DocumentUrl == null || _DocumentUrl.Length == 0) {
                    throw new ArgumentException("Please supply a document url.");
                }
                int p = (this._DocumentUrl).LastIndexOf("/") + 1;
                int len = this._DocumentUrl.Length - p;
                String sFileName = this._DocumentUrl.Substring(p, len);
                return sFileName;
            }
        }
        internal bool IsDownloading {
            get { return this._IsDownloading; }
        }
        internal bool IsDownloadSuccessful {
            get { return this._IsDownloadSuccessful; }
        }
        internal long DownloadedSize {
            get { return this._DownloadedSize; }
        }
        internal long DownloadFileSize {
            get { return this._DownloadFileSize; }
        }
        internal int DownloadPercent {
            get { return this._DownloadPercent; }
        }
        internal bool IsDownloadCanceled {
            get { return this._IsDownloadCanceled; }
            // StartDownload never resets this flag. A canceled instance therefore stays canceled
            // if it is started again.
            set { this._IsDownloadCanceled = value; }
        }
    }

}
