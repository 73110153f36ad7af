namespace Vega.PolarisMailing
{
    /// <summary>
    /// État d'une campagne (travail d'envoi) sur la plateforme SMS
    /// </summary>
    public enum CampaignStates
    {
        /// <summary>créée, en attente de confirmation</summary>
        Draft = 0,
        /// <summary>envoi planifié</summary>
        Planned = 1,
        /// <summary>annulée définitivement</summary>
        Cancelled = 2
    }
}
