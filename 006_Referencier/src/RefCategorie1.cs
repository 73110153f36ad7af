/*
 * Sets up the shared mapping window for ref_categorie1: title, intro, joined SQL source, column
 * sources, and the DataRef passed to the browse as context. RefMappage calls this override from
 * UpdateIU after its own base setup.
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
    public class RefCategorie1 : RefMappage
    {
        protected override void SetHandledCategorySpecifics()
        {
            this.Text       = LoadResources.LoadPack.Translate("Mappage des catégories");
            this.Intro      = LoadResources.LoadPack.StringFormat("Gérer ici les mappages des catégories '{0}'.",
                                                                  Parametre.CurrentUser.Params.LocalComportement.Categorie1
                                                                 );
            // LEFT JOINs keep a mapping row listed even when its referencier, supplier or
            // categorie1 row is missing; alias r is also what the Filtre WHERE clause relies on.
            this.browse.SqlAddTable = "ref_categorie1 AS r LEFT JOIN param_referencier AS pr ON(r.no_param_referencier = pr.no_param_referencier) LEFT JOIN fournisseur AS f ON(f.no_fournisseur = pr.no_fournisseur) LEFT JOIN categorie1 AS c ON(r.no_categorie1 = c.no_categorie1)";
            this.browse.SqlChampDeReference     = "no_ref_categorie1";
            this.bChamp.ChampSQL                = "r.code_categorie1";
            // Alias c must match the alias given to categorie1 in the join above.
            AutoFormat.ForceFormat((BColumnHeader)this.bRef, FormatHeaderType.Cat1, "c");
            this._DataRef.Code                  = "code_categorie1";
            this._DataRef.Table                 = "ref_categorie1";
            this._DataRef.TableRecherche        = AvTextBox.AvRechFile.table.categorie1; 
            this._DataRef.IdTable               = "no_ref_categorie1";
        }
    }
}
