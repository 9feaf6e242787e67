using System.Collections;
using System.Windows.Forms;

namespace belvitor.gui.ocrproviders
{
	/// <summary>
	/// An OCR provider: turns scanned pages into the document text.
	/// </summary>
	internal interface IOCRProvider
	{
		string GetProviderName();
		string GetProviderShortName();
		void SetDefaultSettings(Hashtable hmSettings);
		Form GetSettingsDialog(Hashtable hmSettings);
		bool InitOCR(Hashtable hmSettings);
		void TermOCR();
		/// <summary>
		/// Pages are converted in append order; GetDocumentText covers all pages appended before
		/// it.
		/// </summary>
		void AppendImage(string sFileName);
		string GetDocumentText();
	}
}
