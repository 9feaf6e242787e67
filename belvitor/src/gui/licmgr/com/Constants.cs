namespace belvitor.gui.licmgr.com
{
	internal class Constants
	{
		internal const int PUBLIC_KEY_BITS = 1024;
		internal const int CERTAINTY = 101;      // how certain we're about primes, the higher number the better
		internal const int EXPONENT = 17;		 // Exponent (common value)
		/// <summary>
		/// AES always uses a 128-bit block, so this 16-byte IV fits every AES key size.
		/// </summary>
		internal const int AES_IV_SIZE = 16;	 // init. vector size for AES: bits -> 96, 128, 160, 192, 224 or 256, recommended 128 -> bytes 16  

		/// <summary>
		/// PEM armor lines: the Base64 certificate body sits between BEGIN_CERT and END_CERT.
		/// </summary>
		internal const string BEGIN_CERT = "-----BEGIN CERTIFICATE-----";
		internal const string END_CERT = "-----END CERTIFICATE-----";

		/// <summary>
		/// Default request file name when SaveFileDialog is not used
		/// </summary>
		internal const string LIC_FILE_REQUEST = "License.req";

		/// <summary>
		/// Default response/license file name when SaveFileDialog is not used
		/// </summary>
		internal const string LIC_FILE_LICENSE = "License.dat";

		/// <summary>
		/// Code for invalid License file
		/// </summary>
		internal const byte LIC_ID_INVALID = 0;

		/// <summary>
		/// Code for Request File
		/// </summary>
		internal const byte LIC_ID_REQUEST = 17;

		/// <summary>
		/// Code for Response/License File
		/// </summary>
		internal const byte LIC_ID_LICENSE = 18;
	}
}
