/*
 * Writes a set of documents and their pages into a zip archive in a chosen directory, and later
 * reads them back into the database. ArchiveDocs builds a temporary tree under the system temp
 * path, optionally encrypting each file with the archive password, and then zips it. The tree has
 * one random-named folder per document, holding a header file with the document's ID, and inside
 * it one random-named folder per page, holding a header, a raw-data file and a text file.
 * RestoreDocs unzips the archive into a new temp folder, matches documents by the ID in each
 * header and overwrites the page records it finds. Settings are stored as Base64 key/value lines,
 * and a saved password is encrypted under the logged-in user's password. Calls must come in order:
 * GetSettingsPanel before ArchiveDocs, ArchiveDocs before GetSettings, and clearTmpData afterwards
 * to remove the temp tree named by mainTmpDir.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;

using NHibernate.Util;

using belvitor.db.dao;
using belvitor.db.model;
using belvitor.gui.tools;
using belvitor.restore.tools;

namespace belvitor.gui.archproviders.providers
{
    internal class ArchProviderDirectory : IArchProvider
    {
        /// <summary>
        /// Created by GetSettingsPanel and read by ArchiveDocs, so it stays null until a panel has
        /// been requested.
        /// </summary>
        private ArchDirectorySettingsPanel pnl;
        /// <summary>
        /// Full path of the temp folder made by the latest archive or restore; clearTmpData deletes
        /// it.
        /// </summary>
        private String mainTmpDir;
        /// <summary>
        /// Settings taken from the panel by ArchiveDocs; GetSettings serializes them and throws
        /// while this is still null.
        /// </summary>
        private Hashtable htSettings;

        public ArchProviderDirectory()
            : base()
        {
        }

        public String GetProviderName()
        {
            return LangUtils.GetResString("archProviderDirectoryName");             
        }

        /// <summary>
        /// Returns a new, empty list on every call.
        /// </summary>
        public ArrayList GetArchivesList()
        {
            return new ArrayList();
        }
    
        /// <summary>
        /// Creates a fresh panel on each call, replacing the one ArchiveDocs will read; sArchName
        /// is not used.
        /// </summary>
        public Control GetSettingsPanel(String sArchName)
        {            
            pnl = new ArchDirectorySettingsPanel();            
            return pnl;
        }

        public void ArchiveDocs(String sArchName, IList alDocs)
        {           
            pnl.isOK();

            // Kept in the field so a later GetSettings call can turn these same settings into the
            // stored string.
            htSettings = pnl.GetSettings();                                    

            StringBuilder sb = new StringBuilder();
            String directory = (String) htSettings[ArchProviderDirectoryConstants.DIRECTORY];
            // Path is directory + separator + name, with the zip extension added only when
            // missing, e.g. directory C:\arch with name "may" gives C:\arch\may.zip, and "may.zip"
            // is left as is.
            sb.Append(directory).Append(Path.DirectorySeparatorChar).Append(sArchName);
            if (!sArchName.EndsWith(ArchProviderDirectoryConstants.ARCHIVE_EXTENSION))
            {
                sb.Append(ArchProviderDirectoryConstants.ARCHIVE_EXTENSION);
            }

            String archiveFile = sb.ToString();
            
            // An existing file is replaced only if the user chooses OK; any other choice throws
            // before any temp data is written.
            if(File.Exists(archiveFile))
            {
                DialogResult choice = MessageBox.Show(LangUtils.GetResString("overwrite_archive"), "BelviTor",MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                if (choice != DialogResult.OK) {
                    throw new Exception(LangUtils.GetResString("archiv_canceled"));   
                }
            }
            
            // The temp tree stays on disk after zipping; clearTmpData is what removes it.
            String workingDir = createDocStructure(alDocs, htSettings);            
            ZipUtils.compressDir(workingDir, archiveFile, ArchProviderDirectoryConstants.FILES_MASK, "");  
            
        }

        /// <summary>
        /// Every written byte array goes through CryptoUtils.Encrypt with the settings password
        /// when encryption is on. Returns the root path, which is also kept in mainTmpDir.
        /// </summary>
        private String createDocStructure(IList alDocs, Hashtable htSettings)
        {
            int pagesNumber = 0;
            byte[] content = null;
            FileStream fs = null;

            String contentDir, pageDir;
            StringBuilder sb = new StringBuilder();

            String tempDir = Path.GetTempPath();
            mainTmpDir = Path.GetRandomFileName();

            String password = (String) htSettings[ArchProviderDirectoryConstants.PASSWORD];
            // Only the exact string "True" (bool.TrueString) turns encryption on; the key must be
            // present, because Equals is called on the value.
            bool bEncrypted = ((String) htSettings[ArchProviderDirectoryConstants.ENCRYPTED]).Equals(bool.TrueString);


            // GetTempPath already ends with a separator, so the random name is appended directly.
            sb.Append(tempDir).Append(mainTmpDir);
            mainTmpDir = sb.ToString();
            
            foreach (Document doc in alDocs)
            {
                // One builder is cleared and reused for every path and for the header text, so
                // each string must be taken right after it is built.
                sb.Remove(0, sb.Length);
                sb.Append(mainTmpDir).Append(Path.DirectorySeparatorChar).Append(Path.GetRandomFileName());
                contentDir = sb.ToString();
                Directory.CreateDirectory(contentDir);

                sb.Remove(0, sb.Length);
                sb.Append(contentDir).Append(Path.DirectorySeparatorChar).Append(ArchProviderDirectoryConstants.DOCUMENT_HEADER);
                try
                {
                    // The header holds the document ID as UTF-8 decimal text; restore finds
                    // documents by parsing it back.
                    fs = File.Create(sb.ToString());
                    content = bEncrypted ? CryptoUtils.Encrypt(Encoding.UTF8.GetBytes(Convert.ToString(doc.docID)), password) : Encoding.UTF8.GetBytes(Convert.ToString(doc.docID));
                    fs.Write(content, 0, content.Length);
                }
                finally
                {
                    if (fs != null)
                    {
                        fs.Close();
                        fs = null;
                    }
                }
                
                // Pages are fetched by index 0 to count-1; a document with zero pages gets only
                // its header folder.
                pagesNumber = DocumentDAO.GetDocPagesNumber(doc.docID);
                for (int i = 0; i < pagesNumber; i++)
                {
                    belvitor.db.repo.DocPage page = DocumentDAO.GetDocPageData(doc.docID, i);

                    sb.Remove(0, sb.Length);
                    sb.Append(contentDir).Append(Path.DirectorySeparatorChar).Append(Path.GetRandomFileName());
                    pageDir = sb.ToString();
                    Directory.CreateDirectory(pageDir);

                    sb.Remove(0, sb.Length);
                    sb.Append(pageDir).Append(Path.DirectorySeparatorChar).Append(ArchProviderDirectoryConstants.PAGE_HEADER);
                    try
                    {
                        fs = File.Create(sb.ToString());
                        sb.Remove(0, sb.Length);
                        // Header lines are page ID, document ID and page name, joined by
                        // Environment.NewLine; restore reads the tokens back in this order.
                        sb.Append(page.dpgID).Append(Environment.NewLine).Append(page.dpgDocID).Append(Environment.NewLine).Append(page.dpgPageName);
                        String data = sb.ToString();
                        content = bEncrypted ? CryptoUtils.Encrypt(Encoding.UTF8.GetBytes(data), password) : Encoding.UTF8.GetBytes(data);
                        fs.Write(content, 0, content.Length);
                    }
                    finally
                    {
                        if (fs != null)
                        {
                            fs.Close();
                            fs = null;
                        }
                    }

                    sb.Remove(0, sb.Length);
                    sb.Append(pageDir).Append(Path.DirectorySeparatorChar).Append(ArchProviderDirectoryConstants.PAGE_RAW_DATA);
                    try
                    {
                        fs = File.Create(sb.ToString());
                        // With null image data the file is still created but left empty, so on
                        // restore it exists rather than being missing.
                        if (page.dpgPageData != null)
                        {
                            content = bEncrypted ? CryptoUtils.Encrypt(page.dpgPageData, password) : page.dpgPageData;
                            fs.Write(content, 0, content.Length);
                        }
                    }
                    finally
                    {
                        if (fs != null)
                        {
                            fs.Close();
                            fs = null;
                        }
                    }

                    sb.Remove(0, sb.Length);
                    sb.Append(pageDir).Append(Path.DirectorySeparatorChar).Append(ArchProviderDirectoryConstants.PAGE_TEXT_DATA);
                    try
                    {
                        fs = File.Create(sb.ToString());
                        if (page.dpgPageText != null)
                        {
                            // Text is encoded to UTF-8 before encryption, matching the
                            // decrypt-then-decode order in loadDocumentData.
                            content = Encoding.UTF8.GetBytes(page.dpgPageText);
                            if (bEncrypted)
                            {
                                content = CryptoUtils.Encrypt(content, password);
                            }
                            fs.Write(content, 0, content.Length);
                        }
                    }
                    finally
                    {
                        if (fs != null)
                        {
                            fs.Close();
                            fs = null;
                        }
                    }
                }                
            }                         

            return mainTmpDir;
        }

        /// <summary>
        /// Settings come from the string stored with the archive; when encryption is on but the
        /// stored password is empty, the user is asked for it. The archive is then unzipped into a
        /// new temp folder and each requested document is restored from it.
        /// </summary>
        public void RestoreDocs(DocumentArchive archive, IList alDocs)
        {
            bool bEncrypted = false;
            Hashtable htSettings = parseSettings(archive.darSettings);
            String password = "";
            if(((String) htSettings[ArchProviderDirectoryConstants.ENCRYPTED]).Equals(bool.TrueString))
            {
                password = (String) htSettings[ArchProviderDirectoryConstants.PASSWORD];
                bEncrypted = true;
            }
            // prepareSettingsForSaving stores an empty password unless saving was chosen, so empty
            // here means the user has to type it.
            if (bEncrypted && password.Length <= 0)
            {
                password = askPassword();
            }
            
            StringBuilder sb = new StringBuilder();
            sb.Append(htSettings[ArchProviderDirectoryConstants.DIRECTORY]).Append(Path.DirectorySeparatorChar).Append(archive.darArchiveName);
            if(! archive.darArchiveName.EndsWith(ArchProviderDirectoryConstants.ARCHIVE_EXTENSION))
            {
                sb.Append(ArchProviderDirectoryConstants.ARCHIVE_EXTENSION);
            }

            String archiveFile = sb.ToString();

            mainTmpDir = Path.GetRandomFileName();
            sb.Remove(0, sb.Length);
            sb.Append(Path.GetTempPath()).Append(mainTmpDir);
            mainTmpDir = sb.ToString();
            
            // The unzipped folder is not removed here; clearTmpData does that.
            ZipUtils.unzipArchive(archiveFile, mainTmpDir, "");
          
            foreach (Document doc in alDocs)            
            {
                loadDocumentData(mainTmpDir, password, doc, bEncrypted);
            }

        }

        /// <summary>
        /// Shows a modal dialog and returns its Password property after it closes; the dialog
        /// result is not checked.
        /// </summary>
        private String askPassword()
        {
            EnterPasswordDialog dlg = new EnterPasswordDialog();
            dlg.ShowDialog();
            return dlg.Password;
        }

        /// <summary>
        /// Every top-level folder has its DOCUMENT_HEADER read, decrypted if needed and parsed as
        /// an integer. Only the folder whose ID equals doc.docID is used, and for each of its page
        /// folders the stored page record is loaded and its name, image data and text are replaced
        /// from the files, then saved.
        /// </summary>
        private void loadDocumentData(String dir, String password, Document doc, bool bEncrypted)
        {
            StringBuilder sb = new StringBuilder();
            
            String[] subdirs = Directory.GetDirectories(dir);
                        
            foreach (String subdir in subdirs)
            {
                sb.Remove(0, sb.Length);
                sb.Append(subdir).Append(Path.DirectorySeparatorChar).Append(ArchProviderDirectoryConstants.DOCUMENT_HEADER);
                String fileName = sb.ToString();
                byte[] data = File.ReadAllBytes(fileName);
                if (bEncrypted)
                {
                    data = CryptoUtils.Decrypt(data, password);
                }
                // Each folder needs a DOCUMENT_HEADER holding an integer, or File.ReadAllBytes or
                // Convert.ToInt32 throws and the restore stops.
                int docID = Convert.ToInt32(Encoding.UTF8.GetString(data));                

                if(docID == doc.docID)
                {
                    String[] pages = Directory.GetDirectories(subdir);
                    foreach (String page in pages)
                    {
                        sb.Remove(0, sb.Length);
                        sb.Append(page).Append(Path.DirectorySeparatorChar).Append(ArchProviderDirectoryConstants.PAGE_HEADER);
                        
                        String strContent;
                        strContent = sb.ToString();
                        data = File.ReadAllBytes(strContent);
                        if (bEncrypted)
                        {
                            data = CryptoUtils.Decrypt(data, password);
                        }
                        strContent = Encoding.UTF8.GetString(data);                                                                       
                        StringTokenizer tokenizer = new StringTokenizer(strContent, Environment.NewLine, false);
                        IEnumerator iterator = tokenizer.GetEnumerator();
                        // Tokens come in the order createDocStructure wrote them: page ID,
                        // document ID, page name.
                        iterator.MoveNext(); // ID
                        strContent = (String) iterator.Current;
                        int dbID = Convert.ToInt32(strContent);
                        iterator.MoveNext(); // DOC
                        strContent = (String)iterator.Current;
                        Convert.ToInt32(strContent);
                        // Pages are found by their stored database ID, so restore only updates
                        // pages that still exist and throws for any that do not.
                        belvitor.db.repo.DocPage page2swap = (belvitor.db.repo.DocPage) RepoBaseDAO.GetDataByID(typeof(belvitor.db.repo.DocPage), dbID);
                        if (page2swap == null)
                        {
                            throw new Exception("Database error. ID = " + dbID + " does not correspondents with a valid page.");
                        }
                        iterator.MoveNext(); //page name
                        String pagename = (String) iterator.Current;
                        page2swap.dpgPageName = pagename;

                        //update page data
                        sb.Remove(0, sb.Length);
                        sb.Append(page).Append(Path.DirectorySeparatorChar).Append(ArchProviderDirectoryConstants.PAGE_RAW_DATA);
                        strContent = sb.ToString();
                        // A missing file sets the field to null, while an existing empty file
                        // yields empty data.
                        if (File.Exists(strContent))
                        {
                            data = File.ReadAllBytes(strContent);
                            if (bEncrypted)
                            {
                                data = CryptoUtils.Decrypt(data, password);
                            }
                        }
                        else { data = null; }
                        page2swap.dpgPageData = data;

                        
                        //update page text data
                        sb.Remove(0, sb.Length);
                        sb.Append(page).Append(Path.DirectorySeparatorChar).Append(ArchProviderDirectoryConstants.PAGE_TEXT_DATA);
                        strContent = sb.ToString();
                        if (File.Exists(strContent))
                        {
                            data = File.ReadAllBytes(strContent);
                            if (bEncrypted)
                            {
                                data = CryptoUtils.Decrypt(data, password);
                            }
                        }
                        else { data = null; }
                        page2swap.dpgPageText = data != null ? Encoding.UTF8.GetString(data) : null;

                        RepoBaseDAO.SaveData(page2swap);                        
                    }
                }
 
            }
        }

        /// <summary>
        /// Only when both the save-password and encrypted flags are "True" is the stored password
        /// Base64-decoded, decrypted with the logged-in user's password and written back as UTF-8
        /// text; this reverses prepareSettingsForSaving.
        /// </summary>
        private void decryptPasswordIfNeeded(Hashtable tmpSettings)
        {
            if (((String)tmpSettings[ArchProviderDirectoryConstants.SAVE_PASS]).Equals(bool.TrueString)
                && ((String)tmpSettings[ArchProviderDirectoryConstants.ENCRYPTED]).Equals(bool.TrueString))
            {
                String password = (String)tmpSettings[ArchProviderDirectoryConstants.PASSWORD];
                if (password == null || password.Length <= 0)
                {
                    throw new Exception("Internal error. Invalid password saved!");
                }
                User loggedUser = CacheDAO.GetUserByID(Globals.loggedUserID);
                byte[] decryptedPass = CryptoUtils.Decrypt(Convert.FromBase64String(password), loggedUser.usPassword);
                tmpSettings[ArchProviderDirectoryConstants.PASSWORD] = Encoding.UTF8.GetString(decryptedPass);
            }
        }

        /// <summary>
        /// sArchName is not used; the string comes from the settings gathered by the last
        /// ArchiveDocs call.
        /// </summary>
        public String GetSettings(String sArchName)
        {
            return convertSettingsToString();
        }
        
        /// <summary>
        /// Deletes the temp tree recursively; does nothing if no tree was made or it is already
        /// gone.
        /// </summary>
        public void clearTmpData()
        {
            if (mainTmpDir != null && Directory.Exists(mainTmpDir))
            {
                Directory.Delete(mainTmpDir, true);
            }
        }

        /// <summary>
        /// Each entry becomes Base64(key) + "|" + Base64(value), with entries joined by
        /// Environment.NewLine, e.g. key "directory" becomes "ZGlyZWN0b3J5". Base64 output never
        /// contains the delimiter or a newline, so parseSettings can split on them.
        /// </summary>
        private String convertSettingsToString()
        {
            if (htSettings == null) { throw new InvalidOperationException("Internal errror. ArchiveDocs function must be invoked first."); }

            // This rewrites the password inside htSettings itself, so the field holds the stored
            // form afterwards.
            prepareSettingsForSaving(htSettings);
                        
            StringBuilder sb = new StringBuilder();
            IDictionaryEnumerator dleEntries = htSettings.GetEnumerator();
            while (dleEntries.MoveNext())
            {
                DictionaryEntry entry = (DictionaryEntry) dleEntries.Current;

                byte[] buffer = Encoding.UTF8.GetBytes((String)entry.Key);
                String key = Convert.ToBase64String(buffer);

                buffer = Encoding.UTF8.GetBytes((String)entry.Value);
                String value = Convert.ToBase64String(buffer);
                if (sb.Length > 0)
                {
                    sb.Append(Environment.NewLine);
                }
                sb.Append(key).Append(ArchProviderDirectoryConstants.DELIMITER).Append(value);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Each line is split at its first delimiter and both halves are Base64-decoded as UTF-8,
        /// then a saved password is decrypted. A line without the delimiter throws, and so does a
        /// repeated key through Hashtable.Add.
        /// </summary>
        internal Hashtable parseSettings(String settings)
        {
            Hashtable tmpSettings = new Hashtable();
            StringTokenizer st_lines = new StringTokenizer(settings, Environment.NewLine, false);
            IEnumerator iterator_lines = st_lines.GetEnumerator();
            while (iterator_lines.MoveNext())
            {
                String strTokenLine = (String)iterator_lines.Current;
                int iDelimPos = strTokenLine.IndexOf(ArchProviderDirectoryConstants.DELIMITER);
                if(iDelimPos < 0)
                {
                    throw new Exception(LangUtils.GetResString("invalid_settings_format"));
                }
                String key = strTokenLine.Substring(0, iDelimPos);
                if (iDelimPos + 1 > strTokenLine.Length)
                {
                    throw new Exception(LangUtils.GetResString("invalid_settings_format"));
                }
                String value = strTokenLine.Substring(iDelimPos + 1);
                key = Encoding.UTF8.GetString(Convert.FromBase64String(key));
                value = Encoding.UTF8.GetString(Convert.FromBase64String(value));
                tmpSettings.Add(key, value);
            }
            
            decryptPasswordIfNeeded(tmpSettings);

            return tmpSettings;
        }

        /// <summary>
        /// The password is kept, encrypted with the logged-in user's password, only when both the
        /// save-password and encrypted flags are "True"; otherwise it is blanked, so an unsaved
        /// password never reaches the stored string.
        /// </summary>
        private void prepareSettingsForSaving(Hashtable htSettings)
        {
            User loggedUser = CacheDAO.GetUserByID(Globals.loggedUserID);
            String password = (String) htSettings[ArchProviderDirectoryConstants.PASSWORD];
            if (((String)htSettings[ArchProviderDirectoryConstants.SAVE_PASS]).Equals(bool.TrueString)
                && ((String)htSettings[ArchProviderDirectoryConstants.ENCRYPTED]).Equals(bool.TrueString))
            {
                String encryptedStrPass = CryptoUtils.Encrypt(password, loggedUser.usPassword);
                htSettings[ArchProviderDirectoryConstants.PASSWORD] = encryptedStrPass;
            }
            else
            {
                htSettings[ArchProviderDirectoryConstants.PASSWORD] = "";
            }
        }
    }

    
}
