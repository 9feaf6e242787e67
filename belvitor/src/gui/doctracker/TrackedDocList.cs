using System;
using System.Collections;


namespace belvitor.gui.doctracker 
{

    /// <summary>
    /// A singleton class that represents a java-style synchronized list of files
    /// that will be tracked by the DocTracker system... there will be only one instance of this class.
    /// </summary>
    internal class TrackedDocList
    {
        /// <summary>
        /// Returns the hashtable of tracked doc files.
        /// </summary>
        internal static Hashtable TrackedDocFiles
        {
            get
            {
                // Returns the live table, not a copy, and takes no lock. Reads or writes made
                // through it are not serialized with the locked members below.
                return _htTrackedDocFiles;
            }
        }

        /// <summary>
        /// Gets the list of tracked docs (lock interface).
        /// </summary>
        /// <returns>List of DocFileData of all of the doc files being tracked</returns>
        internal static ArrayList GetTrackedDocList()
        {
            ArrayList list;

            lock (TrackedDocList.listLock)
            {
                // Copies the values while holding the lock, so the caller can iterate without it.
                // Later adds or removes don't show up in the returned list.
                list = new ArrayList(_htTrackedDocFiles.Values);
            }

            return list;
        }

        /// <summary>
        /// Adds a new DocFileData object to the list (lock interface).
        /// </summary>
        /// <param name="data">A DocFileData object containing the data to add</param>
        internal static void AddDocFileData(DocFileData data)
        {	
            lock(listLock)
            {
                // Entries are keyed by file name, so adding a second entry with the same name
                // replaces the first instead of duplicating it. A null fileName makes Hashtable
                // throw.
                _htTrackedDocFiles[data.fileName] = data;
            }
        }

        /// <summary>
        /// Adds a new DocFileData object to the list based on the provided
        /// file system file and the Document object from the database (lock interface).
        /// </summary>
        /// <param name="sFileName">Name of file (without path)</param>
        /// <param name="document">document object from db</param>
        /// <param name="alDocPages">the list of pages to show</param>
        /// <param name="dataSrc">the dataSrc calling this</param>
        /// <returns>A DocFileData object of the document on the list</returns>
        internal static DocFileData AddDocFileData(string sFileName, belvitor.db.model.Document document, 
            ArrayList alDocPages, belvitor.gui.ds.IBaseDS dataSrc)
        {
            // The DocFileData is built outside the lock. Only the insert into the table is locked.
            DocFileData docFileData = new DocFileData(sFileName, document, alDocPages, dataSrc);

            AddDocFileData(docFileData);

            return docFileData;
        }


        /// <summary>
        /// Removes the DocFileData object with the given file name from the tracked document list (lock interface).
        /// </summary>
        /// <param name="sFileName">The file name of the DocFileData object to be removed</param>
        internal static bool RemoveDocFileData(string sFileName)
        {				

            lock (TrackedDocList.listLock)
            {
                // The check and the removal happen under one lock, so the result can't be changed
                // by another locked call in between. Hashtable.Remove ignores a missing key, so
                // the check exists only to report false.
                if (!_htTrackedDocFiles.Contains(sFileName))
                    return false;

                _htTrackedDocFiles.Remove(sFileName);

                return true;
            }
        }

        /// <summary>
        /// Removes a given DocFileData object from the tracked document list. (lock interface)
        /// </summary>
        /// <param name="data">The DocFileData object to be removed</param>
        internal static bool RemoveDocFileData(DocFileData data)
        {
            return RemoveDocFileData(data.fileName);
        }

        /// <summary>
        /// Clears the tracker from monitoring all documents (lock interface).
        /// </summary>
        internal static void ClearTrackerList()
        {
            // Drops every entry at once. Lists already returned by GetTrackedDocList keep their
            // items.
            lock (TrackedDocList.listLock)
            {
                _htTrackedDocFiles.Clear();
            }
        }

        /// <summary>
        /// Check if the list of tracked doc files is empty or not
        /// </summary>
        /// <returns>true if empty false otherwise</returns>
        internal static bool IsTrackedListEmpty()
        {
            bool bIsListEmpty;
            lock (TrackedDocList.listLock)
            {
                bIsListEmpty = (_htTrackedDocFiles.Count == 0);
            }
            return bIsListEmpty;
        }

        /// <summary>
        /// Check if at least one doc in the list of tracked doc files that 
        /// has not been deleted
        /// </summary>
        /// <returns>true if such a doc exists, false otherwise</returns>
        internal static bool IsUndeletedDocsInList()
        {
            IList copyOfData;
            lock (TrackedDocList.listLock)
            {
                copyOfData = new ArrayList(_htTrackedDocFiles.Values);
	            foreach (DocFileData data in copyOfData)
                {
                    // Returns on the first file not marked deleted. An empty table gives false.
                    if (!data.FileDeleted)
                    {
                        return true;
                    }
                }
            }

            return false;
        }


        /// <summary>
        /// Private static singleton-pattern field.
        /// A Hashtable of all of the files that are being tracked, keyed by file name.
        /// </summary>
        private static Hashtable _htTrackedDocFiles = new Hashtable();

        /// <summary>
        /// Object to lock on for collection concurrency
        /// </summary>
        private static Object listLock = new Object();
	

    }
}
