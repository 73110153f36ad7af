namespace ApiPolaris.Core.Service
{
    /// <summary>
    /// Résultat d'un banc d'essai : opérations faites par nbUsers utilisateurs pendant testDuration secondes
    /// </summary>
    public class BenchmarkResult
    {
        public int NbUsers { get; set; }

        public int TestDuration { get; set; }

        public long Operations { get; set; }
    }
}
