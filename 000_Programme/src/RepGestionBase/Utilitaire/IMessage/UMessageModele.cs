namespace RepGestionBase.Utilitaire.IMessage
{
    /// <summary>
    /// Modèle d'un message de la messagerie interne
    /// </summary>
    public class UMessageModele
    {
    }
}
