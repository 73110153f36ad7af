/*
 * Builds an EDIFACT SLSRPT sales report from sales rows read by an SQL query, as a subclass of the
 * ExportateurEDI base class. The constructor hooks a UNB handler that resets the line counter and
 * makes sure the interchange has one UNG group. Enregistrement then walks the query rows in order:
 * each supplier-id change opens a new UNH message with header segments, each store or sale-day
 * change adds a LOC/DTM group, and every row adds one LIN line with its description, prices and
 * quantity. Query supplies those rows, ordered by sale date, store and brand.
 */
using System;
using RepCommon;
using TemplateObjet;
using mellaNia.EDI.Block;
using System.Collections.Generic;

namespace mellaNia.ExportationEDI
{
	class ExporteurSlsrptBestseller2010 : ExportateurEDI
	{
		const string Groupe = "SLSRPT";
		/// <summary>
		/// Message that currently receives segments; Enregistrement replaces it on each supplier-id
		/// change.
		/// </summary>
		UNH _UNH;
		/// <summary>
		/// Group that new UNH messages are appended to; only the UNB handler assigns it, so
		/// Enregistrement relies on that handler having set it.
		/// </summary>
		UNG _UNG;

		public ExporteurSlsrptBestseller2010(ParamExportEdi ParamExportEdi, DateTime? DateTache)
			: base(ParamExportEdi, DateTache)
		{
			EvUNB += new EventHandler<ExportateurEDI.UNBEventArgs>(ExportateurInvrpt_EvUNB);
		}

		void ExportateurInvrpt_EvUNB(object sender, ExportateurEDI.UNBEventArgs e)
		{
			// Forces the UNA service string to be written and sets the syntax identifier before
			// any segment is added.
			e.UNB.UNA.ForceWrite();
			e.UNB.IdentifiantDeSyntaxe = "UNOC";
			// Cpt restarts at zero per interchange; Enregistrement increments it per kept row and
			// uses it as the LIN line number.
			e.UNB.Cpt = 0;
			// A bare UNG is added only when the UNB has no group yet, so an existing group is
			// reused and never duplicated.
			if (e.UNB.UNGs.Count == 0)
			{
				_UNG = new UNG(e.UNB.UNA);
				e.UNB.UNGs.Add(_UNG);
			}
		}

		public override string NameFile(params object[] infos)
		{
			// Name uses the current UTC time (day-month-year, then time of day) followed by the
			// sender identification from the cron arguments.
			String str = String.Format("SLS_{0:ddMMyyyy}{0:HHmmss}_{1}.edi", DateTime.UtcNow, _ParamExportEdi.CronArgsExportEDI.IdentificationDeLEmetteur);
			return str;
		}

		protected override void Enregistrement(ProgressTraitment Traitement, UNB UNB, List<UNB> UNBs, List<object[]> ListDonnee)
		{
			// IdMagasin and DateVte hold the store and sale day of the previous row, to detect
			// when a new LOC/DTM group is needed.
			String IdMagasin = "";
			String DateVte = "";
			string MarqueActu = "";
			// IdMarqueActu holds the supplier id of the open message; a new UNH starts whenever a
			// row's supplier id differs from it.
			string IdMarqueActu = "-%ù^^plmklsdghrezheahaegdfsfdsdfzr  q   dqsdqftt";

			foreach (object[] detail in ListDonnee)
			{
				Traitement.CancelCheck();
				// Rows with no sale date are skipped entirely and do not advance the line counter.
				if (detail[0] != null && detail[0] != DBNull.Value)
				{
					UNB.Cpt++;
					String NoMagasin = Convert.ToString(detail[7]);
					string NewMarque = _DMarque[Convert.ToString(detail[8])].IdentificationDuFournisseur;

					// Rows are ordered by date before brand, so a brand that comes back after
					// another one opens another UNH rather than rejoining its earlier message.
					if (IdMarqueActu != NewMarque)//Changement marque
					{
						IdMarqueActu = NewMarque;
						MarqueActu = Convert.ToString(detail[8]);
						// Clearing the last store forces the LOC/DTM group to be written again at
						// the start of the new message.
						IdMagasin = "";
						_UNH = new UNH(UNB.UNA);
						_UNH.NumeroDeReferenceDuMessage = CalCulNoEdi();
						_UNH.S009.IdentificationTypeDeMessage = Groupe;
						_UNH.S009.NumeroDeLaVersionDuMessage = "D";
						_UNH.S009.NumeroDEdition = "96A";
						_UNH.S009.AgenceDeControle = "UN";
						_UNH.S009.CodeAttribueParLAssociation = "EAN004";
						_UNG.UNHs.Add(_UNH);

						BGM BGM = new BGM(UNB.UNA);
						BGM.C002.NomDuDocumentOuMessageEnCode = "73E";
						BGM.C002.OrganismeResponsableDeLaListeDeCodes = "9";
						BGM.NumeroDuDocumentOuMessage = _UNH.NumeroDeReferenceDuMessage;
						_UNH.WriteEDIs.Add(BGM);

						DTM DTM = new DTM(UNB.UNA);
						DTM.C507.QualifiantDeLaDateOuHeureOuPeriode = "137";
						DTM.C507.DateOuHeureOuPeriode = System.String.Format("{0:yyyyMMdd}", System.DateTime.Now);
						DTM.C507.QualifiantDuFormatDeLaDateOuHeureOuPeriode = "102";
						_UNH.WriteEDIs.Add(DTM);

						DTM DTM1 = new DTM(UNB.UNA);
						DTM1.C507.QualifiantDeLaDateOuHeureOuPeriode = "90";
						// Columns 9 and 10 come from min and max of the sale date over the whole
						// result, already formatted as yyyyMMdd, so every message carries the same
						// period.
						DTM1.C507.DateOuHeureOuPeriode = detail[9].ToString();
						DTM1.C507.QualifiantDuFormatDeLaDateOuHeureOuPeriode = "102";
						_UNH.WriteEDIs.Add(DTM1);

						DTM DTM2 = new DTM(UNB.UNA);
						DTM2.C507.QualifiantDeLaDateOuHeureOuPeriode = "91";
						DTM2.C507.DateOuHeureOuPeriode = detail[10].ToString();
						DTM2.C507.QualifiantDuFormatDeLaDateOuHeureOuPeriode = "102";
						_UNH.WriteEDIs.Add(DTM2);

						NAD NAD = new NAD(UNB.UNA);
						NAD.QualifiantDeLIntervenant = "SU";
						NAD.C082.IdentificationDeLintervenant = _DMarque[MarqueActu].IdentificationDuFournisseur;
						NAD.C082.OrganismeResponsableDeLaListeDeCodes = "9";
						_UNH.WriteEDIs.Add(NAD);

						NAD NAD3 = new NAD(UNB.UNA);
						NAD3.QualifiantDeLIntervenant = "BY";
						NAD3.C082.IdentificationDeLintervenant = _ParamExportEdi.CronArgsExportEDI.IdentificationDeLEmetteur;
						NAD3.C082.OrganismeResponsableDeLaListeDeCodes = "9";
						_UNH.WriteEDIs.Add(NAD3);

						RFF RFF15 = new RFF(UNB.UNA);
						RFF15.C506.QualifiantDeLaReference = "SD";
						// The store dictionary must contain the row's store number; a missing key
						// throws and stops the export.
						RFF15.C506.NumeroDeLaReference = _DMagasin[NoMagasin].CodeInterne_API;
						_UNH.WriteEDIs.Add(RFF15);

						CUX CUX = new CUX(UNB.UNA);
						CUX.C504_0.QualifiantDeLUtilisationDeLaMonnaie = "2";
						CUX.C504_0.Monnaie = "EUR";
						CUX.C504_0.QualifiantDeLaMonnaie = "10";
						_UNH.WriteEDIs.Add(CUX);
					}
					// A new LOC group is written when either the store or the sale day differs
					// from the previous row, compared as yyyyMMdd text.
					if (IdMagasin != _DMagasin[NoMagasin].IdentificationDuMagasin || DateVte != String.Format("{0:yyyyMMdd}", Convert.ToDateTime(detail[0])))
					{
						LOC LOC = new LOC(UNB.UNA);
						LOC.QualifiantDuLieuOuEmplacement = "162";
						LOC.C517.IdentificationDuLieuOuEmplacement = _DMagasin[NoMagasin].IdentificationDuMagasin;
						LOC.C517.OrganismeResponsableDeLaListeDeCodes = "9";
						_UNH.WriteEDIs.Add(LOC);

						DTM DTM = new DTM(UNB.UNA);
						DTM.C507.QualifiantDeLaDateOuHeureOuPeriode = "90";
						// Unlike the Steetone exporter, this group repeats the report period
						// bounds (parsed back via getDateTime) rather than the row's own sale
						// date.
						DTM.C507.DateOuHeureOuPeriode = String.Format("{0:yyyyMMdd}", this.getDateTime(detail[9]));
						DTM.C507.QualifiantDuFormatDeLaDateOuHeureOuPeriode = "102";
						_UNH.WriteEDIs.Add(DTM);

						DTM DTM1 = new DTM(UNB.UNA);
						DTM1.C507.QualifiantDeLaDateOuHeureOuPeriode = "91";
						DTM1.C507.DateOuHeureOuPeriode = String.Format("{0:yyyyMMdd}", this.getDateTime(detail[10]));
						DTM1.C507.QualifiantDuFormatDeLaDateOuHeureOuPeriode = "102";
						_UNH.WriteEDIs.Add(DTM1);

					}
					IdMagasin = _DMagasin[NoMagasin].IdentificationDuMagasin;
					DateVte = String.Format("{0:yyyyMMdd}", Convert.ToDateTime(detail[0]));

					LIN LIN = new LIN(UNB.UNA);
					// Because Cpt is never reset inside this loop, line numbers keep rising across
					// messages: rows 1–3 in one UNH and the next row in another get 1, 2, 3, 4.
					LIN.NumeroDeLigne = UNB.Cpt.ToString();
					LIN.C212.CodeDeLObjet = Convert.ToString(detail[1]).Trim();
					LIN.C212.TypeDeCodeDeLObjet = "EN";
					_UNH.WriteEDIs.Add(LIN);

					IMD IMD = new IMD(UNB.UNA);
					IMD.ItemDescritionCode = "A";
					IMD.ItemChatacteristicCode = "DSC";
					// Column 11 is m.code_modele from the query.
					IMD.C273.ItemDecritpion = Convert.ToString(detail[11]).Trim();
					_UNH.WriteEDIs.Add(IMD);

					RFF RFF2 = new RFF(UNB.UNA);
					RFF2.C506.QualifiantDeLaReference = "SD";
					RFF2.C506.NumeroDeLaReference = _DMagasin[NoMagasin].CodeArticle_ZZZ;
					_UNH.WriteEDIs.Add(RFF2);

					decimal pvt = Convert.ToDecimal(detail[2]);
					decimal taxe1 = Convert.ToDecimal(detail[3]);

					decimal remise = Convert.ToDecimal(detail[4]);
					decimal pv = Convert.ToDecimal(detail[5]);
					int qt = Convert.ToInt32(detail[6]);

					decimal pamp = Convert.ToDecimal(detail[12]);

					PRI PRI1 = new PRI(UNB.UNA);
					PRI1.C509.QualifiantDuPrix = "AAA";
					// Price AAA is pamp times quantity, made positive: pamp 12.50 with qt -2 gives
					// 25.00.
					PRI1.C509.Prix = UNB.UNA.StringDecimal(System.Math.Abs(pamp * qt));
					PRI1.C509.QualifiantDuTypeDePrix = "RTP";
					_UNH.WriteEDIs.Add(PRI1);

					PRI PRI2 = new PRI(UNB.UNA);
					PRI2.C509.QualifiantDuPrix = "AAE";
					// Price AAE is pvt minus remise, made positive: pvt 40 and remise 5 give 35.
					PRI2.C509.Prix = UNB.UNA.StringDecimal(System.Math.Abs((pvt - remise)));
					PRI2.C509.QualifiantDuTypeDePrix = "RTP";
					_UNH.WriteEDIs.Add(PRI2);

					// Returns keep their sign out of the value: qt -3 is written as qualifier 61
					// with quantity 3, while qt 2 stays qualifier 153 with 2.
					if (qt >= 0)
					{
						QTY QTY = new QTY(UNB.UNA);
						QTY.C186.QualifiantDeQuantite = "153";
						QTY.C186.Quantite = qt.ToString();
						QTY.C186.QualifiantDeLUniteDeMesure = "PCE";
						_UNH.WriteEDIs.Add(QTY);
					}
					else
					{
						QTY QTY = new QTY(UNB.UNA);
						QTY.C186.QualifiantDeQuantite = "61";
						QTY.C186.Quantite = (-qt).ToString();
						QTY.C186.QualifiantDeLUniteDeMesure = "PCE";
						_UNH.WriteEDIs.Add(QTY);
					}
				}
			}
		}

		/// <summary>
		/// Parses a yyyyMMdd string: characters 0–3 give the year, 4–5 the month and 6–7 the day;
		/// shorter or non-numeric input throws.
		/// </summary>
		private DateTime getDateTime(object value)
		{
			String v = value.ToString();
			return new DateTime(Convert.ToInt32(v.Substring(0, 4)), Convert.ToInt32(v.Substring(4, 2)), Convert.ToInt32(v.Substring(6, 2)));
		}

		protected override String Query()
		{
			System.Text.StringBuilder sql = new System.Text.StringBuilder();
			// Column order here fixes the detail[] indexes read by Enregistrement; changing it
			// shifts every index.
			sql.Append("SELECT d.date_vte, MAX(co.code) OVER (PARTITION BY d.no_detvte), d.pvt, d.taxe1, d.remise, d.pv, d.qt_vte, a.no_magasin, m.no_marque, to_char(min(d.date_vte) OVER (), 'YYYYMMDD'),  to_char(max(d.date_vte) OVER (), 'YYYYMMDD'), m.code_modele, d.pamp ");
			sql.Append("FROM detvte AS d ");
			sql.Append("LEFT JOIN ligvte AS l USING(no_ligvte) ");
			sql.Append("LEFT JOIN entvte AS e USING(no_entvte) ");
			sql.Append("LEFT JOIN article AS a ON(d.no_article = a.no_article) ");
			sql.Append("LEFT JOIN critmod AS c ON(c.no_critmod = a.no_critmod) ");
			sql.Append("LEFT JOIN modele AS m ON(c.no_modele = m.no_modele) ");
			sql.Append("LEFT JOIN lienfourmarque AS lfm ON(m.no_marque = lfm.no_marque) ");
			sql.Append("LEFT JOIN critcode AS cc ON(cc.no_critmod = a.no_critmod AND cc.no_libtaille = a.no_libtaille) ");
			// Only colour-type codes are joined, and MAX over each detail row keeps a single code
			// per sale detail.
			sql.AppendFormat("LEFT JOIN code AS co ON(cc.no_code = co.no_code AND co.type = '{0}') ", (int)CodeSolumat.Couleur);
			// Single quotes in the supplier number are doubled before it is placed in the quoted
			// literal; the co.type test in WHERE drops rows whose colour join found nothing, since
			// NULL fails the comparison.
			sql.AppendFormat("WHERE e.caisse >= 0 and m.quarantaine = 0 AND c.quarantaine = 0 AND d.no_critmod IS NOT NULL " +
                " and co.type = {3} " +
                " AND a.no_magasin IN({0}) AND lfm.no_fournisseur = '{1}' AND m.no_marque  IN({2})",
			StringSQL.GenerationIN(_Magasin),
			(_ParamExportEdi.CronArgsExportEDI.No_Fournisseur + "").Replace("'", "''"),
			StringSQL.GenerationIN(_Marque),
			(int)CodeSolumat.Couleur);
			// OneInsert mode exports only lines inserted after _Date; otherwise a window of sale
			// dates is used.
			if (_ParamExportEdi.CronArgsExportEDI.OneInsert)
			{
				sql.AppendFormat("  AND l.t_dateinsert > '{0}' AND d.qt_vte <> 0", StringSQL.FormatSQLDateTime(_Date));
			}
			else
			{
				// The window runs from _Date minus XJouDebut days up to _Date inclusive: XJouDebut
				// 7 covers eight calendar days.
				sql.AppendFormat("  AND d.date_vte >= '{1}' AND d.date_vte <= '{0}' AND d.qt_vte <> 0", StringSQL.FormatSQLDate(_Date), StringSQL.FormatSQLDate(_Date.AddDays(-_ParamExportEdi.CronArgsExportEDI.XJouDebut)));
			}
			sql.Append(" ORDER BY d.date_vte, a.no_magasin, m.no_marque ");
			return sql.ToString();
		}
	}
}
