using TemplateObjet.ParamsControl;

namespace Parametre
{
    /// <summary>
    /// Paramètres de l'utilisateur connecté
    /// </summary>
    public class ParamsUtilisateur : IParamsValues
    {
        public ComportementLocal LocalComportement { get; } = new ComportementLocal();
    }
}
