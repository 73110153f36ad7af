namespace ApiPolaris.Core.Models
{
    /// <summary>
    /// Définition d'une tâche automatisée à lancer : titre et paramètres XML
    /// </summary>
    public class CronTaskDefinition
    {
        public string Title { get; set; }

        public string Settings { get; set; }
    }
}
