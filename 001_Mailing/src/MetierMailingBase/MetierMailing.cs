using System;
using System.ComponentModel;
using System.Linq;
using TemplateObjet;

namespace piu_GestionStock.Metier.Client
{
    /// <summary>
    /// Un mailing (table mailing) : son libellé, le texte de ses SMS et ses bons de remise
    /// </summary>
    public class MetierMailing
    {
        #region Types

        /// <summary>
        /// Champs du client insérables dans un SMS (balise #Nom#) : chacun est la colonne du même nom de la table membre
        /// </summary>
        public enum ChampSMS
        {
            [Description("Nom du client")]
            Nom,
            [Description("Prénom du client")]
            Prenom
        }

        /// <summary>
        /// Calcul du montant des bons de remise
        /// </summary>
        public enum TypeDeBon
        {
            MontantFixe,
            PourCent100,
            PourCent
        }

        /// <summary>
        /// Paramètres des bons de remise émis pour les clients d'un mailing
        /// </summary>
        public class InfoBon : SerializableXml<InfoBon>
        {
            public enum TypeGenerationDate
            {
                SansDate,
                DateFixe,
                NJours
            }

            public bool GenerationBon;
            public TypeDeBon Type;
            public bool PlusCher;
            public decimal Montant;
            public long? NoMonnaies;
            public decimal Seuil;
            public DateTime DateDebut = DateTime.Today;
            public DateTime DateFin = DateTime.Today;
            public DateTime DateValid = DateTime.MaxValue;
            public int NJour;
            public string ArrondiXML = "";

            /// <summary>
            /// Validité des bons : un nombre de jours, sinon une date fixe, sinon sans limite
            /// </summary>
            public TypeGenerationDate GetTypeDateGenerate()
            {
                if (NJour > 0)
                    return TypeGenerationDate.NJours;
                return DateValid == DateTime.MaxValue ? TypeGenerationDate.SansDate : TypeGenerationDate.DateFixe;
            }
        }

        #endregion

        public long NoMailing;
        public string Libelle = "";
        public string SmsMessage { get; set; } = "";
        public InfoBon Bons { get; set; }

        #region Points SMS

        /// <summary>
        /// Mention de désinscription ajoutée à chaque SMS par la plateforme
        /// </summary>
        public const string MentionStop = " STOP XXXXX";

        private const string GSM = "@£$¥èéùìòÇ\nØø\rÅåΔ_ΦΓΛΩΠΨΣΘΞÆæßÉ !\"#¤%&'()*+,-./0123456789:;<=>?¡ABCDEFGHIJKLMNOPQRSTUVWXYZÄÖÑÜ§¿abcdefghijklmnopqrstuvwxyzäöñüà";
        private const string GSMEtendu = "\f^{}\\[~]|€";

        /// <summary>
        /// Nombre de SMS (points) d'un message : 160 caractères de l'alphabet GSM pour un SMS seul, 153 par SMS au-delà
        /// (les caractères étendus comptent double) ; 70 et 67 hors de l'alphabet GSM. AvecStop : mention STOP comprise
        /// </summary>
        public static int PointParSMS(string Texte, bool AvecStop)
        {
            string t = (Texte ?? "") + (AvecStop ? MentionStop : "");
            if (t.Length == 0)
                return 0;
            bool gsm = t.All(c => GSM.IndexOf(c) >= 0 || GSMEtendu.IndexOf(c) >= 0);
            int longueur = gsm ? t.Length + t.Count(c => GSMEtendu.IndexOf(c) >= 0) : t.Length;
            int seul = gsm ? 160 : 70, partie = gsm ? 153 : 67;
            return longueur <= seul ? 1 : (longueur + partie - 1) / partie;
        }

        #endregion
    }
}
