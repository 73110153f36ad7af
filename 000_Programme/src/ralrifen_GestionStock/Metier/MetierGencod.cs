using System;
using System.Collections.Generic;
using System.Linq;
using RepCommon;
using RepGestionBase;
using RepGestionBase.Replication;
using RepGestionSQL;

namespace ralrifen_GestionStock.Metier
{
    /// <summary>
    /// Codes (table code) rattachés aux articles d'un modèle (table critcode : déclinaison, taille, code)
    /// </summary>
    public class MetierGencod
    {
        /// <summary>
        /// Un code à rattacher ; No_Code : son numéro s'il est déjà rattaché à cette déclinaison et cette taille
        /// </summary>
        public class Gencod
        {
            public string Code;
            public long? No_Code;
            internal MetierModele.CritMod CritMod;
            internal long No_LibTaille;
        }

        private readonly ContexteMetier _Contexte;
        private readonly bool _ControleEan;
        private readonly bool _DeplacerCode;
        private readonly TTypeDeCode _TypeDeCode;
        private readonly List<Gencod> _Gencods = new List<Gencod>();

        public MetierGencod(ContexteMetier Contexte, bool ControleEan, bool DeplacerCode, TTypeDeCode TypeDeCode)
        {
            _Contexte = Contexte;
            _ControleEan = ControleEan;
            _DeplacerCode = DeplacerCode;
            _TypeDeCode = TypeDeCode;
        }

        /// <summary>
        /// Clé de contrôle EAN/GTIN (modulo 10) des chiffres donnés (sans leur clé)
        /// </summary>
        public static int CleEan(string Chiffres)
        {
            int somme = 0;
            for (int i = 0; i < Chiffres.Length; i++)
                somme += (Chiffres[Chiffres.Length - 1 - i] - '0') * (i % 2 == 0 ? 3 : 1);
            return (10 - somme % 10) % 10;
        }

        /// <summary>
        /// Un EAN-8, UPC-12, EAN-13 ou DUN-14 dont la clé de contrôle est juste
        /// </summary>
        public static bool EanValide(string Code)
        {
            return Code != null && (Code.Length == 8 || Code.Length == 12 || Code.Length == 13 || Code.Length == 14)
                && Code.All(char.IsDigit) && CleEan(Code.Substring(0, Code.Length - 1)) == Code[Code.Length - 1] - '0';
        }

        /// <summary>
        /// Rattache Code à l'article (déclinaison, taille)
        /// </summary>
        public Gencod AddGencod(MetierModele.CritMod CritMod, long No_LibTaille, string Code)
        {
            Gencod g = new Gencod { Code = Code.Trim(), CritMod = CritMod, No_LibTaille = No_LibTaille };
            if (CritMod.No_CritMod.HasValue)
            {
                object no = _Contexte.SQLReader(string.Format("SELECT c.no_code FROM code AS c JOIN critcode AS cc ON(cc.no_code = c.no_code) WHERE c.code = '{0}' AND c.type = {1} AND cc.no_critmod = {2} AND cc.no_libtaille = {3}",
                    StringSQL.AddSlash(g.Code), (int)_TypeDeCode, CritMod.No_CritMod, No_LibTaille));
                g.No_Code = no == null ? (long?)null : Convert.ToInt64(no);
            }
            _Gencods.Add(g);
            return g;
        }

        /// <summary>
        /// Rattache un code calculé : Modele est le début du code complété de « _ » jusqu'à 12 caractères puis
        /// « &lt;key&gt; » ; les « _ » reçoivent le numéro suivant de la séquence nogencod, la clé EAN termine le code
        /// </summary>
        public Gencod AddGencodAutoCalcul(MetierModele.CritMod CritMod, long No_LibTaille, string Modele)
        {
            string debut = Modele.Replace("<key>", "");
            int places = debut.Count(c => c == '_');
            string numero = Convert.ToString(_Contexte.SQLReader("SELECT nextval('nogencod')")).PadLeft(places, '0');
            string chiffres = debut.TrimEnd('_') + numero.Substring(numero.Length - places);
            return AddGencod(CritMod, No_LibTaille, chiffres + CleEan(chiffres));
        }

        /// <summary>
        /// Les instructions des codes nouveaux ; un EAN dont la clé est fausse, ou un code rattaché ailleurs qu'on
        /// ne peut déplacer, est refusé (exception : le modèle n'est pas enregistré)
        /// </summary>
        internal void Instructions(Instructions Instructions)
        {
            foreach (Gencod g in _Gencods.Where(x => !x.No_Code.HasValue))
            {
                if (_ControleEan && (_TypeDeCode == TTypeDeCode.Feed || _TypeDeCode == TTypeDeCode.DoublonsAutorises) && !EanValide(g.Code))
                    throw new InvalidOperationException(string.Format("Le gencod {0} n'est pas un EAN valide (clé de contrôle)", g.Code));
                long? no_code = null;
                List<long> liens = new List<long>();
                _Contexte.SQLReader(string.Format("SELECT c.no_code, cc.no_critmod FROM code AS c LEFT JOIN critcode AS cc ON(cc.no_code = c.no_code) WHERE c.code = '{0}' AND c.type = {1}", StringSQL.AddSlash(g.Code), (int)_TypeDeCode),
                    delegate (SQLReaderResult d)
                    {
                        no_code = d.DataReader.GetInt64(0);
                        if (!d.DataReader.IsDBNull(1))
                            liens.Add(d.DataReader.GetInt64(1));
                    });
                if (!no_code.HasValue)
                {
                    TClassTable code = TClassTable.Creer(_Contexte, "code", "no_code");
                    code["code"] = g.Code;
                    code["type"] = (int)_TypeDeCode;
                    Instructions.Add(code.Instruction());
                    no_code = code.No;
                }
                else if (liens.Count > 0 && _TypeDeCode != TTypeDeCode.DoublonsAutorises)
                {
                    if (!_DeplacerCode)
                        throw new InvalidOperationException(string.Format("Le gencod {0} est déjà rattaché à un autre article", g.Code));
                    Instructions.Add(new InstSQL("DELETE FROM critcode WHERE no_code = " + no_code));
                }
                Instructions.Add(new InsInsertMagic("critcode", new Field("no_critmod", g.CritMod.No_CritMod), new Field("no_libtaille", g.No_LibTaille), new Field("no_code", no_code)));
                g.No_Code = no_code;
            }
        }
    }
}
