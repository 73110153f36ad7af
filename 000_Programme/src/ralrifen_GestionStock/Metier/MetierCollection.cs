/*
 * Resolves a collection number from a label built by MetierCategorie.AutoLibelle. The caller's
 * Cache is checked first, then the collection table is searched by label ignoring case, and a new
 * collection row is sent to the replicator when nothing matches. Each label resolved by lookup or
 * creation is stored in Cache, so repeated values in one run query the database once.
 */
using System;
using System.Collections.Generic;
using RepCommon;
using static RepCommon.Constantes;
using RepGestionBase;
using RepGestionBase.Replication;

namespace ralrifen_GestionStock.Metier
{
    /// <summary>
    /// Collections (table collection)
    /// </summary>
    public static class MetierCollection
    {
        /// <summary>
        /// La collection au libellé construit (MetierCategorie.AutoLibelle), créée si elle n'existe pas ;
        /// null sans construction. Les numéros trouvés sont gardés en Cache.
        /// </summary>
        public static long? AutoCreateCollection(ContexteMetier Contexte, string Construction, string Valeur, string FormatDate, Dictionary<string, long?> Cache)
        {
            string libelle = MetierCategorie.AutoLibelle(Contexte, Construction, Valeur, FormatDate, new Dictionary<string, string>());
            if (libelle == null)
                return null;
            long? no;
            // Cache is keyed by the built label, not by the raw file value.
            if (Cache.TryGetValue(libelle, out no))
                return no;
            // When several collections share the label ignoring case, the lowest number is used.
            object trouve = Contexte.SQLReader(string.Format("SELECT no_collection FROM collection WHERE lower(libelle) = lower('{0}') ORDER BY no_collection LIMIT 1", StringSQL.AddSlash(libelle)));
            if (trouve != null)
                no = Convert.ToInt64(trouve);
            else
            {
                TClassTable collection = TClassTable.Creer(Contexte, "collection", "no_collection");
                collection["libelle"] = libelle;
                Contexte.SendToReplicateur(collection.Instruction(), RepPriorities.HigestWaitGUI, JobTypes.Data, null, false);
                no = collection.No;
            }
            Cache.Add(libelle, no);
            return no;
        }
    }
}
