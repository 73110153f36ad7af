/*
 * Shows import parameters (InfoParam) as a grid with a label and an editable value. Each parameter
 * type gets its own editor from ControlSaisies, at the position ReturnSaisisseur returns. The
 * value cell holds a one-element array wrapping the InfoParam, the shape that SNumeric, SText,
 * SEnum and SBouton unpack in Donnee, so those editors read and write the parameter in place. Rows
 * whose label GetLibelle resolves to empty are hidden.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Listes;
using mellaNia.Common;
using AvTextBox;
using TemplateObjet;
using TemplateObjet.ParamsControl.TypeParametre;
using DesignProgress;
using RepCommon;

namespace Referencier.Objects
{
    using Common = mellaNia.Common;

    public class BInfoParam : Listes.BrowseMem<mellaNia.Common.InfoParam>
    {
        private IContainer components = null;

        public BInfoParam()
        {
            InitializeComponent();
            this.AppelLigneParLigne += new TAppelLigneParLigne(_AppelLigneParLigne);
            this.ControleLigneParLigne += new TControleLigneParLigne(BInfoParam_ControleLigneParLigne);
            // The order of these Add calls fixes each editor's position, and ReturnSaisisseur's
            // numbers follow it. Inserting or moving one shifts the mapping for every editor after
            // it.
            this.ControlSaisies.Add(new SNumeric());
            this.ControlSaisies.Add(new SText());
            this.ControlSaisies.Add(new SEnum<TBool>(typeof(TBool)));
            this.ControlSaisies.Add(new SEnum<TSeparateur>(typeof(TSeparateur)));
            this.ControlSaisies.Add(new SBouton());
            this.ControlSaisies.Add(new SEnum<TEncoding>(typeof(TEncoding)));
            this.ControlSaisies.Add(new SEnum<Common.TDate>(typeof(Common.TDate)));
            this.ControlSaisies.Add(new SEnum<NormeEDI>(typeof(NormeEDI)));
            this.ControlSaisies.Add(new SEnum<TType_Bon>(typeof(TType_Bon)));
            this.ControlSaisies.Add(new SEnum<TBonMvt>(typeof(TBonMvt)));
            this.ControlSaisies.Add(new SEnum<TypeMedia>(typeof(TypeMedia)));
            // A separate numeric editor that allows four decimals and values down to -10000.
            // ReturnSaisisseur gives 12 for Montant, which is this last editor in that numbering.
            var NF = new SNumeric();
            NF.AvNumerique.DecimalPlaces = 4;
            NF.AvNumerique.Minimum = -10000;
            this.ControlSaisies.Add(NF);
        }

        void BInfoParam_ControleLigneParLigne(List<mellaNia.Common.InfoParam> Liste, mellaNia.Common.InfoParam DonneeDansListe, ref bool AfficherLigne)
        {
            if (BInfoChamp.GetLibelle(TemplateObjet.EnumDescription.ReturnDescription(DonneeDansListe.OptionImportion)) == "")
            {
                AfficherLigne = false;
            }
        }

        public override void UpdateIU(TemplateObjet.UserConfort UserConfort)
        {
            if (Parametre.Params.DesignMode)
            {
                return;
            }
            base.UpdateIU(UserConfort);
            this.GeneListeNonThread();
        }
        void _AppelLigneParLigne(List<Common.InfoParam> Liste, Common.InfoParam DonneeDansListe, BListViewItem Ligne)
        {
            string Lib = BInfoChamp.GetLibelle(TemplateObjet.EnumDescription.ReturnDescription(DonneeDansListe.OptionImportion));
            Ligne.data[0].Donnee = Lib;
            // Wrapping the InfoParam in an object array gives the editors the object[] they cast
            // Donnee to, with the parameter at index 0.
            object[] Obj = { DonneeDansListe };
            Ligne.data[1].Donnee = Obj;
            Ligne.data[2].Donnee = DonneeDansListe;

        }
        /// <summary>
        /// The numbers follow the constructor's Add order, starting at 1 for the first SNumeric:
        /// Entier 1, Texte 2 and Booleen 3. Both separator types share 4, the TSeparateur list, and
        /// Bouton is 5, continuing up to Montant at 12. Any type not listed returns 0.
        /// </summary>
        public int ReturnSaisisseur(Common.TypeParam TypeParam)
        {
            switch (TypeParam)
            {
                case Common.TypeParam.Booleen:
                    return 3;
                case Common.TypeParam.Entier:
                    return 1;
                case Common.TypeParam.SeparateurDec:
                    return 4;
                case Common.TypeParam.Separateur:
                    return 4;
                case Common.TypeParam.Encodage:
                    return 6;
                case Common.TypeParam.Bouton:
                    return 5;
                case Common.TypeParam.Date:
                    return 7;
                case Common.TypeParam.NormEDI:
                    return 8;
                case Common.TypeParam.TypeBon:
                    return 9;
                case Common.TypeParam.BonMvt:
                    return 10;
                case Common.TypeParam.TypeMedia:
                    return 11;
                case Common.TypeParam.Montant:
                    return 12;
                case Common.TypeParam.Texte:
                    return 2;
            }
            return 0;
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
