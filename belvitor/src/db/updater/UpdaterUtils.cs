/*
 * Reads the chain of database upgrade steps from an embedded XML resource and decides whether the
 * stored data and repository versions lag behind the running assembly. HibernateUtil supplies the
 * stored versions, and an empty or null one counts as "1.0.0". GetUpdaterStartVersion chooses the
 * lower stored version. GetVersionsList then takes that version and links steps by matching each
 * step's VersionTo to the next step's VersionFrom. Every version is treated as an x.y.z string.
 */
using System;
using System.IO;
using System.Xml;
using System.Collections.Generic;
using System.Collections;
using System.Reflection;

using belvitor.gui.tools;

namespace belvitor.db.updater
{
	/// <summary>
	/// Summary description for UpdaterUtils.
	/// </summary>
	internal class UpdaterUtils
	{
		/// <summary>
		/// Each "version" element becomes one VersionContainer built from its attributes. Attribute
		/// names are matched in lower case, unknown attributes are ignored and all other node kinds
		/// are skipped. If the resource is missing, an empty list is returned. On an exception, the
		/// error is shown through Globals.ShowError and the entries read up to that point are
		/// returned.
		/// </summary>
		internal static IList<VersionContainer> GetAllVersionsList() 
		{
			IList<VersionContainer> vcList=new List<VersionContainer>();
			Stream mStream=null;
			XmlTextReader reader=null;
			try
			{
				mStream=ResUtils.GetResourceStream("belvitor.gui.db.updater.versionupdates.xml");

				if(mStream==null)
					return vcList;

				reader=new XmlTextReader(mStream);
				// With no resolver, the reader does not fetch external DTDs or entities named in
				// the resource.
				reader.XmlResolver=null;

				while(reader.Read())
				{
					switch(reader.NodeType)
					{
						case XmlNodeType.Element :
							if(reader.Name=="version")
							{
								VersionContainer vc=new VersionContainer();
								while(reader.MoveToNextAttribute())
								{
									switch(reader.Name.ToLower())
									{
										case "from" : vc.VersionFrom=reader.Value; break;
										case "to" : vc.VersionTo=reader.Value; break;
										case "scriptdata" : vc.ScriptDbData=reader.Value; break;
										case "scriptrepo" : vc.ScriptDbRepo=reader.Value; break;
										case "classdata" : vc.ClassDbData=reader.Value; break;
										case "classrepo" : vc.ClassDbRepo=reader.Value; break;
										case "message" : vc.DisplayMessage=reader.Value; break;
										
									}
								}
								vcList.Add(vc);
							}
							break;

						case XmlNodeType.Attribute :
							break;
            
						case XmlNodeType.Text :
							break;
  
						case XmlNodeType.EndElement :
							break;
					}
				}
			}
			catch(Exception ex)
			{
				Globals.ShowError(ex);
			}
			finally
			{
				if(reader!=null)
					reader.Close();
			}

			return vcList;
		}

		/// <summary>
		/// Walks the full list once in file order, so steps are found only if they are listed in
		/// upgrade order. Example: from "1.0.0" to "1.2.0" with entries 1.0.0→1.1.0 and 1.1.0→1.2.0
		/// returns both. If sVerTo is never reached, every step linked so far is returned.
		/// </summary>
		internal static IList<VersionContainer> GetVersionsList(string sVerFrom,string sVerTo)
		{
			IList<VersionContainer> vcAllList=GetAllVersionsList();
			IList<VersionContainer> vcRelList=new List<VersionContainer>();

			string sCurVerFrom=sVerFrom;
			foreach(VersionContainer vc in vcAllList)
			{
				if(vc.VersionFrom.Equals(sCurVerFrom))
				{
					vcRelList.Add(vc);
					sCurVerFrom=vc.VersionTo;

					if(sCurVerFrom.Equals(sVerTo))
						break;
				}
			}
			
			return vcRelList;
		}

		/// <summary>
		///  x.y.z !!!
		/// </summary>
		internal static string GetAssemblyVersion()
		{
			Version ver=Assembly.GetExecutingAssembly().GetName().Version;
			String sVer=ver.Major+"."+ver.Minor+"."+ver.Build;
			return sVer;
		}
		internal static string GetVersionData()
		{
			string sVerData=HibernateUtil.VersionData;
			if(sVerData==null || sVerData.Length==0)
				sVerData="1.0.0";
			return sVerData;
		}
		internal static string GetVersionRepo()
		{
			string sVerRepo=HibernateUtil.VersionRepo;
			if(sVerRepo==null || sVerRepo.Length==0)
				sVerRepo="1.0.0";
			return sVerRepo;
		}
		internal static bool IsUpdateNeeded()
		{
			string sVer=GetAssemblyVersion();
			// Strings are compared exactly, so an update is reported unless both stored versions
			// equal the assembly version.
			bool bItsTheLatestVresion= sVer.Equals(GetVersionData()) && sVer.Equals(GetVersionRepo());
			return !bItsTheLatestVresion;
		}
		/// <summary>
		/// Returns the lower of the two stored versions, comparing each part as a number. For
		/// example, data "1.2.0" against repo "1.10.0" differs at the second part, 2 &lt; 10, so
		/// "1.2.0" is returned. Equal versions return the data version. A version without exactly
		/// three parts throws, and int.Parse throws on a part that is not a number.
		/// </summary>
		internal static string GetUpdaterStartVersion()
		{
			string[] sParts1=GetVersionData().Split(".".ToCharArray());
			if(sParts1.Length!=3)
				throw new Exception("Version of DB data is with wrong format: "+GetVersionData()+". Must be x.y.z!");

			string[] sParts2=GetVersionRepo().Split(".".ToCharArray());
			if(sParts2.Length!=3)
				throw new Exception("Version of DB repo is with wrong format: "+GetVersionRepo()+". Must be x.y.z!");

			for(int i=0;i<3;i++)
			{
				int iPart1=int.Parse(sParts1[i]);
				int iPart2=int.Parse(sParts2[i]);
				if(iPart1<iPart2)
					return GetVersionData();
				if (iPart1 > iPart2)
					return GetVersionRepo();
			}
		
			return GetVersionData();
		}
		internal static string GetLangData()
		{
			return HibernateUtil.LangData;
		}
		internal static string GetLangRepo()
		{
			return HibernateUtil.LangRepo;
		}
	}
}
