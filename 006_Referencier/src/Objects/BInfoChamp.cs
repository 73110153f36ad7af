/*
 * Shows field definitions (InfoChamp) as an editable grid: a label resolved from the field type,
 * then column, start and end numbers. The label comes from GetLibelle, which swaps a placeholder
 * in the type's description for a name taken from the current user's settings; an empty result
 * hides the row. Numeric edits are validated and written straight into the InfoChamp behind the
 * row. GetLibelle is public and static, and BInfoParam also uses it for its own labels.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Windows.Forms;
using Listes;

namespace Referencier.Objects
{
    using Common = mellaNia.Common;

    public class BInfoChamp : BrowseMem<Common.InfoChamp>
    {
        private IContainer components = null;

        public BInfoChamp()
        {
            InitializeComponent();
            this.AppelLigneParLigne += new TAppelLigneParLigne(_AppelLigneParLigne);
            this.ControleLigneParLigne += new TControleLigneParLigne(BInfoChamp_ControleLigneParLigne);
            this.ControlSaisies.Add(new AvTextBox.AvRControlNumerique());
            this.ValideEdit += new PEdit(vBChamps_ValideEdit);
        }

        /// <summary>
        /// Hides the row when its label resolves to an empty string, which GetLibelle returns when
        /// the matching Use setting is -1.
        /// </summary>
        void BInfoChamp_ControleLigneParLigne(List<mellaNia.Common.InfoChamp> Liste, mellaNia.Common.InfoChamp DonneeDansListe, ref bool AfficherLigne)
        {
            if (GetLibelle(TemplateObjet.EnumDescription.ReturnDescription(DonneeDansListe.TypeChamp)) == "")
            {
                AfficherLigne = false;
            }
        }

        /// <summary>
        /// In design mode nothing is refreshed, not even the base update. Otherwise the base update
        /// runs first and GeneListeNonThread is called after it.
        /// </summary>
        public override void UpdateIU(TemplateObjet.UserConfort UserConfort)
        {
            if (Parametre.Params.DesignMode)
            {
                return;
            }
            base.UpdateIU(UserConfort);
            this.GeneListeNonThread();
        }
        void _AppelLigneParLigne(List<Common.InfoChamp> Liste, Common.InfoChamp DonneeDansListe, BListViewItem Ligne)
        {
            string Lib=GetLibelle(TemplateObjet.EnumDescription.ReturnDescription(DonneeDansListe.TypeChamp));
            Ligne.data[0].Donnee = Lib;
            Ligne.data[1].Donnee = DonneeDansListe.Colonne;
            Ligne.data[2].Donnee = DonneeDansListe.Debut;
            Ligne.data[3].Donnee = DonneeDansListe.Fin;
            // The last cell holds the InfoChamp itself. vBChamps_ValideEdit reads it back from
            // data[Columns.Count] to know which object to update.
            Ligne.data[4].Donnee = DonneeDansListe;
        }

        void vBChamps_ValideEdit(object sender, EventArgsEdit e)
        {
            // Nothing is written unless the editor's value passes validation. Column 1 sets
            // Colonne, 2 sets Debut and 3 sets Fin; any other column, such as the label at 0,
            // changes nothing.
            if (ControlSaisies[1].OnValidating())
            {
                Common.InfoChamp IC = (Common.InfoChamp)Items[e.Ligne].data[Columns.Count].donnee;
                switch (e.Column.Index)
                {

                    case 1:
                        {
                            IC.Colonne = Convert.ToInt32(ControlSaisies[1].Donnee);
                        };
                        break;
                    case 2:
                        {
                            IC.Debut = Convert.ToInt32(ControlSaisies[1].Donnee);
                        };
                        break;
                    case 3:
                        {
                            IC.Fin = Convert.ToInt32(ControlSaisies[1].Donnee);
                        };
                        break;
                }
            }
        }


        /// <summary>
        /// Tries placeholder families in a fixed order: &lt;Cat1&gt; to &lt;Cat4&gt;, &lt;Niv1&gt;
        /// to &lt;Niv4&gt;, &lt;CPro1&gt; to &lt;CPro20&gt;, then &lt;MPro1&gt; to &lt;MPro40&gt;.
        /// It stops at the first one present, so only that placeholder is substituted, and it
        /// returns "" if the matching Use setting is -1. Example: "&lt;Niv2&gt;" passes through
        /// every Cat replacement unchanged, then becomes the ParamsClassNameNiv2 value unless
        /// ParamsClassUseNiv2 is -1. With no placeholder, Info ends equal to libelle and the text
        /// comes back unchanged.
        /// </summary>
        public static string GetLibelle(string libelle)
        {
            string Info = "";
            for (int i = 1; i <= 4; i++)
            {
                Info = libelle.Replace("<Cat" + i.ToString() + ">", Parametre.CurrentUser.Params.GetString("ParamsClassNameCat" + i.ToString()));
                if (Info != libelle)
                {
                    if (Parametre.CurrentUser.Params.GetInt32("ParamsClassUseCat" + i.ToString()) == -1)
                        Info = "";
                    return Info;
                }
            }
            for (int i = 1; i <= 4; i++)
            {
                Info = libelle.Replace("<Niv" + i.ToString() + ">", Parametre.CurrentUser.Params.GetString("ParamsClassNameNiv" + i.ToString()));
                if (Info != libelle)
                {
                    if (Parametre.CurrentUser.Params.GetInt32("ParamsClassUseNiv" + i.ToString()) == -1)
                        Info = "";
                    return Info;
                }
            }
            for (int i = 1; i <= 20; i++)
            {
                Info = libelle.Replace("<CPro" + i.ToString() + ">", Parametre.CurrentUser.Params.GetString("ParamsCritNamePropriete" + i.ToString()));
                if (Info != libelle)
                {
                    if (Parametre.CurrentUser.Params.GetInt32("ParamsCritUsePropriete" + i.ToString()) == -1)
                        Info = "";
                    return Info;
                }
            }
            for (int i = 1; i <= 40; i++)
            {
                Info = libelle.Replace("<MPro" + i.ToString() + ">", Parametre.CurrentUser.Params.GetString("ParamsModNamePropriete" + i.ToString()));
                if (Info != libelle)
                {
                    if (Parametre.CurrentUser.Params.GetInt32("ParamsModUsePropriete" + i.ToString()) == -1)
                        Info = "";
                    return Info;
                }
            }
            return Info;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
        }
    }
}
