using System.Collections.Generic;
using System.Linq;
using RepGestionSQL;

namespace RepGestionBase.Replication
{
    /// <summary>
    /// Une ligne d'une table tenue par un objet métier : ses valeurs lues, celles changées, et l'instruction
    /// qui l'écrit (insertion d'une ligne nouvelle, mise à jour des seuls champs changés)
    /// </summary>
    public class TClassTable
    {
        public readonly string Table;
        public readonly string Cle;
        public bool Nouveau;
        private readonly Dictionary<string, object> _Valeurs = new Dictionary<string, object>();
        private readonly List<string> _Modifies = new List<string>();

        public TClassTable(string Table, string Cle)
        {
            this.Table = Table;
            this.Cle = Cle;
        }

        public object this[string Champ]
        {
            get { object v; return _Valeurs.TryGetValue(Champ, out v) ? v : null; }
            set
            {
                if (_Valeurs.ContainsKey(Champ) && Equals(_Valeurs[Champ], value))
                    return;
                _Valeurs[Champ] = value;
                if (!_Modifies.Contains(Champ))
                    _Modifies.Add(Champ);
            }
        }

        public long? No { get { return this[Cle] == null ? (long?)null : System.Convert.ToInt64(this[Cle]); } }

        public bool Modifie { get { return Nouveau || _Modifies.Count > 0; } }

        /// <summary>
        /// Lit la ligne Cle = No de Table ; null si elle n'existe pas
        /// </summary>
        public static TClassTable Lire(ContexteMetier Contexte, string Table, string Cle, long No)
        {
            TClassTable ligne = null;
            Contexte.SQLReader(string.Format("SELECT * FROM {0} WHERE {1} = {2}", Table, Cle, No), delegate (SQLReaderResult d)
            {
                ligne = Remplir(d, Table, Cle);
            });
            return ligne;
        }

        /// <summary>
        /// La ligne courante d'une lecture « SELECT * » de Table
        /// </summary>
        internal static TClassTable Remplir(SQLReaderResult d, string Table, string Cle)
        {
            TClassTable ligne = new TClassTable(Table, Cle);
            for (int i = 0; i < d.DataReader.FieldCount; i++)
                ligne._Valeurs[d.DataReader.GetName(i)] = d.DataReader.IsDBNull(i) ? null : d.DataReader.GetValue(i);
            return ligne;
        }

        /// <summary>
        /// Nouvelle ligne de Table, son numéro tiré de la séquence de la table
        /// </summary>
        public static TClassTable Creer(ContexteMetier Contexte, string Table, string Cle)
        {
            TClassTable ligne = new TClassTable(Table, Cle) { Nouveau = true };
            ligne[Cle] = Contexte.SQLReader(string.Format("SELECT nextval(pg_get_serial_sequence('{0}', '{1}'))", Table, Cle));
            return ligne;
        }

        /// <summary>
        /// L'instruction qui écrit la ligne (null si rien n'a changé) ; la ligne est ensuite tenue pour écrite
        /// </summary>
        public Instruction Instruction()
        {
            Instruction i = null;
            if (Nouveau)
                i = new InsInsertMagic(Table, _Valeurs.Select(v => new Field(v.Key, v.Value)).ToArray());
            else if (_Modifies.Count > 0)
                i = new InsUpdateConditionMagic(Table, _Modifies.Select(c => new Field(c, _Valeurs[c])).ToArray(),
                    Cle + " = {0}", new[] { new Field(Cle, No) });
            Nouveau = false;
            _Modifies.Clear();
            return i;
        }
    }
}
