using System.IO;
using System.Xml.Serialization;

namespace TemplateObjet
{
    /// <summary>
    /// Objet qui s'enregistre et se relit en XML
    /// </summary>
    public class SerializableXml<T>
    {
        public static T LoadFromXML(string XML)
        {
            using (StringReader r = new StringReader(XML))
            {
                return (T)new XmlSerializer(typeof(T)).Deserialize(r);
            }
        }

        public string ToXml()
        {
            using (StringWriter w = new StringWriter())
            {
                new XmlSerializer(typeof(T)).Serialize(w, this);
                return w.ToString();
            }
        }
    }
}
