/*
 * Holds one company's settings record: a numeric ID, the company name, two hash strings, a
 * settings string and a license byte array. Each value sits in a private backing field behind a
 * plain get/set property.
 */
namespace belvitor.db.model
{
	public class CompanySettings
	{
		#region Constructors

		public CompanySettings()
		{}

		#endregion

		#region Properties

		public virtual long csID
		{
			get { return this._csID; }
			set { this._csID = value; }
		}
		public virtual string csCompanyName
		{
			get { return this._csCompanyName; }
			set { this._csCompanyName = value; }
		}
		/// <summary>
		/// Unlike csID and csCompanyName, this property and the ones after it are not virtual.
		/// </summary>
		public string csCompanyHash
		{
			get { return this._csCompanyHash; }
			set { this._csCompanyHash = value; }
		}
		public string csLicenseHash
		{
			get { return this._csLicenseHash; }
			set { this._csLicenseHash = value; }
		}
		public string csSettings
		{
			get { return this._csSettings; }
			set { this._csSettings = value; }
		}
		public byte[] csCompanyLic
		{
			get { return this._csCompanyLic; }
			set { this._csCompanyLic = value; }
		}
	
		#endregion

		#region Methods

		/// <summary>
		/// Returns the company name, so the object shows by name wherever it is turned into text.
		/// It returns null if no name was set.
		/// </summary>
		public override string ToString()
		{
			return this._csCompanyName;
		}
		
		#endregion
		
		#region Private data

		#region Private properties

		private long _csID;
		private string _csCompanyName;
		private string _csCompanyHash;
		private string _csLicenseHash;
		private string _csSettings;
		private byte[] _csCompanyLic;

		#endregion

		#endregion
	}
}
