using TemplateObjet.API;

namespace TemplateObjet
{
    /// <summary>
    /// Traitement en cours : son journal
    /// </summary>
    public class ProgressTraitment
    {
        public readonly SUlog Logs = new SUlog();
    }
}
