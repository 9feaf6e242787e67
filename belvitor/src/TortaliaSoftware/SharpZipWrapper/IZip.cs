/*
 * Zip contract: add mask-matched files from a folder, optionally recursing, or extract an archive,
 * each with a password and a success result.
 */
namespace TortaliaSoftware.SharpZipWrapper
{
	internal interface IZip
	{
		bool AddFilesToZip(string zipFilename, string sourceFolder, string fileMask, bool recursive, string password);
		bool ExtractFilesFromZip(string zipFilename, string destFolder, string password);
	}
}
