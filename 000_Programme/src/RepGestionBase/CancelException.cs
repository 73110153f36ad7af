using System;

namespace RepGestionBase
{
    /// <summary>
    /// Traitement abandonné à la demande : la transaction en cours est annulée sans erreur
    /// </summary>
    public class CancelException : OperationCanceledException
    {
        public CancelException() : base("Traitement annulé")
        {
        }
    }
}
