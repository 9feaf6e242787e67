using System;

namespace belvitor.gui.sockets{
	
	/// <summary>
	/// Contains information about uploaded files.
	/// </summary>
	internal class FileEventArgs : EventArgs {
		
		/// <summary>
		/// File name (OS).
		/// </summary>
		private string sFileName;
		/// <summary>
		/// Already transferred file bytes.
		/// </summary>
		private long lFilePos;
		/// <summary>
		/// Total file size (OS).
		/// </summary>
		private long lFileSize;

		/// <summary>
		/// Exception, that occured while writing file on client.
		/// </summary>
		private Exception exFileSend;


		/// <summary>
		/// Constructor.
		/// </summary>
		internal FileEventArgs(string sFileName, long lFileSize)
		{
			this.sFileName = sFileName;
			this.lFileSize = lFileSize;
			// A transfer starts at byte 0, and FilePos is moved forward through its setter.
			this.lFilePos = 0;
		}

		/// <summary>
		/// File name in OS.
		/// </summary>
		internal string FileName {
			get{return sFileName;}
			set {sFileName=value;}
		}
		/// <summary>
		/// Already transferred file bytes.
		/// </summary>
		internal long FilePos {
			get{return lFilePos;}
			set {lFilePos=value;}
		}
		/// <summary>
		/// Total bytes of the file.
		/// </summary>
		internal long FileSize {
			get{return lFileSize;}
			set {lFileSize=value;}
		}
		/// <summary>
		/// Current file sending percentage (0-100).
		/// </summary>
		internal int FilePercent {
			get{
				// A zero size returns 0, since float division would give NaN or infinity there.
				if (lFileSize>0)
				{
					// For example, 512 of 2048 bytes gives 25; the 0-100 range holds only while
					// FilePos does not exceed FileSize.
					return (int)Math.Round(((float)lFilePos/(float)lFileSize * 100));
				}
				else
				{
					return 0;
				}
			}
		}
		/// <summary>
		/// Exception, that occured while writing a file from socket stream on client.
		/// </summary>
		internal Exception FileSendException {
			get {return exFileSend;}
			set {exFileSend=value;}
		}
	}
}
