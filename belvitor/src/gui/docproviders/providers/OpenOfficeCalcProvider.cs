using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.IO;
using System.Text;

using unoidl.com.sun.star.awt;
using unoidl.com.sun.star.beans;
using unoidl.com.sun.star.container;
using unoidl.com.sun.star.frame;
using unoidl.com.sun.star.lang;
using unoidl.com.sun.star.sheet;
using unoidl.com.sun.star.text;
using unoidl.com.sun.star.util;
using unoidl.com.sun.star.view;

using belvitor.gui.docproviders.providers;
using belvitor.gui.tools;

namespace belvitor.gui.docproviders.providers
{
	class OpenOfficeCalcProvider : BaseDocProvider, IDocProvider
	{
		//////////////////////////////////////////////////////////////////////////
		// Constructors and Destructors section
		//////////////////////////////////////////////////////////////////////////

		public OpenOfficeCalcProvider()
		{
		}

		/// <summary>
		/// Holds the Desktop service, which is null before InitApplication and after
		/// TermApplication. All document methods read it, and the same object is later cast to
		/// XDesktop to terminate the office.
		/// </summary>
		private XComponentLoader componentLoader;

		//////////////////////////////////////////////////////////////////////////
		// Public methods section
		//////////////////////////////////////////////////////////////////////////

		#region IDocProvider methods
		public override bool IsDocumentOfType(string sDocName)
		{
			// GetExtension keeps the leading dot and returns an empty string when there is no
			// extension, so such names fall through to false. Case is ignored, so "Report.ODS"
			// matches.
			string sExt = Path.GetExtension(sDocName);
			if (sExt.Equals(".ods", StringComparison.CurrentCultureIgnoreCase) ||
				sExt.Equals(".ots", StringComparison.CurrentCultureIgnoreCase) ||
				sExt.Equals(".sxc", StringComparison.CurrentCultureIgnoreCase) ||
				sExt.Equals(".stc", StringComparison.CurrentCultureIgnoreCase))
				return true;
			return false;
		}

		public override string GetDocProviderName()
		{
			return "OpenOffice Calc Spreadsheet";
		}

		public override string GetDocProviderApplication(string sDocName)
		{
			// The same executable name is returned whatever sDocName is.
			return "scalc.exe";
		}

		public override bool IsDocumentLockedByOpener(string sDocName)
		{
			return false;
		}

		public override string CreateEmptyDoc()
		{
			return DocUtils.CopyEmptyFileToDocsDir("empty.ods");
		}

		public override void InitApplication(string sDocName)
		{
			OpenOfficeUtils.FixOo3Idiotisms();

			// Each step is guarded, so a null context or factory leaves componentLoader null and
			// ends in the exception below instead of a NullReferenceException.
			unoidl.com.sun.star.uno.XComponentContext context = uno.util.Bootstrap.bootstrap();					
			XMultiServiceFactory iFactory = (context != null) ? (XMultiServiceFactory)context.getServiceManager() : null;
			componentLoader = (iFactory != null) ? (XComponentLoader)iFactory.createInstance("com.sun.star.frame.Desktop") : null;
				if (componentLoader == null) { 
				throw new Exception("OpenOffice cannot be started!");
			}

			Globals.LogMessage("OpenOffice Calc started for document: " + FileUtils.GetFileName(sDocName));
		}

		public override void TermApplication()
		{
			if (componentLoader != null)
			{
				Globals.LogMessage("Terminating OpenOffice");
				((XDesktop)componentLoader).terminate();
				componentLoader = null;
			}
		}

		public override void PopulateDocumentData(string sDocName, Hashtable htData)
		{
			XComponent xComponent = null;
			Globals.LogMessage("Populating data into document: " + FileUtils.GetFileName(sDocName));

			if (componentLoader == null) {
				Globals.LogMessage("Cancelled, as componentLoader is null!");
				return;
			}

			try 
            {
				PropertyValue[] loadProps = new PropertyValue[1];
				loadProps[0] = new PropertyValue();
				loadProps[0].Name = "Hidden";
				// Hidden loading keeps any office window from appearing while the data is
				// replaced.
				loadProps[0].Value = new uno.Any(true);
                
				string sUrl = "file:///" + sDocName;
				sUrl = sUrl.Replace("\\", "/");
				xComponent = (XComponent)componentLoader.loadComponentFromURL(sUrl, "_blank", 0, loadProps);

				XSpreadsheetDocument spreadsheetDocument = (XSpreadsheetDocument)xComponent;
				XSpreadsheets spreadsheets = spreadsheetDocument.getSheets();

				XIndexAccess spreadsheetsIA = (XIndexAccess)spreadsheets;
				int nCount = spreadsheetsIA.getCount();
				for (int i=0; i < nCount; i++)
				{
					uno.Any rawSpreadsheet = spreadsheetsIA.getByIndex(i);
					XSpreadsheet xSpreadsheet = (XSpreadsheet)rawSpreadsheet.Value;

					XReplaceable xReplaceable = (XReplaceable)xSpreadsheet;
					XReplaceDescriptor xReplace = xReplaceable.createReplaceDescriptor();
					foreach (string sKey in htData.Keys)
					{
						// Placeholders take the form [key] with the key trimmed, so the key " Name
						// " searches for "[Name]". A null value replaces the placeholder with an
						// empty string, and a non-string value fails at the cast.
						string sSearchString = "[" + sKey.Trim() + "]";
						string sReplaceString = (htData[sKey] != null) ? (string)htData[sKey] : String.Empty;

						xReplace.setSearchString(sSearchString);
						xReplace.setReplaceString(sReplaceString);
						// Turning whole-word matching off lets a placeholder match even when it
						// sits inside longer cell text.
						xReplace.setPropertyValue("SearchWords", new uno.Any(false));
						xReplaceable.replaceAll(xReplace);
					}
				}

				XStorable xStorable = (XStorable)xComponent;
				// Writes the changes back to the same file in its own format before the finally
				// block closes it.
				xStorable.store();
			}
			catch (Exception)
			{
				throw;
			}
			finally
			{
				if (xComponent != null)
				{
					XCloseable xCloseable = (XCloseable)xComponent;
					xCloseable.close(false);
					xComponent = null;
				}
			}
		}
	
		public override string GetDocumentText(string sDocName)
		{
			XComponent xComponent = null;
			Globals.LogMessage("Getting text of document: " + FileUtils.GetFileName(sDocName));

			if (componentLoader == null) {
				Globals.LogMessage("Cancelled, as componentLoader is null!");
				return String.Empty;
			}

			try 
			{	
				// The document is only read, so it is opened read-only as well as hidden.
				PropertyValue[] loadProps = new PropertyValue[2];
				loadProps[0] = new PropertyValue();
				loadProps[0].Name = "Hidden";
				loadProps[0].Value = new uno.Any(true);
				loadProps[1] = new PropertyValue();
				loadProps[1].Name = "ReadOnly";
				loadProps[1].Value = new uno.Any(true);

				string sUrl = "file:///" + sDocName;
				sUrl = sUrl.Replace("\\", "/");
				xComponent = (XComponent)componentLoader.loadComponentFromURL(sUrl, "_blank", 0, loadProps);

				XSpreadsheetDocument spreadsheetDocument = (XSpreadsheetDocument)xComponent;

				// GetTempFileName creates the file, so the export needs Overwrite set to true.
				string sTempFile = System.IO.Path.GetTempFileName();
				string sTempFileUrl = "file:///" + sTempFile;
				sTempFileUrl = sTempFileUrl.Replace("\\", "/");

				XStorable xStorable = (XStorable)spreadsheetDocument;
				PropertyValue[] pvSaveProps = new PropertyValue[3];
				pvSaveProps[0] = new PropertyValue();
				pvSaveProps[0].Name = "Overwrite";
				pvSaveProps[0].Value = new uno.Any(true);
				pvSaveProps[1] = new PropertyValue();
				pvSaveProps[1].Name = "FilterName";
				pvSaveProps[1].Value = new uno.Any("Text - txt - csv (StarCalc)");
				pvSaveProps[2] = new PropertyValue();
				pvSaveProps[2].Name = "FilterOptions";
				pvSaveProps[2].Value = new uno.Any("9,,76,2,1/1");
				// storeAsURL writes a text copy to the temp file through the named filter. The
				// loaded document itself is not replaced.
				xStorable.storeAsURL(sTempFileUrl, pvSaveProps);

				string sText = File.ReadAllText(sTempFile, Encoding.UTF8);

				XCloseable xCloseable = (XCloseable)xComponent;
				xCloseable.close(false);
				// Clearing the reference stops the finally block from closing the document a
				// second time.
				xComponent = null;

				try 
				{
					// A failed delete is ignored so the text is still returned, though the temp
					// file may then remain.
					File.Delete(sTempFile);
				}
				catch (Exception)
				{
				}

				return sText;
			}
			catch (Exception)
			{
				throw;
			}
			finally
			{
				if (xComponent != null)
				{
					XCloseable xCloseable = (XCloseable)xComponent;
					xCloseable.close(false);
					xComponent = null;
				}
			}					
		}
		
		public override void PrintDocument(string sDocName, PrinterSettings settings)
		{
			XComponent xComponent = null;
			Globals.LogMessage("Printing document: " + FileUtils.GetFileName(sDocName));

			if (componentLoader == null) { 
				Globals.LogMessage("Cancelled, as componentLoader is null!");
				return;
			}

			try 
			{	
				PropertyValue[] loadProps = new PropertyValue[2];
				loadProps[0] = new PropertyValue();
				loadProps[0].Name = "Hidden";
				loadProps[0].Value = new uno.Any(true);
				loadProps[1] = new PropertyValue();
				loadProps[1].Name = "ReadOnly";
				loadProps[1].Value = new uno.Any(true);

				string sUrl = "file:///" + sDocName;
				sUrl = sUrl.Replace("\\", "/");
				xComponent = (XComponent)componentLoader.loadComponentFromURL(sUrl, "_blank", 0, loadProps);

				XPrintable xPrintable = (XPrintable)xComponent;
				loadProps = new PropertyValue[1];
				loadProps[0] = new PropertyValue();
				loadProps[0].Name = "Name";
				loadProps[0].Value = new uno.Any(settings.PrinterName);
				// The printer is chosen by name from the .NET PrinterSettings before printing.
				xPrintable.setPrinter(loadProps);
				
				loadProps = new PropertyValue[3];
				loadProps[0] = new PropertyValue();
				loadProps[0].Name = "CopyCount";
				loadProps[0].Value = new uno.Any(settings.Copies);
				loadProps[1] = new PropertyValue();
				loadProps[1].Name = "Collate";
				loadProps[1].Value = new uno.Any(settings.Collate);
				loadProps[2] = new PropertyValue();
				loadProps[2].Name = "Wait";
				// Wait makes print block until the job is handed over, so the close in the finally
				// block does not cut printing short.
				loadProps[2].Value = new uno.Any(true);

				xPrintable.print(loadProps);
			}
			catch (Exception)
			{
				throw;
			}
			finally
			{
				if (xComponent != null)
				{
					XCloseable xCloseable = (XCloseable)xComponent;
					xCloseable.close(false);
					xComponent = null;
				}
			}					
		}

		public override List<string> GetExtraProcNames()
		{
			List<string> oProcList = new List<string>();
			// Both process names are listed, presumably for callers that find or end the office
			// processes.
			oProcList.Add("soffice");
			oProcList.Add("soffice.bin");
			return oProcList;
		}

		public override bool IsSaveDocumentOnDeleteOnly()
		{
			// This provider always returns true here.
			return true;
		}
		#endregion
	}
}
