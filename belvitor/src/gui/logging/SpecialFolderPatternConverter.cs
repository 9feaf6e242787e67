/*
 * Writes a folder path into a log4net pattern based on the converter's Option. "AppLogDir" in any
 * letter case gives the personal log directory. Other options are read as a special folder name.
 * If either lookup throws, the environment variable named by Option is written instead.
 */
using System;
using System.Runtime.CompilerServices;
using System.IO;
using log4net.Core;
using log4net.Util;
using belvitor.gui.tools;

namespace belvitor.gui.logging
{
    /// <summary>
    /// Converts special folders into corresponding folder paths and 
    /// writes them to log4net's log pattern.
    /// </summary>
    internal class SpecialFolderPatternConverter : PatternConverter
    {
        public override void Convert(TextWriter writer, object state)
        {
            try
            {
                if (Option.Equals("AppLogDir", StringComparison.InvariantCultureIgnoreCase))
                {
                    string folder = Globals.GetPersonalLogDir();
                    writer.Write(folder);
                }
                else
                {
                    // Parsing ignores case, so "applicationdata" maps to ApplicationData. An
                    // unknown name throws and drops into the catch below.
                    Environment.SpecialFolder specialFolder = (Environment.SpecialFolder)Enum.Parse(typeof(Environment.SpecialFolder), Option, true);
                    writer.Write(Environment.GetFolderPath(specialFolder));
                }
            }
            catch (Exception) // not found, call the GetEnvironmentVariable
            {
                // A failure while resolving AppLogDir also lands here. An unset variable yields
                // null, which TextWriter.Write outputs as nothing.
                string envVariable = Environment.GetEnvironmentVariable(Option);
                writer.Write(envVariable);
            }
        }
    }
}
