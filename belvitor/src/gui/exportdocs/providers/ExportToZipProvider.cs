/*
 * Exports document files into a single zip archive one folder at a time, using SharpZipLib.
 * StartExporting stores the settings table and deletes any archive already at the configured path.
 * Each ExportDocuments call then writes a temporary archive with the new files under the folder
 * path, followed by the older entries they did not replace, and copies it over the target.
 * FinishExporting blanks the file name and password in the table. Settings travel in a Hashtable
 * under the keys exportToZipFile and exportToZipPass. StartExporting must run first, because
 * ExportDocuments reads the table it stores.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using ICSharpCode.SharpZipLib;
using ICSharpCode.SharpZipLib.Checksum;
using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.Zip.Compression;

using belvitor.db.model;
using belvitor.gui.exportdocs;
using belvitor.gui.tools;

namespace belvitor.gui.exportdocs.providers
{
	/// <summary>
	/// Summary description for ExportToZipProvider.
	/// </summary>
	class ExportToZipProvider : IExportDocsProvider
	{
		/// <summary>
		/// Settings table given to StartExporting, read by ExportDocuments and blanked by
		/// FinishExporting.
		/// </summary>
		private Hashtable hmSettings;

		public string GetProviderName()
		{
			return LangUtils.GetResString("docsExportZipName");
		}

		public string GetProviderShortName()
		{
			return "zipfile";
		}

		public void SetDefaultSettings(Hashtable hmSettings, object oCaller)
		{
			// The default target is My Documents\<caller text>.zip, or archive.zip when there is
			// no caller.
			hmSettings["exportToZipFile"] = Globals.GetUserMyDocumentsDir() + Path.DirectorySeparatorChar + (oCaller != null ? oCaller.ToString() : "archive") + ".zip";
		}

		public UserControl GetSettingsPanel(Hashtable hmSettings)
		{
			return new ExportToZipSettingsPanel(this, hmSettings);
		}

		public bool StartExporting(Form frmCaller, Hashtable hmSettings)
		{
			this.hmSettings = hmSettings;
			// a new archive: the folders exported one after another are added to it
			string sZipFile = (string)hmSettings["exportToZipFile"];
			// Deleting the old file here means the first exported folder starts a new archive
			// instead of merging into old content.
			if (sZipFile != null && sZipFile.Length > 0 && File.Exists(sZipFile))
				File.Delete(sZipFile);
			return true;
		}

		public void FinishExporting()
		{
			if (hmSettings == null)
				return;
			// Blanks the path and password in the shared table. It returns without doing anything
			// if StartExporting was never called.
			hmSettings["exportToZipFile"] = string.Empty;
			hmSettings["exportToZipPass"] = string.Empty;
		}

		/// <summary>
		/// ExportDocuments
		/// </summary>
		public void ExportDocuments(List<string> alFolders, List<string> alFileNames)
		{
			string sZipFile = (string)hmSettings["exportToZipFile"];
			if (sZipFile == null || sZipFile.Length == 0)
				throw new Exception(LangUtils.GetResString("docsExportZipNoFile"));
			string sZipPass = (string)hmSettings["exportToZipPass"];
			// A password of only whitespace is treated as no password.
			if (sZipPass != null && sZipPass.Trim().Length == 0)
				sZipPass = null;

			// get zip folder
			string sZipFolder = string.Empty;
			// Joins folder names with the platform separator; for example, [Docs, Letters] gives
			// Docs\Letters on Windows.
			foreach (string sFolder in alFolders)
			{
				if (sZipFolder.Length > 0)
					sZipFolder += Path.DirectorySeparatorChar;
				sZipFolder += sFolder;
			}

			// zip files
			ZipInputStream zipInputStream = null;
			// The existing archive is opened for reading so its entries can be copied into the new
			// one.
			if (File.Exists(sZipFile))
			{
				zipInputStream = new ZipInputStream(File.OpenRead(sZipFile));
				zipInputStream.Password = sZipPass;
			}
			// The new archive is built in a temp file because the target is still open for
			// reading. The target is replaced only after the new archive is complete.
			string sTmpZipFile = Path.GetTempFileName();
			FileStream fsOut = null;
			try
			{
				fsOut = new FileStream(sTmpZipFile, 
					FileMode.OpenOrCreate, FileAccess.Write, FileShare.None);
				using (ZipOutputStream zipOutputStream = new ZipOutputStream(fsOut))
				{
					zipOutputStream.Password = sZipPass;
					zipOutputStream.SetLevel(6); // 0 - store only to 9 - means best compression

					ZipDirectory(zipInputStream, sZipFolder, alFileNames, zipOutputStream);

					zipOutputStream.Finish();
					zipOutputStream.Close();
				}
				fsOut.Close();
				fsOut = null;
				// The input stream must be closed before the original file can be deleted.
				if (zipInputStream != null)
					zipInputStream.Close(); // before deleting
				zipInputStream = null;
				if (File.Exists(sZipFile))
				{
					File.Delete(sZipFile);
				}
				File.Copy(sTmpZipFile, sZipFile);
				File.Delete(sTmpZipFile);
			}
			finally
			{
				// On failure, this closes whatever is still open and removes the temp file. The
				// original archive is left untouched unless it had already been deleted.
				if (fsOut != null)
					fsOut.Close();
				if (zipInputStream != null)
					zipInputStream.Close();
				if (File.Exists(sTmpZipFile))
					File.Delete(sTmpZipFile);
			}

		} // ExportDocuments

		/// <summary>
		/// The method uses ZipDirectory to compress directory structure.
		/// <param name="zipInputStream">ZipInputStream</param>
		/// <param name="sZipFolder">Zip folder</param>
		/// <param name="alSrcFileNames">ArrayList of source file names</param>
		/// <param name="zipOutputStream">ZipOutputStream</param>
		/// </summary>
		private void ZipDirectory(ZipInputStream zipInputStream, string sZipFolder,
			List<string> alSrcFileNames, ZipOutputStream zipOutputStream)
		{
			// Names of the entries written in this call. Old entries with the same name are
			// skipped, so a new file replaces its earlier copy.
			System.Collections.Specialized.StringCollection zippedFiles = new
				System.Collections.Specialized.StringCollection();

			// add new files
			string sZipName;
			foreach (string sSrcFileName in alSrcFileNames)
			{
				this.ZipFile(sZipFolder, sSrcFileName, zipOutputStream);
				// Builds the same name that ZipFile gave the entry; for example, folder A and
				// C:\x\b.pdf give A/b.pdf.
				sZipName = (sZipFolder.Length > 0 ? sZipFolder + "/" : string.Empty)
					+ Path.GetFileName(sSrcFileName);
				zippedFiles.Add(sZipName);
			} // foreach

			// copy old files, if any
			ZipEntry zipEntry, zipNewEntry;
			if (zipInputStream != null)
			{
				// Old entries are written after the new ones, keeping their name, timestamp and
				// size. Their data is read decompressed from the input and compressed again on
				// output.
				while ((zipEntry = zipInputStream.GetNextEntry()) != null)
				{
					if (!zippedFiles.Contains(zipEntry.Name))
					{
						zipNewEntry = new ZipEntry(zipEntry.Name);
						zipNewEntry.DateTime = zipEntry.DateTime;
						zipNewEntry.Size = zipEntry.Size;

						this.AddDataToZip(zipOutputStream, zipNewEntry, zipInputStream);
					}
				} // while
			} // if

		} //ZipDirectory

		private void ZipFile(string sZipFolder, string sSrcName, ZipOutputStream zipOutputStream)
		{
			using (FileStream fsIn = File.OpenRead(sSrcName))
			{
				string sZipName = (sZipFolder.Length > 0 ? sZipFolder + "/" : string.Empty)
					+ Path.GetFileName(sSrcName);
				ZipEntry zipEntry = new ZipEntry(sZipName);
				// The entry is stamped with the export time, not the file's modification time.
				zipEntry.DateTime = DateTime.Now;
				zipEntry.Size = fsIn.Length;

				this.AddDataToZip(zipOutputStream, zipEntry, fsIn);
				fsIn.Close();
			}
		} // ZipFile

		/// <summary>
		/// Writes one entry: opens it, streams the data through in buffer-sized chunks while
		/// feeding the checksum, then stores the checksum on the entry.
		/// </summary>
		private void AddDataToZip(ZipOutputStream zipOutputStream, ZipEntry zipEntry, Stream dataStream)
		{
			int sourceBytes;
			byte[] buffer = new byte[0xffff]; // 64 kB

			zipOutputStream.PutNextEntry(zipEntry);

			// reset CRC
			crc.Reset();

			// copy data and update CRC
			while ((sourceBytes = dataStream.Read(buffer, 0, buffer.Length)) > 0)
			{
				// The shared checksum is reset after PutNextEntry and fed exactly the bytes
				// written for this entry.
				crc.Update(new ArraySegment<byte>(buffer, 0, sourceBytes));
				zipOutputStream.Write(buffer, 0, sourceBytes);
			} // while

			// get CRC as 32bit value
			zipEntry.Crc = crc.Value;
		} // AddDataToZip

		/// <summary>
		/// One checksum instance, shared by every AddDataToZip call, which resets it for each
		/// entry.
		/// </summary>
		private readonly Crc32 crc = new Crc32();

	} // class ExportToZipProvider
} // namespace
