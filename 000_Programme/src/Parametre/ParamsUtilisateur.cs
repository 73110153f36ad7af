using System.Collections.Generic;
using TemplateObjet.ParamsControl;

namespace Parametre
{
    /// <summary>
    /// Paramètres de l'utilisateur connecté
    /// </summary>
    public class ParamsUtilisateur : IParamsValues
    {
        public ComportementLocal LocalComportement { get; } = new ComportementLocal();

        /// <summary>Paramètres nommés donnés par le paramétrage (vides sinon)</summary>
        public readonly Dictionary<string, string> Valeurs = new Dictionary<string, string>();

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

        public int GetInt32(string Nom)
        {
            int i;
            int.TryParse(GetString(Nom), out i);
            return i;
        }
    }
}
