using System.ComponentModel;

namespace mellaNia.Common
{
    /// <summary>
    /// Valeur oui / non d'une option. Nom joint : False = No (IInventaireBarres).
    /// </summary>
    public enum TBool
    {
        [Description("Non")] False,
        [Description("Oui")] True,
    }

    /// <summary>
    /// Séparateur de colonnes ou de décimales d'un fichier importé
    /// </summary>
    public enum TSeparateur
    {
        [Description("Point-virgule")] PointVirgule,
        [Description("Virgule")] Virgule,
        [Description("Tabulation")] Tabulation,
        [Description("Point")] Point,
        [Description("Barre verticale")] Pipe,
        [Description("Espace")] Espace,
    }

    /// <summary>
    /// Encodage d'un fichier importé
    /// </summary>
    public enum TEncoding
    {
        [Description("Windows-1252")] Ansi,
        [Description("UTF-8")] UTF8,
        [Description("ASCII")] Ascii,
        [Description("UTF-16")] Unicode,
    }

    /// <summary>
    /// Forme des dates d'un fichier importé
    /// </summary>
    public enum TDate
    {
        [Description("jj/mm/aaaa")] JJMMAAAA,
        [Description("aaaa/mm/jj")] AAAAMMJJ,
        [Description("mm/jj/aaaa")] MMJJAAAA,
        [Description("jj/mm/aa")] JJMMAA,
    }

    /// <summary>
    /// Norme d'un fichier EDI importé
    /// </summary>
    public enum NormeEDI
    {
        [Description("Aucune")] Aucune,
        [Description("EANCOM D96A")] EanComD96A,
    }

    /// <summary>
    /// Type de bon créé par une importation
    /// </summary>
    public enum TType_Bon
    {
        [Description("Commande")] Commande,
        [Description("Réception")] Reception,
    }

    /// <summary>
    /// Mouvement de stock d'un bon importé
    /// </summary>
    public enum TBonMvt
    {
        [Description("Entrée")] Entree,
        [Description("Sortie")] Sortie,
    }

    /// <summary>
    /// Message EDIFACT paramétré par ParametrageEDI
    /// </summary>
    public enum TypeEDIImport
    {
        PRICAT,
        ORDERS,
        ORDRSP,
        DESADV,
    }
}
