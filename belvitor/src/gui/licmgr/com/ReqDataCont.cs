using System;
using System.IO;
using System.Text;

namespace belvitor.gui.licmgr.com {
	/// <summary>
	/// Describe a license generation request without public/private keys.
	/// </summary>
	internal class ReqDataCont {
		private int iReqVersion=2; // Version number of the request
		private int iVeID;         // Vendor number
		private string sOrNum;     // Order/Purchase number
		private DateTime dtOrDate; // Order/Purchase Date
		private string sRegName;   // Name of the registered user of the product
		private string sRegEmail;  // Email of the registered user of the product
		private int iRegQty;       // Quantity
		private int iProductID;    // Set of ProductID
		private string sProductVersion; // Product version as a string
		private string sAddData1;  // Additional data 1
		private string sAddData2;  // Additional data 2
		private string sExtraData; // Extra data
		private string sKeyHash;   // Hash of the Public key file
		private string sRegHash;	// Hash to detect modifications

		internal int ReqVersion {
			get { return(iReqVersion); }
			set { iReqVersion=value; }
		}
		internal int VendorID {
			get { return(iVeID); }
			set { iVeID=value; }
		}
		internal string OrderNum {
			get { return(sOrNum); }
			set { sOrNum=value; }
		}
		internal DateTime OrderDate {
			get { return(dtOrDate); }
			set { dtOrDate=value; }
		}
		internal string RegName {
			get { return(sRegName); }
			set { sRegName=value; }
		}
		internal string RegEmail {
			get { return(sRegEmail); }
			set { sRegEmail=value; }
		}
		internal int RegQty {
			get { return(iRegQty); }
			set { iRegQty=value; }
		}
		internal int ProductID {
			get { return(iProductID); }
			set { iProductID=value; }
		}
		internal string ProductVersion {
			get { return(sProductVersion); }
			set { sProductVersion=value; }
		}
		internal string AddData1 {
			get { return(sAddData1); }
			set { sAddData1=value; }
		}
		internal string AddData2 {
			get { return(sAddData2); }
			set { sAddData2=value; }
		}
		internal string ExtraData {
			get { return(sExtraData); }
			set { sExtraData=value; }
		}
		internal string KeyHash {
			get { return(sKeyHash); }
			set { sKeyHash=value; }
		}
		public string RegHash {
			get { return sRegHash; }
			set { sRegHash = value; }
		}

		/// <summary>
		/// String representation of request (only as an aide-memoir)
		/// </summary>
		public override string ToString() {
			// Null strings concatenate as empty, e.g. "7/ - " when only the vendor is set.
			return (iVeID + "/" + sOrNum + " - " + sRegName);
		}

		// ---------------------------------------------------------------
		// Code for export products files (.req)
		// ---------------------------------------------------------------

		/// <summary>Export/Save request to a binary file AES encrypted</summary>
		/// <param name="key">The AES key to encrypt data.</param>
		/// <returns>The binary data contains the request encrypted.</returns>
		internal byte[] ExportToEncryptedData(byte[] key) {
			MemoryStream mBase=null;
			StreamWriter sWriter=null;

			// Determine text encoding method
			Encoding enc=Encoding.UTF8;

			// Send the request to the output stream
			try {
				mBase=new MemoryStream();
				// Encoding.UTF8 makes the writer emit a byte order mark, so the plaintext starts
				// with those three bytes.
				sWriter=new StreamWriter(mBase, enc);

				SaveRequest(sWriter);
				// Pushes buffered text into mBase before the writer is closed.
				sWriter.Flush();
			}
			finally {
				// Closing the writer also closes mBase; ToArray still works on a closed
				// MemoryStream, so reading it after this block is valid.
				if(sWriter!=null) sWriter.Close();
				if(mBase!=null) mBase.Close();
			}

			// Encrypt the data exported
			byte[] data=mBase.ToArray();
			byte[] encData=CryptoUtils.encryptDataWithAES(key, data);
			return(encData);
		}

		/// <summary>Save a request through a writer object</summary>
		/// <param name="writer">The writer object</param>
		private void SaveRequest(StreamWriter writer) {
			// Integer and date fields are always written, so unset ones appear as 0; string fields
			// are omitted when null or empty.
			writer.WriteLine("VERSION="+iReqVersion);
			writer.WriteLine("VENDOR_ID="+iVeID);
			if(sOrNum!=null && sOrNum.Length>0) writer.WriteLine("PURCHASE_ID="+sOrNum);
			// Stored as Ticks, 100 ns units since 0001-01-01 with no DateTimeKind, so an unset
			// date writes PURCHASE_DATE=0.
			writer.WriteLine("PURCHASE_DATE="+dtOrDate.Ticks);
			if(sRegName!=null && sRegName.Length>0) writer.WriteLine("REG_NAME="+sRegName);
			if(sRegEmail!=null && sRegEmail.Length>0) writer.WriteLine("EMAIL="+sRegEmail);
			writer.WriteLine("PRODUCT_ID="+iProductID);
			if(sProductVersion!=null && sProductVersion.Length>0) writer.WriteLine("PRODUCT_VERSION="+sProductVersion);
			writer.WriteLine("QUANTITY="+iRegQty);
			if(sAddData1!=null && sAddData1.Length>0) writer.WriteLine("ADDITIONAL1="+sAddData1);
			if(sAddData2!=null && sAddData2.Length>0) writer.WriteLine("ADDITIONAL2="+sAddData2);
			if(sExtraData!=null && sExtraData.Length>0) writer.WriteLine("EXTRA_DATA="+sExtraData);
			if(sKeyHash!=null && sKeyHash.Length>0) writer.WriteLine("KEY_HASH="+sKeyHash);
			// REG_HASH is the last line, after every other field.
			if (sRegHash != null && sRegHash.Length > 0) writer.WriteLine("REG_HASH=" + sRegHash);
		}
	}
}
