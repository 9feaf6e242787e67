using System;
using System.IO;

namespace belvitor.gui.tools
{
	/// <summary>
	/// File name helpers. Paths stored by the program may come from Windows ('\')
	/// or from this system ('/'), so both separators are accepted.
	/// </summary>
	internal class FileUtils
	{
		private static readonly char[] achSeparators = new char[] { '\\', '/' };
		/// <summary>
		/// Windows-forbidden characters are listed here so names are replaced the same way on every
		/// platform. On some systems the platform's own invalid list is much shorter.
		/// </summary>
		private static readonly char[] achInvalidChars = new char[] { '\\', '/', ':', '*', '?', '"', '<', '>', '|' };

		/// <summary>File name with its extension, without the folder.</summary>
		internal static string GetFileName(string sPath)
		{
			if (sPath == null)
				return string.Empty;
			int iPos = sPath.LastIndexOfAny(achSeparators);
			return iPos >= 0 ? sPath.Substring(iPos + 1) : sPath;
		}

		/// <summary>File name without the folder and without its (last) extension.</summary>
		internal static string GetFileNameNoExt(string sPath)
		{
			string sName = GetFileName(sPath);
			int iPos = sName.LastIndexOf('.');
			// iPos > 0 keeps a leading-dot name whole: ".profile" stays ".profile", and
			// "dir/b.tar.gz" gives "b.tar".
			return iPos > 0 ? sName.Substring(0, iPos) : sName;
		}

		/// <summary>Extension of the file, without the dot; empty when it has none.</summary>
		internal static string GetFileExt(string sPath)
		{
			string sName = GetFileName(sPath);
			int iPos = sName.LastIndexOf('.');
			// A dot at position 0 is not an extension: ".profile" gives "", and "b.tar.gz" gives
			// "gz".
			return iPos > 0 ? sName.Substring(iPos + 1) : string.Empty;
		}

		/// <summary>Document subject made from a file name: the name without folder and extension.</summary>
		internal static string GetFileNameForDocs(string sPath)
		{
			return GetFileNameNoExt(sPath).Trim();
		}

		/// <summary>A name usable as a file name: characters not allowed in file names become '_'.</summary>
		internal static string GetProperFileName(string sName)
		{
			if (sName == null)
				return string.Empty;
			char[] achName = sName.ToCharArray();
			for (int i = 0; i < achName.Length; i++)
			{
				if (Array.IndexOf(achInvalidChars, achName[i]) >= 0 ||
					Array.IndexOf(Path.GetInvalidFileNameChars(), achName[i]) >= 0)
				{
					achName[i] = '_';
				}
			}
			// Trimmed after replacement, so the result may be empty, for example for "   ".
			return new string(achName).Trim();
		}

		/// <summary>Whether the link names a file of the file system (a path or a file: URI), not a web address.</summary>
		internal static bool IsLocalLink(string sLink)
		{
			if (sLink == null || sLink.Trim().Length == 0)
				return false;
			sLink = sLink.Trim();
			// Windows drive path ("C:\...") or UNC path
			if ((sLink.Length >= 3 && Char.IsLetter(sLink[0]) && sLink[1] == ':' && (sLink[2] == '\\' || sLink[2] == '/')) ||
				sLink.StartsWith("\\\\"))
				return true;
			Uri uri;
			if (sLink.IndexOf("://") > 0 && Uri.TryCreate(sLink, UriKind.Absolute, out uri))
				return uri.IsFile;
			if (sLink.StartsWith("www.", StringComparison.InvariantCultureIgnoreCase) || sLink.StartsWith("mailto:", StringComparison.InvariantCultureIgnoreCase))
				return false;
			// What is left counts as local only when rooted, for example "/home/x" or "\dir".
			// Relative names give false.
			return Path.IsPathRooted(sLink);
		}
	}
}
