/*
 * Finds each type in the belvitor.gui.exportdocs.providers package that implements
 * IExportDocsProvider, creates one instance of each in the static constructor and indexes it by
 * the name it reports. Callers read the sorted name list, then fetch the shared instance for a
 * chosen name.
 */
using System.Collections;

using belvitor.gui.tools;

namespace belvitor.gui.exportdocs
{

	internal class ExportDocsFactory{
		
		private static Hashtable hmProviders;	//provider name, IExportDocsProvider
		private static ArrayList alProviderNames;	//list of provider names , ordered alphabetically
		
		static ExportDocsFactory(){
			hmProviders=new Hashtable();
			alProviderNames=new ArrayList();
			ArrayList dataFetcherProvices=ResUtils.GetTypesInPackage("belvitor.gui.exportdocs.providers");
			string sObserverFullname=typeof(IExportDocsProvider).FullName;
			foreach(System.Type data  in dataFetcherProvices){
				if(data.GetInterface(sObserverFullname)!=null){
					// A provider without a public parameterless constructor makes GetConstructor
					// return null, so the static constructor fails and the whole factory becomes
					// unusable.
					IExportDocsProvider provider=(IExportDocsProvider)data.GetConstructor(System.Type.EmptyTypes).Invoke(null);
					string sProviderName=provider.GetProviderName();
					// Two providers reporting the same name make Hashtable.Add throw.
					hmProviders.Add(sProviderName,provider);
					alProviderNames.Add(sProviderName);
				}				
			}
			alProviderNames.Sort();
		}
		internal static ArrayList GetAllExportDocsProviders(){
			return alProviderNames;
		}
		
		internal static IExportDocsProvider GetExportDocsProvider(string sProviderName){
			if(!hmProviders.Contains(sProviderName))
				throw new System.Exception("No export-docs provider for name: "+sProviderName);
			return (IExportDocsProvider)hmProviders[sProviderName];
		}
	}
}
