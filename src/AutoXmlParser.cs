using System.Xml;
using UnityEngine;

/// <summary>
/// Reads attributes of the XML text assets under Resources; create adds it to an object and makes
/// it the shared instance.
/// </summary>
public class AutoXmlParser : MonoBehaviour
{
	public static AutoXmlParser Instance = null;

	public static AutoXmlParser create(GameObject obj)
	{
		Instance = obj.AddComponent<AutoXmlParser>();
		return Instance;
	}

	/// <summary>
	/// The attribute of the first element in file whose keyAttribute equals keyValue; null when
	/// none does.
	/// </summary>
	public string getAttributeFind(string file, string keyAttribute, string keyValue, string attribute)
	{
		XmlDocument doc = new XmlDocument();
		doc.LoadXml(Resources.Load<TextAsset>(file).text);
		foreach (XmlElement element in doc.GetElementsByTagName("*"))
		{
			if (element.GetAttribute(keyAttribute) == keyValue)
				return element.GetAttribute(attribute);
		}
		return null;
	}
}
