using System.IO;
using TortaliaSoftware.SharpZipWrapper;
using System.Windows.Forms;

namespace belvitor.restore.tools
{
	/// <summary>
	/// <b>BelviTor Database Restore utility</b>Zip archive utilities
	/// </summary>
	internal class ZipUtils
	{
		#region Public API methods

		/// <summary>
		/// Add specified directory to the ZIP archive (if archive doesn't exist it'll be created)
		/// </summary>
		/// <param name="dirName"> directory</param>
		/// <param name="sArchName"> archive</param>
		/// <param name="sFilesMask"> file masks (semi-colon separated)</param>
		/// <param name="sPassword"> password</param>
		internal static void compressDir(string dirName, string sArchName, string sFilesMask, string sPassword)
		{
			FileInfo fiArchive = new FileInfo(sArchName);
			// FileInfo.Delete does nothing when the file is missing, so the archive is always
			// rebuilt from scratch rather than appended to.
			fiArchive.Delete();

			ZipHelper zh = new ZipHelper();
			// Subfolders are always included here.
			zh.AddFilesToZip(sArchName, dirName, sFilesMask, true, sPassword);
		} // compressDir


		/// <summary>
		/// Unzip archive contents
		/// </summary>
		/// <param name="strZipFile">archive</param>
		/// <param name="strDestDir">where to extract</param>
		/// <param name="strPassword">password</param>
		internal static void unzipArchive(string strZipFile, string strDestDir, string strPassword)
		{
			ZipHelper zh = new ZipHelper();
			// The result returned by ExtractFilesFromZip is not passed back to the caller.
			zh.ExtractFilesFromZip(strZipFile, strDestDir, strPassword);
		} // unzipArchive

		#endregion Public API methods

		/// <summary>
		/// Create archive
		/// </summary>
		/// <param name="zipFilename"></param>
		/// <param name="sourceFolder"></param>
		/// <param name="recursive"></param>
		/// <param name="password"></param>
		/// <param name="fileMask"></param>
		internal static void AddFilesToZip(
			string zipFilename, string sourceFolder, string fileMask,
			bool recursive, string password)
		{
			ZipHelper zh = new ZipHelper();
			// Unlike compressDir, an existing archive is not deleted first.
			zh.AddFilesToZip(zipFilename, sourceFolder, fileMask, recursive, password);
		} // AddFilesToZip
	}
}
