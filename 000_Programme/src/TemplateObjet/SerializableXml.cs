/*
 * Base for types that read and write themselves as XML with an XmlSerializer for T; the instance
 * methods serialize this as T, so a class derives from SerializableXml of itself.
 */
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

        /// <summary>
        /// The caller keeps the reader and disposes it.
        /// </summary>
        public static T LoadFromXML(TextReader XML)
        {
            return (T)new XmlSerializer(typeof(T)).Deserialize(XML);
        }

        public void SaveToXmlFile(string Chemin)
        {
            // Overwrites the file, in UTF-8 without a byte order mark.
            using (StreamWriter w = new StreamWriter(Chemin, false, new System.Text.UTF8Encoding(false)))
                new XmlSerializer(typeof(T)).Serialize(w, this);
        }

        /// <summary>
        /// L'objet du fichier XML, null si le fichier n'est pas lisible
        /// </summary>
        public static T LoadFromXmlFileWithError(string Fichier)
        {
            try
            {
                using (StreamReader r = new StreamReader(Fichier))
                    return (T)new XmlSerializer(typeof(T)).Deserialize(r);
            }
            catch (System.Exception)
            {
                // Any failure, whether a missing file or bad XML, gives default(T), which is null
                // for a class.
                return default(T);
            }
        }

        public string ToXml()
        {
            using (StringWriter w = new StringWriter())
            {
                // StringWriter is UTF-16, so the XML declaration says utf-16.
                new XmlSerializer(typeof(T)).Serialize(w, this);
                return w.ToString();
            }
        }
    }
}
