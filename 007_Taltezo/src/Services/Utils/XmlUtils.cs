/*
 * Returns the inner text of the first node an XPath selects under a node, or "" if none matches.
 */
using System.Web;
using System.Xml;
using System.Xml.XPath;

namespace Taltezo.Services.Utils
{
	public static class XmlUtils
	{
		public static string GetNodeText(XmlNode node, string xpath)
		{
			XmlNode val = node.SelectSingleNode(xpath);
			if (val == null)
			{
				return "";
			}
			else
			{
				return val.InnerText;
			}
		}

	}
}
