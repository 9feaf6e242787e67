/*
 * Holds one vendor's numeric id and name, exposes both as settable properties, and orders vendors
 * by name for sorting while showing only the name as its display text.
 */
using System;
using System.Windows.Forms;

using belvitor.gui.logging;
using belvitor.gui.tools;

namespace belvitor.gui.licmgr
{
    /// <summary>
    /// cur_vendors
    /// ===========
    /// (VE_ID,
    /// VE_NAME)
    /// </summary>
    public class VendorData : IComparable
    {
        private int iVeID;
        private string sVeName;

        public VendorData(int iVeID, string sVeName)
        {
            this.iVeID = iVeID;
            this.sVeName = sVeName;
        }

        /// <summary>Gets/Sets VE_ID value.</summary>
        public int veID
        {
            get { return iVeID; }
            set { iVeID = value; }
        }

        /// <summary>Gets/Sets VE_NAME value.</summary>
        public string veName
        {
            get { return sVeName; }
            set { sVeName = value; }
        }

        public override string ToString()
        {
            return sVeName;    // display in the combo box
        }

        #region IComparable Members

        public int CompareTo(object obj)
        {
            // Names are compared with string.CompareTo, which is culture-sensitive, so sorting
            // follows the current culture's rules rather than ordinal byte order.
            if ((obj != null) && (obj is VendorData))
            {
                return this.veName.CompareTo(((VendorData)obj).veName);
            }

            // A null or non-vendor argument counts as equal instead of throwing.
            return 0;
        }

        #endregion IComparable Members
    }
}
