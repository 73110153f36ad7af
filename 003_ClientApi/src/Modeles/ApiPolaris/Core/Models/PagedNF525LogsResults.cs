namespace ApiPolaris.Core.Models
{
    /// <summary>
    /// Une page du journal NF525 (événements fiscaux et de sécurité) : même forme qu'une page du journal de l'application
    /// </summary>
    public class PagedNF525LogsResults : ApiPolaris.CommonApi.Models.PagedLogsResults
    {
    }
}
