namespace ApiPolaris.Core.Models
{
    /// <summary>
    /// Filtre du journal de l'application : lignes contenant Text
    /// </summary>
    public class LogFilter
    {
        public string Text { get; set; }
    }
}
