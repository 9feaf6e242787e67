/*
 * Holds the fields of one license and fills them from an encrypted blob. LoadFromEncryptedData
 * decrypts the bytes, wraps them as UTF-8 text and passes the reader to LoadLicense. LoadLicense
 * parses key=value lines into the private fields and then checks that the required ones are set.
 * The properties read and write each field directly, and ToString builds a one-line summary.
 */
#region Using directives

using System;
using System.IO;
using System.Text;

using belvitor.gui.tools;

#endregion

namespace belvitor.gui.licmgr.com
{
  /// <summary>
  /// Container class for holding license data.
  /// </summary>
  internal class LicDataCont
  {
    #region Attributes (private)
    /// <summary>
    /// Defaults to 2 so that license text without an LV line still passes the nonzero check at the
    /// end of LoadLicense; an explicit LV=0 fails that check.
    /// </summary>
    private int    iLicVersion    = 2;
    private int    iProductID;
    private string sProductMinVersion;
    private string sProductMaxVersion;
    private int    iLicType;
    /// <summary>
    /// DateTime fields start at DateTime.MinValue, and for dtExpiresOn that value is what
    /// LoadLicense treats as missing.
    /// </summary>
    private DateTime dtExpiresOn;
    private DateTime dtIssuedOn;
    private DateTime dtActivatedOn;
    private DateTime dtRevokedOn;
    private string sAddData1;
    private string sAddData2;
    private string sExtraData;
    private string sKeyHash;
    private string sRegHash;
    private int    iRegLicNo;
    private int    iVeID;
    private string sOrNum;
    private DateTime dtOrDate;
    private string sRegName;
    private string sRegEmail;
    private int    iRegQty;
    #endregion

    #region Attribute-Methods (get + set / is + set)
    internal int LicVersion
    {
      get {return iLicVersion;}
      set {iLicVersion=value;}
    }

    internal int ProductID
    {
      get {return iProductID;}
      set {iProductID=value;}
    }

    internal string ProductMinVersion
    {
      get {return sProductMinVersion;}
      set {sProductMinVersion=value;}
    }

    internal string ProductMaxVersion
    {
      get {return sProductMaxVersion;}
      set {sProductMaxVersion=value;}
    }

    internal int LicType
    {
      get {return iLicType;}
      set {iLicType=value;}
    }

    internal DateTime ExpiresOn
    {
      get {return dtExpiresOn;}
      set {dtExpiresOn=value;}
    }
    
    public DateTime IssuedOn
    {
      get {return dtIssuedOn;}
      set {dtIssuedOn=value;}
    }
    
    public DateTime ActivatedOn
    {
      get {return dtActivatedOn;}
      set {dtActivatedOn=value;}
    }
    
    public DateTime RevokedOn
    {
      get {return dtRevokedOn;}
      set {dtRevokedOn=value;}
    }
    
    internal string AddData1
    {
      get {return sAddData1;}
      set {sAddData1=value;}
    }
    
    internal string AddData2
    {
      get {return sAddData2;}
      set {sAddData2=value;}
    }
    
    internal string ExtraData
    {
      get {return sExtraData;}
      set {sExtraData=value;}
    }
    
    internal string KeyHash
    {
      get {return sKeyHash;}
      set {sKeyHash=value;}
    }
    
    public string RegHash
    {
      get {return sRegHash;}
      set {sRegHash=value;}
    }
    
    public int RegLicNo
    {
      get {return iRegLicNo;}
      set {iRegLicNo=value;}
    }
    
    internal int VendorID
    {
      get {return iVeID;}
      set {iVeID=value;}
    }
    
    internal string OrderNum
    {
      get {return sOrNum;}
      set {sOrNum=value;}
    }
    
    internal DateTime OrderDate
    {
      get {return dtOrDate;}
      set {dtOrDate=value;}
    }
    
    internal string RegName
    {
      get {return sRegName;}
      set {sRegName=value;}
    }
    
    internal string RegEmail
    {
      get {return sRegEmail;}
      set {sRegEmail=value;}
    }
    
    public int RegQty
    {
      get {return iRegQty;}
      set {iRegQty=value;}
    }
    #endregion

    #region Methods
    /// <summary>
    /// With VendorID 5, OrderNum "X1", RegName "Ann", ProductID 7 and KeyHash "ab" this gives "5/X1
    /// - Ann, PID: 7, Key: ab"; null strings concatenate as empty text.
    /// </summary>
    public override string ToString()
    {
      return (iVeID
            + "/" + sOrNum
            + " - " + sRegName
            + ", PID: " + iProductID
            + ", Key: " + sKeyHash);
    }
    
    public void LoadFromEncryptedData(byte[] btEncData, byte[] key)
    {
      // The key and the encrypted bytes go to CryptoUtils, and the returned bytes are the license
      // text that LoadLicense reads line by line.
      byte[] data = CryptoUtils.decryptDataWithAES(key, btEncData);
      MemoryStream reader = null;
      StreamReader stream = null;
      Encoding encoding= Encoding.UTF8;

      // The finally block closes both readers even when LoadLicense throws its validation
      // exception or a read fails.
      try
      {
      	reader= new MemoryStream(data);
      	stream= new StreamReader(reader,encoding);
        LoadLicense(stream);
      }
      finally
      {
        if (stream != null)
          stream.Close();
        if (reader != null)
          reader.Close();
      }
    }


    /// <summary>
    /// Loads the license parameters of a certain file content
    /// </summary>
    private void LoadLicense(StreamReader reader)
    {
      string fileContent = null;

      // Fields are not reset before parsing, so keys absent from the text keep whatever value the
      // instance already held, and a repeated key overwrites the earlier one.
      while ((fileContent = reader.ReadLine()) != null)
      {
        // Lines starting with // or -- are treated as comments and skipped before any parsing.
        if (!fileContent.StartsWith("//") && !fileContent.StartsWith("--"))
        {
          // Only the first '=' splits the line, so "ON = A=B" gives name ON and value "A=B"; lines
          // with no '=' are ignored without logging.
          int sepPos = fileContent.IndexOf('=');
          if (sepPos >= 0)
          {
            string dataName  = fileContent.Substring(0, sepPos).Trim();
            string dataValue = fileContent.Substring(sepPos + 1).Trim();
            
            try
            {
              // Names are trimmed and upper-cased before matching, so " lv = 3" sets iLicVersion
              // to 3.
              switch (dataName.ToUpper())
              {
                case "LV"   : iLicVersion = int.Parse(dataValue); break;
                case "PE"   : iProductID = int.Parse(dataValue); break;
                case "PMINV": sProductMinVersion = dataValue; break;
                case "PMAXV": sProductMaxVersion = dataValue; break;
                case "LT"   : iLicType = int.Parse(dataValue); break;
                // Dates are stored as tick counts; EO=0 yields DateTime.MinValue, which the final
                // check rejects as a missing expiry.
                case "EO"   : dtExpiresOn = new DateTime(long.Parse(dataValue)); break;
                case "IO"   : dtIssuedOn = new DateTime(long.Parse(dataValue)); break;
                case "AO"   : dtActivatedOn = new DateTime(long.Parse(dataValue)); break;
                case "RO"   : dtRevokedOn = new DateTime(long.Parse(dataValue)); break;
                case "A1"   : sAddData1 = dataValue; break;
                case "A2"   : sAddData2 = dataValue; break;
                case "ED"   : sExtraData = dataValue; break;
                case "KH"   : sKeyHash = dataValue; break;
                case "RH"   : sRegHash = dataValue; break;
                case "RI"   : iRegLicNo = int.Parse(dataValue); break;
                case "VE"   : iVeID = int.Parse(dataValue); break;
                case "ON"   : sOrNum = dataValue; break;
                case "OD"   : dtOrDate = new DateTime(long.Parse(dataValue)); break;
                case "RN"   : sRegName = dataValue; break;
                case "RE"   : sRegEmail = dataValue; break;
                case "RQ"   : iRegQty = int.Parse(dataValue); break;
                // Unknown names are only logged, so extra keys do not stop loading.
                default:
                  Globals.LogMessage("Skipping '" + dataName + "'");
                  break;
              }
            }
            catch (Exception ex)
            {
              // A value that fails to parse is logged, its field keeps its previous value, and
              // loading continues with the next line.
              Globals.LogError("Error while processing '" + dataName + "'", ex);
            }
          }
        }
      }
      // Checked after all lines are read: version, product and type must be nonzero, the expiry
      // must be set and the key hash non-empty; every other field may be absent.
      if ((iLicVersion == 0) || (iProductID == 0) || (iLicType == 0) 
       || (dtExpiresOn == DateTime.MinValue) || (sKeyHash == null) 
       || (sKeyHash.Length == 0))
      {
        throw new Exception("Invalid license file. Please request a new one!");
      }
    }
    #endregion
  }
}
