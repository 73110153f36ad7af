using TemplateObjet.ParamsControl;

namespace Listes
{
    /// <summary>
    /// Calcul du texte affiché d'une cellule
    /// </summary>
    public static class ProcedureFormatage
    {
        /// <summary>
        /// Texte d'une cellule depuis sa donnée (Reader : les valeurs de la cellule)
        /// </summary>
        public delegate string PTransform(IParamsValues UserParams, IDonneeTransform IDonneeTransform, object[] Reader);
    }
}
