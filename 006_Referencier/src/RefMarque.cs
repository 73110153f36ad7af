/*
 * Configures the shared mapping window for ref_marque: title, fixed intro, the joined SQL source,
 * column sources and the DataRef given to the browse as context.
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
    public class RefMarque : RefMappage
    {
        protected override void SetHandledCategorySpecifics()
        {
            this.Text       = LoadResources.LoadPack.Translate("Mappage des marques");
            this.Intro      = LoadResources.LoadPack.Translate("Gérer ici les mappages des marques.");
            // LEFT joins keep mapping rows listed even if their marque, referencier or supplier
            // row is gone.
            this.browse.SqlAddTable             = "ref_marque AS r LEFT JOIN param_referencier AS pr ON(r.no_param_referencier = pr.no_param_referencier) LEFT JOIN fournisseur AS f ON(f.no_fournisseur = pr.no_fournisseur) LEFT JOIN marque AS c ON(r.no_marque = c.no_marque)";
            // Same column that IdTable names below.
            this.browse.SqlChampDeReference     = "no_ref_marque";
            this.bChamp.ChampSQL                = "r.code_marque";
            // Alias c matches the marque join.
            AutoFormat.ForceFormat((BColumnHeader)this.bRef, FormatHeaderType.Marque, "c");
            this._DataRef.Code                  = "code_marque";
            this._DataRef.Table                 = "ref_marque";
            this._DataRef.TableRecherche        = AvTextBox.AvRechFile.table.marque; 
            this._DataRef.IdTable               = "no_ref_marque";
        }
    }
}
