using System.Collections.Generic;

namespace Parametre
{
    /// <summary>
    /// Réglages de confort des fenêtres (dernières valeurs choisies), par fenêtre et par nom
    /// </summary>
    public class ConfortParams
    {
        private readonly Dictionary<string, object> _Valeurs = new Dictionary<string, object>();

        public object GetParam(string Fenetre, string Nom, object Defaut)
        {
            object v;
            return _Valeurs.TryGetValue(Fenetre + "|" + Nom, out v) && v != null ? v : Defaut;
        }

        public void SetParam(string Fenetre, string Nom, object Valeur)
        {
            _Valeurs[Fenetre + "|" + Nom] = Valeur;
        }
    }
}
