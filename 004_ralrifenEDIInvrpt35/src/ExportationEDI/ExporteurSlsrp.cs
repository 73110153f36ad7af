/*
 * Builds SLSRPT EDIFACT sales reports from closed sales for the configured stores, supplier and
 * brands. Query returns one row per sale detail, ordered by date and store. Enregistrement opens a
 * new UNB and UNH whenever the store or the sale day changes, writes a location/date/reference
 * header for the day, then one LIN group per non-zero quantity. Each sale header number met is
 * recorded with its store in HEntVte.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using RepCommon;
using TemplateObjet;
using IOLicence;

namespace mellaNia.ExportationEDI
{
	class ExporteurSlsrpZALTAZO : ExportateurEDI
	{
		private const string Groupe = "SLSRPT";
		EDI.Block.UNH _UNH = null;
		/// <summary>
		/// Sale header numbers and their stores, each added once. It reuses the InfoReplique type
		/// from the RECADV exporter.
		/// </summary>
		public Dictionary<long, ExporteurRecadvZALTAZO.InfoReplique> HEntVte = new Dictionary<long, ExporteurRecadvZALTAZO.InfoReplique>();

        #region constructeur

        public ExporteurSlsrpZALTAZO(ParamExportEdi ParamExportEdi, DateTime? DateTache) : base(ParamExportEdi, DateTache)
        {
			EvUNB += ExportateurInvrpt_EvUNB;
		}

		/// <summary>
		/// Same setup as in the RECADV exporter: it stamps the preparation date and time, sets Cpt
		/// to zero for LIN numbering, and ensures UNGs[0] exists.
		/// </summary>
		private void ExportateurInvrpt_EvUNB(object sender, UNBEventArgs e)
		{
			e.UNB.IdentifiantDeSyntaxe = "UNOC";
			e.UNB.S004.DateDePreparation = String.Format("{0:yyMMdd}", DateTime.Now);
			e.UNB.S004.HeureDePreparation = String.Format("{0:HHmm}", DateTime.Now);
			e.UNB.Cpt = 0;
			if (e.UNB.UNGs.Count == 0)
			{
				e.UNB.UNGs.Add(new EDI.Block.UNG(e.UNB.UNA));
			}
		}
		#endregion

		/// <summary>
		/// infos is [store identification, sale date] as added in Enregistrement, so the name is
		/// SLSRPT_&lt;store&gt;_&lt;yyyyMMdd&gt;.edi. This gives one file name per store and day.
		/// </summary>
		public override string NameFile(params object[] infos)
		{
			return String.Format("SLSRPT_{1}_{0:yyyyMMdd}.edi", (DateTime)infos[1], (String)infos[0]);
		}

		/// <summary>
		/// Magasin and DateVente hold the previous row's store and day, both compared as strings.
		/// Rows are grouped by these because Query sorts by date and then by store.
		/// </summary>
		protected override void Enregistrement(ProgressTraitment Traitement, EDI.Block.UNB UNB, List<EDI.Block.UNB> UNBs, List<object[]> ListDonnee)
		{
			string Magasin = "";
			string DateVente = "";
			
			foreach (var infos in ListDonnee)
			{
				Traitement.CancelCheck();
				// Rows with no sale date are skipped entirely. They are not recorded in HEntVte
				// and do not advance the line counter.
				if (infos[0] != null && infos[0] != DBNull.Value)
				{
					string No_Magasin = Convert.ToString(infos[7]);
					long No_Ent = Convert.ToInt64(infos[15]);
					if (!HEntVte.ContainsKey(No_Ent))
						HEntVte.Add(No_Ent, new ExporteurRecadvZALTAZO.InfoReplique(No_Ent, Convert.ToInt64(No_Magasin)));

					if (Magasin != _DMagasin[No_Magasin].IdentificationDuMagasin || DateVente != String.Format("{0:yyyyMMdd}", Convert.ToDateTime(infos[0])))
					{
						UNB = InitEDI();
						UNBs.Add(UNB);
						// Clearing DateVente makes the day-header check below succeed, so every
						// new interchange gets its LOC/DTM/RFF block even when only the store
						// changed.
						DateVente = "";
						UNB.infos.Add(_DMagasin[No_Magasin].IdentificationDuMagasin);
						UNB.infos.Add(Convert.ToDateTime(infos[0]));

						_UNH = new EDI.Block.UNH(UNB.UNA);
						_UNH.NumeroDeReferenceDuMessage = CalCulNoEdi();
						_UNH.S009.IdentificationTypeDeMessage = Groupe;
						_UNH.S009.NumeroDeLaVersionDuMessage = "D";
						_UNH.S009.NumeroDEdition = "96A";
						_UNH.S009.AgenceDeControle = "UN";
						_UNH.S009.CodeAttribueParLAssociation = "EAN004";
						UNB.UNGs[0].UNHs.Add(_UNH);

						EDI.Block.BGM bgm = new EDI.Block.BGM(UNB.UNA);
						bgm.C002.NomDuDocumentOuMessageEnCode = "11";
						bgm.C002.OrganismeResponsableDeLaListeDeCodes = "";
						bgm.NumeroDuDocumentOuMessage = _UNH.NumeroDeReferenceDuMessage;
						_UNH.WriteEDIs.Add(bgm);

						var dtm = new EDI.Block.DTM(UNB.UNA);
						dtm.C507.QualifiantDeLaDateOuHeureOuPeriode = "137";
						dtm.C507.DateOuHeureOuPeriode = String.Format("{0:yyyyMMdd}", DateTime.Now);
						dtm.C507.QualifiantDuFormatDeLaDateOuHeureOuPeriode = "102";
						_UNH.WriteEDIs.Add(dtm);

						var nad = new EDI.Block.NAD(UNB.UNA);
						nad.QualifiantDeLIntervenant = "BY";
						nad.C082.IdentificationDeLintervenant = _ParamExportEdi.CronArgsExportEDI.IdentificationDeLEmetteur;
						nad.C082.OrganismeResponsableDeLaListeDeCodes = "91";
						_UNH.WriteEDIs.Add(nad);

						var nad1 = new EDI.Block.NAD(UNB.UNA);
						nad1.QualifiantDeLIntervenant = "SU";
						nad1.C082.IdentificationDeLintervenant = _ParamExportEdi.CronArgsExportEDI.IdentificationDuDestinataire;
						nad1.C082.OrganismeResponsableDeLaListeDeCodes = "9";
						_UNH.WriteEDIs.Add(nad1);
					}

					// Columns 10 and 11 are CompterPassage sums for the store and day, taken over
					// sens 0 or 1 and sens 0 or 2. They are sent as the IN and OUT references.
					if (DateVente != String.Format("{0:yyyyMMdd}", Convert.ToDateTime(infos[0])))
					{
						var loc = new EDI.Block.LOC(UNB.UNA);
						loc.QualifiantDuLieuOuEmplacement = "150";
						loc.C517.IdentificationDuLieuOuEmplacement = _DMagasin[No_Magasin].IdentificationDuMagasin;
						loc.C517.OrganismeResponsableDeLaListeDeCodes = "91";
						_UNH.WriteEDIs.Add(loc);

						var dtma = new EDI.Block.DTM(UNB.UNA);
						dtma.C507.QualifiantDeLaDateOuHeureOuPeriode = "356";
						dtma.C507.DateOuHeureOuPeriode = String.Format("{0:yyyyMMdd}", Convert.ToDateTime(infos[0]));
						dtma.C507.QualifiantDuFormatDeLaDateOuHeureOuPeriode = "102";
						_UNH.WriteEDIs.Add(dtma);

						var rff = new EDI.Block.RFF(UNB.UNA);
						rff.C506.QualifiantDeLaReference = "IN";
						rff.C506.NumeroDeLaReference = Convert.ToString(infos[10]);
						rff.C506.NumeroDeLaLigne = "1";
						_UNH.WriteEDIs.Add(rff);

						var rff1 = new EDI.Block.RFF(UNB.UNA);
						rff1.C506.QualifiantDeLaReference = "OUT";
						rff1.C506.NumeroDeLaReference = Convert.ToString(infos[11]);
						rff1.C506.NumeroDeLaLigne = "1";
						_UNH.WriteEDIs.Add(rff1);
					}
					// The counter grows for every kept row before the quantity test, so a
					// zero-quantity row still uses up a line number.
					UNB.Cpt++;
					Magasin = _DMagasin[No_Magasin].IdentificationDuMagasin;
					DateVente = String.Format("{0:yyyyMMdd}", Convert.ToDateTime(infos[0]));
					decimal pvt = Convert.ToDecimal(infos[2]);
					decimal taxe = Convert.ToDecimal(infos[3]);
					decimal remise = Convert.ToDecimal(infos[4]);
					decimal montantttc = Convert.ToDecimal(infos[5]);
					int qtvte = Convert.ToInt32(infos[6]);

					if (qtvte != 0)
					{
						EDI.Block.LIN lin = new EDI.Block.LIN(UNB.UNA);
						lin.NumeroDeLigne = UNB.Cpt.ToString();
						lin.C212.CodeDeLObjet = Convert.ToString(infos[1]).Trim();
						lin.C212.TypeDeCodeDeLObjet = "EN"; //ean 13
						_UNH.WriteEDIs.Add(lin);

						var rff = new EDI.Block.RFF(UNB.UNA);
						rff.C506.QualifiantDeLaReference = "PL";
						rff.C506.NumeroDeLaReference = Convert.ToString(infos[9]);
						rff.C506.NumeroDeLaLigne = "1";
						_UNH.WriteEDIs.Add(rff);

						// A discount block is written when the unit price (column 5) times the
						// quantity exceeds the line total (column 2), or when a discount is
						// present. Example: price 10, quantity 2, total 18, discount 0 gives 20 >
						// 18, MOA 2 and PRI 18.
						if (Math.Abs(montantttc * qtvte) > Math.Abs(pvt) || Math.Abs(remise) != 0)
						{
							var rff1 = new EDI.Block.RFF(UNB.UNA);
							rff1.C506.QualifiantDeLaReference = "PD";
							rff1.C506.NumeroDeLaReference = "00001";
							rff1.C506.NumeroDeLaLigne = "1";
							rff1.C506.NumeroDeVersionDeLaReference = "ZREM";
							_UNH.WriteEDIs.Add(rff1);


							var moa = new EDI.Block.MOA(UNB.UNA);
							moa.C516.QualifiantDuTypeDeMontantMonetaire = "142";
							moa.C516.MontantMonetaire = UNB.UNA.StringDecimal(Math.Abs(montantttc * qtvte) - Math.Abs(pvt) + Math.Abs(remise));
							_UNH.WriteEDIs.Add(moa);
						}

						var pri = new EDI.Block.PRI(UNB.UNA);
						pri.C509.QualifiantDuPrix = "NTP";
						pri.C509.Prix = UNB.UNA.StringDecimal(Math.Abs(pvt) - Math.Abs(remise));
						pri.C509.QualifiantDuTypeDePrix = "RTP";
						_UNH.WriteEDIs.Add(pri);

						var qty = new EDI.Block.QTY(UNB.UNA);
						// The quantity sign only picks the qualifier: negative quantities get 61,
						// others get 153. The amount itself is written as an absolute value.
						if (qtvte < 0)
						{
							qty.C186.QualifiantDeQuantite = "61";
						}
						else
						{
							qty.C186.QualifiantDeQuantite = "153";
						}
						qty.C186.Quantite = Math.Abs(qtvte).ToString();
						qty.C186.QualifiantDeLUniteDeMesure = "PCE";
						_UNH.WriteEDIs.Add(qty);
					}

				}
			}
		}

        #region Methode Fonction

        /// <summary>
        /// Columns: 0 sale date, 1 highest code of type 1 per detail, 2 line total, 3 tax, 4
        /// discount, 5 unit price, 6 quantity, 7 store, 8 brand, 9 sale line, 10/11 passage counts,
        /// 12 detail, 13 low 14 bits of n_debit, 14 n_debit shifted right by 14 bits, 15 sale
        /// header.
        /// </summary>
        protected override string Query()
		{
			StringBuilder StrBld = new StringBuilder();
			StrBld.Append("SELECT distinct d.date_vte, MAX(co.code) OVER(PARTITION BY d.no_detvte), d.pvt, d.taxe1, d.remise, d.pv, d.qt_vte, a.no_magasin, m.no_marque, d.no_ligvte, COALESCE((SELECT sum(c1.passage) FROM CompterPassage AS c1 WHERE c1.no_magasin = e.no_magasin AND c1.date = e.date_vte and (c1.sens = 0 or c1.sens = 1)), 0), COALESCE((SELECT sum(c2.passage) FROM CompterPassage AS c2 WHERE c2.no_magasin = e.no_magasin AND c2.date = e.date_vte and (c2.sens = 0 or c2.sens = 2)), 0), no_detvte, n_debit & 16383, n_debit >> 14, e.no_entvte ");
			StrBld.Append("FROM detvte AS d ");
			StrBld.Append("LEFT JOIN ligvte AS l USING(no_ligvte) ");
			StrBld.Append("LEFT JOIN entvte AS e USING(no_entvte) ");
			StrBld.Append("LEFT JOIN article AS a ON(d.no_article = a.no_article) ");
			StrBld.Append("LEFT JOIN critmod AS c ON(c.no_critmod = a.no_critmod) ");
			StrBld.Append("LEFT JOIN modele AS m ON(c.no_modele = m.no_modele) ");
			StrBld.Append("LEFT JOIN lienfourmarque AS lfm ON(m.no_marque = lfm.no_marque) ");
			StrBld.Append("LEFT JOIN critcode AS cc ON(cc.no_critmod = a.no_critmod AND cc.no_libtaille = a.no_libtaille) ");
			StrBld.AppendFormat("LEFT JOIN code AS co ON(cc.no_code = co.no_code AND co.type = '{0}') ", 1);
			StrBld.AppendFormat("WHERE e.caisse >= 0 and m.quarantaine = 0 AND c.quarantaine = 0 AND d.no_critmod IS NOT NULL AND a.no_magasin IN({0}) AND lfm.no_fournisseur = '{1}' AND m.no_marque  IN({2}) AND e.cloture AND d.qt_vte <> 0 AND e.flag & 1 = 0 ", RepCommon.StringSQL.GenerationIN(_Magasin), Convert.ToString(_ParamExportEdi.CronArgsExportEDI.No_Fournisseur).Replace("'", "''"), RepCommon.StringSQL.GenerationIN(_Marque));
			// Keeps only sale headers whose whole store-and-day group is closed and has flag bit 1
			// clear. One open or flagged header holds back that store's entire day.
			StrBld.AppendFormat(" and no_entvte IN(SELECT unnest(no) FROM (SELECT array_accum(no_entvte) as no FROM entvte as e WHERE e.no_magasin IN({0}) \r\n                                  GROUP BY no_magasin, date_vte\r\n                                  HAVING bool_and(e.flag & 1 = 0) and bool_and(cloture)) as ssssss) ", RepCommon.StringSQL.GenerationIN(_Magasin));
			// Date comes before store so that Enregistrement sees each store and day as one run of
			// rows. The n_debit parts then fix the order within that run.
			StrBld.Append("ORDER BY d.date_vte, a.no_magasin, m.no_marque, n_debit & 16383, n_debit >> 14 ");

			return StrBld.ToString();
		}
		#endregion

	}
}
