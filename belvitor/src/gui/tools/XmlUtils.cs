/*
 * Reads XML attributes as strings, ints or dates, and treats a missing attribute as string.Empty,
 * 0 or DateTime.MinValue.
 */
using System;
using System.Xml;

namespace belvitor.gui.tools
{
    class XmlUtils
    {
        internal static string GetAttribute(XmlNode node, string attrName)
        {
            XmlAttribute attr = node.Attributes[attrName];
            string sValue = attr != null ? attr.Value : null;
            if (sValue != null)
            {
                return sValue;
            }
            return string.Empty;
        }

        internal static int GetAttributeInt(XmlNode node, string attrName)
        {
            string sValue = GetAttribute(node, attrName);
            // A missing or empty attribute gives 0, and text such as "12x" makes int.Parse throw.
            if (sValue == null || sValue.Length == 0)
            {
                return 0;
            }
            return int.Parse(sValue);
        }

        internal static DateTime GetAttributeDate(XmlNode node, string attrName)
        {
            string sValue = GetAttribute(node, attrName);
            if (sValue == null || sValue.Length == 0)
            {
                return DateTime.MinValue;
            }
            // DateTime.Parse uses the current culture, so the same text can parse differently on
            // other machines.
            return DateTime.Parse(sValue);
        }
    }
}
