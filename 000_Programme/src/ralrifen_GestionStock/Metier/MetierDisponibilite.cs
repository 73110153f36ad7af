/*
 * Holds the supplier availability rows of one declension (critmod), with one row per size number.
 * LoadFromCritmod fills the map from the existing disponibilite rows. AddDispo creates or
 * overwrites the row for a size in memory only. Sauvegarde sends all rows to the replicator in one
 * batch.
 */
using System;
using System.Collections.Generic;
using RepCommon;
using static RepCommon.Constantes;
using RepGestionBase;
using RepGestionBase.Replication;
using RepGestionSQL;

namespace ralrifen_GestionStock.Metier
{
    /// <summary>
    /// Disponibilité chez le fournisseur des tailles d'une déclinaison (table disponibilite)
    /// </summary>
    public class MetierDisponibilite
    {
        /// <summary>
        /// Type de disponibilité (-1 : non donné)
        /// </summary>
        public enum TypeDispo
        {
            Disponible = 0,
            SurCommande = 1,
            Rupture = 2,
            Arrete = 3,
        }

        private long _No_CritMod;
        /// <summary>
        /// Keyed by no_libtaille, so a second AddDispo for the same size overwrites that row
        /// instead of adding another.
        /// </summary>
        private readonly Dictionary<long, TClassTable> _Tailles = new Dictionary<long, TClassTable>();

        /// <summary>
        /// Les disponibilités enregistrées d'une déclinaison
        /// </summary>
        public static MetierDisponibilite LoadFromCritmod(ContexteMetier Contexte, long No_CritMod, bool Complet)
        {
            MetierDisponibilite dispo = new MetierDisponibilite { _No_CritMod = No_CritMod };
            Contexte.SQLReader(string.Format("SELECT * FROM disponibilite WHERE no_critmod = {0}", No_CritMod), delegate (SQLReaderResult d)
            {
                TClassTable ligne = TClassTable.Remplir(d, "disponibilite", "no_disponibilite");
                // If the table holds two rows for the same size, the row read last replaces the
                // earlier one in the map.
                dispo._Tailles[Convert.ToInt64(ligne["no_libtaille"])] = ligne;
            });
            return dispo;
        }

        /// <summary>
        /// Donne (ou remplace) la disponibilité d'une taille
        /// </summary>
        public void AddDispo(long No_LibTaille, TypeDispo Type, DateTime? DateDispo, int StockFourn, TypeDispo TypePack, DateTime? DateDispoPack, DateTime? DateMEP, bool Vrac, string TailleFour)
        {
            TClassTable ligne;
            if (!_Tailles.TryGetValue(No_LibTaille, out ligne))
            {
                ligne = new TClassTable("disponibilite", "no_disponibilite") { Nouveau = true };
                ligne["no_critmod"] = _No_CritMod;
                ligne["no_libtaille"] = No_LibTaille;
                _Tailles.Add(No_LibTaille, ligne);
            }
            // Enum values are stored as their integers, for example Rupture as 2. Every field is
            // overwritten on each call, so a null date replaces a stored date.
            ligne["typedispo"] = (int)Type;
            ligne["datedispo"] = DateDispo;
            ligne["stockfourn"] = StockFourn;
            ligne["typedispopack"] = (int)TypePack;
            ligne["datedispopack"] = DateDispoPack;
            ligne["datemep"] = DateMEP;
            ligne["vrac"] = Vrac;
            ligne["taillefour"] = TailleFour ?? "";
        }

        public void Sauvegarde(ContexteMetier Contexte, bool Replication)
        {
            Instructions instructions = new Instructions();
            foreach (TClassTable ligne in _Tailles.Values)
            {
                // A new row draws its number from the table's serial sequence just before its
                // instruction is built, so the INSERT carries that number.
                if (ligne.Nouveau && ligne.No == null)
                    ligne["no_disponibilite"] = Contexte.SQLReader("SELECT nextval(pg_get_serial_sequence('disponibilite', 'no_disponibilite'))");
                Instruction i = ligne.Instruction();
                // Rows for which Instruction returns null add nothing to the batch.
                if (i != null)
                    instructions.Add(i);
            }
            Contexte.SendToReplicateur(instructions, RepPriorities.HigestWaitGUI, JobTypes.Data, null, false);
        }
    }
}
