/*
 * Keeps three parallel static lists of importance icons, image keys and localized texts, in the
 * order high, normal, low, and answers lookups by zero-based index or by one-based ID.
 * InitImpLists fills the lists and sets the init flag. TermImpLists disposes the icons and clears
 * everything, after which image lookups fall back to the warning image and text lookups to an
 * empty string. GetImpDataList turns the texts into ID/text pairs.
 * GetImpImageByImportanceAndPriority composes an icon with a two-digit priority drawn to its
 * right.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;


namespace belvitor.gui.tools
{
	internal class ImportanceUtils
	{
		private const string sIconsPath = "images\\icons\\";

		/// <summary>
		/// Fallback returned by the image lookups when the lists are missing or the index is out of
		/// range; TermImpLists leaves it set, so it is still returned after termination.
		/// </summary>
		private static Image imgUnknown;

		/// <summary>
		/// The three lists line up by position: 0 is high, 1 normal, 2 low, and each ID is the
		/// position plus one.
		/// </summary>
		private static ArrayList impImages;
		private static ArrayList impImageKeys;
		private static ArrayList impTexts;

		private static bool bInited = false;

        internal static void InitImpLists()
        {
            // If any resource load throws, the error is shown and bInited stays false, while lists
            // created before the failure stay partly filled.
            try
            {
				imgUnknown = ResUtils.GetResourceImage("belvitor.gui.images.icons.warning.gif");

                impImages = new ArrayList();
                impImages.Add(ResUtils.GetResourceImage("belvitor.gui.images.icons.imphigh.gif"));
                impImages.Add(ResUtils.GetResourceImage("belvitor.gui.images.icons.impnormal.gif"));
                impImages.Add(ResUtils.GetResourceImage("belvitor.gui.images.icons.implow.gif"));

                impImageKeys = new ArrayList();
                impImageKeys.Add("imphigh");
                impImageKeys.Add("impnormal");
                impImageKeys.Add("implow");

                impTexts = new ArrayList();
                impTexts.Add(LangUtils.GetResString("imphigh"));
                impTexts.Add(LangUtils.GetResString("impnormal"));
                impTexts.Add(LangUtils.GetResString("implow"));

                // Set only after all three lists are complete, so IsInited reports true only for a
                // fully successful init.
                bInited = true;
            }
            catch (Exception exc)
            {
                Globals.ShowError(exc);
            }
        }

        internal static void TermImpLists()
        {
            if (impImages != null)
            {
				// The same Image objects handed out by GetImpImageByIndex are disposed here, so
				// images obtained earlier are unusable after termination.
				foreach (Image img in impImages)
				{
					img.Dispose();
				}

                impImages.Clear();
            }
			impImages = null;

            if (impImageKeys != null)
            {
                impImageKeys.Clear();
            }
			impImageKeys = null;

            if (impTexts != null)
            {
                impTexts.Clear();
            }
			impTexts = null;

            bInited = false;
        }

        internal static bool IsInited()
        {
            return bInited;
        }

        internal static ArrayList GetImpDataList()
        {

            ArrayList alImps = new ArrayList();

            // After a successful init this yields (1, high text), (2, normal text), (3, low text);
            // before init or after termination the list is empty.
            int iID = 1;                    // IDs are from 1

            if (impTexts == null) return alImps;
 
            foreach (string sTxt in impTexts)
            {
				ImpDataObj impData = new ImpDataObj();
				impData.impID = iID;
				impData.impText = sTxt;

                alImps.Add(impData);
                iID++;
            }
           
            return alImps;
        }

        internal static Image GetImpImageByIndex(int iIndex)
        {
            // Before InitImpLists has run imgUnknown is still null, so null can come back from
            // here.
            if (impImages == null) return imgUnknown;
 
            if (iIndex < 0 || iIndex >= impImages.Count) return imgUnknown;

            return (Image)impImages[iIndex];
        }

        internal static Image GetImpImageByID(int iID)
        {
            // ID 1 maps to index 0 (high); ID 0 or any ID above 3 falls outside the range and gets
            // the fallback.
            return GetImpImageByIndex(iID - 1); // IDs are from 1
        }


        internal static string GetImpImageKeyByIndex(int iIndex)
        {
            if (impImageKeys == null) return string.Empty;
 
            if (iIndex < 0 || iIndex >= impImageKeys.Count) return string.Empty;

            return (string)impImageKeys[iIndex];
        }

        internal static string GetImpImageKeyByID(int iID)
        {
            return GetImpImageKeyByIndex(iID - 1); // IDs are from 1
        }


        internal static string GetImpTextByIndex(int iIndex)
        {
            if (impTexts == null) return string.Empty;
 
            if (iIndex < 0 || iIndex >= impTexts.Count) return string.Empty;

            return (string)impTexts[iIndex];
        }

        internal static string GetImpTextByID(int iID)
        {
            return GetImpTextByIndex(iID - 1); // IDs are from 1
        }

		/// <summary>
		/// Draws process importance icon + 'acceleration'.
		/// </summary>
		/// <param name="iImpPri">Importance and priority. Importance from 1 to 3, priority from 0 to 99.</param>
		/// <returns>Importance icon with imported numboard image.</returns>
		internal static Image GetImpImageByImportanceAndPriority( int iImpPri, Control ctrl )
		{
			// The argument packs both values as importance times 100 plus priority. For example
			// 205 gives importance 2 (normal icon, index 1) and priority "05"; 300 gives
			// importance 3 and priority 0.
			int iImp = iImpPri / 100;
			int iPri = iImpPri % 100;
			string sPri = iPri.ToString( "00" );

			Image imgImp = GetImpImageByIndex(iImp - 1);
			// The control supplies background, font and text colour, so without it the plain icon
			// is returned undrawn.
			if ( imgImp == null || ctrl == null )
				return imgImp;
			// The bitmap is 20 pixels wider than the icon to leave room for the number, drawn from
			// the icon's right edge and 1 pixel down.
			Image bmp = new Bitmap(imgImp.Width + 20, imgImp.Height);
			Graphics g = System.Drawing.Graphics.FromImage(bmp);
			// Filling with the control's BackColor makes the extra area match the control it is
			// shown on.
			g.Clear( ctrl.BackColor );

			if ( imgImp != null && ctrl != null )
			{
				g.DrawImage(imgImp, new Point(0, 0));

				// A priority of 0 leaves the extra 20 pixels blank rather than drawing "00".
				if ( iPri != 0 )
				{
					g.DrawString( sPri, ctrl.Font, new SolidBrush( ctrl.ForeColor ), imgImp.Width, 1 );
				}
			}
			g.Dispose();
			return bmp;
		}
    }

	/// <summary>
	/// ToString returns the text, so an instance shows as its importance text wherever it is turned
	/// into a string.
	/// </summary>
	public class ImpDataObj
	{
		private int		_impID;
		private string	_impText;

		public int impID
		{
			get {return _impID;}
			set {_impID = value;}
		}
		public string impText
		{
			get {return _impText;}
			set {_impText = value;}
		}

		public override string ToString( )
		{
			return _impText;
		}
	}
}
