/*
 * Builds a fixed list of vendor entries, each pairing a numeric id with a display name, some names
 * coming from localized resources. VendorData holds the id and name, returns the name from
 * ToString and orders itself by name.
 */
using System;
using System.Collections;
using belvitor.gui.tools;

namespace belvitor.gui.licensemanager
{
	class VendorUtils {
		public VendorUtils() {
		}
		internal static ArrayList GetVendorsList() {
			ArrayList alVendors = new ArrayList();

			// Ids run 4 through 9 in insertion order, and the list is not sorted here.
			alVendors.Add(new VendorData(4, "Contoso Online Shop"));
			// These names are resource lookups, so they follow the current language.
			alVendors.Add(new VendorData(5, LangUtils.GetResString("lmVendorContract")));
			alVendors.Add(new VendorData(6, LangUtils.GetResString("lmVendorBankTransfer")));
			alVendors.Add(new VendorData(7, LangUtils.GetResString("lmVendorTrial")));
			alVendors.Add(new VendorData(8, "CNET / Protexis"));
			alVendors.Add(new VendorData(9, "RegNow"));

			return alVendors;
		}
	}


	public class VendorData : IComparable {
		private long iVeID;
		private String sVeName;

		public VendorData(long iVeID, String sVeName) {
			this.iVeID = iVeID;
			this.sVeName = sVeName;
		}

		public long veID {
			get {return iVeID;}
			set {iVeID = value;}
		}
		public String veName {
			get {return sVeName;}
			set {sVeName = value;}
		}

		public override String ToString() {
			return sVeName;
		}    	

		/// <summary>
		/// Only names are compared, so entries sharing a name rank equal, as does a null or
		/// non-VendorData argument.
		/// </summary>
		public int CompareTo(object obj) {
			if ( (obj != null) && (obj is VendorData) ) {
				return veName.CompareTo( ((VendorData)obj).veName );
			} else
				return 0;
		}
    }
}
