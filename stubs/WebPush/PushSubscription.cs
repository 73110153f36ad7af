// Remplaçant : WebPush.PushSubscription (bibliothèque WebPush, non servie ici) ; seulement ce que le client de
// l'API du démon envoie : l'abonnement push d'un navigateur (adresse du service push et ses deux clés).
namespace WebPush
{
    /// <summary>
    /// Abonnement push d'un navigateur
    /// </summary>
    public class PushSubscription
    {
        public string Endpoint { get; set; }

        public string P256DH { get; set; }

        public string Auth { get; set; }
    }
}
