// Stand-in for belvitor.gui.service.request.RequestLicence, the client proxy of the vendor's licence web service
// (generated from its WSDL; the service is not rebuilt). This stand-in always refuses: it opens no connection and
// every call answers empty, so no licence is ever issued or activated through it (README.md, the licence paragraph
// under "Start").
using System.Net;

namespace belvitor.gui.service.request
{
	public class RequestLicence
	{
		/// <summary>Proxy for the web service calls (kept; no call is made).</summary>
		public IWebProxy Proxy { get; set; }

		/// <summary>Asks the vendor for the licence of an order: always refused (empty).</summary>
		public string GetLicence2(int iProductID, int iVendorID, string sOrderData, string sKeyHash)
		{
			return string.Empty;
		}

		/// <summary>Asks the vendor to activate a licence file: always refused (empty).</summary>
		public string ActivateLicense2(string sLicence, string sKey, string sHostName, string sHostAddr, string sAppVersion)
		{
			return string.Empty;
		}
	}
}
