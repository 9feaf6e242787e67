/*
 * Packs the files picked by ';'-separated wildcard masks into a zip, and unpacks a zip into a
 * folder. Both directions stream through a 32 KB buffer using SharpZipLib's ZipOutputStream and
 * ZipInputStream. The two methods share no state: each opens and disposes its own streams, and
 * each either returns true or throws.
 */
using System;
using System.Collections.Generic;
using System.IO;

using ICSharpCode.SharpZipLib.Zip;

namespace TortaliaSoftware.SharpZipWrapper
{
	/// <summary>
	/// Zip helper on SharpZipLib: adds files matching wildcard masks to a zip and extracts a zip
	/// (ZipCrypto password when one is given). Errors are thrown.
	/// </summary>
	internal class ZipHelper : IZip
	{
		#region IZip
		/// <summary>
		/// Zip the files of sourceFolder matching fileMask (wildcards, ';'-separated) into zipFilename
		/// (entry names relative to sourceFolder)
		/// </summary>
		public bool AddFilesToZip(string zipFilename, string sourceFolder, string fileMask, bool recursive, string password)
		{
			// The root ends in exactly one separator so that Substring(sRoot.Length) yields the
			// path relative to it; for example, C:\data\ and C:\data\a\b.txt give a\b.txt.
			string sRoot = Path.GetFullPath(sourceFolder).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
			SearchOption option = recursive ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly;

			List<string> alFiles = new List<string>();
			// A null or blank mask means "*"; empty pieces, such as the one after a trailing ';',
			// are skipped.
			foreach (string sMask in (fileMask == null || fileMask.Trim().Length == 0 ? "*" : fileMask).Split(';'))
			{
				if (sMask.Trim().Length == 0) continue;
				foreach (string sFile in Directory.GetFiles(sRoot, sMask.Trim(), option))
				{
					// Overlapping masks like "*.txt;a*" can return the same file twice; it is
					// added only once.
					if (!alFiles.Contains(sFile)) alFiles.Add(sFile);
				}
			}
			// An ordinal sort fixes the entry order regardless of mask order or culture.
			alFiles.Sort(StringComparer.Ordinal);

			using (ZipOutputStream zos = new ZipOutputStream(File.Create(zipFilename)))
			{
				zos.SetLevel(9);
				if (password != null && password.Length > 0)
				{
					zos.Password = password;
				}
				byte[] buffer = new byte[32768];
				foreach (string sFile in alFiles)
				{
					FileInfo fi = new FileInfo(sFile);
					// CleanName turns the relative path into zip form, with forward slashes.
					ZipEntry entry = new ZipEntry(ZipEntry.CleanName(sFile.Substring(sRoot.Length)));
					entry.DateTime = fi.LastWriteTime;
					entry.Size = fi.Length;
					zos.PutNextEntry(entry);
					using (FileStream fs = File.OpenRead(sFile))
					{
						int n;
						while ((n = fs.Read(buffer, 0, buffer.Length)) > 0)
						{
							zos.Write(buffer, 0, n);
						}
					}
					zos.CloseEntry();
				}
				zos.Finish();
			}
			return true;
		}

		/// <summary>
		/// Extract every entry of zipFilename into destFolder (folders recreated)
		/// </summary>
		public bool ExtractFilesFromZip(string zipFilename, string destFolder, string password)
		{
			Directory.CreateDirectory(destFolder);
			string sRoot = Path.GetFullPath(destFolder).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
			using (ZipInputStream zis = new ZipInputStream(File.OpenRead(zipFilename)))
			{
				if (password != null && password.Length > 0)
				{
					zis.Password = password;
				}
				byte[] buffer = new byte[32768];
				ZipEntry entry;
				while ((entry = zis.GetNextEntry()) != null)
				{
					string sPath = Path.GetFullPath(Path.Combine(sRoot, entry.Name.Replace('/', Path.DirectorySeparatorChar)));
					// Entries whose resolved path leaves the destination, such as "../x", are
					// skipped without error, so nothing is written outside destFolder.
					if (!sPath.StartsWith(sRoot, StringComparison.Ordinal)) continue;
					if (entry.IsDirectory)
					{
						Directory.CreateDirectory(sPath);
						continue;
					}
					// A file entry may come without its own directory entry, so the parent folder
					// is created for each file; File.Create overwrites any file already there.
					Directory.CreateDirectory(Path.GetDirectoryName(sPath));
					using (FileStream fs = File.Create(sPath))
					{
						int n;
						while ((n = zis.Read(buffer, 0, buffer.Length)) > 0)
						{
							fs.Write(buffer, 0, n);
						}
					}
				}
			}
			return true;
		}
		#endregion
	}
}
