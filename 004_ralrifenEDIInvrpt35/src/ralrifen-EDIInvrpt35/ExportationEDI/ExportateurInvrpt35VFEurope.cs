/*
 * Builds an EDIFACT INVRPT interchange reporting, per article, the stock reconstructed as of _Date
 * together with its pva price. Query computes that stock from the current figure plus later sales
 * and movements, minus later receipts, and returns rows sorted by store then brand. Enregistrement
 * ignores rows whose computed stock is not positive. For each store and brand run, it opens a UNH
 * with BGM, two DTM and three NAD, then adds LIN, PIA, QTY and PRI per row. The UNB handler,
 * attached in the constructor, builds a fully populated UNG addressed from the export parameters
 * and resets the line counter; Enregistrement adds every message to that group.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using RepCommon;
using mellaNia.EDI.Block;
using TemplateObjet;

namespace mellaNia.ExportationEDI
{
    class ExportateurInvrpt35VFEurope : ExportateurEDI
    {
        /// <summary>
        /// Used both as the UNG group identification and as each UNH message type.
        /// </summary>
        private const string Groupe = "INVRPT";
        /// <summary>
        /// Current message, receiving each row's LIN, PIA, QTY and PRI.
        /// </summary>
        private UNH _UNH;

        /// <summary>
        /// Group rebuilt on every UNB event; messages go into the latest one.
        /// </summary>
        private UNG _UNG;

        public ExportateurInvrpt35VFEurope(ParamExportEdi ParamExportEdi, DateTime? DateTache)
            : base(ParamExportEdi, DateTache)
        {
            EvUNB += new EventHandler<UNBEventArgs>(ExportateurInvrpt_EvUNB);
        }

        private void ExportateurInvrpt_EvUNB(object sender, UNBEventArgs e)
        {
            // A new group is created and added on every event, with no check for an existing one.
            _UNG = new UNG(e.UNB.UNA);
            _UNG.IdentificationDeGroupeFonctionnel = Groupe;
            _UNG.S006.IdentificationDeLEmetteur = _ParamExportEdi.CronArgsExportEDI.IdentificationDeLEmetteur;
            _UNG.S006.QualifiantDuCodeDIdentificationEmetteur = "14";
            _UNG.S007.IdentificationDuDestinataireDeLApplication = _ParamExportEdi.CronArgsExportEDI.IdentificationDuDestinataire;
            _UNG.S007.QualifiantDuCodeDIdentificationApplication = "14";
            // The preparation date and time come from _Date rather than the clock. The group
            // reference is drawn from the same CalCulNoEdi source as the message references.
            _UNG.S004.DateDePreparation = string.Format("{0:yyMMdd}", _Date);
            _UNG.S004.HeureDePreparation = string.Format("{0:HHmm}", _Date);
            _UNG.NumDeReferenceDuGroupeFonctionnel = CalCulNoEdi();
            _UNG.AgenceDeControle = "UN";
            // Version D, release 96A, agency UN and association code EAN004: the same values each
            // UNH repeats in S009.
            _UNG.S008.NumeroDeLaVersionDuMessage = "D";
            _UNG.S008.NumeroDEdition = "96A";
            _UNG.S008.CodeAttribueParLAssociation = "EAN004";

            e.UNB.UNGs.Add(_UNG);

            // Reset because the LIN numbers come from Cpt.
            e.UNB.Cpt = 0;
        }

        public override string NameFile(params object[] infos)
        {
            // UTC timestamp with milliseconds, read once for both format items.
            return string.Format("INVRPT_{0:yyyyMMdd}_{0:HHmmssfff}.edi", DateTime.UtcNow);
        }

        protected override void Enregistrement(ProgressTraitment Traitement, UNB UNB, List<UNB> UNBs, List<object[]> ListDonnee)
        {
            string CodeMagasin = "";
            string CodeMarque = "";

            foreach (object[] o in ListDonnee)
            {
                // Column 2 is the reconstructed stock. Rows at zero or below are dropped before
                // the cancellation check and never open a message. A fractional value is first
                // rounded by Convert.ToInt32, so 0.4 counts as 0 and is dropped.
                if (Convert.ToInt32(o[2]) > 0)
                {
                    Traitement.CancelCheck();

                    if (o[0] != null && o[0] != DBNull.Value)
                    {
                        // Store is column 4 and brand is column 5. Sorted input makes each pair
                        // one contiguous run and one message.
                        if (CodeMagasin != Convert.ToString(o[4])
                        || CodeMarque != Convert.ToString(o[5]))
                        {
                            CodeMagasin = Convert.ToString(o[4]);
                            CodeMarque = Convert.ToString(o[5]);

                            //Création UNH
                            _UNH = new UNH(UNB.UNA);
                            _UNH.NumeroDeReferenceDuMessage = CalCulNoEdi();

                            _UNH.S009.IdentificationTypeDeMessage = Groupe;
                            _UNH.S009.NumeroDeLaVersionDuMessage = "D";
                            _UNH.S009.NumeroDEdition = "96A";
                            _UNH.S009.AgenceDeControle = "UN";
                            _UNH.S009.CodeAttribueParLAssociation = "EAN004";

                            _UNG.UNHs.Add(_UNH);

                            //Création BGM
                            BGM BGM = new BGM(UNB.UNA);
                            BGM.C002.NomDuDocumentOuMessageEnCode = "35";
                            // This BGM sets responsible agency 9 and no message function; the
                            // document number repeats the UNH reference.
                            BGM.C002.OrganismeResponsableDeLaListeDeCodes = "9";
                            BGM.NumeroDuDocumentOuMessage = _UNH.NumeroDeReferenceDuMessage;

                            _UNH.WriteEDIs.Add(BGM);

                            //Création DTM
                            DTM DTM = new DTM(UNB.UNA);
                            DTM.C507.QualifiantDeLaDateOuHeureOuPeriode = "137";
                            // DTM 137 uses today's local date and DTM2 366 uses the _Date the
                            // stock is computed for; 102 is the yyyyMMdd form.
                            DTM.C507.DateOuHeureOuPeriode = string.Format("{0:yyyyMMdd}", DateTime.Now);
                            DTM.C507.QualifiantDuFormatDeLaDateOuHeureOuPeriode = "102";

                            _UNH.WriteEDIs.Add(DTM);

                            //Création DTM
                            DTM DTM2 = new DTM(UNB.UNA);
                            DTM2.C507.QualifiantDeLaDateOuHeureOuPeriode = "366";
                            DTM2.C507.DateOuHeureOuPeriode = string.Format("{0:yyyyMMdd}", _Date);
                            DTM2.C507.QualifiantDuFormatDeLaDateOuHeureOuPeriode = "102";

                            _UNH.WriteEDIs.Add(DTM2);

                            //Création NAD
                            NAD NAD = new NAD(UNB.UNA);
                            NAD.QualifiantDeLIntervenant = "SU";
                            // The identifiers in all three NADs are trimmed before being written.
                            NAD.C082.IdentificationDeLintervenant = _DMarque[CodeMarque].IdentificationDuFournisseur.Trim();
                            NAD.C082.OrganismeResponsableDeLaListeDeCodes = "9";

                            _UNH.WriteEDIs.Add(NAD);

                            //Création NAD
                            NAD NAD2 = new NAD(UNB.UNA);
                            // The emitter appears under qualifier CO.
                            NAD2.QualifiantDeLIntervenant = "CO";
                            NAD2.C082.IdentificationDeLintervenant = _ParamExportEdi.CronArgsExportEDI.IdentificationDeLEmetteur.Trim();
                            NAD2.C082.OrganismeResponsableDeLaListeDeCodes = "9";

                            _UNH.WriteEDIs.Add(NAD2);

                            //Création NAD
                            NAD NAD3 = new NAD(UNB.UNA);
                            NAD3.QualifiantDeLIntervenant = "GY";
                            NAD3.C082.IdentificationDeLintervenant = _DMagasin[CodeMagasin].IdentificationDuMagasin.Trim();
                            NAD3.C082.OrganismeResponsableDeLaListeDeCodes = "9";

                            _UNH.WriteEDIs.Add(NAD3);
                        }

                        // Incremented before use and shared across messages, so LIN numbers run 1,
                        // 2, 3 and on through the interchange.
                        UNB.Cpt += 1;

                        //Création LIN
                        LIN LIN = new LIN(UNB.UNA);
                        LIN.NumeroDeLigne = UNB.Cpt.ToString();
                        LIN.C212.CodeDeLObjet = Convert.ToString(o[0]).Trim();
                        LIN.C212.TypeDeCodeDeLObjet = "EN";

                        _UNH.WriteEDIs.Add(LIN);

                        //Création PIA
                        PIA PIA = new PIA(UNB.UNA);
                        // Only the model code (column 1) is sent, as SA, with function code 1.
                        PIA.QualifiantDeLaFonctionIdentificationDuProduit = "1";
                        PIA.C212_0.CodeDeLObjet = Convert.ToString(o[1]);
                        PIA.C212_0.TypeDeCodeDeLObjet = "SA";

                        _UNH.WriteEDIs.Add(PIA);

                        //Création QTY
                        QTY QTY = new QTY(UNB.UNA);
                        QTY.C186.QualifiantDeQuantite = "17";
                        // The quantity is the reconstructed stock from column 2, with qualifier
                        // 17.
                        QTY.C186.Quantite = Convert.ToString(o[2]);
                        QTY.C186.QualifiantDeLUniteDeMesure = "PCE";

                        _UNH.WriteEDIs.Add(QTY);

                        //Création PRI
                        PRI PRI = new PRI(UNB.UNA);
                        PRI.C509.QualifiantDuPrix = "AAB";
                        // Column 3 is a.pva, converted to decimal and formatted by the UNA's
                        // StringDecimal, then sent with qualifier AAB and price type RTP.
                        PRI.C509.Prix = UNB.UNA.StringDecimal(Convert.ToDecimal(o[3]));
                        PRI.C509.QualifiantDuTypeDePrix = "RTP";

                        _UNH.WriteEDIs.Add(PRI);
                    }
                }
            }
        }

        protected override string Query()
        {
            StringBuilder sb = new StringBuilder();
            // The third column is an expression: current stock, plus later sales, plus later
            // signed movements, minus later receipts. Each subquery is wrapped in COALESCE so a
            // missing sum counts as 0. For example, stock 10, 3 sold after _Date, one movement of
            // 2 with t_sens −1 and receipts of 5 give 10 + 3 + (2 × −1) − 5 = 6.
            sb.Append("SELECT MAX(co.code), m.code_modele, a.stock ");
            sb.Append("+ COALESCE((");
            sb.Append("SELECT SUM(d.qt_vte) ");
            sb.Append("FROM detvte AS d ");
            // The comparison is strict: only entries whose date is greater than the formatted
            // _Date are summed.
            sb.AppendFormat("WHERE d.no_article = a.no_article AND d.date_vte > '{0}' ", StringSQL.FormatSQLDate(_Date));
            sb.Append("), 0) ");

            sb.Append("+ COALESCE((");
            sb.Append("SELECT SUM(d.qt_mvt * d.t_sens) ");
            sb.Append("FROM mvtdet AS d ");
            sb.Append("LEFT JOIN mvtlig AS l ON(d.no_mvtlig = l.no_mvtlig) ");
            sb.Append("LEFT JOIN mvtmagasin AS mm ON(mm.no_mvtmagasin = l.no_mvtmagasin) ");
            // Movements are dated through their header's datevaleur, reached via mvtlig and
            // mvtmagasin.
            sb.AppendFormat("WHERE d.no_article = a.no_article AND mm.datevaleur > '{0}' ", StringSQL.FormatSQLDate(_Date));
            sb.Append("), 0) ");

            sb.Append("- COALESCE((");
            sb.Append("SELECT SUM(d.qt_liv) ");
            sb.Append("FROM detmvt AS d ");
            sb.Append("LEFT JOIN ligmvt AS l ON(d.no_ligmvt = l.no_ligmvt) ");
            sb.Append("LEFT JOIN entmvt AS e ON(e.no_entmvt = l.no_entmvt) ");
            // Only receipt lines with t_flag_type up to 255 are subtracted.
            sb.AppendFormat("WHERE d.no_article = a.no_article AND e.date_ent > '{0}' AND d.t_flag_type <= '{1}'", StringSQL.FormatSQLDate(_Date), 255);
            // Remaining columns are 3 pva, 4 store and 5 brand, matching Enregistrement's indexes.
            sb.Append("), 0), a.pva, a.no_magasin, m.no_marque ");

            sb.Append("FROM article AS a ");
            sb.Append("LEFT JOIN critmod AS c ON(c.no_critmod = a.no_critmod) ");
            sb.Append("LEFT JOIN modele AS m ON(c.no_modele = m.no_modele) ");
            sb.Append("LEFT JOIN lienfourmarque AS lfm ON(m.no_marque = lfm.no_marque) ");
            sb.Append("LEFT JOIN critcode AS cc ON(cc.no_critmod = a.no_critmod AND cc.no_libtaille = a.no_libtaille) ");
            sb.AppendFormat("LEFT JOIN code AS co ON(cc.no_code = co.no_code AND co.type = '{0}') ", 1);
            // The store and brand IN lists come from GenerationIN, and the supplier number has its
            // quotes doubled.
            sb.AppendFormat("WHERE m.quarantaine = 0 AND c.quarantaine = 0 AND a.no_magasin IN({0}) AND lfm.no_fournisseur = '{1}' AND m.no_marque  IN({2})", StringSQL.GenerationIN(_Magasin), Convert.ToString((object)_ParamExportEdi.CronArgsExportEDI.No_Fournisseur).Replace("'", "''"), StringSQL.GenerationIN(_Marque));
            // Grouping includes no_article, so each article yields its own row.
            sb.Append("GROUP BY m.code_modele, a.stock, a.no_article, m.no_marque ");
            sb.Append("HAVING MAX(co.code) is not null ");
            // Sorting by store then brand lets Enregistrement emit one message per run.
            sb.Append("ORDER BY a.no_magasin, m.no_marque ");

            return sb.ToString();
        }
    }
}
