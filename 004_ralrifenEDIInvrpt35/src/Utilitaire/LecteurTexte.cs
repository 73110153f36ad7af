/*
 * Reads a text file whole in the profile's encoding. Each non-blank line goes through field
 * extraction and then to the line handler.
 */
using System.IO;
using mellaNia.Common;
using TemplateObjet;

namespace mellaNia.Utilitaire
{
    /// <summary>
    /// Lecteur d'un fichier texte : une ligne du fichier par ligne d'importation (les lignes vides sont sautées)
    /// </summary>
    public class LecteurTexte : LecteurFile
    {
        public LecteurTexte(string NameFile, InfoImportation InfoImportation, TraitmentEntete TraitmentEntete, IExtracteur IExtracteur, TImp TypeImport)
            : base(NameFile, InfoImportation, TraitmentEntete, IExtracteur, TypeImport)
        {
        }

        protected override void Traitement(ProgressTraitment Source, Extracteur Extracteur)
        {
            string[] lignes = File.ReadAllLines(_NameFile, _Encoding());
            // Progress counts every line, blank ones included.
            Source.Stats.ChangeToStep(Source.Stats.CurrentStep, lignes.Length);
            foreach (string ligne in lignes)
            {
                Source.CancelCheck();
                Source.Stats.CurrentNbMade++;
                // Blank lines are not numbered, so "Ligne 3" in an error message means the third
                // non-blank line.
                if (ligne.Trim() == "")
                    continue;
                _ExtactionChamps(ligne, Extracteur);
                _TraitmentEntete(Source, ligne);
            }
        }
    }
}
