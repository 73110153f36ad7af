/*
 * Represents a size grid and its size labels in order, normalized by trimming and lower-casing. It
 * is used to score how well the grid fits a list of sizes read from a file, and to extend the
 * grid. Loading reads the grid row and its sizes that are not in quarantine. IndiceCompatibilite
 * scores a candidate list against the loaded sizes. CompleteGrille appends the missing sizes and
 * sends the grid and the new size rows to the replicator. _Tailles is the list both methods
 * compare against, so it must keep that normalized form.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RepCommon;
using static RepCommon.Constantes;
using RepGestionBase;
using RepGestionBase.Replication;
using RepGestionSQL;
using TemplateObjet.API;
using TemplateObjet.ParamsControl;

namespace ralrifen_GestionStock.Metier
{
    /// <summary>
    /// Une grille de tailles (grille_taille) et ses tailles (libtaille) dans leur ordre
    /// </summary>
    public class MetierGrilleTaille
    {
        private readonly IParamsValues _UserParams;
        /// <summary>
        /// A grid built by the constructor starts as a new row with no number; loading replaces
        /// this row with the stored one.
        /// </summary>
        private TClassTable _Grille = new TClassTable("grille_taille", "no_grille_taille") { Nouveau = true };
        private readonly List<string> _Tailles = new List<string>();

        public MetierGrilleTaille(IParamsValues UserParams)
        {
            _UserParams = UserParams;
        }

        public static MetierGrilleTaille LoadFromGrilleTaille(ContexteMetier Contexte, string No_Grille_Taille)
        {
            return LoadFromGrilleTaille(Contexte, Convert.ToInt64(No_Grille_Taille));
        }

        public static MetierGrilleTaille LoadFromGrilleTaille(ContexteMetier Contexte, long No_Grille_Taille)
        {
            MetierGrilleTaille grille = new MetierGrilleTaille(Contexte.UserParams);
            grille._Grille = TClassTable.Lire(Contexte, "grille_taille", "no_grille_taille", No_Grille_Taille);
            // Labels are trimmed and lower-cased in SQL so they match file sizes normalized the
            // same way in C#. Sizes in quarantine are left out, so they count neither as present
            // nor as extra.
            Contexte.SQLReader(string.Format("SELECT lower(trim(libelle)) FROM libtaille WHERE no_grille_taille = {0} AND quarantaine = 0 ORDER BY ordre", No_Grille_Taille),
                delegate (SQLReaderResult d) { grille._Tailles.Add(d.DataReader.GetString(0)); });
            return grille;
        }

        /// <summary>
        /// Throws for a new grid that has not yet been numbered by CompleteGrille.
        /// </summary>
        public long GetGrilleTailleNoGrilleTaille() { return _Grille.No.Value; }
        public string GetGrilleTailleLibelle() { return Convert.ToString(_Grille["libelle"]) ?? ""; }
        public void SetGrilleTailleLibelle(string Libelle) { _Grille["libelle"] = Libelle; }
        public void SetGrilleTailleGroupeClassification(string Groupe) { _Grille["groupeclassification"] = Groupe; }

        /// <summary>
        /// Indice de compatibilité de la grille avec les tailles (0 à 1 : part des tailles qu'elle a).
        /// Complete : seule une grille qui les a toutes convient (0 sinon) ; les grilles de Priorite (dans l'ordre)
        /// passent avant les autres à indice égal ; sans Complement, les tailles de la grille en trop le baissent un peu.
        /// </summary>
        public decimal IndiceCompatibilite(ContexteMetier Contexte, List<string> Tailles, bool Complete, List<long> Priorite, bool Complement)
        {
            if (Tailles.Count == 0)
                return 0m;
            // Example: the file gives S, M, L, XL and the grid holds s, m, l, xxl, xxxl. Then
            // presentes is 3 and the indice is 0.75. Without Complement it drops by 0.01*(5-3)/5
            // to 0.746. If the grid is first of two priorities, it rises by 0.001*2/2 to 0.747.
            int presentes = Tailles.Count(t => _Tailles.Contains(t.Trim().ToLower()));
            if (Complete && presentes < Tailles.Count)
                return 0m;
            decimal indice = (decimal)presentes / Tailles.Count;
            // The penalty never exceeds 0.01 and the priority bonus never exceeds 0.001.
            if (!Complement && _Tailles.Count > 0)
                indice -= 0.01m * (_Tailles.Count - presentes) / _Tailles.Count;
            int rang = _Grille.No.HasValue ? Priorite.IndexOf(_Grille.No.Value) : -1;
            if (rang >= 0)
                indice += 0.001m * (Priorite.Count - rang) / Priorite.Count;
            return indice;
        }

        /// <summary>
        /// Écrit la grille (créée si elle est nouvelle) avec les tailles qui lui manquent, ajoutées à la fin
        /// </summary>
        public void CompleteGrille(ContexteMetier Contexte, List<string> Tailles, SUlog Journal)
        {
            // Missing sizes are normalized and deduplicated first, so a size repeated in the file
            // is added only once.
            List<string> manquantes = Tailles.Select(t => t.Trim().ToLower()).Distinct().Where(t => !_Tailles.Contains(t)).ToList();
            // The limit is checked against the final total before anything is written, so a grid
            // that is too large is not partly extended.
            if (_Tailles.Count + manquantes.Count > _UserParams.LocalComportement.NombreMaxTaille)
                throw new InvalidOperationException(string.Format("La grille {0} dépasserait {1} tailles", GetGrilleTailleLibelle(), _UserParams.LocalComportement.NombreMaxTaille));
            Instructions instructions = new Instructions();
            // A new grid takes its number from the sequence before the size rows are built,
            // because each size row references it.
            if (_Grille.No == null)
                _Grille["no_grille_taille"] = Contexte.SQLReader("SELECT nextval(pg_get_serial_sequence('grille_taille', 'no_grille_taille'))");
            Instruction grille = _Grille.Instruction();
            if (grille != null)
                instructions.Add(grille);
            foreach (string taille in manquantes)
            {
                TClassTable lt = TClassTable.Creer(Contexte, "libtaille", "no_libtaille");
                lt["libelle"] = taille;
                // The rank is the list count at that moment. For a grid loaded with four sizes,
                // the first added size gets ordre 4 and the next gets 5.
                lt["ordre"] = _Tailles.Count;
                lt["no_grille_taille"] = _Grille.No;
                instructions.Add(lt.Instruction());
                // Adding the size to the list keeps later ranks and later IndiceCompatibilite
                // calls in step with what is written.
                _Tailles.Add(taille);
                Journal?.Info("Taille {0} ajoutée à la grille {1}", taille, GetGrilleTailleLibelle());
            }
            Contexte.SendToReplicateur(instructions, RepPriorities.HigestWaitGUI, JobTypes.Data, null, false);
        }
    }
}
