/*
 * Lists referenciers from param_referencier joined to fournisseur, and exports the selected one's
 * stored XML to a file. The export button opens a save dialog. Accepting it starts a Traitment
 * carrying the file name. That Traitment queries the selected row through an SQLDirectReader,
 * whose data handler writes the XML to that file.
 */
using Browse;
using DesignProgress;
using IOLicence;
using Listes;
using RepGestionSQL;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Templates;
using TemplateObjet;
using VegaControl;
using static System.Environment;
using SGBD = LienSGBDM.SGBDM;

namespace Referencier.Parametrages
{
    public class ListeReferencier : ManagingWindow
    {
        private IContainer components;
        private BrowseColumnHeader browseColumnHeader1;
        private BrowseColumnHeader browseColumnHeader2;
        private SaveFileDialog saveFileDialog1;
        private VButton vExport;

        public ListeReferencier()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// The dialog opens only when the browse reports a valid selection; the export itself
        /// starts from the FileOk handler.
        /// </summary>
        private void vExport_Click(object sender, EventArgs e)
        {
            if (this.browse.SelectValide())
            {
                this.saveFileDialog1.InitialDirectory = GetFolderPath(SpecialFolder.Personal);
                this.saveFileDialog1.ShowDialog(this);
            }
        }

        /// <summary>
        /// Only the first row is used, so no row means no file. Column 0 is donneexml, loaded as
        /// OptionImp and saved to the path held in the reader's context.
        /// </summary>
        private void readeur_DatasTraitment(SQLDirectReader Reader, SQLReaderResult SqlDataResult)
        {
            if (!SqlDataResult.DataReader.Read())
            {
                return;
            }

            SerializableXml<mellaNia.Common.OptionImp>
                .LoadFromXML(SqlDataResult.DataReader.GetString(0))
                .SaveToXmlFile((Reader.ContextDatas as object[])[0] as string);
        }

        /// <summary>
        /// The chosen file name is the only context element, and later handlers read it back.
        /// </summary>
        private void saveFileDialog1_FileOk(object sender, CancelEventArgs e)
        {
            Traitment traitement = new Traitment();
            traitement.TraitmentProc += traitement_TraitmentProc;
            traitement.BeginExecute(this, new object[] { saveFileDialog1.FileName });
        }

        /// <summary>
        /// Doubling single quotes keeps the reference inside the SQL literal. The file name is
        /// forwarded into the reader's context for readeur_DatasTraitment.
        /// </summary>
        private void traitement_TraitmentProc(Traitment Source, ProgressStats Stats)
        {
            SQLDirectReader readeur = new SQLDirectReader(SGBD.ListeConnexions,
                string.Format("SELECT donneexml, libelle FROM param_referencier WHERE no_param_referencier = '{0}'",
                              Convert.ToString((object)this.browse.ChampDeReference).Replace("'", "''")));

            readeur.DatasTraitment += readeur_DatasTraitment;
            readeur.Execute(Source, new object[] { (Source.ContextDatas as object[])[0] as string });
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            browseColumnHeader1 = new BrowseColumnHeader();
            browseColumnHeader2 = new BrowseColumnHeader();
            saveFileDialog1 = new SaveFileDialog();
            vExport = new VButton();
            ((ISupportInitialize)vPictureBox).BeginInit();
            vTabControl.SuspendLayout();
            vTabPageMain.SuspendLayout();
            SuspendLayout();
            vSeparator1.Size = new Size(460, 16);
            vToolTip.SetToolTip(vSeparator1, "");
            vSeparator2.Size = new Size(516, 16);
            vToolTip.SetToolTip(vSeparator2, "");
            vLabelTxt.Size = new Size(452, 40);
            vLabelTxt.Text = "Vous trouvez ici la liste des référenciers permettant d'importer les modèles, les commandes, les réceptions" +
                             ", les réceptions sur commandes et les changements de prix de vos fournisseurs";
            vToolTip.SetToolTip(vLabelTxt, "");
            vButtonClose.Location = new Point(449, 249);
            vToolTip.SetToolTip(vButtonClose, "Ferme la fenêtre");
            vButtonSelect.Location = new Point(352, 249);
            vToolTip.SetToolTip(vButtonSelect, "Sélectionne l'élément");
            vToolTip.SetToolTip(vButtonCreate, "Crée un nouvel enregistrement");
            vToolTip.SetToolTip(vButtonModify, "Modifie l'enregistrement actuellement sélectionné");
            vToolTip.SetToolTip(vButtonDelete, "Supprime l'enregistrement actuellement sélectionné");
            vPictureBox.ImageFromIconPack = "Referencier";
            vToolTip.SetToolTip(vPictureBox, "");
            vTabControl.Size = new Size(516, 177);
            vToolTip.SetToolTip(vTabControl, "");
            vTabPageMain.Size = new Size(508, 151);
            vToolTip.SetToolTip(vTabPageMain, "");
            browse.Columns.AddRange(new BColumnHeader[] { browseColumnHeader1, browseColumnHeader2 });
            browse.Size = new Size(508, 151);
            browse.SqlAddTable = "param_referencier AS pr LEFT JOIN fournisseur AS f ON(pr.no_fournisseur = f.no_fournisseur)";
            browse.SqlChampDeReference = "no_param_referencier";
            browse.TailleHeader = 20;
            browse.Tailleligne = 18;
            browse.TailleSupHeader = 20;
            browse.GuidBrowse = "{C22ADB7D-A084-4EE8-BE72-8F8088CF9983}";
            vToolTip.SetToolTip(browse, "");
            browse.TypeFormSaisie = "Referencier.Parametrages.ParamReferencier, Referencier";
            browseColumnHeader1.ChampSQL = "pr.libelle";
            browseColumnHeader1.ColFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte) (0)));
            browseColumnHeader1.ColForeColor = Color.Black;
            browseColumnHeader1.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte) (0)));
            browseColumnHeader1.ForeColor = SystemColors.ControlText;
            browseColumnHeader1.IconPackImg = null;
            browseColumnHeader1.ListView = browse;
            browseColumnHeader1.MargeColumn = new Rectangle(0, 0, 0, 0);
            browseColumnHeader1.PosIndex = 0;
            browseColumnHeader1.SFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte) (0)));
            browseColumnHeader1.Text = "Libellé";
            browseColumnHeader1.Width = 120;
            browseColumnHeader2.ChampSQL = "f.nom";
            browseColumnHeader2.ColFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte) (0)));
            browseColumnHeader2.ColForeColor = Color.Black;
            browseColumnHeader2.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte) (0)));
            browseColumnHeader2.ForeColor = SystemColors.ControlText;
            browseColumnHeader2.IconPackImg = null;
            browseColumnHeader2.ListView = browse;
            browseColumnHeader2.MargeColumn = new Rectangle(0, 0, 0, 0);
            browseColumnHeader2.PosIndex = 1;
            browseColumnHeader2.SFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte) (0)));
            browseColumnHeader2.Text = "Fournisseur";
            browseColumnHeader2.Width = 120;
            saveFileDialog1.DefaultExt = "Xml";
            saveFileDialog1.FileName = "Référencier.Xml";
            saveFileDialog1.Filter = "Fichier Xml|*.Xml";
            saveFileDialog1.RestoreDirectory = true;
            saveFileDialog1.Title = "Dossier d\'exportation";
            saveFileDialog1.FileOk += saveFileDialog1_FileOk;
            vExport.IconSize = 32;
            vExport.ImageAlign = ContentAlignment.MiddleLeft;
            vExport.ImageFromIconPack = "export";
            vExport.Location = new Point(124, 55);
            vExport.MultiLineLabel = true;
            vExport.Name = "vExport";
            vExport.Size = new Size(100, 21);
            vExport.TabIndex = 6011;
            vExport.Text = "&Exportation";
            vToolTip.SetToolTip(vExport, "");
            vExport.UseVisualStyleBackColor = true;
            vExport.Click += new EventHandler(vExport_Click);
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(532, 286);
            Controls.Add(vExport);
            Intro =
                "Vous trouvez ici la liste des référenciers permettant d\'importer les modèles, les commandes, les réceptions" +
                ", les réceptions sur commandes et les changements de prix de vos fournisseurs";
            Name = "ListeReferencier";
            Picture = "Referencier";
            Rights = ((CSTRights) (222));
            Text = "Référenciers ";
            vToolTip.SetToolTip(this, "");
            Controls.SetChildIndex(vSeparator2, 0);
            Controls.SetChildIndex(vButtonClose, 0);
            Controls.SetChildIndex(vButtonSelect, 0);
            Controls.SetChildIndex(vButtonCreate, 0);
            Controls.SetChildIndex(vButtonModify, 0);
            Controls.SetChildIndex(vButtonDelete, 0);
            Controls.SetChildIndex(vLabelTxt, 0);
            Controls.SetChildIndex(vPictureBox, 0);
            Controls.SetChildIndex(vSeparator1, 0);
            Controls.SetChildIndex(vTabControl, 0);
            Controls.SetChildIndex(vExport, 0);
            ((ISupportInitialize)vPictureBox).EndInit();
            vTabControl.ResumeLayout(false);
            vTabPageMain.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
