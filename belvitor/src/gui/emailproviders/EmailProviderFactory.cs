using System;
using System.Collections;
using System.Reflection;

namespace belvitor.gui.emailproviders {

    /// <summary>
    /// One shared instance per provider, built once when the type is first touched.
    /// </summary>
    internal class EmailProviderFactory {

        static Hashtable hmProviders;
        static ArrayList alProviderNames;

        static EmailProviderFactory() {
            hmProviders = new Hashtable();
            alProviderNames = new ArrayList();
            //dodaj u hashtable instance -a tako iz paketa dobiti listu svih klasa koje besplatno se
            //mogu dodati
            ArrayList alTypes = tools.ResUtils.GetTypesInPackage("belvitor.gui.emailproviders.providers");
            // Each provider needs a public parameterless constructor; otherwise the call on null
            // throws and type initialization fails.
            foreach (Type oTypeTmp in alTypes) {
                //uzmi samo one koji implementiraju ovaj interface
                if (oTypeTmp.GetInterface("belvitor.gui.emailproviders.IEmailProvider") != null) {
                    //napravi instancu protokoma za slanje maila
                    IEmailProvider oMailProviderTemp = (IEmailProvider)oTypeTmp.GetConstructor(Type.EmptyTypes).Invoke(null);
                    //stavi ju u hash tablu pod ključ njenog imena
                    string sMailTransportAgentTempName = oMailProviderTemp.GetProviderName();
                    // Hashtable.Add throws on a duplicate key, so two providers with the same name
                    // abort initialization.
                    hmProviders.Add(sMailTransportAgentTempName, oMailProviderTemp);
                    //ubaci i u arraylistu ključeva
                    alProviderNames.Add(sMailTransportAgentTempName);
                }
            }//foreach nađenim svim tipovima
            //Da budu poslagani po abecedi
            alProviderNames.Sort();
        }//static EmailProviderFactory


        /// <summary>
        /// Hands out the shared list itself, so changes made by a caller are seen everywhere.
        /// </summary>
        internal static ArrayList GetAllEmailProviders() {
            return alProviderNames;
        }//GetAllEmailProviders


        /** Return the singleton instance of the EmailProvider for a given protocol. */
        internal static IEmailProvider GetEmailProvider(string sProviderName) {
            // A null name throws ArgumentNullException from Contains before this check.
            if (!hmProviders.Contains(sProviderName))
                throw new Exception("No e-mail provider for name: " + sProviderName);
            return (IEmailProvider)hmProviders[sProviderName];
        }//GetEmailProvider

    }
}//namespace belvitor.gui.emailproviders
