namespace ApiPolaris.Core.Models
{
    /// <summary>
    /// Adresse du démon telle qu'il la voit et adresse du client appelant
    /// </summary>
    public class CurrentEndpointInfo
    {
        public string Url { get; set; }

        public string RemoteAddress { get; set; }
    }
}
