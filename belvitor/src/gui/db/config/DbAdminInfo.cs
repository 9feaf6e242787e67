/*
 * Carries a database administrator's user name, password and language as three settable strings,
 * with no checks on their values.
 */
namespace belvitor.gui.db.config
{
	public class DbAdminInfo
	{
		private string _dbaUserName;
		public string dbaUserName
		{
			get {return _dbaUserName;}
			set {_dbaUserName = value;}
		}
		
		private string _dbaPassword;
		public string dbaPassword
		{
			get {return _dbaPassword;}
			set {_dbaPassword = value;}
		}

		private string _dbaLanguage;
		public string dbaLanguage
		{
			get {return _dbaLanguage;}
			set {_dbaLanguage = value;}
		}
	}
}
