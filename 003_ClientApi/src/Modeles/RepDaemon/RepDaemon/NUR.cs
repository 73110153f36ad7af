namespace RepDaemon.RepDaemon
{
    /// <summary>
    /// Poste (utilisateur et adresse) qui a ouvert une session sur le démon
    /// </summary>
    public class NUR
    {
        public int No { get; set; }

        public string Login { get; set; }

        public string Address { get; set; }
    }
}
