/*
 * Plain data holder describing the machine and runtime the daemon runs on, with no behaviour.
 */
namespace ApiPolaris.Core.Models
{
    /// <summary>
    /// Système du démon
    /// </summary>
    public class EnvironmentInfos
    {
        public string MachineName { get; set; }

        public string OSVersion { get; set; }

        public int ProcessorCount { get; set; }

        public string Runtime { get; set; }
    }
}
