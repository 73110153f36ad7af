/*
 * Holds the settings of an import cron task as public fields, and derives from
 * SerializableXml<CronArgsImportation> so the settings can be stored as XML. String fields start
 * empty, lists start empty, and a few values start at the defaults shown (a coefficient of 1, two
 * true flags, a TypeUniversalMvt member). The nested ImportFile type lets one settings object
 * carry several file-type entries.
 */
using System.Collections.Generic;
using RepCommon;
using System.Xml.Serialization;
using mellaNia.Common;
using NetworkLayer.Utilitaires;
using ralrifen_GestionStock.Metier.Mouvement;
using TemplateObjet;

namespace mellaNia.TacheCron
{
    public class CronArgsImportation : SerializableXml<CronArgsImportation>
    {
        /// <summary>
        /// One entry of TypeFileImport: pairs a file-type string with a TImp value.
        /// </summary>
        public class ImportFile
        {
            public string TypeFile = "";
            public TImp TImp;

            /// <summary>
            /// A public parameterless constructor is needed for XmlSerializer to build instances
            /// when reading XML.
            /// </summary>
            public ImportFile()
            {

            }
        }

        public TImp TypeImportations;


        public string NameFiles = "";
        public List<ImportFile> TypeFileImport = new List<ImportFile>();
        public string No_Param_Referencier = "";

        public string CheminArchive = "";

        public string No_Marque = "";
        public string No_Saison = "";

        public List<string> ListMagasin = new List<string>();

        public string No_Magasin = "";

        public VNWURL URL;

        public string No_MagasinE = "";
        public string No_MagasinR = "";

        public bool DeleteServeur;
        public bool Archive;

        public TypeCde TypeCde;

        public bool SansModifStock;


        /// <summary>
        /// Starts at 1, not at 0 as an unset decimal would.
        /// </summary>
        public decimal Coef_Pa = 1;
        public MetierMvt.TypeUniversalMvt TypeUniversalMvt = MetierMvt.TypeUniversalMvt.MoveFilesStock;


        public bool ForcerMonnaies = false;

        public string No_Sous_Famille = "";

        public bool Promo = false;

        public bool TypeInternet = false;

        public bool TempListe = false;


        public string No_Vendeur = "";

        public string No_Monnaies = "";

        public bool TypeMagasin = true;


        public bool NonReTelechargement = true;

        public string No_Site = "";

        /// <summary>
        /// Parameterless constructor for XML deserialization of the outer type.
        /// </summary>
        public CronArgsImportation() { }
    }
}
