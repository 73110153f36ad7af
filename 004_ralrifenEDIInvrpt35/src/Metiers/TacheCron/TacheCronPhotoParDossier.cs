using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using ralrifen_GestionStock.Metier;
using RepCommon;
using RepGestionBase;
using RepGestionBase.Replication;
using RepGestionSQL;
using ralrifen_Systeme.Utilitaire;
using TemplateObjet;
using static RepCommon.Constantes;

namespace mellaNia.TacheCron
{
    /// <summary>
    /// Import des photos par dossier : chaque image prise à URL (masques NameFiles) est rattachée aux déclinaisons que
    /// désigne son nom, lu selon FormeNom ou, à défaut, selon FormeCode (code barre) ; les images d'une déclinaison
    /// forment sa séquence de photos, qui ne remplace une séquence existante que si Modifier est coché
    /// </summary>
    public class TacheCronPhotoParDossier : CronTacheWithArgs<CronArgsPhotoParDossier>
    {
        private const string TypeImport = "PhotoParDossier";

        // balises des formes de nom, dans l'ordre des colonnes lues pour chaque déclinaison (une ligne par code barre)
        private static readonly string[] _Balises = { "NoCritmod", "Modele", "Marque", "LibelleModele", "CodeBarre", "Niveau1", "Niveau2", "Niveau3", "Niveau4" };

        protected override void Run(ContexteReplicateur ctx, CronTacheRunOutArgs OutArgs)
        {
            TacheCronImportation.Executer(ctx, OutArgs, "Importation des photos", _Importer);
        }

        /// <summary>
        /// Nom attendu d'une photo de la déclinaison : la forme où chaque balise est la valeur de la déclinaison,
        /// * et ? des jokers (sans tenir compte de la casse) ; null si la déclinaison n'a pas de valeur pour une balise
        /// </summary>
        private static Regex _Expression(string Forme, DataVega Declinaison)
        {
            string e = "";
            foreach (string p in Regex.Split(Forme, @"(<\w+>|\*|\?)"))
            {
                int i = Array.FindIndex(_Balises, b => string.Equals("<" + b + ">", p, StringComparison.OrdinalIgnoreCase));
                string valeur = i < 0 ? p : Declinaison.GetString(i);
                if (valeur == null)
                    return null;
                e += p == "*" ? ".*" : p == "?" ? "." : Regex.Escape(valeur);
            }
            return new Regex("^" + e + "$", RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// Déclinaisons dont le nom attendu selon la forme est Nom
        /// </summary>
        private static List<long> _Declinaisons(List<DataVega> Declinaisons, string Forme, string Nom)
        {
            if (string.IsNullOrEmpty(Forme))
                return new List<long>();
            return Declinaisons.Where(d => _Expression(Forme, d)?.IsMatch(Nom) == true).Select(d => Convert.ToInt64(d.GetString(0))).Distinct().ToList();
        }

        private void _Importer(ContexteReplicateur ctx)
        {
            CronArgsPhotoParDossier c = _Configuration;
            string local = Path.Combine(ctx.TmpExePath, "photos-" + NoTache);
            // photos de chaque déclinaison, dans l'ordre des noms
            SortedDictionary<long, List<string>> photos = new SortedDictionary<long, List<string>>();
            List<string> importees = new List<string>();
            List<DataVega> declinaisonsConnues = new List<DataVega>();
            ctx.SqlForEach("SELECT c.no_critmod, m.code_modele, ma.nom, m.libelle, co.code, n1.libelle, n2.libelle, n3.libelle, n4.libelle " +
                "FROM critmod c JOIN modele m USING(no_modele) LEFT JOIN marque ma ON ma.no_marque = m.no_marque " +
                "LEFT JOIN niveau1 n1 ON n1.no_niveau1 = c.no_niveau1 LEFT JOIN niveau2 n2 ON n2.no_niveau2 = c.no_niveau2 " +
                "LEFT JOIN niveau3 n3 ON n3.no_niveau3 = c.no_niveau3 LEFT JOIN niveau4 n4 ON n4.no_niveau4 = c.no_niveau4 " +
                "LEFT JOIN critcode cc ON cc.no_critmod = c.no_critmod LEFT JOIN code co ON co.no_code = cc.no_code", declinaisonsConnues.Add);
            using (SourceFichiers source = new SourceFichiers(c.URL, ctx.ProgressTraitment))
            {
                foreach (string nom in source.Liste(c.NameFiles))
                {
                    if (c.NonReTelechargement && ctx.SqlGet<long>("SELECT count(*) FROM controlefichier WHERE nom = {0} AND typeimport = {1}", nom.ToUpper(), TypeImport) > 0)
                    {
                        ctx.Logs.Info("La photo \"{0}\" a déjà été importée, elle n'est pas retéléchargée", nom);
                        continue;
                    }
                    List<long> declinaisons = _Declinaisons(declinaisonsConnues, c.FormeNom, nom);
                    if (declinaisons.Count == 0)
                        declinaisons = _Declinaisons(declinaisonsConnues, c.FormeCode, nom);
                    if (declinaisons.Count == 0)
                    {
                        ctx.Logs.Warning("Aucune déclinaison ne correspond à la photo \"{0}\"", nom);
                        continue;
                    }
                    string fichier = source.Telecharger(nom, local);
                    foreach (long no in declinaisons)
                    {
                        if (!photos.ContainsKey(no))
                            photos[no] = new List<string>();
                        photos[no].Add(fichier);
                    }
                    importees.Add(nom);
                }
                foreach (KeyValuePair<long, List<string>> p in photos)
                {
                    MetierModele modele = MetierModele.LoadFromCritMod(ctx, p.Key, ctx.ProgressTraitment);
                    long? ancienne = ctx.SqlGet<long?>("SELECT no_sequencephoto FROM critmod WHERE no_critmod = {0} AND EXISTS (SELECT 1 FROM listesequencephoto l WHERE l.no_sequencephoto = critmod.no_sequencephoto)", p.Key);
                    if (ancienne.HasValue && !c.Modifier)
                    {
                        ctx.Logs.Info("La déclinaison {0} a déjà ses photos, gardées", p.Key);
                        continue;
                    }
                    MetierSequencePhoto sequence = new MetierSequencePhoto(ctx.UserParams);
                    sequence.SetOldNoSequencePhoto(ancienne);
                    foreach (string f in p.Value)
                        sequence.AddPhoto(f, c.TypeMedia);
                    sequence.Sauvegarde(ctx, true);
                    modele.GetCritMod(p.Key).SetNoSequencePhoto(sequence.GetSequencePhotoNoSequencePhoto());
                    modele.Sauvegarde(ctx, true);
                    ctx.Logs.Info("Déclinaison {0} : {1} photo(s)", p.Key, p.Value.Count);
                }
                foreach (string nom in importees)
                {
                    ctx.SendToReplicateur(new InstructionInsert("controlefichier", new Fields { new Field("nom", nom.ToUpper()), new Field("typeimport", TypeImport),
                        new Field("dateimport", DateTime.Now) }), RepPriorities.Systemes, JobTypes.Data);
                    if (c.DeleteServeur)
                        source.Supprimer(nom);
                }
            }
            if (Directory.Exists(local))
                Directory.Delete(local, true);
        }
    }
}
