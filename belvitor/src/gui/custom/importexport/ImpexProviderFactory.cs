using System;
using System.Collections;
using System.Reflection;
using belvitor.gui.tools;

namespace belvitor.gui.custom.importexport
{
	/// <summary>
	/// Фабрика для создания экземпляров провайдеров импорта/экспорта.
	/// Все провайдеры импорта/экспорта должны находиться
	/// в пакете providers и реализовывать интерфейс
	/// IImpexProvider.
	/// </summary>
	internal class ImpexProviderFactory
	{
		/// <summary>
		/// Providers are found by the namespace of their type, and the interface by its full name
		/// through Type.GetInterface. Renaming or moving either makes every lookup come back empty
		/// or null without an error.
		/// </summary>
		private const string sClassPackage = "belvitor.gui.custom.importexport.providers";
		private const string sClassInterface = "belvitor.gui.custom.importexport.IImpexProvider";

		/// <summary>
		/// Получение имен всех классов провайдеров
		/// импорта/экспорта.
		/// Имя класса провайдера можно получить вызвав
		/// метод <code>GetProviderName()</code> интерфейса
		/// <code>IImpexProvider</code>
		/// </summary>
		/// <returns>Массив строк с именами провайдеров</returns>
		internal static ArrayList GetAllProviderNames()
		{
			// Все типы в пакете       
			ArrayList arAllTypesInPackage = ResUtils.GetTypesInPackage(sClassPackage);
			// Отфильтрируем только тех, кто реализует IImpexProvider
			ArrayList arProvider = new ArrayList();
			// Each call rescans the namespace and builds a new instance of every provider. Nothing
			// is cached, so a provider's constructor runs on every call.
			IImpexProvider impexProvider;
			string sName;
			foreach (Type provider in arAllTypesInPackage)
			{
				// Instantiation uses the public parameterless constructor. A provider without one
				// gets a null constructor and the call throws, which aborts the whole method, not
				// just that type.
				if (provider.GetInterface(sClassInterface) != null)
				{
					// Создаем экземпляр провайдера
					impexProvider = (IImpexProvider)provider.GetConstructor(Type.EmptyTypes).Invoke(null);
					sName = impexProvider.GetProviderName();
					arProvider.Add(sName);
				}
			}
			// The list is sorted by display name with the default culture-aware string comparison,
			// so the order does not follow type discovery.
			arProvider.Sort();
			return arProvider;
		}
		/// <summary>
		/// Получение коротких имен всех классов провайдеров
		/// импорта/экспорта.
		/// Короткое имя класса провайдера можно получить вызвав
		/// метод <code>GetProviderShortName()</code> 
		///  интерфейса <code>IImpexProvider</code>
		/// </summary>
		/// <returns>Массив строк с короткими именами провайдеров</returns>
		internal static ArrayList GetAllProviderShortNames()
		{
			// Все типы в пакете       
			ArrayList arAllTypesInPackage = ResUtils.GetTypesInPackage(sClassPackage);
			// Отфильтрируем только тех, кто реализует IImpexProvider
			ArrayList arProvider = new ArrayList();
			IImpexProvider impexProvider;
			string sShortName;
			foreach (Type provider in arAllTypesInPackage)
			{
				if (provider.GetInterface(sClassInterface) != null)
				{
					// Создаем экземпляр провайдера
					impexProvider = (IImpexProvider)provider.GetConstructor(Type.EmptyTypes).Invoke(null);
					sShortName = impexProvider.GetProviderShortName();
					arProvider.Add(sShortName);
				}
			}
			arProvider.Sort();
			return arProvider;
		}
		/// <summary>
		/// Получение провайдера по его имени.
		/// Имя провайдера можно получить вызвав
		/// метод <code>GetProviderName()</code> интерфейса
		/// <code>IImpexProvider</code>
		/// </summary>
		/// <param name="sProviderName">Имя провайдера</param>
		/// <returns>
		/// Указатель на объект провайдера.
		/// Если такого провайдера нет - возвращает null.
		/// </returns>
		internal static IImpexProvider GetProviderByName(string sProviderName)
		{
			// Все типы в пакете       
			ArrayList arAllTypesInPackage = ResUtils.GetTypesInPackage(sClassPackage);
			IImpexProvider impexProvider;
			string sName;
			foreach (Type provider in arAllTypesInPackage)
			{
				if (provider.GetInterface(sClassInterface) != null)
				{
					// Создаем экземпляр провайдера
					impexProvider = (IImpexProvider)provider.GetConstructor(Type.EmptyTypes).Invoke(null);
					sName = impexProvider.GetProviderName();
					// The comparison is case-sensitive and culture-invariant. If two providers
					// share a name, the first in discovery order wins. A provider returning a null
					// name throws here.
					if (sName.Equals(sProviderName, StringComparison.InvariantCulture))
						return impexProvider;
				}
			}
			return null;
		}
		/// <summary>
		/// Получение провайдера по его короткому имени.
		/// Имя провайдера можно получить вызвав
		/// метод <code>GetProviderShortName()</code> 
		///  интерфейса <code>IImpexProvider</code>
		/// </summary>
		/// <param name="sProviderShortName">Короткое имя провайдера</param>
		/// <returns>
		/// Указатель на объект провайдера.
		/// Если такого провайдера нет - возвращает null.
		/// </returns>
		internal static IImpexProvider GetProviderByShortName(string sProviderShortName)
		{
			// Все типы в пакете       
			ArrayList arAllTypesInPackage = ResUtils.GetTypesInPackage(sClassPackage);
			IImpexProvider impexProvider;
			string sShortName;
			foreach (Type provider in arAllTypesInPackage)
			{
				if (provider.GetInterface(sClassInterface) != null)
				{
					// Создаем экземпляр провайдера
					impexProvider = (IImpexProvider)provider.GetConstructor(Type.EmptyTypes).Invoke(null);
					sShortName = impexProvider.GetProviderShortName();
					if (sShortName.Equals(sProviderShortName, StringComparison.InvariantCulture))
						return impexProvider;
				}
			}
			return null;
		}
		/// <summary>
		/// Получение короткого имени провайдера по его имени.
		/// </summary>
		/// <param name="sProviderName">Имя провайдера</param>
		/// <returns>
		/// Короткое имя провайдера.
		/// Если такого провайдера нет - возвращает null.
		/// </returns>
		internal static string GetProviderShortName(string sProviderName)
		{
			// Все типы в пакете       
			ArrayList arAllTypesInPackage = ResUtils.GetTypesInPackage(sClassPackage);
			IImpexProvider impexProvider;
			string sName, sShortName;
			foreach (Type provider in arAllTypesInPackage)
			{
				if (provider.GetInterface(sClassInterface) != null)
				{
					// Создаем экземпляр провайдера
					impexProvider = (IImpexProvider)provider.GetConstructor(Type.EmptyTypes).Invoke(null);
					sName = impexProvider.GetProviderName();
					sShortName = impexProvider.GetProviderShortName();
					// Only the provider whose full name matches gives its short name. No match
					// yields null, not an empty string.
					if (sName.Equals(sProviderName, StringComparison.InvariantCulture))
						return sShortName;
				}
			}
			return null;
		}
		/// <summary>
		/// Преобразование списка коротких имен провайдеров в список 
		/// полных имен
		/// </summary>
		/// <param name="alShortNames">Список коротких имен</param>
		/// <returns>Список полных имен (строки)</returns>
		internal static ArrayList GetProviderNamesByShortNames(ArrayList alShortNames)
		{
			// Все типы в пакете       
			ArrayList arAllTypesInPackage = ResUtils.GetTypesInPackage(sClassPackage);
			// Output follows discovery order, not the order of alShortNames, and is not sorted.
			// Unknown short names are dropped, and duplicates in the input add nothing.
			ArrayList alNames = new ArrayList();
			IImpexProvider impexProvider;
			string sName, sShortName;
			foreach (Type provider in arAllTypesInPackage)
			{
				if (provider.GetInterface(sClassInterface) != null)
				{
					// Создаем экземпляр провайдера
					impexProvider = (IImpexProvider)provider.GetConstructor(Type.EmptyTypes).Invoke(null);
					sName = impexProvider.GetProviderName();
					sShortName = impexProvider.GetProviderShortName();
					if (alShortNames.Contains(sShortName))
						alNames.Add(sName);
				}
			}
			return alNames;
		}
		/// <summary>
		/// sClassName is the simple class name inside the providers namespace. Without an assembly
		/// name, Type.GetType searches only the calling assembly and the core library, and returns
		/// null when the type is missing.
		/// </summary>
		internal static IImpexProvider GetProviderByClassName(string sClassName)
		{
			// Получаем тип [класса] провайдера
			Type provider = Type.GetType(sClassPackage + "." + sClassName);
			if (provider != null && provider.GetInterface(sClassInterface) != null)
			{
				// Создаем экземпляр провайдера
				IImpexProvider impexProvider = (IImpexProvider)provider.GetConstructor(Type.EmptyTypes).Invoke(null);
				return impexProvider;
			}
			return null;
		}
	}
}
