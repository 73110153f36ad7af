/*
 * Builds an EANCOM D96A INVRPT stock report from a SQL query. Query returns one row per article
 * with its EAN code, model code, quantity, store and brand, sorted by store then brand.
 * Enregistrement walks those rows and starts a new UNH message whenever the store or brand
 * changes; each message gets a BGM, two DTMs and three NADs, and each article in it gets a LIN, a
 * PIA and a QTY. The UNB event handler resets the line counter and creates the UNG group that
 * every message is added to, so it must run before Enregistrement.
 */
using System;
using System.Collections.Generic;
using System.Text;
using TemplateObjet;
using mellaNia.EDI.Block;
using RepCommon;

namespace mellaNia.ExportationEDI
{
    /// <summary> Standard D96A État des stocks (INVRPT 35) </summary>
    /// <remarks> Stock de chaque article à la date de la tâche, un message par magasin et par marque </remarks>
    class ExportateurInvrpt35 : ExportateurEDI
    {
        /// <summary>
        /// Message type passed to NouveauUNH for each store and brand message.
        /// </summary>
        protected const string Groupe = "INVRPT";
        /// <summary>
        /// Message being filled. It is replaced on each store or brand change, and AjouteNAD and
        /// the LIN, PIA and QTY steps append to whichever message is current.
        /// </summary>
        private UNH _UNH;
        /// <summary>
        /// Group that receives every UNH. It is created in the UNB handler, and Enregistrement
        /// relies on it being set.
        /// </summary>
        private UNG _UNG;

        public ExportateurInvrpt35(ParamExportEdi ParamExportEdi, DateTime? DateTache)
            : base(ParamExportEdi, DateTache)
        {
            EvUNB += new EventHandler<UNBEventArgs>(ExportateurInvrpt_EvUNB);
        }

        private void ExportateurInvrpt_EvUNB(object sender, UNBEventArgs e)
        {
            // Cpt numbers the LIN lines and is reset here, once per interchange, not once per
            // message: with 3 articles for a first store and 2 for a second, the lines are 1–3,
            // then 4–5.
            e.UNB.Cpt = 0;
            // A group is added only when the interchange has none, so the event firing again does
            // not stack groups.
            if (e.UNB.UNGs.Count == 0)
            {
                _UNG = new UNG(e.UNB.UNA);
                e.UNB.UNGs.Add(_UNG);
            }
        }

        public override string NameFile(params object[] infos)
        {
            // infos is ignored. The name holds the UTC date as yyyyMMdd and the time down to
            // milliseconds.
            return string.Format("INVRPT_{0:yyyyMMdd}_{0:HHmmssfff}.edi", DateTime.UtcNow);
        }

        protected override void Enregistrement(ProgressTraitment Traitement, UNB UNB, List<UNB> UNBs, List<object[]> ListDonnee)
        {
            // Empty starting values make the first kept row open a message, unless its store and
            // brand codes both convert to an empty string.
            string CodeMagasin = "";
            string CodeMarque = "";

            foreach (object[] o in ListDonnee)
            {
                Traitement.CancelCheck();
                // Rows with no EAN code are skipped, and so are rows whose quantity converts to 0
                // or less; a quantity of 0 or -2 produces no line.
                if (o[0] == null || o[0] == DBNull.Value || Convert.ToInt32(o[2]) <= 0)
                    continue;

                // Change detection depends on the store-then-brand ORDER BY in Query. Unsorted
                // rows would split one store and brand into several messages.
                if (CodeMagasin != Convert.ToString(o[3]) || CodeMarque != Convert.ToString(o[4]))
                {
                    CodeMagasin = Convert.ToString(o[3]);
                    CodeMarque = Convert.ToString(o[4]);

                    //Création UNH
                    _UNH = NouveauUNH(UNB.UNA, Groupe, "96A");
                    _UNG.UNHs.Add(_UNH);

                    //Création BGM
                    BGM BGM = new BGM(UNB.UNA);
                    BGM.C002.NomDuDocumentOuMessageEnCode = "35";
                    // The BGM document number reuses the reference number of the new message.
                    BGM.NumeroDuDocumentOuMessage = _UNH.NumeroDeReferenceDuMessage;
                    BGM.FonctionDuMessage = "9";
                    _UNH.WriteEDIs.Add(BGM);

                    //Création DTM : date du document et date de l'inventaire
                    _UNH.WriteEDIs.Add(NouveauDTM(UNB.UNA, "137", string.Format("{0:yyyyMMdd}", DateTime.Now)));
                    // The first DTM is the local current date and the second is the task date
                    // _Date; both are written as yyyyMMdd.
                    _UNH.WriteEDIs.Add(NouveauDTM(UNB.UNA, "366", string.Format("{0:yyyyMMdd}", _Date)));

                    //Création NAD : fournisseur, acheteur, magasin
                    AjouteNAD(UNB.UNA, "SU", _DMarque[CodeMarque].IdentificationDuFournisseur);
                    AjouteNAD(UNB.UNA, "BY", _ParamExportEdi.CronArgsExportEDI.IdentificationDeLEmetteur);
                    AjouteNAD(UNB.UNA, "GY", _DMagasin[CodeMagasin].IdentificationDuMagasin);
                }

                // Incremented before use, so the first LIN of an interchange is numbered 1.
                UNB.Cpt += 1;

                //Création LIN
                LIN LIN = new LIN(UNB.UNA);
                LIN.NumeroDeLigne = UNB.Cpt.ToString();
                LIN.C212.CodeDeLObjet = Convert.ToString(o[0]).Trim();
                LIN.C212.TypeDeCodeDeLObjet = "EN";
                _UNH.WriteEDIs.Add(LIN);

                //Création PIA
                PIA PIA = new PIA(UNB.UNA);
                PIA.QualifiantDeLaFonctionIdentificationDuProduit = "1";
                PIA.C212_0.CodeDeLObjet = Convert.ToString(o[1]).Trim();
                PIA.C212_0.TypeDeCodeDeLObjet = "SA";
                _UNH.WriteEDIs.Add(PIA);

                //Création QTY
                QTY QTY = new QTY(UNB.UNA);
                QTY.C186.QualifiantDeQuantite = "145";
                // The quantity is written as read from the row, not as the converted integer used
                // in the filter above.
                QTY.C186.Quantite = Convert.ToString(o[2]);
                QTY.C186.QualifiantDeLUniteDeMesure = "PCE";
                _UNH.WriteEDIs.Add(QTY);
            }
        }

        /// <summary>
        /// Appends the NAD to the current _UNH, so it can only run after a message has been opened.
        /// Because of the Trim, a null identification throws.
        /// </summary>
        private void AjouteNAD(UNA UNA, string Qualifiant, string Identification)
        {
            NAD NAD = new NAD(UNA);
            NAD.QualifiantDeLIntervenant = Qualifiant;
            NAD.C082.IdentificationDeLintervenant = Identification.Trim();
            NAD.C082.OrganismeResponsableDeLaListeDeCodes = "9";
            _UNH.WriteEDIs.Add(NAD);
        }

        /// <summary>
        /// Articles du fournisseur : code EAN, modèle, quantité, magasin, marque (stock reconstitué à la date de la tâche)
        /// </summary>
        protected override string Query()
        {
            // The quantity rebuilds the stock at _Date from the current stock: it adds back sales
            // dated after _Date and signed movements valued after _Date, then subtracts deliveries
            // entered after _Date. With a stock of 10, 3 sold and 2 received after the date, the
            // result is 10 + 3 - 2 = 11.
            StringBuilder sb = new StringBuilder();
            sb.Append("SELECT MAX(co.code), m.code_modele, a.stock ");
            sb.AppendFormat("+ COALESCE((SELECT SUM(d.qt_vte) FROM detvte AS d WHERE d.no_article = a.no_article AND d.date_vte > '{0}'), 0) ", StringSQL.FormatSQLDate(_Date));
            sb.AppendFormat("+ COALESCE((SELECT SUM(d.qt_mvt * d.t_sens) FROM mvtdet AS d LEFT JOIN mvtlig AS l ON(d.no_mvtlig = l.no_mvtlig) LEFT JOIN mvtmagasin AS mm ON(mm.no_mvtmagasin = l.no_mvtmagasin) WHERE d.no_article = a.no_article AND mm.datevaleur > '{0}'), 0) ", StringSQL.FormatSQLDate(_Date));
            sb.AppendFormat("- COALESCE((SELECT SUM(d.qt_liv) FROM detmvt AS d LEFT JOIN ligmvt AS l ON(d.no_ligmvt = l.no_ligmvt) LEFT JOIN entmvt AS e ON(e.no_entmvt = l.no_entmvt) WHERE d.no_article = a.no_article AND e.date_ent > '{0}' AND d.t_flag_type <= 255), 0) ", StringSQL.FormatSQLDate(_Date));
            // The column order must match the indexes o[0]..o[4] read in Enregistrement: code,
            // model, quantity, store, brand.
            sb.Append(", a.no_magasin, m.no_marque ");
            sb.Append(From());
            // Grouping by a.no_article gives one row per article; MAX picks a single code when
            // several match, and HAVING drops articles that have none.
            sb.Append("GROUP BY m.code_modele, a.stock, a.no_article, m.no_marque ");
            sb.Append("HAVING MAX(co.code) is not null ");
            sb.Append("ORDER BY a.no_magasin, m.no_marque ");
            return sb.ToString();
        }

        /// <summary>
        /// Articles des magasins et des marques actifs du fournisseur, avec leur code EAN
        /// </summary>
        protected string From()
        {
            // The WHERE conditions on m, c and lfm keep only articles whose model, criterion and
            // supplier link exist.
            StringBuilder sb = new StringBuilder();
            sb.Append("FROM article AS a ");
            sb.Append("LEFT JOIN critmod AS c ON(c.no_critmod = a.no_critmod) ");
            sb.Append("LEFT JOIN modele AS m ON(c.no_modele = m.no_modele) ");
            sb.Append("LEFT JOIN lienfourmarque AS lfm ON(m.no_marque = lfm.no_marque) ");
            sb.Append("LEFT JOIN critcode AS cc ON(cc.no_critmod = a.no_critmod AND cc.no_libtaille = a.no_libtaille) ");
            sb.AppendFormat("LEFT JOIN code AS co ON(cc.no_code = co.no_code AND co.type = '{0}') ", (int)CodeSolumat.Couleur);
            // Quotes in the supplier number are doubled for the SQL literal. The text ends on the
            // WHERE clause, so callers can append further AND conditions before their GROUP BY.
            sb.AppendFormat("WHERE m.quarantaine = 0 AND c.quarantaine = 0 AND a.no_magasin IN({0}) AND lfm.no_fournisseur = '{1}' AND m.no_marque IN({2}) ", StringSQL.GenerationIN(_Magasin), Convert.ToString(_ParamExportEdi.CronArgsExportEDI.No_Fournisseur).Replace("'", "''"), StringSQL.GenerationIN(_Marque));
            return sb.ToString();
        }
    }
}
