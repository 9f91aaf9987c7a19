using UnityEngine;
using System.Collections.Generic;
using System.Xml;

/// <summary>
/// The game's texts in English and Russian, read once from Resources/localization.xml: one
/// &lt;text&gt; element per id with its en and ru attributes.
/// </summary>
public static class Localization {

	public static SystemLanguage default_language = Application.systemLanguage;
	private static Dictionary<string,string[]> texts;

	/// <summary>
	/// The Russian text of id when default_language is Russian, else the English one; an id with
	/// no entry comes back as itself.
	/// </summary>
	public static string get(string id){
		if(texts == null){
			texts = new Dictionary<string,string[]>();
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.XmlResolver = null;
			xmlDoc.LoadXml(((TextAsset)Resources.Load("localization")).text);
			foreach(XmlElement e in xmlDoc.GetElementsByTagName("text")){
				texts[e.GetAttribute("id")] = new string[]{e.GetAttribute("en"), e.GetAttribute("ru")};
			}
		}
		string[] t;
		if(id == null || !texts.TryGetValue(id, out t))
			return id;
		if(default_language == SystemLanguage.Russian)
			return t[1];
		return t[0];
	}
}
