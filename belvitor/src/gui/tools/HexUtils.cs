using System;
using System.Drawing;
using System.Globalization;
using System.Text;

namespace belvitor.gui.tools
{
	/// <summary>
	/// Hexadecimal helpers: byte arrays as hex text, colours stored as hex ("RRGGBB", "#RRGGBB" or "AARRGGBB").
	/// </summary>
	internal class HexUtils
	{
		internal static string ByteArray2hex(byte[] btData, int iOffset, int iLength)
		{
			StringBuilder sb = new StringBuilder();
			if (btData == null)
				return string.Empty;
			// The end is clamped to the array length. For example {0x0A, 0xFF} with offset 0 and
			// length 5 gives "0AFF".
			int iEnd = Math.Min(btData.Length, iOffset + iLength);
			for (int i = iOffset; i < iEnd; i++)
			{
				sb.Append(btData[i].ToString("X2"));
			}
			return sb.ToString();
		}

		/// <summary>Colour from its hex text; white when the text is empty or no hex colour.</summary>
		internal static Color Hex2Color(string sHex)
		{
			int iArgb;
			if (sHex == null)
				return Color.White;
			sHex = sHex.Trim().TrimStart('#');
			if (sHex.Length == 0 || sHex.Length > 8 ||
				!int.TryParse(sHex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out iArgb))
				return Color.White;
			// Up to six digits are RGB, and alpha is forced to 255, so "FF0000" is opaque red.
			// Eight digits keep their own alpha: "80FF0000" is half-transparent red.
			if (sHex.Length <= 6)
				return Color.FromArgb(255, Color.FromArgb(iArgb));
			return Color.FromArgb(iArgb);
		}

		/// <summary>Text colour that stands out on the given background colour: black on light, white on dark.</summary>
		internal static Color Hex2ColorInv(string sHex)
		{
			Color color = Hex2Color(sHex);
			// Weighted brightness on a 0–255 scale. Red gives about 76, so white text; yellow
			// gives about 226, so black text.
			double dLuma = 0.299 * color.R + 0.587 * color.G + 0.114 * color.B;
			return dLuma >= 128 ? Color.Black : Color.White;
		}
	}
}
