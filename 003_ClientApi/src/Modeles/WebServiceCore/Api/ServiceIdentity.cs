using System;

namespace WebServiceCore.Api
{
    /// <summary>
    /// Identité du démon : machine, version, démarrage
    /// </summary>
    public class ServiceIdentity
    {
        public string Name { get; set; }

        public string Version { get; set; }

        public DateTime StartedAt { get; set; }
    }
}
