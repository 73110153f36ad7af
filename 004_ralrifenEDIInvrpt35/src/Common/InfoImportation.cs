using System;
using System.Collections.Generic;

namespace mellaNia.Common
{
    /// <summary>
    /// Paramétrage d'un type d'importation : la place de chaque champ et la valeur de chaque option
    /// </summary>
    public class InfoImportation
    {
        public TImp Imp;
        public List<InfoChamp> InfoChamps = new List<InfoChamp>();
        public List<InfoParam> InfoParams = new List<InfoParam>();

        public InfoImportation() { }

        /// <summary>Un type neuf : tous les champs (sans place) et toutes les options (valeur par défaut)</summary>
        public InfoImportation(TImp Imp)
        {
            this.Imp = Imp;
            foreach (ChampDImportation c in Enum.GetValues(typeof(ChampDImportation)))
                InfoChamps.Add(new InfoChamp(c));
            foreach (OptionImportion o in Enum.GetValues(typeof(OptionImportion)))
                InfoParams.Add(new InfoParam(Imp, o));
        }

        /// <summary>Le champ ; ajouté sans place s'il manque au paramétrage enregistré</summary>
        public InfoChamp this[ChampDImportation Champ]
        {
            get
            {
                InfoChamp ic = InfoChamps.Find(c => c.TypeChamp == Champ);
                if (ic == null)
                    InfoChamps.Add(ic = new InfoChamp(Champ));
                return ic;
            }
        }

        /// <summary>L'option ; ajoutée avec sa valeur par défaut si elle manque au paramétrage enregistré</summary>
        public InfoParam this[OptionImportion Option]
        {
            get
            {
                InfoParam ip = InfoParams.Find(p => p.OptionImportion == Option);
                if (ip == null)
                    InfoParams.Add(ip = new InfoParam(Imp, Option));
                return ip;
            }
        }
    }
}
