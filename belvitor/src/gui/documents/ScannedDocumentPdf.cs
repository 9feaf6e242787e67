/*
 * Builds a PDF from the stored pages of a scanned document, one image per page on portrait or
 * landscape A4. The PDF is created at the first page that has data. Pages without data are
 * skipped, so no file is written if no page has any.
 */
using System;
using System.IO;
using iTextSharp.text;
using iTextSharp.text.pdf;
using log4net;
using log4net.Config;
using belvitor.db.dao;
using belvitor.db.repo;
using belvitor.gui.tools;

namespace belvitor.gui.documents
{
	internal class ScannedDocumentPdf
	{
		internal static void SaveAsPdfDocument(long lDocID, string sPdfFileName)
		{
			iTextSharp.text.Document pdfDocument = null;

			try
			{
				int iPagesNumber = DocumentDAO.GetDocPagesNumber(lDocID);
				for (int iPageNo = 0; iPageNo < iPagesNumber; iPageNo++)
				{
					DocPage docPage = DocumentDAO.GetDocPageData(lDocID, iPageNo);
					if (docPage.dpgPageData != null)
					{
						// Each page image goes to a temporary file for iTextSharp to load and is
						// deleted once added.
						string pageFileName = DocUtils.CopyFileBytesToDocsDir(docPage.dpgPageData, docPage.dpgPageName);

						// Settings are space-separated, with width, height, horizontal resolution
						// and vertical resolution in tokens 1 to 4; token 0 is not used.
						string[] arrSettings = (docPage != null && docPage.dpgSettings != null) ? docPage.dpgSettings.Split(' ') : null;

						int iWidth  = (arrSettings != null) ? int.Parse(arrSettings[1]) : 0;
						int iHeight = (arrSettings != null) ? int.Parse(arrSettings[2]) : 0;
						int iHResol = (arrSettings != null) ? int.Parse(arrSettings[3]) : 0;
						int iVResol = (arrSettings != null) ? int.Parse(arrSettings[4]) : 0;

						// This is a percent scale that maps the resolution to 72 points per inch.
						// At 300 dpi it is 24, so 2480 pixels give 595.2 points, about A4 width.
						// Without a resolution, each pixel becomes one point.
						float fHRescale = (iHResol != 0)  ? 7200f / iHResol : 100f;
						float fVRescale = (iVResol != 0)  ? 7200f / iVResol : 100f;

						float fPageWidth  = (float)iWidth  * fHRescale / 100f;
						float fPageHeight = (float)iHeight * fVRescale / 100f;

						Rectangle rPageSize = iTextSharp.text.PageSize.A4;
						// A page wider than it is tall gets landscape A4.
						if (fPageWidth > fPageHeight)
						{
							rPageSize = rPageSize.Rotate();
						}

						iTextSharp.text.Image pdfImage = iTextSharp.text.Image.GetInstance(pageFileName);
						pdfImage.ScalePercent(fHRescale, fVRescale);
						pdfImage.Alignment = iTextSharp.text.Image.ALIGN_CENTER;

						if (pdfDocument == null)
						{
							pdfDocument = new iTextSharp.text.Document(rPageSize);
							pdfDocument.SetMargins(0, 0, 0, 0);

							PdfWriter.GetInstance(pdfDocument, new FileStream(sPdfFileName, FileMode.Create));
							pdfDocument.Open();
						}
						else
						{
							// The size must be set before NewPage so that the new page takes it.
							pdfDocument.SetPageSize(rPageSize);
							pdfDocument.NewPage();
						}

						pdfDocument.Add(pdfImage);

						if (File.Exists(pageFileName))
							File.Delete(pageFileName);
					}
				}
			}
			catch (Exception)
			{
				throw;
			}
			finally
			{
				// Closing finishes writing the PDF, also when a page fails partway.
				if (pdfDocument != null)
					pdfDocument.Close();
			}
		}
	}
}
