/*
 * Drives OpenOffice Writer through UNO to handle Writer documents for the document-provider
 * framework. InitApplication bootstraps the office and keeps its desktop as the shared
 * componentLoader. The populate, text and print methods each load the file hidden from that
 * loader, act on it and close it in a finally block. TermApplication shuts the desktop down. If
 * InitApplication has not run, or TermApplication has cleared the loader, those methods log and
 * return without acting, and the text method returns an empty string.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.IO;

using uno;
using uno.util;
using unoidl.com.sun.star.beans;
using unoidl.com.sun.star.frame;
using unoidl.com.sun.star.lang;
using unoidl.com.sun.star.sheet;
using unoidl.com.sun.star.text;
using unoidl.com.sun.star.util;
using unoidl.com.sun.star.view;

using belvitor.gui.tools;

namespace belvitor.gui.docproviders.providers
{
	internal class OpenOfficeDocProvider : BaseDocProvider, IDocProvider 
	{
		/// <summary>
		/// Set by InitApplication and cleared by TermApplication; null means no office session is
		/// available.
		/// </summary>
		private XComponentLoader componentLoader;

		public OpenOfficeDocProvider() {}

		public override bool IsDocumentOfType(string sDocName)
		{
			// Extensions compare case-insensitively, so report.ODT matches. A name with no
			// extension gives an empty string and is rejected.
			string sDocExt = Path.GetExtension(sDocName);

			if (sDocExt.Equals(".odt", StringComparison.CurrentCultureIgnoreCase) ||
				sDocExt.Equals(".ott", StringComparison.CurrentCultureIgnoreCase) ||
				sDocExt.Equals(".sxw", StringComparison.CurrentCultureIgnoreCase) ||
				sDocExt.Equals(".stw", StringComparison.CurrentCultureIgnoreCase))
				return true;

			return false;
		}

		public override string GetDocProviderName()
		{
			return "OpenOffice Writer Document";
		}

		public override string GetDocProviderApplication(string sDocName)
		{
			return "swriter.exe";
		}

		public override bool IsDocumentLockedByOpener(string sDocName)
		{
			return false;
		}

		public override string CreateEmptyDoc()
		{
			return DocUtils.CopyEmptyFileToDocsDir("empty.odt");
		}

		public override void InitApplication(string sDocName)
		{
			OpenOfficeUtils.FixOo3Idiotisms();
			unoidl.com.sun.star.uno.XComponentContext localContext = Bootstrap.bootstrap();
			// Each step falls back to null when the one before gave nothing, so any failure ends
			// in the exception below.
			XMultiServiceFactory serviceFactory = (localContext != null) ? (XMultiServiceFactory)localContext.getServiceManager() : null;

			componentLoader = (serviceFactory != null) ? (XComponentLoader)serviceFactory.createInstance("com.sun.star.frame.Desktop") : null;
			if (componentLoader == null)
				throw new Exception("OpenOffice cannot be started!");

			Globals.LogMessage("OpenOffice Writer started for document: " + FileUtils.GetFileName(sDocName));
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
			unoidl.com.sun.star.lang.XComponent comp = null;

			try
			{
				Globals.LogMessage("Populating data into document: " + FileUtils.GetFileName(sDocName));
				if (componentLoader == null)
				{
					Globals.LogMessage("Cancelled, as componentLoader is null!");
					return;
				}

				// Hidden opens the document without showing a window.
				PropertyValue[] propertyValue = new PropertyValue[1];
				propertyValue[0] = new PropertyValue();
				propertyValue[0].Name = "Hidden";
				propertyValue[0].Value = new uno.Any(true);

				string docUrl = "file:///" + sDocName;
				docUrl = docUrl.Replace("\\", "/");

				comp = componentLoader.loadComponentFromURL(docUrl, "_blank", 0, propertyValue);
				XTextDocument injectTextDocument = (XTextDocument)comp;

				XReplaceable injectReplace = (XReplaceable)injectTextDocument;
				XReplaceDescriptor injectReplaceDescr = injectReplace.createReplaceDescriptor();

				// Each key becomes a bracketed placeholder that is replaced everywhere in the
				// text. Key ' Name ' with value 'Ann' turns every [Name] into Ann, and a null
				// value erases the placeholder. Non-null values are cast to string.
				foreach (string sKey in htData.Keys)
				{
					string sSrcData = "[" + sKey.Trim() + "]";
					string sDstData = (htData[sKey] != null) ? (string)htData[sKey] : string.Empty;

					injectReplaceDescr.setSearchString(sSrcData);
					injectReplaceDescr.setReplaceString(sDstData);

					injectReplace.replaceAll(injectReplaceDescr);
				}

				XStorable injectStore = (XStorable)comp;
				// Writes the changed document back to the file it was loaded from.
				injectStore.store();
			}
			catch (Exception)
			{
				throw;
			}
			finally
			{
				// The loaded component is closed here whether the work succeeded or threw, and the
				// exception still reaches the caller.
				if (comp != null)
				{
					((XCloseable)comp).close(false);
					comp = null;
				}
			}
		}

		public override string GetDocumentText(string sDocName)
		{
			unoidl.com.sun.star.lang.XComponent comp = null;

			Globals.LogMessage("Getting text of document: " + FileUtils.GetFileName(sDocName));
			if (componentLoader == null)
			{
				Globals.LogMessage("Cancelled, as componentLoader is null!");
				return string.Empty;
			}

			try
			{
				// ReadOnly together with Hidden opens the file invisibly without letting it be
				// changed.
				PropertyValue[] propertyValue = new PropertyValue[2];
				propertyValue[0] = new PropertyValue();
				propertyValue[0].Name = "Hidden";
				propertyValue[0].Value = new uno.Any(true);
				propertyValue[1] = new PropertyValue();
				propertyValue[1].Name = "ReadOnly";
				propertyValue[1].Value = new uno.Any(true);

				string docUrl = "file:///" + sDocName;
				docUrl = docUrl.Replace("\\", "/");

				comp = componentLoader.loadComponentFromURL(docUrl, "_blank", 0, propertyValue);
				XTextDocument injectTextDocument = (XTextDocument)comp;
				// Returns the whole body text of the document as one string.
				string sDocText = injectTextDocument.getText().getString();

				return sDocText;
			}
			catch (Exception)
			{
				throw;
			}
			finally
			{
				if (comp != null)
				{
					((XCloseable)comp).close(false);
					comp = null;
				}
			}
		}

		public override void PrintDocument(string sDocName, PrinterSettings settings)
		{
			unoidl.com.sun.star.lang.XComponent comp = null;

			Globals.LogMessage("Printing document: " + FileUtils.GetFileName(sDocName));
			if (componentLoader == null)
			{
				Globals.LogMessage("Cancelled, as componentLoader is null!");
				return;
			}

			try
			{
				PropertyValue[] propertyValue = new PropertyValue[2];
				propertyValue[0] = new PropertyValue();
				propertyValue[0].Name = "Hidden";
				propertyValue[0].Value = new uno.Any(true);
				propertyValue[1] = new PropertyValue();
				propertyValue[1].Name = "ReadOnly";
				propertyValue[1].Value = new uno.Any(true);

				string docUrl = "file:///" + sDocName;
				docUrl = docUrl.Replace("\\", "/");

				comp = componentLoader.loadComponentFromURL(docUrl, "_blank", 0, propertyValue);
				XPrintable injectPrintable = (XPrintable)comp;

				// Selects the printer by the name taken from the .NET printer settings.
				propertyValue = new PropertyValue[1];
				propertyValue[0] = new PropertyValue();
				propertyValue[0].Name = "Name";
				propertyValue[0].Value = new uno.Any(settings.PrinterName);
				injectPrintable.setPrinter(propertyValue);

				propertyValue = new PropertyValue[3];
				propertyValue[0] = new PropertyValue();
				propertyValue[0].Name = "CopyCount";
				propertyValue[0].Value = new uno.Any(settings.Copies);
				propertyValue[1] = new PropertyValue();
				propertyValue[1].Name = "Collate";
				propertyValue[1].Value = new uno.Any(settings.Collate);
				propertyValue[2] = new PropertyValue();
				// Wait makes print return only after printing is done, so the finally block does
				// not close the document mid-job.
				propertyValue[2].Name = "Wait";
				propertyValue[2].Value = new uno.Any(true);
				injectPrintable.print(propertyValue);
			}
			catch (Exception)
			{
				throw;
			}
			finally
			{
				if (comp != null)
				{
					((XCloseable)comp).close(false);
					comp = null;
				}
			}
		}

		public override List<string> GetExtraProcNames()
		{
			List<string> lstProcNames = new List<string>();

			// Process names tied to the office, both with and without the .bin suffix.
			lstProcNames.Add("soffice");
			lstProcNames.Add("soffice.bin");

			return lstProcNames;
		}

		public override bool IsSaveDocumentOnDeleteOnly()
		{
			return true;
		}
	}
}
