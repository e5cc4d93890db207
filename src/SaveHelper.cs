/*
 * Extension methods that turn any object into an XML string with XmlSerializer and back;
 * SaveManager uses them to keep its state in one PlayerPrefs string.
 */
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;

public static class SaveHelper {
	public static string Serialize<T>(this T toSerialize)
	{
		XmlSerializer xml = new XmlSerializer (typeof(T));
		StringWriter writer = new StringWriter ();
		xml.Serialize (writer, toSerialize);
		return writer.ToString();
	}
	public static T Deserialize<T>(this string toDeserialize)
	{
		XmlSerializer xml = new XmlSerializer (typeof(T));
		StringReader reader = new StringReader (toDeserialize);
		XmlReaderSettings settings = new XmlReaderSettings ();
		// Reading ignores DTDs and resolves no external resources.
		settings.DtdProcessing = DtdProcessing.Ignore;
		settings.XmlResolver = null;
		XmlReader xmlReader = XmlReader.Create (reader, settings);
		return (T)xml.Deserialize (xmlReader);
	}
}
