/*
 * Turns article stock into an EDIFACT INVRPT interchange, with one message per store and brand
 * pair. Query selects each article's code, model, stock, store and brand, sorted by store then
 * brand. Enregistrement receives these rows as object arrays. Whenever the store or brand changes,
 * it opens a new UNH with its BGM, DTM, NAD and RFF header, then appends LIN, IMD and QTY for
 * every row. The UNB event handler, attached in the constructor, creates the UNG that those
 * messages go into and resets the line counter, so Enregistrement depends on that event having run
 * for the interchange first.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

using TemplateObjet;

using mellaNia.EDI.Block;

using RepCommon;

namespace mellaNia.ExportationEDI
{
    class ExportateurInvrpt35Bestseller2010 : ExportateurEDI
    {
        /// <summary>
        /// Message type written into the S009 of every UNH.
        /// </summary>
        private const string Groupe = "INVRPT";
        /// <summary>
        /// Message currently being filled. It is replaced at each store or brand change, and every
        /// LIN, IMD and QTY goes into whichever message is current.
        /// </summary>
        private UNH _UNH;

        /// <summary>
        /// Group created by the UNB handler; every new message is added to it.
        /// </summary>
        private UNG _UNG;

        public ExportateurInvrpt35Bestseller2010(ParamExportEdi ParamExportEdi, DateTime? DateTache)
            : base(ParamExportEdi, DateTache)
        {
            // Enregistrement adds its messages to the _UNG this handler creates, so the event must
            // be raised for the interchange before rows are written.
            EvUNB += new EventHandler<UNBEventArgs>(ExportateurInvrpt_EvUNB);
        }

        private void ExportateurInvrpt_EvUNB(object sender, UNBEventArgs e)
        {
            // UNA is forced out and the syntax is set to UNOC. Cpt is reset to 0 because
            // Enregistrement numbers its LIN segments from it.
            e.UNB.UNA.ForceWrite();
            e.UNB.IdentifiantDeSyntaxe = "UNOC";
            e.UNB.Cpt = 0;

            // A group is created only when the interchange has none, so a second event for the
            // same UNB adds no second group and _UNG keeps its previous value.
            if (e.UNB.UNGs.Count == 0)
            {
                _UNG = new UNG(e.UNB.UNA);
                e.UNB.UNGs.Add(_UNG);
            }
        }

        public override string NameFile(params object[] infos)
        {
            // Both format items read argument 0, so the date and time come from one UTC reading.
            // The name has day, month, four-digit year, then hours, minutes and seconds with no
            // separators, followed by the emitter identification.
            return string.Format("INV_{0:ddMMyyyy}{0:HHmmss}_{1}.edi", DateTime.UtcNow, _ParamExportEdi.CronArgsExportEDI.IdentificationDeLEmetteur);
        }

        protected override void Enregistrement(ProgressTraitment Traitement, UNB UNB, List<UNB> UNBs, List<object[]> ListDonnee)
        {
            // Store and brand of the current message. They start empty, so the first row with a
            // code normally opens a message.
            string CodeMagasin = "";
            string CodeMarque = "";

            foreach (object[] o in ListDonnee)
            {
                // Cancellation is checked once per row, including rows that are skipped below.
                Traitement.CancelCheck();

                // Rows with no code in column 0 are skipped entirely and do not advance the line
                // counter.
                if (o[0] != null && o[0] != DBNull.Value)
                {
                    // Rows arrive sorted by store then brand, so each pair is contiguous and gets
                    // one message. For example, rows (store 1, brand A), (1, A), (1, B) yield two
                    // messages, and the first holds two LIN groups.
                    if (CodeMagasin != Convert.ToString(o[3]) || CodeMarque != Convert.ToString(o[4]))
                    {
                        CodeMagasin = Convert.ToString(o[3]);
                        CodeMarque = Convert.ToString(o[4]);

                        //Création UNH
                        _UNH = new UNH(UNB.UNA);
                        // The same reference is reused as the BGM document number below.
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
                        BGM.C002.OrganismeResponsableDeLaListeDeCodes = "";
                        BGM.FonctionDuMessage = "9";
                        BGM.NumeroDuDocumentOuMessage = _UNH.NumeroDeReferenceDuMessage;

                        _UNH.WriteEDIs.Add(BGM);

                        //Création DTM
                        DTM DTM = new DTM(UNB.UNA);
                        DTM.C507.QualifiantDeLaDateOuHeureOuPeriode = "137";
                        // This DTM carries today's local date, while DTM2 carries _Date; 102 is
                        // the qualifier for the yyyyMMdd form both use.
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
                        // The supplier comes from the brand lookup and the buyer from the export
                        // parameters. The store identifier and the RFF reference come from the
                        // store lookup. Both lookups are keyed by the string codes read from
                        // columns 3 and 4.
                        NAD.C082.IdentificationDeLintervenant = _DMarque[CodeMarque].IdentificationDuFournisseur;
                        NAD.C082.OrganismeResponsableDeLaListeDeCodes = "9";

                        _UNH.WriteEDIs.Add(NAD);

                        //Création NAD
                        NAD NAD2 = new NAD(UNB.UNA);
                        NAD2.QualifiantDeLIntervenant = "BY";
                        NAD2.C082.IdentificationDeLintervenant = _ParamExportEdi.CronArgsExportEDI.IdentificationDeLEmetteur;
                        NAD2.C082.OrganismeResponsableDeLaListeDeCodes = "9";

                        _UNH.WriteEDIs.Add(NAD2);

                        //Création NAD
                        NAD NAD3 = new NAD(UNB.UNA);
                        NAD3.QualifiantDeLIntervenant = "GY";
                        NAD3.C082.IdentificationDeLintervenant = _DMagasin[CodeMagasin].IdentificationDuMagasin;
                        NAD3.C082.OrganismeResponsableDeLaListeDeCodes = "9";

                        _UNH.WriteEDIs.Add(NAD3);

                        //Création RFF
                        RFF RFF = new RFF(UNB.UNA);
                        RFF.C506.QualifiantDeLaReference = "SD";
                        RFF.C506.NumeroDeLaReference = _DMagasin[CodeMagasin].CodeInterne_API;

                        _UNH.WriteEDIs.Add(RFF);
                    }

                    // Cpt is incremented before use, so lines start at 1. It is not reset per
                    // message: if the first message has three lines, the next message's first LIN
                    // is 4.
                    UNB.Cpt += 1;

                    //Création LIN
                    LIN LIN = new LIN(UNB.UNA);
                    LIN.NumeroDeLigne = UNB.Cpt.ToString();
                    // Column 0 holds the MAX(co.code) value; it is trimmed and sent as an EN item
                    // number.
                    LIN.C212.CodeDeLObjet = Convert.ToString(o[0]).Trim();
                    LIN.C212.TypeDeCodeDeLObjet = "EN";

                    _UNH.WriteEDIs.Add(LIN);

                    //Création IMD
                    IMD IMD = new IMD(UNB.UNA);
                    IMD.ItemDescritionCode = "A";
                    IMD.ItemChatacteristicCode = "DSC";
                    IMD.C273.ItemDecritpion = Convert.ToString(o[1]).Trim();

                    _UNH.WriteEDIs.Add(IMD);

                    //Création QTY
                    QTY QTY = new QTY(UNB.UNA);
                    QTY.C186.QualifiantDeQuantite = "145";
                    // Stock from column 2 is written through Convert.ToString with no decimal
                    // formatting.
                    QTY.C186.Quantite = Convert.ToString(o[2]);
                    QTY.C186.QualifiantDeLUniteDeMesure = "PCE";

                    _UNH.WriteEDIs.Add(QTY);
                }
            }
        }

        protected override string Query()
        {
            StringBuilder sb = new StringBuilder();
            // The column order here fixes the indexes Enregistrement reads: 0 code, 1 model code,
            // 2 stock, 3 store, 4 brand.
            sb.Append("SELECT MAX(co.code), m.code_modele, a.stock, a.no_magasin, m.no_marque ");
            sb.Append("FROM article AS a ");
            sb.Append("LEFT JOIN critmod AS c ON(c.no_critmod = a.no_critmod) ");
            sb.Append("LEFT JOIN modele AS m ON(c.no_modele = m.no_modele) ");
            sb.Append("LEFT JOIN lienfourmarque AS lfm ON(m.no_marque = lfm.no_marque) ");
            sb.Append("LEFT JOIN critcode AS cc ON(cc.no_critmod = a.no_critmod AND cc.no_libtaille = a.no_libtaille) ");
            // Only codes of type 1 are joined.
            sb.AppendFormat("LEFT JOIN code AS co ON(cc.no_code = co.no_code AND co.type = '{0}') ", 1);
            // The store and brand lists go through StringSQL.GenerationIN. The supplier number has
            // its single quotes doubled before being placed between quotes.
            sb.AppendFormat("WHERE m.quarantaine = 0 AND c.quarantaine = 0 AND a.no_magasin IN({0}) AND lfm.no_fournisseur = '{1}' AND m.no_marque  IN({2})", StringSQL.GenerationIN(_Magasin), Convert.ToString((object)_ParamExportEdi.CronArgsExportEDI.No_Fournisseur).Replace("'", "''"), StringSQL.GenerationIN(_Marque));
            sb.Append("GROUP BY m.code_modele, a.stock, a.no_article, m.no_marque ");
            // Articles with no type-1 code are dropped here, so column 0 is normally filled by the
            // time rows reach Enregistrement.
            sb.Append("HAVING MAX(co.code) is not null ");
            // This ordering is what lets Enregistrement open one message per store and brand run.
            sb.Append("ORDER BY a.no_magasin, m.no_marque ");

            return sb.ToString();
        }
    }
}
