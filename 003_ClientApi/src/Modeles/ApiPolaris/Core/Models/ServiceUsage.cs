namespace ApiPolaris.Core.Models
{
    /// <summary>
    /// Charge du démon : sessions ouvertes, requêtes servies, mémoire
    /// </summary>
    public class ServiceUsage
    {
        public int Sessions { get; set; }

        public long Requests { get; set; }

        public long WorkingSet { get; set; }
    }
}
