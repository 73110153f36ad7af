/*
 * Fits the mapping window to ref_magasin rows: title, fixed intro, joined SQL source, column
 * sources and the DataRef passed to the browse. Runs from RefMappage.UpdateIU after base setup.
 */
using LoadResources;
using System.Windows.Forms;
using Referencier.TableRef;
using Parametre;
using Browse;
using Listes;
using AvTextBox;

namespace Referencier.TableRef
{
    public class RefMagasin : RefMappage
    {
        protected override void SetHandledCategorySpecifics()
        {
            this.Text       = LoadResources.LoadPack.Translate("Mappage des magasins");
            this.Intro      = LoadResources.LoadPack.Translate("Gérer ici les mappages des magasins.");
            // Here the target table is aliased mag rather than c; the LEFT joins keep rows whose
            // magasin, referencier or supplier row is missing.
            this.browse.SqlAddTable             = "ref_magasin AS r LEFT JOIN param_referencier AS pr ON(r.no_param_referencier = pr.no_param_referencier) LEFT JOIN fournisseur AS f ON(f.no_fournisseur = pr.no_fournisseur) LEFT JOIN magasin AS mag ON(r.no_magasin = mag.no_magasin)";
            this.browse.SqlChampDeReference     = "no_ref_magasin";
            this.bChamp.ChampSQL                = "r.code_magasin";
            // Alias mag must match the magasin join above.
            AutoFormat.ForceFormat((BColumnHeader)this.bRef, FormatHeaderType.Magasin, "mag");
            this._DataRef.Code                  = "code_magasin";
            this._DataRef.Table                 = "ref_magasin";
            this._DataRef.TableRecherche        = AvTextBox.AvRechFile.table.magasin; 
            this._DataRef.IdTable               = "no_ref_magasin";
        }
    }
}
