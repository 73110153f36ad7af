using System.Collections.Generic;
using mellaNia.ExportationEDI;
using NetworkLayer.Utilitaires;
using TemplateObjet;

namespace mellaNia.TacheCron
{
    /// <summary>
    /// Paramètres de la tâche « Exportation EDI » (XML)
    /// </summary>
    public class CronArgsExportEDI : SerializableXml<CronArgsExportEDI>
    {
        #region Données par marque et par magasin

        /// <summary>
        /// Marque exportée et son identifiant chez le fournisseur
        /// </summary>
        public class DonneParMarque
        {
            public string No_Marque = "";
            public bool Actif;
            public string IdentificationDuFournisseur = "";
        }

        /// <summary>
        /// Magasin exporté et ses codes chez le destinataire
        /// </summary>
        public class DonneParMagasin
        {
            public string No_Magasin = "";
            public bool Actif;
            public string IdentificationDuMagasin = "";
            public string CodeInterne_API = "";
            public string CodeArticle_ZZZ = "";
            public string CodeVte_FG = "";
            public string Code_X47 = "";
        }

        #endregion

        public TypeExportEdit TypeExportEdit;

        /// <summary>
        /// Un segment par ligne dans le fichier
        /// </summary>
        public bool RetourAlaLigne;

        /// <summary>
        /// Fichier envoyé comme texte du courriel (URL « email… »)
        /// </summary>
        public bool MessageEdi;

        public VNWURL URL = new VNWURL();
        public string EmailSubject = "";
        public string EmailAddress = "";
        public bool SansBuffer;

        public string IdentificationDeLEmetteur = "";
        public string IdentificationDuDestinataire = "";
        public string No_Fournisseur = "";

        /// <summary>
        /// Nombre de jours exportés avant la date de la tâche
        /// </summary>
        public int XJouDebut;

        /// <summary>
        /// Ventes insérées depuis la dernière exécution (sinon : par date de vente)
        /// </summary>
        public bool OneInsert;

        /// <summary>
        /// Marques (par no_marque)
        /// </summary>
        public List<DonneParMarque> Marques = new List<DonneParMarque>();

        /// <summary>
        /// Magasins (par no_magasin)
        /// </summary>
        public List<DonneParMagasin> Magasins = new List<DonneParMagasin>();

        public CronArgsExportEDI() { }
    }
}
