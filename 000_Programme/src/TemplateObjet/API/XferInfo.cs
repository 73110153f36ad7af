using System.Net;

namespace TemplateObjet.API
{
    /// <summary>
    /// Informations d'un transfert HTTP : statut, type et taille du contenu, en-têtes de la réponse
    /// </summary>
    public class XferInfo
    {
        public HttpStatusCode StatusCode { get; set; }

        public string ContentType { get; set; }

        public long ContentLength { get; set; }

        public WebHeaderCollection Headers { get; set; }
    }
}
