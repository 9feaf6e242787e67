namespace belvitor.db.repo
{
	/// <summary>
	/// Representation of table [in Firebird] in C#
	/// </summary>
	public class VersionRepo
	{
		private long _vID;
		public long vID { 
			get { return _vID; }
			set { _vID = value; }
		}

		private string _vVersion;
		public virtual string vVersion { 
			get { return _vVersion; }
			set { _vVersion = value; }
		}

		public override string ToString()
		{
			// Reads the field, not vVersion, so overrides are bypassed; null until set.
			return _vVersion;
		}
	}
}
