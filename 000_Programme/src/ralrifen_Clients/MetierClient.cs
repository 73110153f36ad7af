/*
 * Loads a client from the membre table by card code or e-mail, or starts a new one, and attaches
 * its family row, its address row and its cards, each held as a TClassTable. Setters only change
 * those in-memory rows. The inherited save path then calls _Instructions, which numbers and writes
 * the family and address, then the member pointing at them, then every card with the member's
 * number. FusionUnClient works apart from any loaded client: it queues SQL that moves a source
 * client's data to a target and deletes the source.
 */
using System;
using System.Collections.Generic;
using RepGestionBase;
using RepGestionBase.Replication;
using RepMetier;
using static RepCommon.Constantes;

namespace ralrifen_Clients
{
    /// <summary>
    /// Client (membre) de la base : le chef de sa famille (familleclient), son adresse (adresses) et ses cartes
    /// </summary>
    public class MetierClient : MetierMembre
    {
        private readonly TClassTable _Famille;
        private readonly TClassTable _Adresse;
        /// <summary>
        /// Holds the cards loaded with an existing member plus those added by ADDCarte; a member
        /// without a number starts with none.
        /// </summary>
        private readonly List<MetierCarteClient> _Cartes = new List<MetierCarteClient>();

        private MetierClient(ContexteMetier Contexte, TClassTable Membre) : base(Membre)
        {
            // A null column means the member has no family or address yet, so the matching row is
            // created new, as it also is when the read returns nothing; both fields are therefore
            // never null.
            long? famille = Membre["no_familleclient"] == null ? (long?)null : Convert.ToInt64(Membre["no_familleclient"]);
            long? adresse = Membre["no_adresses"] == null ? (long?)null : Convert.ToInt64(Membre["no_adresses"]);
            _Famille = (famille.HasValue ? TClassTable.Lire(Contexte, "familleclient", "no_familleclient", famille.Value) : null)
                ?? new TClassTable("familleclient", "no_familleclient") { Nouveau = true };
            _Adresse = (adresse.HasValue ? TClassTable.Lire(Contexte, "adresses", "no_adresses", adresse.Value) : null)
                ?? new TClassTable("adresses", "no_adresses") { Nouveau = true };
            // Only a member that already has a number can own cards. A member from CreateClient,
            // or from _Lire with no match, is new and starts with an empty list.
            if (Membre.No.HasValue)
                _Cartes.AddRange(MetierCarteClient.LoadFromMembre(Contexte, Membre.No.Value));
        }

        #region Chargement
        /// <summary>
        /// Hides the MetierMembre version so the caller gets a MetierClient. When no card has this
        /// code, _Lire yields a new member row, so a new client with a null number is returned
        /// rather than null.
        /// </summary>
        public static new MetierClient LoadCode(ContexteMetier Contexte, string Code, List<PluginMetier> Plugins)
        {
            return new MetierClient(Contexte, _Lire(Contexte, _ConditionCode(Code)));
        }

        public static new MetierClient LoadMail(ContexteMetier Contexte, string Mail, List<PluginMetier> Plugins, bool SansQuarantaine)
        {
            return new MetierClient(Contexte, _Lire(Contexte, _ConditionMail(Mail, SansQuarantaine)));
        }

        public static new MetierClient CreateClient(ContexteMetier Contexte)
        {
            return new MetierClient(Contexte, new TClassTable("membre", "no_membre") { Nouveau = true });
        }
        #endregion

        #region Client, famille, adresse, cartes
        /// <summary>Mot de passe (son empreinte)</summary>
        public void SetMembreMotDePasse(string MotDePasse) { _Membre["motdepasse"] = MotDePasse; }
        public void SetMembreRaisonSocial(string RaisonSociale) { _Membre["raisonsociale"] = RaisonSociale; }
        public void SetMembreTVAIntra(string TVA) { _Membre["tva_intra"] = TVA; }
        public void SetMembreNAF(string NAF) { _Membre["code_naf"] = NAF; }
        public void SetMembreSIRET(string SIRET) { _Membre["siret"] = SIRET; }

        public long? GetFamilleClientNoFamilleClient() { return _Famille.No; }
        /// <summary>
        /// A family without date_create, such as a new one, reports the current time instead.
        /// </summary>
        public DateTime GetFamilleClientDateCreate() { return Convert.ToDateTime(_Famille["date_create"] ?? DateTime.Now); }
        public void SetFamilleClientDateCreate(DateTime Date) { _Famille["date_create"] = Date; }
        public void SetFamilleClientNoMagasin(long No_Magasin) { _Famille["no_magasin"] = No_Magasin; }

        public void SetAdressesAdresse1(string Adresse) { _Adresse["adresse1"] = Adresse; }
        public void SetAdressesAdresse2(string Adresse) { _Adresse["adresse2"] = Adresse; }
        public void SetAdressesAdresse3(string Adresse) { _Adresse["adresse3"] = Adresse; }
        public void SetAdressesCodePostal(string CodePostal) { _Adresse["code_postal"] = CodePostal; }
        public void SetAdressesVille(string Ville) { _Adresse["ville"] = Ville; }
        public void SetAdressesNoPays(long? No_Pays) { _Adresse["no_pays"] = No_Pays; }
        public void SetAdressesTel1(string Tel) { _Adresse["tel1"] = Tel; }
        public void SetAdressesFax(string Fax) { _Adresse["fax"] = Fax; }

        public void ADDCarte(MetierCarteClient Carte) { _Cartes.Add(Carte); }
        public List<MetierCarteClient> GetCartes() { return _Cartes; }

        /// <summary>
        /// Écrit la famille et l'adresse, puis le client chef de famille, ses cartes et ses listes de diffusion
        /// </summary>
        protected override void _Instructions(ContexteMetier Contexte, Instructions Instructions)
        {
            // Family and address go first. A missing key is drawn here from the table's serial
            // sequence so it can be copied into the member row before that row's instruction is
            // built.
            foreach (TClassTable ligne in new[] { _Famille, _Adresse })
            {
                if (ligne.No == null)
                    ligne[ligne.Cle] = Contexte.SQLReader(string.Format("SELECT nextval(pg_get_serial_sequence('{0}', '{1}'))", ligne.Table, ligne.Cle));
                // t_lastmaj is stamped only when the row changed, and a null instruction is not
                // queued.
                if (ligne.Modifie)
                    ligne["t_lastmaj"] = DateTime.Now;
                Instruction i = ligne.Instruction();
                if (i != null)
                    Instructions.Add(i);
            }
            _Membre["no_familleclient"] = _Famille.No;
            _Membre["no_adresses"] = _Adresse.No;
            // The base writes the member, drawing its number if it is new. The cards come after
            // because they need _Membre.No, which is only set by then.
            base._Instructions(Contexte, Instructions);
            foreach (MetierCarteClient carte in _Cartes)
                carte.Instructions(Contexte, Instructions, _Membre.No.Value);
        }
        #endregion

        /// <summary>
        /// Fusionne le client No_MembreSource dans No_MembreCible : ses cartes, bons et abonnements passent au client
        /// cible, qui reçoit les coordonnées qui lui manquent ; le client source est supprimé et son numéro gardé dans
        /// mappage (membre remplacé par la cible)
        /// </summary>
        public static void FusionUnClient(ContexteReplicateur ctx, long No_MembreSource, long No_MembreCible)
        {
            Instructions ins = new Instructions();
            // Cards and vouchers change owner outright, with no duplicate check.
            foreach (string table in new string[] { "carte", "bon" })
                ins.Add(new InstSQL(string.Format("UPDATE {0} SET no_membre = {2} WHERE no_membre = {1}", table, No_MembreSource, No_MembreCible)));
            // un abonnement que la cible a déjà n'est pas repris
            ins.Add(new InstSQL(string.Format("DELETE FROM clidiffusionlien WHERE no_membre = {0} AND no_clidiffusion IN (SELECT no_clidiffusion FROM clidiffusionlien WHERE no_membre = {1})", No_MembreSource, No_MembreCible)));
            // Runs after the DELETE above, so only lists the target lacks are moved. For example,
            // if the source is on lists 3 and 5 and the target is on 5, the source's link to 5 is
            // deleted and its link to 3 moves.
            ins.Add(new InstSQL(string.Format("UPDATE clidiffusionlien SET no_membre = {1}, t_lastmodif = now() WHERE no_membre = {0}", No_MembreSource, No_MembreCible)));
            // la cible garde ses coordonnées, celles qui lui manquent viennent de la source
            ins.Add(new InstSQL(string.Format("UPDATE membre AS c SET mail = CASE WHEN c.mail = '' THEN s.mail ELSE c.mail END, tel1 = CASE WHEN c.tel1 = '' THEN s.tel1 ELSE c.tel1 END, " +
                "tel2 = CASE WHEN c.tel2 = '' THEN s.tel2 ELSE c.tel2 END, no_adresses = COALESCE(c.no_adresses, s.no_adresses) FROM membre AS s WHERE s.no_membre = {0} AND c.no_membre = {1}", No_MembreSource, No_MembreCible)));
            // Source rows are deleted only after the contact copy above, which reads the source
            // member as s.
            ins.Add(new InstSQL(string.Format("DELETE FROM cachemembre WHERE no_membre = {0}", No_MembreSource)));
            ins.Add(new InstSQL(string.Format("DELETE FROM membre WHERE no_membre = {0}", No_MembreSource)));
            ins.Add(new InstSQL(string.Format("UPDATE membre SET t_lastmodif = now() WHERE no_membre = {0}", No_MembreCible)));
            // Stores the removed number (vno_interne) against the target (no_interne).
            ins.Add(new InstSQL(string.Format("INSERT INTO mappage (nomtable, vno_interne, no_interne, t_lastmodif) VALUES ('membre', {0}, {1}, now())", No_MembreSource, No_MembreCible)));
            // Nothing runs here: the batch is handed to the replicator at normal priority as a
            // replication task.
            ctx.SendToReplicateur(ins, RepPriorities.normale, JobTypes.JOB_REPLIC_TASK, null, false, false);
        }
    }
}
