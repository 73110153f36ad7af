/*
 * Builds an EDIFACT SLSRPT sales report (D96A, EAN004) from the sales-detail rows returned by
 * Query. The constructor hooks EvUNB, whose handler fills the UNB syntax and preparation fields,
 * resets the line counter and adds a UNG to the interchange only when it has none. Enregistrement
 * then walks the rows in query order. It opens a new UNH with its header segments whenever the
 * brand's supplier identification changes. It writes LOC and DTM 356 when the store or the sale
 * day changes, and adds LIN, two PRI and one QTY for each row. Enregistrement adds messages to
 * _UNG, so the handler must have set that field first.
 */
using System;
using System.Collections.Generic;
using System.Text;
using TemplateObjet;
using mellaNia.EDI.Block;

namespace mellaNia.ExportationEDI
{

    /// <summary> Standard D96A Produit(s) vendu(s) </summary>
    /// <remarks> Esprit </remarks>
    class ExporteurSlsrptEsprit : ExportateurEDI
    {
        /// <summary>
        /// Message type written into S009 of every UNH this exporter creates.
        /// </summary>
        private const string Groupe = "SLSRPT";

        /// <summary>
        /// Message currently being filled; every row appends its segments here until the supplier
        /// identification changes.
        /// </summary>
        private UNH _UNH;
        /// <summary>
        /// Group that receives every UNH; set only by the EvUNB handler, and only when the
        /// interchange had no group yet.
        /// </summary>
        private UNG _UNG;
        /// <summary>
        /// Constructeur
        /// </summary>
        /// <param name="ParamExportEdi">Paramétre cron</param>
        /// <param name="DateTache">Date de la tache</param>
        public ExporteurSlsrptEsprit(ParamExportEdi ParamExportEdi, DateTime? DateTache)
            : base(ParamExportEdi, DateTache)
        {
            // The handler runs whenever the base class raises EvUNB with the interchange being
            // prepared.
            this.EvUNB += new EventHandler<UNBEventArgs>(ExportateurInvrpt_EvUNB);
        }

        private void ExportateurInvrpt_EvUNB(object sender, UNBEventArgs e)
        {
            //-- UNA --//
            e.UNB.UNA.ForceWrite();
            //-- UNB --//
            e.UNB.IdentifiantDeSyntaxe = "UNOC";
            // Preparation date and time come from two separate reads of the local clock, formatted
            // yyMMdd and HHmm.
            e.UNB.NumeroDeLaVersion = "2";
            e.UNB.S004.DateDePreparation = string.Format("{0:yyMMdd}", DateTime.Now);
            e.UNB.S004.HeureDePreparation = string.Format("{0:HHmm}", DateTime.Now);
            // Enregistrement increments Cpt per kept row and uses it as the LIN line number, so
            // resetting it here restarts numbering at 1 for each interchange.
            e.UNB.Cpt = 0;
            //-- UNG --//
            if (e.UNB.UNGs.Count == 0)
            {
                // Created only when the list is empty; otherwise _UNG keeps whatever it held
                // before and no group is added.
                _UNG = new UNG(e.UNB.UNA);
                e.UNB.UNGs.Add(_UNG);
            }
        }
        public override string NameFile(params object[] infos)
        {
            // The infos argument is ignored; the name is built from the UTC clock down to
            // milliseconds, as SLSRPT_yyyyMMdd_HHmmssfff.edi.
            return string.Format("SLSRPT_{0:yyyyMMdd}_{0:HHmmssfff}.edi", DateTime.UtcNow);
        }

        protected override void Enregistrement(ProgressTraitment Traitement, UNB UNB, List<UNB> UNBs, List<object[]> ListDonnee)
        {

            // Control-break state: NoMarqueEdi is the supplier identification of the open message,
            // NoMarque its brand key, and NoMagasin and DateP the last store and day written.
            string NoMarque = "";
            string DateP = "";
            string NoMagasin = "";
            string NoMarqueEdi = "";
            // Contenue fichier

            foreach (var row in ListDonnee)
            {
                Traitement.CancelCheck();
                // Rows with a null or DBNull sale date are skipped entirely and do not advance
                // Cpt.
                if (row[0]!=null && row[0] != DBNull.Value)
                {
                    // Incremented before the LIN is built, so the first line is numbered 1 and
                    // numbering continues across messages of the same interchange.
                    UNB.Cpt++;
                    string NOMagasinDst = Convert.ToString(row[7]);

                    // The break compares supplier identifications, not brand numbers, so
                    // consecutive rows of two brands sharing one supplier identification stay in
                    // the same message.
                    if (NoMarqueEdi != _DMarque[Convert.ToString(row[8])].IdentificationDuFournisseur)
                    {
                        NoMarqueEdi = _DMarque[Convert.ToString(row[8])].IdentificationDuFournisseur;
                        NoMarque = Convert.ToString(row[8]);
                        // Clearing the store forces the LOC/DTM 356 pair at the start of each new
                        // message, as long as the store identification is not empty.
                        NoMagasin = "";
                        // Data header
                        _UNH = new UNH(UNB.UNA);
                        // The reference from CalCulNoEdi is reused below as the BGM document
                        // number.
                        _UNH.NumeroDeReferenceDuMessage = CalCulNoEdi();
                        _UNH.S009.IdentificationTypeDeMessage = Groupe;
                        _UNH.S009.NumeroDeLaVersionDuMessage = "D";
                        _UNH.S009.NumeroDEdition = "96A";
                        _UNH.S009.AgenceDeControle = "UN";
                        _UNH.S009.CodeAttribueParLAssociation = "EAN004";
                        _UNG.UNHs.Add(_UNH);

                        BGM BGM = new BGM(UNB.UNA);
                        BGM.C002.NomDuDocumentOuMessageEnCode = "11"; // Bon de livraison
                        BGM.C002.OrganismeResponsableDeLaListeDeCodes = "";
                        BGM.NumeroDuDocumentOuMessage = _UNH.NumeroDeReferenceDuMessage;
                        _UNH.WriteEDIs.Add(BGM);

                        DTM DTM = new DTM(UNB.UNA);
                        DTM.C507.QualifiantDeLaDateOuHeureOuPeriode = "137"; // Envoie document
                        DTM.C507.DateOuHeureOuPeriode = string.Format("{0:yyyyMMdd}", DateTime.Now);
                        DTM.C507.QualifiantDuFormatDeLaDateOuHeureOuPeriode = "102";
                        _UNH.WriteEDIs.Add(DTM);

                        DTM = new DTM(UNB.UNA);
                        DTM.C507.QualifiantDeLaDateOuHeureOuPeriode = "90"; // Date de premiere vente
                        // Column 9 is the minimum sale date over the whole result set (window over
                        // an empty partition), so DTM 90 and 91 carry the same range in every
                        // message.
                        DTM.C507.DateOuHeureOuPeriode = row[9].ToString();
                        DTM.C507.QualifiantDuFormatDeLaDateOuHeureOuPeriode = "102";
                        _UNH.WriteEDIs.Add(DTM);

                        DTM = new DTM(UNB.UNA);
                        DTM.C507.QualifiantDeLaDateOuHeureOuPeriode = "91"; // Date de derniere vente
                        DTM.C507.DateOuHeureOuPeriode = row[10].ToString();
                        DTM.C507.QualifiantDuFormatDeLaDateOuHeureOuPeriode = "102";
                        _UNH.WriteEDIs.Add(DTM);

                        NAD NAD = new NAD(UNB.UNA);
                        NAD.QualifiantDeLIntervenant = "SU"; // Fournisseur
                        NAD.C082.IdentificationDeLintervenant = _DMarque[NoMarque].IdentificationDuFournisseur;
                        NAD.C082.OrganismeResponsableDeLaListeDeCodes = "9";
                        _UNH.WriteEDIs.Add(NAD);

                        NAD = new NAD(UNB.UNA);
                        NAD.QualifiantDeLIntervenant = "BY"; // Acheteur
                        // The buyer is identified by the sender identification from the cron
                        // arguments.
                        NAD.C082.IdentificationDeLintervenant = _ParamExportEdi.CronArgsExportEDI.IdentificationDeLEmetteur;
                        NAD.C082.OrganismeResponsableDeLaListeDeCodes = "9";
                        _UNH.WriteEDIs.Add(NAD);

                        CUX CUX = new CUX(UNB.UNA);
                        CUX.C504_0.QualifiantDeLUtilisationDeLaMonnaie = "2"; // Monnaie
                        CUX.C504_0.Monnaie = "EUR";
                        CUX.C504_0.QualifiantDeLaMonnaie = "10"; // Devise de facturation
                        _UNH.WriteEDIs.Add(CUX);

                    }
                    // Break on magasin
                    if (NoMagasin != _DMagasin[NOMagasinDst].IdentificationDuMagasin || DateP != string.Format("{0:yyyyMMdd}", Convert.ToDateTime(row[0])))
                    {
                        LOC LOC = new LOC(UNB.UNA);
                        LOC.QualifiantDuLieuOuEmplacement = "150"; // Lieu ou emplacement
                        LOC.C517.IdentificationDuLieuOuEmplacement = _DMagasin[NOMagasinDst].IdentificationDuMagasin;
                        LOC.C517.OrganismeResponsableDeLaListeDeCodes = "9";
                        _UNH.WriteEDIs.Add(LOC);

                        DTM DTM = new DTM(UNB.UNA);
                        DTM.C507.QualifiantDeLaDateOuHeureOuPeriode = "356";
                        DTM.C507.DateOuHeureOuPeriode = string.Format("{0:yyyyMMdd}", Convert.ToDateTime(row[0]));
                        DTM.C507.QualifiantDuFormatDeLaDateOuHeureOuPeriode = "102";
                        _UNH.WriteEDIs.Add(DTM);
                    }
                    // Remembered after the check so the next row is compared against this one.
                    NoMagasin = _DMagasin[NOMagasinDst].IdentificationDuMagasin;
                    DateP = string.Format("{0:yyyyMMdd}", Convert.ToDateTime(row[0]));

                    // Data
                    LIN LIN = new LIN(UNB.UNA);
                    LIN.NumeroDeLigne = UNB.Cpt.ToString();
                    LIN.C212.CodeDeLObjet = Convert.ToString(row[1]).Trim();
                    LIN.C212.TypeDeCodeDeLObjet = "EN"; // UE European Article Numbering-International
                    _UNH.WriteEDIs.Add(LIN);

                    // Columns 2 to 6 are pvt, taxe1, remise, pv and qt_vte from Query.
                    decimal PriceVTax = Convert.ToDecimal(row[2]);
                    decimal Tax = Convert.ToDecimal(row[3]);
                    // A zero tax divisor becomes 1, which keeps the AAA division from throwing and
                    // makes AAA equal NTP for that row.
                    if (Tax == 0)
                    {
                        Tax = 1;
                    }
                    decimal RemisePct = Convert.ToDecimal(row[4]);
                    decimal PVente = Convert.ToDecimal(row[5]);
                    // Query excludes zero quantities with qt_vte <> 0, which keeps the divisions
                    // by Math.Abs(Qauntite) below defined.
                    int Qauntite = Convert.ToInt32(row[6]);
                    PRI PRI = new PRI(UNB.UNA);
                    PRI.C509.QualifiantDuPrix = "AAA"; // Prix net
                    // AAA is |pvt - remise| / taxe1 / |qty|: pvt 120, remise 20, taxe1 1.2, qty -2
                    // gives 100 / 1.2 / 2, about 41.67, formatted by StringDecimal.
                    PRI.C509.Prix = UNB.UNA.StringDecimal(Math.Abs((PriceVTax - RemisePct)) / Tax / Math.Abs(Qauntite));
                    PRI.C509.QualifiantDuTypeDePrix = "RTP";
                    _UNH.WriteEDIs.Add(PRI);

                    PRI = new PRI(UNB.UNA);
                    PRI.C509.QualifiantDuPrix = "NTP"; // Prix net
                    // NTP is the same unit price without the tax divisor: with the numbers above,
                    // 100 / 2 = 50.
                    PRI.C509.Prix = UNB.UNA.StringDecimal(Math.Abs((PriceVTax - RemisePct)) / Math.Abs(Qauntite));
                    PRI.C509.QualifiantDuTypeDePrix = "RTP";
                    _UNH.WriteEDIs.Add(PRI);

                    QTY QTY = new QTY(UNB.UNA);
                    QTY.C186.QualifiantDeQuantite = "160"; // Seuil d'approvisionnement
                    // The quantity keeps its sign, so a return of two pieces is written as -2
                    // while both prices stay positive.
                    QTY.C186.Quantite = Qauntite.ToString();
                    QTY.C186.QualifiantDeLUniteDeMesure = "PCE";
                    _UNH.WriteEDIs.Add(QTY);
                }
            }
        }
        protected override string Query()
        {
            StringBuilder builder = new StringBuilder();
            // The select order fixes the row indexes 0 to 10 used above. MAX(co.code) per
            // no_detvte gives one article code per detail line. The last two columns give the
            // first and last sale date of the whole result as YYYYMMDD.
            builder.Append("SELECT d.date_vte, MAX(co.code) OVER (PARTITION BY d.no_detvte), d.pvt, d.taxe1, d.remise, d.pv, d.qt_vte, a.no_magasin, m.no_marque, to_char(min(d.date_vte) OVER (), 'YYYYMMDD'),  to_char(max(d.date_vte) OVER (), 'YYYYMMDD') ");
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
            builder.Append($"WHERE e.caisse >= 0 and m.quarantaine = 0 AND c.quarantaine = 0 AND d.no_critmod IS NOT NULL and co.type = {1} AND a.no_magasin IN({RepCommon.StringSQL.GenerationIN(_Magasin)}) AND lfm.no_fournisseur = '{_ParamExportEdi.CronArgsExportEDI.No_Fournisseur?.Replace("'", "''")}' AND m.no_marque  IN({RepCommon.StringSQL.GenerationIN(_Marque)})");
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
            // Enregistrement's message and store breaks depend on this ordering.
            builder.Append(" ORDER BY d.date_vte, a.no_magasin, m.no_marque ");
            return builder.ToString();
        }
    }
}
