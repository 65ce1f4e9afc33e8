using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Xml;

public static class LocalizationXMLReader
{
	public static Dictionary<string, string> Read(string path)
	{
		XmlDocument doc = new XmlDocument();
        WWW www = new WWW(path.Contains("://") ? path : "file://" + path);
        // Busy-waits on the calling thread until loading finishes, so the caller blocks meanwhile.
        while (!www.isDone) { }

        using (MemoryStream sr = new MemoryStream(www.bytes))
        {
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.IgnoreComments = true;
            XmlReader reader = XmlReader.Create(sr, settings);
            doc.Load(reader);
        }

		var result = new Dictionary<string, string>();
		var localizationNodes = doc.GetElementsByTagName("language");
		foreach (XmlNode localizationNode in localizationNodes)
		{
			foreach (XmlNode node in localizationNode.ChildNodes) {
				string key = null;
				// A child with no key attribute throws here. It is logged by its text and skipped.
				try{
					key = node.Attributes ["key"].Value.Trim ();
				}catch(System.Exception){
					Debug.LogError (node.InnerText);
				}
				if (key == null)
					continue;
				// For a duplicate key the first occurrence wins, and later ones are logged and
				// dropped.
				if (result.ContainsKey (key)) {
					Debug.LogError ("LocalizationXMLReader: dublicate key {" + key + "}");
				} else {
					// The key is trimmed, but the stored text is the untrimmed InnerText.
					result.Add (key, node.InnerText);
				}
			}
		}
		return result;
	}

	public static List<LocalizationLanguage> ReadLanguagesFromXML(string path){
		List<LocalizationLanguage> result = new List<LocalizationLanguage> ();
		XmlDocument doc = new XmlDocument();
		WWW www = new WWW(path.Contains("://") ? path : "file://" + path);
		while (!www.isDone) { }

		using (MemoryStream sr = new MemoryStream(www.bytes))
		{
			XmlReaderSettings settings = new XmlReaderSettings();
			settings.IgnoreComments = true;
			XmlReader reader = XmlReader.Create(sr, settings);
			doc.Load(reader);            
		}

		var languageNodes = doc.GetElementsByTagName("language");
		foreach (XmlNode languageNode in languageNodes) {
			// A missing name or localizedName attribute throws here and aborts the whole list.
			result.Add(new LocalizationLanguage(languageNode.Attributes["name"].Value.Trim(), languageNode.Attributes["localizedName"].Value.Trim()));
		}

		return result;
	}

}
