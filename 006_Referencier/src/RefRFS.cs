/*
 * Fits the mapping window to ref_sous_famille rows: fixed title and intro, joined SQL source,
 * column sources and the DataRef passed to the browse. The class is named RefRFS, but every table
 * it sets is sous_famille.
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
    public class RefRFS : RefMappage
    {
        protected override void SetHandledCategorySpecifics()
        {
            this.Text       = LoadResources.LoadPack.Translate("Mappage des sous-familles");
            this.Intro      = LoadResources.LoadPack.Translate("Gérer ici les mappages des sous-familles.");
            // LEFT joins keep a mapping listed when its sous_famille, referencier or supplier row
            // is missing.
            this.browse.SqlAddTable             = "ref_sous_famille AS r LEFT JOIN param_referencier AS pr ON(r.no_param_referencier = pr.no_param_referencier) LEFT JOIN fournisseur AS f ON(f.no_fournisseur = pr.no_fournisseur) LEFT JOIN sous_famille AS c ON(r.no_sous_famille = c.no_sous_famille)";
            this.browse.SqlChampDeReference     = "no_ref_sous_famille";
            this.bChamp.ChampSQL                = "r.code_sous_famille";
            // Header format RFS is applied through alias c, the sous_famille join.
            AutoFormat.ForceFormat((BColumnHeader)this.bRef, FormatHeaderType.RFS, "c");
            this._DataRef.Code                  = "code_sous_famille";
            this._DataRef.Table                 = "ref_sous_famille";
            this._DataRef.TableRecherche        = AvTextBox.AvRechFile.table.sous_famille; 
            // Same key column as SqlChampDeReference above.
            this._DataRef.IdTable               = "no_ref_sous_famille";
        }
    }
}
