using System;

namespace RepDaemon.WebService2.CoreAPI.Health
{
    /// <summary>
    /// Tâche soumise au démon et son dernier processus
    /// </summary>
    public class JobTaskInfo
    {
        public long NoTask { get; set; }

        public string Title { get; set; }

        public ulong ProcessId { get; set; }

        public string State { get; set; }

        public DateTime Started { get; set; }
    }
}
