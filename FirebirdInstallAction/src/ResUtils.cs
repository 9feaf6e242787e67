/*
 * Reads an embedded resource from the executing assembly into a byte array, looked up by its
 * manifest name.
 */
using System;
using System.IO;
using System.Reflection;

namespace FirebirdInstallAction {
    class ResUtils {
        /// <summary>
        /// Returns null for an unknown name, because the null stream makes r.Length throw and the
        /// catch swallows it. The whole resource is taken with one Read call.
        /// </summary>
        internal static byte[] GetResourceBytes(string sResFileName) {
            Stream r = null;
            try {
                Assembly asm = Assembly.GetExecutingAssembly();
                r = asm.GetManifestResourceStream(sResFileName);
                byte[] b = new byte[r.Length];
                r.Read(b, 0, b.Length);
                r.Close();
                r = null;
                return b;
            } catch (Exception) {
                return null;
            } finally {
                if (r != null) r.Close();
            }
        }
    }
}
