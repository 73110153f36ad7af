using System;
using System.Collections.Generic;

namespace TemplateObjet
{
    /// <summary>
    /// Avancement d'un traitement : ses étapes, l'étape en cours, le nombre d'éléments faits sur le nombre à faire
    /// </summary>
    public class ProgressStats
    {
        public readonly List<ProgressStep> Steps = new List<ProgressStep>();
        public int CurrentStep;
        public long CurrentNbMade;
        public long CurrentNbToMake;

        /// <summary>
        /// Levé quand l'avancement doit être réaffiché
        /// </summary>
        public event EventHandler Invalidated;

        public void ClearSteps()
        {
            Steps.Clear();
            CurrentStep = 0;
            CurrentNbMade = 0;
            CurrentNbToMake = 0;
        }

        public void AddStep(ProgressStep Step)
        {
            Steps.Add(Step);
        }

        public void ChangeToStep(int Step, long NbToMake)
        {
            CurrentStep = Step;
            CurrentNbToMake = NbToMake;
            CurrentNbMade = 0;
        }

        public void Invalidate()
        {
            Invalidated?.Invoke(this, EventArgs.Empty);
        }
    }
}
