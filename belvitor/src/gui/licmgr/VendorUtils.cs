using System.Collections.Generic;
using belvitor.gui.tools;

namespace belvitor.gui.licmgr
{
    /// <summary>
    /// Licence vendor info plus functions to get it
    /// </summary>
    class VendorUtils
    {
        #region GetVendorsList()

        /// <summary>
        /// Creates a licence vendors list
        /// </summary>
        internal static List<VendorData> GetVendorsList()
        {
            // The list is rebuilt and its names looked up again on every call, so each caller gets
            // its own list. Nothing is cached.
            List<VendorData> vendors = new List<VendorData>();

            vendors.Add(new VendorData(5, LangUtils.GetResString("lmVendorContract")));
            vendors.Add(new VendorData(6, LangUtils.GetResString("lmVendorBankTransfer")));
            vendors.Add(new VendorData(7, LangUtils.GetResString("lmVendorTrial")));
            vendors.Add(new VendorData(8, LangUtils.GetResString("lmVendorShareIt")));
            vendors.Add(new VendorData(99, LangUtils.GetResString("lmVendorOther")));

            return vendors;
        }

        #endregion GetVendorsList()

        #region GetVendorName(iVeID)

        /// <summary>
        /// Gets a licence vendor name based on the vendor ID number
        /// </summary>
        /// <param name="iVeID">Vendor ID number</param>
        /// <returns>Licence vendor name</returns>
        internal static string GetVendorName(int iVeID)
        {
            List<VendorData> vendors = GetVendorsList();

            foreach (VendorData vendor in vendors)
            {
                // The first matching entry wins, so vendor IDs in the list must stay unique.
                if (vendor.veID == iVeID)
                {
                    return vendor.veName;
                }
            }

            // Any ID not in the list falls through to here. For example 0 or 9 gives the "unknown"
            // name, while 99 has its own "other" entry.
            return LangUtils.GetResString("lmVendorUnknown");
        }

        #endregion GetVendorName(iVeID)
    }
}
