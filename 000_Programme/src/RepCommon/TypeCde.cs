using System.ComponentModel;

namespace RepCommon
{
    /// <summary>
    /// Type de commande. Noms joints : Achat = CDEF (commande fournisseur), VenteConsigne = CDEC (commande client),
    /// dans ArgsImportations.
    /// </summary>
    public enum TypeCde
    {
        [Description("Commande fournisseur")] Achat,
        [Description("Commande client")] VenteConsigne,
    }
}
