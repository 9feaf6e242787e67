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
        [DllImport("Shell32", CharSet=CharSet.Auto)]
        private static extern int ExtractIconEx(string lpszFile, int nIconIndex, IntPtr[] phIconLarge, IntPtr[] phIconSmall, int nIcons);
        internal static string GetDataFileName(string sDocFileName)
        {
            if ((sDocFileName == null) || (sDocFileName.Length == 0))
            {
                return "";
            }
            int index = sDocFileName.LastIndexOf('.');
            string str = ((index >= 0) ? sDocFileName.Substring(0, index) : sDocFileName) + ".data";
            return str;
        }

        internal static string GetTextFileName(string sDocFileName)
        {
            if ((sDocFileName == null) || (sDocFileName.Length == 0))
            {
                return "";
            }
            int index = sDocFileName.LastIndexOf('.');
            string str = ((index >= 0) ? sDocFileName.Substring(0, index) : sDocFileName) + ".text";
            return str;
        }
        [DllImport("User32.dll", CharSet=CharSet.Auto)]
        private static extern int DestroyIcon(IntPtr hIcon);
        [DllImport("kernel32.dll", SetLastError=true)]
        private static extern int GetSystemDirectory([Out] StringBuilder lpBuffer, uint uSize);


        internal static System.Drawing.Icon GetDocumentDefaultIcon(bool bLargeIcon)
        {
            if (!WinUtils.IsWindows())
            {
                return null;
            }
            StringBuilder lpBuffer = new StringBuilder(0x100);
            int num = GetSystemDirectory(lpBuffer, 0x100);
            if (num == 0)
            {
                return null;
            }
            string sIconFilePath = lpBuffer.ToString().Substring(0, num) + Path.DirectorySeparatorChar + @"shell32.dll";
            int iIconNum = 0;
            System.Drawing.Icon iconByFileAndNumber = GetIconByFileAndNumber(sIconFilePath, iIconNum, bLargeIcon);
            return iconByFileAndNumber;
        }

        /// <summary>
        /// Gets the document type description (in Windows).
        /// </summary>
        internal static string GetDocumentTypeDescription(string sDocFilename, bool bScannedDoc, bool bHyperlink)
        {
            if (bScannedDoc)
            {
                return LangUtils.GetResString("docDescrScanned");
            }
            if (bHyperlink)
            {
                if ((sDocFilename == null) || (sDocFilename.Length == 0))
                {
                    return LangUtils.GetResString("docDescrHyperlink");
                }
            }
            if ((sDocFilename == null) || (sDocFilename.Length == 0))
            {
                return string.Empty;
            }
            string extension = new FileInfo(sDocFilename).Extension;
            if ((extension == null) || (extension.Length == 0))
            {
                return string.Empty;
            }
            RegistryKey key = Registry.ClassesRoot.OpenSubKey(extension);
            if (key == null)
            {
                return string.Empty;
            }
            string str2 = (string)key.GetValue("");
            key.Close();
            if (str2 == null)
            {
                return string.Empty;
            }
            key = Registry.ClassesRoot.OpenSubKey(str2);
            if (key == null)
            {
                return string.Empty;
            }
            string str3 = (string)key.GetValue("");
            key.Close();
            if ((str3 == null) || (str3.Length == 0))
            {
                return string.Empty;
            }
            return str3;
        }

        internal static void ModifyDocumentData(Document document, DocPage docPage, string sDocFileName, IDocProvider docProvider, bool bGetDocText)
        {
            bool flag = false;
            if (docProvider == null)
            {
                if (bGetDocText)
                {
                    flag = true;
                    docProvider = DocProviderFactory.GetDocProviderForFile(sDocFileName);
                    if (docProvider == null)
                    {
                        throw new Exception(string.Format(LangUtils.GetResString("docNoProvider"), sDocFileName));
                    }
                }
            }
            string str = CopyFileToDocsDir(sDocFileName);
            Globals.LogMessage(FileUtils.GetFileName(sDocFileName) + " copied to temp file " + FileUtils.GetFileName(str));
            byte[] buffer;
            if (docPage == null)
            {
                docPage = DocumentDAO.GetDocPageData(document.docID, 0);
                if (docPage == null)
                {
                    buffer = File.ReadAllBytes(str);
                    docPage = DocumentDS.CreateDocData(document.docID, 0, null, sDocFileName, sDocFileName, buffer, string.Empty);
                }
            }
            string docData = null;
            if (bGetDocText)
            {
                try
                {
                    try
                    {
                        if (flag)
                        {
                            docProvider.InitApplication(str);
                        }
                        docData = docProvider.GetDocumentText(str);
                    }
                    catch (Exception exception)
                    {
                        Globals.LogError(exception);
                    }
                }
                finally
                {
                    if (flag)
                    {
                        docProvider.TermApplication();
                    }
                }
            }
            if (!document.docHyperlink)
            {
                DocumentDS.ModifyDocPage(docPage, str, document.docSubject + "." + FileUtils.GetFileExt(str), docData);
            }
            else
            {
                DocumentDS.ModifyDocPage(docPage, sDocFileName, StringUtils.StringToBytesUtf8(sDocFileName), docData);
            }
            File.Delete(str);
            TableUtils.SetUserTimestamp(document, "docModified", "docModifiedBy", Globals.loggedUserID);
            BaseDAO.SaveData(document);
        }

        internal static DocumentCategory GetDocCategoryFromFilename(string sFileName, DocumentCategory defDocCategory)
        {
            if ((sFileName == null) || (sFileName.Length == 0))
            {
                return defDocCategory;
            }
            string fileExt = FileUtils.GetFileExt(sFileName).ToLower();
            ArrayList validDocCategories = CacheDAO.GetValidDocCategories();
            foreach (DocumentCategory category2 in validDocCategories)
            {
                List<string> fileExtensions = category2.GetFileExtensions();
                if (fileExtensions.Contains(fileExt))
                {
                    return category2;
                }
            }
            return defDocCategory;
        }

        internal static string CopyFileToDocsDir(string sFileName)
        {
            string path = sFileName;
            string str2 = DateTime.Now.Ticks.ToString() + "." + FileUtils.GetFileExt(sFileName);
            string destFileName = Globals.GetAppDocsDir() + Path.DirectorySeparatorChar + str2;
            if (System.IO.File.Exists(destFileName))
            {
                FileAttributes attributes = File.GetAttributes(destFileName);
                File.SetAttributes(destFileName, attributes & (~FileAttributes.ReadOnly));
                System.IO.File.Delete(destFileName);
            }
            System.IO.File.Copy(path, destFileName, true);
            return destFileName;
        }

        internal static string CopyEmptyFileToDocsDir(string sIntFileName)
        {
            string str = "belvitor.gui.emptydocs." + sIntFileName;
            byte[] resourceBytes = ResUtils.GetResourceBytes(str);
            if (resourceBytes == null)
            {
                return null;
            }
            string str2 = DateTime.Now.Ticks.ToString() + "." + FileUtils.GetFileExt(sIntFileName);
            string destFileName = Globals.GetAppDocsDir() + Path.DirectorySeparatorChar + str2;
            if (System.IO.File.Exists(destFileName))
            {
                FileAttributes attributes = File.GetAttributes(destFileName);
                File.SetAttributes(destFileName, attributes & (~FileAttributes.ReadOnly));
                System.IO.File.Delete(destFileName);
            }
            System.IO.File.WriteAllBytes(destFileName, resourceBytes);
            return destFileName;
        }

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
            bool flag = (dataSrc != null) ? !dataSrc.IsDataEditable() : false;
            long? docCheckedOutBy = document.docCheckedOutBy;
            long num = docCheckedOutBy.HasValue ? document.docCheckedOutBy.Value : 0L;
            if (!flag)
            {
                DateTime? docCheckedOut = document.docCheckedOut;
                if (docCheckedOut.HasValue && num != Globals.loggedUserID)
                {
                    string caption = LangUtils.GetResString("docCheckedOut");
                    string userName = CacheDAO.GetUserName(document.docCheckedOutBy);
                    caption = string.Format(caption, document.docSubject, userName, document.docCheckedOut);
                    if (!Globals.ShowQuestion(caption))
                    {
                        flag = true;
                    }
                }
            }
            DateTime? docArchived = document.docArchived;
            if (docArchived.HasValue)
            {
                string str2 = LangUtils.GetResString("docArchived");
                string str3 = CacheDAO.GetUserName(document.docArchivedBy);
                str2 = string.Format(str2, document.docSubject, str3, document.docArchived);
                if (!Globals.ShowQuestion(str2))
                {
                    return;
                }
                document.docRequested = new DateTime?(DateTime.Now);
                document.docRequestedBy = new long?(Globals.loggedUserID);
                TableUtils.SetUserTimestamp(document, "docModified", "docModifiedBy", Globals.loggedUserID);
                BaseDAO.SaveData(document);
                str2 = string.Empty;
                if (Permissions.IsControlArchivationUser())
                {
                    str2 = LangUtils.GetResString("docRestoreAndTryAgain");
                }
                else
                {
                    str2 = LangUtils.GetResString("docRestoreAskAdmin");
                }
                Globals.ShowMessage(str2);
                if (!Permissions.IsControlArchivationUser())
                {
                    return;
                }
                long docArchiveID = (document.documentArchive != null) ? document.documentArchive.darID : 0L;
                RestoreDialog dialog = new RestoreDialog(docArchiveID);
                dialog.ShowDialog();
                document = (Document) BaseDAO.GetDataByID(typeof(Document), document.docID);
                if (!document.docRestored.HasValue)
                {
                    return;
                }
            }
            try
            {
                Hashtable userData = null;
                if (!flag && ((dataSrc != null) && bPopulate))
                {
                    userData = DocumentDS.GetDocumentDataHash(document, dataSrc, true);
                }
                else
                {
                    userData = new Hashtable();
                }
                if (!flag)
                {
                    document.docCheckedOut = new DateTime?(DateTime.Now);
                    document.docCheckedOutBy = new long?(Globals.loggedUserID);
                    BaseDAO.SaveData(document);
                }
                if (document.docScanned)
                {
                    if (!flag)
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
                        DocPage page = DocumentDAO.GetDocPageData(document.docID, 0);
                        if ((page == null) || (page.dpgPageData == null))
                        {
                            throw new Exception(LangUtils.GetResString("docNoPages"));
                        }
                        string sIntFileName = StringUtils.BytesToStringUtf8(page.dpgPageData);
                        bool bCheckedOutHere = !flag;
                        flag = (flag || !FileUtils.IsLocalLink(sIntFileName)) || !System.IO.File.Exists(sIntFileName);
                        if (!flag)
                        {
                            flag = flag || (GetDocShellOpenerApp(sIntFileName) == null);
                        }
                        if (flag)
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
                string sDocFilename = CopyFileBytesToDocsDir(docPage.dpgPageData, !string.IsNullOrEmpty(docPage.dpgExternalName) ? docPage.dpgExternalName : docPage.dpgPageName);
                if (flag)
                {
                    FileAttributes attributes = File.GetAttributes(sDocFilename);
                    File.SetAttributes(sDocFilename, attributes | FileAttributes.ReadOnly);
                }
                IDocProvider provider2 = DocProviderFactory.GetDocProviderForFile(sDocFilename);
                if (provider2 == null)
                {
                    throw new Exception(string.Format(LangUtils.GetResString("docNoProvider"), sDocFilename));
                }
                if (!(flag || !bPopulate))
                {
                    try
                    {
                        provider2.InitApplication(sDocFilename);
                        provider2.PopulateDocumentData(sDocFilename, userData);
                        ModifyDocumentData(document, docPage, sDocFilename, provider2, true);
                    }
                    finally
                    {
                        provider2.TermApplication();
                    }
                }
                if (bOpenDoc)
                {
                    if (!flag)
                    {
                        flag = flag || (GetDocShellOpenerApp(sDocFilename) == null);
                        if (flag)
                        {
                            ClearDocumentCheckOut(document);
                        }
                    }
                    if (flag)
                    {
                        WinUtils.RunShellProcess(sDocFilename, null);
                    }
                    else
                    {
                        ArrayList docPages = null;
                        if (document.docHasPagesHistory)
                        {
                            docPages = new ArrayList();
                            docPages.Add(docPage);
                        }
                        provider2.OpenDocument(sDocFilename, document, docPages, dataSrc, thisObj);
                    }
                }
                else
                {
                    if (!flag)
                    {
                        ClearDocumentCheckOut(document);
                    }
                    File.SetAttributes(sDocFilename, File.GetAttributes(sDocFilename) & (~FileAttributes.ReadOnly));
                    File.Delete(sDocFilename);
                }
            }
            catch (Exception)
            {
                if (!flag)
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
            document.docCheckedOut = null;
            document.docCheckedOutBy = null;
            BaseDAO.SaveData(document);
        }

        /// <summary>
        /// Gets the document icon.
        /// </summary>
        internal static System.Drawing.Icon GetDocumentIcon(string sDocFilename, bool bLargeIcon, bool bScannedDoc, bool bHyperlink)
        {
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
            string str2 = (string) key.GetValue("");
            key.Close();
            if (str2 == null)
            {
                return null;
            }
            key = Registry.ClassesRoot.OpenSubKey(str2);
            if (key == null)
            {
                return null;
            }
            RegistryKey key2 = key.OpenSubKey("DefaultIcon");
            key.Close();
            if (key2 == null)
            {
                return null;
            }
            string str3 = (string) key2.GetValue("");
            key2.Close();
            if ((str3 == null) || (str3.Length == 0))
            {
                return null;
            }
            if (str3 == "\"%1\"")
            {
                str3 = sDocFilename;
            }
            string[] strArray = str3.Split(",".ToCharArray());
            string sIconFilePath = strArray[0];
            int iIconNum = (strArray.Length > 1) ? int.Parse(strArray[1]) : 0;
            System.Drawing.Icon iconByFileAndNumber = GetIconByFileAndNumber(sIconFilePath, iIconNum, bLargeIcon);
            return iconByFileAndNumber;
        }

        /// <summary>
        /// Gets the document open application.
        /// </summary>
        internal static string GetDocShellOpenerApp(string sDocFileName)
        {
            if ((sDocFileName == null) || (sDocFileName.Length == 0))
            {
                return null;
            }
            string extension = new FileInfo(sDocFileName).Extension;
            if ((extension == null) || (extension.Length == 0))
            {
                return null;
            }
            if (!WinUtils.IsWindows())
            {
                foreach (string sDir in (Environment.GetEnvironmentVariable("PATH") ?? "").Split(Path.PathSeparator))
                    if (sDir.Length > 0 && System.IO.File.Exists(Path.Combine(sDir, "xdg-open")))
                        return Path.Combine(sDir, "xdg-open");
                return null;
            }
            RegistryKey key = Registry.ClassesRoot.OpenSubKey(extension);
            if (key == null)
            {
                return null;
            }
            string str2 = (string) key.GetValue("");
            key.Close();
            if (str2 == null)
            {
                return null;
            }
            key = Registry.ClassesRoot.OpenSubKey(str2);
            if (key == null)
            {
                return null;
            }
            RegistryKey key2 = key.OpenSubKey(@"Shell\Open\Command");
            key.Close();
            if (key2 == null)
            {
                return null;
            }
            string str3 = (string) key2.GetValue("");
            key2.Close();
            if (str3 != null)
            {
                int index = str3.IndexOf(" /");
                if (index >= 0)
                {
                    str3 = str3.Substring(0, index);
                }
                index = str3.IndexOf(" -");
                if (index >= 0)
                {
                    str3 = str3.Substring(0, index);
                }
                index = str3.IndexOf(" \"%");
                if (index >= 0)
                {
                    str3 = str3.Substring(0, index);
                }
                if (str3.IndexOf('%') > 0)
                {
                    str3 = ExpandEnvironmentString(str3);
                }
                index = str3.IndexOf(" %");
                if (index >= 0)
                {
                    str3 = str3.Substring(0, index);
                }
                if (str3.Trim().ToLower().StartsWith("rundll32"))
                {
                    index = str3.IndexOf(' ');
                    if (index >= 0)
                    {
                        str3 = str3.Substring(index + 1);
                    }
                    index = str3.IndexOf(',');
                    if (index >= 0)
                    {
                        str3 = str3.Substring(0, index);
                    }
                }
                str3 = str3.Trim();
                if ((str3.Length > 1) && (str3[0] == '"'))
                {
                    int num2 = str3.IndexOf('"', 1);
                    if (num2 > 0)
                    {
                        str3 = str3.Substring(1, num2 - 1);
                    }
                }
            }
            return str3;
        }

        /// <summary>
        /// Gets the icon by file and number.
        /// </summary>
        private static System.Drawing.Icon GetIconByFileAndNumber(string sIconFilePath, int iIconNum, bool bLargeIcon)
        {
            if ((sIconFilePath == null) || (sIconFilePath.Length == 0))
            {
                return null;
            }
            if (sIconFilePath.IndexOf('%') > 0)
            {
                sIconFilePath = ExpandEnvironmentString(sIconFilePath);
            }
            IntPtr[] numArray = new IntPtr[1];
            IntPtr[] phIconSmall = new IntPtr[1];
            int num = ExtractIconEx(sIconFilePath, iIconNum, numArray, phIconSmall, numArray.Length);
            if (num == 0)
            {
                return null;
            }
            IntPtr hIcon = bLargeIcon ? numArray[0] : phIconSmall[0];
            if (hIcon == IntPtr.Zero)
            {
                return null;
            }
            System.Drawing.Icon icon = (System.Drawing.Icon) System.Drawing.Icon.FromHandle(hIcon).Clone();
            for (int i = 0; i < numArray.Length; i++)
            {
                if (numArray[i] != IntPtr.Zero)
                {
                    DestroyIcon(numArray[i]);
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
            string str = Environment.ExpandEnvironmentVariables(path);
            return str;
        }
    }
}
