/*
 * Holds one folder of an export tree: its name, the documents placed directly in it and child
 * folders of the same type. Removal and counting both recurse through every sub-folder.
 */
using System.Collections.Generic;
using belvitor.db.model;

namespace belvitor.gui.exportdocs
{
	public class ExportDocsData
	{
		public ExportDocsData()
		{
		}

		public string Folder
		{
			get
			{
				return sFolder;
			}
			set
			{
				sFolder = value;
			}
		}

		public List<Document> Documents
		{
			get
			{
				return alDocuments;
			}
			set
			{
				alDocuments = value;
			}
		}

		public List<ExportDocsData> SubFolders
		{
			get
			{
				return alSubfolders;
			}
			set
			{
				alSubfolders = value;
			}
		}

		public void RemoveDocument(long lDocID)
		{
			// Walking backwards lets RemoveAt drop every match, duplicates included, without
			// skipping the element that shifts into the freed slot.
			for (int i = alDocuments.Count - 1; i >= 0; i--)
			{
				Document doc = alDocuments[i];
				if (doc.docID == lDocID) alDocuments.RemoveAt(i);
			}
			foreach (ExportDocsData edd in alSubfolders)
			{
				edd.RemoveDocument(lDocID);
			}
		}

		public int AllDocumentsCount
		{
			get
			{
				int iRes = alDocuments.Count;
				// Totals are summed depth-first; e.g. 3 own documents plus sub-folders holding 2
				// and 4 gives 9.
				foreach (ExportDocsData edd in alSubfolders)
				{
					iRes += edd.AllDocumentsCount;
				}
				return iRes;
			}
		}

		public override string ToString()
		{
			return "'" + sFolder + "' - " + alDocuments.Count + " docs, " + alSubfolders.Count + " sub-folders";
		}

		private string sFolder = string.Empty;
		private List<Document> alDocuments = new List<Document>();
		private List<ExportDocsData> alSubfolders = new List<ExportDocsData>();
	}
}
