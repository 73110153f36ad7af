using System;

namespace ApiPolaris.Core.Models
{
    /// <summary>
    /// Base du démon : sauvegardes et maintenances demandées
    /// </summary>
    public class DbInfo
    {
        public string Name { get; set; }

        public int Backups { get; set; }

        public int Maintenances { get; set; }

        public DateTime? LastMaintenance { get; set; }

        public string LastMaintenanceOperations { get; set; }
    }
}
