using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using TemplateObjet.ParamsControl;

namespace Parametre
{
    /// <summary>
    /// Paramètres de l'utilisateur connecté
    /// </summary>
    public class ParamsUtilisateur : IParamsValues
    {
        public ComportementLocal LocalComportement { get; } = new ComportementLocal();

        /// <summary>Paramètres nommés donnés par le paramétrage : ceux du fichier de paramètres (vides sinon)</summary>
        public readonly Dictionary<string, string> Valeurs = new[] { "IdentDefaut", "ParamsCarteDefaut" }.ToDictionary(n => n, n => ConfigurationManager.AppSettings[n] ?? "");

        /// <summary>
        /// Paramètre nommé ; les noms des catégories et des niveaux (ParamsClassNameCatN, ParamsClassNameNivN) sont ceux
        /// du comportement local
        /// </summary>
        public string GetString(string Nom)
        {
            string v;
            if (Valeurs.TryGetValue(Nom, out v))
                return v;
            if (Nom.StartsWith("ParamsClassNameCat"))
                return (string)typeof(ComportementLocal).GetField("Categorie" + Nom.Substring(18))?.GetValue(LocalComportement) ?? "";
            if (Nom.StartsWith("ParamsClassNameNiv"))
                return (string)typeof(ComportementLocal).GetField("Niveau" + Nom.Substring(18))?.GetValue(LocalComportement) ?? "";
            return "";
        }

        /// <summary>Licence du poste</summary>
        public IOLicence.Licence Licence { get { return LienSGBDM.SGBDM.Replicateur.CurrentLicence; } }

        /// <summary>Paramètres nommés typés (sexe par défaut des clients importés, du fichier de paramètres…)</summary>
        public readonly Dictionary<string, object> Objets = new Dictionary<string, object>
        {
            { "SexeDefaut", Enum.TryParse(ConfigurationManager.AppSettings["SexeDefaut"], true, out ralrifen_Clients.Sexe s) ? s : ralrifen_Clients.Sexe.Inconnue }
        };

        public object GetValue(string Nom)
        {
            object v;
            return Objets.TryGetValue(Nom, out v) ? v : null;
        }

        public int GetInt32(string Nom)
        {
            int i;
            int.TryParse(GetString(Nom), out i);
            return i;
        }
    }
}
