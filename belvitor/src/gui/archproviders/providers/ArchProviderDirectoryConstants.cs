/*
 * Holds the setting keys, the archive extension, and the file names inside each archived document
 * and page folder.
 */
using System;

namespace belvitor.gui.archproviders.providers
{
    class ArchProviderDirectoryConstants
    {
        internal const String DIRECTORY = "directory";
        internal const String PASSWORD = "password";
        internal const String ARCHIVE_EXTENSION = ".zip";
        internal const String FILES_MASK = "*.*";
        internal const String ENCRYPTED = "encrypted";
        internal const String SAVE_PASS = "save_password";
        /// <summary>
        /// Separates the Base64 key from the Base64 value on each stored settings line.
        /// </summary>
        internal const String DELIMITER = "|";
        internal const String DOCUMENT_HEADER = "DOCUMENT_HEADER";
        internal const String PAGE_HEADER = "PAGE_HEADER";
        internal const String PAGE_RAW_DATA = "PAGE_RAW_DATA";
        internal const String PAGE_TEXT_DATA = "PAGE_TEXT_DATA";
    }
}
