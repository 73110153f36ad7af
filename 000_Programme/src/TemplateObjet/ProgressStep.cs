namespace TemplateObjet
{
    /// <summary>
    /// Étape d'un traitement : son titre et ce qu'elle fait
    /// </summary>
    public class ProgressStep
    {
        public readonly string Titre;
        public readonly string Action;
        public readonly bool Dependant;

        public ProgressStep(string Titre, string Action, bool Dependant = false)
        {
            this.Titre = Titre;
            this.Action = Action;
            this.Dependant = Dependant;
        }
    }
}
