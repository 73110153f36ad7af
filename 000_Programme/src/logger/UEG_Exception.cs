using System;
using System.Collections.Generic;

namespace logger
{
    /// <summary>
    /// Exception du programme : un code d'erreur et ses arguments
    /// </summary>
    public class UEG_Exception : Exception
    {
        /// <summary>
        /// Keys must be unique: a duplicate throws when the type is first used, so no exception can
        /// be built.
        /// </summary>
        private static readonly Dictionary<int, string> _Textes = new Dictionary<int, string>
        {
            { (int)enErrorCode.UEG_Exception, "Erreur : {0}" },
            { (int)enErrorCode.NonImplemente, "Non pris en charge" },
            { Erreur.ChampObligatoire, "Le champ {0} est obligatoire" },
            // fenêtre d'importation et paramétrage de l'importation automatique, au choix du référencier
            { 16777320, "Référencier introuvable" },
            { 16777322, "Le profil du référencier est illisible" },
        };

        public readonly int Code;

        public UEG_Exception(int Code, params object[] Args) : this(null, Code, Args) { }

        public UEG_Exception(Exception Inner, int Code, params object[] Args) : base(Texte(Code, Args), Inner)
        {
            this.Code = Code;
        }

        private static string Texte(int Code, object[] Args)
        {
            string format;
            if (_Textes.TryGetValue(Code, out format))
                return string.Format(format, Args.Length > 0 ? Args : new object[] { "" });
            // Unknown code: code 42 with "a", "b" gives "Erreur 42 : a b".
            return string.Format("Erreur {0} : {1}", Code, string.Join(" ", Args));
        }
    }
}
