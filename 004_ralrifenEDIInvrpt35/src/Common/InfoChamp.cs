using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace mellaNia.Common
{
    /// <summary>
    /// Place d'un champ dans le fichier importé (colonne, ou positions de début et de fin) et ses filtres
    /// </summary>
    public class InfoChamp
    {
        public ChampDImportation TypeChamp;
        public int Colonne;
        public int Debut;
        public int Fin;

        #region Filtres (FiltreChamp)
        /// <summary>Colonne du champ collé à celui-ci (inter-champs)</summary>
        public int IChaColonne;
        /// <summary>Caractères mis entre les deux champs</summary>
        public string Caracteres = "";
        /// <summary>Condition de sous-famille de l'inter-champs</summary>
        public string Condition = "";
        public bool InterChamps;
        public bool Filtre;
        /// <summary>Table de conversion valeur du fournisseur → référence polaris</summary>
        public List<InfoFiltre> InfoFiltres = new List<InfoFiltre>();
        /// <summary>Textes retirés de la valeur</summary>
        public List<InfoFiltreSupp> Supprimers = new List<InfoFiltreSupp>();
        #endregion

        /// <summary>Valeur du champ sur la ligne en cours d'importation</summary>
        [XmlIgnore]
        public string Champ = "";

        public InfoChamp() { }

        public InfoChamp(ChampDImportation TypeChamp)
        {
            this.TypeChamp = TypeChamp;
        }

        /// <summary>Le champ est lu dans le fichier : une colonne ou une position de fin lui est donnée</summary>
        [XmlIgnore]
        public bool Actif
        {
            get { return Colonne > 0 || Fin > 0; }
        }

        /// <summary>Valeur oui / non du champ (1, o, oui, y, yes, true, vrai)</summary>
        [XmlIgnore]
        public bool ChampBool
        {
            get
            {
                switch ((Champ ?? "").Trim().ToLower())
                {
                    case "1": case "o": case "oui": case "y": case "yes": case "true": case "vrai": return true;
                }
                return false;
            }
        }
    }

    /// <summary>
    /// Conversion d'une valeur du fournisseur (ChampBrut) en référence polaris (ChampFiltrer)
    /// </summary>
    public class InfoFiltre
    {
        public string ChampBrut = "";
        public string ChampFiltrer = "";
    }

    /// <summary>
    /// Texte retiré de la valeur d'un champ
    /// </summary>
    public class InfoFiltreSupp
    {
        public string Filtre = "";
    }
}
