using TemplateObjet.ParamsControl;

namespace PlugIns
{
    /// <summary>
    /// Module chargé par le programme : donne son nom et ses entrées de menu
    /// </summary>
    public abstract class Plugin
    {
        /// <summary>
        /// Reçoit la liste des paramètres du programme au chargement
        /// </summary>
        public virtual void SetParamsList(ParamsSet Params)
        {
        }

        protected abstract string GetName();

        protected abstract PluginEntry[] GetEntries();

        /// <summary>
        /// Ordre de chargement (le plus petit d'abord)
        /// </summary>
        protected virtual int GetPriority()
        {
            return 0;
        }

        /// <summary>
        /// Spécifiques de licence que le module exige ("" : aucun)
        /// </summary>
        protected virtual string GetSpecificsNeed()
        {
            return "";
        }

        #region accès du programme
        internal string Nom { get { return GetName(); } }
        internal PluginEntry[] Entrees { get { return GetEntries(); } }
        internal int Priorite { get { return GetPriority(); } }
        internal string Specifiques { get { return GetSpecificsNeed(); } }
        #endregion
    }
}
