/*
 * Loads the current schema's columns from information_schema into a dictionary of tables keyed by
 * table name, each table holding its columns with length, precision and scale; the schema is read
 * once, in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using RepCommon;

namespace RepGestionBase.Replication
{
    /// <summary>
    /// Schéma de la base : ses tables et leurs colonnes, lu dans information_schema
    /// </summary>
    public class InfoTables : Dictionary<string, InfoTable>
    {
        public InfoTables(DbConnection Connexion)
        {
            using (DbCommand cmd = Connexion.CreateCommand())
            {
                // coalesce turns the NULL size of a column without length, precision or scale into
                // 0, so Convert.ToInt32 below never receives DBNull.
                cmd.CommandText = "SELECT table_name, column_name, coalesce(character_maximum_length, 0), coalesce(numeric_precision, 0), coalesce(numeric_scale, 0) " +
                    "FROM information_schema.columns WHERE table_schema = current_schema()";
                using (DbDataReader r = cmd.ExecuteReader())
                    while (r.Read())
                    {
                        InfoTable t;
                        // Rows arrive one per column, so a table entry is created the first time
                        // its name appears and later rows add to it.
                        if (!TryGetValue(r.GetString(0), out t))
                            Add(r.GetString(0), t = new InfoTable(r.GetString(0)));
                        t.Champs[r.GetString(1)] = new DescriptionChamp(r.GetString(1), Convert.ToInt32(r.GetValue(2)), Convert.ToInt32(r.GetValue(3)), Convert.ToInt32(r.GetValue(4)));
                    }
            }
        }

        /// <summary>
        /// La table (null si la base ne l'a pas)
        /// </summary>
        public InfoTable ReturnObject(string Nom)
        {
            InfoTable t;
            // The name is looked up in lower case, so "Client" finds an entry stored as "client".
            return TryGetValue(Nom.ToLower(), out t) ? t : null;
        }
    }
}
