/*
 * Fits the mapping window to collections: the browse lists ref_collection rows with their
 * referencier, supplier and collection, and the DataRef names the table, code and key columns for
 * the browse context.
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
    public class RefCollection : RefMappage
    {
        protected override void SetHandledCategorySpecifics()
        {
            this.Text       = LoadResources.LoadPack.Translate("Mappage des collections");
            // Unlike the numbered categories, the intro is a fixed translated text with no
            // user-dependent label.
            this.Intro      = LoadResources.LoadPack.Translate("Gérer ici les mappages des collections.");
            this.browse.SqlAddTable             = "ref_collection AS r LEFT JOIN param_referencier AS pr ON(r.no_param_referencier = pr.no_param_referencier) LEFT JOIN fournisseur AS f ON(f.no_fournisseur = pr.no_fournisseur) LEFT JOIN collection AS c ON(r.no_collection = c.no_collection)";
            // Same key column that IdTable names below.
            this.browse.SqlChampDeReference     = "no_ref_collection";
            this.bChamp.ChampSQL                = "r.code_collection";
            // Alias c must match the collection alias in the join.
            AutoFormat.ForceFormat((BColumnHeader)this.bRef, FormatHeaderType.Collection, "c");
            this._DataRef.Code                  = "code_collection";
            this._DataRef.Table                 = "ref_collection";
            this._DataRef.TableRecherche        = AvTextBox.AvRechFile.table.collection; 
            this._DataRef.IdTable               = "no_ref_collection";
        }
    }
}
