using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using TemplateObjet;
using TemplateObjet.ParamsControl.TypeParametre;

namespace mellaNia.Common
{
    /// <summary>
    /// Profil d'importation d'un référencier (param_referencier.donneexml) : un InfoImportation par type d'importation
    /// </summary>
    public class OptionImp : SerializableXml<OptionImp>
    {
        public List<InfoImportation> InfoImportations = new List<InfoImportation>();

        /// <summary>Le paramétrage du type ; créé (champs et options par défaut) au premier accès</summary>
        [XmlIgnore]
        public InfoImportation this[TImp Imp]
        {
            get
            {
                InfoImportation ii = InfoImportations.Find(i => i.Imp == Imp);
                if (ii == null)
                    InfoImportations.Add(ii = new InfoImportation(Imp));
                return ii;
            }
        }

        /// <summary>Arrondi par défaut des prix de vente calculés : au centime le plus proche</summary>
        public static Arrondi DefDefautArrondi()
        {
            return new Arrondi { Pas = 0.01m, Type = Arrondi.TypeArrondi.Proche };
        }
    }
}
