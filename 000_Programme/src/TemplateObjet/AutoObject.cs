/*
 * Deep-copies an object by writing it to XML with XmlSerializer and reading it back, so the copy
 * holds only what that serializer writes.
 */
using System.IO;
using System.Xml.Serialization;

namespace TemplateObjet
{
    /// <summary>
    /// Copies d'objets
    /// </summary>
    public static class AutoObject
    {
        /// <summary>
        /// Copie profonde d'un objet (par son XML)
        /// </summary>
        public static object StaticClone(object Source)
        {
            if (Source == null)
                return null;
            // Uses the runtime type, so a derived object comes back as that type.
            XmlSerializer x = new XmlSerializer(Source.GetType());
            using (StringWriter w = new StringWriter())
            {
                x.Serialize(w, Source);
                using (StringReader r = new StringReader(w.ToString()))
                    return x.Deserialize(r);
            }
        }
    }
}
