using System;
using System.Collections;
using System.IO;

using belvitor.db.model;
using belvitor.gui.docproviders;
using belvitor.gui.ds;

namespace belvitor.gui.doctracker
{
	/// <summary>
	/// A document file opened for editing and tracked by the DocTracker.
	/// </summary>
	internal class DocFileData
	{
		internal string fileName;			// full path of the file in the docs dir
		internal Document document;
		internal ArrayList docPages;		// pages before the edit (for the pages history), or null
		internal IBaseDS dataSrc;
		internal IDocProvider docProvider;
		internal DateTime lastWriteTime;	// last write time already handled
		internal DateTime dtOpened;
		internal bool bChanged;				// changed and not saved yet
		internal bool bEditorSeen;			// the editor has been seen running
		private bool bFileDeleted;

		/// <summary>
		/// lastWriteTime starts at the file's current write time, so only later writes count as
		/// changes. A file missing at this point gets MinValue, so its later appearance counts as a
		/// write.
		/// </summary>
		internal DocFileData(string sFileName, Document document, ArrayList alDocPages, IBaseDS dataSrc)
		{
			this.fileName = sFileName;
			this.document = document;
			this.docPages = alDocPages;
			this.dataSrc = dataSrc;
			this.lastWriteTime = File.Exists(sFileName) ? File.GetLastWriteTime(sFileName) : DateTime.MinValue;
			this.dtOpened = DateTime.Now;
		}

		internal bool FileDeleted
		{
			get { return bFileDeleted; }
			set { bFileDeleted = value; }
		}

		public override string ToString()
		{
			return fileName;
		}
	}
}
