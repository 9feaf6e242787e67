using System;
using System.IO;

namespace belvitor.gui.sockets
{
	/// <summary>
	/// An object that holds information about file sent over sockets or email.
	/// </summary>
	public class SendFileInfo
	{
		private string sFileName;
		private string sFilePath;
		private long lFileSize;
		private bool bCancelled;
		/// <summary>
		/// Stamped with local time when the object is created; the setter can replace it.
		/// </summary>
		private DateTime dateAdded = DateTime.Now;

		/// <summary>
		/// Creates a new SendFileInfo object by a given file path.
		/// </summary>
		/// <param name="sFilePath">Full file path.</param>
		public SendFileInfo(string sFilePath)
		{
			this.sFilePath = sFilePath;
			// The name is the part after the last directory separator, so a path ending in a
			// separator gives an empty name.
			this.sFileName = Path.GetFileName(sFilePath);
			// the size of the file will be retrieved on request
		}

		/// <summary>
		/// Creates a new SendFileInfo object by a given file name and file path.
		/// </summary>
		/// <param name="sFileName">File name.</param>
		/// <param name="sFilePath">Full file path.</param>
		public SendFileInfo(string sFileName, string sFilePath)
		{
			// Name and path are stored separately, so the name need not match the path's last
			// segment.
			this.sFileName = sFileName;
			this.sFilePath = sFilePath;
			// the size of the file will be retrieved on request
		}

		/// <summary>
		/// A file name associated with this object.
		/// </summary>
		public string FileName
		{
			get
			{
				return sFileName;
			}
			set
			{
				sFileName = value;
			}
		}

		/// <summary>
		/// A file path associated with this object.
		/// </summary>
		public string FilePath
		{
			get
			{
				return sFilePath;
			}
			set
			{
				sFilePath = value;
			}
		}

		/// <summary>
		/// If the size of the file was retrieved - its value.
		/// </summary>
		public long FileSize
		{
			get
			{
				return lFileSize;
			}
			set
			{
				lFileSize = value;
			}
		}

		/// <summary>
		/// A flag indicating whether the respective transfer was cancelled.
		/// </summary>
		public bool Cancelled
		{
			get
			{
				return bCancelled;
			}
			set
			{
				bCancelled = value;
			}
		}

		/// <summary>
		/// Retrieves the content of this object as text.
		/// </summary>
		/// <returns>A string in this format: "filename.ext"</returns>
		public override string ToString()
		{
			// Built from the path, not from FileName, so a name set by the second constructor or
			// the setter never shows here. A null or empty path gives an empty string.
			if ((sFilePath == null) || (sFilePath.Length <= 0))
				return String.Empty;
			return Path.GetFileName(sFilePath);
		}

		/// <summary>
		/// The date when the file was added to the collection of files to send.
		/// </summary>
		public DateTime DateAdded
		{
			get
			{
				return dateAdded;
			}
			set
			{
				dateAdded = value;
			}
		}
	}
}
