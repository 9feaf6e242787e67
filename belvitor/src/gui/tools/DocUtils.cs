/*
 * Moves stored document content between the database and files in the application docs directory,
 * and reads HKEY_CLASSES_ROOT to find a file extension's description, icon and opener program.
 * OpenDocument is the main path. It checks the archive and check-out state and records a check-out
 * by the logged user. It then writes page 0's bytes to a file and may let a doc provider fill in
 * user data, saving the result back through ModifyDocumentData. Finally it hands the file to the
 * provider or to the shell. The check-out fields on the Document are the shared state, and
 * ClearDocumentCheckOut releases them on failure and on most paths that end without an editing
 * session.
 */
namespace belvitor.gui.tools
{
    using FileHelpers;
    using belvitor.db.dao;
    using belvitor.db.model;
    using belvitor.db.repo;
    using belvitor.gui.backuprestore;
    using belvitor.gui.documents;
    using belvitor.gui.ds.docs;
    using belvitor.gui.docproviders;
    using belvitor.gui.main;
    using belvitor.gui.security;
    using Microsoft.Win32;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Text;
    using System.Windows.Forms;

    internal class DocUtils
    {
        /// <summary>
        /// Win32 call used by GetIconByFileAndNumber: fills one large and one small icon handle
        /// taken from the given file at the given index. Every handle it returns must later be
        /// freed with DestroyIcon.
        /// </summary>
        [DllImport("Shell32", CharSet=CharSet.Auto)]
        private static extern int ExtractIconEx(string lpszFile, int nIconIndex, IntPtr[] phIconLarge, IntPtr[] phIconSmall, int nIcons);
        /// <summary>
        /// Swaps the text after the last dot for ".data", e.g. "report.doc" becomes "report.data".
        /// A name without a dot just gets ".data" appended, and null or empty input returns "".
        /// </summary>
        internal static string GetDataFileName(string sDocFileName)
        {
            if ((sDocFileName == null) || (sDocFileName.Length == 0))
            {
                return "";
            }
            int index = sDocFileName.LastIndexOf('.');
            return ((index >= 0) ? sDocFileName.Substring(0, index) : sDocFileName) + ".data";
        }

        /// <summary>
        /// Same rule as GetDataFileName but with ".text", e.g. "report.doc" becomes "report.text".
        /// </summary>
        internal static string GetTextFileName(string sDocFileName)
        {
            if ((sDocFileName == null) || (sDocFileName.Length == 0))
            {
                return "";
            }
            int index = sDocFileName.LastIndexOf('.');
            return ((index >= 0) ? sDocFileName.Substring(0, index) : sDocFileName) + ".text";
        }
        /// <summary>
        /// Frees an icon handle returned by ExtractIconEx.
        /// </summary>
        [DllImport("User32.dll", CharSet=CharSet.Auto)]
        private static extern int DestroyIcon(IntPtr hIcon);
        /// <summary>
        /// Writes the Windows system directory into the buffer and returns its length in
        /// characters, or 0 on failure.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError=true)]
        private static extern int GetSystemDirectory([Out] StringBuilder lpBuffer, uint uSize);


        /// <summary>
        /// Returns icon index 0 of shell32.dll from the system directory, as a large or small icon.
        /// It returns null on non-Windows systems or when the system directory cannot be read.
        /// </summary>
        internal static System.Drawing.Icon GetDocumentDefaultIcon(bool bLargeIcon)
        {
            if (!WinUtils.IsWindows())
            {
                return null;
            }
            StringBuilder lpBuffer = new StringBuilder(0x100);
            // The buffer holds 0x100 (256) characters and the same size is passed in. A result of
            // 0 means the call failed.
            int iLength = GetSystemDirectory(lpBuffer, 0x100);
            if (iLength == 0)
            {
                return null;
            }
            // The path is cut to the returned length so that only the characters the call wrote
            // are used.
            string sIconFilePath = lpBuffer.ToString().Substring(0, iLength) + Path.DirectorySeparatorChar + @"shell32.dll";
            int iIconNum = 0;
            return GetIconByFileAndNumber(sIconFilePath, iIconNum, bLargeIcon);
        }

        /// <summary>
        /// Gets the document type description (in Windows).
        /// </summary>
        internal static string GetDocumentTypeDescription(string sDocFilename, bool bScannedDoc, bool bHyperlink)
        {
            // A scanned flag wins over both the hyperlink flag and the file name.
            if (bScannedDoc)
            {
                return LangUtils.GetResString("docDescrScanned");
            }
            if (bHyperlink)
            {
                // A hyperlink with no file name gets the fixed hyperlink text. A hyperlink that
                // has a file name falls through to the registry lookup like a regular file.
                if ((sDocFilename == null) || (sDocFilename.Length == 0))
                {
                    return LangUtils.GetResString("docDescrHyperlink");
                }
            }
            if ((sDocFilename == null) || (sDocFilename.Length == 0))
            {
                return string.Empty;
            }
            // FileInfo.Extension keeps the dot, e.g. ".pdf", which is the form used for the key
            // name under HKEY_CLASSES_ROOT.
            string extension = new FileInfo(sDocFilename).Extension;
            if ((extension == null) || (extension.Length == 0))
            {
                return string.Empty;
            }
            // Two-step lookup: the default value of HKCR\.ext names a file type key, and the
            // default value of that key is the description. Any missing key or value yields an
            // empty string.
            RegistryKey key = Registry.ClassesRoot.OpenSubKey(extension);
            if (key == null)
            {
                return string.Empty;
            }
            string sFileType = (string)key.GetValue("");
            key.Close();
            if (sFileType == null)
            {
                return string.Empty;
            }
            key = Registry.ClassesRoot.OpenSubKey(sFileType);
            if (key == null)
            {
                return string.Empty;
            }
            string sDescription = (string)key.GetValue("");
            key.Close();
            if ((sDescription == null) || (sDescription.Length == 0))
            {
                return string.Empty;
            }
            return sDescription;
        }

        /// <summary>
        /// Writes a file's content, and optionally its extracted text, into a document page, then
        /// stamps and saves the document. A provider passed in by the caller is used as is, without
        /// InitApplication or TermApplication, so the caller owns its lifetime. OpenDocument
        /// follows this rule by initializing the provider before it calls here. When no provider is
        /// given and text is wanted, one is created for the file and shut down here. With
        /// bGetDocText false no provider is needed and the page text stays null.
        /// </summary>
        internal static void ModifyDocumentData(Document document, DocPage docPage, string sDocFileName, IDocProvider docProvider, bool bGetDocText)
        {
            bool bOwnProvider = false;
            if (docProvider == null)
            {
                if (bGetDocText)
                {
                    bOwnProvider = true;
                    docProvider = DocProviderFactory.GetDocProviderForFile(sDocFileName);
                    if (docProvider == null)
                    {
                        throw new Exception(string.Format(LangUtils.GetResString("docNoProvider"), sDocFileName));
                    }
                }
            }
            // All further work uses a tick-named copy in the docs directory, which is deleted once
            // the page has been modified.
            string sTempFileName = CopyFileToDocsDir(sDocFileName);
            Globals.LogMessage(FileUtils.GetFileName(sDocFileName) + " copied to temp file " + FileUtils.GetFileName(sTempFileName));
            byte[] buffer;
            // With no page given, page 0 is loaded. If the document has no page 0 yet, a new page
            // record is built from the copy's bytes.
            if (docPage == null)
            {
                docPage = DocumentDAO.GetDocPageData(document.docID, 0);
                if (docPage == null)
                {
                    buffer = File.ReadAllBytes(sTempFileName);
                    docPage = DocumentDS.CreateDocData(document.docID, 0, null, sDocFileName, sDocFileName, buffer, string.Empty);
                }
            }
            string docData = null;
            if (bGetDocText)
            {
                // Text extraction errors are logged and swallowed, so the page is still saved,
                // only without text. The finally block shuts down a provider created here even
                // when extraction fails.
                try
                {
                    try
                    {
                        if (bOwnProvider)
                        {
                            docProvider.InitApplication(sTempFileName);
                        }
                        docData = docProvider.GetDocumentText(sTempFileName);
                    }
                    catch (Exception exception)
                    {
                        Globals.LogError(exception);
                    }
                }
                finally
                {
                    if (bOwnProvider)
                    {
                        docProvider.TermApplication();
                    }
                }
            }
            // A regular document gets the copy's content under the name docSubject plus the copy's
            // extension, e.g. subject "Offer" and copy "6381.doc" give "Offer.doc". A hyperlink
            // instead stores the UTF-8 bytes of the link path, which OpenDocument later decodes
            // from page 0's dpgPageData.
            if (!document.docHyperlink)
            {
                DocumentDS.ModifyDocPage(docPage, sTempFileName, document.docSubject + "." + FileUtils.GetFileExt(sTempFileName), docData);
            }
            else
            {
                DocumentDS.ModifyDocPage(docPage, sDocFileName, StringUtils.StringToBytesUtf8(sDocFileName), docData);
            }
            File.Delete(sTempFileName);
            // The modified timestamp and user are set before the single save, so they are written
            // together with the document.
            TableUtils.SetUserTimestamp(document, "docModified", "docModifiedBy", Globals.loggedUserID);
            BaseDAO.SaveData(document);
        }

        /// <summary>
        /// Returns the first category in the cached list of valid categories whose extension list
        /// holds the file's lower-cased extension. It returns the given default for an empty name
        /// or when no category matches.
        /// </summary>
        internal static DocumentCategory GetDocCategoryFromFilename(string sFileName, DocumentCategory defDocCategory)
        {
            if ((sFileName == null) || (sFileName.Length == 0))
            {
                return defDocCategory;
            }
            string fileExt = FileUtils.GetFileExt(sFileName).ToLower();
            ArrayList validDocCategories = CacheDAO.GetValidDocCategories();
            foreach (DocumentCategory docCategory in validDocCategories)
            {
                List<string> fileExtensions = docCategory.GetFileExtensions();
                if (fileExtensions.Contains(fileExt))
                {
                    return docCategory;
                }
            }
            return defDocCategory;
        }

        /// <summary>
        /// Copies the file into the docs directory under the current tick count plus the original
        /// extension and returns the full path.
        /// </summary>
        internal static string CopyFileToDocsDir(string sFileName)
        {
            string sTempName = DateTime.Now.Ticks.ToString() + "." + FileUtils.GetFileExt(sFileName);
            string destFileName = Globals.GetAppDocsDir() + Path.DirectorySeparatorChar + sTempName;
            // If a file with that name already exists, its ReadOnly flag is cleared before it is
            // deleted, because File.Delete fails on read-only files. OpenDocument sets that flag
            // on copies opened read-only.
            if (System.IO.File.Exists(destFileName))
            {
                FileAttributes attributes = File.GetAttributes(destFileName);
                File.SetAttributes(destFileName, attributes & (~FileAttributes.ReadOnly));
                System.IO.File.Delete(destFileName);
            }
            System.IO.File.Copy(sFileName, destFileName, true);
            return destFileName;
        }

        /// <summary>
        /// Writes the embedded resource "belvitor.gui.emptydocs." plus the given name to a
        /// tick-named file in the docs directory. It returns null if there is no such resource.
        /// </summary>
        internal static string CopyEmptyFileToDocsDir(string sIntFileName)
        {
            string sResName = "belvitor.gui.emptydocs." + sIntFileName;
            byte[] resourceBytes = ResUtils.GetResourceBytes(sResName);
            if (resourceBytes == null)
            {
                return null;
            }
            string sTempName = DateTime.Now.Ticks.ToString() + "." + FileUtils.GetFileExt(sIntFileName);
            string destFileName = Globals.GetAppDocsDir() + Path.DirectorySeparatorChar + sTempName;
            if (System.IO.File.Exists(destFileName))
            {
                FileAttributes attributes = File.GetAttributes(destFileName);
                File.SetAttributes(destFileName, attributes & (~FileAttributes.ReadOnly));
                System.IO.File.Delete(destFileName);
            }
            System.IO.File.WriteAllBytes(destFileName, resourceBytes);
            return destFileName;
        }

        /// <summary>
        /// Unlike the tick-named copies, the file here keeps the document's own name, passed
        /// through FileUtils.GetProperFileName. Opening the same document again therefore replaces
        /// the earlier copy, after its ReadOnly flag is cleared. Null data throws. Any failure logs
        /// the name and rethrows.
        /// </summary>
        internal static string CopyFileBytesToDocsDir(byte[] btDocPages, string sDocFileName)
        {
            try
            {
                if (btDocPages == null)
                {
                    throw new Exception("No document data!");
                }
                string filename = Globals.GetAppDocsDir() + Path.DirectorySeparatorChar + FileUtils.GetProperFileName(sDocFileName);
                if (System.IO.File.Exists(filename))
                {
                    FileAttributes attributes = File.GetAttributes(filename);
                    File.SetAttributes(filename, attributes & (~FileAttributes.ReadOnly));
                    System.IO.File.Delete(filename);
                }
                // Closing the writer also closes the stream beneath it, so the file is complete
                // before the path is returned.
                FileStream output = new FileStream(filename, FileMode.Create);
                BinaryWriter writer = new BinaryWriter(output);
                writer.Write(btDocPages);
                writer.Close();
                output.Close();
                return filename;
            }
            catch (Exception)
            {
                Globals.LogMessage("Error creating file: " + sDocFileName);
                throw;
            }
        }

        /// <summary>
        /// Opens the document file.
        /// </summary>
        internal static void OpenDocument(Document document, belvitor.gui.ds.BaseDS dataSrc, Control thisObj, bool bPopulate, bool bOpenDoc)
        {
            if (document == null)
            {
                return;
            }
            // The document is read-only when the data source reports it is not editable. With no
            // data source it starts out editable.
            bool bReadOnly = (dataSrc != null) ? !dataSrc.IsDataEditable() : false;
            long lCheckedOutBy = document.docCheckedOutBy.HasValue ? document.docCheckedOutBy.Value : 0L;
            if (!bReadOnly)
            {
                // When someone else holds the check-out, the user is asked. Declining makes this a
                // read-only open. Accepting keeps the document editable, and the check-out is
                // taken over further down.
                if (document.docCheckedOut.HasValue && lCheckedOutBy != Globals.loggedUserID)
                {
                    string sQuestion = LangUtils.GetResString("docCheckedOut");
                    string sUserName = CacheDAO.GetUserName(document.docCheckedOutBy);
                    sQuestion = string.Format(sQuestion, document.docSubject, sUserName, document.docCheckedOut);
                    if (!Globals.ShowQuestion(sQuestion))
                    {
                        bReadOnly = true;
                    }
                }
            }
            // For an archived document the user must confirm. The request is then recorded and
            // saved, and a message is shown. Only users allowed to control archiving go on to the
            // restore dialog, and the rest stop here.
            if (document.docArchived.HasValue)
            {
                string sMessage = LangUtils.GetResString("docArchived");
                string sArchivedBy = CacheDAO.GetUserName(document.docArchivedBy);
                sMessage = string.Format(sMessage, document.docSubject, sArchivedBy, document.docArchived);
                if (!Globals.ShowQuestion(sMessage))
                {
                    return;
                }
                document.docRequested = DateTime.Now;
                document.docRequestedBy = Globals.loggedUserID;
                TableUtils.SetUserTimestamp(document, "docModified", "docModifiedBy", Globals.loggedUserID);
                BaseDAO.SaveData(document);
                sMessage = string.Empty;
                if (Permissions.IsControlArchivationUser())
                {
                    sMessage = LangUtils.GetResString("docRestoreAndTryAgain");
                }
                else
                {
                    sMessage = LangUtils.GetResString("docRestoreAskAdmin");
                }
                Globals.ShowMessage(sMessage);
                if (!Permissions.IsControlArchivationUser())
                {
                    return;
                }
                // An id of 0 is passed when the document has no archive record.
                long docArchiveID = (document.documentArchive != null) ? document.documentArchive.darID : 0L;
                RestoreDialog dialog = new RestoreDialog(docArchiveID);
                dialog.ShowDialog();
                // The document is reloaded so the restore result is seen. Opening continues only
                // when docRestored is set.
                document = (Document) BaseDAO.GetDataByID(typeof(Document), document.docID);
                if (!document.docRestored.HasValue)
                {
                    return;
                }
            }
            try
            {
                Hashtable userData = null;
                // User data for filling the document is gathered only when it is editable, has a
                // data source and population was requested. Otherwise an empty table is used.
                if (!bReadOnly && ((dataSrc != null) && bPopulate))
                {
                    userData = DocumentDS.GetDocumentDataHash(document, dataSrc, true);
                }
                else
                {
                    userData = new Hashtable();
                }
                // The check-out is saved before any file work, so the catch block below can
                // release it if a later step throws.
                if (!bReadOnly)
                {
                    document.docCheckedOut = DateTime.Now;
                    document.docCheckedOutBy = Globals.loggedUserID;
                    BaseDAO.SaveData(document);
                }
                // A scanned document keeps no check-out, because it has no external file to edit.
                // An existing child window for the same document id is reused before a new frame
                // is created.
                if (document.docScanned)
                {
                    if (!bReadOnly)
                    {
                        ClearDocumentCheckOut(document);
                    }
                    if (bOpenDoc)
                    {
                        Form childForm = Globals.mainForm.GetChildForm(ObjTypes.DOC_SCANNED, document.docID);
                        if (childForm == null)
                        {
                            childForm = new ScannedDocumentFrame(document, userData, dataSrc);
                        }
                        childForm.MdiParent = Globals.mainForm;
                        childForm.Show();
                        childForm.BringToFront();
                        Globals.LogMessage("Activated " + childForm.GetType().Name + ", title: " + childForm.Text);
                    }
                    return;
                }
                if (document.docHyperlink)
                {
                    if (bOpenDoc)
                    {
                        // A hyperlink's target path is stored as UTF-8 text in page 0's data.
                        DocPage page = DocumentDAO.GetDocPageData(document.docID, 0);
                        if ((page == null) || (page.dpgPageData == null))
                        {
                            throw new Exception(LangUtils.GetResString("docNoPages"));
                        }
                        string sIntFileName = StringUtils.BytesToStringUtf8(page.dpgPageData);
                        bool bCheckedOutHere = !bReadOnly;
                        // A hyperlink is forced read-only when its target is not a local link,
                        // does not exist, or has no registered opener. The check-out taken above
                        // is then released and the target goes to the shell. Otherwise the
                        // provider opens the target itself and the check-out stays.
                        bReadOnly = (bReadOnly || !FileUtils.IsLocalLink(sIntFileName)) || !System.IO.File.Exists(sIntFileName);
                        if (!bReadOnly)
                        {
                            bReadOnly = bReadOnly || (GetDocShellOpenerApp(sIntFileName) == null);
                        }
                        if (bReadOnly)
                        {
                            if (bCheckedOutHere)
                            {
                                ClearDocumentCheckOut(document);
                            }
                            WinUtils.RunShellProcess(sIntFileName, null);
                        }
                        else
                        {
                            IDocProvider docProviderForFile = DocProviderFactory.GetDocProviderForFile(sIntFileName);
                            if (docProviderForFile == null)
                            {
                                throw new Exception(string.Format(LangUtils.GetResString("docNoProvider"), sIntFileName));
                            }
                            docProviderForFile.OpenDocument(sIntFileName, document, null, dataSrc, thisObj);
                        }
                    }
                    return;
                }
                DocPage docPage = DocumentDAO.GetDocPageData(document.docID, 0);
                if ((docPage == null) || (docPage.dpgPageData == null))
                {
                    throw new Exception(LangUtils.GetResString("docNoPages"));
                }
                // The copy is named after the page's external name when there is one, and
                // otherwise after the page name.
                string sDocFilename = CopyFileBytesToDocsDir(docPage.dpgPageData, !string.IsNullOrEmpty(docPage.dpgExternalName) ? docPage.dpgExternalName : docPage.dpgPageName);
                if (bReadOnly)
                {
                    FileAttributes attributes = File.GetAttributes(sDocFilename);
                    File.SetAttributes(sDocFilename, attributes | FileAttributes.ReadOnly);
                }
                IDocProvider docProvider = DocProviderFactory.GetDocProviderForFile(sDocFilename);
                if (docProvider == null)
                {
                    throw new Exception(string.Format(LangUtils.GetResString("docNoProvider"), sDocFilename));
                }
                // Same as editable and bPopulate: the provider fills the user data into the file.
                // ModifyDocumentData then saves the filled file and its text back into the same
                // page, using this already started provider. TermApplication runs even when either
                // step fails.
                if (!(bReadOnly || !bPopulate))
                {
                    try
                    {
                        docProvider.InitApplication(sDocFilename);
                        docProvider.PopulateDocumentData(sDocFilename, userData);
                        ModifyDocumentData(document, docPage, sDocFilename, docProvider, true);
                    }
                    finally
                    {
                        docProvider.TermApplication();
                    }
                }
                if (bOpenDoc)
                {
                    // An editable document whose extension has no opener is downgraded to
                    // read-only, and its check-out is released.
                    if (!bReadOnly)
                    {
                        bReadOnly = bReadOnly || (GetDocShellOpenerApp(sDocFilename) == null);
                        if (bReadOnly)
                        {
                            ClearDocumentCheckOut(document);
                        }
                    }
                    if (bReadOnly)
                    {
                        WinUtils.RunShellProcess(sDocFilename, null);
                    }
                    else
                    {
                        // The provider gets the current page as a list only when the document
                        // keeps page history, and null otherwise.
                        ArrayList docPages = null;
                        if (document.docHasPagesHistory)
                        {
                            docPages = new ArrayList();
                            docPages.Add(docPage);
                        }
                        docProvider.OpenDocument(sDocFilename, document, docPages, dataSrc, thisObj);
                    }
                }
                else
                {
                    // When nothing is to be opened, the check-out is released and the copy
                    // removed. The ReadOnly flag is cleared first so the delete can succeed.
                    if (!bReadOnly)
                    {
                        ClearDocumentCheckOut(document);
                    }
                    File.SetAttributes(sDocFilename, File.GetAttributes(sDocFilename) & (~FileAttributes.ReadOnly));
                    File.Delete(sDocFilename);
                }
            }
            catch (Exception)
            {
                // On any failure during an editable open the check-out is released before the
                // exception is passed on.
                if (!bReadOnly)
                {
                    ClearDocumentCheckOut(document);
                }
                throw;
            }
        }

        /// <summary>
        /// Clears the document check-out.
        /// </summary>
        internal static void ClearDocumentCheckOut(Document document)
        {
            // Both check-out fields are cleared and saved at once, so other users see the document
            // as free.
            document.docCheckedOut = null;
            document.docCheckedOutBy = null;
            BaseDAO.SaveData(document);
        }

        /// <summary>
        /// Gets the document icon.
        /// </summary>
        internal static System.Drawing.Icon GetDocumentIcon(string sDocFilename, bool bLargeIcon, bool bScannedDoc, bool bHyperlink)
        {
            // Scanned and hyperlink documents use fixed embedded images. All other documents are
            // looked up in the registry by extension.
            if (bScannedDoc)
            {
                return ResUtils.GetResourceBitmapAsIcon(@"belvitor.gui.images.icons.documents.scanneddoc1.gif");
            }
            if (bHyperlink)
            {
                return ResUtils.GetResourceBitmapAsIcon(@"belvitor.gui.images.icons.documents.linkeddoc2.gif");
            }
            if ((sDocFilename == null) || (sDocFilename.Length == 0))
            {
                return null;
            }
            string extension = new FileInfo(sDocFilename).Extension;
            if ((extension == null) || (extension.Length == 0))
            {
                return null;
            }
            RegistryKey key = Registry.ClassesRoot.OpenSubKey(extension);
            if (key == null)
            {
                return null;
            }
            string sFileType = (string) key.GetValue("");
            key.Close();
            if (sFileType == null)
            {
                return null;
            }
            key = Registry.ClassesRoot.OpenSubKey(sFileType);
            if (key == null)
            {
                return null;
            }
            // The DefaultIcon key under the file type key holds a spec such as "path,index".
            RegistryKey keyIcon = key.OpenSubKey("DefaultIcon");
            key.Close();
            if (keyIcon == null)
            {
                return null;
            }
            string sIconSpec = (string) keyIcon.GetValue("");
            keyIcon.Close();
            if ((sIconSpec == null) || (sIconSpec.Length == 0))
            {
                return null;
            }
            // The spec "\"%1\"" means the icon comes from the document file itself, so the
            // document path takes its place.
            if (sIconSpec == "\"%1\"")
            {
                sIconSpec = sDocFilename;
            }
            // E.g. "C:\apps\viewer.exe,2" gives path "C:\apps\viewer.exe" and index 2. Without a
            // comma the index is 0, and a non-numeric index makes int.Parse throw.
            string[] asIconSpec = sIconSpec.Split(",".ToCharArray());
            string sIconFilePath = asIconSpec[0];
            int iIconNum = (asIconSpec.Length > 1) ? int.Parse(asIconSpec[1]) : 0;
            return GetIconByFileAndNumber(sIconFilePath, iIconNum, bLargeIcon);
        }

        /// <summary>
        /// Gets the document open application.
        /// </summary>
        internal static string GetDocShellOpenerApp(string sDocFileName)
        {
            // Returns the program that opens files of this extension, or null when none is found.
            // OpenDocument treats null as meaning the file cannot be edited.
            if ((sDocFileName == null) || (sDocFileName.Length == 0))
            {
                return null;
            }
            string extension = new FileInfo(sDocFileName).Extension;
            if ((extension == null) || (extension.Length == 0))
            {
                return null;
            }
            // Off Windows the extension is not looked up. The full path of the first xdg-open
            // found on PATH is returned, or null.
            if (!WinUtils.IsWindows())
            {
                foreach (string sDir in (Environment.GetEnvironmentVariable("PATH") ?? "").Split(Path.PathSeparator))
                    if (sDir.Length > 0 && System.IO.File.Exists(Path.Combine(sDir, "xdg-open")))
                        return Path.Combine(sDir, "xdg-open");
                return null;
            }
            // HKCR\.ext names the file type, and that type's Shell\Open\Command default value
            // holds the open command line.
            RegistryKey key = Registry.ClassesRoot.OpenSubKey(extension);
            if (key == null)
            {
                return null;
            }
            string sFileType = (string) key.GetValue("");
            key.Close();
            if (sFileType == null)
            {
                return null;
            }
            key = Registry.ClassesRoot.OpenSubKey(sFileType);
            if (key == null)
            {
                return null;
            }
            RegistryKey keyCommand = key.OpenSubKey(@"Shell\Open\Command");
            key.Close();
            if (keyCommand == null)
            {
                return null;
            }
            string sCommand = (string) keyCommand.GetValue("");
            keyCommand.Close();
            // Cuts arguments away step by step. E.g. "\"C:\apps\ed.exe\" /n \"%1\"" is cut at " /"
            // to "\"C:\apps\ed.exe\"", and the quote step then leaves "C:\apps\ed.exe". A missing
            // command value is returned as null.
            if (sCommand != null)
            {
                int index = sCommand.IndexOf(" /");
                if (index >= 0)
                {
                    sCommand = sCommand.Substring(0, index);
                }
                index = sCommand.IndexOf(" -");
                if (index >= 0)
                {
                    sCommand = sCommand.Substring(0, index);
                }
                // The quoted placeholder is cut away before environment variables are expanded.
                index = sCommand.IndexOf(" \"%");
                if (index >= 0)
                {
                    sCommand = sCommand.Substring(0, index);
                }
                if (sCommand.IndexOf('%') > 0)
                {
                    sCommand = ExpandEnvironmentString(sCommand);
                }
                index = sCommand.IndexOf(" %");
                if (index >= 0)
                {
                    sCommand = sCommand.Substring(0, index);
                }
                // For rundll32 commands the DLL path is returned instead. E.g. "rundll32.exe
                // C:\x\view.dll,Show %1" loses " %1" at the earlier step, then the text after the
                // first space gives "C:\x\view.dll,Show", and cutting at the comma gives
                // "C:\x\view.dll".
                if (sCommand.Trim().ToLower().StartsWith("rundll32"))
                {
                    index = sCommand.IndexOf(' ');
                    if (index >= 0)
                    {
                        sCommand = sCommand.Substring(index + 1);
                    }
                    index = sCommand.IndexOf(',');
                    if (index >= 0)
                    {
                        sCommand = sCommand.Substring(0, index);
                    }
                }
                sCommand = sCommand.Trim();
                // A leading quote is taken to wrap the path, so the text up to the next quote is
                // returned.
                if ((sCommand.Length > 1) && (sCommand[0] == '"'))
                {
                    int iQuote = sCommand.IndexOf('"', 1);
                    if (iQuote > 0)
                    {
                        sCommand = sCommand.Substring(1, iQuote - 1);
                    }
                }
            }
            return sCommand;
        }

        /// <summary>
        /// Gets the icon by file and number.
        /// </summary>
        private static System.Drawing.Icon GetIconByFileAndNumber(string sIconFilePath, int iIconNum, bool bLargeIcon)
        {
            // Expands environment variables in the path, then extracts one large and one small
            // icon at the given index and returns the one asked for. It returns null when no icon
            // is extracted or the chosen handle is empty.
            if ((sIconFilePath == null) || (sIconFilePath.Length == 0))
            {
                return null;
            }
            if (sIconFilePath.IndexOf('%') > 0)
            {
                sIconFilePath = ExpandEnvironmentString(sIconFilePath);
            }
            IntPtr[] phIconLarge = new IntPtr[1];
            IntPtr[] phIconSmall = new IntPtr[1];
            int iIcons = ExtractIconEx(sIconFilePath, iIconNum, phIconLarge, phIconSmall, phIconLarge.Length);
            if (iIcons == 0)
            {
                return null;
            }
            IntPtr hIcon = bLargeIcon ? phIconLarge[0] : phIconSmall[0];
            if (hIcon == IntPtr.Zero)
            {
                return null;
            }
            // The icon is cloned so the returned Icon no longer relies on the native handles,
            // which are all destroyed below.
            System.Drawing.Icon icon = (System.Drawing.Icon) System.Drawing.Icon.FromHandle(hIcon).Clone();
            for (int i = 0; i < phIconLarge.Length; i++)
            {
                if (phIconLarge[i] != IntPtr.Zero)
                {
                    DestroyIcon(phIconLarge[i]);
                }
                if (phIconSmall[i] != IntPtr.Zero)
                {
                    DestroyIcon(phIconSmall[i]);
                }
            }
            return icon;
        }

        /// <summary>
        /// Expands the environment variables in the given path.
        /// </summary>
        private static string ExpandEnvironmentString(string path)
        {
            // Unknown variable names, such as the %1 placeholder, are left as written.
            return Environment.ExpandEnvironmentVariables(path);
        }
    }
}
