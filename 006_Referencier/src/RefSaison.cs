/*
 * Configures the shared mapping window for ref_saison: title, fixed intro, joined browse source,
 * column sources and the DataRef given to the browse on create, modify and delete.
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
    public class RefSaison : RefMappage
    {
        protected override void SetHandledCategorySpecifics()
        {
            this.Text       = LoadResources.LoadPack.Translate("Mappage des saisons");
            this.Intro      = LoadResources.LoadPack.Translate("Gérer ici les mappages des saisons.");
            // LEFT joins keep mapping rows even when their saison, referencier or supplier row is
            // absent.
            this.browse.SqlAddTable             = "ref_saison AS r LEFT JOIN param_referencier AS pr ON(r.no_param_referencier = pr.no_param_referencier) LEFT JOIN fournisseur AS f ON(f.no_fournisseur = pr.no_fournisseur) LEFT JOIN saison AS c ON(r.no_saison = c.no_saison)";
            this.browse.SqlChampDeReference     = "no_ref_saison";
            this.bChamp.ChampSQL                = "r.code_saison";
            // Alias c must match the saison alias in the join.
            AutoFormat.ForceFormat((BColumnHeader)this.bRef, FormatHeaderType.Saison, "c");
            this._DataRef.Code                  = "code_saison";
            this._DataRef.Table                 = "ref_saison";
            this._DataRef.TableRecherche        = AvTextBox.AvRechFile.table.saison; 
            // Same key column as SqlChampDeReference above.
            this._DataRef.IdTable               = "no_ref_saison";
        }
    }
}
