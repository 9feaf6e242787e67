using System.Collections;
using System.Windows.Forms;

using belvitor.gui.tools;

namespace belvitor.gui.ocrproviders.providers
{
	/// <summary>
	/// A dummy OCR provider - instantiated when no OCR functionality is available.
	/// </summary>
	internal class NoOcrProvider : IOCRProvider
	{
		/// <summary>
		/// Creates a new NoOcrProvider object.
		/// </summary>
		public NoOcrProvider()
		{
		}

		/// <summary>
		/// Retrieves the friendly provider name.
		/// </summary>
		/// <returns>Obtains the provider's friendly name.</returns>
		public string GetProviderName()
		{
			return LangUtils.GetResString("ocrNoOcrProvider");
		}

		/// <summary>
		/// Retrieves the short provider name.
		/// </summary>
		/// <returns>Obtains the provider's short name.</returns>
		public string GetProviderShortName()
		{
			// A fixed short name; unlike the friendly name it isn't taken from the language
			// resources.
			return "noocr";
		}

		/// <summary>
		/// Sets the settings applicable to this OCR provider in a hash table.
		/// </summary>
		/// <param name="hmSettings">Hash table reference into which the provider must set its settings.</param>
		public void SetDefaultSettings(Hashtable hmSettings)
		{
		}

		public Form GetSettingsDialog(Hashtable hmSettings)
		{
			// There are no settings to edit, so there is no dialog; callers must handle null.
			return null;
		}

		/// <summary>
		/// Initializes the implementing provider object (if further initialization is needed).
		/// </summary>
		/// <param name="hmSettings">The settings required for the functioning of this provider.</param>
		/// <returns>True if the initialization succeeded, false otherwise.</returns>
		public bool InitOCR(Hashtable hmSettings)
		{
			// always OK
			return true;
		}

		/// <summary>
		/// Takes care of any operation related to terminating the OCR functionality of a provider implementation. 
		/// </summary>
		public void TermOCR()
		{
			// nothing to do
		}

		/// <summary>
		/// Appends an image file to the list of files to convert sequentially.
		/// </summary>
		/// <param name="sFileName">The name of the image file to append.</param>
		public void AppendImage(string sFileName)
		{
			// nothing to do
		}

		/// <summary>
		/// Retrieves the document text extracted from all image files processed previously.
		/// </summary>
		/// <returns>The document text (may include extra symbols).</returns>
		public string GetDocumentText()
		{
			// No text is ever produced; callers get null, not an empty string, and must check for
			// it.
			return null;
		}
	}
}
