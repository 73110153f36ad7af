using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using AvForm;
using LoadResources;
using TemplateObjet;
using Magasin = Referencier.TableRef.RefMagasin;
using SousFamille = Referencier.TableRef.RefRFS;
using Collection = Referencier.TableRef.RefCollection;
using Taille = Referencier.TableRef.RefTaille;
using Saison = Referencier.TableRef.RefSaison;
using Niveau1 = Referencier.TableRef.RefNiveau1;
using Niveau2 = Referencier.TableRef.RefNiveau2;
using Niveau3 = Referencier.TableRef.RefNiveau3;
using Niveau4 = Referencier.TableRef.RefNiveau4;
using PropertiesCol = Referencier.TableRef.RefParamPieces.FProperties;
using ParamPieces = Referencier.TableRef.RefParamPieces;
using mellaNia.Common;
using mellaNia.Importateur;
using mellaNia.Utilitaire;
using Extracteur = mellaNia.Utilitaire.Extracteur;
using IEClient = Referencier.Utilitaires.IEClient;
using FProperties = Referencier.TableRef.RefParamPieces.FProperties;

namespace Referencier.Importateur
{
    public partial class InterfaceImportation : VForm
    {
        private void _Importation(TImp TImp)
        {
            if (_Verification(TImp)) return;

            var reader = new DesignProgress.Traitment();
            var oEClient = new IEClient(reader, null, nom);
            Extracteur extracteur = null;
            switch (TImp)
            {
                case TImp.Modele:
                    extracteur = IModele.CreateIModele(oEClient, Parametre.CurrentUser.Params, _OptionImp, avReferencier.Choix, avCollection.Choix, avMarque.Choix, avSaison.Choix, avMultiMagModele.GetListMags(), vCheckMonnaies.Checked, avRechMonnaies.Choix, vTempListe.Checked);
                    break;
                case TImp.Commande:
                    extracteur = new ICommande(oEClient, Parametre.CurrentUser.Params, _OptionImp,
                        avReferencier.Choix, avCollection.Choix, avMarque.Choix, avMagasinCde.Choix, avDateCde.Date, vCoef_PaCde.Value, avDateLivPre.Date,
                        (RepCommon.TypeCde)avTypeCde.SelectedItem, vCheckMonnaies.Checked, avRechMonnaies.Choix);
                    break;
                case TImp.CommandeTwo:
                    extracteur = new ICommandeTwo(oEClient, Parametre.CurrentUser.Params, _OptionImp,
                        avReferencier.Choix, avCollection.Choix, avMarque.Choix, avMagasinCde.Choix, avDateCde.Date, vCoef_PaCde.Value, avDateLivPre.Date,
                        (RepCommon.TypeCde)avTypeCde.SelectedItem, vCheckMonnaies.Checked, avRechMonnaies.Choix);
                    break;
                case TImp.Reception:
                    extracteur = new IReception(oEClient, Parametre.CurrentUser.Params, _OptionImp,
                        avReferencier.Choix, avCollection.Choix, avMarque.Choix, avMagasinRec.Choix, avDateRec.Date, vCoef_PaRec.Value, vFraisRec.Value, vCheckMonnaies.Checked,
                        avRechMonnaies.Choix);
                    break;
                case TImp.RecCde:
                    extracteur = new IRecCde(oEClient, Parametre.CurrentUser.Params, _OptionImp,
                        avReferencier.Choix, avCollection.Choix, avMarque.Choix, avMagasinRecCde.Choix, avDateRecCde.Date, vCoef_PaRecCde.Value, vFraisRecCde.Value, vCheckMonnaies.Checked,
                        avRechMonnaies.Choix);
                    break;
                case TImp.Prix:
                    extracteur = new IPrix(oEClient, Parametre.CurrentUser.Params, _OptionImp,
                        avReferencier.Choix, avCollection.Choix, avMarque.Choix, avMultiMagPrix.GetListMags(), avDatePrix.Date, vCheckMonnaies.Checked,
                        avRechMonnaies.Choix);
                    break;
                case TImp.Vente:
                    extracteur = new IVente(oEClient, Parametre.CurrentUser.Params, _OptionImp,
                        avReferencier.Choix, avRechSousFamille.Choix, avVendeur.Choix, vCheckMonnaies.Checked, avRechMonnaies.Choix, vSansModifStock.Checked);
                    break;
                case TImp.Categorie1:
                    extracteur = new ICategorie1(oEClient, Parametre.CurrentUser.Params, _OptionImp, avReferencier.Choix);
                    break;
                case TImp.Categorie2:
                    extracteur = new ICategorie2(oEClient, Parametre.CurrentUser.Params, _OptionImp, avReferencier.Choix);
                    break;
                case TImp.Categorie3:
                    extracteur = new ICategorie3(oEClient, Parametre.CurrentUser.Params, _OptionImp, avReferencier.Choix);
                    break;
                case TImp.Categorie4:
                    extracteur = new ICategorie4(oEClient, Parametre.CurrentUser.Params, _OptionImp, avReferencier.Choix);
                    break;
                case TImp.Niveau1:
                    extracteur = new INiveau1(oEClient, Parametre.CurrentUser.Params, _OptionImp, avReferencier.Choix);
                    break;
                case TImp.Niveau2:
                    extracteur = new INiveau2(oEClient, Parametre.CurrentUser.Params, _OptionImp, avReferencier.Choix);
                    break;
                case TImp.Niveau3:
                    extracteur = new INiveau3(oEClient, Parametre.CurrentUser.Params, _OptionImp, avReferencier.Choix);
                    break;
                case TImp.Niveau4:
                    extracteur = new INiveau4(oEClient, Parametre.CurrentUser.Params, _OptionImp, avReferencier.Choix);
                    break;
                case TImp.Taille:
                    extracteur = new ITaille(oEClient, Parametre.CurrentUser.Params, _OptionImp, avReferencier.Choix);
                    break;
                case TImp.TailleGrille:
                    extracteur = new ITailleGrille(oEClient, Parametre.CurrentUser.Params, _OptionImp, avReferencier.Choix);
                    break;
                case TImp.Saison:
                    extracteur = new ISaison(oEClient, Parametre.CurrentUser.Params, _OptionImp, avReferencier.Choix);
                    break;
                case TImp.Collection:
                    extracteur = new ICollection(oEClient, Parametre.CurrentUser.Params, _OptionImp, avReferencier.Choix);
                    break;
                case TImp.Magasin:
                    extracteur = new IMagasin(oEClient, Parametre.CurrentUser.Params, _OptionImp, avReferencier.Choix);
                    break;
                case TImp.Marque:
                    extracteur = new IMarque(oEClient, Parametre.CurrentUser.Params, _OptionImp, avReferencier.Choix);
                    break;
                case TImp.SousFamille:
                    extracteur = new ISous_Famille(oEClient, Parametre.CurrentUser.Params, _OptionImp, avReferencier.Choix);
                    break;
                case TImp.Referencier:
                    extracteur = new IReferencier(oEClient, Parametre.CurrentUser.Params, _OptionImp, avReferencier.Choix);
                    break;
                case TImp.Inventaire:
                    // Vérification de l'option
                    if (LienSGBDM.SGBDM.Replicateur.CurrentLicence.HaveOption(IOLicence.IOLicenceOptions.Inventaire))
                        extracteur = new IInventaireBarres(oEClient, Parametre.CurrentUser.Params,
                            _OptionImp, avReferencier.Choix);
                    else
                    {
                        MessageBox.Show(FindForm(),
                                        LoadPack.Translate("L'import d'inventaires est disponible sur option, si vous souhaitez utiliser ce module contactez votre revendeur."),
                                        LoadPack.Translate("Option indisponible"));
                        return;
                    }
                    break;
                case TImp.Cadeaux:
                    extracteur = new IChequeCad(oEClient, Parametre.CurrentUser.Params,
                            _OptionImp, avReferencier.Choix);
                    break;
                case TImp.Transfert:
                    extracteur = new ITransfert(oEClient, Parametre.CurrentUser.Params, _OptionImp, avReferencier.Choix,
                        avCollection.Choix, avMarque.Choix, avMagasinE.Choix, avMagasinR.Choix, avDateRec.Date, vCoef_PaTra.Value, (piu_GestionStock.Metier.Mouvement.MetierMvt.TypeUniversalMvt)avTypeUniversalMvt.SelectedItem);
                    break;
                case TImp.AcquittementCde:
                    extracteur = new IAcquittementCde(oEClient, Parametre.CurrentUser.Params, _OptionImp, avReferencier.Choix);
                    break;
                case TImp.ChangementDeModele:
                    extracteur = new IChangementDeModele(oEClient, Parametre.CurrentUser.Params, _OptionImp, avReferencier.Choix);
                    break;
                case TImp.Disponibilite:
                    extracteur = new IDispo(oEClient, Parametre.CurrentUser.Params, _OptionImp, avReferencier.Choix, avMarque.Choix);
                    break;
                case TImp.Colis:
                    extracteur = new IColis(oEClient, Parametre.CurrentUser.Params, _OptionImp, avReferencier.Choix);
                    break;
                case TImp.Description:
                    extracteur = new IDescription(oEClient, Parametre.CurrentUser.Params, _OptionImp, avReferencier.Choix, avMarque.Choix, avRechFileSite.Choix);
                    break;
                case TImp.Reservation:
                    extracteur = new IReservation(oEClient, Parametre.CurrentUser.Params, _OptionImp, avReferencier.Choix);
                    break;
                case TImp.Solde:
                    extracteur = new ISolde(oEClient, Parametre.CurrentUser.Params, _OptionImp, avReferencier.Choix, avMarque.Choix, avMultiMagSolde.GetListMags(), avDateDebS.Date, avDateFinS.Date, vCheckMonnaies.Checked, avRechMonnaies.Choix, vPromo.Checked, vMagasin.Checked, vInternet.Checked, vtextCode.Text);
                    break;
                case TImp.Client:
                    extracteur = new IClient(oEClient, Parametre.CurrentUser.Params, _OptionImp, avReferencier.Choix, avMagasinClient.Choix);
                    break;
            }

            var verification = new DesignProgress.Traitment();
            verification.TraitmentProc += verification_TraitmentProc;
            verification.TraitmentComplete += verication_TraitmentComplete;
            verification.BeginExecute(this, new object[] { oEClient, extracteur, avFichier1.Fichier, reader });
        }

        private void verication_TraitmentComplete(DesignProgress.Traitment Source, Exception Error, ref bool ExceptionHandled)
        {
            if (Error == null)
            {
                // Vérifie le résultat de la vérification
                var result = (bool)((ProgressTraitment)Source).ContextReturnData;
                if (result)
                {
                    // Le fichier a déjà été exécuté, on pose la question pour savoir si il faut forcer l'exécution.
                    result = MessageBox.Show(this,
                                             LoadPack.StringFormat("Le fichier \"{0}\" a déjà été importé.\nVoulez-vous le retraiter?", new FileInfo((String)((object[])Source.ContextDatas)[2]).Name.ToUpper()),
                                             LoadPack.Translate("Tentative de réimportation"),
                                             MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.No;
                }
                if (!result)
                {
                    var reader = (DesignProgress.Traitment)((object[])Source.ContextDatas)[3];
                    reader.TraitmentComplete += Modele_TraitmentComplete;
                    reader.TraitmentProc += reader_TraitmentProc;
                    reader.BeginExecute(this, new[] { ((object[])Source.ContextDatas)[0], ((object[])Source.ContextDatas)[1], ((object[])Source.ContextDatas)[2] });
                }
            }
        }

        private void verification_TraitmentProc(DesignProgress.Traitment Source, ProgressStats Stats)
        {
            var oEClient = (IEClient)((object[])Source.ContextDatas)[0];
            var iExtracteur = (Extracteur)((object[])Source.ContextDatas)[1];
            if (iExtracteur.TypeImport == TImp.Modele)
            {
                ((ProgressTraitment)Source).ContextReturnData = false;
                return;
            }
            oEClient.SqlConnection = LienSGBDM.SGBDM.ListeConnexions.GetConnection(((ProgressTraitment)Source), -1);

            try
            {
                ((ProgressTraitment)Source).ContextReturnData = iExtracteur.ControleDuFichier(((ProgressTraitment)Source), (String)((object[])Source.ContextDatas)[2]);
            }
            finally
            {
                if (oEClient.SqlConnection != null)
                    LienSGBDM.SGBDM.ListeConnexions.Delock(oEClient.SqlConnection);
                oEClient.SqlConnection = null;
            }
        }

        private void Modele_TraitmentComplete(DesignProgress.Traitment Source, Exception Error, ref Boolean ExceptionHandled)
        {
            if (Error == null && ((object[])Source.ContextDatas)[1] is IModele)
                _ApresTraitement(Source);
            else
                if (Error == null && ((object[])Source.ContextDatas)[1] is IModeleNew)
                    _ApresTraitementIModeleNew(Source);
                else if (Error == null)
                    LienSGBDM.Journal.ViewJournal(((Extracteur)((object[])Source.ContextDatas)[1]).IExtracteur.GetULogInfo(), FindForm(),
                                                          false, false, true);
        }

        private void _ApresTraitement(DesignProgress.Traitment Source)
        {
            var oModele = (IModele)((object[])Source.ContextDatas)[1];

            if (oModele.OpenCategorie1)
            {
                oModele.OpenCategorie1 = false;
                var f = new Referencier.TableRef.RefCategorie1();
                ((Templates.ManagingParent)f).Filtre(oModele.No_Param_Referencier);
                f.Tag = Source;
                f.ApresParentReactive += _ApresParentReactive;
                f.ShowOwned(Source.GraphicsInvokeControl.FindForm());
            }
            else if (oModele.OpenCategorie2)
            {
                oModele.OpenCategorie2 = false;
                var f = new Referencier.TableRef.RefCategorie2();
                ((Templates.ManagingParent)f).Filtre(oModele.No_Param_Referencier);
                f.Tag = Source;
                f.ApresParentReactive += _ApresParentReactive;
                f.ShowOwned(Source.GraphicsInvokeControl.FindForm());
            }
            else if (oModele.OpenCategorie3)
            {
                oModele.OpenCategorie3 = false;
                var f = new Referencier.TableRef.RefCategorie3();
                ((Templates.ManagingParent)f).Filtre(oModele.No_Param_Referencier);
                f.Tag = Source;
                f.ApresParentReactive += _ApresParentReactive;
                f.ShowOwned(Source.GraphicsInvokeControl.FindForm());
            }
            else if (oModele.OpenCategorie4)
            {
                oModele.OpenCategorie4 = false;
                var f = new Referencier.TableRef.RefCategorie4();
                ((Templates.ManagingParent)f).Filtre(oModele.No_Param_Referencier);
                f.Tag = Source;
                f.ApresParentReactive += _ApresParentReactive;
                f.ShowOwned(Source.GraphicsInvokeControl.FindForm());
            }
            else if (oModele.OpenNiveau1)
            {
                oModele.OpenNiveau1 = false;
                var f = new Referencier.TableRef.RefNiveau1();
                ((Templates.ManagingParent)f).Filtre(oModele.No_Param_Referencier);
                f.Tag = Source;
                f.ApresParentReactive += _ApresParentReactive;
                f.ShowOwned(Source.GraphicsInvokeControl.FindForm());
            }
            else if (oModele.OpenNiveau2)
            {
                oModele.OpenNiveau2 = false;
                var f = new Referencier.TableRef.RefNiveau2();
                ((Templates.ManagingParent)f).Filtre(oModele.No_Param_Referencier);
                f.Tag = Source;
                f.ApresParentReactive += _ApresParentReactive;
                f.ShowOwned(Source.GraphicsInvokeControl.FindForm());
            }
            else if (oModele.OpenNiveau3)
            {
                oModele.OpenNiveau3 = false;
                var f = new Referencier.TableRef.RefNiveau3();
                ((Templates.ManagingParent)f).Filtre(oModele.No_Param_Referencier);
                f.Tag = Source;
                f.ApresParentReactive += _ApresParentReactive;
                f.ShowOwned(Source.GraphicsInvokeControl.FindForm());
            }
            else if (oModele.OpenNiveau4)
            {
                oModele.OpenNiveau4 = false;
                var f = new Referencier.TableRef.RefNiveau4();
                ((Templates.ManagingParent)f).Filtre(oModele.No_Param_Referencier);
                f.Tag = Source;
                f.ApresParentReactive += _ApresParentReactive;
                f.ShowOwned(Source.GraphicsInvokeControl.FindForm());
            }
            else if (oModele.OpenCollection)
            {
                oModele.OpenCollection = false;
                var f = new Referencier.TableRef.RefCollection();
                ((Templates.ManagingParent)f).Filtre(oModele.No_Param_Referencier);
                f.Tag = Source;
                f.ApresParentReactive += _ApresParentReactive;
                f.ShowOwned(Source.GraphicsInvokeControl.FindForm());
            }
            else if (oModele.OpenMagasin)
            {
                oModele.OpenMagasin = false;
                var f = new Referencier.TableRef.RefMagasin();
                ((Templates.ManagingParent)f).Filtre(oModele.No_Param_Referencier);
                f.Tag = Source;
                f.ApresParentReactive += _ApresParentReactive;
                f.ShowOwned(Source.GraphicsInvokeControl.FindForm());
            }
            else if (oModele.OpenMarque)
            {
                oModele.OpenMarque = false;
                var f = new Referencier.TableRef.RefMarque();
                ((Templates.ManagingParent)f).Filtre(oModele.No_Param_Referencier);
                f.Tag = Source;
                f.ApresParentReactive += _ApresParentReactive;
                f.ShowOwned(Source.GraphicsInvokeControl.FindForm());
            }
            else if (oModele.OpenSaison)
            {
                oModele.OpenSaison = false;
                var f = new Referencier.TableRef.RefSaison();
                ((Templates.ManagingParent)f).Filtre(oModele.No_Param_Referencier);
                f.Tag = Source;
                f.ApresParentReactive += _ApresParentReactive;
                f.ShowOwned(Source.GraphicsInvokeControl.FindForm());
            }
            else if (oModele.OpenSous_Famille)
            {
                oModele.OpenSous_Famille = false;
                var f = new Referencier.TableRef.RefRFS();
                ((Templates.ManagingParent)f).Filtre(oModele.No_Param_Referencier);
                f.Tag = Source;
                f.ApresParentReactive += _ApresParentReactive;
                f.ShowOwned(Source.GraphicsInvokeControl.FindForm());
            }
            else
            {
                var traitmentModele = new DesignProgress.Traitment();
                traitmentModele.TraitmentProc += TraitmentModele_TraitmentProc;
                traitmentModele.TraitmentComplete += TraitmentModele_TraitmentComplete;
                traitmentModele.BeginExecute(this, new object[] { oModele });
            }
        }
    }
}
