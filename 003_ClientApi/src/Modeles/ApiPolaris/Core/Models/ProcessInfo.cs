using System;

namespace ApiPolaris.Core.Models
{
    /// <summary>
    /// Processus lancé par le démon pour une tâche
    /// </summary>
    public class ProcessInfo
    {
        public ulong Id { get; set; }

        public long NoTask { get; set; }

        public string Title { get; set; }

        public string State { get; set; }

        public DateTime Started { get; set; }
    }
}
