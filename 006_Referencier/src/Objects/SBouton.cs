/*
 * Provides a grid cell editor that is only a "?" button filling the control; it edits no text
 * itself but opens a form chosen from the parameter it carries. Donnee holds the object[] whose
 * first element is the InfoParam, as BInfoParam builds it. A click maps the parameter's
 * OptionImportion to a TBouton and opens the matching rounding, EDI or reference-table form as an
 * owned window. When that form hands control back, an OK result stores the new rounding or EDI XML
 * into the InfoParam's Donnee. DataChanged is raised either way.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Listes;
using VegaControl;
using ralrifen_GestionStock.Methodes;
using System.Media;
using Ixtano.Control;
using TemplateObjet;
using LoadResources;
using Filters;
using DesignProgress;
using CronDesigner;
using RepClient.RepStockAlerte;
using RepGestionBase;
using AvForm;
using Mouvements.Mvt;
using Mouvements;
using Parametre.Common;
using Listes.ExtensionMethode;
using ralrifen_GestionStock.Object;
using Browse;
using Templates.ExtensionMethode;

namespace Referencier.Objects
{
    using Common = mellaNia.Common;

    public class SBouton : ControlSaisie, IHotModifiableCtrl
    {
        private object _value;
        private BoutonSansFocus _BoutonSansFocus;
        private object[] _Data;
        public event EventHandler DataChanged;

        public BoutonSansFocus BoutonSansFocus
        {
            get { return _BoutonSansFocus; }
        }

        [Description("Valeur")]
        [Category("Données")]
        [Browsable(true)]
        [DefaultValue(0)]
        public object Value
        {
            get { return this._value; }

            set {
                if (_value != value)
                {
                    this._value = value;
                }
            }
        }

        public override Font Font
        {
            get { return this._BoutonSansFocus.Font; }
            set { this._BoutonSansFocus.Font = value; }
        }

        public override Color BackColor
        {
            get { return this._BoutonSansFocus.BackColor; }
            set { this._BoutonSansFocus.BackColor = value; }
        }

        /// <summary>
        /// The value must be an object[] or null, because the cast throws an InvalidCastException
        /// for anything else.
        /// </summary>
        public override object Donnee
        {
            get { return this._Data; }

            set { this._Data = (object[]) value; }
        }

        /// <summary>
        /// No text exists here, so selection and length report 0 and the setters do nothing.
        /// </summary>
        public override int SelectionStart
        {
            get { return 0; }

            set { }
        }

        public override int SelectionLength
        {
            get { return 0; }

            set { }
        }

        public override int TextLength
        {
            get { return 0; }
        }

        /// <summary>
        /// The referencier number that RefMappage forms are filtered by. While it stays empty, any
        /// RefMappage form is refused with a warning.
        /// </summary>
        public string No_Param_Referencier = "";

        public SBouton()
        {
            _BoutonSansFocus = new BoutonSansFocus();
            this.InitializeComponent();
            this.Controls.Add(this._BoutonSansFocus);
            this._BoutonSansFocus.BringToFront();
            ISize();
            this.TailleMin = 23;
            _BoutonSansFocus.Click += _BoutonSansFocus_Click;
            _BoutonSansFocus.Text = "?";
        }

        /// <summary>
        /// Reads the InfoParam from the first element of _Data, so Donnee must be set before the
        /// button is clicked.
        /// </summary>
        void _BoutonSansFocus_Click(object sender, EventArgs e)
        {
            Common.InfoParam IP = (Common.InfoParam)_Data[0];
            Common.TBouton TB = Common.TagBouton.Return(IP.OptionImportion);
            TemplateObjet.ParamsControl.TypeParametre.Arrondi Arrondi = null;
            AvForm.VForm Form = null;
            switch (TB)
            {
                case Common.TBouton.Arrondi:
                    try
                    {
                        // Editing a clone leaves the stored Arrondi unchanged if the form is
                        // cancelled. When Donnee is not an Arrondi, or is null so Clone fails, the
                        // default rounding from OptionImp is used.
                        Arrondi = (TemplateObjet.ParamsControl.TypeParametre.Arrondi)((TemplateObjet.ParamsControl.TypeParametre.Arrondi)IP.Donnee).Clone();
                    }
                    catch
                    {
                        Arrondi = Common.OptionImp.DefDefautArrondi();
                    }
                    Form = new Parametrages.FArrondi(Arrondi);
                    break;
                case Common.TBouton.Cat1:
                    Form = new TableRef.RefCategorie1();
                    break;
                case Common.TBouton.Cat2:
                    Form = new TableRef.RefCategorie2();
                    break;
                case Common.TBouton.Cat3:
                    Form = new TableRef.RefCategorie3();
                    break;
                case Common.TBouton.Cat4:
                    Form = new TableRef.RefCategorie4();
                    break;
                case Common.TBouton.Collect:
                    Form = new TableRef.RefCollection();
                    break;
                case Common.TBouton.Magasin:
                    Form = new TableRef.RefMagasin();
                    break;
                case Common.TBouton.Marque:
                    Form = new TableRef.RefMarque();
                    break;
                case Common.TBouton.Saison:
                    Form = new TableRef.RefSaison();
                    break;
                case Common.TBouton.RFS:
                    Form = new TableRef.RefRFS();
                    break;
                case Common.TBouton.EDI:
                    // A Donnee that is not a string falls back to an empty string for the EDI
                    // form.
                    string DATA = "";
                    try
                    {
                        DATA = (string)IP.Donnee;
                    }
                    catch
                    {
                        DATA = "";
                    }
                    string Ed = Common.TagEdi.Return(IP.Imp);
                    // The EDI format comes from the parameter's Imp through TagEdi. An empty
                    // result stops here with an error message, and no form opens.
                    if(Ed == "")
                    {
                        MessageBox.Show(FindForm(),LoadPack.Translate("Edi non supporté"),LoadPack.Translate("Information"),MessageBoxButtons.OK,MessageBoxIcon.Error);
                        return;
                    }
                    Form = new EDI.ParametrageEDI(Ed, DATA);
                    break;
            }
            // RefMappage forms need a referencier to filter on. Without No_Param_Referencier the
            // warning is shown and nothing opens.
            if (Form is TableRef.RefMappage)
            {
                if (this.No_Param_Referencier != "")
                {
                    ((TableRef.RefMappage)Form).Filtre(this.No_Param_Referencier);
                }
                else
                {
                    MessageBox.Show(FindForm(),LoadPack.Translate("Le référencier n'existe pas. Cette action est impossible.!"),LoadPack.Translate("Information"),MessageBoxButtons.OK,MessageBoxIcon.Warning);
                    return;
                }
            }
            // The result is collected in from_ApresParentReactive when the form hands control
            // back.
            Form.ApresParentReactive+= from_ApresParentReactive;
            Form.ShowOwned(FindForm());
        }

        /// <summary>
        /// Only an OK result writes back, and only for Arrondi (the edited rounding) and EDI (the
        /// XML from SaveParamXml); reference-table forms change nothing here. DataChanged is raised
        /// whatever the result, so listeners hear about a cancel too.
        /// </summary>
        private void from_ApresParentReactive(object sender, EventArgs e)
        {
            VForm ReactiveControl = (VForm)sender;
            if (ReactiveControl.DialogResult == DialogResult.OK)
            {
                        Common.InfoParam IP = (Common.InfoParam)_Data[0];
            Common.TBouton TB = Common.TagBouton.Return(IP.OptionImportion);
            switch (TB)
            {
                    case Common.TBouton.Arrondi:
                        Parametrages.FArrondi F = (Parametrages.FArrondi)sender;
                        IP.Donnee = F.Arrondi;
                        break;
                        case Common.TBouton.EDI:
                        EDI.ParametrageEDI E = (EDI.ParametrageEDI)sender;
                        IP.Donnee = E.SaveParamXml();
                        break;
            }
            }

            if (this.DataChanged != null)
            {
                DataChanged(this, EventArgs.Empty);
            }
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ComboBoxEnumSaisie
            // 
            this.Name = "ComboBoxEnumSaisie";
                this.Resize += new EventHandler(AvRControlNumerique_Resize);
            this.ResumeLayout(false);
        
        }

        private void AvRControlNumerique_Resize(object sender, EventArgs e)
        {
            ISize();
        }

        public override void SelectAll()
        {
        }

        private void ISize()
        {
            // Keeps the button covering the whole control from its origin. This runs at
            // construction and on every Resize.
            this._BoutonSansFocus.SetBounds(0, 0, this.Width, this.Height);
        }

        /// <summary>
        /// Widens the given cell by 2 pixels on each side and shrinks it by 1 at the top and
        /// bottom. For example, (10, 20, 100, 22) becomes (8, 21, 104, 20).
        /// </summary>
        public override Rectangle DefBounds(Rectangle rectangle)
        {
            rectangle.Height -= 2;
            rectangle.Y += 1;
            rectangle.X -= 2;
            rectangle.Width += 4;
            return rectangle;
        }
        public override void SelectEdit(BColumnHeader Column, int Ligne)
        {
        }
        public void SelectToCorrect()
        {
        }

        /// <summary>
        /// Lets outside code raise DataChanged, the same event the form callback raises.
        /// </summary>
        public void OnDataChanged()
        {
            if (this.DataChanged != null)
            {
                DataChanged(this, EventArgs.Empty);
            }
        }

    }

}
