using Parametre;

namespace TemplateObjet.ParamsControl
{
    /// <summary>
    /// Paramètres de l'utilisateur connecté tels que les lisent les traitements
    /// </summary>
    public interface IParamsValues
    {
        ComportementLocal LocalComportement { get; }
    }
}
