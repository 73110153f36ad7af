/*
 * Runs a file import in two background steps chained through completion events: a duplicate-file
 * check, then the import itself. _Importation builds an Extracteur from the form's current control
 * values and starts the check with a four-slot context array: client, extractor, file path and the
 * import Traitment. If the check says the file was already imported, the user decides whether to
 * run it again. When the import finishes, model extractors can open reference tables one at a time
 * before a final model step runs; any other extractor just shows its import journal.
 */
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
using Saison = Referencier.TableRef.RefSaison;
using Niveau1 = Referencier.TableRef.RefNiveau1;
using Niveau2 = Referencier.TableRef.RefNiveau2;
using Niveau3 = Referencier.TableRef.RefNiveau3;
using Niveau4 = Referencier.TableRef.RefNiveau4;
using mellaNia.Common;
using mellaNia.Importateur;
using IModele = mellaNia.Importateur.IModeleNew;
using mellaNia.Utilitaire;
using Extracteur = mellaNia.Utilitaire.Extracteur;
using IEClient = Referencier.Utilitaires.IEClient;

namespace Referencier.Importateur
{
    public partial class InterfaceImportation : VForm
    {
        private void _Importation(TImp TImp)
        {
            // A true result from _Verification cancels the import before any extractor or
            // background work is created.
            if (_Verification(TImp)) return;

            // This Traitment is only created here; it runs the import later, once the check
            // passes, and travels in context slot 3 until then.
            var reader = new DesignProgress.Traitment();
            // The client gets the same Traitment that will run the import, so both work against
            // one progress object.
            var oEClient = new IEClient(reader, null, nom);
            // Every setting is read from the form controls at this moment, so changes made after
            // the click do not reach the running import. Creer uses the import type, the user's
            // parameters and _OptionImp to produce the extractor.
            Extracteur extracteur = new ParamsExtracteur
            {
                No_Param_Referencier = avReferencier.Choix, No_Collection = avCollection.Choix, No_Marque = avMarque.Choix, No_Saison = avSaison.Choix,
                ForcerMonnaies = vCheckMonnaies.Checked, No_Monnaies = avRechMonnaies.Choix,
                ListMagasinModele = avMultiMagModele.GetListMags(), TempListe = vTempListe.Checked,
                No_MagasinCde = avMagasinCde.Choix, DateCde = avDateCde.Date, Coef_PaCde = vCoef_PaCde.Value, DateLivPre = avDateLivPre.Date, TypeCde = (RepCommon.TypeCde)avTypeCde.SelectedItem,
                No_MagasinRec = avMagasinRec.Choix, DateRec = avDateRec.Date, Coef_PaRec = vCoef_PaRec.Value, FraisRec = vFraisRec.Value,
                No_MagasinRecCde = avMagasinRecCde.Choix, DateRecCde = avDateRecCde.Date, Coef_PaRecCde = vCoef_PaRecCde.Value, FraisRecCde = vFraisRecCde.Value,
                ListMagasinPrix = avMultiMagPrix.GetListMags(), DatePrix = avDatePrix.Date,
                No_Sous_Famille = avRechSousFamille.Choix, No_Vendeur = avVendeur.Choix, SansModifStock = vSansModifStock.Checked,
                No_MagasinE = avMagasinE.Choix, No_MagasinR = avMagasinR.Choix, Coef_PaTra = vCoef_PaTra.Value, TypeUniversalMvt = (ralrifen_GestionStock.Metier.Mouvement.MetierMvt.TypeUniversalMvt)avTypeUniversalMvt.SelectedItem,
                No_Site = avRechFileSite.Choix,
                ListMagasinSolde = avMultiMagSolde.GetListMags(), DateDebS = avDateDebS.Date, DateFinS = avDateFinS.Date, Promo = vPromo.Checked, TypeMagasin = vMagasin.Checked, TypeInternet = vInternet.Checked, Code = vtextCode.Text,
                No_MagasinClient = avMagasinClient.Choix
            }.Creer(TImp, oEClient, Parametre.CurrentUser.Params, _OptionImp);
            // A null extractor is refused only for the inventory import, where it is reported as
            // an unavailable option; other import types carry on to the check unchanged.
            if (TImp == TImp.Inventaire && extracteur == null)
            {
                        MessageBox.Show(FindForm(),
                                        LoadPack.Translate("L'import d'inventaires est disponible sur option, si vous souhaitez utiliser ce module contactez votre revendeur."),
                                        LoadPack.Translate("Option indisponible"));
                        return;
            }

            // The check runs in its own Traitment, separate from the import one.
            var verification = new DesignProgress.Traitment();
            verification.TraitmentProc += verification_TraitmentProc;
            verification.TraitmentComplete += verication_TraitmentComplete;
            // The slot order is fixed: 0 client, 1 extractor, 2 file path, 3 import Traitment.
            // Both handlers below read these indexes directly.
            verification.BeginExecute(this, new object[] { oEClient, extracteur, avFichier1.Fichier, reader });
        }

        /// <summary>
        /// Runs after the duplicate check. When Error is set, nothing starts and ExceptionHandled
        /// is left unchanged.
        /// </summary>
        private void verication_TraitmentComplete(DesignProgress.Traitment Source, Exception Error, ref bool ExceptionHandled)
        {
            if (Error == null)
            {
                // Vérifie le résultat de la vérification
                var result = (bool)((ProgressTraitment)Source).ContextReturnData;
                // Here true means the file was imported before. Answering Yes sets result to false
                // so the import proceeds; answering No sets it to true and stops. A false check
                // result skips the question and imports directly.
                if (result)
                {
                    // Le fichier a déjà été exécuté, on pose la question pour savoir si il faut forcer l'exécution.
                    result = MessageBox.Show(this,
                                             LoadPack.StringFormat("Le fichier \"{0}\" a déjà été importé.\nVoulez-vous le retraiter?", new FileInfo((String)((object[])Source.ContextDatas)[2]).Name.ToUpper()),
                                             LoadPack.Translate("Tentative de réimportation"),
                                             MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.No;
                }
                // Reaching this point with result false means the import should run, either after
                // a first-time check or after the user chose to reprocess.
                if (!result)
                {
                    // The Traitment created in _Importation is picked up from slot 3, and the
                    // completion and work handlers are attached only now.
                    var reader = (DesignProgress.Traitment)((object[])Source.ContextDatas)[3];
                    reader.TraitmentComplete += Modele_TraitmentComplete;
                    reader.TraitmentProc += reader_TraitmentProc;
                    // Only the first three slots are passed on, so Modele_TraitmentComplete still
                    // finds the extractor at index 1.
                    reader.BeginExecute(this, new[] { ((object[])Source.ContextDatas)[0], ((object[])Source.ContextDatas)[1], ((object[])Source.ContextDatas)[2] });
                }
            }
        }

        /// <summary>
        /// Runs in the background and stores a bool in ContextReturnData for
        /// verication_TraitmentComplete to read.
        /// </summary>
        private void verification_TraitmentProc(DesignProgress.Traitment Source, ProgressStats Stats)
        {
            var oEClient = (IEClient)((object[])Source.ContextDatas)[0];
            var iExtracteur = (Extracteur)((object[])Source.ContextDatas)[1];
            // A model import skips the file check; false here lets it go straight to the import
            // without a duplicate prompt.
            if (iExtracteur.TypeImport == TImp.Modele)
            {
                ((ProgressTraitment)Source).ContextReturnData = false;
                return;
            }
            // The connection is set on the client only for the length of ControleDuFichier, which
            // receives the file path from slot 2.
            oEClient.SqlConnection = LienSGBDM.SGBDM.ListeConnexions.GetConnection(((ProgressTraitment)Source), -1);

            try
            {
                ((ProgressTraitment)Source).ContextReturnData = iExtracteur.ControleDuFichier(((ProgressTraitment)Source), (String)((object[])Source.ContextDatas)[2]);
            }
            finally
            {
                // The connection is released only if one was obtained. Clearing the field
                // afterwards keeps the client from holding a connection that has already been
                // handed back.
                if (oEClient.SqlConnection != null)
                    LienSGBDM.SGBDM.ListeConnexions.Delock(oEClient.SqlConnection);
                oEClient.SqlConnection = null;
            }
        }

        /// <summary>
        /// Errors from the import are not handled here; each branch runs only when Error is null.
        /// </summary>
        private void Modele_TraitmentComplete(DesignProgress.Traitment Source, Exception Error, ref Boolean ExceptionHandled)
        {
            // The extractor in slot 1 decides what follows. A model goes through the
            // reference-table steps; any extractor matching neither type has its log shown in the
            // journal viewer.
            if (Error == null && ((object[])Source.ContextDatas)[1] is IModele)
                _ApresTraitement(Source);
            else
                if (Error == null && ((object[])Source.ContextDatas)[1] is IModeleNew)
                    _ApresTraitementIModeleNew(Source);
                else if (Error == null)
                    LienSGBDM.Journal.ViewJournal(((Extracteur)((object[])Source.ContextDatas)[1]).IExtracteur.GetULogInfo(), FindForm(),
                                                          false, false, true);
        }

        /// <summary>
        /// Opens at most one reference table per call, taking the first flag that is set in the
        /// fixed order: categories 1 to 4, levels 1 to 4, collection, store, brand, season,
        /// sub-family. The model step below runs only once no flag is set.
        /// </summary>
        private void _ApresTraitement(DesignProgress.Traitment Source)
        {
            var oModele = (IModele)((object[])Source.ContextDatas)[1];

            if (oModele.OpenCategorie1)
            {
                // The flag is cleared before the form opens, so the next call on this model moves
                // past this table instead of opening it again.
                oModele.OpenCategorie1 = false;
                var f = new Referencier.TableRef.RefCategorie1();
                ((Templates.ManagingParent)f).Filtre(oModele.No_Param_Referencier);
                // The Traitment is kept in the form's Tag, so _ApresParentReactive can reach this
                // import's context and model.
                f.Tag = Source;
                f.ApresParentReactive += _ApresParentReactive;
                // The table is owned by the form holding the progress Traitment, filtered on the
                // model's referencer parameter.
                f.ShowOwned(Source.GraphicsInvokeControl.FindForm());
            }
            else if (oModele.OpenCategorie2)
            {
                // Cleared first for the same reason as the category 1 flag above.
                oModele.OpenCategorie2 = false;
                var f = new Referencier.TableRef.RefCategorie2();
                ((Templates.ManagingParent)f).Filtre(oModele.No_Param_Referencier);
                f.Tag = Source;
                f.ApresParentReactive += _ApresParentReactive;
                f.ShowOwned(Source.GraphicsInvokeControl.FindForm());
            }
            else if (oModele.OpenCategorie3)
            {
                // Same pattern: clear the flag, open, filter, tag and hook the form.
                oModele.OpenCategorie3 = false;
                var f = new Referencier.TableRef.RefCategorie3();
                ((Templates.ManagingParent)f).Filtre(oModele.No_Param_Referencier);
                f.Tag = Source;
                f.ApresParentReactive += _ApresParentReactive;
                f.ShowOwned(Source.GraphicsInvokeControl.FindForm());
            }
            else if (oModele.OpenCategorie4)
            {
                // Same one-table-per-call pattern as the categories above.
                oModele.OpenCategorie4 = false;
                var f = new Referencier.TableRef.RefCategorie4();
                ((Templates.ManagingParent)f).Filtre(oModele.No_Param_Referencier);
                f.Tag = Source;
                f.ApresParentReactive += _ApresParentReactive;
                f.ShowOwned(Source.GraphicsInvokeControl.FindForm());
            }
            else if (oModele.OpenNiveau1)
            {
                // The level flags are checked only after every category flag is clear.
                oModele.OpenNiveau1 = false;
                var f = new Referencier.TableRef.RefNiveau1();
                ((Templates.ManagingParent)f).Filtre(oModele.No_Param_Referencier);
                f.Tag = Source;
                f.ApresParentReactive += _ApresParentReactive;
                f.ShowOwned(Source.GraphicsInvokeControl.FindForm());
            }
            else if (oModele.OpenNiveau2)
            {
                // Same clear-then-open pattern as level 1.
                oModele.OpenNiveau2 = false;
                var f = new Referencier.TableRef.RefNiveau2();
                ((Templates.ManagingParent)f).Filtre(oModele.No_Param_Referencier);
                f.Tag = Source;
                f.ApresParentReactive += _ApresParentReactive;
                f.ShowOwned(Source.GraphicsInvokeControl.FindForm());
            }
            else if (oModele.OpenNiveau3)
            {
                // Same clear-then-open pattern as level 1.
                oModele.OpenNiveau3 = false;
                var f = new Referencier.TableRef.RefNiveau3();
                ((Templates.ManagingParent)f).Filtre(oModele.No_Param_Referencier);
                f.Tag = Source;
                f.ApresParentReactive += _ApresParentReactive;
                f.ShowOwned(Source.GraphicsInvokeControl.FindForm());
            }
            else if (oModele.OpenNiveau4)
            {
                // Same clear-then-open pattern as level 1.
                oModele.OpenNiveau4 = false;
                var f = new Referencier.TableRef.RefNiveau4();
                ((Templates.ManagingParent)f).Filtre(oModele.No_Param_Referencier);
                f.Tag = Source;
                f.ApresParentReactive += _ApresParentReactive;
                f.ShowOwned(Source.GraphicsInvokeControl.FindForm());
            }
            else if (oModele.OpenCollection)
            {
                // Collection, store, brand, season and sub-family follow the levels in this order.
                oModele.OpenCollection = false;
                var f = new Referencier.TableRef.RefCollection();
                ((Templates.ManagingParent)f).Filtre(oModele.No_Param_Referencier);
                f.Tag = Source;
                f.ApresParentReactive += _ApresParentReactive;
                f.ShowOwned(Source.GraphicsInvokeControl.FindForm());
            }
            else if (oModele.OpenMagasin)
            {
                // Same pattern as collection.
                oModele.OpenMagasin = false;
                var f = new Referencier.TableRef.RefMagasin();
                ((Templates.ManagingParent)f).Filtre(oModele.No_Param_Referencier);
                f.Tag = Source;
                f.ApresParentReactive += _ApresParentReactive;
                f.ShowOwned(Source.GraphicsInvokeControl.FindForm());
            }
            else if (oModele.OpenMarque)
            {
                // Same pattern as collection.
                oModele.OpenMarque = false;
                var f = new Referencier.TableRef.RefMarque();
                ((Templates.ManagingParent)f).Filtre(oModele.No_Param_Referencier);
                f.Tag = Source;
                f.ApresParentReactive += _ApresParentReactive;
                f.ShowOwned(Source.GraphicsInvokeControl.FindForm());
            }
            else if (oModele.OpenSaison)
            {
                // Same pattern as collection.
                oModele.OpenSaison = false;
                var f = new Referencier.TableRef.RefSaison();
                ((Templates.ManagingParent)f).Filtre(oModele.No_Param_Referencier);
                f.Tag = Source;
                f.ApresParentReactive += _ApresParentReactive;
                f.ShowOwned(Source.GraphicsInvokeControl.FindForm());
            }
            else if (oModele.OpenSous_Famille)
            {
                // Sub-family is the last flag; it opens the RefRFS table.
                oModele.OpenSous_Famille = false;
                var f = new Referencier.TableRef.RefRFS();
                ((Templates.ManagingParent)f).Filtre(oModele.No_Param_Referencier);
                f.Tag = Source;
                f.ApresParentReactive += _ApresParentReactive;
                f.ShowOwned(Source.GraphicsInvokeControl.FindForm());
            }
            else
            {
                // Reached only when every Open flag is false. The model then runs in a new
                // Traitment whose context holds just the model.
                var traitmentModele = new DesignProgress.Traitment();
                traitmentModele.TraitmentProc += TraitmentModele_TraitmentProc;
                traitmentModele.TraitmentComplete += TraitmentModele_TraitmentComplete;
                traitmentModele.BeginExecute(this, new object[] { oModele });
            }
        }
    }
}
