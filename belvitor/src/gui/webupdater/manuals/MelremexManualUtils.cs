/*
 * Turns an XML string into a list of manual entries, one per manual element under a root manuals
 * element, filling description, version, version date and download link from attributes through
 * XmlUtils helpers. Null or empty input, or a missing manuals root, yields an empty list.
 */
using System;
using System.Collections.Generic;
using System.Xml;

using belvitor.gui.tools;


namespace belvitor.gui.webupdater.manuals{
    class MelremexManualUtils {
        internal static List<MelremexManualData> GetManualsList(string sManualsXml) {
            List<MelremexManualData> otfieldsAsList = new List<MelremexManualData>();
            if(sManualsXml == null || sManualsXml.Length == 0)
                return otfieldsAsList;

            XmlDocument xmlObj = new XmlDocument();
            // With no resolver, loading cannot fetch external DTDs or entities.
            xmlObj.XmlResolver = null;
            // Malformed XML makes Load throw, and nothing here catches it.
            xmlObj.Load(new System.IO.StringReader(sManualsXml));
            XmlNode otfieldsNode = xmlObj.SelectSingleNode("manuals");

            if(otfieldsNode == null)
                return otfieldsAsList;

            XmlNodeList otfieldNodeList = otfieldsNode.SelectNodes("manual");

            if(otfieldNodeList == null)
                return otfieldsAsList;

            MelremexManualData otField;

            // Entries keep the document order of the manual elements.
            foreach(XmlNode oXmlNode in otfieldNodeList) {
                otField = new MelremexManualData();

                otField.Description = XmlUtils.GetAttribute(oXmlNode,"descr");
                otField.Version = XmlUtils.GetAttribute(oXmlNode,"version");
                otField.VersionDate = XmlUtils.GetAttributeDate(oXmlNode,"versionDate");
                otField.DownloadLink = XmlUtils.GetAttribute(oXmlNode,"download");
                otfieldsAsList.Add(otField);
            }

            return otfieldsAsList;
        }
    }
}
