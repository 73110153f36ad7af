/*
 * Builds RECADV EDIFACT interchanges from goods receptions that are linked to a tagged supplier
 * order. Query selects the received quantity per article and order for the chosen stores, supplier
 * and brands over a recent date window, and the base class feeds each row to Enregistrement.
 * Enregistrement opens a new UNB with one UNH message whenever the store or the tag changes, then
 * adds a LIN/QTY pair per article. Along the way it records each order number and its store in
 * HEntCde.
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
	class ExporteurRecadvZALTAZO : ExportateurEDI
	{
		private const string Groupe = "RECADV";
		EDI.Block.UNH _UNH = null;

		/// <summary>
		/// Each order number that produced at least one line, with its store, stored once per
		/// number. It is filled across every Enregistrement call on this instance and never cleared
		/// here.
		/// </summary>
		public Dictionary<long, InfoReplique> HEntCde = new Dictionary<long, InfoReplique>();

        #region constructeur

        public ExporteurRecadvZALTAZO(ParamExportEdi ParamExportEdi, DateTime? DateTache) : base(ParamExportEdi, DateTache)
        {
			EvUNB += ExportateurInvrpt_EvUNB;
		}

		/// <summary>
		/// Runs for each interchange the base class raises EvUNB for. It stamps the preparation
		/// date and time, resets the line counter that LIN numbering relies on, and makes sure
		/// UNGs[0] exists before Enregistrement adds messages to it.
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
		/// infos is the list filled in Enregistrement: [store identification, DateTime.Now, tag].
		/// The format indices reorder it, so {1} is the store and {2} is the tag; a tag ending in
		/// 12345 for store 001 gives RECADV_001_…12345.edi.
		/// </summary>
		public override string NameFile(params object[] infos)
		{
			return String.Format("RECADV_{1}_{2}.edi", (DateTime)infos[1],  (String)infos[0],(String)infos[2]);
		}

		/// <summary>
		/// Rows arrive sorted by date, order, store and line (see Query), so rows for one store and
		/// tag are consecutive. Magasin and CodeBarre keep the previous row's values so the code
		/// can spot group changes.
		/// </summary>
		protected override void Enregistrement(ProgressTraitment Traitement, EDI.Block.UNB UNB, List<EDI.Block.UNB> UNBs, List<object[]> ListDonnee)
		{
			string Magasin = "";
			string CodeBarre = "";

			foreach (var infos in ListDonnee)
			{
				Traitement.CancelCheck();
				// Rows with no reception date are skipped, and so are rows whose summed quantity
				// (column 3) is zero.
				if (infos[0] != null && infos[0] != DBNull.Value)
				{
					int qtvte = Convert.ToInt32(infos[3]);
					if (qtvte != 0)
					{
						long No_Ent = Convert.ToInt64(infos[6]);
						string No_Magasin = Convert.ToString(infos[4]);
						if (!HEntCde.ContainsKey(No_Ent))
							HEntCde.Add(No_Ent, new InfoReplique(No_Ent, Convert.ToInt64(No_Magasin)));

						String _Tag = Convert.ToString(infos[2]).Trim();
						// The tag is cut to at most 12 characters. It is compared in this cut
						// form, so two tags sharing their first 12 characters count as the same
						// group.
						if (_Tag.Length > 12)
							_Tag = _Tag.Substring(0, 12);

						// A change of store or tag starts a new interchange and message. The UNB
						// parameter is reassigned here, so later rows write into the newest
						// interchange.
						if (Magasin != _DMagasin[No_Magasin].IdentificationDuMagasin || CodeBarre != _Tag)
						{
							UNB = InitEDI();
							UNBs.Add(UNB);
							UNB.infos.Add(_DMagasin[No_Magasin].IdentificationDuMagasin);
							UNB.infos.Add(DateTime.Now);
							UNB.infos.Add(_Tag);

							_UNH = new EDI.Block.UNH(UNB.UNA);
							_UNH.NumeroDeReferenceDuMessage = CalCulNoEdi();
							_UNH.S009.IdentificationTypeDeMessage = Groupe;
							_UNH.S009.NumeroDeLaVersionDuMessage = "D";
							_UNH.S009.NumeroDEdition = "00A";
							_UNH.S009.AgenceDeControle = "UN";
							_UNH.S009.CodeAttribueParLAssociation = "EAN004";
							UNB.UNGs[0].UNHs.Add(_UNH);

							EDI.Block.BGM bgm = new EDI.Block.BGM(UNB.UNA);
							bgm.C002.NomDuDocumentOuMessageEnCode = "352";
							bgm.C002.OrganismeResponsableDeLaListeDeCodes = "";
							bgm.NumeroDuDocumentOuMessage = _UNH.NumeroDeReferenceDuMessage;
							_UNH.WriteEDIs.Add(bgm);

							var dtm = new EDI.Block.DTM(UNB.UNA);
							dtm.C507.QualifiantDeLaDateOuHeureOuPeriode = "137";
							dtm.C507.DateOuHeureOuPeriode = String.Format("{0:yyyyMMdd}", DateTime.Now);
							dtm.C507.QualifiantDuFormatDeLaDateOuHeureOuPeriode = "102";
							_UNH.WriteEDIs.Add(dtm);

							var dtm1 = new EDI.Block.DTM(UNB.UNA);
							dtm1.C507.QualifiantDeLaDateOuHeureOuPeriode = "50";
							// Column 0 is the latest entry date across the order's reception rows,
							// not the current date used in the DTM above.
							dtm1.C507.DateOuHeureOuPeriode = String.Format("{0:yyyyMMdd}", Convert.ToDateTime(infos[0]));
							dtm1.C507.QualifiantDuFormatDeLaDateOuHeureOuPeriode = "102";
							_UNH.WriteEDIs.Add(dtm1);

							var nad = new EDI.Block.NAD(UNB.UNA);
							nad.QualifiantDeLIntervenant = "SN";
							nad.C082.IdentificationDeLintervenant = _DMagasin[No_Magasin].IdentificationDuMagasin;
							nad.C082.OrganismeResponsableDeLaListeDeCodes = "91";
							_UNH.WriteEDIs.Add(nad);

						}
						Magasin = _DMagasin[No_Magasin].IdentificationDuMagasin;

						// The packaging group with the GIN tag is written only when the tag
						// changes. A new interchange opened only because the store changed
						// therefore gets no CPS/GIN before its lines.
						if (CodeBarre != _Tag)
						{
							var cps = new EDI.Block.CPS(UNB.UNA);
							cps.NumeroDeNiveauHierarchique = "1";
							_UNH.WriteEDIs.Add(cps);

							var pac = new EDI.Block.PAC(UNB.UNA);
							pac.NombreDeColis = "1";
							_UNH.WriteEDIs.Add(pac);

							var pci = new EDI.Block.PCI(UNB.UNA);
							pci.InstructionDeMarquage = "33E";
							_UNH.WriteEDIs.Add(pci);

							var gin = new EDI.Block.GIN(UNB.UNA);
							gin.QualifiantDuNumeroDIdentification = "BJ";
							gin.C208.NumeroDIdentification = _Tag;
							_UNH.WriteEDIs.Add(gin);
						}
						CodeBarre = _Tag;

						// Cpt is reset to zero by the EvUNB handler, so line numbers count 1, 2,
						// 3… within each interchange.
						UNB.Cpt++;
						EDI.Block.LIN lin = new EDI.Block.LIN(UNB.UNA);
						lin.NumeroDeLigne = UNB.Cpt.ToString();
						lin.C212.CodeDeLObjet = Convert.ToString(infos[1]).Trim();
						lin.C212.TypeDeCodeDeLObjet = "EN"; //ean 13
						lin.C212.OrganismeResponsableDeLaListeDeCodes = "9";
						_UNH.WriteEDIs.Add(lin);

						EDI.Block.QTY qty = new EDI.Block.QTY(UNB.UNA);
						qty.C186.QualifiantDeQuantite = "12";
						// Quantities are written as absolute values; a summed -3 becomes 3.
						qty.C186.Quantite = Math.Abs(qtvte).ToString();
						qty.C186.QualifiantDeLUniteDeMesure = "PCE";
						_UNH.WriteEDIs.Add(qty);
					}
				}
			}
		}

        #region Methode Fonction

        /// <summary>
        /// Columns: 0 latest entry date per order, 1 the article's highest code of type 1, 2 order
        /// tag, 3 delivered quantity summed per article and order, 4 store, 5 article, 6 order, 7
        /// highest line code per order. DISTINCT folds the duplicate rows that the per-article sum
        /// repeats.
        /// </summary>
        protected override string Query()
        {
			StringBuilder StrBld = new StringBuilder();
			StrBld.AppendFormat("SELECT distinct MAX(e.date_ent) OVER (PARTITION BY ec.no_entcde), (SELECT MAX(code) FROM  critcode AS cc \r\n           LEFT JOIN code AS co ON(cc.no_code = co.no_code AND co.type = {0})  WHERE cc.no_critmod = a.no_critmod AND cc.no_libtaille = a.no_libtaille AND code is not null), ec.tag, sum(d.qt_liv) OVER (PARTITION BY d.no_article, ec.no_entcde), e.no_magasin, d.no_article, e.no_entcde, MAX(l.code_ligne ) OVER (PARTITION BY ec.no_entcde) ", 1);
			StrBld.Append("FROM detmvt AS d ");
			StrBld.Append("LEFT JOIN ligmvt AS l USING(no_ligmvt) ");
			StrBld.Append("LEFT JOIN entmvt AS e USING(no_entmvt) ");
			StrBld.Append("LEFT JOIN entcde AS ec USING(no_entcde) ");
			StrBld.Append("LEFT JOIN article AS a ON(d.no_article = a.no_article) ");
			StrBld.Append("LEFT JOIN critmod AS c ON(c.no_critmod = a.no_critmod) ");
			StrBld.Append("LEFT JOIN modele AS m ON(c.no_modele = m.no_modele) ");
			// The date window runs from _Date minus XJouDebut days up to _Date; with XJouDebut = 7
			// it covers the seven days before _Date and _Date itself. Only posted, uncancelled
			// receptions of tagged, uncancelled orders with bit 1 of flag2 clear are kept.
			StrBld.AppendFormat("WHERE m.quarantaine = 0 AND c.quarantaine = 0 AND a.no_magasin IN({0}) AND e.no_fournisseur = '{1}' AND m.no_marque  IN({2}) AND ec.tag <> '' and ec.annulation = false and e.annulation = false and e.maj = 2 and ec.flag2 & 1 = 0 and d.qt_liv > 0 AND e.date_ent <= '{3}' AND e.date_ent >= '{4}' ", RepCommon.StringSQL.GenerationIN(_Magasin), Convert.ToString(_ParamExportEdi.CronArgsExportEDI.No_Fournisseur).Replace("'", "''"), RepCommon.StringSQL.GenerationIN(_Marque), RepCommon.StringSQL.FormatSQLDate(_Date), RepCommon.StringSQL.FormatSQLDate(_Date.AddDays(-_ParamExportEdi.CronArgsExportEDI.XJouDebut)));
			// This ordering keeps each order's rows together, and Enregistrement's group detection
			// depends on that.
			StrBld.Append("ORDER BY MAX(e.date_ent) OVER (PARTITION BY ec.no_entcde), e.no_entcde, e.no_magasin, MAX(l.code_ligne ) OVER (PARTITION BY ec.no_entcde) ");

			return StrBld.ToString();
		}
        #endregion

        /// <summary>
        /// Pairs an order or sale header number with its store number. The sales report exporter
        /// reuses it too.
        /// </summary>
        internal class InfoReplique
		{
			public long No_Ent;
			public long No_Magasin;

			public InfoReplique(long No_Ent, long No_Magasin)
			{
				this.No_Ent = No_Ent;
				this.No_Magasin = No_Magasin;
			}
		}
    }
}
