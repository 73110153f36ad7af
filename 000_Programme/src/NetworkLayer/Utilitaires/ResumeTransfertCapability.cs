using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace NetworkLayer.Utilitaires
{
    /// <summary>
    /// Points de reprise des transferts : fichier distant → fichier temporaire déjà en partie reçu,
    /// gardés dans un fichier pour reprendre d'une exécution à l'autre
    /// </summary>
    public class ResumeTransfertCapability
    {
        private readonly string _Fichier;
        private readonly Dictionary<string, string> _Travaux = new Dictionary<string, string>();

        /// <param name="Fichier">fichier où les points de reprise sont gardés</param>
        public ResumeTransfertCapability(string Fichier)
        {
            _Fichier = Fichier;
            if (File.Exists(Fichier))
                foreach (string[] l in File.ReadAllLines(Fichier).Select(l => l.Split('\t')).Where(l => l.Length == 2))
                    _Travaux[l[0]] = l[1];
        }

        /// <summary>
        /// Fichier temporaire du transfert en cours de ce fichier distant, "" s'il n'y en a pas
        /// </summary>
        public string GetCurrentJob(string NomDistant)
        {
            string tmp;
            return _Travaux.TryGetValue(NomDistant, out tmp) && File.Exists(tmp) ? tmp : "";
        }

        public void RegisterJob(string NomDistant, string FichierTemporaire)
        {
            _Travaux[NomDistant] = FichierTemporaire;
            Enregistrer();
        }

        public void UnregisterJob(string NomDistant)
        {
            if (_Travaux.Remove(NomDistant))
                Enregistrer();
        }

        private void Enregistrer()
        {
            File.WriteAllLines(_Fichier, _Travaux.Select(t => t.Key + "\t" + t.Value));
        }
    }
}
