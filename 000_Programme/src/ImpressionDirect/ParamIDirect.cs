using System.Configuration;

namespace ImpressionDirect
{
    /// <summary>
    /// Paramètres de l'impression directe du poste (imprimante ticket…), lus dans le fichier de paramètres
    /// </summary>
    public static class ParamIDirect
    {
        public static class OptionIDirect
        {
            /// <summary>
            /// Port de l'imprimante ticket (clé PortTicket) ; « Virtuel » : pas d'imprimante, le ticket n'est pas imprimé
            /// </summary>
            public static readonly Port PortTicket = new Port(ConfigurationManager.AppSettings["PortTicket"] ?? "");
        }

        /// <summary>
        /// Port d'une imprimante
        /// </summary>
        public class Port
        {
            public string Nom;

            public Port(string Nom) { this.Nom = Nom; }

            public bool IsVirtuel { get { return Nom == "Virtuel"; } }
        }
    }
}
