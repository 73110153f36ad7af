/*
 * Holds every setting any importer may need as public fields and builds the importer for a TImp in
 * Creer. A caller fills the fields first and then calls Creer, which passes each importer only the
 * fields of its group. Fields of other groups are ignored, and one instance can build several
 * types. Creer returns null for unlisted types and for the two types gated by the licence.
 */
using System;
using System.Collections.Generic;
using mellaNia.Common;
using mellaNia.Utilitaire;
using ralrifen_GestionStock.Metier.Mouvement;
using RepCommon;
using TemplateObjet.ParamsControl;

namespace mellaNia.Importateur
{
    /// <summary>
    /// Valeurs avec lesquelles un importateur est construit pour son type (TImp) : celles des zones de la fenêtre
    /// d'importation (une par zone de ses onglets) ou celles d'une tâche d'importation automatique
    /// </summary>
    public class ParamsExtracteur
    {
        /// <summary>
        /// These are shared by most importers: the referencier goes to every type, and the
        /// collection, brand and currency settings go to the types that take them.
        /// </summary>
        public string No_Param_Referencier = "";
        public string No_Collection = "";
        public string No_Marque = "";
        /// <summary>
        /// Only the model import receives the season.
        /// </summary>
        public string No_Saison = "";
        public bool ForcerMonnaies;
        public string No_Monnaies = "";

        #region Modèles

        /// <summary>
        /// Store list and temporary-list flag, passed only to the model import.
        /// </summary>
        public List<string> ListMagasinModele = new List<string>();
        public bool TempListe;

        #endregion

        #region Commandes

        public string No_MagasinCde = "";
        /// <summary>
        /// DateTime.Today is read when the object is built, so an instance kept past midnight still
        /// holds the previous day. The same applies to every date field below.
        /// </summary>
        public DateTime DateCde = DateTime.Today;
        /// <summary>
        /// The coefficients default to 1 for orders, receptions and transfers alike.
        /// </summary>
        public decimal Coef_PaCde = 1;
        public DateTime DateLivPre = DateTime.Today;
        /// <summary>
        /// Left at the enum's default value unless set.
        /// </summary>
        public TypeCde TypeCde;

        #endregion

        #region Réceptions et réceptions sur commandes

        /// <summary>
        /// The plain reception fields and the RecCde fields are separate sets, so each of these two
        /// imports keeps its own store, date, coefficient and costs.
        /// </summary>
        public string No_MagasinRec = "";
        public DateTime DateRec = DateTime.Today;
        public decimal Coef_PaRec = 1;
        public decimal FraisRec;
        public string No_MagasinRecCde = "";
        public DateTime DateRecCde = DateTime.Today;
        public decimal Coef_PaRecCde = 1;
        public decimal FraisRecCde;

        #endregion

        #region Tarifs, ventes, transferts, descriptions

        /// <summary>
        /// Store list and date for the price import.
        /// </summary>
        public List<string> ListMagasinPrix = new List<string>();
        public DateTime DatePrix = DateTime.Today;
        /// <summary>
        /// Passed to the sales import along with the seller and the stock option.
        /// </summary>
        public string No_Sous_Famille = "";
        public string No_Vendeur = "";
        public bool SansModifStock;
        /// <summary>
        /// Fallback emitting and receiving stores for transfers. The transfer date is taken from
        /// DateRec, while the coefficient has its own field, Coef_PaTra.
        /// </summary>
        public string No_MagasinE = "";
        public string No_MagasinR = "";
        public decimal Coef_PaTra = 1;
        /// <summary>
        /// The movement type given to every movement a transfer import creates, MoveFilesStock
        /// unless set.
        /// </summary>
        public MetierMvt.TypeUniversalMvt TypeUniversalMvt = MetierMvt.TypeUniversalMvt.MoveFilesStock;
        /// <summary>
        /// Used only by the description import.
        /// </summary>
        public string No_Site = "";

        #endregion

        #region Soldes et clients

        /// <summary>
        /// Stores, period and flags passed to the sale-period import together with the Code field.
        /// </summary>
        public List<string> ListMagasinSolde = new List<string>();
        public DateTime DateDebS = DateTime.Today;
        public DateTime DateFinS = DateTime.Today;
        public bool Promo;
        /// <summary>
        /// It defaults to true while TypeInternet defaults to false, so only the store flag is set
        /// unless changed.
        /// </summary>
        public bool TypeMagasin = true;
        public bool TypeInternet;
        public string Code = "";
        /// <summary>
        /// Store passed to the client import when the licence allows it.
        /// </summary>
        public string No_MagasinClient = "";

        #endregion

        /// <summary>
        /// L'importateur du type TImp (null : type sans importateur, ou option de la licence absente)
        /// </summary>
        public Extracteur Creer(TImp TImp, IExtracteur IExtracteur, IParamsValues UserParams, OptionImp OptionImp)
        {
            switch (TImp)
            {
                case TImp.Modele:
                    // Models are built through a factory method rather than a constructor.
                    return IModeleNew.CreateIModele(IExtracteur, UserParams, OptionImp, No_Param_Referencier, No_Collection, No_Marque, No_Saison, ListMagasinModele, ForcerMonnaies, No_Monnaies, TempListe);
                case TImp.Commande:
                    // Both order imports take the same arguments and differ only in the class
                    // built.
                    return new ICommande(IExtracteur, UserParams, OptionImp,
                        No_Param_Referencier, No_Collection, No_Marque, No_MagasinCde, DateCde, Coef_PaCde, DateLivPre,
                        TypeCde, ForcerMonnaies, No_Monnaies);
                case TImp.CommandeTwo:
                    return new ICommandeTwo(IExtracteur, UserParams, OptionImp,
                        No_Param_Referencier, No_Collection, No_Marque, No_MagasinCde, DateCde, Coef_PaCde, DateLivPre,
                        TypeCde, ForcerMonnaies, No_Monnaies);
                case TImp.Reception:
                    return new IReception(IExtracteur, UserParams, OptionImp,
                        No_Param_Referencier, No_Collection, No_Marque, No_MagasinRec, DateRec, Coef_PaRec, FraisRec, ForcerMonnaies,
                        No_Monnaies);
                case TImp.RecCde:
                    return new IRecCde(IExtracteur, UserParams, OptionImp,
                        No_Param_Referencier, No_Collection, No_Marque, No_MagasinRecCde, DateRecCde, Coef_PaRecCde, FraisRecCde, ForcerMonnaies,
                        No_Monnaies);
                case TImp.Prix:
                    return new IPrix(IExtracteur, UserParams, OptionImp,
                        No_Param_Referencier, No_Collection, No_Marque, ListMagasinPrix, DatePrix, ForcerMonnaies,
                        No_Monnaies);
                case TImp.Vente:
                    return new IVente(IExtracteur, UserParams, OptionImp,
                        No_Param_Referencier, No_Sous_Famille, No_Vendeur, ForcerMonnaies, No_Monnaies, SansModifStock);
                // Every mapping import takes only the referencier; the other fields play no part
                // for them.
                case TImp.Categorie1:
                    return new ICategorie1(IExtracteur, UserParams, OptionImp, No_Param_Referencier);
                case TImp.Categorie2:
                    return new ICategorie2(IExtracteur, UserParams, OptionImp, No_Param_Referencier);
                case TImp.Categorie3:
                    return new ICategorie3(IExtracteur, UserParams, OptionImp, No_Param_Referencier);
                case TImp.Categorie4:
                    return new ICategorie4(IExtracteur, UserParams, OptionImp, No_Param_Referencier);
                case TImp.Niveau1:
                    return new INiveau1(IExtracteur, UserParams, OptionImp, No_Param_Referencier);
                case TImp.Niveau2:
                    return new INiveau2(IExtracteur, UserParams, OptionImp, No_Param_Referencier);
                case TImp.Niveau3:
                    return new INiveau3(IExtracteur, UserParams, OptionImp, No_Param_Referencier);
                case TImp.Niveau4:
                    return new INiveau4(IExtracteur, UserParams, OptionImp, No_Param_Referencier);
                case TImp.Taille:
                    return new ITaille(IExtracteur, UserParams, OptionImp, No_Param_Referencier);
                case TImp.TailleGrille:
                    return new ITailleGrille(IExtracteur, UserParams, OptionImp, No_Param_Referencier);
                case TImp.Saison:
                    return new ISaison(IExtracteur, UserParams, OptionImp, No_Param_Referencier);
                case TImp.Collection:
                    return new ICollection(IExtracteur, UserParams, OptionImp, No_Param_Referencier);
                case TImp.Magasin:
                    return new IMagasin(IExtracteur, UserParams, OptionImp, No_Param_Referencier);
                case TImp.Marque:
                    return new IMarque(IExtracteur, UserParams, OptionImp, No_Param_Referencier);
                case TImp.SousFamille:
                    return new ISous_Famille(IExtracteur, UserParams, OptionImp, No_Param_Referencier);
                case TImp.Referencier:
                    return new IReferencier(IExtracteur, UserParams, OptionImp, No_Param_Referencier);
                case TImp.Inventaire:
                    // Vérification de l'option (la fenêtre dit qu'elle manque, la tâche l'écrit au journal)
                    if (LienSGBDM.SGBDM.Replicateur.CurrentLicence.HaveOption(IOLicence.IOLicenceOptions.Inventaire))
                        return new IInventaireBarres(IExtracteur, UserParams, OptionImp, No_Param_Referencier);
                    // Without the option no importer is built, and the caller gets null, as for an
                    // unknown type.
                    return null;
                case TImp.Cadeaux:
                    return new IChequeCad(IExtracteur, UserParams,
                            OptionImp, No_Param_Referencier);
                case TImp.Transfert:
                    return new ITransfert(IExtracteur, UserParams, OptionImp, No_Param_Referencier,
                        No_Collection, No_Marque, No_MagasinE, No_MagasinR, DateRec, Coef_PaTra, TypeUniversalMvt);
                case TImp.AcquittementCde:
                    return new IAcquittementCde(IExtracteur, UserParams, OptionImp, No_Param_Referencier);
                case TImp.ChangementDeModele:
                    return new IChangementDeModele(IExtracteur, UserParams, OptionImp, No_Param_Referencier);
                case TImp.Disponibilite:
                    // Availability receives only the brand beyond the referencier.
                    return new IDispo(IExtracteur, UserParams, OptionImp, No_Param_Referencier, No_Marque);
                case TImp.Colis:
                    return new IColis(IExtracteur, UserParams, OptionImp, No_Param_Referencier);
                case TImp.Description:
                    return new IDescription(IExtracteur, UserParams, OptionImp, No_Param_Referencier, No_Marque, No_Site);
                case TImp.Reservation:
                    return new IReservation(IExtracteur, UserParams, OptionImp, No_Param_Referencier);
                case TImp.Solde:
                    // Passes every field of the sale-period group in this order: brand, stores,
                    // start and end dates, currencies, promo flag, store and internet flags, then
                    // Code.
                    return new ISolde(IExtracteur, UserParams, OptionImp, No_Param_Referencier, No_Marque, ListMagasinSolde, DateDebS, DateFinS, ForcerMonnaies, No_Monnaies, Promo, TypeMagasin, TypeInternet, Code);
                case TImp.Client:
                    // Vérification du spécifique, comme le bouton de la fenêtre
                    if (LienSGBDM.SGBDM.Replicateur.CurrentLicence.ContainsAllSpecifics(new string[] { "ImpClient" }))
                        return new IClient(IExtracteur, UserParams, OptionImp, No_Param_Referencier, No_MagasinClient);
                    // A licence without the ImpClient specific yields null.
                    return null;
                default:
                    // Any TImp without a case gives null, so callers must handle null as "no
                    // importer".
                    return null;
            }
        }
    }
}
