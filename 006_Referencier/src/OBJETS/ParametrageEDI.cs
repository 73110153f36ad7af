/*
 * Lets the user pick an EDI file and message type, parses the file in a background progress task,
 * and shows the result as a tree in bListViewEDI, with a derived CSV column list in bListViewCSV
 * and browseOrdre1. vAnalyse_Click builds a NextGenEDI (kept between runs) and a fresh
 * ConstructionEDI, and publishes both only when parsing succeeds. After that, cell edits, clicks,
 * tooltips and column reordering are all passed to that ConstructionEDI, which refreshes the two
 * lists. Handlers that use _ConstructionEDI or _NextGenEDI expect an analysis to have completed
 * first. The resulting parameter set is exposed as XML through SaveParamXml.
 */
using Listes;
using Listes.DragDroppers;
using VegaControl;
using RepCommon;
using mellaNia;
using mellaNia.NextGenEDI;
using mellaNia.NextGenEDI.Structure;
using System;
using System.Collections.Generic;
using System.Drawing;
using DesignProgress;
using TemplateObjet;
using RepGestionBase;
using mellaNia.Common;

namespace Referencier.EDI
{
    public class ParametrageEDI : AvForm.VForm
    {
        /// <summary>
        /// Parser kept across analyses; vAnalyse_Click recreates it only when the selected message
        /// type changes or none exists yet.
        /// </summary>
        private NextGenEDI _NextGenEDI = null;
        /// <summary>
        /// Null until the first background analysis succeeds, so the tooltip and click handlers do
        /// nothing before then.
        /// </summary>
        private ConstructionEDI _ConstructionEDI = null;
        /// <summary>
        /// Column count of bListViewEDI read after InitializeComponent (3: bTrie, bValue, bInfo);
        /// passed to ConstructionEDI as the row width.
        /// </summary>
        int _TailleLigne = 0;
        /// <summary>
        /// Type used to build _NextGenEDI last time; vAnalyse_Click compares against it to decide
        /// whether a new parser is needed.
        /// </summary>
        TypeEDIImport _OldTypeEDIImport = TypeEDIImport.PRICAT;

        /// <summary>
        /// Offers the four types PRICAT, ORDERS, ORDRSP and DESADV with no XML, and hides vOk, so
        /// this form can only be closed, not validated.
        /// </summary>
        public ParametrageEDI() : this("PRICAT,ORDERS,ORDRSP,DESADV","")
        {
            this.vOk.Visible = false;
            this.avComboBoxEnum1.Enabled = true;
        }

        /// <summary>
        /// Last hovered row and column; -1 means none yet, so the first hover over any cell shows a
        /// tooltip.
        /// </summary>
        int _OldPreSelect = -1;
        int _OldPreColSelect = -1;

        /// <summary>
        /// Refreshed from avFichier1 at each analysis and read by the background task.
        /// </summary>
        string _FileName = "";
        string _EdiType = "";
        string _ParamXML = "";


        /// <summary>
        /// EdiType is a comma-separated list of TypeEDIImport names, matched case-insensitively,
        /// and the first one becomes the initial selection; an unknown name makes Enum.Parse throw.
        /// ParamXML, when not empty, is loaded into the parser on every analysis.
        /// </summary>
        public ParametrageEDI(string EdiType, string ParamXML)
        {
            _EdiType = EdiType;
            _ParamXML= ParamXML;
            InitializeComponent();
            // Must follow InitializeComponent, because the columns are added there.
            _TailleLigne = bListViewEDI.Columns.Count;

            this.bListViewEDI.PanelPrincipal.MouseMove += new System.Windows.Forms.MouseEventHandler((object sender, System.Windows.Forms.MouseEventArgs e) =>
            {
                // Bounds check, because PreSelect can point outside the items while the mouse is
                // over empty space.
                if (bListViewEDI.PreSelect >= 0 && bListViewEDI.PreSelect < bListViewEDI.Items.Count && _ConstructionEDI != null)
                {
                    // The tooltip is only re-shown when the hovered cell changes, so moving inside
                    // one cell does not make it flicker.
                    if (_OldPreSelect != bListViewEDI.PreSelect || _OldPreColSelect != bListViewEDI.PreColSelect)
                    {
                        string sTitle = "";
                        string s = _ConstructionEDI.ToolTip(bListViewEDI.Items[bListViewEDI.PreSelect], out sTitle, bListViewEDI.PreColSelect);
                        vTooltip1.ToolTipTitle = sTitle;
                        // Shown 10 px below and right of the cursor with an Int32.MaxValue
                        // duration, so it stays until the MouseLeave handler hides it.
                        vTooltip1.Show(s, bListViewEDI.PanelPrincipal, bListViewEDI.PanelPrincipal.PointToClient(new Point(System.Windows.Forms.Control.MousePosition.X + 10, System.Windows.Forms.Control.MousePosition.Y + 10)), Int32.MaxValue);
                    }

                    _OldPreSelect = bListViewEDI.PreSelect;
                    _OldPreColSelect = bListViewEDI.PreColSelect;
                }
            });

            this.bListViewEDI.PanelPrincipal.MouseLeave += new EventHandler((object sender, EventArgs e) =>
            {
                vTooltip1.Hide(this.bListViewEDI.PanelPrincipal);
            });

            bListViewEDI.ColonnesRecherche.Clear();
            vToolTip.AutoPopDelay = Int32.MaxValue;
            imageList1.Images.Add(LoadResources.LoadPack.GetImage("vide32"));
            imageList1.Images.Add(LoadResources.LoadPack.GetImage("IPlus"));
            imageList1.Images.Add(LoadResources.LoadPack.GetImage("IMoins"));
            imageList1.Images.Add(LoadResources.LoadPack.GetImage("ModService32"));
            imageList1.Images.Add(LoadResources.LoadPack.GetImage("ModNormal32"));
            imageList1.Images.Add(LoadResources.LoadPack.GetImage("ModLot32"));
            this.vSplitContainer2.Panel2Collapsed = true;


              ((EditBoxSaisie)bListViewEDI.ControlSaisies[0]).Edit.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;

            avComboBoxEnum1.Enabled = true;

            string[] StrType = EdiType.Split(',');

            // Collects every enum value and then strips the requested ones. For example, with
            // "PRICAT,ORDERS" the list holds all other values. A name repeated in EdiType just
            // makes the second Remove return false.
            List<TypeEDIImport> List = new List<TypeEDIImport>();

            foreach (var val in Enum.GetValues(typeof(TypeEDIImport)))
            {
                List.Add((TypeEDIImport)val);
            }

            foreach (string s in StrType)
            {
                List.Remove((TypeEDIImport)Enum.Parse(typeof(TypeEDIImport), s,true));
            }

            // The list passed here holds the values that were not requested.
            this.avComboBoxEnum1.IFilter(List);


            // StrType[0] always exists after Split, but an empty EdiType yields "", which
            // Enum.Parse rejects.
            this.avComboBoxEnum1.SelectedItem = Enum.Parse(typeof(TypeEDIImport), StrType[0],true);

        }

        public override void UpdateIU(UserConfort UserConfort)
        {
            // Skips theme styling in the designer, where the current user's parameters are not
            // used.
            if (Parametre.Params.DesignMode)
                return;
            
            base.UpdateIU(UserConfort);
            bImportant.EcritureStyleDefaut = false;
            bFacultatif.EcritureStyleDefaut = false;
            // Important rows use the theme line font in bold; optional and error rows use it in
            // italic, and error rows are also drawn in red.
            bImportant.Font = new Font(Parametre.CurrentUser.Params.LocalComportement.Theme.ParamsFontLigne, FontStyle.Bold);
            bFacultatif.Font = new Font(Parametre.CurrentUser.Params.LocalComportement.Theme.ParamsFontLigne, FontStyle.Italic);


            bImportant.SelectFont = new Font(Parametre.CurrentUser.Params.LocalComportement.Theme.ParamsFontLigne, FontStyle.Bold);
            bFacultatif.SelectFont = new Font(Parametre.CurrentUser.Params.LocalComportement.Theme.ParamsFontLigne, FontStyle.Italic);


            bErreur.EcritureStyleDefaut = false;
            bErreur.ForeColor = Color.Red;
            bErreur.SelectFont = new Font(Parametre.CurrentUser.Params.LocalComportement.Theme.ParamsFontLigne, FontStyle.Italic);
            bErreur.Font = new Font(Parametre.CurrentUser.Params.LocalComportement.Theme.ParamsFontLigne, FontStyle.Italic);
        }

        private void vClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void bListViewEDI_Click(object sender, EventArgs e)
        {
            if (_ConstructionEDI != null)
            {
                // Passes the value column position with both lists so ConstructionEDI can update
                // them for the clicked row.
                _ConstructionEDI.CommentOnExporte(bListViewEDI, bListViewCSV, browseOrdre1, bValue.PosIndex);
            }
        }

        /// <summary>
        /// Decides whether a cell may be edited. The parsed EDI node sits in the hidden data slot
        /// at index Columns.Count, one past the last visible column. The value column accepts only
        /// BGM Segments and any BloqueSegment, the info column accepts only Elements, and every
        /// other column is refused.
        /// </summary>
        private void bListViewEDI_EvColonneEdit(object sender, Listes.EventArgsEdit e)
        {
            if (e.Colonne == bValue.PosIndex)
            {
                object o = bListViewEDI.Items[e.Ligne].data[bListViewEDI.Columns.Count].donnee;
                e.Valide = false;
                if (o is Segment)
                {
                    if ((o as Segment).Code == NextGenEDI.SegmentBGM)
                    {
                        e.Valide = true;
                    }
                }
                else if (o is BloqueSegment)
                {
                    e.Valide = true;
                }
            }
            else
            if (e.Colonne == bInfo.PosIndex)
            {
                object o = bListViewEDI.Items[e.Ligne].data[bListViewEDI.Columns.Count].donnee;
                e.Valide = false;
                if (o is Element)
                {
                    e.Valide = true;
                }
            }
            else
            {
                e.Valide = false;
            }
        }

        /// <summary>
        /// Applies an edit using the same node rules as bListViewEDI_EvColonneEdit. A value-column
        /// entry is upper-cased (null becomes "") before it is forwarded. An info-column entry is
        /// forwarded unchanged, and only when it differs from the cell's current text.
        /// </summary>
        private void bListViewEDI_ValideChampSaisie(object sender, Listes.EventArgsEdit e)
        {
            if (e.Colonne == bValue.PosIndex)
            {
                object o = bListViewEDI.Items[e.Ligne].data[bListViewEDI.Columns.Count].donnee;
                bool b = false;
                if (o is Segment)
                {
                    if ((o as Segment).Code == NextGenEDI.SegmentBGM)
                    {
                        b = true;
                    }
                }
                else if (o is BloqueSegment)
                {
                    b = true;
                }

                // The cast assumes the edit control holds a string.
                string valfinal = (string)e.ControlSaisie.Donnee;
                if (valfinal == null)
                    valfinal = "";

                e.ControlSaisie.Donnee = valfinal.ToUpper();

                if (b)
                {
                    _ConstructionEDI.SetChampNewLigne(bListViewEDI.Items[e.Ligne], (string)e.ControlSaisie.Donnee, bListViewEDI, bListViewCSV, browseOrdre1);
                }
            }
            else
            if (e.Colonne == bInfo.PosIndex)
            {
                object o = bListViewEDI.Items[e.Ligne].data[bListViewEDI.Columns.Count].donnee;

                string s2 = (string)bListViewEDI.Items[e.Ligne].data[bInfo.Index].Donnee;

                bool b2 = false;
                if (o is Element && s2 != (string)e.ControlSaisie.Donnee)
                {
                    b2 = true;
                }


                if (b2)
                {
                    _ConstructionEDI.SetChampNewLigne(bListViewEDI.Items[e.Ligne], (string)e.ControlSaisie.Donnee, bListViewEDI, bListViewCSV, browseOrdre1);
                }
            }
        }

        /// <summary>
        /// Wired to both the swap button and the drag dropper. It runs before the swap and gives
        /// ConstructionEDI the moved item's key, read from the hidden slot at
        /// browseOrdre1.Columns.Count, together with the target index.
        /// </summary>
        private void list_EvAvantSwap(object sender, SwapEventArgs e)
        {
            string s = (string)e.Item.data[browseOrdre1.Columns.Count].donnee;
            _ConstructionEDI.SerOrdre(this.bListViewCSV, this.browseOrdre1, s, e.Index);
        }

        private void vOrdre_Click(object sender, EventArgs e)
        {
            // The order panel starts collapsed (set in the constructor), so the first click
            // reveals it.
            this.vSplitContainer2.Panel2Collapsed = !this.vSplitContainer2.Panel2Collapsed;
        }

        private void vAnalyse_Click(object sender, EventArgs e)
        {

            DesignProgress.Traitment Tr = new DesignProgress.Traitment();

            _FileName = avFichier1.Fichier;

            bool b = vSeg.Checked;

            // Example: a first run with PRICAT creates the parser, a second PRICAT run reuses it,
            // and switching to ORDERS builds a new one. vCheckRN is only read on creation, so
            // toggling it alone does not rebuild the parser.
            if ((avComboBoxEnum1.Enabled && _OldTypeEDIImport != (TypeEDIImport)avComboBoxEnum1.SelectedItem)
                            || _NextGenEDI== null)
            {
                _NextGenEDI= new NextGenEDI(((TypeEDIImport)avComboBoxEnum1.SelectedItem).ToString(), vCheckRN.Checked);
            }

            _OldTypeEDIImport = (TypeEDIImport)avComboBoxEnum1.SelectedItem;

            if(_ParamXML!="")
            {
                _NextGenEDI.LoadParamXml(_ParamXML);
            }

            // A new ConstructionEDI is made per run and only replaces _ConstructionEDI on success.
            ConstructionEDI ConstructionEDI = new ConstructionEDI(_NextGenEDI, _TailleLigne, bTrie.Index, bValue.Index, bInfo.Index, 1, 2, 3, 4, 5, 6, 7, 8, 9);
            BListViewItemCollection blistviewitemcollection = null;


            // Parsing runs inside the progress task; the result is captured in the local
            // collection for the completion handler.
            Tr.TraitmentProc += (DesignProgress.Traitment Source, ProgressStats Stats) =>
            {
                blistviewitemcollection = ConstructionEDI.Construction(Source, _FileName, vSeg.Checked,vSSeg.Checked);
            };


            Tr.TraitmentComplete += (DesignProgress.Traitment Source, Exception Error, ref bool ExceptionHandled) =>
            {
                // On error nothing is assigned, so the previous tree and ConstructionEDI stay
                // displayed and usable.
                if (Error == null)
                {
                    bListViewEDI.Items = blistviewitemcollection;
                    _ConstructionEDI = ConstructionEDI;
                    // The CSV and order lists are recomputed from the newly published
                    // ConstructionEDI.
                    this._ConstructionEDI.CalculListCSV(bListViewCSV, browseOrdre1, true);

                }
            };

            Tr.BeginExecute(this.FindForm());
        }

        private void vSeg_CheckedChanged(object sender, EventArgs e)
        {
            // vSSeg is only usable while vSeg is checked; its EnabledChanged handler then clears
            // it.
            vSSeg.Enabled = vSeg.Checked;

        }

        /// <summary>
        /// Disabling vSSeg by unchecking vSeg also unchecks it, so the background task never
        /// receives vSSeg true with vSeg false.
        /// </summary>
        private void vSSeg_EnabledChanged(object sender, EventArgs e)
        {
            if(!vSeg.Checked)
                vSSeg.Checked= false;
        }

        /// <summary>
        /// In-memory XML snapshot used by the Sauve and Load buttons, which the designer hides.
        /// </summary>
        string sav = "";
        private void vButton1_Click(object sender, EventArgs e)
        {
            sav = _NextGenEDI.SaveParamXml();
        }

        private void vButton2_Click(object sender, EventArgs e)
        {
            _NextGenEDI.LoadParamXml(sav);
            // After restoring the parameters, the CSV and order lists are rebuilt to reflect them.
            this._ConstructionEDI.CalculListCSV(bListViewCSV, browseOrdre1, true);
        }

        /// <summary>
        /// Returns "" when no analysis has created a parser yet.
        /// </summary>
        public string SaveParamXml()
        {
            if(_NextGenEDI != null)
                return _NextGenEDI.SaveParamXml();
            return "";
        }

        private void vButtonTemplate1_Click(object sender, EventArgs e)
        {
            // Setting DialogResult to OK lets the caller read SaveParamXml after the dialog
            // closes.
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Close();

        }

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The style ImageIndex values 0–5 point at the images the constructor adds in the same
        /// order: vide32, IPlus, IMoins, ModService32, ModNormal32 and ModLot32.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.bTrie = new Listes.BColumnHeader();
            this.bListViewEDI = new Listes.BListView();
            this.bValue = new Listes.BColumnHeader();
            this.bInfo = new Listes.BColumnHeader();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.bNormal = new Listes.BStyle();
            this.bImportant = new Listes.BStyle();
            this.bFacultatif = new Listes.BStyle();
            this.bErreur = new Listes.BStyle();
            this.bVide = new Listes.BStyle();
            this.bEnteteNonSelect = new Listes.BStyle();
            this.bEnteteSelect = new Listes.BStyle();
            this.bNewLigneOFF = new Listes.BStyle();
            this.bNewLigneOn = new Listes.BStyle();
            this.bNewLigneRetourOn = new Listes.BStyle();
            this.vClose = new VegaControl.Templates.VButtonTemplate();
            this.bListViewCSV = new Listes.BListView();
            this.bStyle1 = new Listes.BStyle();
            this.bStyle2 = new Listes.BStyle();
            this.vSplitContainer1 = new VegaControl.VSplitContainer();
            this.vTooltip1 = new VegaControl.VTooltip();
            this.vSplitContainer2 = new VegaControl.VSplitContainer();
            this.browseOrdre1 = new BrowseOrdre();
            this.boutonSwap1 = new Listes.DragDroppers.BoutonSwap();
            this.vLabel1 = new VegaControl.VLabel();
            this.avFichier1 = new AvTextBox.AvFichier();
            this.vAnalyse = new VegaControl.VButton();
            this.vOrdre = new VegaControl.VButton();
            this.vSeg = new VegaControl.VCheckBox();
            this.vSSeg = new VegaControl.VCheckBox();
            this.vButton1 = new VegaControl.VButton();
            this.vButton2 = new VegaControl.VButton();
            this.vOk = new VegaControl.Templates.VButtonTemplate();
            this.avComboBoxEnum1 = new VegaControl.AvComboBoxEnum();
            this.listDragDropper1 = new Listes.DragDroppers.ListDragDropper();
            this.vCheckRN = new VegaControl.VCheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.vSplitContainer1)).BeginInit();
            this.vSplitContainer1.Panel1.SuspendLayout();
            this.vSplitContainer1.Panel2.SuspendLayout();
            this.vSplitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.vSplitContainer2)).BeginInit();
            this.vSplitContainer2.Panel1.SuspendLayout();
            this.vSplitContainer2.Panel2.SuspendLayout();
            this.vSplitContainer2.SuspendLayout();
            this.SuspendLayout();
            // 
            // bTrie
            // 
            this.bTrie.AutoTrie = false;
            this.bTrie.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bTrie.ColForeColor = System.Drawing.Color.Black;
            this.bTrie.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bTrie.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bTrie.FormatChamp = RepCommon.ColumnCasing.Normal;
            this.bTrie.IconPackImg = null;
            this.bTrie.ListView = this.bListViewEDI;
            this.bTrie.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bTrie.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bTrie.Text = "Champs EDI";
            this.bTrie.Width = 358;
            // 
            // bListViewEDI
            // 
            this.bListViewEDI.BackColor_ligne1 = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(232)))), ((int)(((byte)(255)))));
            this.bListViewEDI.BackColor_ligne2 = System.Drawing.SystemColors.Window;
            this.bListViewEDI.ColorDisable = System.Drawing.SystemColors.GrayText;
            this.bListViewEDI.ColorFondTotal = System.Drawing.SystemColors.Window;
            this.bListViewEDI.ColorGrille = System.Drawing.Color.LightGray;
            this.bListViewEDI.ColorPreSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(242)))), ((int)(((byte)(250)))));
            this.bListViewEDI.ColorSelectContour = System.Drawing.SystemColors.Highlight;
            this.bListViewEDI.ColorSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(189)))), ((int)(((byte)(219)))), ((int)(((byte)(248)))));
            this.bListViewEDI.ColorTotal = System.Drawing.SystemColors.WindowText;
            this.bListViewEDI.Columns.AddRange(new Listes.BColumnHeader[] {
            this.bTrie,
            this.bValue,
            this.bInfo});
            this.bListViewEDI.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bListViewEDI.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
            this.bListViewEDI.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
            this.bListViewEDI.HeaderCliquable = false;
            this.bListViewEDI.Location = new System.Drawing.Point(0, 0);
            this.bListViewEDI.Metro = false;
            this.bListViewEDI.Name = "bListViewEDI";
            this.bListViewEDI.SaisieBox = true;
            this.bListViewEDI.Size = new System.Drawing.Size(292, 469);
            this.bListViewEDI.SmallImageList = this.imageList1;
            this.bListViewEDI.StyleCase.AddRange(new Listes.BStyle[] {
            this.bNormal,
            this.bImportant,
            this.bFacultatif,
            this.bErreur,
            this.bVide,
            this.bEnteteNonSelect,
            this.bEnteteSelect,
            this.bNewLigneOFF,
            this.bNewLigneOn,
            this.bNewLigneRetourOn});
            this.bListViewEDI.TabIndex = 1;
            this.bListViewEDI.TailleHeader = 20;
            this.bListViewEDI.Tailleligne = 18;
            this.bListViewEDI.TailleSupHeader = 20;
            this.bListViewEDI.Text = "bListView1";
            this.vToolTip.SetToolTip(this.bListViewEDI, "");
            this.vTooltip1.SetToolTip(this.bListViewEDI, "");
            this.bListViewEDI.TreeColumn = this.bTrie;
            this.bListViewEDI.EvColonneEdit += new Listes.BListView.PEdit(this.bListViewEDI_EvColonneEdit);
            this.bListViewEDI.ValideChampSaisie += new Listes.BListView.PEdit(this.bListViewEDI_ValideChampSaisie);
            this.bListViewEDI.Click += new System.EventHandler(this.bListViewEDI_Click);
            // 
            // bValue
            // 
            this.bValue.AutoTrie = false;
            this.bValue.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bValue.ColForeColor = System.Drawing.Color.Black;
            this.bValue.ColonneEdit = true;
            this.bValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bValue.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bValue.FormatChamp = RepCommon.ColumnCasing.Normal;
            this.bValue.IconPackImg = null;
            this.bValue.ListView = this.bListViewEDI;
            this.bValue.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bValue.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bValue.Text = "Valeurs";
            this.bValue.Width = 90;
            // 
            // bInfo
            // 
            this.bInfo.AutoTrie = false;
            this.bInfo.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bInfo.ColForeColor = System.Drawing.Color.Black;
            this.bInfo.ColonneEdit = true;
            this.bInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bInfo.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bInfo.FormatChamp = RepCommon.ColumnCasing.Normal;
            this.bInfo.IconPackImg = null;
            this.bInfo.ListView = this.bListViewEDI;
            this.bInfo.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bInfo.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bInfo.Text = "Informations";
            this.bInfo.Width = 60;
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(32, 32);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // bNormal
            // 
            this.bNormal.BackColor = System.Drawing.Color.White;
            this.bNormal.CadreColor = System.Drawing.Color.Black;
            this.bNormal.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bNormal.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bNormal.IconPackImg = null;
            this.bNormal.IconSize = 32;
            this.bNormal.SelectBackColor = System.Drawing.SystemColors.Highlight;
            this.bNormal.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bNormal.SelectForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // bImportant
            // 
            this.bImportant.BackColor = System.Drawing.Color.White;
            this.bImportant.CadreColor = System.Drawing.Color.Black;
            this.bImportant.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bImportant.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bImportant.IconPackImg = null;
            this.bImportant.IconSize = 32;
            this.bImportant.SelectBackColor = System.Drawing.SystemColors.Highlight;
            this.bImportant.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bImportant.SelectForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // bFacultatif
            // 
            this.bFacultatif.BackColor = System.Drawing.Color.White;
            this.bFacultatif.CadreColor = System.Drawing.Color.Black;
            this.bFacultatif.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bFacultatif.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bFacultatif.IconPackImg = null;
            this.bFacultatif.IconSize = 32;
            this.bFacultatif.SelectBackColor = System.Drawing.SystemColors.Highlight;
            this.bFacultatif.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bFacultatif.SelectForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // bErreur
            // 
            this.bErreur.BackColor = System.Drawing.Color.White;
            this.bErreur.CadreColor = System.Drawing.Color.Black;
            this.bErreur.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bErreur.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bErreur.IconPackImg = null;
            this.bErreur.IconSize = 32;
            this.bErreur.SelectBackColor = System.Drawing.SystemColors.Highlight;
            this.bErreur.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bErreur.SelectForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // bVide
            // 
            this.bVide.BackColor = System.Drawing.Color.White;
            this.bVide.CadreColor = System.Drawing.Color.Black;
            this.bVide.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bVide.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bVide.IconPackImg = null;
            this.bVide.IconSize = 32;
            this.bVide.ImageIndex = 0;
            this.bVide.SelectBackColor = System.Drawing.SystemColors.Highlight;
            this.bVide.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bVide.SelectForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // bEnteteNonSelect
            // 
            this.bEnteteNonSelect.BackColor = System.Drawing.Color.White;
            this.bEnteteNonSelect.CadreColor = System.Drawing.Color.Black;
            this.bEnteteNonSelect.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bEnteteNonSelect.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bEnteteNonSelect.IconPackImg = null;
            this.bEnteteNonSelect.IconSize = 32;
            this.bEnteteNonSelect.ImageIndex = 1;
            this.bEnteteNonSelect.SelectBackColor = System.Drawing.SystemColors.Highlight;
            this.bEnteteNonSelect.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bEnteteNonSelect.SelectForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // bEnteteSelect
            // 
            this.bEnteteSelect.BackColor = System.Drawing.Color.White;
            this.bEnteteSelect.CadreColor = System.Drawing.Color.Black;
            this.bEnteteSelect.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bEnteteSelect.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bEnteteSelect.IconPackImg = null;
            this.bEnteteSelect.IconSize = 32;
            this.bEnteteSelect.ImageIndex = 2;
            this.bEnteteSelect.SelectBackColor = System.Drawing.SystemColors.Highlight;
            this.bEnteteSelect.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bEnteteSelect.SelectForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // bNewLigneOFF
            // 
            this.bNewLigneOFF.BackColor = System.Drawing.Color.White;
            this.bNewLigneOFF.CadreColor = System.Drawing.Color.Black;
            this.bNewLigneOFF.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bNewLigneOFF.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bNewLigneOFF.IconPackImg = null;
            this.bNewLigneOFF.IconSize = 32;
            this.bNewLigneOFF.ImageIndex = 3;
            this.bNewLigneOFF.SelectBackColor = System.Drawing.SystemColors.Highlight;
            this.bNewLigneOFF.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bNewLigneOFF.SelectForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // bNewLigneOn
            // 
            this.bNewLigneOn.BackColor = System.Drawing.Color.White;
            this.bNewLigneOn.CadreColor = System.Drawing.Color.Black;
            this.bNewLigneOn.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bNewLigneOn.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bNewLigneOn.IconPackImg = null;
            this.bNewLigneOn.IconSize = 32;
            this.bNewLigneOn.ImageIndex = 4;
            this.bNewLigneOn.SelectBackColor = System.Drawing.SystemColors.Highlight;
            this.bNewLigneOn.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bNewLigneOn.SelectForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // bNewLigneRetourOn
            // 
            this.bNewLigneRetourOn.BackColor = System.Drawing.Color.White;
            this.bNewLigneRetourOn.CadreColor = System.Drawing.Color.Black;
            this.bNewLigneRetourOn.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bNewLigneRetourOn.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bNewLigneRetourOn.IconPackImg = null;
            this.bNewLigneRetourOn.IconSize = 32;
            this.bNewLigneRetourOn.ImageIndex = 5;
            this.bNewLigneRetourOn.SelectBackColor = System.Drawing.SystemColors.Highlight;
            this.bNewLigneRetourOn.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bNewLigneRetourOn.SelectForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // vClose
            // 
            this.vClose.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Fermer;
            this.vClose.Location = new System.Drawing.Point(895, 513);
            this.vClose.Name = "vClose";
            this.vClose.TabIndex = 0;
            this.vToolTip.SetToolTip(this.vClose, "Ferme la fenêtre");
            this.vTooltip1.SetToolTip(this.vClose, "Ferme la fenêtre");
            this.vClose.UseVisualStyleBackColor = true;
            this.vClose.Click += new System.EventHandler(this.vClose_Click);
            // 
            // bListViewCSV
            // 
            this.bListViewCSV.BackColor_ligne1 = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(232)))), ((int)(((byte)(255)))));
            this.bListViewCSV.BackColor_ligne2 = System.Drawing.SystemColors.Window;
            this.bListViewCSV.ColorDisable = System.Drawing.SystemColors.GrayText;
            this.bListViewCSV.ColorFondTotal = System.Drawing.SystemColors.Window;
            this.bListViewCSV.ColorGrille = System.Drawing.Color.LightGray;
            this.bListViewCSV.ColorPreSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(242)))), ((int)(((byte)(250)))));
            this.bListViewCSV.ColorSelectContour = System.Drawing.SystemColors.Highlight;
            this.bListViewCSV.ColorSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(189)))), ((int)(((byte)(219)))), ((int)(((byte)(248)))));
            this.bListViewCSV.ColorTotal = System.Drawing.SystemColors.WindowText;
            this.bListViewCSV.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bListViewCSV.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
            this.bListViewCSV.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
            this.bListViewCSV.Location = new System.Drawing.Point(0, 0);
            this.bListViewCSV.Metro = false;
            this.bListViewCSV.Name = "bListViewCSV";
            this.bListViewCSV.Size = new System.Drawing.Size(290, 469);
            this.bListViewCSV.StyleCase.AddRange(new Listes.BStyle[] {
            this.bStyle1,
            this.bStyle2});
            this.bListViewCSV.TabIndex = 2;
            this.bListViewCSV.TailleHeader = 6;
            this.bListViewCSV.Tailleligne = 4;
            this.bListViewCSV.TailleSupHeader = 6;
            this.bListViewCSV.Text = "bListView2";
            this.vToolTip.SetToolTip(this.bListViewCSV, "");
            this.vTooltip1.SetToolTip(this.bListViewCSV, "");
            this.bListViewCSV.TreeColumn = null;
            // 
            // bStyle1
            // 
            this.bStyle1.BackColor = System.Drawing.Color.White;
            this.bStyle1.CadreColor = System.Drawing.Color.Black;
            this.bStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bStyle1.IconPackImg = null;
            this.bStyle1.IconSize = 32;
            this.bStyle1.SelectBackColor = System.Drawing.SystemColors.Highlight;
            this.bStyle1.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStyle1.SelectForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // bStyle2
            // 
            this.bStyle2.BackColor = System.Drawing.Color.White;
            this.bStyle2.CadreColor = System.Drawing.Color.Black;
            this.bStyle2.EcritureStyleDefaut = false;
            this.bStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bStyle2.IconPackImg = null;
            this.bStyle2.IconSize = 32;
            this.bStyle2.SelectBackColor = System.Drawing.SystemColors.Highlight;
            this.bStyle2.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStyle2.SelectForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // vSplitContainer1
            // 
            this.vSplitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vSplitContainer1.Location = new System.Drawing.Point(0, 0);
            this.vSplitContainer1.Name = "vSplitContainer1";
            // 
            // vSplitContainer1.Panel1
            // 
            this.vSplitContainer1.Panel1.BackColor = System.Drawing.SystemColors.Control;
            this.vSplitContainer1.Panel1.Controls.Add(this.bListViewEDI);
            this.vTooltip1.SetToolTip(this.vSplitContainer1.Panel1, "");
            this.vToolTip.SetToolTip(this.vSplitContainer1.Panel1, "");
            // 
            // vSplitContainer1.Panel2
            // 
            this.vSplitContainer1.Panel2.BackColor = System.Drawing.SystemColors.Control;
            this.vSplitContainer1.Panel2.Controls.Add(this.bListViewCSV);
            this.vTooltip1.SetToolTip(this.vSplitContainer1.Panel2, "");
            this.vToolTip.SetToolTip(this.vSplitContainer1.Panel2, "");
            this.vSplitContainer1.Size = new System.Drawing.Size(586, 469);
            this.vSplitContainer1.SplitterDistance = 292;
            this.vSplitContainer1.TabIndex = 3;
            this.vSplitContainer1.TabStop = false;
            this.vTooltip1.SetToolTip(this.vSplitContainer1, "");
            this.vToolTip.SetToolTip(this.vSplitContainer1, "");
            // 
            // vTooltip1
            // 
            this.vTooltip1.AutoPopDelay = 5000;
            this.vTooltip1.ToolTipTitle = "";
            this.vTooltip1.UseAnimation = true;
            // 
            // vSplitContainer2
            // 
            this.vSplitContainer2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vSplitContainer2.Location = new System.Drawing.Point(12, 38);
            this.vSplitContainer2.Name = "vSplitContainer2";
            // 
            // vSplitContainer2.Panel1
            // 
            this.vSplitContainer2.Panel1.BackColor = System.Drawing.SystemColors.Control;
            this.vSplitContainer2.Panel1.Controls.Add(this.vSplitContainer1);
            this.vTooltip1.SetToolTip(this.vSplitContainer2.Panel1, "");
            this.vToolTip.SetToolTip(this.vSplitContainer2.Panel1, "");
            // 
            // vSplitContainer2.Panel2
            // 
            this.vSplitContainer2.Panel2.BackColor = System.Drawing.SystemColors.Control;
            this.vSplitContainer2.Panel2.Controls.Add(this.browseOrdre1);
            this.vSplitContainer2.Panel2.Controls.Add(this.boutonSwap1);
            this.vTooltip1.SetToolTip(this.vSplitContainer2.Panel2, "");
            this.vToolTip.SetToolTip(this.vSplitContainer2.Panel2, "");
            this.vSplitContainer2.Size = new System.Drawing.Size(958, 469);
            this.vSplitContainer2.SplitterDistance = 586;
            this.vSplitContainer2.TabIndex = 4;
            this.vSplitContainer2.TabStop = false;
            this.vTooltip1.SetToolTip(this.vSplitContainer2, "");
            this.vToolTip.SetToolTip(this.vSplitContainer2, "");
            // 
            // browseOrdre1
            // 
            this.browseOrdre1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.browseOrdre1.BackColor_ligne1 = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(232)))), ((int)(((byte)(255)))));
            this.browseOrdre1.BackColor_ligne2 = System.Drawing.SystemColors.Window;
            this.browseOrdre1.BClone = null;
            this.browseOrdre1.BCreer = null;
            this.browseOrdre1.BModifier = null;
            this.browseOrdre1.BSelect = null;
            this.browseOrdre1.BSupprimer = null;
            this.browseOrdre1.ColorDisable = System.Drawing.SystemColors.GrayText;
            this.browseOrdre1.ColorFondTotal = System.Drawing.SystemColors.Window;
            this.browseOrdre1.ColorGrille = System.Drawing.Color.LightGray;
            this.browseOrdre1.ColorPreSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(242)))), ((int)(((byte)(250)))));
            this.browseOrdre1.ColorSelectContour = System.Drawing.SystemColors.Highlight;
            this.browseOrdre1.ColorSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(189)))), ((int)(((byte)(219)))), ((int)(((byte)(248)))));
            this.browseOrdre1.ColorTotal = System.Drawing.SystemColors.WindowText;
            this.browseOrdre1.ColumnMove = false;
            this.browseOrdre1.FenetrePop = false;
            this.browseOrdre1.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
            this.browseOrdre1.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
            this.browseOrdre1.HeaderCliquable = false;
            this.browseOrdre1.Location = new System.Drawing.Point(2, 0);
            this.browseOrdre1.Metro = false;
            this.browseOrdre1.Name = "browseOrdre1";
            this.browseOrdre1.SelectNiveauTree = 0;
            this.browseOrdre1.Size = new System.Drawing.Size(340, 469);
            this.browseOrdre1.TabIndex = 1;
            this.browseOrdre1.TailleHeader = 20;
            this.browseOrdre1.Tailleligne = 18;
            this.browseOrdre1.TailleSupHeader = 20;
            this.vTooltip1.SetToolTip(this.browseOrdre1, "");
            this.vToolTip.SetToolTip(this.browseOrdre1, "");
            this.browseOrdre1.TreeColumn = null;
            this.browseOrdre1.TypeFormSaisie = "";
            // 
            // boutonSwap1
            // 
            this.boutonSwap1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.boutonSwap1.BackColor = System.Drawing.SystemColors.Control;
            this.boutonSwap1.Liste = this.browseOrdre1;
            this.boutonSwap1.Location = new System.Drawing.Point(348, 3);
            this.boutonSwap1.Name = "boutonSwap1";
            this.boutonSwap1.Size = new System.Drawing.Size(20, 48);
            this.boutonSwap1.TabIndex = 0;
            this.vToolTip.SetToolTip(this.boutonSwap1, "");
            this.vTooltip1.SetToolTip(this.boutonSwap1, "");
            this.boutonSwap1.EvAvantSwap += new System.EventHandler<Listes.DragDroppers.SwapEventArgs>(this.list_EvAvantSwap);
            // 
            // vLabel1
            // 
            this.vLabel1.AutoSize = true;
            this.vLabel1.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel1.Location = new System.Drawing.Point(12, 15);
            this.vLabel1.Name = "vLabel1";
            this.vLabel1.Size = new System.Drawing.Size(59, 13);
            this.vLabel1.TabIndex = 6;
            this.vLabel1.Text = "Fichier EDI";
            this.vToolTip.SetToolTip(this.vLabel1, "");
            this.vTooltip1.SetToolTip(this.vLabel1, "");
            // 
            // avFichier1
            // 
            this.avFichier1.BackColor = System.Drawing.SystemColors.Control;
            this.avFichier1.Location = new System.Drawing.Point(148, 12);
            this.avFichier1.Name = "avFichier1";
            this.avFichier1.Size = new System.Drawing.Size(450, 20);
            this.avFichier1.TabIndex = 7;
            this.vToolTip.SetToolTip(this.avFichier1, "");
            this.vTooltip1.SetToolTip(this.avFichier1, "");
            // 
            // vAnalyse
            // 
            this.vAnalyse.IconSize = 32;
            this.vAnalyse.ImageFromIconPack = null;
            this.vAnalyse.Location = new System.Drawing.Point(731, 10);
            this.vAnalyse.MultiLineLabel = true;
            this.vAnalyse.Name = "vAnalyse";
            this.vAnalyse.Size = new System.Drawing.Size(75, 23);
            this.vAnalyse.TabIndex = 8;
            this.vAnalyse.Text = "&Analyse";
            this.vToolTip.SetToolTip(this.vAnalyse, "Analyse du fichier EDI");
            this.vTooltip1.SetToolTip(this.vAnalyse, "");
            this.vAnalyse.UseVisualStyleBackColor = true;
            this.vAnalyse.Click += new System.EventHandler(this.vAnalyse_Click);
            // 
            // vOrdre
            // 
            this.vOrdre.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.vOrdre.IconSize = 32;
            this.vOrdre.ImageFromIconPack = null;
            this.vOrdre.Location = new System.Drawing.Point(895, 9);
            this.vOrdre.MultiLineLabel = true;
            this.vOrdre.Name = "vOrdre";
            this.vOrdre.Size = new System.Drawing.Size(75, 23);
            this.vOrdre.TabIndex = 9;
            this.vOrdre.Text = "&Ordre";
            this.vToolTip.SetToolTip(this.vOrdre, "Ordre des colonnes");
            this.vTooltip1.SetToolTip(this.vOrdre, "");
            this.vOrdre.UseVisualStyleBackColor = true;
            this.vOrdre.Click += new System.EventHandler(this.vOrdre_Click);
            // 
            // vSeg
            // 
            this.vSeg.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.vSeg.AutoSize = true;
            this.vSeg.BackColor = System.Drawing.SystemColors.Control;
            this.vSeg.Checked = true;
            this.vSeg.CheckState = System.Windows.Forms.CheckState.Checked;
            this.vSeg.ImageFromIconPack = null;
            this.vSeg.Location = new System.Drawing.Point(12, 517);
            this.vSeg.Name = "vSeg";
            this.vSeg.Size = new System.Drawing.Size(99, 17);
            this.vSeg.TabIndex = 10;
            this.vSeg.Text = "Segments vide ";
            this.vTooltip1.SetToolTip(this.vSeg, "");
            this.vToolTip.SetToolTip(this.vSeg, "");
            this.vSeg.UseVisualStyleBackColor = true;
            this.vSeg.CheckedChanged += new System.EventHandler(this.vSeg_CheckedChanged);
            // 
            // vSSeg
            // 
            this.vSSeg.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.vSSeg.AutoSize = true;
            this.vSSeg.BackColor = System.Drawing.SystemColors.Control;
            this.vSSeg.Checked = true;
            this.vSSeg.CheckState = System.Windows.Forms.CheckState.Checked;
            this.vSSeg.ImageFromIconPack = null;
            this.vSSeg.Location = new System.Drawing.Point(117, 517);
            this.vSSeg.Name = "vSSeg";
            this.vSSeg.Size = new System.Drawing.Size(185, 17);
            this.vSSeg.TabIndex = 11;
            this.vSSeg.Text = "Sous-Segments et élements vides";
            this.vTooltip1.SetToolTip(this.vSSeg, "");
            this.vToolTip.SetToolTip(this.vSSeg, "");
            this.vSSeg.UseVisualStyleBackColor = true;
            this.vSSeg.EnabledChanged += new System.EventHandler(this.vSSeg_EnabledChanged);
            // 
            // vButton1
            // 
            this.vButton1.IconSize = 32;
            this.vButton1.ImageFromIconPack = null;
            this.vButton1.Location = new System.Drawing.Point(641, 517);
            this.vButton1.MultiLineLabel = true;
            this.vButton1.Name = "vButton1";
            this.vButton1.Size = new System.Drawing.Size(75, 23);
            this.vButton1.TabIndex = 13;
            this.vButton1.Text = "Sauve";
            this.vToolTip.SetToolTip(this.vButton1, "Analyse du fichier EDI");
            this.vTooltip1.SetToolTip(this.vButton1, "");
            this.vButton1.UseVisualStyleBackColor = true;
            this.vButton1.Visible = false;
            this.vButton1.Click += new System.EventHandler(this.vButton1_Click);
            // 
            // vButton2
            // 
            this.vButton2.IconSize = 32;
            this.vButton2.ImageFromIconPack = null;
            this.vButton2.Location = new System.Drawing.Point(722, 517);
            this.vButton2.MultiLineLabel = true;
            this.vButton2.Name = "vButton2";
            this.vButton2.Size = new System.Drawing.Size(75, 23);
            this.vButton2.TabIndex = 14;
            this.vButton2.Text = "Load";
            this.vToolTip.SetToolTip(this.vButton2, "Analyse du fichier EDI");
            this.vTooltip1.SetToolTip(this.vButton2, "");
            this.vButton2.UseVisualStyleBackColor = true;
            this.vButton2.Visible = false;
            this.vButton2.Click += new System.EventHandler(this.vButton2_Click);
            // 
            // vOk
            // 
            this.vOk.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Valider;
            this.vOk.Location = new System.Drawing.Point(814, 513);
            this.vOk.Name = "vOk";
            this.vOk.TabIndex = 15;
            this.vToolTip.SetToolTip(this.vOk, "Valide les modifications et ferme la fenêtre");
            this.vTooltip1.SetToolTip(this.vOk, "Valide les modifications et ferme la fenêtre");
            this.vOk.UseVisualStyleBackColor = true;
            this.vOk.Click += new System.EventHandler(this.vButtonTemplate1_Click);
            // 
            // avComboBoxEnum1
            // 
            this.avComboBoxEnum1.BackColor_ligne1 = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(232)))), ((int)(((byte)(255)))));
            this.avComboBoxEnum1.BackColor_ligne2 = System.Drawing.SystemColors.Window;
            this.avComboBoxEnum1.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.avComboBoxEnum1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.avComboBoxEnum1.DropDownWidth = 87;
            this.avComboBoxEnum1.Enumeration = "mellaNia.Common.TypeEDIImport, piu-Referencier";
            this.avComboBoxEnum1.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
            this.avComboBoxEnum1.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
            this.avComboBoxEnum1.FormattingEnabled = true;
            this.avComboBoxEnum1.Location = new System.Drawing.Point(604, 12);
            this.avComboBoxEnum1.Name = "avComboBoxEnum1";
            this.avComboBoxEnum1.Size = new System.Drawing.Size(121, 21);
            this.avComboBoxEnum1.TabIndex = 16;
            this.vTooltip1.SetToolTip(this.avComboBoxEnum1, "");
            this.vToolTip.SetToolTip(this.avComboBoxEnum1, "");
            // 
            // listDragDropper1
            // 
            this.listDragDropper1.ParentListView = this.browseOrdre1;
            this.listDragDropper1.Restriction = Listes.DragDroppers.ListDragDropper.RestrictMode.SameList;
            this.listDragDropper1.EvAvantSwap += new System.EventHandler<Listes.DragDroppers.SwapEventArgs>(this.list_EvAvantSwap);
            // 
            // vCheckRN
            // 
            this.vCheckRN.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.vCheckRN.AutoSize = true;
            this.vCheckRN.BackColor = System.Drawing.SystemColors.Control;
            this.vCheckRN.Checked = true;
            this.vCheckRN.CheckState = System.Windows.Forms.CheckState.Checked;
            this.vCheckRN.ImageFromIconPack = null;
            this.vCheckRN.Location = new System.Drawing.Point(308, 517);
            this.vCheckRN.Name = "vCheckRN";
            this.vCheckRN.Size = new System.Drawing.Size(72, 17);
            this.vCheckRN.TabIndex = 17;
            this.vCheckRN.Text = "Igore \\r\\n";
            this.vTooltip1.SetToolTip(this.vCheckRN, "");
            this.vToolTip.SetToolTip(this.vCheckRN, "");
            this.vCheckRN.UseVisualStyleBackColor = true;
            // 
            // ParametrageEDI
            // 
            this.AcceptButton = this.vOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.vClose;
            this.ClientSize = new System.Drawing.Size(982, 548);
            this.Controls.Add(this.vCheckRN);
            this.Controls.Add(this.avComboBoxEnum1);
            this.Controls.Add(this.vOk);
            this.Controls.Add(this.vButton2);
            this.Controls.Add(this.vButton1);
            this.Controls.Add(this.vSSeg);
            this.Controls.Add(this.vSeg);
            this.Controls.Add(this.vOrdre);
            this.Controls.Add(this.vAnalyse);
            this.Controls.Add(this.avFichier1);
            this.Controls.Add(this.vLabel1);
            this.Controls.Add(this.vSplitContainer2);
            this.Controls.Add(this.vClose);
            this.Name = "ParametrageEDI";
            this.Text = "Paramétrage EDI";
            this.vToolTip.SetToolTip(this, "");
            this.vTooltip1.SetToolTip(this, "");
            this.vSplitContainer1.Panel1.ResumeLayout(false);
            this.vSplitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.vSplitContainer1)).EndInit();
            this.vSplitContainer1.ResumeLayout(false);
            this.vSplitContainer2.Panel1.ResumeLayout(false);
            this.vSplitContainer2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.vSplitContainer2)).EndInit();
            this.vSplitContainer2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private VegaControl.Templates.VButtonTemplate vClose;
        private Listes.BListView bListViewEDI;
        private Listes.BColumnHeader bTrie;
        private Listes.BColumnHeader bValue;
        private Listes.BStyle bNormal;
        private Listes.BStyle bImportant;
        private Listes.BStyle bFacultatif;
        private Listes.BStyle bErreur;
        private Listes.BListView bListViewCSV;
        private VegaControl.VSplitContainer vSplitContainer1;
        private System.Windows.Forms.ImageList imageList1;
        private Listes.BStyle bVide;
        private Listes.BStyle bEnteteNonSelect;
        private Listes.BStyle bEnteteSelect;
        private VegaControl.VTooltip vTooltip1;
        private Listes.BStyle bNewLigneOFF;
        private Listes.BStyle bNewLigneOn;
        private Listes.BStyle bNewLigneRetourOn;
        private Listes.BColumnHeader bInfo;
        private Listes.BStyle bStyle1;
        private Listes.BStyle bStyle2;
        private VegaControl.VSplitContainer vSplitContainer2;
        private VegaControl.VLabel vLabel1;
        private AvTextBox.AvFichier avFichier1;
        private VegaControl.VButton vAnalyse;
        private VegaControl.VButton vOrdre;
        private Listes.DragDroppers.BoutonSwap boutonSwap1;
        private Listes.DragDroppers.ListDragDropper listDragDropper1;
        private BrowseOrdre browseOrdre1;
        private VegaControl.VCheckBox vSeg;
        private VegaControl.VCheckBox vSSeg;
        private VegaControl.VButton vButton1;
        private VegaControl.VButton vButton2;
        private VegaControl.Templates.VButtonTemplate vOk;
        /// <summary>
        /// Lists TypeEDIImport values; vAnalyse_Click casts its SelectedItem to that enum.
        /// </summary>
        private VegaControl.AvComboBoxEnum avComboBoxEnum1;
        private VegaControl.VCheckBox vCheckRN;
    }
}
