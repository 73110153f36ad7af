using System;
using System.Collections.Generic;

namespace TemplateObjet
{
    /// <summary>
    /// Avancement d'un traitement : ses étapes, l'étape en cours et le nombre d'éléments faits
    /// </summary>
    public class ProgressStats
    {
        public readonly List<ProgressStep> Steps = new List<ProgressStep>();

        /// <summary>
        /// Rang de l'étape en cours (-1 : aucune)
        /// </summary>
        public int CurrentStep = -1;

        public int CurrentNbMade;

        /// <summary>
        /// L'avancement a changé (pour l'affichage)
        /// </summary>
        public event EventHandler Changed;

        public void AddStep(ProgressStep Step)
        {
            Steps.Add(Step);
            if (CurrentStep < 0)
                CurrentStep = 0;
        }

        public void ClearSteps()
        {
            Steps.Clear();
            CurrentStep = -1;
            CurrentNbMade = 0;
        }

        /// <summary>
        /// Passe à l'étape Step qui compte NbTotal éléments
        /// </summary>
        public void ChangeToStep(int Step, int NbTotal)
        {
            CurrentStep = Step;
            CurrentNbMade = 0;
            if (Step >= 0 && Step < Steps.Count)
                Steps[Step].NbTotal = NbTotal;
            Invalidate();
        }

        /// <summary>
        /// Demande la mise à jour de l'affichage
        /// </summary>
        public void Invalidate()
        {
            Changed?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Texte de l'avancement : étape en cours et compte
        /// </summary>
        public override string ToString()
        {
            if (CurrentStep < 0 || CurrentStep >= Steps.Count)
                return "";
            ProgressStep s = Steps[CurrentStep];
            return s.AvecCompte && s.NbTotal > 0 ? string.Format("{0} : {1} ({2}/{3})", s.Titre, s.Libelle, CurrentNbMade, s.NbTotal) : string.Format("{0} : {1}", s.Titre, s.Libelle);
        }
    }
}
