using System;
using System.Collections.Generic;
using System.Data.Common;
using ralrifen_Clients;

namespace piu_Ventes
{
    /// <summary>
    /// Vente (débit) d'une caisse (table ligvte) : sa journée, la carte du membre, ses règlements,
    /// sa fidélisation et les comptes du membre
    /// </summary>
    public class MetierDebit
    {
        private readonly DbConnection _Connexion;
        private bool _EnCours;
        private decimal _MontantFid;
        private bool _FidActive;
        private string _BonCadeaux;
        private readonly List<MetierModReg> _ModRegs = new List<MetierModReg>();
        private readonly List<MetierCarteClient.InfoCadeaux> _Cadeaux = new List<MetierCarteClient.InfoCadeaux>();

        public readonly long NoLigVte;
        public MetierJourneeVente MetierJourneeVente;
        public MetierCarteClient MetierCarteClient;

        /// <summary>Le membre peut recevoir son ticket par courriel (adresse renseignée)</summary>
        public bool IsPostEMail;

        /// <summary>Comptes en cours du membre, null sans membre</summary>
        public ComptesClient Comptes;

        /// <summary>
        /// Charge la vente NoLigVte, sa journée et, si elle a une carte, la carte, son membre, son type et les comptes du membre
        /// </summary>
        public MetierDebit(DbConnection Connexion, long NoLigVte)
        {
            _Connexion = Connexion;
            this.NoLigVte = NoLigVte;
            // noCarte stays null unless no_carte reads as a long. In that case everything after
            // the modreg read is skipped, so MetierCarteClient and Comptes stay null.
            long? noCarte = null;
            Lire("select l.encours, l.no_carte, l.montantfid, l.fidactive, l.boncadeaux, e.no_magasin, e.date_vte, e.modeecole, m.exterieur"
                + " from ligvte l join entvte e on e.no_entvte = l.no_entvte left join magasin m on m.no_magasin = e.no_magasin"
                + " where l.no_ligvte = " + NoLigVte, r =>
            {
                _EnCours = Convert.ToBoolean(r["encours"]);
                noCarte = r["no_carte"] is long n ? n : (long?)null;
                _MontantFid = Convert.ToDecimal(r["montantfid"]);
                _FidActive = Convert.ToBoolean(r["fidactive"]);
                _BonCadeaux = Convert.ToString(r["boncadeaux"]);
                MetierJourneeVente = new MetierJourneeVente(r);
            });
            // MetierJourneeVente is only set inside the callback. Null here means no ligvte row
            // joined to an entvte row.
            if (MetierJourneeVente == null)
                throw new ArgumentException("Vente inconnue : " + NoLigVte);
            // Every payment row is kept, including change given back with a negative Rg.
            // GetModRegs filters them later.
            Lire("select rg, erreur from modreg where no_ligvte = " + NoLigVte, r => _ModRegs.Add(new MetierModReg(r)));
            if (noCarte == null)
                return;

            Lire("select c.no_carte, c.no_membre, c.n_point, c.date_validite, m.mail, m.tel1, m.tel2, m.jj1, m.mm1, m.jj2, m.mm2, m.jj3, m.mm3"
                + " from carte c join membre m on m.no_membre = c.no_membre where c.no_carte = " + noCarte, r =>
            {
                MetierCarteClient = new MetierCarteClient(r);
                // A DBNull mail converts to an empty string, so this gives false.
                IsPostEMail = Convert.ToString(r["mail"]).Contains("@");
            });
            // These reads depend on their order: the card and its type must be loaded before the
            // type number and the member are used.
            long membre = MetierCarteClient.NoMembre;
            Lire("select t.* from typecarte t join carte c on c.no_typecarte = t.no_typecarte where c.no_carte = " + noCarte,
                r => MetierCarteClient.MetierTypeCarteClient = new MetierTypeCarteClient(r));
            long type = MetierCarteClient.MetierTypeCarteClient.NoTypeCarte;
            Lire("select no_magasin from typecartemagasin where no_typecarte = " + type,
                r => MetierCarteClient.MetierTypeCarteClient.Magasins.Add(Convert.ToInt64(r["no_magasin"])));
            // Only the member's other cards that are not in quarantine. A DBNull date_validite
            // gives null.
            Lire("select no_typecarte, date_validite from carte where quarantaine = 0 and no_membre = " + membre + " and no_carte <> " + noCarte,
                r => MetierCarteClient.AutresCartes.Add(new KeyValuePair<long, DateTime?>(Convert.ToInt64(r["no_typecarte"]), r["date_validite"] as DateTime?)));
            // Ordered by point, so GetCadeaux lists thresholds in ascending order. DBNull montant
            // or pourcentage gives null.
            Lire("select libelle, point, montant, pourcentage, cheque from cadeautypecarte where no_typecarte = " + type + " order by point",
                r => _Cadeaux.Add(new MetierCarteClient.InfoCadeaux
                {
                    Libelle = Convert.ToString(r["libelle"]),
                    Point = Convert.ToInt32(r["point"]),
                    Montant = r["montant"] as decimal?,
                    Pourcentage = r["pourcentage"] as decimal?,
                    cheque = Convert.ToBoolean(r["cheque"])
                }));
            // Comptes exists only for a member, and holds only accounts with a non-zero balance.
            Comptes = new ComptesClient();
            Lire("select type, restant from compteclient where restant <> 0 and no_membre = " + membre,
                r => Comptes.Add(new ComptesClient.Compte { Type = Convert.ToInt32(r["type"]), Restant = Convert.ToDecimal(r["restant"]) }));
        }

        /// <summary>
        /// Each row is passed to Ligne while the reader is open. The command and the reader are
        /// disposed once every row has been read.
        /// </summary>
        private void Lire(string Requete, Action<DbDataReader> Ligne)
        {
            using (DbCommand cmd = _Connexion.CreateCommand())
            {
                cmd.CommandText = Requete;
                using (DbDataReader r = cmd.ExecuteReader())
                    while (r.Read())
                        Ligne(r);
            }
        }

        /// <summary>
        /// La vente est en cours de saisie à la caisse
        /// </summary>
        public bool IsCreation() { return _EnCours; }

        public bool IsMembre() { return MetierCarteClient != null; }

        /// <summary>
        /// Règlements de la vente (AvecRendus : avec la monnaie rendue, en négatif), ceux que garde Filtre (null : tous)
        /// </summary>
        public List<MetierModReg> GetModRegs(bool AvecRendus, Predicate<MetierModReg> Filtre)
        {
            // A new list is returned. With AvecRendus false, payments of 50 and -5.20 give only
            // 50; zero amounts are kept.
            return _ModRegs.FindAll(m => (AvecRendus || m.Rg >= 0) && (Filtre == null || Filtre(m)));
        }

        /// <summary>
        /// Vente d'un magasin extérieur ou datée d'un autre jour qu'aujourd'hui : le client n'est pas là
        /// </summary>
        public bool GetLigVteExterieur()
        {
            // Only the day of the sale is compared with the local current day.
            return MetierJourneeVente.Exterieur || MetierJourneeVente.GetEntVteDateVte().Date != DateTime.Today;
        }

        /// <summary>
        /// Solde de points de la carte négatif
        /// </summary>
        public bool IsErreurFid() { return IsMembre() && MetierCarteClient.NPoint < 0; }

        /// <summary>
        /// Can be negative (see IsErreurFid). 0 without a member.
        /// </summary>
        public int GetTotalPoint() { return IsMembre() ? MetierCarteClient.NPoint : 0; }

        /// <summary>
        /// Points à atteindre pour un avantage (type de la carte)
        /// </summary>
        public int MinPoint { get { return MetierCarteClient.MetierTypeCarteClient.GetOptionCarte().MinPoint; } }

        /// <summary>
        /// Une remise de fidélité (Montant) est due sur cette vente et elle est appliquée
        /// </summary>
        public bool IsFidActive(ref decimal Montant)
        {
            // Montant is always written, even when false. Both checks are false when the amount is
            // 0 or less.
            Montant = _MontantFid;
            return _MontantFid > 0 && _FidActive;
        }

        /// <summary>
        /// Une remise de fidélité (Montant) est due sur cette vente et la caisse l'a retirée
        /// </summary>
        public bool IsFidDesActive(ref decimal Montant)
        {
            Montant = _MontantFid;
            return _MontantFid > 0 && !_FidActive;
        }

        /// <summary>
        /// Carte non périmée à la date de la vente et valable dans son magasin
        /// </summary>
        public bool IsCarteValide()
        {
            // Only valid for a member. Full date-times are compared, not days; a null validity
            // never expires.
            DateTime? validite = MetierCarteClient.GetMetaCarteDateValidite();
            return (validite == null || validite >= MetierJourneeVente.GetEntVteDateVte())
                && MetierCarteClient.MetierTypeCarteClient.IsMagasin(MetierJourneeVente.GetEntVteNoMagasin());
        }

        /// <summary>
        /// Cadeaux du type de la carte
        /// </summary>
        public List<MetierCarteClient.InfoCadeaux> GetCadeaux() { return _Cadeaux; }

        /// <summary>
        /// Un bon de remise (cadeau choisi) est posé sur la vente
        /// </summary>
        public bool IsBonCadeaux() { return !string.IsNullOrEmpty(_BonCadeaux); }
    }
}
