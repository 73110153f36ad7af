namespace ApiPolaris.Core.Models
{
    /// <summary>
    /// Filtre du journal NF525 : événements de ce code
    /// </summary>
    public class NF525LogFilter
    {
        public string Event { get; set; }
    }
}
