/*
 * The contract of a document provider. GetDocProviderName is the key DocProviderFactory stores it
 * under, and IsDocumentOfType decides which provider takes a file. The doc tracker uses the lock
 * check, the application and the extra process names to tell whether the editor is still open.
 */
using System.Collections;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Windows.Forms;

using belvitor.db.model;
using belvitor.gui.ds;

namespace belvitor.gui.docproviders
{
	/// <summary>
	/// A document provider: creates, populates, reads, prints and opens the documents of its file types.
	/// </summary>
	internal interface IDocProvider
	{
		bool IsDocumentOfType(string sDocName);
		string GetDocProviderName();
		string GetDocProviderApplication(string sDocName);
		bool IsDocumentLockedByOpener(string sDocName);
		string CreateEmptyDoc();
		void InitApplication(string sDocName);
		void TermApplication();
		void PopulateDocumentData(string sDocName, Hashtable htData);
		string GetDocumentText(string sDocName);
		void PrintDocument(string sDocName, PrinterSettings settings);
		List<string> GetExtraProcNames();
		bool IsSaveDocumentOnDeleteOnly();
		void OpenDocument(string sDocName, Document document, ArrayList alDocPages, BaseDS dataSrc, Control owner);
	}
}
