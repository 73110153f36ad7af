using TemplateObjet;

namespace ralrifen_Systeme.Utilitaire
{
    /// <summary>
    /// Tâche automatisée avec ses paramètres (XML édité par son contrôle de paramétrage)
    /// </summary>
    public abstract class CronTacheWithArgs<T> : CronTache where T : SerializableXml<T>, new()
    {
        protected T _Configuration = new T();

        internal override void Configurer(string XML)
        {
            _Configuration = string.IsNullOrEmpty(XML) ? new T() : SerializableXml<T>.LoadFromXML(XML);
        }
    }
}
