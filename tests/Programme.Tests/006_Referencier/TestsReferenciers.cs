/*
 * Drives import profiles and code mapping through the screens' own code. ParamReferencier forms
 * are created, filled, saved and reopened, and the field filters are edited in FiltreChamp. A
 * profile is exported from ListeReferencier and imported again through the file dialog handler. A
 * brand code is mapped with SaisieRef inside RefMarque and then deleted. Invalid profiles and a
 * foreign XML file are refused. Champ and Appeler come from TestsMailing and reach private
 * controls and handlers by name. Sql seeds or reads rows on its own connection.
 */
using System;
using System.ComponentModel;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AvTextBox;
using Browse;
using DesignProgress;
using LienSGBDM.UIs;
using mellaNia.Common;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Referencier.Parametrages;
using Referencier.TableRef;
using VegaControl;
using static Programme.Tests.Mailing.TestsMailing;

namespace Programme.Tests.Referencier
{
    /// <summary>
    /// Profils d'importation (ListeReferencier, ParamReferencier, FiltreChamp) et mappage des codes (RefMarque, SaisieRef),
    /// menés par le code des écrans
    /// </summary>
    [TestClass]
    public class TestsReferenciers
    {
        /// <summary>
        /// Opens a new connection for each call and returns the first column of the first row. The
        /// tests add RETURNING to their inserts so this value is the generated key.
        /// </summary>
        private static object Sql(string Requete)
        {
            using (DbConnection c = global::Programme.Programme.NouvelleConnexion())
            using (DbCommand cmd = c.CreateCommand())
            {
                cmd.CommandText = Requete;
                return cmd.ExecuteScalar();
            }
        }

        /// <summary>Fiche d'un référencier ouverte comme la liste l'ouvre (Reference null : création)</summary>
        private static ParamReferencier Fiche(string Reference, string Libelle = null, long? Fournisseur = null)
        {
            ParamReferencier f = new ParamReferencier();
            new FenetreRecord(f);
            f.Ouvrir(Reference, null);
            if (Libelle != null)
                Champ<TextBox>(f, "vTextLibelle").Text = Libelle;
            if (Fournisseur != null)
                Champ<AvRechFile>(f, "avFournisseur").NextGenChoix = Fournisseur;
            // The import type is always set to Commande after the optional fields, so created and
            // reopened forms show the Commande grids; the photo test switches to Modele
            // afterwards.
            Champ<AvComboBoxEnum>(f, "avTypeImport").SelectedItem = TImp.Commande;
            return f;
        }

        private static InfoImportation Commande(ParamReferencier f)
        {
            // Reads the Commande settings out of the form's private _OptionImp, which is what
            // Enregistrer saves and Ouvrir reloads.
            return Champ<OptionImp>(f, "_OptionImp")[TImp.Commande];
        }

        [TestMethod]
        public void Referencier_CreeModifieRelitExporteEtReimporte()
        {
            // Each test inserts its own supplier and takes its generated key, so the profiles
            // never share a supplier row.
            long fournisseur = Convert.ToInt64(Sql("INSERT INTO fournisseur (nom) VALUES ('Tissages essai') RETURNING no_fournisseur"));
            ParamReferencier f = Fiche(null, "Profil essai", fournisseur);
            // grilles des champs et des options du type choisi : ce sont les objets du profil
            InfoChamp ean = Champ<global::Referencier.Objects.BInfoChamp>(f, "vBChamps").Liste.Find(c => c.TypeChamp == ChampDImportation.Ean);
            // This InfoChamp is the profile's own object, so setting the column here changes the
            // profile with no further copy.
            ean.Colonne = 3;
            Champ<global::Referencier.Objects.BInfoParam>(f, "vBOption").Liste.Find(p => p.OptionImportion == OptionImportion.TagCle).Donnee = TBool.True;
            // filtres du champ
            using (FiltreChamp filtre = new FiltreChamp())
            {
                // The filter window is loaded with the same EAN field; vOk_Click writes the
                // checkbox and both grids back into it.
                filtre.LoadData(ean);
                Champ<CheckBox>(filtre, "vFiltre").Checked = true;
                var conversions = Champ<global::Referencier.Objects.BFiltres>(filtre, "bFilter").Liste;
                // A conversion from the raw value "A-12" to "12" and a removal of "-X"; after the
                // reload both come back in lower case.
                conversions[0].ChampBrut = "A-12";
                conversions[0].ChampFiltrer = "12";
                Champ<global::Referencier.Objects.BSuppFiltre>(filtre, "bFiltreSupp").Liste[0].Filtre = "-X";
                // An empty extra row is added to the removal grid before validation; the reload
                // checks only read the first removal.
                Champ<global::Referencier.Objects.BSuppFiltre>(filtre, "bFiltreSupp").Items.Add(new Listes.BListViewItem(new object[] { "", null }));
                Appeler(filtre, "vOk_Click", null, EventArgs.Empty);
            }
            Assert.IsTrue(f.Enregistrer());
            // After saving, the new profile's key is read from the private business object, and
            // the form is reopened by that key.
            string no = Champ<ralrifen_GestionStock.Metier.Import.MetierReferencier>(f, "_MetierReferencier").NoParamReferencier.ToString();

            ParamReferencier relu = Fiche(no);
            Assert.AreEqual("Profil essai", Champ<TextBox>(relu, "vTextLibelle").Text);
            Assert.AreEqual(fournisseur, Champ<AvRechFile>(relu, "avFournisseur").NextGenChoix);
            InfoChamp eanRelu = Commande(relu)[ChampDImportation.Ean];
            Assert.AreEqual(3, eanRelu.Colonne);
            Assert.IsTrue(eanRelu.Filtre);
            // The lookup uses "a-12" because the raw value was lower-cased when it was stored.
            Assert.AreEqual("12", eanRelu.InfoFiltres.Find(i => i.ChampBrut == "a-12").ChampFiltrer);
            Assert.AreEqual("-x", eanRelu.Supprimers[0].Filtre);
            Assert.AreEqual(TBool.True, Commande(relu)[OptionImportion.TagCle].TBool);

            // exportation depuis la liste, réimportation dans une fiche neuve
            string fichier = Path.Combine(Path.GetTempPath(), "referencier_essai.Xml");
            using (ListeReferencier liste = new ListeReferencier())
            {
                liste.Show();
                BrowseSQL browse = Champ<BrowseSQL>(liste, "browse");
                // The list keeps each row's key in the cell just past the last column, and the row
                // holding the new key is selected.
                browse.Selected = browse.Items.FindIndex(i => Convert.ToString(i.data[browse.Columns.Count].donnee) == no);
                Traitment t = new Traitment();
                // ContextDatas carries the target file. The processing handler is called directly
                // with this Traitment, not through a progress window.
                t.ContextDatas = new object[] { fichier };
                Appeler(liste, "traitement_TraitmentProc", t, t.Stats);
            }
            ParamReferencier importe = Fiche(null);
            Champ<OpenFileDialog>(importe, "openFileDialog1").FileName = fichier;
            // The dialog's FileName is set first, then its FileOk handler is called, so a blank
            // new form imports the exported file.
            Appeler(importe, "openFileDialog1_FileOk", null, new CancelEventArgs());
            Assert.AreEqual(3, Commande(importe)[ChampDImportation.Ean].Colonne);
            Assert.AreEqual("12", Commande(importe)[ChampDImportation.Ean].InfoFiltres[0].ChampFiltrer);
        }

        [TestMethod]
        public void Referencier_SansLibelleOuSansFournisseur_EstRefuse()
        {
            long fournisseur = Convert.ToInt64(Sql("INSERT INTO fournisseur (nom) VALUES ('Filature essai') RETURNING no_fournisseur"));
            // An empty label, no supplier and a supplier key that does not exist must each make
            // Enregistrer return false.
            Assert.IsFalse(Fiche(null, "", fournisseur).Enregistrer(), "libellé vide");
            Assert.IsFalse(Fiche(null, "Sans fournisseur").Enregistrer(), "fournisseur absent");
            Assert.IsFalse(Fiche(null, "Fournisseur inconnu", -5).Enregistrer(), "fournisseur inexistant");
            // None of the three refused labels may have reached the param_referencier table.
            Assert.AreEqual(0L, Convert.ToInt64(Sql("SELECT count(*) FROM param_referencier WHERE libelle IN ('', 'Sans fournisseur', 'Fournisseur inconnu')")));
        }

        [TestMethod]
        public void Mappage_CodeDuFournisseurMappeEtDemappe()
        {
            // The profile and the brand are inserted straight into the database; only the mapping
            // goes through the screens.
            long referencier = Convert.ToInt64(Sql("INSERT INTO param_referencier (libelle) VALUES ('Profil mappage') RETURNING no_param_referencier"));
            long marque = Convert.ToInt64(Sql("INSERT INTO marque (nom) VALUES ('Marque essai') RETURNING no_marque"));
            using (RefMarque ecran = new RefMarque())
            {
                // The mapping list is filtered to this profile before it is shown.
                ecran.Filtre(referencier.ToString());
                ecran.Show();
                BrowseSQL browse = Champ<BrowseSQL>(ecran, "browse");
                // SaisieRef is opened in creation mode with the screen's private _DataRef as
                // context. The SQL check below confirms the new code is stored under the filtered
                // profile.
                DataRef contexte = Champ<DataRef>(ecran, "_DataRef");
                SaisieRef fiche = new SaisieRef();
                new FenetreRecord(fiche);
                fiche.Ouvrir(null, contexte);
                Champ<TextBox>(fiche, "vCode").Text = "MB01";
                Champ<AvRechFile>(fiche, "avRef").NextGenChoix = marque;
                Assert.IsTrue(fiche.Enregistrer());
                browse.Rafraichir();
                Assert.AreEqual(1, browse.Items.Count);
                Assert.AreEqual("MB01", Convert.ToString(browse.Items[0].data[2].donnee));
                Assert.AreEqual(marque, Convert.ToInt64(Sql("SELECT no_marque FROM ref_marque WHERE code_marque = 'MB01' AND no_param_referencier = " + referencier)));

                // Deletion takes the key held in the cell just past the last column, and the
                // refreshed list must then be empty.
                browse.Effacer(new object[] { browse.Items[0].data[browse.Columns.Count].donnee });
                browse.Rafraichir();
                Assert.AreEqual(0, browse.Items.Count);
            }
        }

        [TestMethod]
        public void Referencier_OptionTexte_SaisieDansLaGrilleGardeeEtRelue()
        {
            long fournisseur = Convert.ToInt64(Sql("INSERT INTO fournisseur (nom) VALUES ('Photos essai') RETURNING no_fournisseur"));
            ParamReferencier f = Fiche(null, "Profil photos", fournisseur);
            Champ<AvComboBoxEnum>(f, "avTypeImport").SelectedItem = TImp.Modele;
            // la cellule « Valeurs » de l'option saisie comme un double-clic la saisit, puis validée
            Listes.BListView options = Champ<global::Referencier.Objects.BInfoParam>(f, "vBOption");
            DataGridView grille = Champ<DataGridView>(options, "Grille");
            // The option row is found through its Tag. The BListViewItem there holds an object[]
            // in data[1], and the InfoParam is its first element.
            DataGridViewRow ligne = grille.Rows.Cast<DataGridViewRow>().First(r => ((InfoParam)((object[])((Listes.BListViewItem)r.Tag).data[1].Donnee)[0]).OptionImportion == OptionImportion.CheminPhotos);
            int colonne = grille.Columns.Cast<DataGridViewColumn>().First(c => c.HeaderText == "Valeurs").Index;
            // Saisir opens the cell editor the way a double-click does, the editor text is set,
            // and ValiderSaisie commits it to the option.
            Appeler(options, "Saisir", ligne.Index, colonne);
            Champ<Listes.EditBoxSaisie>(options, "_Saisie").Edit.Text = "/srv/photos";
            Appeler(options, "ValiderSaisie");
            Assert.IsTrue(f.Enregistrer());
            string no = Champ<ralrifen_GestionStock.Metier.Import.MetierReferencier>(f, "_MetierReferencier").NoParamReferencier.ToString();
            // The profile is reopened by its key, and the path is read back from the Modele
            // options.
            Assert.AreEqual("/srv/photos", Champ<OptionImp>(Fiche(no), "_OptionImp")[TImp.Modele][OptionImportion.CheminPhotos].Donnee);
        }

        [TestMethod]
        public void Referencier_ImportationDUnAutreXML_ErreurAfficheeParLeProgramme_ProfilInchange()
        {
            ParamReferencier f = Fiche(null);
            string fichier = Path.Combine(Path.GetTempPath(), "autre_essai.xml");
            // A well-formed XML file with another root element, which the profile import cannot
            // read.
            File.WriteAllText(fichier, "<?xml version=\"1.0\"?>\n<Autre/>\n");
            Champ<OpenFileDialog>(f, "openFileDialog1").FileName = fichier;
            // The options object is kept so that, after the failure, the test can check the form
            // still holds the same instance.
            OptionImp avant = Champ<OptionImp>(f, "_OptionImp");
            // l'erreur du bouton, rendue à la boucle des messages comme elle le fait, avec le gestionnaire du programme
            Exception erreur = null;
            // The handler is called by reflection, so its exception arrives wrapped in
            // TargetInvocationException and the inner exception is kept.
            try { Appeler(f, "openFileDialog1_FileOk", null, new CancelEventArgs()); }
            catch (TargetInvocationException e) { erreur = e.InnerException; }
            global::Programme.Programme.PreparerEcrans();
            try
            {
                // The kept exception is raised through Application.OnThreadException, and Boite
                // captures the message box text shown by the program's handler.
                StringAssert.Contains(Boite(() => Application.OnThreadException(erreur)), "There is an error in XML document");
            }
            finally
            {
                // ErreurEcran is detached from ThreadException in finally, so the handler does not
                // stay attached for later tests.
                Application.ThreadException -= global::Programme.Programme.ErreurEcran;
            }
            // The failed import did not replace the form's options object.
            Assert.AreSame(avant, Champ<OptionImp>(f, "_OptionImp"));
        }

        [TestMethod]
        public void FenetreImportation_FraisEtCoefficient_SansPlafondAuxDecimalesDeLaColonne()
        {
            using (global::Referencier.Importateur.InterfaceImportation f = new global::Referencier.Importateur.InterfaceImportation())
            {
                f.Show();
                SchemaNumericUpDown frais = Champ<SchemaNumericUpDown>(f, "vFraisRec"), coef = Champ<SchemaNumericUpDown>(f, "vCoef_PaRec");
                ((TabControl)frais.Parent.Parent).SelectedTab = (TabPage)frais.Parent;
                Application.DoEvents();
                frais.Value = 250.50m;
                coef.Value = 2.09m;
                // The expected text is formatted with the current culture, so the decimal
                // separator matches. The fee shows two decimals, and the coefficient 2.09 shows as
                // three decimals.
                Assert.AreEqual(250.50m.ToString("F2"), frais.Text);
                Assert.AreEqual(2.090m.ToString("F3"), coef.Text);
            }
        }
    }
}
