namespace TemplateObjet.API
{
    /// <summary>
    /// Réglages d'un appel à une API REST/JSON : chacun, s'il est donné, remplace celui du client
    /// </summary>
    public class RestJsonApiArgs
    {
        /// <summary>
        /// Délai de la requête et de ses lectures/écritures, en millisecondes
        /// </summary>
        public int? Timeout { get; set; }

        public bool? AllowReadStreamBuffering { get; set; }

        public bool? AllowWriteStreamBuffering { get; set; }

        /// <summary>
        /// Rempli avec les informations de la réponse, s'il est donné
        /// </summary>
        public XferInfo XferInfo { get; set; }
    }
}
