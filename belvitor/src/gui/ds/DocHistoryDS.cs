/*
 * Keeps version history for documents. CreateDocHistory saves a snapshot labeled with the version
 * before the document's current one and, when the document tracks page history, a copy of each
 * given page linked to that snapshot's ID. GetDocumentHistory reads the stored snapshots back,
 * works out when each one became valid, and appends an unsaved entry for the current version. The
 * remaining methods delete history, or clear page copies when page history is switched off.
 */
namespace belvitor.gui.ds
{
    using System;
    using System.Collections;
    using belvitor.db.repo;
    using belvitor.db.model;
    using belvitor.db.dao;
    using belvitor.gui.tools;

    internal class DocHistoryDS
    {
        // Creates History record of Document
        internal static DocumentHistory CreateDocHistory(Document doc, ArrayList alDocPages)
        {
            if (doc == null || doc.docID == 0) return null;

            DocumentHistory docHist = new DocumentHistory();
            docHist.dhDocID = doc.docID;
            // The snapshot is labeled one version below the document's current number; for
            // example, a document at version 3 produces a history record for version 2.
            docHist.dhVersion = doc.docVersion - 1;
            docHist.dhSubject = doc.docSubject;
            // The record's validity ends at the document's last modification time, and the user of
            // that modification is stored as the one who made the change.
            docHist.dhValidTill = doc.docModified;
            docHist.dhChangedBy = doc.docModifiedBy;
            docHist.dhValid = true;
            docHist.dhAdded = DateTime.Now;		
			docHist.dhAddedBy = Globals.loggedUserID;

           // Saved before the pages, because CreatePageHistory links each page copy through dhID
           // and returns null while that ID is 0.
           BaseDAO.SaveData(docHist);

           // Creates pages history
           if (doc.docHasPagesHistory && alDocPages != null)
           {
                foreach (DocPage docPage in alDocPages)
                {
                    CreatePageHistory(docHist, docPage);
                }
            }           
            return docHist;
        }

        // Creates History of Document Page
        internal static DocPageHistory CreatePageHistory(DocumentHistory docHist, DocPage docPage)
        {
            // Returns null without saving when the parent history record has no ID yet or the page
            // is unsaved, so no page copy is written without both links.
            if (docHist == null || docHist.dhID == 0 || docPage == null || docPage.dpgID == 0) return null;
            
            DocPageHistory docPageHist = new DocPageHistory();
            
            docPageHist.dphDhID = docHist.dhID;
            docPageHist.dphDpgID  = docPage.dpgID;
            docPageHist.dphPageNo = docPage.dpgPageNo;
            docPageHist.dphPageName = docPage.dpgPageName;
            docPageHist.dphExternalName = docPage.dpgExternalName;
            // Page data, text and settings are copied as well, so the record holds the full page
            // content at that point.
            docPageHist.dphPageData = docPage.dpgPageData;
            docPageHist.dphPageText = docPage.dpgPageText;
            docPageHist.dphSettings = docPage.dpgSettings;
            docPageHist.dphValid = true;
		    docPageHist.dphAdded = DateTime.Now;
            docPageHist.dphAddedBy = Globals.loggedUserID;

            RepoBaseDAO.SaveData(docPageHist);

            return docPageHist;
        }
        
        // Gets History of Document - combines data from database and not-yet saved data
        internal static ArrayList GetDocumentHistory(Document doc)
        {
            // An invalid or unsaved document gives an empty list, not null.
            if (doc == null || doc.docID == 0) return new ArrayList();

            ArrayList alHistory = DocHistoryDAO.GetDocHistory(doc.docID);

            // Start values for the chain: the first stored record is valid from the document's
            // creation time and user.
            DateTime? validFrom = doc.docAdded;
            long? validatedBy = doc.docAddedBy;

            foreach (DocumentHistory dh in alHistory)
            {
                // Each record starts where the one before it in the list ended. For example, with
                // v1 ending at T1 by U1 and v2 ending at T2 by U2, v1 starts at docAdded, v2
                // starts at T1 by U1, and the current entry starts at T2 by U2.
                dh.dhValidFrom = validFrom;
                dh.dhValidatedBy = validatedBy;
                validFrom = dh.dhValidTill;
                validatedBy = dh.dhChangedBy;
            }

            // Add virtual valid record
            DocumentHistory dhv = new DocumentHistory();
            
            dhv.dhDocID = doc.docID;
            dhv.dhVersion = doc.docVersion;
            dhv.dhSubject = doc.docSubject;
            dhv.dhValidFrom = validFrom;
            dhv.dhValidatedBy = validatedBy;

            dhv.dhValid = true;
            dhv.dhAdded = DateTime.Now;
		    dhv.dhAddedBy = Globals.loggedUserID;

            // Appended last, so the current version always ends the returned list.
            alHistory.Add(dhv);

            return alHistory;
        }

        internal static void DeleteDocumentHistory(Document doc)
        {
            if (doc == null || doc.docID == 0) return;

            DocHistoryDAO.DeleteDocHistory(doc.docID, doc.docHasPagesHistory);
        }

        internal static void ClearDocumentPagesHistory(Document doc)
        {
            // Only documents that currently track page history have page copies to remove; the
            // document history records themselves are kept.
            if (doc == null || doc.docID == 0 || doc.docHasPagesHistory == false) return;
            
            ArrayList alDocHistory = DocHistoryDAO.GetDocHistory(doc.docID);

            foreach (DocumentHistory dh in alDocHistory)
            {
                DocHistoryDAO.DeleteDocPagesHistory(dh.dhID);
            }
        }

        internal static bool SetDocumentHasPagesHistory(Document doc, bool bHasPagesHistory)
        {
            if (doc == null || doc.docID == 0) return false;

            // Returns false when nothing changes, so callers can tell whether the document was
            // saved.
            if (doc.docHasPagesHistory == bHasPagesHistory) return false;

            // Page copies are removed before the flag is cleared, because
            // ClearDocumentPagesHistory returns early once docHasPagesHistory is false.
            if (bHasPagesHistory == false) 
            {
                ClearDocumentPagesHistory(doc);
            }

            doc.docHasPagesHistory = bHasPagesHistory;
            // The switch counts as a modification of the document, so its timestamp and user are
            // updated before saving.
            doc.docModified = DateTime.Now;
            doc.docModifiedBy = Globals.loggedUserID;

            BaseDAO.SaveData(doc);

            return true;
        }
    }
}
