using System;
using RepCommon;
using static RepCommon.Constantes;
using RepGestionBase;
using RepGestionBase.Replication;

namespace ralrifen_GestionStock.Metier
{
    /// <summary>
    /// Classification des sous-familles (une sous-famille et sa classification ont le même numéro)
    /// </summary>
    public static class MetierClassification
    {
        /// <summary>
        /// Crée, s'il n'existe pas, la sous-famille de code Code (classification.t_coderef) et de libellé construit
        /// (Construction : {0} le libellé du fichier ; vide : le libellé lui-même) ; rend son code
        /// </summary>
        public static string CreateClassification(ContexteMetier Contexte, string Chaine, string ChaineLibelle, string Code, string Libelle, string Construction)
        {
            Code = (Code ?? "").Trim();
            if (Code == "" || Contexte.SQLReader(string.Format("SELECT no_classification FROM classification WHERE t_coderef = '{0}' LIMIT 1", StringSQL.AddSlash(Code))) != null)
                return Code;
            string libelle = string.IsNullOrWhiteSpace(Construction) ? Libelle : string.Format(Construction, Libelle);
            object no = Contexte.SQLReader("SELECT nextval(pg_get_serial_sequence('sous_famille', 'no_sous_famille'))");
            Instructions instructions = new Instructions
            {
                new InsInsertMagic("sous_famille", new Field("no_sous_famille", no), new Field("libelle", libelle ?? "")),
                new InsInsertMagic("classification", new Field("no_classification", no), new Field("t_coderef", Code)),
            };
            Contexte.SendToReplicateur(instructions, RepPriorities.HigestWaitGUI, JobTypes.Data, null, false);
            return Code;
        }
    }
}
