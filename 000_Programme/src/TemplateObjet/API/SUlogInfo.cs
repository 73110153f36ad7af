using System.Linq;

namespace TemplateObjet.API
{
    /// <summary>
    /// Résumé d'un journal pour le message de résultat d'une tâche
    /// </summary>
    public static class SUlogInfo
    {
        public static string GetLien(SUlog Log)
        {
            int erreurs, attentions;
            lock (Log.Lignes)
            {
                erreurs = Log.Lignes.Count(l => l.Contains(" ERREUR "));
                attentions = Log.Lignes.Count(l => l.Contains(" ATTENTION "));
            }
            return string.Format("Journal : {0} ligne(s), {1} erreur(s), {2} avertissement(s)", Log.Lignes.Count, erreurs, attentions);
        }
    }
}
