namespace Parametre
{
    /// <summary>
    /// Paramètres de l'utilisateur connecté
    /// </summary>
    public class ParamsUtilisateur
    {
        public readonly ComportementLocal LocalComportement = new ComportementLocal();
    }
}
