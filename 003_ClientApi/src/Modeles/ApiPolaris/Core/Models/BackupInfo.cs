using System;

namespace ApiPolaris.Core.Models
{
    /// <summary>
    /// Sauvegarde de la base demandée au démon
    /// </summary>
    public class BackupInfo
    {
        public int Id { get; set; }

        public string Label { get; set; }

        public string Login { get; set; }

        public DateTime Requested { get; set; }
    }
}
