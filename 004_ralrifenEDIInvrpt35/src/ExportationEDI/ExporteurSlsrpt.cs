/*
 * Builds EANCOM D96A sales report (SLSRPT) interchanges from the sold lines that Query returns.
 * For each interchange, the EvUNB handler resets the line counter and creates the group that
 * receives every message. Enregistrement then walks the rows, which are sorted by brand, store and
 * sale date. It opens a new UNH message when the brand changes and a location/date block when the
 * store or day changes. Each row becomes LIN, PIA, PRI and QTY segments.
 */
using System;
using System.Collections.Generic;
using System.Text;
using TemplateObjet;
using mellaNia.EDI.Block;
using RepCommon;

namespace mellaNia.ExportationEDI
{
    /// <summary> Standard D96A Produit(s) vendu(s) </summary>
    /// <remarks> Un message par marque ; lieu et date de vente à chaque changement de magasin ou de jour </remarks>
    class ExporteurSlsrpt : ExportateurEDI
    {
        private const string Groupe = "SLSRPT";

        private UNH _UNH;
        private UNG _UNG;

        public ExporteurSlsrpt(ParamExportEdi ParamExportEdi, DateTime? DateTache)
            : base(ParamExportEdi, DateTache)
        {
            this.EvUNB += new EventHandler<UNBEventArgs>(ExportateurSlsrpt_EvUNB);
        }

        private void ExportateurSlsrpt_EvUNB(object sender, UNBEventArgs e)
        {
            // Cpt numbers the LIN segments and is reset only here, so numbering carries on across
            // all brand messages of one interchange.
            e.UNB.Cpt = 0;
            // The group is created and kept only when the interchange has none yet; Enregistrement
            // writes every message into _UNG.
            if (e.UNB.UNGs.Count == 0)
            {
                _UNG = new UNG(e.UNB.UNA);
                e.UNB.UNGs.Add(_UNG);
            }
        }

        public override string NameFile(params object[] infos)
        {
            // The infos are ignored; the name carries the current UTC time down to the
            // millisecond.
            return string.Format("SLSRPT_{0:yyyyMMdd}_{0:HHmmssfff}.edi", DateTime.UtcNow);
        }

        protected override void Enregistrement(ProgressTraitment Traitement, UNB UNB, List<UNB> UNBs, List<object[]> ListDonnee)
        {
            string NoMarque = null;
            string NoMagasin = "";
            string DateP = "";

            foreach (object[] row in ListDonnee)
            {
                Traitement.CancelCheck();
                // Rows without an EAN code (column 1) are skipped and leave the grouping state
                // unchanged.
                if (row[1] == null || row[1] == DBNull.Value)
                    continue;

                string NoMagasinDst = Convert.ToString(row[5]);
                string DateVente = string.Format("{0:yyyyMMdd}", Convert.ToDateTime(row[0]));
                if (NoMarque != Convert.ToString(row[6]))
                {
                    NoMarque = Convert.ToString(row[6]);
                    // Clearing the store forces a LOC and sale date at the start of each brand
                    // message, even when the store and day match the previous row.
                    NoMagasin = "";

                    _UNH = NouveauUNH(UNB.UNA, Groupe, "96A");
                    _UNG.UNHs.Add(_UNH);

                    BGM BGM = new BGM(UNB.UNA);
                    BGM.C002.NomDuDocumentOuMessageEnCode = "73E"; // Rapport de ventes
                    BGM.NumeroDuDocumentOuMessage = _UNH.NumeroDeReferenceDuMessage;
                    BGM.FonctionDuMessage = "9";
                    _UNH.WriteEDIs.Add(BGM);

                    _UNH.WriteEDIs.Add(NouveauDTM(UNB.UNA, "137", string.Format("{0:yyyyMMdd}", DateTime.Now))); // Envoi du document
                    // Columns 7 and 8 come from window functions over the whole result, so every
                    // message carries the first and last sale dates of the entire extract, not of
                    // its own brand.
                    _UNH.WriteEDIs.Add(NouveauDTM(UNB.UNA, "90", Convert.ToString(row[7]))); // Date de première vente
                    _UNH.WriteEDIs.Add(NouveauDTM(UNB.UNA, "91", Convert.ToString(row[8]))); // Date de dernière vente

                    NAD NAD = new NAD(UNB.UNA);
                    NAD.QualifiantDeLIntervenant = "SU"; // Fournisseur
                    NAD.C082.IdentificationDeLintervenant = _DMarque[NoMarque].IdentificationDuFournisseur;
                    NAD.C082.OrganismeResponsableDeLaListeDeCodes = "9";
                    _UNH.WriteEDIs.Add(NAD);

                    NAD = new NAD(UNB.UNA);
                    NAD.QualifiantDeLIntervenant = "BY"; // Acheteur
                    NAD.C082.IdentificationDeLintervenant = _ParamExportEdi.CronArgsExportEDI.IdentificationDeLEmetteur;
                    NAD.C082.OrganismeResponsableDeLaListeDeCodes = "9";
                    _UNH.WriteEDIs.Add(NAD);

                    CUX CUX = new CUX(UNB.UNA);
                    CUX.C504_0.QualifiantDeLUtilisationDeLaMonnaie = "2";
                    CUX.C504_0.Monnaie = "EUR";
                    CUX.C504_0.QualifiantDeLaMonnaie = "10";
                    _UNH.WriteEDIs.Add(CUX);
                }
                // A store or day change opens a new location block; this relies on the row order
                // set by Query.
                if (NoMagasin != NoMagasinDst || DateP != DateVente)
                {
                    LOC LOC = new LOC(UNB.UNA);
                    LOC.QualifiantDuLieuOuEmplacement = "162"; // Magasin
                    LOC.C517.IdentificationDuLieuOuEmplacement = _DMagasin[NoMagasinDst].IdentificationDuMagasin;
                    LOC.C517.OrganismeResponsableDeLaListeDeCodes = "9";
                    _UNH.WriteEDIs.Add(LOC);

                    _UNH.WriteEDIs.Add(NouveauDTM(UNB.UNA, "356", DateVente)); // Date de vente
                }
                NoMagasin = NoMagasinDst;
                DateP = DateVente;

                UNB.Cpt++;
                int Quantite = Convert.ToInt32(row[4]);

                LIN LIN = new LIN(UNB.UNA);
                LIN.NumeroDeLigne = UNB.Cpt.ToString();
                LIN.C212.CodeDeLObjet = Convert.ToString(row[1]).Trim();
                LIN.C212.TypeDeCodeDeLObjet = "EN";
                _UNH.WriteEDIs.Add(LIN);

                PIA PIA = new PIA(UNB.UNA);
                PIA.QualifiantDeLaFonctionIdentificationDuProduit = "1";
                PIA.C212_0.CodeDeLObjet = Convert.ToString(row[9]).Trim();
                PIA.C212_0.TypeDeCodeDeLObjet = "SA";
                _UNH.WriteEDIs.Add(PIA);

                PRI PRI = new PRI(UNB.UNA);
                PRI.C509.QualifiantDuPrix = "AAA"; // Prix net unitaire
                // The net unit price is the absolute difference of price and discount divided by
                // the absolute quantity. For example, price 30, discount 6 and quantity -2 give 24
                // / 2 = 12. Query excludes zero quantities, which keeps the divisor non-zero.
                PRI.C509.Prix = UNB.UNA.StringDecimal(Math.Abs(Convert.ToDecimal(row[2]) - Convert.ToDecimal(row[3])) / Math.Abs(Quantite));
                PRI.C509.QualifiantDuTypeDePrix = "RTP";
                _UNH.WriteEDIs.Add(PRI);

                QTY QTY = new QTY(UNB.UNA);
                // The sign of the quantity only chooses the qualifier; the quantity is sent as a
                // positive number.
                QTY.C186.QualifiantDeQuantite = Quantite < 0 ? "61" : "153"; // 61 : retour, 153 : vente
                QTY.C186.Quantite = Math.Abs(Quantite).ToString();
                QTY.C186.QualifiantDeLUniteDeMesure = "PCE";
                _UNH.WriteEDIs.Add(QTY);
            }
        }

        /// <summary>
        /// Lignes vendues : date, code EAN, prix, remise, quantité, magasin, marque, première et dernière date, modèle
        /// </summary>
        protected override string Query()
        {
            StringBuilder builder = new StringBuilder();
            // The window MAX gives every row of a sale detail line the same colour code, the
            // highest one. Columns 7 and 8 are the first and last sale dates over all returned
            // rows.
            builder.Append("SELECT d.date_vte, MAX(co.code) OVER (PARTITION BY d.no_detvte), d.pvt, d.remise, d.qt_vte, a.no_magasin, m.no_marque, to_char(min(d.date_vte) OVER (), 'YYYYMMDD'), to_char(max(d.date_vte) OVER (), 'YYYYMMDD'), m.code_modele ");
            builder.Append("FROM detvte AS d ");
            builder.Append("LEFT JOIN ligvte AS l USING(no_ligvte) ");
            builder.Append("LEFT JOIN entvte AS e USING(no_entvte) ");
            builder.Append("LEFT JOIN article AS a ON(d.no_article = a.no_article) ");
            builder.Append("LEFT JOIN critmod AS c ON(c.no_critmod = a.no_critmod) ");
            builder.Append("LEFT JOIN modele AS m ON(c.no_modele = m.no_modele) ");
            builder.Append("LEFT JOIN lienfourmarque AS lfm ON(m.no_marque = lfm.no_marque) ");
            builder.Append("LEFT JOIN critcode AS cc ON(cc.no_critmod = a.no_critmod AND cc.no_libtaille = a.no_libtaille) ");
            builder.Append($"LEFT JOIN code AS co ON(cc.no_code = co.no_code AND co.type = '{(int)CodeSolumat.Couleur}') ");
            // Kept lines have a non-zero quantity, a colour code, a non-quarantined model and
            // variant, a till of zero or more, and a selected store, brand and supplier; quotes in
            // the supplier number are doubled.
            builder.Append($"WHERE e.caisse >= 0 AND m.quarantaine = 0 AND c.quarantaine = 0 AND d.no_critmod IS NOT NULL AND co.type = {(int)CodeSolumat.Couleur} AND a.no_magasin IN({StringSQL.GenerationIN(_Magasin)}) AND lfm.no_fournisseur = '{_ParamExportEdi.CronArgsExportEDI.No_Fournisseur?.Replace("'", "''")}' AND m.no_marque IN({StringSQL.GenerationIN(_Marque)}) AND d.qt_vte <> 0 ");
            // With OneInsert, lines inserted after _Date are exported. Otherwise, sale dates run
            // from XJouDebut days before _Date up to _Date inclusive, so XJouDebut 7 covers eight
            // days.
            if (_ParamExportEdi.CronArgsExportEDI.OneInsert)
                builder.Append($"AND l.t_dateinsert > '{StringSQL.FormatSQLDateTime(_Date)}' ");
            else
                builder.Append($"AND d.date_vte >= '{StringSQL.FormatSQLDate(_Date.AddDays(-_ParamExportEdi.CronArgsExportEDI.XJouDebut))}' AND d.date_vte <= '{StringSQL.FormatSQLDate(_Date)}' ");
            // The brand, store and day grouping in Enregistrement depends on this order.
            builder.Append("ORDER BY m.no_marque, a.no_magasin, d.date_vte ");
            return builder.ToString();
        }
    }
}
