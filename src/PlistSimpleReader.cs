using System.Collections.Generic;
using System.Xml;

/// <summary>
/// Reads the top dict of an XML plist as name-to-value strings: strings and numbers as written,
/// true and false as "true" and "false". Other values are left out.
/// </summary>
public static class PlistSimpleReader
{
	public static Dictionary<string, string> LoadPlist(string text)
	{
		Dictionary<string, string> plist = new Dictionary<string, string>();
		XmlDocument document = new XmlDocument();
		document.XmlResolver = null;
		document.LoadXml(text);
		XmlNode dict = document.SelectSingleNode("//dict");
		if(dict == null)
		{
			return plist;
		}
		string key = null;
		foreach(XmlNode node in dict.ChildNodes)
		{
			if(node.NodeType != XmlNodeType.Element)
			{
				continue;
			}
			if(node.Name == "key")
			{
				key = node.InnerText;
				continue;
			}
			if(key == null)
			{
				continue;
			}
			if(node.Name == "true" || node.Name == "false")
			{
				plist[key] = node.Name;
			}
			else if(node.Name == "string" || node.Name == "integer" || node.Name == "real")
			{
				plist[key] = node.InnerText;
			}
			key = null;
		}
		return plist;
	}
}
