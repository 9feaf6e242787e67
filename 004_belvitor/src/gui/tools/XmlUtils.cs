using System;
using System.Xml;

namespace belvitor.gui.tools
{
    class XmlUtils
    {
        internal static string GetAttribute(XmlNode node, string attrName)
        {
            XmlAttribute attr = node.Attributes[attrName];
            string str = attr != null ? attr.Value : null;
            if (str != null)
            {
                return str;
            }
            return string.Empty;
        }

        internal static int GetAttributeInt(XmlNode node, string attrName)
        {
            string str = GetAttribute(node, attrName);
            if (str == null || str.Length == 0)
            {
                return 0;
            }
            return int.Parse(str);
        }

        internal static DateTime GetAttributeDate(XmlNode node, string attrName)
        {
            string str = GetAttribute(node, attrName);
            if (str == null || str.Length == 0)
            {
                return DateTime.MinValue;
            }
            return DateTime.Parse(str);
        }
    }
}
