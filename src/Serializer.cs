using System.IO;
using System.Xml.Serialization;

/// <summary>
/// Turns objects into XML text and back, with the framework's XML serializer.
/// </summary>
public static class Serializer
{
	public static string Serialize(object obj)
	{
		using (StringWriter writer = new StringWriter()) {
			new XmlSerializer(obj.GetType()).Serialize(writer, obj);
			return writer.ToString();
		}
	}

	public static T Deserialize<T>(string data)
	{
		using (StringReader reader = new StringReader(data)) {
			return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
		}
	}
}
