using System;
using System.ComponentModel;

namespace mellaNia.Common
{
    /// <summary>
    /// Type d'importation d'un référencier (un InfoImportation par type dans OptionImp).
    /// Noms joints (un seul nom par type ; à gauche le nom gardé, à droite les autres noms des fichiers) :
    ///   Aucune = Aucun (EanComD96A) ;
    ///   Modele = StockCatalogue (InterfaceImportation._ControlAffichage), Produit (ImportManuel) ;
    ///   Commande = StockCommande ; CommandeTwo = Commande2, StockCommande_Completer (commandes 2, desadv) ;
    ///   Reception = StockReception ; RecCde = DossierReceptionsFournisseur, CommandeSurReception ;
    ///   Prix = DossierBonDotation ; Transfert = DossierTransfert, TransfertStock (ArgsImportations) ;
    ///   Vente = RemonteeDesVentes ; Solde = MiseAuDecompte, Soldes, DossierParamPromo ;
    ///   Description = DescriptionRacourciValeur, ParametreCategorie, ChgtFileSite ;
    ///   Client = ImpClient, TransfertEspaceClient (onglet Client) ;
    ///   Categorie1..4 = DossierCategorie1..4 ; Niveau1..4 = ReferenceNiveau1..4, Niv1..4 (INiveau4.cs) ;
    ///   Saison, Collection, Magasin, Marque = DossierSaison, DossierCollection, DossierMagasin, DossierMarque ;
    ///   SousFamille = CatalogueRFS ; Referencier = CatalogueArticle ; CartePoints = DossierCartePoints ;
    ///   Cadeaux = DossierCadeau ; Taille = DossierCodeTaille ; TailleGrille = DossierGrilleTaille ;
    ///   Reservation = DossierReservation_Client ; AcquittementCde = Acquittement, DossierAcquitement_Client ;
    ///   ChangementDeModele = ChangementModele, DossierChangementModele ; Disponibilite = Dispo ; Colis = VisualisationColi ;
    ///   NombreDeCodesGMAPAdaptes = mellaNia.Imports.ImportFiles.TImp.NombreDeCodesGMAPAdaptes (BrowseTImp).
    /// Fai, Bl, Avoir, MouvementStock, GeantWeb, Promo : types des seules tâches d'importation (ArgsImportations).
    /// TIDefaut, TIInfini, TIFEC : hors de la liste du référencier (ParamReferencier les filtre).
    /// </summary>
    [Flags]
    public enum TImp : long
    {
        [Description("Aucune")] Aucune = 0,
        [Description("Modèles")] Modele = 1L << 0,
        [Description("Commandes")] Commande = 1L << 1,
        [Description("Commandes 2 (desadv)")] CommandeTwo = 1L << 2,
        [Description("Réceptions")] Reception = 1L << 3,
        [Description("Réceptions sur commandes")] RecCde = 1L << 4,
        [Description("Tarifications")] Prix = 1L << 5,
        [Description("Transferts")] Transfert = 1L << 6,
        [Description("Ventes")] Vente = 1L << 7,
        [Description("Solde")] Solde = 1L << 8,
        [Description("Description internet")] Description = 1L << 9,
        [Description("Clients")] Client = 1L << 10,
        [Description("Catégorie 1")] Categorie1 = 1L << 11,
        [Description("Catégorie 2")] Categorie2 = 1L << 12,
        [Description("Catégorie 3")] Categorie3 = 1L << 13,
        [Description("Catégorie 4")] Categorie4 = 1L << 14,
        [Description("Niveau 1")] Niveau1 = 1L << 15,
        [Description("Niveau 2")] Niveau2 = 1L << 16,
        [Description("Niveau 3")] Niveau3 = 1L << 17,
        [Description("Niveau 4")] Niveau4 = 1L << 18,
        [Description("Saisons")] Saison = 1L << 19,
        [Description("Collections")] Collection = 1L << 20,
        [Description("Magasins")] Magasin = 1L << 21,
        [Description("Marques")] Marque = 1L << 22,
        [Description("Sous-familles")] SousFamille = 1L << 23,
        [Description("Référenciers")] Referencier = 1L << 24,
        [Description("Cartes pré-payées")] CartePoints = 1L << 25,
        [Description("Inventaire")] Inventaire = 1L << 26,
        [Description("Chèques cadeaux")] Cadeaux = 1L << 27,
        [Description("Codes tailles")] Taille = 1L << 28,
        [Description("Grilles de tailles")] TailleGrille = 1L << 29,
        [Description("Réservations")] Reservation = 1L << 30,
        [Description("Acquittements de commandes")] AcquittementCde = 1L << 31,
        [Description("Changements de modèles")] ChangementDeModele = 1L << 32,
        [Description("Disponibilités")] Disponibilite = 1L << 33,
        [Description("Colisage")] Colis = 1L << 34,
        [Description("Factures")] Fai = 1L << 35,
        [Description("Bons de livraison")] Bl = 1L << 36,
        [Description("Avoirs")] Avoir = 1L << 37,
        [Description("Mouvements de stock")] MouvementStock = 1L << 38,
        [Description("Géant web")] GeantWeb = 1L << 39,
        [Description("Promotions")] Promo = 1L << 40,
        [Description("Nombre de codes GMAP adaptés")] NombreDeCodesGMAPAdaptes = 1L << 41,
        TIDefaut = 1L << 42,
        TIInfini = 1L << 43,
        TIFEC = 1L << 44,
    }
}
