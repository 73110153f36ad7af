/*
 * Exercises the mailing screens through their private controls. Reflection helpers read fields and
 * call methods on forms, a timer answers message boxes, and SQL inserts set up members and
 * mailings in the test database. Each test raises the replicator's current rights to the full
 * mailing set, restores them afterwards and disposes every form left open. The SMS tests take a
 * baseline through MetierFiltreMailing before adding rows, so members already in the database do
 * not skew counts. The confirmation test sets the SMS platform's credit over HTTP to put the send
 * dialog in each state.
 */
using System;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Windows.Forms;
using IOLicence;
using LienSGBDM;
using Mailing;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using piu_GestionStock.Metier.Client;
using piu_Systeme.Utilitaire;
using Vega.PolarisMailing;

namespace Programme.Tests.Mailing
{
    /// <summary>
    /// 001 Mailing : liste des mailings (M1), saisie et envoi des SMS (M2), confirmation d'envoi sur la plateforme SMS (M3),
    /// bons de remise (M5) ; la plateforme est le remplaçant démarré par test.sh
    /// </summary>
    [TestClass]
    public class TestsMailing
    {
        /// <summary>
        /// Mailing, mail-merge, SMS and multiple-republish rights combined; a test that needs a
        /// refusal swaps in a smaller set and then restores this one.
        /// </summary>
        private static readonly CSTRights TousDroits = CSTRights.Clients.Mailing | CSTRights.Clients.Publipostage | CSTRights.Clients.SMS | CSTRights.CST_R_REPUBLIERDOCUMENTSMULTIPLE;
        private CSTRights _Droits;

        [TestInitialize]
        public void Droits()
        {
            // CurrentRights is static and shared by every test, so the previous value is saved for
            // Fermer to restore.
            _Droits = SGBDM.Replicateur.CurrentRights;
            SGBDM.Replicateur.CurrentRights = TousDroits;
        }

        [TestCleanup]
        public void Fermer()
        {
            SGBDM.Replicateur.CurrentRights = _Droits;
            // Copied to a list first because disposing changes OpenForms; reversed so a fiche
            // opened from the list is disposed before the list that opened it.
            foreach (Form f in Application.OpenForms.Cast<Form>().Reverse().ToList())
                f.Dispose();
        }

        #region Aides

        /// <summary>
        /// Champ privé d'un écran, cherché aussi dans ses classes de base
        /// </summary>
        internal static T Champ<T>(object Objet, string Nom)
        {
            // Walks up the hierarchy because GetField does not return private fields declared on
            // base classes. The first match wins, so a derived-class field hides a same-named one
            // higher up. MissingFieldException is thrown when no level has the field; a wrong T
            // gives InvalidCastException.
            for (Type t = Objet.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(Nom, BindingFlags.NonPublic | BindingFlags.Instance);
                if (f != null)
                    return (T)f.GetValue(Objet);
            }
            throw new MissingFieldException(Objet.GetType().Name, Nom);
        }

        /// <summary>
        /// Appelle une méthode privée d'un écran, cherchée aussi dans ses classes de base
        /// </summary>
        internal static void Appeler(object Objet, string Methode, params object[] Args)
        {
            for (Type t = Objet.GetType(); t != null; t = t.BaseType)
            {
                // DeclaredOnly restricts each lookup to one level, so the nearest declaration is
                // used. Several same-named methods on one level make GetMethod throw
                // AmbiguousMatchException.
                MethodInfo m = t.GetMethod(Methode, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                if (m != null)
                {
                    // Exceptions thrown by the invoked method arrive wrapped in
                    // TargetInvocationException.
                    m.Invoke(Objet, Args);
                    return;
                }
            }
            throw new MissingMethodException(Objet.GetType().Name, Methode);
        }

        /// <summary>
        /// Exécute Action et répond Reponse à la première boîte de message qu'elle ouvre ; rend son texte (null : aucune)
        /// </summary>
        internal static string Boite(Action Action, DialogResult Reponse = DialogResult.OK)
        {
            // A modal box blocks Action in a nested message loop that still dispatches this
            // WinForms timer's ticks, which lets the lambda find and close the box. The timer
            // stops on the first box, so a later box waits for a user. texte stays null when no
            // box appears.
            string texte = null;
            Timer t = new Timer { Interval = 50 };
            t.Tick += (s, e) =>
            {
                Form b = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name.Contains("MessageBox"));
                if (b == null)
                    return;
                t.Stop();
                // msgbox_text is a private field of the box form, read through Champ.
                texte = Champ<string>(b, "msgbox_text");
                // Setting DialogResult on a modal form closes it, and the blocked call returns
                // that result.
                b.DialogResult = Reponse;
            };
            t.Start();
            Action();
            t.Stop();
            return texte;
        }

        private static void Attendre(Func<bool> Condition)
        {
            // Polls up to 200 times at 50 ms, about ten seconds, pumping messages so UI events and
            // timers run; the final assertion fails if the condition never held.
            for (int i = 0; i < 200 && !Condition(); i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(50);
            }
            Assert.IsTrue(Condition());
        }

        private static object Sql(string Requete)
        {
            // Opens a new connection for each query; ExecuteScalar returns the first column of the
            // first row, or null for statements such as inserts that return none.
            using (var c = global::Programme.Programme.NouvelleConnexion())
            using (var cmd = c.CreateCommand())
            {
                cmd.CommandText = Requete;
                return cmd.ExecuteScalar();
            }
        }

        /// <summary>
        /// Fixe le crédit de la plateforme (un achat, que seul un test fait)
        /// </summary>
        private static void Credit(decimal Points)
        {
            using (WebClient w = new WebClient())
            {
                w.Headers[HttpRequestHeader.ContentType] = "application/json";
                // The address comes from SendSMS's own page lookup, so the credit is set on the
                // same platform the screens talk to.
                w.UploadString(new SendSMS().GetAdressePage("credit"), "PUT", "{\"credit\":" + Points + "}");
            }
        }

        /// <summary>
        /// Ouvre la liste des mailings comme le menu, puis la fiche de Mailing ; rend sa saisie des SMS
        /// </summary>
        private static SaisieSMS Fiche(MetierMailing Mailing, out Form Fiche)
        {
            // Opening through the list form follows the menu path; the fiche is handed back
            // through out so tests can reach its other tabs.
            ListePublipostage liste = new ListePublipostage();
            liste.Show();
            Fiche = liste.Ouvrir(Mailing);
            Application.DoEvents();
            // Expects the SMS entry control to be the first control of the first tab of the first
            // TabControl; a layout change makes this cast fail.
            return (SaisieSMS)Fiche.Controls.Cast<Control>().OfType<TabControl>().First().TabPages[0].Controls[0];
        }

        #endregion

        [TestMethod]
        public void M1_ListeEtOuvreUnMailing()
        {
            string libelle = "Soldes " + Guid.NewGuid().ToString("N");
            // The GUID keeps the libelle unique, so Single below finds exactly one list row.
            Sql($"insert into mailing (libelle, sms_message) values ('{libelle}', 'Soldes -50% ce samedi')");
            ListePublipostage liste = new ListePublipostage();
            liste.Show();
            Application.DoEvents();
            // The second column of the list holds the libelle.
            ListViewItem ligne = Champ<ListView>(liste, "_Liste").Items.Cast<ListViewItem>().Single(i => i.SubItems[1].Text == libelle);
            Form fiche = liste.Ouvrir((MetierMailing)ligne.Tag);
            Application.DoEvents();
            SaisieSMS saisie = fiche.Controls.OfType<TabControl>().First().TabPages[0].Controls.OfType<SaisieSMS>().Single();
            Assert.AreEqual("Soldes -50% ce samedi", saisie.SmsMessage);
        }

        [TestMethod]
        public void M2_PointsEtBalise()
        {
            SaisieSMS saisie = Fiche(new MetierMailing(), out Form fiche);
            TextBox texte = Champ<TextBox>(saisie, "vTextBoxSMS");
            // The screen counts 160 characters per SMS including the STOP mention, which these two
            // counts show adds 11 characters. So 149 gives 160 and one SMS, and 150 gives 161 and
            // two.
            texte.Text = new string('a', 149);
            Assert.AreEqual("1 sms minimum", Champ<Label>(saisie, "vLabelNbMsg").Text);
            texte.Text = new string('a', 150);
            Assert.AreEqual("2 sms minimum", Champ<Label>(saisie, "vLabelNbMsg").Text, "la mention STOP compte");
            ComboBox balises = Champ<ComboBox>(saisie, "vComboBoxBalise");
            texte.Text = "Bonjour ";
            texte.SelectionStart = texte.Text.Length;
            // Choosing a tag inserts its placeholder at the caret, which is why SelectionStart is
            // moved to the end first.
            balises.SelectedItem = balises.Items.Cast<vSaisieSMS.ComboChampExportItem>().Single(i => i.Champ == MetierMailing.ChampSMS.Prenom);
            Assert.AreEqual("Bonjour #Prenom#", saisie.SmsMessage);
        }

        [TestMethod]
        public void M2_EnvoyerRefuse()
        {
            SaisieSMS saisie = Fiche(new MetierMailing(), out Form fiche);
            Button envoyer = Champ<Button>(saisie, "vExportation");
            saisie.SmsMessage = "Bonjour à tous";
            // Only the SMS right is dropped, so the first refusal concerns permission. With all
            // rights restored, the next click reaches the length check, which rejects the
            // 7-character "Bonjour" with a message citing 8 characters.
            SGBDM.Replicateur.CurrentRights = CSTRights.Clients.Mailing | CSTRights.Clients.Publipostage;
            StringAssert.Contains(Boite(envoyer.PerformClick), "pas le droit de poster des SMS");
            SGBDM.Replicateur.CurrentRights = TousDroits;
            saisie.SmsMessage = "Bonjour";
            StringAssert.Contains(Boite(envoyer.PerformClick), "8 caractères");
            // Neither refused click may open the send confirmation dialog.
            Assert.IsFalse(Application.OpenForms.OfType<DemandeEnvoie>().Any());
        }

        [TestMethod]
        public void M2_EnvoyerCreeLeTravail()
        {
            // Placeholders expand per member: "Bonjour Léa Martin, -20% ce week-end" is 36
            // characters, plus 113 gives 149; Paul Durand is one longer, giving 150.
            string texte = "Bonjour #Prenom# #Nom#, -20% ce week-end" + new string('!', 113);
            SendSMS.Travail avant;
            using (ContexteFrontEnd c = new ContexteFrontEnd(null))
                avant = new MetierFiltreMailing(new MetierMailing()).SetEnvoiPublicPostage(c, texte);
            // Of five members only the first two should count. One number starts with non-digit
            // characters, one member is quarantined and one has no number.
            Sql("insert into membre (nom, prenom, tel1, quarantaine) values ('Martin', 'Léa', '0611223344', 0), ('Durand', 'Paul', '0655667788', 0), "
                + "('Petit', 'Zoé', '?!0600000000', 0), ('Roux', 'Marc', '0699999999', 1), ('Blanc', 'Eve', '', 0)");
            SaisieSMS saisie = Fiche(new MetierMailing { Libelle = "Week-end" }, out Form fiche);
            saisie.SmsMessage = texte;
            // Sending opens DemandeEnvoie without any message box; its private job is read to
            // check what was computed.
            Assert.IsNull(Boite(Champ<Button>(saisie, "vExportation").PerformClick));
            SendSMS.Travail travail = Champ<SendSMS.Travail>(Application.OpenForms.OfType<DemandeEnvoie>().Single(), "_Travail");
            Assert.AreEqual(avant.Nb_Membre + 2, travail.Nb_Membre);
            // avec la mention STOP : 160 caractères pour Léa Martin (1 SMS), 161 pour Paul Durand (2 SMS)
            Assert.AreEqual(avant.credit_sms_prevu + 3, travail.credit_sms_prevu);
            // The job starts as a draft; confirming it is tested separately.
            Assert.AreEqual(CampaignStates.Draft, travail.statut);
            // Also checks that the text was saved on the mailing row; the descending order picks
            // the newest of any Week-end rows left by earlier runs.
            Assert.AreEqual(texte, Sql("select sms_message from mailing where libelle = 'Week-end' order by no_mailing desc limit 1"));
        }

        [TestMethod]
        public void M3_ConfirmationEnvoi()
        {
            Sql("insert into membre (nom, prenom, tel1) values ('Morel', 'Jean', '0612121212')");
            SendSMS.Travail travail;
            using (ContexteFrontEnd c = new ContexteFrontEnd(null))
                travail = new MetierFiltreMailing(new MetierMailing()).SetEnvoiPublicPostage(c, "Nouvelle collection en boutique");
            // Each call opens a fresh dialog for the same job and fills the confirmation box with
            // the expected credit, which the dialog compares against the job.
            Func<DemandeEnvoie> demande = () =>
            {
                DemandeEnvoie d = new DemandeEnvoie(travail, new SendSMS());
                d.Show();
                Application.DoEvents();
                Champ<TextBox>(d, "vTextBox1").Text = travail.credit_sms_prevu.ToString();
                return d;
            };
            // With zero credit, a matching count fails on credit rather than on the number.
            Credit(0);
            DemandeEnvoie f = demande();
            Button valider = Champ<Button>(f, "vButtonTemplate2");
            Champ<TextBox>(f, "vTextBox1").Text = (travail.credit_sms_prevu + 1).ToString();
            // A count one above the job's is refused before credit is checked.
            StringAssert.Contains(Boite(valider.PerformClick), "ne correspond pas à l'envoi");
            Champ<TextBox>(f, "vTextBox1").Text = travail.credit_sms_prevu.ToString();
            StringAssert.Contains(Boite(valider.PerformClick), "pas assez de crédit");
            f.Dispose();

            // crédit baissé sur la plateforme après l'ouverture : son refus est affiché
            Credit(travail.credit_sms_prevu);
            // Credit is enough when the dialog opens and is removed before the click, so the
            // refusal must come from the platform at validation. The wait inside the action lets
            // Boite's timer answer meanwhile.
            f = demande();
            Credit(0);
            StringAssert.Contains(Boite(() => { Champ<Button>(f, "vButtonTemplate2").PerformClick(); Attendre(() => f.IsDisposed); }), "crédit insuffisant");

            Credit(travail.credit_sms_prevu);
            f = demande();
            // With enough credit, validation shows no box, and the job read back from the platform
            // is planned.
            Assert.IsNull(Boite(Champ<Button>(f, "vButtonTemplate2").PerformClick));
            Attendre(() => f.IsDisposed);
            travail = new SendSMS().GetTravail(travail.id_travail);
            Assert.AreEqual(CampaignStates.Planned, travail.statut);

            f = demande();
            // This button asks before cancelling; Yes is answered, and the platform then reports
            // the job as cancelled.
            StringAssert.Contains(Boite(Champ<Button>(f, "vButtonTemplate3").PerformClick, DialogResult.Yes), "annuler ce travail");
            Attendre(() => f.IsDisposed);
            Assert.AreEqual(CampaignStates.Cancelled, new SendSMS().GetTravail(travail.id_travail).statut);
        }

        [TestMethod]
        public void M5_BonsLusEtEnregistres()
        {
            MetierMailing m = new MetierMailing
            {
                Libelle = "Bons",
                Bons = new MetierMailing.InfoBon { GenerationBon = true, Type = MetierMailing.TypeDeBon.PourCent100, Montant = 15, NoMonnaies = 1, NJour = 30, Seuil = 50 }
            };
            using (ContexteFrontEnd c = new ContexteFrontEnd(null))
            {
                // Saved and reloaded so the fiche shows values read back from the database rather
                // than the object just built.
                new MetierFiltreMailing(m).Sauvegarde(c);
                m = MetierFiltreMailing.Liste(c).Single(x => x.NoMailing == m.NoMailing);
            }
            Fiche(m, out Form fiche);
            // The second tab holds the voucher settings.
            Control bons = fiche.Controls.OfType<TabControl>().First().TabPages[1].Controls[0];
            Assert.AreEqual(15m, Champ<NumericUpDown>(bons, "vMontPour").Value);
            Champ<NumericUpDown>(bons, "vSeuil").Value = 80;
            // Only Seuil changes on screen; after saving, type, amount and day count must come
            // back unchanged.
            Assert.IsNull(Boite(fiche.Controls.OfType<Panel>().SelectMany(p => p.Controls.OfType<Button>()).Single(b => b.Text == "Enregistrer").PerformClick));
            using (ContexteFrontEnd c = new ContexteFrontEnd(null))
                m = MetierFiltreMailing.Liste(c).Single(x => x.NoMailing == m.NoMailing);
            Assert.AreEqual(MetierMailing.TypeDeBon.PourCent100, m.Bons.Type);
            Assert.AreEqual(15m, m.Bons.Montant);
            Assert.AreEqual(80m, m.Bons.Seuil);
            Assert.AreEqual(30, m.Bons.NJour);
        }

        [TestMethod]
        public void M5_ControleMonnaieEtMontant()
        {
            // An unknown currency number and a zero amount each raise one error, codes 3 and 4 in
            // that order.
            MetierMailing m = new MetierMailing { Bons = new MetierMailing.InfoBon { GenerationBon = true, NoMonnaies = 999999, Montant = 0 } };
            System.Collections.Generic.List<int> erreurs = new System.Collections.Generic.List<int>();
            using (ContexteFrontEnd c = new ContexteFrontEnd(null))
            {
                Assert.IsFalse(new MetierFiltreMailing(m).CheckData(c, (s, e) => erreurs.Add(e.Erreur)));
                CollectionAssert.AreEqual(new[] { 3, 4 }, erreurs);
                m.Bons.NoMonnaies = 1;
                m.Bons.Montant = 10;
                // The same list collects errors again; its count staying at 2 shows the corrected
                // data raises none.
                Assert.IsTrue(new MetierFiltreMailing(m).CheckData(c, (s, e) => erreurs.Add(e.Erreur)));
                Assert.AreEqual(2, erreurs.Count);
            }
        }
    }
}
