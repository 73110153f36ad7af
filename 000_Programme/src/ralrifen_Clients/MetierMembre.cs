using System;
using System.Collections.Generic;
using RepGestionBase;
using RepGestionBase.Replication;
using RepMetier;
using TemplateObjet.API;
using static RepCommon.Constantes;

namespace ralrifen_Clients
{
    /// <summary>
    /// Membre d'une famille de clients (table membre), sa carte créée avec lui et ses listes de diffusion (clidiffusionlien)
    /// </summary>
    public class MetierMembre
    {
        #region Erreurs de CheckData
        public const int ErreurNom = 1;
        public const int ErreurMail = 2;
        public const int ErreurDate = 3;
        #endregion

        protected readonly TClassTable _Membre;
        private readonly List<long> _Diffusions = new List<long>();
        private long? _No_TypeCarte;

        /// <summary>Carte créée avec le membre (écrite avec lui)</summary>
        public MetierCarteClient mcc;

        /// <summary>Faux : les avertissements de l'enregistrement ne sont pas demandés</summary>
        public bool Warning = true;

        /// <summary>Membre créé par un import (sans saisie)</summary>
        public bool ForceInsertionImport;

        protected MetierMembre(TClassTable Membre)
        {
            _Membre = Membre;
        }

        #region Chargement
        /// <summary>
        /// Le membre qui répond à la condition (nouveau s'il n'y en a pas : GetMembreNoMembre() est alors null)
        /// </summary>
        protected static TClassTable _Lire(ContexteMetier Contexte, string Condition)
        {
            TClassTable membre = null;
            Contexte.SQLReader("SELECT * FROM membre WHERE " + Condition + " ORDER BY no_membre LIMIT 1", d => membre = TClassTable.Remplir(d, "membre", "no_membre"));
            return membre ?? new TClassTable("membre", "no_membre") { Nouveau = true };
        }

        /// <summary>Condition du membre qui porte la carte de ce code</summary>
        protected static string _ConditionCode(string Code)
        {
            return string.Format("no_membre IN (SELECT no_membre FROM carte WHERE code = '{0}')", RepCommon.StringSQL.AddSlash(Code));
        }

        /// <summary>Condition du membre de ce courriel (SansQuarantaine : hors quarantaine)</summary>
        protected static string _ConditionMail(string Mail, bool SansQuarantaine)
        {
            return string.Format("lower(mail) = lower('{0}'){1}", RepCommon.StringSQL.AddSlash(Mail), SansQuarantaine ? " AND quarantaine = 0" : "");
        }

        public static MetierMembre LoadCode(ContexteMetier Contexte, string Code, List<PluginMetier> Plugins)
        {
            return new MetierMembre(_Lire(Contexte, _ConditionCode(Code)));
        }

        public static MetierMembre LoadMail(ContexteMetier Contexte, string Mail, List<PluginMetier> Plugins, bool SansQuarantaine)
        {
            return new MetierMembre(_Lire(Contexte, _ConditionMail(Mail, SansQuarantaine)));
        }

        public static MetierMembre CreateClient(ContexteMetier Contexte)
        {
            return new MetierMembre(new TClassTable("membre", "no_membre") { Nouveau = true });
        }

        public long? GetMembreNoMembre() { return _Membre.No; }

        /// <summary>Vrai tant que le membre n'est pas écrit</summary>
        public bool IsCreation() { return _Membre.Nouveau; }
        #endregion

        #region Membre
        public void SetMembreChef(bool Chef) { _Membre["chef"] = Chef; }
        public void SetMembreNom(string Nom) { _Membre["nom"] = Nom; }
        public void SetMembrePrenom(string Prenom) { _Membre["prenom"] = Prenom; }
        public void SetMembreIdent(string Ident) { _Membre["ident"] = Ident; }
        public void SetMembreSexe(Sexe Sexe) { _Membre["sexe"] = (int)Sexe; }
        public void SetMembreMemo(string Memo) { _Membre["memo"] = Memo; }
        /// <summary>Anniversaire (1) et évènements (2, 3) : jour, mois, année (0 : non donné)</summary>
        public void SetMembreJJ1(short JJ) { _Membre["jj1"] = (int)JJ; }
        public void SetMembreMM1(short MM) { _Membre["mm1"] = (int)MM; }
        public void SetMembreAA1(short AA) { _Membre["aa1"] = (int)AA; }
        public void SetMembreJJ2(short JJ) { _Membre["jj2"] = (int)JJ; }
        public void SetMembreMM2(short MM) { _Membre["mm2"] = (int)MM; }
        public void SetMembreAA2(short AA) { _Membre["aa2"] = (int)AA; }
        public void SetMembreJJ3(short JJ) { _Membre["jj3"] = (int)JJ; }
        public void SetMembreMM3(short MM) { _Membre["mm3"] = (int)MM; }
        public void SetMembreAA3(short AA) { _Membre["aa3"] = (int)AA; }
        public void SetMembreCrit1(short Crit) { _Membre["crit1"] = (int)Crit; }
        public void SetMembreCrit2(short Crit) { _Membre["crit2"] = (int)Crit; }
        public void SetMembreCrit3(short Crit) { _Membre["crit3"] = (int)Crit; }
        public void SetMembreTel1(string Tel) { _Membre["tel1"] = Tel; }
        public void SetMembreTel2(string Tel) { _Membre["tel2"] = Tel; }
        public void SetMembreMail(string Mail) { _Membre["mail"] = Mail; }
        /// <summary>Solde de départ du compte du client</summary>
        public void SetCompteDepart(decimal? Montant) { _Membre["comptedepart"] = Montant; }
        public void SetMembreNoFamilleClient(long No_FamilleClient) { _Membre["no_familleclient"] = No_FamilleClient; }
        /// <summary>Type de la carte créée avec le membre (celui de mcc s'il ne l'a pas)</summary>
        public void SetNoTypeCarte(long? No_TypeCarte) { _No_TypeCarte = No_TypeCarte; }

        /// <summary>Inscrit le membre à la liste de diffusion (clidiffusion)</summary>
        public void AddListDiffusion(long No_CliDiffusion)
        {
            if (!_Diffusions.Contains(No_CliDiffusion))
                _Diffusions.Add(No_CliDiffusion);
        }
        #endregion

        #region Contrôle
        /// <summary>
        /// Erreurs qui empêchent d'écrire le membre : sans nom ni prénom, courriel invalide, jour et mois (et année) d'une
        /// date qui n'existe pas
        /// </summary>
        public void CheckData(ContexteMetier Contexte, out List<int> Erreurs)
        {
            Erreurs = new List<int>();
            if (Convert.ToString(_Membre["nom"]) == "" && Convert.ToString(_Membre["prenom"]) == "")
                Erreurs.Add(ErreurNom);
            string mail = Convert.ToString(_Membre["mail"]);
            if (mail != "" && !FormatString.IsMail(mail))
                Erreurs.Add(ErreurMail);
            for (int i = 1; i <= 3; i++)
            {
                int jj = Convert.ToInt32(_Membre["jj" + i] ?? 0), mm = Convert.ToInt32(_Membre["mm" + i] ?? 0), aa = Convert.ToInt32(_Membre["aa" + i] ?? 0);
                if ((jj != 0 || mm != 0 || aa != 0) && (mm < 1 || mm > 12 || jj < 1 || jj > DateTime.DaysInMonth(aa > 0 ? aa : 2000, mm)))
                {
                    Erreurs.Add(ErreurDate);
                    break;
                }
            }
        }

        public string DescriptionError(int Erreur)
        {
            switch (Erreur)
            {
                case ErreurNom: return "Le client n'a ni nom ni prénom";
                case ErreurMail: return string.Format("Le courriel ({0}) n'est pas valide", _Membre["mail"]);
                case ErreurDate: return "Une date du client (anniversaire ou évènement) n'existe pas";
            }
            return "Erreur " + Erreur;
        }
        #endregion

        #region Enregistrement
        /// <summary>
        /// Écrit le membre, sa carte et ses listes de diffusion
        /// </summary>
        public void Sauvegarde(ContexteMetier Contexte, bool Replication)
        {
            Instructions instructions = new Instructions();
            _Instructions(Contexte, instructions);
            Contexte.SendToReplicateur(instructions, RepPriorities.HigestWaitGUI, JobTypes.Data, null, false);
        }

        protected virtual void _Instructions(ContexteMetier Contexte, Instructions Instructions)
        {
            if (_Membre.No == null)
                _Membre["no_membre"] = Contexte.SQLReader("SELECT nextval(pg_get_serial_sequence('membre', 'no_membre'))");
            if (_Membre.Modifie)
                _Membre["t_lastmodif"] = DateTime.Now;
            Instruction i = _Membre.Instruction();
            if (i != null)
                Instructions.Add(i);
            long no = _Membre.No.Value;
            if (mcc != null)
            {
                if (mcc.GetCarteClientNoTypeCarte() == 0 && _No_TypeCarte.HasValue)
                    mcc.SetCarteClientNoTypeCarte(Contexte, _No_TypeCarte.Value);
                mcc.Instructions(Contexte, Instructions, no);
            }
            foreach (long d in _Diffusions)
                Instructions.Add(new InstSQL(string.Format("INSERT INTO clidiffusionlien (no_membre, no_clidiffusion) SELECT {0}, {1} " +
                    "WHERE NOT EXISTS (SELECT 1 FROM clidiffusionlien WHERE no_membre = {0} AND no_clidiffusion = {1})", no, d)));
            _Diffusions.Clear();
        }
        #endregion
    }
}
