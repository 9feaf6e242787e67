/*
 * Declares the two archive operations: adding files that match a mask to a zip, and extracting a
 * zip; each reports its outcome as a bool.
 */
#region ICSharpCode
using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.Checksums;
#endregion

namespace TortaliaSoftware.SharpZipWrapper
{
    #region Interface of zip class
    /// <summary>
    /// Interface for my zip class
    /// </summary>
    internal interface IZip
    {
        bool AddFilesToZip(string zipFilename, string sourceFolder, string fileMask, bool recursive, string password);
        bool ExtractFilesFromZip(string zipFilename, string destFolder, string password);
    }
    #endregion
}
