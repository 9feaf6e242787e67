/*
 * Downloads one URL over HTTP into a directory, naming the file after the text past the URL's last
 * '/', and reports progress through three events. StartDownload runs synchronously. It raises
 * DownloadStarting, requests the URL (through ProxyUri if set), streams the body through ReadFully
 * in 32 KB blocks and updates the size and percent fields. It then raises DownloadCompleted and
 * returns the saved path, while on an error it logs, raises no completion event and returns an
 * empty string. Setting IsDownloadCanceled, e.g. from a progress handler, stops ReadFully after
 * the current block and makes StartDownload delete the file and return empty. GetServiceContent
 * uses this to fetch a .dat file from the configured updates location and return its text.
 */
using System;
using System.IO;
using System.Net;

namespace belvitor.gui.webupdater
{
    internal class FileDownloader
    {
        #region FileDownloader Private Variables
        private string _DocumentUrl = string.Empty;
        private string _DirectoryPath = string.Empty;
        private bool _IsDownloading;
        private bool _IsDownloadSuccessful;
        private long _DownloadedSize;
        private long _DownloadFileSize;
        private int _DownloadPercent;
        private bool _IsDownloadCanceled;
        internal delegate void _delDownloadStarting(FileDownloader thread);
        internal delegate void _delDownloadProgressChanged(FileDownloader thread, int progressPercent, long sizeDownload, long sizeFile);
        internal delegate void _delDownloadCompleted(FileDownloader thread, bool isSuccess);
        private _delDownloadStarting _DownloadStarting;
        private _delDownloadProgressChanged _DownloadProgressChanged;
        private _delDownloadCompleted _DownloadCompleted;
        private string proxyUri = string.Empty;
        #endregion

        #region FileDownloader Public Events

        internal event _delDownloadStarting DownloadStarting
        {
            add { _DownloadStarting += value; }
            remove { _DownloadStarting -= value; }
        }

        internal event _delDownloadProgressChanged DownloadProgressChanged
        {
            add { _DownloadProgressChanged += value; }
            remove { _DownloadProgressChanged -= value; }
        }

        internal event _delDownloadCompleted DownloadCompleted
        {
            add { _DownloadCompleted += value; }
            remove { _DownloadCompleted -= value; }
        }
        #endregion

        #region FileDownloader Constructors

        internal FileDownloader(string documentUrl, string directory)
        {
            _DocumentUrl = documentUrl;
            _DirectoryPath = directory;
        }
        #endregion

        #region FileDownloader Public Methods


        internal string StartDownload()
        {
			// These checks throw before the try block, so the caller gets the exception instead of
			// a logged error.
			if(_DocumentUrl == null || _DocumentUrl.Length == 0)
				throw new ArgumentException("Please supply a document url.");
			if(_DirectoryPath == null || _DirectoryPath.Length == 0)
				throw new ArgumentException("Please supply a directory.");

            // Raise starting event if any objects are registered to receive it
            if (_DownloadStarting != null) _DownloadStarting(this);

            // Initialize flags
            _IsDownloading = true;
            _IsDownloadSuccessful = false;

            // Objects for reading/writing
            Stream stream = null;
            FileStream fstream = null;

            try 
			{
				// FileName holds nothing past the last '/', so only "%20" gets replaced. For
				// example, "my%20file.dat" is saved as "my file.dat", while other percent escapes
				// stay as they are.
				string path = _DirectoryPath + System.IO.Path.DirectorySeparatorChar + FileName.Replace("/"," ").Replace("%20"," ");

				IWebProxy proxy = null;
				if(( proxyUri != null ) && (proxyUri.Length > 0 )) 
				{
					// The true argument makes local addresses bypass the proxy. The proxy is given
					// the process's default credentials.
					proxy = new WebProxy(proxyUri, true);
					proxy.Credentials = CredentialCache.DefaultCredentials;
				}

				// Build web request
				HttpWebRequest webRequest = (HttpWebRequest) System.Net.WebRequest.Create(_DocumentUrl);
				if (proxy != null)
					webRequest.Proxy = proxy;
                
				// GetResponse throws for error statuses, which the catch below logs. The check
				// also turns any other non-200 status, such as 204 or 206, into an exception.
				HttpWebResponse webResp = (HttpWebResponse) webRequest.GetResponse();
				if (webResp.StatusCode != HttpStatusCode.OK) throw new Exception("Invalid URL response (status " + webResp.StatusCode.ToString() + "): " + _DocumentUrl);
                stream = webResp.GetResponseStream();
				// ContentLength is -1 when the server sends no length. ReadFully then reads to the
				// end of the stream and reports 0 percent.
				_DownloadFileSize = webResp.ContentLength;
				_DownloadedSize = 0;
				_DownloadPercent = 0;

                fstream = new FileStream(path, FileMode.Create, FileAccess.Write);
                ReadFully(stream, _DownloadFileSize, fstream);

                // Both streams are closed and nulled here so the file can be deleted below, and
                // the finally block then has nothing left to close.
                if(fstream != null) fstream.Close();
                fstream = null;
                if(stream != null) stream.Close();
                stream = null;

                _IsDownloadSuccessful = true;
                _IsDownloading = false;
                // Cancellation is checked only after ReadFully returns. A cancelled download
                // deletes the written file and returns an empty path, and is reported as
                // unsuccessful.
                if(_IsDownloadCanceled) {
                    _IsDownloadSuccessful = false;
                    if(path != null && path.Length > 0 && System.IO.File.Exists(path)) System.IO.File.Delete(path);
                    path = string.Empty;
                }
                
                // Completion is raised only on this path, never after an exception.
                if (_DownloadCompleted != null) _DownloadCompleted(this, IsDownloadSuccessful);

                return path;
            }
            catch (Exception e)
            {
                // Errors are logged with the URL and directory. The flags are reset and the method
                // falls through to return an empty string.
                String descriptor = "Error downloading " + _DocumentUrl + " to " + _DirectoryPath;
                belvitor.gui.tools.Globals.LogError(descriptor, e);
                _IsDownloading = false;
                _IsDownloadSuccessful = false;
            }
            finally 
            {
                if(fstream != null) fstream.Close();
                fstream = null;
                if(stream != null) stream.Close();
                stream = null;
            }
            return String.Empty;
        }

        internal void ReadFully(Stream stream, Int64 length, FileStream fstream)
        {
            long BLOCK_SIZE = 32768;
            byte [] buffer = new byte[BLOCK_SIZE];
            int sizeRead = 0;
            int read = 0;
            // The loop ends at end of stream, once a known length is reached, or after a block if
            // cancelled. The length argument is not read; the _DownloadFileSize field is used
            // instead.
            while ((_DownloadFileSize < 0 || _DownloadedSize < _DownloadFileSize) && (read = stream.Read(buffer, 0, buffer.Length)) > 0)
            {
                sizeRead += read;
                fstream.Write(buffer, 0, read);

                _DownloadedSize = sizeRead;
                // The product is formed in long before dividing. For example, 49,152 of 131,072
                // bytes gives 4,915,200 / 131,072 = 37.
                _DownloadPercent = _DownloadFileSize > 0 ? (int)((_DownloadedSize * 100) / _DownloadFileSize) : 0;
                if (_DownloadProgressChanged != null) _DownloadProgressChanged(this, _DownloadPercent, _DownloadedSize, _DownloadFileSize);
                // A cancel returns at once, so the final progress report below is skipped.
                if(_IsDownloadCanceled) return;
            }

            // A final report is raised after the loop ends normally, even when no block was read.
            _DownloadedSize = sizeRead;
            _DownloadPercent = _DownloadFileSize > 0 ? (int)((_DownloadedSize * 100) / _DownloadFileSize) : 0;
            if (_DownloadProgressChanged != null) _DownloadProgressChanged(this, _DownloadPercent, _DownloadedSize, _DownloadFileSize);
        }
        #endregion

        #region FileDownloader Public Properties

        internal string ProxyUri {
            get { return proxyUri; }
            set { proxyUri = value; }
        }

        internal string FileName
        {
            get 
			{ 
				if(_DocumentUrl == null || _DocumentUrl.Length == 0)
					throw new ArgumentException("Please supply a document url.");
                int addr = _DocumentUrl.LastIndexOf("/") + 1;
                int size = _DocumentUrl.Length - addr;
                string fileName = _DocumentUrl.Substring(addr, size);
                return fileName;
            }
        }

        internal bool IsDownloading
        {
            get { return _IsDownloading; }
        }

        internal bool IsDownloadSuccessful
        {
            get { return _IsDownloadSuccessful; }
        }

        internal long DownloadedSize
        {
            get { return _DownloadedSize; }
        }

        internal long DownloadFileSize
        {
            get { return _DownloadFileSize; }
        }

        internal int DownloadPercent
        {
            get { return _DownloadPercent; }
        }

        internal bool IsDownloadCanceled {
            get { return _IsDownloadCanceled; }
            set { _IsDownloadCanceled = value; }
        }

        public static string GetServiceContent(string sBaseFileName, bool bPeSpecific) 
        {
            // With bPeSpecific the suffix "_4" is added, so a base name of "version" gives
            // "version_4.dat", or "version.dat" without it.
            string _serviceFile = sBaseFileName + (bPeSpecific ? "_" + 4.ToString() : string.Empty) + ".dat";

            // The updatesUri setting must end with '/' because the file name is appended directly.
            string _serverFilePath = belvitor.gui.settings.ClientSettings.GetClientSetting("updatesUri", "http://www.updates.example/downloads/ws/") + _serviceFile;

            string _downloadDir = belvitor.gui.tools.Globals.GetAppTempDir(true);
            FileDownloader _downThread = new FileDownloader(_serverFilePath, _downloadDir);

            // proxy setting, if being defined
            string _httpProxy = belvitor.gui.settings.ClientSettings.GetClientSetting("httpProxyUri", string.Empty);
            if (_httpProxy != null && _httpProxy.Length > 0)
                _downThread.ProxyUri = _httpProxy;

            // The download blocks this thread and saves into the app temp directory. An empty path
            // means it was cancelled or failed.
            string _serviceFilePath = _downThread.StartDownload();
            while(_downThread.IsDownloading) System.Threading.Thread.Sleep(1000);
            if(_downThread.IsDownloadCanceled) return string.Empty;
            if(_serviceFilePath == null || _serviceFilePath.Length == 0) return string.Empty;

            // The whole file is read as text and the temp file removed. A failed delete is only
            // logged, and the text is still returned.
            if (System.IO.File.Exists(_serviceFilePath)) {
                String _lastVersion = System.IO.File.ReadAllText(_serviceFilePath);
                try {
                    System.IO.File.Delete(_serviceFilePath);
                } catch(Exception er) {
                    belvitor.gui.tools.Globals.LogError(er);
                }
                return _lastVersion;
            }
            else
                return string.Empty;
        }
        #endregion
    }
}
