namespace ApiPolaris.Core.Models
{
    /// <summary>
    /// Demande de sauvegarde de la base
    /// </summary>
    public class BackupOptions
    {
        public string Label { get; set; }
    }
}
