using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Listes;
using RepCommon;
using TemplateObjet;
using logger;
using VegaControl;
using RepGestionBase.Utilitaire.TacheCron;
using AvForm;
using mellaNia.TacheCron;
using LienSGBDM;
using mellaNia.Common;
using RepGestionSQL;
using System.IO;
using IOLicence;
using ralrifen_GestionStock.Metier.Mouvement;

namespace Referencier.Utilitaires
{
    public partial class ArgsImportations : VUserControl, ICronConfControl
    {
        private VCtrlHotSpot _VCtrlHotSpot1;
        private CronArgsImportation _OptionImport;
        private OptionImp _OptionImp;

        private int _NombreMarque;

        private string _MarqueSiUnique = "";
        private string _No_Fournisseur = "";

        public ArgsImportations()
        {
            InitializeComponent();

            avTypeCde.Filter(new object[] { TypeCde.Achat, TypeCde.VenteConsigne });
            vCoef_PaCde.Value = 1;

            avTypeUniversalMvt.Enumeration = "ralrifen_GestionStock.Metier.Mouvement.MetierMvt+TypeUniversalMvt, piu-GestionStock";
            avTypeUniversalMvt.Filter(new object[] {
                MetierMvt.TypeUniversalMvt.TRANSFERT_REEL_COMMANDE,
                MetierMvt.TypeUniversalMvt.TRANSFERT_REEL_COMMANDE_WEB,
                MetierMvt.TypeUniversalMvt.TRANSFERT_REEL_SORTI,
                MetierMvt.TypeUniversalMvt.TRANSFERT_REEL_SORTI_WEB,
                MetierMvt.TypeUniversalMvt.TRANSFERT_REEL_ENTREE,
                MetierMvt.TypeUniversalMvt.TRANSFERT_REEL_ENTREE_WEB,
                MetierMvt.TypeUniversalMvt.TRANSFERT_REEL_ENTREE_ET_SORTI
            });

        }

        public void LoadFromString(string XML)
        {
            if (XML != "")
            {
                _OptionImport = SerializableXml<CronArgsImportation>.LoadFromXML(XML);
            }

            if (_OptionImport == null)
            {
                _OptionImport = new CronArgsImportation();
            }

            vNameFiles.Text = _OptionImport.NameFiles;
            ftpConfigurator1.URL = _OptionImport.URL;

            vSupFile.Checked = _OptionImport.DeleteServeur;

            vArchive.Checked = _OptionImport.Archive;

            avReferencier.Choix = _OptionImport.No_Param_Referencier;
            avMarque.Choix = _OptionImport.No_Marque;
            avSaison.Choix = _OptionImport.No_Saison;
            avMagasinRec.Choix = _OptionImport.No_Magasin;
            vCoef_PaCde.Value = _OptionImport.Coef_Pa;
            avTypeCde.SelectedItem = _OptionImport.TypeCde;
            avMultiMagModele.IncludeListMags(_OptionImport.ListMagasin);
            avMultiMagModele.BrowseGenerated += new EventHandler(avMultiMagModele_BrowseGenerated);

            avRepertoire1.Repertoire = _OptionImport.CheminArchive.Replace('/', '\\');

            avRechSousFamille.Choix = _OptionImport.No_Sous_Famille;
            avVendeur.Choix = _OptionImport.No_Vendeur;
            vSansModifStock.Checked = _OptionImport.SansModifStock;
            vCheckMonnaies.Checked = _OptionImport.ForcerMonnaies;
            avRechMonnaies.Choix = _OptionImport.No_Monnaies;

            avMagasinE.Choix = _OptionImport.No_MagasinE;
            avMagasinR.Choix = _OptionImport.No_MagasinR;
            avTypeUniversalMvt.SelectedItem = _OptionImport.TypeUniversalMvt;
            vPromo.Checked = _OptionImport.Promo;
            vMagasin.Checked = _OptionImport.TypeMagasin;
            vInternet.Checked = _OptionImport.TypeInternet;
            vCheckNT.Checked = _OptionImport.NonReTelechargement;
            avRechFileSite.Choix = _OptionImport.No_Site;

            vTempListe.Checked = _OptionImport.TempListe;

            Dictionary<TImp, string> DicTypeFileImport = new Dictionary<TImp, string>();

            foreach (CronArgsImportation.ImportFile File in _OptionImport.TypeFileImport)
            {
                DicTypeFileImport.Add(File.TImp, File.TypeFile);
            }

            List<CronArgsImportation.ImportFile> LtTypeFileImport = new List<CronArgsImportation.ImportFile>();

            foreach (TImp T in Enum.GetValues(typeof(TImp)))
            {
                if (T != TImp.Aucune)
                {
                    CronArgsImportation.ImportFile TempFile = new CronArgsImportation.ImportFile();
                    TempFile.TImp = T;

                    if (DicTypeFileImport.ContainsKey(T))
                    {
                        TempFile.TypeFile = DicTypeFileImport[T];
                    }

                    LtTypeFileImport.Add(TempFile);
                }
            }

            bType.Liste = LtTypeFileImport;

            bType.GeneListeNonThread();

            foreach (BListViewItem item in bType.Items)
            {
                TImp I = ((CronArgsImportation.ImportFile)item.data[bType.Columns.Count].donnee).TImp;

                if ((_OptionImport.TypeImportations & I) != TImp.Aucune)
                {
                    if (I == TImp.Promo && !SGBDM.Replicateur.CurrentLicence.HaveOption(IOLicenceOptions.Promo))
                    {
                        item.data[0].Check = CheckState.Unchecked;
                    }
                    else
                    {
                        item.data[0].Check = CheckState.Checked;
                    }
                }
                else
                {
                    item.data[0].Check = CheckState.Unchecked;
                }
            }
        }

        void avMultiMagModele_BrowseGenerated(object sender, EventArgs e)
        {
            avMultiMagModele.IncludeListMags(_OptionImport.ListMagasin);
            avMultiMagModele.BrowseGenerated -= new EventHandler(avMultiMagModele_BrowseGenerated);
        }

        public void PostData(string NoProfil)
        {
        }

        public string SaveToString()
        {
            if (_VCtrlHotSpot1 != null)
            {
                _VCtrlHotSpot1.Close();
            }
            _VCtrlHotSpot1 = null;
            bool Erreur = false;

            if (avMarque.Enabled && !avMarque.CheckMustExist(true))
            {
                Erreur = true;
            }

            if (!avReferencier.CheckMustExist(true))
            {
                Erreur = true;
            }

            if (avMultiMagModele.Enabled && avMultiMagModele.ControlSaisie(true))
            {
                Erreur = true;
            }

            if (avSaison.Enabled && !avSaison.CheckMustExist(true))
            {
                Erreur = true;
            }
            if (avMagasinRec.Enabled && !avMagasinRec.CheckMustExist(true))
            {
                Erreur = true;
            }

            if (avRechFileSite.Enabled && !avRechFileSite.CheckMustExist(true))
            {
                Erreur = true;
            }

            if (vCoef_PaCde.Value == 0)
            {
                new VCtrlHotSpot(vCoef_PaCde, 150994945);
                Erreur = true;
            }
            if (vArchive.Checked && avRepertoire1.Repertoire == "")
            {
                new VCtrlHotSpot(avRepertoire1, 150994945);
                Erreur = true;
            }
            else if (vArchive.Checked)
            {
                try
                {
                    new System.IO.DirectoryInfo(avRepertoire1.Repertoire);
                }
                catch
                {
                    new VCtrlHotSpot(avRepertoire1, 150994999);
                    Erreur = true;
                }
            }

            foreach (BListViewItem item in bType.Items)
            {
                if (item.data[0].Check == CheckState.Checked)
                {
                    if (((CronArgsImportation.ImportFile)item.data[bType.Columns.Count].donnee).TImp == TImp.Vente)
                    {
                        if (!avVendeur.CheckMustExist(true))
                        {
                            Erreur = true;
                        }
                        if (!avRechSousFamille.CheckMustExist(true))
                        {
                            Erreur = true;
                        }
                        break;
                    }
                }
            }

            if (vCheckMonnaies.Checked && !avRechMonnaies.CheckMustExist(true))
            {
                Erreur = true;
            }

            if (Erreur)
            {
                return "";
            }

            _OptionImport.NameFiles = vNameFiles.Text;
            _OptionImport.URL = ftpConfigurator1.URL;
            _OptionImport.DeleteServeur = vSupFile.Checked;
            _OptionImport.Archive = vArchive.Checked;
            _OptionImport.No_Param_Referencier = avReferencier.Choix;
            _OptionImport.No_Marque = avMarque.Choix;
            _OptionImport.No_Saison = avSaison.Choix;
            _OptionImport.No_Magasin = avMagasinRec.Choix;
            _OptionImport.Coef_Pa = vCoef_PaCde.Value;
            _OptionImport.TypeCde = (TypeCde)avTypeCde.SelectedItem;
            _OptionImport.ListMagasin = avMultiMagModele.GetListMags();
            _OptionImport.CheminArchive = avRepertoire1.Repertoire.Replace('\\', '/');
            _OptionImport.No_Sous_Famille = avRechSousFamille.Choix;
            _OptionImport.No_Vendeur = avVendeur.Choix;
            _OptionImport.SansModifStock = vSansModifStock.Checked;
            _OptionImport.ForcerMonnaies = vCheckMonnaies.Checked;
            _OptionImport.No_Monnaies = avRechMonnaies.Choix;
            _OptionImport.No_MagasinE = avMagasinE.Choix;
            _OptionImport.No_MagasinR = avMagasinR.Choix;
            _OptionImport.TypeUniversalMvt = (MetierMvt.TypeUniversalMvt)avTypeUniversalMvt.SelectedItem;
            _OptionImport.TypeImportations = TImp.Aucune;
            _OptionImport.TypeFileImport.Clear();
            _OptionImport.Promo = vPromo.Checked;
            _OptionImport.TypeMagasin = vMagasin.Checked;
            _OptionImport.TypeInternet = vInternet.Checked;
            _OptionImport.NonReTelechargement = vCheckNT.Checked;
            _OptionImport.No_Site = avRechFileSite.Choix;
            _OptionImport.TempListe = vTempListe.Checked;

            foreach (BListViewItem item in bType.Items)
            {
                if (item.data[0].Check == CheckState.Checked)
                {
                    _OptionImport.TypeImportations |= ((CronArgsImportation.ImportFile)item.data[bType.Columns.Count].donnee).TImp;
                }

                _OptionImport.TypeFileImport.Add((CronArgsImportation.ImportFile)item.data[bType.Columns.Count].donnee);
            }

            return _OptionImport.ToXml();
        }

        private void bType_ValideEdit(object sender, EventArgsEdit e)
        {
            ((CronArgsImportation.ImportFile)bType.Items[e.Ligne].data[bType.Columns.Count].donnee).TypeFile = (String)bType.ControlSaisies[0].Donnee;
        }

        private void avReferencier_DataValidated(object sender, EventArgs e)
        {
            DesignProgress.Traitment Traitement = new DesignProgress.Traitment();
            Traitement.TraitmentComplete += new DesignProgress.Traitment.TraitmentCompleteEventHandler(Traitement_TraitmentComplete);
            Traitement.TraitmentProc += new DesignProgress.Traitment.TraitmentEventHandler(Traitement_TraitmentProc);
            Traitement.BeginExecute(FindForm(), new object[] { avReferencier.Choix });
        }

        void Traitement_TraitmentProc(DesignProgress.Traitment Source, TemplateObjet.ProgressStats Stats)
        {
            SQLDirectReader Reader = new SQLDirectReader(SGBDM.ListeConnexions, String.Format("SELECT pr.donneexml, count(m.no_marque), min(m.no_marque), pr.no_fournisseur FROM param_referencier AS pr LEFT JOIN lienfourmarque AS m ON(m.no_fournisseur  = pr.no_fournisseur )  WHERE pr.no_param_referencier = '{0}' GROUP BY pr.donneexml, pr.no_fournisseur", ((String)(Source.ContextDatas as object[])[0] ?? "").Replace("'", "''")));
            Reader.DatasTraitment += new SQLDirectReader.DataTraitmentEventHandler(reader_DatasTraitment);
            Reader.Execute(Source);
            Source.ContextReturnData = Reader.ContextReturnData;
        }

        void Traitement_TraitmentComplete(DesignProgress.Traitment Source, Exception Error, ref bool ExceptionHandled)
        {
            if (Error == null)
            {
                _OptionImp = Source.ContextReturnDatas[0] as OptionImp;
                _NombreMarque = (Int32)Source.ContextReturnDatas[1];
                _MarqueSiUnique = (String)Source.ContextReturnDatas[2];
                _No_Fournisseur = (String)Source.ContextReturnDatas[3];

                avMarque.Filtre = _No_Fournisseur;
                avMarque.SQLAddCondition = String.Format("AND lfm.no_fournisseur = '{0}'", (_No_Fournisseur ?? "").Replace("'", "''"));

                if (_NombreMarque == 1)
                {
                    avMarque.Choix = _MarqueSiUnique;
                }
                else
                {
                    if (_OptionImport.No_Marque == "")
                    {
                        avMarque.ResetObject();
                    }
                    else
                    {
                        avMarque.Choix = _OptionImport.No_Marque;
                    }
                }
                _ControlAffichage();
            }
        }
        void reader_DatasTraitment(SQLDirectReader Reader, SQLReaderResult SqlDataResult)
        {
            if (SqlDataResult.DataReader.Read())
            {
                OptionImp Option = SerializableXml<OptionImp>.LoadFromXML(SqlDataResult.DataReader.GetString(0));
                Reader.ContextReturnData = new object[] { Option, SqlDataResult.DataReader.GetInt32(1), SqlDataResult.DataReader.GetString(2), SqlDataResult.DataReader.GetString(3) };
                if (Option == null)
                {
                    throw new UEG_Exception(16777322);
                }
            }
            else
            {
                throw new UEG_Exception(16777320);
            }
        }

        private void _ControlAffichage()
        {
            if (_OptionImp == null)
            {
                return;
            }

            InfoImportation InfoImportsaison = _OptionImp[TImp.Commande];
            if (!InfoImportsaison[ChampDImportation.Saison].Actif && ((_OptionImport.TypeImportations & TImp.Commande) == TImp.Commande))
            {
                avSaison.Enabled = true;
            }
            else
            {
                avSaison.Enabled = false;
            }
            if (!InfoImportsaison[ChampDImportation.Marque].Actif && (_NombreMarque != 1) && ((_OptionImport.TypeImportations & TImp.Commande) == TImp.Commande))
            {
                avMarque.Enabled = true;
            }
            else
            {
                avMarque.Enabled = false;
            }

            int NombreMagasin = 0;

            if (!InfoImportsaison[ChampDImportation.Magasin].Actif && ((_OptionImport.TypeImportations & TImp.Commande) == TImp.Commande))
            {
                NombreMagasin++;
            }

            int NombreMagasin1 = 0;

            if (!_OptionImp[TImp.Fai][ChampDImportation.Magasin].Actif && ((_OptionImport.TypeImportations & TImp.Fai) == TImp.Fai))
            {
                NombreMagasin1++;
            }

            if ((_OptionImport.TypeImportations & TImp.Fai) != TImp.Fai)
            {
                avTypeCde.Enabled = false;
            }
            else
            {
                avTypeCde.Enabled = true;
            }

            if (!_OptionImp[TImp.Bl][ChampDImportation.Magasin].Actif && ((_OptionImport.TypeImportations & TImp.Bl) == TImp.Bl))
            {
                NombreMagasin1++;
            }
            if (!_OptionImp[TImp.Avoir][ChampDImportation.Magasin].Actif && ((_OptionImport.TypeImportations & TImp.Avoir) == TImp.Avoir))
            {
                NombreMagasin1++;
            }
            if (!_OptionImp[TImp.MouvementStock][ChampDImportation.Magasin].Actif && ((_OptionImport.TypeImportations & TImp.MouvementStock) == TImp.MouvementStock))
            {
                NombreMagasin1++;
            }

            if (NombreMagasin1 != 0)
            {
                avMagasinRec.Enabled = true;
            }
            else
            {
                avMagasinRec.Enabled = false;
            }

            vCoef_PaCde.Enabled =
            (_OptionImport.TypeImportations & TImp.MouvementStock) == TImp.MouvementStock ||
            (_OptionImport.TypeImportations & TImp.Bl) == TImp.Bl ||
            (_OptionImport.TypeImportations & TImp.Fai) == TImp.Fai ||
            (_OptionImport.TypeImportations & TImp.Transfert) == TImp.Transfert;

            InfoImportation InfoImportmvexterne = _OptionImp[TImp.Commande];
            if (!InfoImportmvexterne[ChampDImportation.DossierEmetteur].Actif && ((_OptionImport.TypeImportations & TImp.Transfert) == TImp.Transfert))
            {
                avMagasinE.Enabled = true;
            }
            else
            {
                avMagasinE.Enabled = false;
            }

            if (!InfoImportmvexterne[ChampDImportation.DossierRecepteur].Actif && ((_OptionImport.TypeImportations & TImp.Transfert) == TImp.Transfert))
            {
                avMagasinR.Enabled = true;
            }
            else
            {
                avMagasinR.Enabled = false;
            }

            if ((_OptionImport.TypeImportations & TImp.Transfert) != TImp.Transfert)
            {
                avTypeUniversalMvt.Enabled = false;
            }
            else
            {
                avTypeUniversalMvt.Enabled = true;
            }

            if (!_OptionImp[TImp.Modele][ChampDImportation.Magasin].Actif && ((_OptionImport.TypeImportations & TImp.Modele) == TImp.Modele))
            {
                NombreMagasin++;
            }

            if (NombreMagasin != 0)
            {
                avMultiMagModele.Enabled = true;
            }
            else
            {
                avMultiMagModele.Enabled = false;
            }

            if ((_OptionImport.TypeImportations & TImp.GeantWeb) != TImp.GeantWeb)
            {
                avRechFileSite.Enabled = false;
            }
            else
            {
                avRechFileSite.Enabled = true;
            }
        }

        private void bType_EvCheckBoxChange(object sender, EventArgsCheckBox e)
        {
            bool CodePromo = true;
            if (!SGBDM.Replicateur.CurrentLicence.HaveOption(IOLicenceOptions.Promo))
            {
                CodePromo = false;
            }
            foreach (BListViewItem itemSetected in e.Items)
            {
                if (((CronArgsImportation.ImportFile)itemSetected.data[bType.Columns.Count].donnee).TImp == TImp.Promo)
                {
                    if (!CodePromo)
                    {
                        itemSetected.data[0].Check = CheckState.Unchecked;
                        MessageBox.Show(FindForm(), LoadResources.LoadPack.Translate("Ce module est disponible sur option, si vous souhaitez utiliser ce module contactez votre revendeur."), LoadResources.LoadPack.Translate("Option indisponible"));
                    }
                }
            }

            _OptionImport.TypeImportations = TImp.Aucune;
            foreach (BListViewItem item in bType.Items)
            {
                if (item.data[0].Check == CheckState.Checked)
                {
                    _OptionImport.TypeImportations |= ((CronArgsImportation.ImportFile)item.data[bType.Columns.Count].donnee).TImp;
                }
            }
            _ControlAffichage();
        }

        private void vArchive_CheckedChanged(object sender, EventArgs e)
        {
            avRepertoire1.Enabled = vArchive.Checked;
        }

        private void vCheckMonnaies_CheckedChanged(object sender, EventArgs e)
        {
            avRechMonnaies.Enabled = vCheckMonnaies.Checked;
        }
    }
}
