using System;
using System.Linq;
using System.Reflection;

namespace IOLicence
{
    /// <summary>
    /// Droit (ou ensemble de droits) d'un utilisateur : se combine par |, se crée depuis son numéro
    /// </summary>
    public struct CSTRights
    {
        private readonly int[] _Numeros;

        private CSTRights(int[] Numeros)
        {
            _Numeros = Numeros;
        }

        /// <summary>
        /// Numéros des droits contenus
        /// </summary>
        public int[] Numeros { get { return _Numeros ?? new int[0]; } }

        public static explicit operator CSTRights(int Numero)
        {
            return new CSTRights(new int[] { Numero });
        }

        public static CSTRights operator |(CSTRights a, CSTRights b)
        {
            return new CSTRights(a.Numeros.Union(b.Numeros).ToArray());
        }

        /// <summary>
        /// Vrai si chacun des droits demandés est contenu
        /// </summary>
        public bool ContainsAll(params CSTRights[] Droits)
        {
            int[] numeros = Numeros;
            return Droits == null || Droits.All(d => d.Numeros.All(n => numeros.Contains(n)));
        }

        /// <summary>
        /// Lit une liste de droits séparés par des virgules : noms ("Clients.SMS", "Auto_OnlySuper") ou numéros
        /// </summary>
        public static CSTRights Parse(string Liste)
        {
            CSTRights droits = new CSTRights(new int[0]);
            foreach (string nom in (Liste ?? "").Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries).Select(s => s.Trim()))
            {
                int numero;
                if (int.TryParse(nom, out numero))
                {
                    droits = droits | (CSTRights)numero;
                    continue;
                }
                Type t = typeof(CSTRights);
                string[] parties = nom.Split('.');
                for (int i = 0; i < parties.Length - 1 && t != null; i++)
                    t = t.GetNestedType(parties[i]);
                FieldInfo f = t == null ? null : t.GetField(parties[parties.Length - 1], BindingFlags.Public | BindingFlags.Static);
                if (f == null || f.FieldType != typeof(CSTRights))
                    throw new ArgumentException("Droit inconnu : " + nom);
                droits = droits | (CSTRights)f.GetValue(null);
            }
            return droits;
        }

        #region droits d'une liste (Browse)
        public static readonly CSTRights Create = (CSTRights)1;
        public static readonly CSTRights _Read = (CSTRights)2;
        public static readonly CSTRights Modify = (CSTRights)3;
        public static readonly CSTRights Delete = (CSTRights)4;
        public static readonly CSTRights View = (CSTRights)5;
        public static readonly CSTRights User3 = (CSTRights)6;
        public static readonly CSTRights System = (CSTRights)7;
        #endregion

        /// <summary>
        /// Tâches automatisées réservées au super utilisateur
        /// </summary>
        public static readonly CSTRights Auto_OnlySuper = (CSTRights)100;

        /// <summary>
        /// Republier plusieurs documents
        /// </summary>
        public static readonly CSTRights CST_R_REPUBLIERDOCUMENTSMULTIPLE = (CSTRights)222;

        /// <summary>
        /// Droits du module clients
        /// </summary>
        public static class Clients
        {
            public static readonly CSTRights Mailing = (CSTRights)300;
            public static readonly CSTRights Publipostage = (CSTRights)301;
            public static readonly CSTRights SMS = (CSTRights)302;
        }
    }
}
