using System.IO;
using System.Runtime.Serialization.Json;
using System.Text;

namespace TemplateObjet
{
    /// <summary>
    /// Objet (contrat de données) écrit en JSON
    /// </summary>
    public class SerializableJSON<T>
    {
        public static string ToJSON(T Objet)
        {
            // un type non public (classe imbriquée privée) que le contrat de données refuse : écrit par Json.NET
            if (!typeof(T).IsVisible)
                return Newtonsoft.Json.JsonConvert.SerializeObject(Objet);
            using (MemoryStream m = new MemoryStream())
            {
                new DataContractJsonSerializer(typeof(T)).WriteObject(m, Objet);
                return Encoding.UTF8.GetString(m.ToArray());
            }
        }

        /// <summary>
        /// Cet objet en JSON
        /// </summary>
        public string ToJSON()
        {
            return ToJSON((T)(object)this);
        }
    }
}
