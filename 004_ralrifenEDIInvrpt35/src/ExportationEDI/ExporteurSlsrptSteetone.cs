/*
 * Builds an EDIFACT SLSRPT sales report from sales rows read by an SQL query, as a subclass of the
 * ExportateurEDI base class. The constructor hooks a UNB handler that creates a fully filled UNG
 * group for each interchange and resets the line counter. Enregistrement walks the query rows in
 * order: each supplier-id change opens a new UNH message with header segments, each store or
 * sale-day change adds a LOC segment and the sale date, and every row adds a LIN line with
 * references, four prices, a signed quantity and an optional NAD. Query supplies those rows,
 * ordered by sale date, store and brand.
 */
using System;
using System.Data.Common;
using System.Text;
using RepCommon;
using TemplateObjet;
using mellaNia.EDI.Block;
using System.Collections.Generic;

namespace mellaNia.ExportationEDI
{
	class ExporteurSlsrptSteetone : ExportateurEDI
	{
		const string Groupe = "SLSRPT";
		/// <summary>
		/// Message that currently receives segments; replaced whenever the supplier id of the row
		/// changes.
		/// </summary>
		UNH _UNH;
		/// <summary>
		/// Group created by the UNB handler; Enregistrement appends messages to it and so relies on
		/// that handler having run first.
		/// </summary>
		UNG _UNG;

		public ExporteurSlsrptSteetone(ParamExportEdi ParamExportEdi, DateTime? DateTache)
			: base(ParamExportEdi, DateTache)
		{
			EvUNB += new EventHandler<ExportateurEDI.UNBEventArgs>(ExportateurInvrpt_EvUNB);
		}

		void ExportateurInvrpt_EvUNB(object sender, ExportateurEDI.UNBEventArgs e)
		{
			// A new group is built on every UNB event, unlike the Bestseller exporter which reuses
			// an existing one.
			_UNG = new UNG(e.UNB.UNA);
			_UNG.IdentificationDeGroupeFonctionnel = Groupe;
			_UNG.S006.IdentificationDeLEmetteur = _ParamExportEdi.CronArgsExportEDI.IdentificationDeLEmetteur;
			_UNG.S006.QualifiantDuCodeDIdentificationEmetteur = "14";
			_UNG.S007.IdentificationDuDestinataireDeLApplication = _ParamExportEdi.CronArgsExportEDI.IdentificationDuDestinataire;
			_UNG.S007.QualifiantDuCodeDIdentificationApplication = "14";
			// Preparation date and time come from _Date in yyMMdd and HHmm, not from the current
			// clock.
			_UNG.S004.DateDePreparation = String.Format("{0:yyMMdd}", _Date);
			_UNG.S004.HeureDePreparation = String.Format("{0:HHmm}", _Date);
			// CalCulNoEdi is called here and for every UNH, so the group and each message draw
			// their own reference numbers.
			_UNG.NumDeReferenceDuGroupeFonctionnel = CalCulNoEdi();
			_UNG.AgenceDeControle = "UN";
			_UNG.S008.NumeroDeLaVersionDuMessage = "D";
			_UNG.S008.NumeroDEdition = "96A";
			_UNG.S008.CodeAttribueParLAssociation = "EAN004";
			e.UNB.UNGs.Add(_UNG);
			// Cpt restarts at zero per interchange and is then used as the LIN line number.
			e.UNB.Cpt = 0;
		}

		public override string NameFile(params object[] infos)
		{
			// Milliseconds in the name let two exports started in the same second get different
			// file names.
			return String.Format("SLSRPT_{0:yyyyMMdd}_{0:HHmmssfff}.edi", DateTime.UtcNow);
		}

		protected override void Enregistrement(ProgressTraitment Traitement, UNB UNB, List<UNB> UNBs, List<object[]> ListDonnee)
		{
			// IdMagasin and DateVte hold the previous row's store and sale day, to decide when a
			// LOC group is written.
			String IdMagasin = "";
			String DateVte = "";
			string MarqueActu = "";
			// IdMarqueActu holds the supplier id of the open message; any row whose supplier id
			// differs from it opens a new UNH.
			string IdMarqueActu = "-%ù^^plmklsdghrezheahaegdfsfdsdfzr  q   dqsdqftt";

			foreach (object[] detail in ListDonnee)
			{
				Traitement.CancelCheck();
				// Rows without a sale date are ignored and do not advance the line counter.
				if (detail[0] != null && detail[0] != DBNull.Value)
				{
					UNB.Cpt++;
					String NoMagasin = Convert.ToString(detail[7]);
					string NewMarque = _DMarque[Convert.ToString(detail[8])].IdentificationDuFournisseur;

					// Since rows are sorted by date first, a brand reappearing after another brand
					// opens a further UNH.
					if (IdMarqueActu != NewMarque)//Changement marque
					{
						IdMarqueActu = NewMarque;
						MarqueActu = Convert.ToString(detail[8]);
						// Clearing the previous store forces a LOC group at the start of each new
						// message.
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

						// Here the same supplier identification is sent twice, as SU and as SE.
						NAD NAD2 = new NAD(UNB.UNA);
						NAD2.QualifiantDeLIntervenant = "SE";
						NAD2.C082.IdentificationDeLintervenant = _DMarque[MarqueActu].IdentificationDuFournisseur;
						NAD2.C082.OrganismeResponsableDeLaListeDeCodes = "9";
						_UNH.WriteEDIs.Add(NAD2);

						NAD NAD3 = new NAD(UNB.UNA);
						NAD3.QualifiantDeLIntervenant = "BY";
						NAD3.C082.IdentificationDeLintervenant = _ParamExportEdi.CronArgsExportEDI.IdentificationDeLEmetteur;
						NAD3.C082.OrganismeResponsableDeLaListeDeCodes = "9";
						_UNH.WriteEDIs.Add(NAD3);

						CUX CUX = new CUX(UNB.UNA);
						CUX.C504_0.QualifiantDeLUtilisationDeLaMonnaie = "2";
						CUX.C504_0.Monnaie = "EUR";
						CUX.C504_0.QualifiantDeLaMonnaie = "10";
						_UNH.WriteEDIs.Add(CUX);
					}
					// A LOC group is written when the store or the yyyyMMdd sale day changes from
					// the previous row.
					if (IdMagasin != _DMagasin[NoMagasin].IdentificationDuMagasin || DateVte != String.Format("{0:yyyyMMdd}", Convert.ToDateTime(detail[0])))
					{
						LOC LOC = new LOC(UNB.UNA);
						LOC.QualifiantDuLieuOuEmplacement = "162";
						LOC.C517.IdentificationDuLieuOuEmplacement = _DMagasin[NoMagasin].IdentificationDuMagasin;
						LOC.C517.OrganismeResponsableDeLaListeDeCodes = "9";
						_UNH.WriteEDIs.Add(LOC);

						DTM DTM = new DTM(UNB.UNA);
						DTM.C507.QualifiantDeLaDateOuHeureOuPeriode = "356";
						// This group carries the row's own sale date with qualifier 356, not the
						// report period.
						DTM.C507.DateOuHeureOuPeriode = String.Format("{0:yyyyMMdd}", Convert.ToDateTime(detail[0]));
						DTM.C507.QualifiantDuFormatDeLaDateOuHeureOuPeriode = "102";
						_UNH.WriteEDIs.Add(DTM);
					}
					IdMagasin = _DMagasin[NoMagasin].IdentificationDuMagasin;
					DateVte = String.Format("{0:yyyyMMdd}", Convert.ToDateTime(detail[0]));

					LIN LIN = new LIN(UNB.UNA);
					// Line numbers keep rising across all messages of the interchange because Cpt
					// is not reset per UNH.
					LIN.NumeroDeLigne = UNB.Cpt.ToString();
					LIN.C212.CodeDeLObjet = Convert.ToString(detail[1]).Trim();
					LIN.C212.TypeDeCodeDeLObjet = "EN";
					_UNH.WriteEDIs.Add(LIN);

					// The PQ reference is written only when the store has a non-empty CodeVte_FG.
					if (_DMagasin[NoMagasin].CodeVte_FG != "")
					{
						RFF RFF = new RFF(UNB.UNA);
						RFF.C506.QualifiantDeLaReference = "PQ";
						RFF.C506.NumeroDeLaReference = _DMagasin[NoMagasin].CodeVte_FG;
						_UNH.WriteEDIs.Add(RFF);
					}

					RFF RFF2 = new RFF(UNB.UNA);
					RFF2.C506.QualifiantDeLaReference = "TN";
					// Column 11 is l.no_ligvte from the query.
					RFF2.C506.NumeroDeLaReference = detail[11].ToString();
					_UNH.WriteEDIs.Add(RFF2);

					decimal pvt = Convert.ToDecimal(detail[2]);
					decimal taxe1 = Convert.ToDecimal(detail[3]);
					// A zero taxe1 is replaced by 1 so the divisions below cannot fail on it.
					if (taxe1 == 0)
					{
						taxe1 = 1;
					}

					decimal remise = Convert.ToDecimal(detail[4]);
					decimal pv = Convert.ToDecimal(detail[5]);
					int qt = Convert.ToInt32(detail[6]);

					PRI PRI1 = new PRI(UNB.UNA);
					PRI1.C509.QualifiantDuPrix = "AAA";
					// Price AAA is |pvt - remise| divided by taxe1 and then by |qt|: pvt 120,
					// remise 0, taxe1 1.2 and qt 2 give 50. The query excludes qt 0, so the
					// division by |qt| holds for queried rows.
					PRI1.C509.Prix = UNB.UNA.StringDecimal(System.Math.Abs(pvt - remise) / taxe1 / System.Math.Abs(qt));
					PRI1.C509.QualifiantDuTypeDePrix = "RTP";
					_UNH.WriteEDIs.Add(PRI1);



					PRI PRI2 = new PRI(UNB.UNA);
					PRI2.C509.QualifiantDuPrix = "NTP";
					// Price NTP is the same amount per unit without the taxe1 division: 120 over 2
					// gives 60.
					PRI2.C509.Prix = UNB.UNA.StringDecimal(System.Math.Abs((pvt - remise)) / System.Math.Abs(qt));
					PRI2.C509.QualifiantDuTypeDePrix = "RTP";
					_UNH.WriteEDIs.Add(PRI2);

					PRI PRI3 = new PRI(UNB.UNA);
					PRI3.C509.QualifiantDuPrix = "AAB";
					PRI3.C509.Prix = UNB.UNA.StringDecimal(System.Math.Abs(pv));
					PRI3.C509.QualifiantDuTypeDePrix = "RTP";
					_UNH.WriteEDIs.Add(PRI3);

					PRI PRI4 = new PRI(UNB.UNA);
					PRI4.C509.QualifiantDuPrix = "GRP";
					// Price GRP divides |pv| by taxe1: pv 60 with taxe1 1.2 gives 50.
					PRI4.C509.Prix = UNB.UNA.StringDecimal(System.Math.Abs(pv) / taxe1);
					PRI4.C509.QualifiantDuTypeDePrix = "RTP";
					_UNH.WriteEDIs.Add(PRI4);

					QTY QTY = new QTY(UNB.UNA);
					QTY.C186.QualifiantDeQuantite = "153";
					// The quantity keeps its sign, so a return of 3 is written as -3 under
					// qualifier 153.
					QTY.C186.Quantite = qt.ToString();
					QTY.C186.QualifiantDeLUniteDeMesure = "PCE";
					_UNH.WriteEDIs.Add(QTY);

					// The X47 party segment is added after the quantity only when the store has a
					// non-empty Code_X47.
					if (_DMagasin[NoMagasin].Code_X47 != "")
					{
						NAD _NAD = new NAD(UNB.UNA);
						_NAD.QualifiantDeLIntervenant = "X47";
						_NAD.C082.IdentificationDeLintervenant = _DMagasin[NoMagasin].Code_X47;
						_NAD.C082.OrganismeResponsableDeLaListeDeCodes = "ZZZ";
						_UNH.WriteEDIs.Add(_NAD);
					}

				}
			}
		}

		protected override String Query()
		{
			StringBuilder sql = new StringBuilder();
			// Column order fixes the detail[] indexes used in Enregistrement; the last column is
			// the sale line number used for the TN reference.
			sql.Append("SELECT d.date_vte, MAX(co.code) OVER (PARTITION BY d.no_detvte), d.pvt, d.taxe1, d.remise, d.pv, d.qt_vte, a.no_magasin, m.no_marque, to_char(min(d.date_vte) OVER (), 'YYYYMMDD'),  to_char(max(d.date_vte) OVER (), 'YYYYMMDD'), l.no_ligvte ");
			sql.Append("FROM detvte AS d ");
			sql.Append("LEFT JOIN ligvte AS l USING(no_ligvte) ");
			sql.Append("LEFT JOIN entvte AS e USING(no_entvte) ");
			sql.Append("LEFT JOIN article AS a ON(d.no_article = a.no_article) ");
			sql.Append("LEFT JOIN critmod AS c ON(c.no_critmod = a.no_critmod) ");
			sql.Append("LEFT JOIN modele AS m ON(c.no_modele = m.no_modele) ");
			sql.Append("LEFT JOIN lienfourmarque AS lfm ON(m.no_marque = lfm.no_marque) ");
			sql.Append("LEFT JOIN critcode AS cc ON(cc.no_critmod = a.no_critmod AND cc.no_libtaille = a.no_libtaille) ");
			// Only colour-type codes are joined, and MAX over each sale detail keeps one code per
			// row.
			sql.AppendFormat("LEFT JOIN code AS co ON(cc.no_code = co.no_code AND co.type = '{0}') ", (int)CodeSolumat.Couleur);
			// Single quotes in the supplier number are doubled before it goes into its quoted
			// literal; the co.type test here drops rows with no colour code, because NULL fails
			// the comparison.
			sql.AppendFormat(
            "WHERE e.caisse >= 0 and m.quarantaine = 0 AND c.quarantaine = 0 AND d.no_critmod IS NOT NULL " +
                " and co.type = {3} "+
            " AND a.no_magasin IN({0}) AND lfm.no_fournisseur = '{1}' AND m.no_marque  IN({2})",
            StringSQL.GenerationIN(_Magasin),
            (_ParamExportEdi.CronArgsExportEDI.No_Fournisseur + "").Replace("'", "''"),
            StringSQL.GenerationIN(_Marque),
            (int)CodeSolumat.Couleur);
			// OneInsert mode takes lines inserted after _Date; otherwise a range of sale dates
			// ending at _Date is used.
			if (_ParamExportEdi.CronArgsExportEDI.OneInsert)
			{
				sql.AppendFormat("  AND l.t_dateinsert > '{0}' AND d.qt_vte <> 0", StringSQL.FormatSQLDateTime(_Date));
			}
			else
			{
				// The range starts XJouDebut days before _Date and includes both ends, so
				// XJouDebut 0 exports only the day of _Date.
				sql.AppendFormat("  AND d.date_vte >= '{1}' AND d.date_vte <= '{0}' AND d.qt_vte <> 0", StringSQL.FormatSQLDate(_Date), StringSQL.FormatSQLDate(_Date.AddDays(-_ParamExportEdi.CronArgsExportEDI.XJouDebut)));
			}
			// This order is what Enregistrement's change detection relies on: rows of one day and
			// store stay together.
			sql.Append(" ORDER BY d.date_vte, a.no_magasin, m.no_marque ");
			return sql.ToString();
		}
	}
}
