/*
 * Binds the generic mapping window to ref_niveau4: title, intro, the browse's joined source, its
 * column sources and the DataRef handed to the browse as context.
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
    public class RefNiveau4 : RefMappage
    {
        protected override void SetHandledCategorySpecifics()
        {
            this.Text = LoadResources.LoadPack.Translate("Mappage des niveaux");
            // The intro names the level with the current user's label for niveau4.
            this.Intro = LoadResources.LoadPack.StringFormat("Gérer ici les mappages des niveaux '{0}'.",
               Parametre.CurrentUser.Params.LocalComportement.Niveau4
              );
            // With LEFT joins, a mapping whose niveau4, referencier or supplier row is gone still
            // appears.
            this.browse.SqlAddTable = "ref_niveau4 AS r LEFT JOIN param_referencier AS pr ON(r.no_param_referencier = pr.no_param_referencier) LEFT JOIN fournisseur AS f ON(f.no_fournisseur = pr.no_fournisseur) LEFT JOIN niveau4 AS c ON(r.no_niveau4 = c.no_niveau4)";
            this.browse.SqlChampDeReference = "no_ref_niveau4";
            this.bChamp.ChampSQL = "r.code_niveau4";
            AutoFormat.ForceFormat((BColumnHeader)this.bRef, FormatHeaderType.Niv4, "c");
            // Code and IdTable are ref_niveau4 columns, matching the code column and key set
            // above.
            this._DataRef.Code = "code_niveau4";
            this._DataRef.Table = "ref_niveau4";
            this._DataRef.TableRecherche = AvTextBox.AvRechFile.table.niveau4;
            this._DataRef.IdTable = "no_ref_niveau4";
        }
    }
}
