namespace RepGestionBase.Utilitaire.IMessage
{
    /// <summary>
    /// Générateur d'un message de la messagerie interne
    /// </summary>
    public class UMessageSanitizer
    {
    }
}
