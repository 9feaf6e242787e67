using System;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using belvitor.db.dao;
using belvitor.db.model;
using belvitor.db.repo;

namespace belvitor.gui.documents {

    /// <summary>
    /// Koristi se za ispisivanje skeniranog dokumenta
    /// </summary>
    internal class ScannedDocumentPrint {

        // number of pages and current page
        private int pageNumber;
        /// <summary>
        /// One instance per print job: pageNumber is zero-based and advances on each PrintPage
        /// call.
        /// </summary>
        private int pageCount;

        // document id to be printed
        private long lDocID;

        internal PrintDocument GetPrintDocument(Document doc) {

            // doc id
            lDocID = doc.docID;

            // page count
            pageNumber = 0;
            // Counted once when the job is set up; HasMorePages is compared against this value.
            pageCount = DocumentDAO.GetDocPagesNumber(lDocID);

            // print document
            PrintDocument printDoc = new PrintDocument();
            printDoc.DocumentName = doc.docSubject;
            printDoc.PrintPage += new PrintPageEventHandler(printDoc_PrintPage);

            // return
            return printDoc;
        }//GetPrintDocument


        private void printDoc_PrintPage(object sender, PrintPageEventArgs e) {
            try {
                // load page data
                DocPage docPage = DocumentDAO.GetDocPageData(lDocID, pageNumber);

                // zero initial values
                int pageX = 0; int pageY = 0;
                int imageWidth = 0; int imageHeight = 0;

                // load scan settings
                // 0 - thumb settings
                // 1 - page width (px)
                // 2 - page height (px)
                // 3 - x dpi
                // 4 - y dpi
                String[] scanParams = docPage == null || docPage.dpgSettings == null ? null : docPage.dpgSettings.Split(' ');
                int pageWidth = scanParams != null ? Int32.Parse(scanParams[1]) : 0;
                int pageHeight = scanParams != null ? Int32.Parse(scanParams[2]) : 0;
                // Without settings the width and height are 0, so nothing is drawn; 100 only
                // avoids a division by zero.
                int dpiX = scanParams != null ? Int32.Parse(scanParams[3]) : 100;
                int dpiY = scanParams != null ? Int32.Parse(scanParams[4]) : 100;

                // convert page dimensions to hundredths of an inch
                imageWidth = (pageWidth * 100) / dpiX;
                imageHeight = (pageHeight * 100) / dpiY;

                // calculate page x,y so to center grs image
                pageX = (int)((e.PageSettings.PrintableArea.Width - imageWidth) / 2);
                pageY = (int)((e.PageSettings.PrintableArea.Height - imageHeight) / 2);

                // load page
                if (docPage != null && docPage.dpgPageData != null) {
                    // load grs image
                    Bitmap grsImage = (Bitmap)Bitmap.FromStream(new MemoryStream(docPage.dpgPageData));
                    grsImage.SetResolution(dpiX, dpiY);

                    // create destination rectangle
                    RectangleF destRectangle = new RectangleF(pageX, pageY, imageWidth, imageHeight);

                    // draw page
                    e.Graphics.DrawImage(grsImage, destRectangle);
                }

                // next page
                pageNumber++;

                // determine if page has more conten and print it if required
                e.HasMorePages = pageNumber < pageCount;

            }
            catch (Exception ex) {
                // HasMorePages is still false here, so an error on one page ends the job.
                Console.Out.WriteLine(ex.ToString());
            }
        }//printDoc_PrintPage


    }//ScannedDocumentPrint
}//namespace belvitor.gui.documents
