namespace ApiPolaris.Core.Models
{
    /// <summary>
    /// Opérations d'une maintenance de la base
    /// </summary>
    public class BddMaintenanceOptions
    {
        public bool Vacuum { get; set; }

        public bool Reindex { get; set; }
    }
}
