namespace TemplateObjet.ParamsControl
{
    /// <summary>
    /// Paramètres de l'utilisateur passés aux traitements et aux mises en forme
    /// </summary>
    public interface IParamsValues
    {
    }
}
