namespace TemplateObjet.API
{
    /// <summary>
    /// Événements d'audit NF525 écrits au journal du traitement
    /// </summary>
    public class SUlogNF525
    {
        private readonly SUlog _Log;

        internal SUlogNF525(SUlog Log)
        {
            _Log = Log;
        }

        /// <summary>
        /// Événement 110 : exportation de données
        /// </summary>
        public void Audit110_ExportationDonnees(string Texte)
        {
            _Log.Info("NF525 110 {0}", Texte);
        }
    }
}
