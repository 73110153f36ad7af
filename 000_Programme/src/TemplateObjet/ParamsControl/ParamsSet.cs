namespace TemplateObjet.ParamsControl
{
    /// <summary>
    /// Liste des paramètres du programme remise aux modules au chargement
    /// </summary>
    public class ParamsSet
    {
    }
}
