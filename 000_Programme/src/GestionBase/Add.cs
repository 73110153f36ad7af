using System;
using RepGestionBase.Replication;

namespace GestionBase
{
    /// <summary>
    /// Instructions d'ajout des inventaires par codes barres : l'entête (entinvbar) et ses codes comptés (invcode)
    /// </summary>
    public static class Add
    {
        /// <summary>
        /// Entête d'inventaire créée avec son premier code compté ("%nil%" : numéro non donné) ; le numéro de l'entête
        /// est rendu sous "entinvbar"
        /// </summary>
        public static Instruction EntInvBar(string Libelle, string No_Inventaire, string No_Magasin, DateTime Date, string Code, int Qte)
        {
            return new InstEntInvBar(new Fields
            {
                new Field("libelle", Libelle),
                new Field("no_inventaire", _No(No_Inventaire)),
                new Field("no_magasin", _No(No_Magasin)),
                new Field("dateinv", Date),
            }, Code, Qte);
        }

        /// <summary>
        /// Code compté dans l'entête d'inventaire No_EntInvBar
        /// </summary>
        public static Instruction InvCode(string Code, int Qte, string No_EntInvBar)
        {
            return new InsInsertMagic("invcode", new Field("no_entinvbar", _No(No_EntInvBar)), new Field("code", Code), new Field("qte", Qte));
        }

        private static long? _No(string No)
        {
            long no;
            return long.TryParse(No, out no) ? no : (long?)null;
        }

        /// <summary>
        /// Création de l'entête puis de son premier code
        /// </summary>
        private class InstEntInvBar : InstructionInsert
        {
            private readonly string _Code;
            private readonly int _Qte;

            public InstEntInvBar(Fields Fields, string Code, int Qte) : base("entinvbar", Fields)
            {
                _Code = Code;
                _Qte = Qte;
            }

            internal override void Executer(System.Data.Common.DbCommand Commande)
            {
                base.Executer(Commande);
                InvCode(_Code, _Qte, No_Interne).Executer(Commande);
            }
        }
    }
}
