using System.ComponentModel;

namespace mellaNia.Common
{
    /// <summary>
    /// Champ d'un fichier importé (InfoChamp.TypeChamp) ; les libellés &lt;CatN&gt; / &lt;NivN&gt; prennent les noms du paramétrage.
    /// Noms joints : DateDebutSolde = DateDeb_Solde, DateFinSolde = DateFin_Solde (InterfaceImportation) ;
    ///   Magasin = No_Magasin, Marque = No_Marque, DossierEmetteur = No_MagasinE, DossierRecepteur = No_MagasinR (ArgsImportations).
    /// </summary>
    public enum ChampDImportation
    {
        [Description("<Cat1>")] Categorie1,
        [Description("<Cat2>")] Categorie2,
        [Description("<Cat3>")] Categorie3,
        [Description("<Cat4>")] Categorie4,
        [Description("<Niv1>")] Niveau1,
        [Description("<Niv2>")] Niveau2,
        [Description("<Niv3>")] Niveau3,
        [Description("<Niv4>")] Niveau4,
        Adresse1, Adresse2, Adresse3, AncienCode, Annee1, Annee2, Annee3, CCodeRef, ChefClient, CodeDouane, CodePostal,
        CodePromo, Code_Fournisseur, Code_Grille, Code_Polaris, Code_modele, Collection, CompteDeb, Critere1, Critere2,
        Critere3, DateActive, DateCreation_Carte, DateCreation_Client, DateDebutSolde, DateDispo, DateDispoPack,
        DateFinSolde, DateInv, DateMEP, DateValidite_Carte, DossierEmetteur, DossierRecepteur, Ean, EnteteCde, Fax,
        File_Exporter, Gencod, Groupe3, GroupeFamilleClient, Hauteur, Ident, Indice, Internet, Jour1, Jour2, Jour3,
        Largeur, LibCrit, LibModele, LibelleInv, Libellefour, Longueur, MCodeRef, Magasin, Magasin_QteSeuil, Marque,
        Memo, Mois1, Mois2, Mois3, MontantCadeaux, MotDePasse, NArticle, NPassage, NPoint, NomClient, NomGrille,
        OldCode_modele, P, PA, PA_Reel, PRem, PV, PVHT, PVS, Pays, PaysOrigine, Photo, Poids, PrenomClient,
        PrixAchat_HT_Remise, Promo, PromoOK_Solde, Qte, Saison, Sexe, SoldeEnMagasin, SoldeInternet, StockAlert,
        StockFounisseur, TArticle, TPassage, TVente, TagCritMod, TagEnteteInv, TagLibelleInv, Taille, Tel1, Tel2, Tel3,
        TypeCarte, TypeDispo, TypeDispoPack, Vente, Ville, Vrac, VracTaille, ZoneCritmod, ZoneModele, code_naf, ecotaxe,
        email, ld_Email, ld_SMS, ld_adresse, ld_tel, libelleRFS, libelleRFS2, libelleRFS3, libelleRFS4, raisonsociale,
        siret, tva_intra,
    }
}
