/*
 * Builds an EDIFACT SLSRPT sales report (D96A, EAN004) from the sales-detail rows returned by
 * Query. The EvUNB handler creates a new UNG on each call, filled from the cron arguments and the
 * task date, adds it to the interchange and resets the line counter. Enregistrement opens a new
 * UNH whenever the brand number changes and writes LOC 162 and DTM 356 for every kept row. Rows
 * with a non-zero quantity also get LIN, RFF, MOA, three PRI, QTY and NAD. Query returns no_detvte
 * at index 9, which moves the sale date range to indexes 10 and 11.
 */
using System;
using System.Collections.Generic;
using System.Text;
using TemplateObjet;
using mellaNia.EDI.Block;

namespace mellaNia.ExportationEDI
{

    /// <summary> Standard D96A Produit(s) vendu(s) </summary>
    /// <remarks> VF Europe </remarks>
    class ExporteurSlsrptVFEurope : ExportateurEDI
    {
        /// <summary>
        /// Used both as the UNG functional group identification and as the UNH message type.
        /// </summary>
        private const string Groupe = "SLSRPT";

        /// <summary>
        /// Message currently being filled; rows append segments here until the brand number
        /// changes.
        /// </summary>
        private UNH _UNH;
        /// <summary>
        /// Latest group created by the EvUNB handler; Enregistrement adds every new UNH to it.
        /// </summary>
        private UNG _UNG;
        /// <summary>
        /// Constructeur
        /// </summary>
        /// <param name="ParamExportEdi">Paramétre cron</param>
        /// <param name="DateTache">Date de la tache</param>
        public ExporteurSlsrptVFEurope(ParamExportEdi ParamExportEdi, DateTime? DateTache)
            : base(ParamExportEdi, DateTache)
        {
            // The handler runs whenever the base class raises EvUNB with the interchange being
            // prepared.
            this.EvUNB += new EventHandler<UNBEventArgs>(ExportateurInvrpt_EvUNB);
        }

        private void ExportateurInvrpt_EvUNB(object sender, UNBEventArgs e)
        {
            // Groupe
            _UNG = new UNG(e.UNB.UNA);
            // A new group is created and appended on every event, so _UNG always points to the one
            // most recently added.
            _UNG.IdentificationDeGroupeFonctionnel = Groupe;

            // Sender and recipient of the group come straight from the cron arguments.
            _UNG.S006.IdentificationDeLEmetteur = _ParamExportEdi.CronArgsExportEDI.IdentificationDeLEmetteur;
            _UNG.S006.QualifiantDuCodeDIdentificationEmetteur = "14";

            _UNG.S007.IdentificationDuDestinataireDeLApplication = _ParamExportEdi.CronArgsExportEDI.IdentificationDuDestinataire;
            _UNG.S007.QualifiantDuCodeDIdentificationApplication = "14";

            // The group's preparation date and time come from the task date _Date, not from the
            // current clock.
            _UNG.S004.DateDePreparation = string.Format("{0:yyMMdd}", _Date);
            _UNG.S004.HeureDePreparation = string.Format("{0:HHmm}", _Date);
            // CalCulNoEdi is also called for each UNH reference, so the group and its messages
            // draw from the same numbering.
            _UNG.NumDeReferenceDuGroupeFonctionnel = CalCulNoEdi();

            _UNG.AgenceDeControle = "UN";
            _UNG.S008.NumeroDeLaVersionDuMessage = "D";
            _UNG.S008.NumeroDEdition = "96A";
            _UNG.S008.CodeAttribueParLAssociation = "EAN004";
            e.UNB.UNGs.Add(_UNG);
            // Enregistrement increments Cpt per kept row and uses it as the LIN number, so
            // numbering restarts for each interchange.
            e.UNB.Cpt = 0;
        }
        public override string NameFile(params object[] infos)
        {
            return string.Format("SLSRPT_{0:yyyyMMdd}_{0:HHmmssfff}.edi", DateTime.UtcNow);
        }

        protected override void Enregistrement(ProgressTraitment Traitement, UNB UNB, List<UNB> UNBs, List<object[]> ListDonnee)
        {

            // Only the brand number is tracked, so nothing here suppresses repeated LOC or DTM
            // segments.
            string NoMarqueEdi = "";
            // Contenue fichier

            foreach (var row in ListDonnee)
            {
                Traitement.CancelCheck();
                // Rows with a null or DBNull sale date are skipped and do not advance Cpt.
                if (row[0] != null && row[0] != DBNull.Value)
                {
                    // Cpt advances before the quantity check, so a zero-quantity row consumes a
                    // line number and the LIN numbers skip it.
                    UNB.Cpt++;
                    string NOMagasinDst = Convert.ToString(row[7]);

                    // Rows are ordered by date, store, then brand, so brands that alternate within
                    // a day open a new message at each switch.
                    if (NoMarqueEdi != Convert.ToString(row[8]))
                    {
                        NoMarqueEdi = Convert.ToString(row[8]);
                        // Data header
                        _UNH = new UNH(UNB.UNA);
                        _UNH.NumeroDeReferenceDuMessage = CalCulNoEdi();
                        _UNH.S009.IdentificationTypeDeMessage = Groupe;
                        _UNH.S009.NumeroDeLaVersionDuMessage = "D";
                        _UNH.S009.NumeroDEdition = "96A";
                        _UNH.S009.AgenceDeControle = "UN";
                        _UNH.S009.CodeAttribueParLAssociation = "EAN004";
                        _UNG.UNHs.Add(_UNH);

                        BGM BGM = new BGM(UNB.UNA);
                        BGM.C002.NomDuDocumentOuMessageEnCode = "73E"; // Bon de livraison
                        BGM.C002.OrganismeResponsableDeLaListeDeCodes = "9";
                        BGM.NumeroDuDocumentOuMessage = _UNH.NumeroDeReferenceDuMessage;
                        BGM.FonctionDuMessage = "9";
                        _UNH.WriteEDIs.Add(BGM);

                        DTM DTM = new DTM(UNB.UNA);
                        DTM.C507.QualifiantDeLaDateOuHeureOuPeriode = "137"; // Envoie document
                        DTM.C507.DateOuHeureOuPeriode = string.Format("{0:yyyyMMdd}", DateTime.Now);
                        DTM.C507.QualifiantDuFormatDeLaDateOuHeureOuPeriode = "102";
                        _UNH.WriteEDIs.Add(DTM);

                        DTM = new DTM(UNB.UNA);
                        DTM.C507.QualifiantDeLaDateOuHeureOuPeriode = "90"; // Date de premiere vente
                        // Indexes 10 and 11 hold the first and last sale date of the whole result
                        // set, so every message carries the same range.
                        DTM.C507.DateOuHeureOuPeriode = row[10].ToString();
                        DTM.C507.QualifiantDuFormatDeLaDateOuHeureOuPeriode = "102";
                        _UNH.WriteEDIs.Add(DTM);

                        DTM = new DTM(UNB.UNA);
                        DTM.C507.QualifiantDeLaDateOuHeureOuPeriode = "91"; // Date de derniere vente
                        DTM.C507.DateOuHeureOuPeriode = row[11].ToString();
                        DTM.C507.QualifiantDuFormatDeLaDateOuHeureOuPeriode = "102";
                        _UNH.WriteEDIs.Add(DTM);

                        NAD NAD = new NAD(UNB.UNA);
                        NAD.QualifiantDeLIntervenant = "SU"; // Fournisseur
                        // Both the SU and SE parties receive the same supplier identification
                        // looked up by brand number.
                        NAD.C082.IdentificationDeLintervenant = _DMarque[NoMarqueEdi].IdentificationDuFournisseur;
                        NAD.C082.OrganismeResponsableDeLaListeDeCodes = "9";
                        _UNH.WriteEDIs.Add(NAD);

                        NAD = new NAD(UNB.UNA);
                        NAD.QualifiantDeLIntervenant = "SE"; // Fournisseur
                        NAD.C082.IdentificationDeLintervenant = _DMarque[NoMarqueEdi].IdentificationDuFournisseur;
                        NAD.C082.OrganismeResponsableDeLaListeDeCodes = "9";
                        _UNH.WriteEDIs.Add(NAD);

                        NAD = new NAD(UNB.UNA);
                        NAD.QualifiantDeLIntervenant = "BY"; // Acheteur
                        NAD.C082.IdentificationDeLintervenant = _ParamExportEdi.CronArgsExportEDI.IdentificationDeLEmetteur;
                        NAD.C082.OrganismeResponsableDeLaListeDeCodes = "9";
                        _UNH.WriteEDIs.Add(NAD);

                        CTA CTA = new CTA(UNB.UNA);
                        CTA.FonctionDuCorrespondant = "PD";
                        CTA.C056.IdentificationDuDerviceOuDuDollaborateur = "00606";
                        _UNH.WriteEDIs.Add(CTA);

                        CUX CUX = new CUX(UNB.UNA);
                        CUX.C504_0.QualifiantDeLUtilisationDeLaMonnaie = "2"; // Monnaie
                        CUX.C504_0.Monnaie = "EUR";
                        CUX.C504_0.QualifiantDeLaMonnaie = "10"; // Devise de facturation
                        _UNH.WriteEDIs.Add(CUX);
                    }
                    // LOC and DTM 356 are written for every kept row before the quantity check, so
                    // a zero-quantity row still leaves them in the message.
                    LOC LOC = new LOC(UNB.UNA);
                    LOC.QualifiantDuLieuOuEmplacement = "162"; // Magasin
                    LOC.C517.IdentificationDuLieuOuEmplacement = _DMagasin[NOMagasinDst].IdentificationDuMagasin;
                    LOC.C517.OrganismeResponsableDeLaListeDeCodes = "9";
                    _UNH.WriteEDIs.Add(LOC);

                    DTM DTMVente = new DTM(UNB.UNA); // Date de vente
                    DTMVente.C507.QualifiantDeLaDateOuHeureOuPeriode = "356";
                    DTMVente.C507.DateOuHeureOuPeriode = string.Format("{0:yyyyMMdd}", Convert.ToDateTime(row[0]));
                    DTMVente.C507.QualifiantDuFormatDeLaDateOuHeureOuPeriode = "102";
                    _UNH.WriteEDIs.Add(DTMVente);

                    // Columns 2 to 6 are pvt, taxe1, remise, pv and qt_vte from Query.
                    decimal PVenteTaxe = Convert.ToDecimal(row[2]);
                    decimal Tax = Convert.ToDecimal(row[3]);
                    // A zero tax divisor becomes 1, which keeps the AAA division from throwing and
                    // makes AAA equal NTP.
                    if (Tax == 0)
                    {
                        Tax = 1;
                    }
                    decimal RemisePct = Convert.ToDecimal(row[4]);
                    decimal PVente = Convert.ToDecimal(row[5]);
                    int Qauntite = Convert.ToInt32(row[6]);
                    // Query already excludes zero quantities; this check also keeps the line
                    // segments and the divisions by |qty| from running for a zero quantity.
                    if (Qauntite != 0)
                    {
                        // Data
                        LIN LIN = new LIN(UNB.UNA);
                        LIN.NumeroDeLigne = UNB.Cpt.ToString();
                        LIN.C212.CodeDeLObjet = Convert.ToString(row[1]).Trim();
                        LIN.C212.TypeDeCodeDeLObjet = "EN"; // UE European Article Numbering-International
                        _UNH.WriteEDIs.Add(LIN);

                        RFF RFF = new RFF(UNB.UNA);
                        RFF.C506.QualifiantDeLaReference = "PQ";
                        // Index 9 is no_detvte, so each line is referenced by its sale detail
                        // number.
                        RFF.C506.NumeroDeLaReference = Convert.ToString(row[9]);
                        _UNH.WriteEDIs.Add(RFF);

                        // Remise sur ligne
                        MOA MOA = new MOA(UNB.UNA);
                        MOA.C516.QualifiantDuTypeDeMontantMonetaire = "203"; // Montant de la reduction
                        // Unlike the prices, the numerator is not made absolute: pvt 120, remise
                        // 20, qty -2 gives 50, while pvt below remise gives a negative amount.
                        MOA.C516.MontantMonetaire = UNB.UNA.StringDecimal((PVenteTaxe - RemisePct) / Math.Abs(Qauntite));
                        _UNH.WriteEDIs.Add(MOA);

                        PRI PRI = new PRI(UNB.UNA);
                        PRI.C509.QualifiantDuPrix = "AAA"; // Prix net
                        // AAA is |pvt - remise| / taxe1 / |qty|: with pvt 120, remise 20, taxe1
                        // 1.2 and qty -2 this gives about 41.67.
                        PRI.C509.Prix = UNB.UNA.StringDecimal(Math.Abs((PVenteTaxe - RemisePct)) / Tax / Math.Abs(Qauntite));
                        PRI.C509.QualifiantDuTypeDePrix = "RTP";
                        _UNH.WriteEDIs.Add(PRI);

                        PRI = new PRI(UNB.UNA);
                        PRI.C509.QualifiantDuPrix = "NTP"; // Prix brut
                        // Quantity is non-zero inside this block, so NTP is |pvt - remise| /
                        // |qty|, 50 with the numbers above.
                        PRI.C509.Prix = UNB.UNA.StringDecimal(Qauntite != 0 ? Math.Abs((PVenteTaxe - RemisePct)) / Math.Abs(Qauntite) : 0);
                        PRI.C509.QualifiantDuTypeDePrix = "RTP";
                        _UNH.WriteEDIs.Add(PRI);

                        PRI = new PRI(UNB.UNA);
                        PRI.C509.QualifiantDuPrix = "AAB"; // Prix net
                        // AAB is the absolute pv value taken as stored, without dividing by the
                        // quantity.
                        PRI.C509.Prix = UNB.UNA.StringDecimal(Math.Abs(PVente));
                        PRI.C509.QualifiantDuTypeDePrix = "RTP";
                        _UNH.WriteEDIs.Add(PRI);

                        QTY QTY = new QTY(UNB.UNA);
                        QTY.C186.QualifiantDeQuantite = "153"; // 12: le retour en stock, 57: retour en stock non commercialisable
                        // The quantity keeps its sign, so returns appear as negative counts.
                        QTY.C186.Quantite = Qauntite.ToString();
                        QTY.C186.QualifiantDeLUniteDeMesure = "PCE";
                        _UNH.WriteEDIs.Add(QTY);

                        NAD NAD = new NAD(UNB.UNA);
                        NAD.QualifiantDeLIntervenant = "X47"; // Contact regional
                        // The same fixed party values are written after every line.
                        NAD.C082.IdentificationDeLintervenant = "1236";
                        NAD.C082.OrganismeResponsableDeLaListeDeCodes = "ZZZ";
                        _UNH.WriteEDIs.Add(NAD);
                    }
                }
            }
        }
        protected override string Query()
        {
            StringBuilder builder = new StringBuilder();
            // The select order fixes the row indexes 0 to 11 used above. MAX(co.code) per
            // no_detvte gives one article code per detail line. The last two columns give the
            // first and last sale date of the whole result as YYYYMMDD.
            builder.Append("SELECT d.date_vte, MAX(co.code) OVER (PARTITION BY d.no_detvte), d.pvt, d.taxe1, d.remise, d.pv, d.qt_vte, a.no_magasin, m.no_marque, no_detvte, to_char(min(d.date_vte) OVER (), 'YYYYMMDD'),  to_char(max(d.date_vte) OVER (), 'YYYYMMDD') ");
            builder.Append("FROM detvte AS d ");
            builder.Append("LEFT JOIN ligvte AS l USING(no_ligvte) ");
            builder.Append("LEFT JOIN entvte AS e USING(no_entvte) ");
            builder.Append("LEFT JOIN article AS a ON(d.no_article = a.no_article) ");
            builder.Append("LEFT JOIN critmod AS c ON(c.no_critmod = a.no_critmod) ");
            builder.Append("LEFT JOIN modele AS m ON(c.no_modele = m.no_modele) ");
            builder.Append("LEFT JOIN lienfourmarque AS lfm ON(m.no_marque = lfm.no_marque) ");
            builder.Append("LEFT JOIN critcode AS cc ON(cc.no_critmod = a.no_critmod AND cc.no_libtaille = a.no_libtaille) ");
            // In this interpolated string {1} evaluates to the constant 1, so only codes of type
            // '1' join.
            builder.Append($"LEFT JOIN code AS co ON(cc.no_code = co.no_code AND co.type = '{1}') ");

            // Because the WHERE clause also requires co.type = 1, rows with no matching code are
            // dropped despite the LEFT JOIN. Single quotes in the supplier number are doubled
            // before it is embedded.
            builder.Append($"WHERE e.caisse >= 0 and m.quarantaine = 0 AND c.quarantaine = 0 AND d.no_critmod IS NOT NULL  and co.type = {1}  AND a.no_magasin IN({RepCommon.StringSQL.GenerationIN(_Magasin)}) AND lfm.no_fournisseur = '{_ParamExportEdi.CronArgsExportEDI.No_Fournisseur?.Replace("'", "''")}' AND m.no_marque  IN({RepCommon.StringSQL.GenerationIN(_Marque)})");
            // OneInsert selects lines inserted after _Date; otherwise the window runs from _Date
            // minus XJouDebut days to _Date inclusive, so XJouDebut 7 covers eight calendar days.
            if (_ParamExportEdi.CronArgsExportEDI.OneInsert)
            {
                builder.Append($"  AND l.t_dateinsert > '{RepCommon.StringSQL.FormatSQLDateTime(_Date)}' AND d.qt_vte <> 0");
            }
            else
            {
                builder.Append($"  AND d.date_vte >= '{RepCommon.StringSQL.FormatSQLDate(_Date.AddDays(-_ParamExportEdi.CronArgsExportEDI.XJouDebut))}' AND d.date_vte <= '{RepCommon.StringSQL.FormatSQLDate(_Date)}' AND d.qt_vte <> 0");
            }
            // Enregistrement's brand break depends on this ordering: the same brand spread across
            // several days or stores yields several messages.
            builder.Append(" ORDER BY d.date_vte, a.no_magasin, m.no_marque ");
            return builder.ToString();
        }
    }
}
