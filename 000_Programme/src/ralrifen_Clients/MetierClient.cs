using RepGestionBase;
using RepGestionBase.Replication;
using static RepCommon.Constantes;

namespace ralrifen_Clients
{
    /// <summary>
    /// Client (membre) de la base
    /// </summary>
    public class MetierClient
    {
        /// <summary>
        /// Fusionne le client No_MembreSource dans No_MembreCible : ses cartes, bons et abonnements passent au client
        /// cible, le client source est supprimé et son numéro est gardé dans mappage (membre remplacé par la cible)
        /// </summary>
        public static void FusionUnClient(ContexteReplicateur ctx, long No_MembreSource, long No_MembreCible)
        {
            Instructions ins = new Instructions();
            foreach (string table in new string[] { "carte", "bon" })
                ins.Add(new InstSQL(string.Format("UPDATE {0} SET no_membre = {2} WHERE no_membre = {1}", table, No_MembreSource, No_MembreCible)));
            // un abonnement que la cible a déjà n'est pas repris
            ins.Add(new InstSQL(string.Format("DELETE FROM clidiffusionlien WHERE no_membre = {0} AND no_clidiffusion IN (SELECT no_clidiffusion FROM clidiffusionlien WHERE no_membre = {1})", No_MembreSource, No_MembreCible)));
            ins.Add(new InstSQL(string.Format("UPDATE clidiffusionlien SET no_membre = {1}, t_lastmodif = now() WHERE no_membre = {0}", No_MembreSource, No_MembreCible)));
            ins.Add(new InstSQL(string.Format("DELETE FROM cachemembre WHERE no_membre = {0}", No_MembreSource)));
            ins.Add(new InstSQL(string.Format("DELETE FROM membre WHERE no_membre = {0}", No_MembreSource)));
            ins.Add(new InstSQL(string.Format("UPDATE membre SET t_lastmodif = now() WHERE no_membre = {0}", No_MembreCible)));
            ins.Add(new InstSQL(string.Format("INSERT INTO mappage (nomtable, vno_interne, no_interne, t_lastmodif) VALUES ('membre', {0}, {1}, now())", No_MembreSource, No_MembreCible)));
            ctx.SendToReplicateur(ins, RepPriorities.normale, JobTypes.JOB_REPLIC_TASK, null, false, false);
        }
    }
}
