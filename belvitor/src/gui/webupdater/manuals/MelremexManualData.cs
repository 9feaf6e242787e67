/*
 * Holds the ID, description, version, version date and download link of one manual entry. ToString
 * returns Description for display, and CompareTo orders entries by Description.
 */
using System;

namespace belvitor.gui.webupdater.manuals
{
	public  class MelremexManualData:IComparable
	{
		private long pmID;
		private string pmDescription;
		private string pmVersion;
		private DateTime pmVersionDate;
		private string pmDownloadLink;
      
		public long ID
		{
			set{pmID=value;}
			get{return pmID;}
		}
		public string Description
		{
			set{pmDescription=value;}
			get{return pmDescription;}
		}
		public string Version
		{
			set{pmVersion=value;}
			get{return pmVersion;}
		}
		public DateTime VersionDate
		{
			set{pmVersionDate=value;}
			get{return pmVersionDate;}
		}
		public string DownloadLink
		{
			set{pmDownloadLink=value;}
			get{return pmDownloadLink;}
		}
		
		public override string ToString()
		{
			return Description;
		}

		#region IComparable Members

		/// <summary>
		/// Any object of another type compares as equal (0); a null Description on this instance
		/// throws NullReferenceException.
		/// </summary>
		public int CompareTo(object obj)
		{
			if(obj is MelremexManualData)
				return Description.CompareTo(((MelremexManualData)obj).Description);
			else
				return 0;
		}

		#endregion
	}
}
