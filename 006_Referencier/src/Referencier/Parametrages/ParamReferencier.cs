/*
 * Edits a stored supplier référencier: its label, its supplier and its import options, which are
 * kept as an XML payload and handled in memory as an OptionImp. ModificationMetier loads the
 * record and parses its DonneeXml into _OptionImp, and DataLoaded then fills the form and calls
 * _CalculList. _CalculList shows, for the import type selected in the combo, the data fields in
 * vBChamps and the parameters in vBOption. CanEditLine picks the editor for a parameter row, and
 * ValideEdit writes the edited value back into that row's InfoParam. PrepareData serializes
 * _OptionImp back to XML, and the import button can replace the whole option set from an Xml file.
 */
using Listes;
using LoadResources;
using ralrifen_GestionStock;
using ralrifen_GestionStock.Metier.Import;
using mellaNia.Common;
using RepCommon;
using RepGestionBase;
using RepGestionSQL;
using RepMetier;
using System;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Windows.Forms;
using TemplateObjet;
using TemplateObjet.ParamsControl;
using TemplateRecord;
using VegaControl;
using AvForm;
using LienSGBDM;
using LienSGBDM.UIs;

namespace Referencier.Parametrages
{
    public partial class ParamReferencier : RecordMetier
    {
        /// <summary>
        /// Holds the options shared by every handler; it stays null until a record or file is
        /// loaded or until _CalculList creates an empty one.
        /// </summary>
        private OptionImp _OptionImp;
        private MetierReferencier _MetierReferencier;
        private VLabel vLabel1;
        private VTabControl vTabControl1;
        private VTabPage vTabPage1;
        private AvComboBoxEnum avTypeImport;
        private VSplitContainer vSplitContainer1;
        private VTabControl vTabControl2;
        private VTabPage vTabPage2;
        private VTabControl vTabControl3;
        private VTabPage vTabPage3;
        private global::Referencier.Objects.BInfoParam vBOption;
        private global::Referencier.Objects.BInfoChamp vBChamps;
        private VLabel vLabel3;
        private global::LienSGBDM.UIs.SchemaTextBox vTextLibelle;
        private VLabel vLabel2;
        private AvTextBox.AvRechFile avFournisseur;
        private VButton vImport;
        private global::Listes.BColumnHeader bChampName;
        private global::Listes.BColumnHeader bChampColonne;
        private global::Listes.BColumnHeader bChampDebut;
        private global::Listes.BColumnHeader bChampFin;
        private global::Listes.BColumnHeader bParamName;
        private VButton vFiltre;
        private OpenFileDialog openFileDialog1;
        private global::Listes.BColumnHeader bDonnee;

        public ParamReferencier()
        {
            InitializeComponent();
            // Only these three TImp values are offered in the import-type dropdown.
            avTypeImport.IFilter(new object[]
            {
                mellaNia.Common.TImp.Aucune,
                mellaNia.Common.TImp.TIInfini,
                mellaNia.Common.TImp.TIFEC
            });
            // The text shown in the value column of each parameter row is built by _PTransform.
            bDonnee.procStyle = new ProcedureFormatage.PTransform(_PTransform);
        }



        private void avTypeImport_SelectedIndexChanged(object sender, EventArgs e)
        {
            // While no options exist yet, a selection change does nothing; after that, each change
            // reloads both lists for the newly selected type.
            if (_OptionImp != null)
                _CalculList();
        }

        private void _CalculList()
        {
            if (_OptionImp == null)
                _OptionImp = new OptionImp();
            // The OptionImp indexer returns the InfoImportation for the chosen type, and its
            // InfoChamps and InfoParams become the sources of the two lists. Pending edits are
            // cancelled and the column selection is cleared before the sources are swapped.
            InfoImportation ii = _OptionImp[(TImp)avTypeImport.SelectedItem];
            vBChamps.AnnuleSaisie();
            vBOption.AnnuleSaisie();
            vBChamps.ColSelect = -1;
            vBOption.ColSelect = -1;

            vBChamps.Liste = ii.InfoChamps;
            vBChamps.GeneListeNonThread();
            vBOption.Liste = ii.InfoParams;
            vBOption.GeneListeNonThread();

        }

        #region Redefiniries


        protected override string GetSQLTableName()
        {
            return "param_referencier";
        }

        protected override CMetier ModificationMetier(SQLDirectReader LoadingTraitment)
        {
            // The reference is converted to Int64 to load the record, and its XML payload then
            // becomes the working _OptionImp.
            _MetierReferencier = MetierReferencier.LoadReferencier(new ContexteFrontEnd(LoadingTraitment), Convert.ToInt64(_Reference));
            _OptionImp = (OptionImp)OptionImp.LoadFromXML(_MetierReferencier.DonneeXml);
            // The editor at index 5 of vBOption is cast to SBouton and receives the record number
            // as a string, or null when the record has none.
            Objects.SBouton s = (Objects.SBouton)vBOption.ControlSaisies[5];
            s.No_Param_Referencier =  _MetierReferencier.NoParamReferencier?.ToString();
            return _MetierReferencier;
        }

        protected override CMetier CreationMetier()
        {
            _MetierReferencier = new MetierReferencier();
            return _MetierReferencier;
        }

        protected override void PrepareData()
        {
            base.PrepareData();
            _MetierReferencier.Libelle = vTextLibelle.Text;
            _MetierReferencier.NoFournisseur = avFournisseur.NextGenChoix;
            // Whatever is in _OptionImp at save time, including edits and imports, is persisted as
            // XML.
            _MetierReferencier.DonneeXml = _OptionImp.ToXml();
        }

        protected override string GetTitleOnCreate()
        {
            return LoadPack.Translate("Création d'un référencier");
        }

        protected override string GetTitleOnUpdate()
        {
            ParentForm.MaximizeBox = true;
            return LoadPack.Translate("Modification d'un référencier");
        }

        protected override bool CheckData()
        {
            // The check runs with a context whose progress has no label or logger. The callback
            // maps error codes to the form: code 1 flags the supplier field as must-exist, and
            // code 3 puts a hot spot on the label box.
            return _MetierReferencier.CheckData(new ContexteFrontEnd(new ProgressTraitment((LString)null, (ProgressTraitment)null, (logger.ULog)null)), delegate (object sender, CMetier.CheckDataEventArgs e) {
                switch (e.Erreur)
                {
                    case 1: // existance du fournisseur
                        avFournisseur.CheckMustExist(true);
                        break;
                    case 3:
                        new VCtrlHotSpot(vTextLibelle, 150994945);
                        break;
                }
            });
        }

        protected override void DataLoaded(object LoadedData)
        {
           vTextLibelle.Text = _MetierReferencier.Libelle;
            avFournisseur.NextGenChoix = _MetierReferencier.NoFournisseur;
            // _OptionImp was already set by ModificationMetier, so this shows the stored options
            // for the current type.
            _CalculList();
            vTextLibelle.Select();
        }


        #endregion

        private void vImport_Click(object sender, EventArgs e)
        {

            // The dialog opens in the user's documents folder. The file itself is read in the
            // FileOk handler, not after ShowDialog returns.
            openFileDialog1.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            openFileDialog1.ShowDialog(this);
        }

        private void openFileDialog1_FileOk(object sender, CancelEventArgs e)
        {
            if (e.Cancel) return;
            // The reader is closed in finally even when LoadFromXML throws. On success, the
            // imported options replace the current ones and the lists are rebuilt.
            TextReader tr = new StreamReader(openFileDialog1.FileName);
            try
            {
                _OptionImp = (OptionImp)OptionImp.LoadFromXML(tr);
                _CalculList();

            }
            finally
            {
                tr.Close();
            }
        }

        private void vBOption_ValideEdit(object sender, EventArgsEdit e)
        {
            InfoParam pInfo;
            // The row's InfoParam is the first element of the object[] held in column data[1]. The
            // editor read below is the one the column's TypeSaisie points to, as set by
            // CanEditLine.
            pInfo = (InfoParam)((object[])vBOption.Items[e.Ligne].data[1].Donnees)[0];
            TagTParam.Return(pInfo.OptionImportion);
            global::Listes.BColumnHeader bc = vBOption.Columns[e.Colonne];
            if (vBOption.ControlSaisies[bc.TypeSaisie].Donnee is object[])
                pInfo = (InfoParam)((object[])vBOption.ControlSaisies[bc.TypeSaisie].Donnee)[0];
            else
                pInfo.Donnee = vBOption.ControlSaisies[bc.TypeSaisie].Donnee;
        }

        private string _PTransform(IParamsValues UserParams, IDonneeTransform IDonneeTransform, object[] Reader)
        {
            // Reader[0] is the row's InfoParam. Integers are reformatted, and amounts get four
            // decimals, so 12.5 shows as "12.5000" with culture separators. Enum-like types show
            // their description, and a type with no case yields an empty string.
            InfoParam param = (InfoParam)Reader[0];

            switch (TagTParam.Return(param.OptionImportion))
            {
                case TypeParam.Texte:
                    return (string)param.Donnee;
                case TypeParam.Entier:
                    return Convert.ToInt32(param.Donnee).ToString();
                case TypeParam.Montant:
                    return Convert.ToDecimal(param.Donnee).ToString("n4");
                case TypeParam.Booleen:
                case TypeParam.Separateur:
                case TypeParam.Encodage:
                case TypeParam.TypeBon:
                case TypeParam.Date:
                case TypeParam.NormEDI:
                case TypeParam.BonMvt:
                    return EnumDescription.ReturnDescription(param.Donnee);
                case TypeParam.TypeMedia:
                    return EnumDescription.ReturnDescription((RepCommon.TypeMedia)param.Donnee);
            }
            return "";
        }

        private void vBOption_CanEditLine(object sender, EventArgsEdit e)
        {
            InfoParam pInfo = (InfoParam)((object[])vBOption.Items[e.Ligne].data[1].Donnees)[0];
            TypeParam tp =TagTParam.Return(pInfo.OptionImportion);
            // The editor is chosen from the parameter's TypeParam before the edit starts, so each
            // row gets an input control matching its kind.
            vBOption.Columns[e.Colonne].TypeSaisie = vBOption.ReturnSaisisseur(tp);
        }

        private void ParamReferencier_Load(object sender, EventArgs e)
        {
            // This also covers creation: with no record loaded, _CalculList creates an empty
            // OptionImp, which PrepareData later serializes.
            _CalculList();
        }
    }
}
