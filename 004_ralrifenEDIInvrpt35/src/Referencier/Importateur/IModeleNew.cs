/*
 * Imports supplier model lines into the stock catalogue in two phases that share the caches and
 * dictionaries held by this object. Import runs once per input line: it resolves each active
 * column through mappings or direct values into a StuctureModele, merges lines that share the same
 * model key, and collects size labels per grid key in _DicGrille. Enregistrement runs after all
 * lines are read: it settles classification numbers and size groups, drops models whose references
 * cannot be resolved, and passes each remaining model to RechercheExistant, largest size count
 * first. RechercheExistant matches the model against existing models and criteria and compares
 * them, prepares photos, then either queues the model as JSON in tmpmodele or lets CreationModele
 * write the model, criterion, barcodes, articles and availability inside a transaction. Init
 * clears the model list before reading, and Fin sends the mapping instructions collected by the
 * base class.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Net;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Text.RegularExpressions;
using ralrifen_GestionStock.Metier;
using ralrifen_GestionStock.Metier.BaseSetup;
using ralrifen_GestionStock.Metier.Mouvement;
using mellaNia.Common;
using ralrifen_Systeme.Utilitaire;
using IOLicence;
using logger;
using TemplateObjet;
using LoadResources;
using TemplateObjet.API;
using RepCommon;
using static RepCommon.Constantes;
using RepGestionBase;
using RepGestionBase.ExtendedSetup;
using RepGestionBase.Replication;
using TemplateObjet.ParamsControl;
using TemplateObjet.ParamsControl.TypeParametre;
using RepGestionSQL;
using RepMetier;
using mellaNia.EDI;
using mellaNia.Utilitaire;


namespace mellaNia.Importateur
{
	/// <summary>
	/// Line importer for models, built on Utilitaire.Extracteur, which calls Init, then Import for
	/// each line, then Fin, with Enregistrement doing the database work; the nested types hold the
	/// in-memory model, size, grid and photo data that moves between these steps.
	/// </summary>
	public class IModeleNew : Utilitaire.Extracteur
	{
		/// <summary>
		/// Season number set by the constructor; Import uses it for every model when the Saison
		/// column is inactive.
		/// </summary>
		private long _No_Saison;
		/// <summary>
		/// Stores from the constructor; CreationModele writes articles for each of them when a
		/// model has no store of its own, and _ControlGencod expects each barcode to appear once
		/// per store in this list.
		/// </summary>
		private List<long> _ListMagasin;
		/// <summary>
		/// Brand number set by the constructor; Import gives it to every model when the Marque
		/// column is inactive.
		/// </summary>
		private long _No_Marque;
		#region Proprietes
		/// <summary>
		/// After Enregistrement in graphical mode, this holds only the models not marked
		/// DejaImporter, because the imported ones are removed.
		/// </summary>
		public Dictionary<string, StuctureModele> DicListeModele
		{
			get
			{
				return this._DicListeModele;
			}
		}
		/// <summary>
		/// Country cache keyed by the escaped, lowercased text from the file; _Pays stores an entry
		/// only when the database finds the country, so a text that is not found is queried again
		/// on every line.
		/// </summary>
		readonly private Dictionary<string, GroupRef> _DicPays = new Dictionary<string, GroupRef>();
		/// <summary>
		/// Cache handed to MetierCollection.AutoCreateCollection so that collections are created or
		/// found once per run.
		/// </summary>
		readonly private Dictionary<string, long?> _CacheCollection = new Dictionary<string, long?>();
		/// <summary>
		/// The four category caches are handed to MetierCategorie.AutoLibelle, one for each
		/// category column, when its Creation option is on.
		/// </summary>
		readonly private Dictionary<string, string> _CacheCategorie1 = new Dictionary<string, string>();
		readonly private Dictionary<string, string> _CacheCategorie2 = new Dictionary<string, string>();
		readonly private Dictionary<string, string> _CacheCategorie3 = new Dictionary<string, string>();
		readonly private Dictionary<string, string> _CacheCategorie4 = new Dictionary<string, string>();
		/// <summary>
		/// The four level caches work the same way for the Niveau1 to Niveau4 columns.
		/// </summary>
		readonly private Dictionary<string, string> _CacheNiveau1 = new Dictionary<string, string>();
		readonly private Dictionary<string, string> _CacheNiveau2 = new Dictionary<string, string>();
		readonly private Dictionary<string, string> _CacheNiveau3 = new Dictionary<string, string>();
		readonly private Dictionary<string, string> _CacheNiveau4 = new Dictionary<string, string>();
		/// <summary>
		/// Built from the raw brand string in the constructor; Import uses its RetourWhere to find
		/// the sub-family of already known articles when AutoRFS and RechercheModele are both on.
		/// </summary>
		readonly private RModele _RModele;
		/// <summary>
		/// Models keyed by the key Import builds from the code and the mapped references; the first
		/// line that produces a key creates the entry and later lines with the same key only add
		/// sizes to it.
		/// </summary>
		readonly private Dictionary<string, StuctureModele> _DicListeModele = new Dictionary<string, StuctureModele>();
		/// <summary>
		/// Grids keyed by the lowercase grid key (clegrille); models that share a key share one
		/// entry, so its Tailles list gathers the sizes of all of them and one size grid can cover
		/// them all.
		/// </summary>
		readonly private Dictionary<string, StuctureGrille> _DicGrille = new Dictionary<string, StuctureGrille>();
		/// <summary>
		/// Maps a size group to a grid label taken from the RFS label; GetNomGrille uses it to name
		/// new grids.
		/// </summary>
		readonly private Dictionary<string, string> _DiclibelleGrille = new Dictionary<string, string>();
		/// <summary>
		/// Working folder for downloaded photos; the constructor creates it if it is missing, and
		/// _CalculPhoto reuses files already saved there.
		/// </summary>
		readonly private string _Chemindetravail = "";
		/// <summary>
		/// Counter appended to generated grid names so that several grids named within the same
		/// second still get different names.
		/// </summary>
		private int _CptNomTaille;
		/// <summary>
		/// Pending mapping instructions keyed by RFS code, given to _CalculNo on the non-RFSPolaris
		/// path; the AutoRFS step in Import adds a no_sous_famille field to an entry when it finds
		/// one in existing articles.
		/// </summary>
		readonly private Dictionary<string, InstInsertToUpdateMagic> _DicInstruction = new Dictionary<string, InstInsertToUpdateMagic>();
		/// <summary>
		/// Supplier of the referencing parameter, filled by the first query in Enregistrement and
		/// attached to each model queued in tmpmodele.
		/// </summary>
		readonly private GroupRef Fournisseur = new GroupRef();
		/// <summary>
		/// Grids loaded per size group by GestionTaille; it is cleared whenever a grid is completed
		/// or created, so the next lookup reloads grids with their new sizes.
		/// </summary>
		readonly private Dictionary<string, List<MetierGrilleTaille>> DicGroupMetierGT = new Dictionary<string, List<MetierGrilleTaille>>();

		/// <summary>
		/// The Open* flags are passed by ref to _CalculNo and _CalculLibelle during Import; these
		/// properties only expose them.
		/// </summary>
		public bool OpenSous_Famille
		{
			get
			{
				return this._OpenSous_Famille;
			}
			set
			{
				this._OpenSous_Famille = value;
			}
		}
		public bool OpenCollection
		{
			get
			{
				return this._OpenCollection;
			}
			set
			{
				this._OpenCollection = value;
			}
		}
		public bool OpenMagasin
		{
			get
			{
				return this._OpenMagasin;
			}
			set
			{
				this._OpenMagasin = value;
			}
		}
		public bool OpenSaison
		{
			get
			{
				return this._OpenSaison;
			}
			set
			{
				this._OpenSaison = value;
			}
		}
		public bool OpenMarque
		{
			get
			{
				return this._OpenMarque;
			}
			set
			{
				this._OpenMarque = value;
			}
		}
		public bool OpenCategorie1
		{
			get
			{
				return this._OpenCategorie1;
			}
			set
			{
				this._OpenCategorie1 = value;
			}
		}
		public bool OpenCategorie2
		{
			get
			{
				return this._OpenCategorie2;
			}
			set
			{
				this._OpenCategorie2 = value;
			}
		}
		public bool OpenCategorie3
		{
			get
			{
				return this._OpenCategorie3;
			}
			set
			{
				this._OpenCategorie3 = value;
			}
		}
		public bool OpenCategorie4
		{
			get
			{
				return this._OpenCategorie4;
			}
			set
			{
				this._OpenCategorie4 = value;
			}
		}
		public bool OpenNiveau1
		{
			get
			{
				return this._OpenNiveau1;
			}
			set
			{
				this._OpenNiveau1 = value;
			}
		}
		public bool OpenNiveau2
		{
			get
			{
				return this._OpenNiveau2;
			}
			set
			{
				this._OpenNiveau2 = value;
			}
		}
		public bool OpenNiveau3
		{
			get
			{
				return this._OpenNiveau3;
			}
			set
			{
				this._OpenNiveau3 = value;
			}
		}
		public bool OpenNiveau4
		{
			get
			{
				return this._OpenNiveau4;
			}
			set
			{
				this._OpenNiveau4 = value;
			}
		}
		/// <summary>
		/// Referencing parameter number, used by Enregistrement to read the supplier and in every
		/// mapping query.
		/// </summary>
		public string No_Param_Referencier
		{
			get
			{
				return this._No_Param_Referencier;
			}
		}
		#endregion
		/// <summary>
		/// Converts the text parameters to numbers: an empty season or brand becomes null and
		/// Convert.ToInt64(null) gives 0, so "" gives 0 while "12" gives 12.
		/// </summary>
		public IModeleNew(IExtracteur IExtracteur, IParamsValues UserParams, OptionImp OptionImp, string No_Param_Referencier, string No_Collection, string No_Marque, string No_Saison, List<string> ListMagasin, bool ForcerMonnaies, string No_Monnaies) : base(IExtracteur, UserParams, OptionImp, No_Param_Referencier, No_Collection, ForcerMonnaies, No_Monnaies)
		{
			this._No_Saison = Convert.ToInt64(No_Saison == "" ? null : No_Saison);
			// Every store string must be numeric; any other text makes Convert.ToInt64 throw a
			// FormatException before the object exists.
			this._ListMagasin = ListMagasin.Select(x => Convert.ToInt64(x)).ToList();
			this._No_Marque = Convert.ToInt64(No_Marque == "" ? null : No_Marque);
			this._RModele = new RModele(this, No_Marque);
			// The photo folder is appended directly to TmpPath and created here so later downloads
			// have a place to write.
			this._Chemindetravail = IExtracteur.TmpPath + "import-photo";
			if (!Directory.Exists(this._Chemindetravail))
			{
				Directory.CreateDirectory(this._Chemindetravail);
			}
		}
		/// <summary>
		/// Set only through CreateIModele; when true, _Enregistre queues the model in tmpmodele
		/// instead of writing it.
		/// </summary>
		private bool _ListeTemporaire;
		/// <summary>
		/// L'importateur des modèles de la fenêtre d'importation ; ListeTemporaire : les modèles sont mis en attente
		/// dans tmpmodele au lieu d'être créés ou mis à jour
		/// </summary>
		public static IModeleNew CreateIModele(IExtracteur IExtracteur, IParamsValues UserParams, OptionImp OptionImp, string No_Param_Referencier, string No_Collection, string No_Marque, string No_Saison, List<string> ListMagasin, bool ForcerMonnaies, string No_Monnaies, bool ListeTemporaire)
		{
			// The object initializer runs after the constructor, so the flag is false until this
			// assignment.
			return new IModeleNew(IExtracteur, UserParams, OptionImp, No_Param_Referencier, No_Collection, No_Marque, No_Saison, ListMagasin, ForcerMonnaies, No_Monnaies) { _ListeTemporaire = ListeTemporaire };
		}
		public override TImp TypeImport
		{
			get
			{
				return TImp.Modele;
			}
		}
		/// <summary>
		/// Turns one input line into model and size data: each active column is cut to its database
		/// width, resolved through mappings, and added to the model key; then the model is merged
		/// into _DicListeModele, its grid entry is counted, and the line's size with its prices,
		/// stock and availability is added once per barcode or size key.
		/// </summary>
		protected override void Import(ProgressTraitment Source, int Cpt, string Ligne)
		{
			// When TypeDePrix is true, prices in the file are whole hundredths and are divided by
			// this value, so 1299 becomes 12.99.
			int coeffarrondi = 100;
			ContexteMetier contextemetier = this._IExtracteur.CreateContexteMetier(Source);
			StuctureModele stModele = new StuctureModele();
			string key = "";
			string keyphoto = null;
			// The table and column descriptions only supply column widths to ALaBonneTaille, which
			// cuts each value to fit its database column.
			InfoTable infomagasin = this._IExtracteur.InfoTables.ReturnObject("ref_magasin");
			InfoTable infocollec = this._IExtracteur.InfoTables.ReturnObject("ref_collection");
			InfoTable infosaison = this._IExtracteur.InfoTables.ReturnObject("ref_saison");
			InfoTable infofam = this._IExtracteur.InfoTables.ReturnObject("ref_sous_famille");
			InfoTable infomar = this._IExtracteur.InfoTables.ReturnObject("ref_marque");
			InfoTable infocat1 = this._IExtracteur.InfoTables.ReturnObject("ref_categorie1");
			InfoTable infocat2 = this._IExtracteur.InfoTables.ReturnObject("ref_categorie2");
			InfoTable infocat3 = this._IExtracteur.InfoTables.ReturnObject("ref_categorie3");
			InfoTable infocat4 = this._IExtracteur.InfoTables.ReturnObject("ref_categorie4");
			InfoTable infomod = this._IExtracteur.InfoTables.ReturnObject("modele");
			InfoTable infocrit = this._IExtracteur.InfoTables.ReturnObject("critmod");
			InfoTable inforniv1 = this._IExtracteur.InfoTables.ReturnObject("niveau1");
			InfoTable inforniv2 = this._IExtracteur.InfoTables.ReturnObject("niveau2");
			InfoTable inforniv3 = this._IExtracteur.InfoTables.ReturnObject("niveau3");
			InfoTable inforniv4 = this._IExtracteur.InfoTables.ReturnObject("niveau4");
			InfoTable infolibtaille = this._IExtracteur.InfoTables.ReturnObject("libtaille");
			DescriptionChamp descrmag = infomagasin.Champs.ReturnObject("code_magasin");
			DescriptionChamp descrcollec = infocollec.Champs.ReturnObject("code_collection");
			DescriptionChamp descrsaison = infosaison.Champs.ReturnObject("code_saison");
			DescriptionChamp descrfam = infofam.Champs.ReturnObject("code_sous_famille");
			DescriptionChamp descrmar = infomar.Champs.ReturnObject("code_marque");
			DescriptionChamp descrcat1 = infocat1.Champs.ReturnObject("code_categorie1");
			DescriptionChamp descrcat2 = infocat2.Champs.ReturnObject("code_categorie2");
			DescriptionChamp descrcat3 = infocat3.Champs.ReturnObject("code_categorie3");
			DescriptionChamp descrcat4 = infocat4.Champs.ReturnObject("code_categorie4");
			DescriptionChamp descrmod = infomod.Champs.ReturnObject("code_modele");
			DescriptionChamp descrzonemod = infomod.Champs.ReturnObject("zonage");
			DescriptionChamp descrlibmod = infomod.Champs.ReturnObject("libelle");
			DescriptionChamp descrcd = infomod.Champs.ReturnObject("codedouane");
			DescriptionChamp descrpm = infocrit.Champs.ReturnObject("libelle");
			DescriptionChamp descrtag = infocrit.Champs.ReturnObject("tag");
			DescriptionChamp descrzonac = infocrit.Champs.ReturnObject("zonage");
			DescriptionChamp descrnivea1 = inforniv1.Champs.ReturnObject("libelle");
			DescriptionChamp descrnivea2 = inforniv2.Champs.ReturnObject("libelle");
			DescriptionChamp descrnivea3 = inforniv3.Champs.ReturnObject("libelle");
			DescriptionChamp descrnivea4 = inforniv4.Champs.ReturnObject("libelle");
			DescriptionChamp descrt = infolibtaille.Champs.ReturnObject("libelle");
			string gencod;
			// If the main barcode is empty, the second one takes its place and is cleared, so a
			// line that has only the second barcode still keys its size and is not counted twice.
			gencod = this.Gencod(Ligne, false);
			string gencodBis = this.GencodBis(Ligne);
			if (gencod == "")
			{
				gencod = gencodBis;
				gencodBis = "";
			}
			// The model code is required and starts the model key; without the column the whole
			// import stops with an exception.
			InfoChamp champCodeModele = this._InfoImportation[ChampDImportation.Code_modele];
			if (champCodeModele.Actif)
			{
				stModele.Code_Modele = this.ALaBonneTaille(champCodeModele.Champ, descrmod);
				key += stModele.Code_Modele;
			}
			else
			{
				throw new UEG_Exception(16777319, new object[]
				{
					LoadPack.Translate("Modèles")
				});
			}
			// Joins the four RFS label columns with ";": with the first two active and holding "A"
			// and "B" the result is "A;B"; with only the second active it is ";B".
			string libelleRFS = "";
			InfoChamp champLibelleRFS = this._InfoImportation[ChampDImportation.libelleRFS];
			if (champLibelleRFS.Actif)
			{
				libelleRFS = champLibelleRFS.Champ;
			}
			InfoChamp champLibelleRFS2 = this._InfoImportation[ChampDImportation.libelleRFS2];
			if (champLibelleRFS2.Actif)
			{
				libelleRFS = libelleRFS + ";" + champLibelleRFS2.Champ;
			}
			InfoChamp champLibelleRFS3 = this._InfoImportation[ChampDImportation.libelleRFS3];
			if (champLibelleRFS3.Actif)
			{
				libelleRFS = libelleRFS + ";" + champLibelleRFS3.Champ;
			}
			InfoChamp champLibelleRFS4 = this._InfoImportation[ChampDImportation.libelleRFS4];
			if (champLibelleRFS4.Actif)
			{
				libelleRFS = libelleRFS + ";" + champLibelleRFS4.Champ;
			}
			stModele.LibelleRFS = libelleRFS;
			// RFSPolaris mode: the Groupe3 column carries the classification; with AutoCreateRFS
			// it is replaced by the classification that CreateClassification returns, and it is
			// resolved with _RSousFamilleNormal.
			if (this._InfoImportation[OptionImportion.RFSPolaris].TBool == TBool.True)
			{
				InfoChamp champGroupe3 = this._InfoImportation[ChampDImportation.Groupe3];
				if (champGroupe3.Actif)
				{
					int nbChampsRFS = 0;
					string groupeRFS = this.GroupeRFS(ref nbChampsRFS, descrfam.Taille);
					champGroupe3.Champ = groupeRFS;
					if (this._InfoImportation[OptionImportion.AutoCreateRFS].TBool == TBool.True)
					{
                        champGroupe3.Champ = MetierClassification.CreateClassification(contextemetier, this._InfoImportation[OptionImportion.ChaineRFS].String, this._InfoImportation[OptionImportion.ChaineLibelleRFS].String, groupeRFS, libelleRFS, this._InfoImportation[OptionImportion.ConstructionLibelleRFS].String);
					}
					// The supplier label is the trimmed, lowercased final value; Enregistrement
					// uses it as a cache key when the number is still missing.
					stModele.Classification.LibelleFourn = champGroupe3.Champ.Trim().ToLower();
					stModele.Classification.No = this._CalculNo(contextemetier, champGroupe3.Champ, this._ErrNoSous_Famille, this._RSousFamilleNormal, ref this._OpenSous_Famille, ref stModele.Classification.LibellePolaris, "ref_sous_famille", "code_sous_famille", LoadPack.Translate("Le code RFS fournisseur ({0}) n'est pas défini"), ref key, null);
				}
				else
				{
					throw new UEG_Exception(16777319, new object[]
					{
						LoadPack.Translate("Sous-Famille")
					});
				}
			}
			else
			{
				// Normal mode: the RFS code built by GroupeRFS is kept lowercased in RFS_Original,
				// which feeds the grid key and the grid's own RFS lookup in Enregistrement.
				int nbChampsRFS = 0;
				string groupeRFS = this.GroupeRFS(ref nbChampsRFS, descrfam.Taille);
				stModele.RFS_Original = groupeRFS.Trim().ToLower();
				if (groupeRFS != "")
				{
					stModele.Classification.No = this._CalculNo(contextemetier, groupeRFS, this._ErrNoSous_Famille, this._RSousFamille, ref this._OpenSous_Famille, ref stModele.Classification.LibelleFourn, "ref_sous_famille", "code_sous_famille", LoadPack.Translate("Le code RFS fournisseur ({0}) n'est pas défini"), ref key, this._DicInstruction);
					// AutoRFS: when the RFS code has no mapping yet, look for the sub-family of
					// articles that already exist, found either by the model search condition or
					// by this line's barcode, and attach it to the pending mapping for this code.
					if (this._InfoImportation[OptionImportion.AutoRFS].TBool == TBool.True && !stModele.Classification.No.HasValue)
					{
						string requeteSousFamille = "";
						if (this._InfoImportation[OptionImportion.RechercheModele].TBool == TBool.True)
						{
							string gencodLigne = "";
							// The barcode that RetourWhere returns through gencodLigne is not used
							// afterwards; only the WHERE condition is kept.
							requeteSousFamille = string.Format("SELECT distinct m.no_sous_famille FROM article AS a LEFT JOIN critmod AS cm ON(cm.no_critmod = a.no_critmod) LEFT JOIN modele AS m ON(m.no_modele = cm.no_modele) LEFT JOIN libtaille AS lt ON(lt.no_libtaille = a.no_libtaille) LEFT JOIN niveau1 AS n1 ON(cm.no_niveau1 = n1.no_niveau1) LEFT JOIN niveau2 AS n2 ON(cm.no_niveau2 = n2.no_niveau2) LEFT JOIN niveau3 AS n3 ON(cm.no_niveau3 = n3.no_niveau3) LEFT JOIN niveau4 AS n4 ON(cm.no_niveau4 = n4.no_niveau4) WHERE {0}", this._RModele.RetourWhere(Source, Cpt, Ligne, ref gencodLigne, true));
						}
						else
						{
							requeteSousFamille = string.Format("SELECT distinct m.no_sous_famille FROM code AS c LEFT JOIN critcode AS cc ON(cc.no_code = c.no_code) LEFT JOIN article AS a ON(a.no_critmod = cc.no_critmod AND a.no_libtaille = cc.no_libtaille ) LEFT JOIN critmod AS cm ON(cm.no_critmod = cc.no_critmod) LEFT JOIN modele AS m ON(m.no_modele = cm.no_modele) WHERE c.code = '{0}' AND {1}", StringSQL.AddSlash(gencod), RepCommon.ConditionCode.RetourWhereArticle("c"));
						}
						long? noSousFamilleTrouve = (long?)contextemetier.SQLReader(requeteSousFamille);
						// Acts only on a real sub-family number other than 16384, and only when
						// _DicInstruction already holds an entry for this RFS code.
						if (noSousFamilleTrouve != null && noSousFamilleTrouve != 16384L && this._DicInstruction.ContainsKey(groupeRFS))
						{
							Field champNoSousFamille = this._DicInstruction[groupeRFS].Fields.ReturnObject("no_sous_famille");
							if (champNoSousFamille != null)
							{
								// An existing mapping with a different number is left unchanged
								// and only reported as a warning.
								if (champNoSousFamille.Value != string.Format("{0}", noSousFamilleTrouve))
								{
									this._IExtracteur.Warning(string.Format("AutoMappage différent pour Rfs : {0}", groupeRFS));
								}
							}
							else
							{
								this._DicInstruction[groupeRFS].Fields.Add(new Field("no_sous_famille", noSousFamilleTrouve));
								this._IExtracteur.Message(string.Format("AutoMappage Rfs : {0}", groupeRFS));
							}
						}
					}
				}
				else if (nbChampsRFS != 0)
				{
					throw new UEG_Exception(16777319, new object[]
					{
						LoadPack.Translate("Sous-Famille")
					});
				}
			}
			// A mapped brand adds to the model key; otherwise every model gets the brand number
			// from the constructor.
			InfoChamp champMarque = this._InfoImportation[ChampDImportation.Marque];
			if (champMarque.Actif)
			{
				stModele.Marque.No = this._CalculNo(contextemetier, this.ALaBonneTaille(champMarque.Champ, descrmar), this._ErrNoMarque, this._RMarque, ref this._OpenMarque, ref stModele.Marque.LibelleFourn, "ref_marque", "code_marque", LoadPack.Translate("Le code marque ({0}) n'est pas défini"), ref key, null);
			}
			else
			{
				stModele.Marque.No = new long?(this._No_Marque);
			}
			// With CreationCollection on, an auto-created or cached collection is used first;
			// mapping through _CalculNo is the fallback when that returns null.
			InfoChamp champCollection = this._InfoImportation[ChampDImportation.Collection];
			if (champCollection.Actif)
			{
				bool collectionACalculer = true;
				if (this._InfoImportation[OptionImportion.CreationCollection].TBool == TBool.True)
				{
					long? noCollectionCreee = MetierCollection.AutoCreateCollection(contextemetier, this._InfoImportation[OptionImportion.ConstructionLibelleCollection].String, champCollection.Champ, this._InfoImportation[OptionImportion.ConstructionCollectionDateDebut].String, this._CacheCollection);
					if (noCollectionCreee.HasValue)
					{
						stModele.Collection.No = new long?(noCollectionCreee.Value);
						collectionACalculer = false;
					}
				}
				if (collectionACalculer)
				{
					// keyphoto is passed here instead of key, so whatever _CalculNo adds goes to
					// keyphoto and collection and season stay out of the model key.
					stModele.Collection.No = this._CalculNo(contextemetier, this.ALaBonneTaille(champCollection.Champ, descrcollec), this._ErrNoCollection, this._RCollection, ref this._OpenCollection, ref stModele.Collection.LibelleFourn, "ref_collection", "code_collection", LoadPack.Translate("Le code collection ({0}) n'est pas défini"), ref keyphoto, null);
				}
			}
			else
			{
				stModele.Collection.No = new long?(Convert.ToInt64(this._No_Collection));
			}
			InfoChamp champSaison = this._InfoImportation[ChampDImportation.Saison];
			if (champSaison.Actif)
			{
				stModele.Saison.No = this._CalculNo(contextemetier, this.ALaBonneTaille(champSaison.Champ, descrsaison), this._ErrNoSaison, this._RSaison, ref this._OpenSaison, ref stModele.Saison.LibelleFourn, "ref_saison", "code_saison", LoadPack.Translate("Le code saison ({0}) n'est pas défini"), ref keyphoto, null);
			}
			else
			{
				stModele.Saison.No = new long?(this._No_Saison);
			}
			// An inactive or empty category column gives 16384, the same value ForceChampsDefaut
			// uses for a missing number; with its Creation option on, the text from AutoLibelle
			// replaces the column value before mapping.
			InfoChamp champCategorie1 = this._InfoImportation[ChampDImportation.Categorie1];
			if (champCategorie1.Actif && champCategorie1.Champ != "")
			{
				if (this._InfoImportation[OptionImportion.CreationCategorie1].TBool == TBool.True)
				{
					string libelleCategorie1 = MetierCategorie.AutoLibelle(contextemetier, this._InfoImportation[OptionImportion.ConstructionLibelleCategorie1].String, champCollection.Champ, this._InfoImportation[OptionImportion.Constructioncategorie1DateDebut].String, this._CacheCategorie1);
					if (libelleCategorie1 != null)
					{
						champCategorie1.Champ = libelleCategorie1.ToString();
					}
				}
				stModele.Categorie1.No = this._CalculNo(contextemetier, this.ALaBonneTaille(champCategorie1.Champ, descrcat1), this._ErrNoCategorie1, this._RCat1, ref this._OpenCategorie1, ref stModele.Categorie1.LibelleFourn, "ref_categorie1", "code_categorie1", LoadPack.Translate("Le code categorie1 ({0}) n'est pas défini"), ref key, null);
			}
			else
			{
				stModele.Categorie1.No = new long?(16384L);
			}
			InfoChamp champCategorie2 = this._InfoImportation[ChampDImportation.Categorie2];
			if (champCategorie2.Actif && champCategorie2.Champ != "")
			{
				if (this._InfoImportation[OptionImportion.CreationCategorie2].TBool == TBool.True)
				{
					string libelleCategorie2 = MetierCategorie.AutoLibelle(contextemetier, this._InfoImportation[OptionImportion.ConstructionLibelleCategorie2].String, champCollection.Champ, this._InfoImportation[OptionImportion.Constructioncategorie2DateDebut].String, this._CacheCategorie2);
					if (libelleCategorie2 != null)
					{
						champCategorie2.Champ = libelleCategorie2.ToString();
					}
				}
				stModele.Categorie2.No = this._CalculNo(contextemetier, this.ALaBonneTaille(champCategorie2.Champ, descrcat2), this._ErrNoCategorie2, this._RCat2, ref this._OpenCategorie2, ref stModele.Categorie2.LibelleFourn, "ref_categorie2", "code_categorie2", LoadPack.Translate("Le code categorie2 ({0}) n'est pas défini"), ref key, null);
			}
			else
			{
				stModele.Categorie2.No = new long?(16384L);
			}
			InfoChamp champCategorie3 = this._InfoImportation[ChampDImportation.Categorie3];
			if (champCategorie3.Actif && champCategorie3.Champ != "")
			{
				if (this._InfoImportation[OptionImportion.CreationCategorie3].TBool == TBool.True)
				{
					string libelleCategorie3 = MetierCategorie.AutoLibelle(contextemetier, this._InfoImportation[OptionImportion.ConstructionLibelleCategorie3].String, champCollection.Champ, this._InfoImportation[OptionImportion.Constructioncategorie3DateDebut].String, this._CacheCategorie3);
					if (libelleCategorie3 != null)
					{
						champCategorie3.Champ = libelleCategorie3.ToString();
					}
				}
				stModele.Categorie3.No = this._CalculNo(contextemetier, this.ALaBonneTaille(champCategorie3.Champ, descrcat3), this._ErrNoCategorie3, this._RCat3, ref this._OpenCategorie3, ref stModele.Categorie3.LibelleFourn, "ref_categorie3", "code_categorie3", LoadPack.Translate("Le code categorie3 ({0}) n'est pas défini"), ref key, null);
			}
			else
			{
				stModele.Categorie3.No = new long?(16384L);
			}
			InfoChamp champCategorie4 = this._InfoImportation[ChampDImportation.Categorie4];
			if (champCategorie4.Actif && champCategorie4.Champ != "")
			{
				if (this._InfoImportation[OptionImportion.CreationCategorie4].TBool == TBool.True)
				{
					string libelleCategorie4 = MetierCategorie.AutoLibelle(contextemetier, this._InfoImportation[OptionImportion.ConstructionLibelleCategorie4].String, champCollection.Champ, this._InfoImportation[OptionImportion.Constructioncategorie4DateDebut].String, this._CacheCategorie4);
					if (libelleCategorie4 != null)
					{
						champCategorie4.Champ = libelleCategorie4.ToString();
					}
				}
				stModele.Categorie4.No = this._CalculNo(contextemetier, this.ALaBonneTaille(champCategorie4.Champ, descrcat4), this._ErrNoCategorie4, this._RCat4, ref this._OpenCategorie4, ref stModele.Categorie4.LibelleFourn, "ref_categorie4", "code_categorie4", LoadPack.Translate("Le code categorie4 ({0}) n'est pas défini"), ref key, null);
			}
			else
			{
				stModele.Categorie4.No = new long?(16384L);
			}
			// Store column: without MagasinPolaris the store goes through mapping; with it the
			// code is looked up directly and a line whose store is unknown is dropped without any
			// message.
			InfoChamp champMagasin = this._InfoImportation[ChampDImportation.Magasin];
			if (champMagasin.Actif)
			{
				if (this._InfoImportation[OptionImportion.MagasinPolaris].TBool == TBool.False)
				{
					stModele.Magasin.No = this._CalculNo(contextemetier, this.ALaBonneTaille(champMagasin.Champ, descrmag), this._ErrNoMagasin, this._RMagasin, ref this._OpenMagasin, ref stModele.Magasin.LibelleFourn, "ref_magasin", "code_magasin", LoadPack.Translate("Le code magasin ({0}) n'est pas défini"), ref key, null);
				}
				else
				{
					stModele.Magasin.No = this.NoMagasin(contextemetier, this.ALaBonneTaille(champMagasin.Champ, descrmag));
					if (!stModele.Magasin.No.HasValue)
					{
						return;
					}
				}
				// The store number always ends the key, so code "ABC" with store 12 gives
				// "ABC-12".
				key = key + "-" + stModele.Magasin.No.Value;
			}
			InfoChamp champLibModele = this._InfoImportation[ChampDImportation.LibModele];
			if (champLibModele.Actif)
			{
				// Labels are split on spaces, joined again by FormatString.SansChaineVide, then
				// cut to the column width.
				stModele.LibelleModele = this.ALaBonneTaille(FormatString.SansChaineVide(champLibModele.Champ.Split(new char[]
				{
					' '
				})), descrlibmod);
			}
			InfoChamp champCodeDouane = this._InfoImportation[ChampDImportation.CodeDouane];
			if (champCodeDouane.Actif)
			{
				stModele.CodeDouane = this.ALaBonneTaille(FormatString.SansChaineVide(champCodeDouane.Champ.Split(new char[]
				{
					' '
				})), descrcd);
			}
			InfoChamp champPaysOrigine = this._InfoImportation[ChampDImportation.PaysOrigine];
			if (champPaysOrigine.Actif)
			{
				stModele.Pays = this._Pays(contextemetier, champPaysOrigine.Champ);
			}
			InfoChamp champLibCritere = this._InfoImportation[ChampDImportation.LibCrit];
			if (champLibCritere.Actif)
			{
				stModele.LibelleCritere = this.ALaBonneTaille(FormatString.SansChaineVide(champLibCritere.Champ.Split(new char[]
				{
					' '
				})), descrpm);
			}
			InfoChamp champZoneModele = this._InfoImportation[ChampDImportation.ZoneModele];
			if (champZoneModele.Actif)
			{
				stModele.ZoneModele = this.ALaBonneTaille(champZoneModele.Champ, descrzonemod);
			}
			InfoChamp champZoneCritmod = this._InfoImportation[ChampDImportation.ZoneCritmod];
			if (champZoneCritmod.Actif)
			{
				stModele.ZoneCritmod = this.ALaBonneTaille(champZoneCritmod.Champ, descrzonac);
			}
			InfoChamp champTagCritmod = this._InfoImportation[ChampDImportation.TagCritMod];
			if (champTagCritmod.Actif)
			{
				stModele.TagCritere = this.ALaBonneTaille(champTagCritmod.Champ, descrtag);
			}
			// Level columns: with CodeNiv1 off, the text becomes both labels and is appended to
			// the key even when it is empty, so "ABC" becomes "ABC-"; with it on, a non-empty code
			// is translated through _CalculLibelle.
			InfoChamp champNiveau1 = this._InfoImportation[ChampDImportation.Niveau1];
			if (champNiveau1.Actif)
			{
				if (this._InfoImportation[OptionImportion.CreationNiveau1].TBool == TBool.True)
				{
					string libelleNiveau1 = MetierCategorie.AutoLibelle(contextemetier, this._InfoImportation[OptionImportion.ConstructionLibelleNiveau1].String, champCollection.Champ, this._InfoImportation[OptionImportion.ConstructionNiveau1DateDebut].String, this._CacheNiveau1);
					if (libelleNiveau1 != null)
					{
						champNiveau1.Champ = libelleNiveau1.ToString();
					}
				}
				if (this._InfoImportation[OptionImportion.CodeNiv1].TBool == TBool.False)
				{
					stModele.Niveau1.LibellePolaris = stModele.Niveau1.LibelleFourn = this.ALaBonneTaille(champNiveau1.Champ, descrnivea1);
					key = key + "-" + stModele.Niveau1.LibelleFourn;
				}
				else if (champNiveau1.Champ != "")
				{
					stModele.Niveau1.LibelleFourn = this._CalculLibelle(contextemetier, this.ALaBonneTaille(champNiveau1.Champ, descrnivea1), this._ErrNiveau1, this._RNiv1, ref this._OpenNiveau1, ref stModele.Niveau1.LibellePolaris, "ref_niveau1", "code_niveau1", LoadPack.Translate("Le code niveau1 ({0}) n'est pas défini"), ref key, null);
				}
			}
			InfoChamp champNiveau2 = this._InfoImportation[ChampDImportation.Niveau2];
			if (champNiveau2.Actif)
			{
				if (this._InfoImportation[OptionImportion.CreationNiveau2].TBool == TBool.True)
				{
					string libelleNiveau2 = MetierCategorie.AutoLibelle(contextemetier, this._InfoImportation[OptionImportion.ConstructionLibelleNiveau2].String, champCollection.Champ, this._InfoImportation[OptionImportion.ConstructionNiveau2DateDebut].String, this._CacheNiveau2);
					if (libelleNiveau2 != null)
					{
						champNiveau2.Champ = libelleNiveau2.ToString();
					}
				}
				if (this._InfoImportation[OptionImportion.CodeNiv2].TBool == TBool.False)
				{
					stModele.Niveau2.LibellePolaris = stModele.Niveau2.LibelleFourn = this.ALaBonneTaille(champNiveau2.Champ, descrnivea2);
					key = key + "-" + stModele.Niveau2.LibelleFourn;
				}
				else if (champNiveau2.Champ != "")
				{
					stModele.Niveau2.LibelleFourn = this._CalculLibelle(contextemetier, this.ALaBonneTaille(champNiveau2.Champ, descrnivea2), this._ErrNiveau2, this._RNiv2, ref this._OpenNiveau2, ref stModele.Niveau2.LibellePolaris, "ref_niveau2", "code_niveau2", LoadPack.Translate("Le code niveau2 ({0}) n'est pas défini"), ref key, null);
				}
			}
			InfoChamp champNiveau3 = this._InfoImportation[ChampDImportation.Niveau3];
			if (champNiveau3.Actif)
			{
				if (this._InfoImportation[OptionImportion.CreationNiveau3].TBool == TBool.True)
				{
					string libelleNiveau3 = MetierCategorie.AutoLibelle(contextemetier, this._InfoImportation[OptionImportion.ConstructionLibelleNiveau3].String, champCollection.Champ, this._InfoImportation[OptionImportion.ConstructionNiveau3DateDebut].String, this._CacheNiveau3);
					if (libelleNiveau3 != null)
					{
						champNiveau3.Champ = libelleNiveau3.ToString();
					}
				}
				if (this._InfoImportation[OptionImportion.CodeNiv3].TBool == TBool.False)
				{
					stModele.Niveau3.LibellePolaris = stModele.Niveau3.LibelleFourn = this.ALaBonneTaille(champNiveau3.Champ, descrnivea3);
					key = key + "-" + stModele.Niveau3.LibelleFourn;
				}
				else if (champNiveau3.Champ != "")
				{
					stModele.Niveau3.LibelleFourn = this._CalculLibelle(contextemetier, this.ALaBonneTaille(champNiveau3.Champ, descrnivea3), this._ErrNiveau3, this._RNiv3, ref this._OpenNiveau3, ref stModele.Niveau3.LibellePolaris, "ref_niveau3", "code_niveau3", LoadPack.Translate("Le code niveau3 ({0}) n'est pas défini"), ref key, null);
				}
			}
			InfoChamp champNiveau4 = this._InfoImportation[ChampDImportation.Niveau4];
			if (champNiveau4.Actif)
			{
				if (this._InfoImportation[OptionImportion.CreationNiveau4].TBool == TBool.True)
				{
					string libelleNiveau4 = MetierCategorie.AutoLibelle(contextemetier, this._InfoImportation[OptionImportion.ConstructionLibelleNiveau4].String, champCollection.Champ, this._InfoImportation[OptionImportion.ConstructionNiveau4DateDebut].String, this._CacheNiveau4);
					if (libelleNiveau4 != null)
					{
						champNiveau4.Champ = libelleNiveau4.ToString();
					}
				}
				if (this._InfoImportation[OptionImportion.CodeNiv4].TBool == TBool.False)
				{
					stModele.Niveau4.LibellePolaris = stModele.Niveau4.LibelleFourn = this.ALaBonneTaille(champNiveau4.Champ, descrnivea4);
					key = key + "-" + stModele.Niveau4.LibelleFourn;
				}
				else if (champNiveau4.Champ != "")
				{
					stModele.Niveau4.LibelleFourn = this._CalculLibelle(contextemetier, this.ALaBonneTaille(champNiveau4.Champ, descrnivea4), this._ErrNiveau4, this._RNiv4, ref this._OpenNiveau4, ref stModele.Niveau4.LibellePolaris, "ref_niveau4", "code_niveau4", LoadPack.Translate("Le code niveau4 ({0}) n'est pas défini"), ref key, null);
				}
			}
			InfoChamp champNomGrille = this._InfoImportation[ChampDImportation.NomGrille];
			if (champNomGrille.Actif)
			{
				stModele.GrilleCollis.LibelleFourn = champNomGrille.Champ;
			}
			InfoChamp champVrac = this._InfoImportation[ChampDImportation.Vrac];
			if (champVrac.Actif)
			{
				stModele.Vrac = champVrac.ChampBool;
			}
			InfoChamp champIndice = this._InfoImportation[ChampDImportation.Indice];
			if (champIndice.Actif)
			{
				stModele.Indices = champIndice.Champ;
			}
			InfoChamp champPoids = this._InfoImportation[ChampDImportation.Poids];
			if (champPoids.Actif)
			{
				stModele.Poids = champPoids.Champ;
			}
			InfoChamp champLargeur = this._InfoImportation[ChampDImportation.Largeur];
			if (champLargeur.Actif)
			{
				stModele.Largeurs = champLargeur.Champ;
			}
			InfoChamp champHauteur = this._InfoImportation[ChampDImportation.Hauteur];
			if (champHauteur.Actif)
			{
				stModele.Hauteurs = champHauteur.Champ;
			}
			InfoChamp champLongueur = this._InfoImportation[ChampDImportation.Longueur];
			if (champLongueur.Actif)
			{
				stModele.Longueurs = champLongueur.Champ;
			}
			InfoChamp champEcotaxe = this._InfoImportation[ChampDImportation.ecotaxe];
			if (champEcotaxe.Actif)
			{
				stModele.Ecotaxe = champEcotaxe.ChampNumeric;
			}
			InfoChamp champMCodeRef = this._InfoImportation[ChampDImportation.MCodeRef];
			if (champMCodeRef.Actif)
			{
				stModele.MCodeReg = new int?(champMCodeRef.ChampInt);
			}
			InfoChamp champCCodeRef = this._InfoImportation[ChampDImportation.CCodeRef];
			if (champCCodeRef.Actif)
			{
				stModele.CCodeReg = new int?(champCCodeRef.ChampInt);
			}
			// Ecotaxe follows the same hundredths rule as the size prices; it has already been
			// read above, so this division scales the imported value.
			if ((TBool)this._InfoImportation[OptionImportion.TypeDePrix].Donnee == TBool.True)
			{
				stModele.Ecotaxe /= 100m;
			}
			// The 20 criterion properties are found by enum name, "CritPropriete1" to
			// "CritPropriete20"; Enum.Parse throws if any of these names is missing from
			// ChampDImportation.
			stModele.ProprieteCritmod = new string[20];
			for (int i = 1; i <= 20; i++)
			{
				DescriptionChamp descrpcrit = infocrit.Champs.ReturnObject("propriete" + i.ToString());
				InfoChamp champProprieteCritmod = this._InfoImportation[(ChampDImportation)Enum.Parse(typeof(ChampDImportation), "CritPropriete" + i.ToString())];
				if (champProprieteCritmod.Actif)
				{
					stModele.ProprieteCritmod[i - 1] = this.ALaBonneTaille(FormatString.SansChaineVide(champProprieteCritmod.Champ.Split(new char[]
					{
						' '
					})), descrpcrit);
				}
			}
			// Same for the 40 model properties, named "ModPropriete1" to "ModPropriete40".
			stModele.ProprieteModele = new string[40];
			for (int j = 1; j <= 40; j++)
			{
				DescriptionChamp descrpmod = infomod.Champs.ReturnObject("propriete" + j.ToString());
				InfoChamp champProprieteModele = this._InfoImportation[(ChampDImportation)Enum.Parse(typeof(ChampDImportation), "ModPropriete" + j.ToString())];
				if (champProprieteModele.Actif)
				{
					stModele.ProprieteModele[j - 1] = this.ALaBonneTaille(FormatString.SansChaineVide(champProprieteModele.Champ.Split(new char[]
					{
						' '
					})), descrpmod);
				}
			}
			InfoChamp champPhoto = this._InfoImportation[ChampDImportation.Photo];
			if (champPhoto.Actif)
			{
				stModele.CheminDeLaPhoto = champPhoto.Champ;
			}
			// On a repeated key, the structure built from this line is dropped and the stored one
			// is used instead, so model-level values from the first line win and this line only
			// adds a size.
			if (!this._DicListeModele.ContainsKey(key))
			{
				this._DicListeModele.Add(key, stModele);
			}
			else
			{
				stModele = this._DicListeModele[key];
			}
			// Grid key: the code with quotes doubled, plus each reference whose Crontrole option
			// is off, all lowercased; code "AB'C" with brand label "X" and no other reference
			// added gives "ab''c-x".
			string cleGrille = stModele.Code_Modele.Replace("'", "''");
			if (this._InfoImportation[OptionImportion.CrontroleMarque].TBool == TBool.False)
			{
				cleGrille = cleGrille + "-" + stModele.Marque.LibelleFourn;
			}
			if (this._InfoImportation[OptionImportion.CrontroleCat1].TBool == TBool.False)
			{
				cleGrille = cleGrille + "-" + stModele.Categorie1.LibelleFourn;
			}
			if (this._InfoImportation[OptionImportion.CrontroleCat2].TBool == TBool.False)
			{
				cleGrille = cleGrille + "-" + stModele.Categorie2.LibelleFourn;
			}
			if (this._InfoImportation[OptionImportion.CrontroleCat3].TBool == TBool.False)
			{
				cleGrille = cleGrille + "-" + stModele.Categorie3.LibelleFourn;
			}
			if (this._InfoImportation[OptionImportion.CrontroleCat4].TBool == TBool.False)
			{
				cleGrille = cleGrille + "-" + stModele.Categorie4.LibelleFourn;
			}
			if (this._InfoImportation[OptionImportion.CrontroleRFS].TBool == TBool.False)
			{
				cleGrille = cleGrille + "-" + stModele.RFS_Original;
			}
			stModele.clegrille = cleGrille = cleGrille.ToLower();
			// The first model with a new grid key sets the grid's RFS data; Count tracks how many
			// lines fell into the grid.
			if (!this._DicGrille.ContainsKey(cleGrille))
			{
				this._DicGrille.Add(cleGrille, new StuctureGrille());
				this._DicGrille[cleGrille].clegrille = cleGrille;
				this._DicGrille[cleGrille].RFS_Original = stModele.RFS_Original;
				this._DicGrille[cleGrille].LibelleRFS = stModele.LibelleRFS;
				this._DicGrille[cleGrille].Count = 1;
				// The grid's RFS number is set here only when _AModifier accepts the
				// classification number; otherwise Enregistrement resolves it from RFS_Original.
				if (this._AModifier(stModele.Classification.No))
				{
					this._DicGrille[cleGrille].no_rfs = new long?(stModele.Classification.No.Value);
				}
			}
			else
			{
				this._DicGrille[cleGrille].Count++;
			}
			// Sizes are keyed by barcode; when there is no barcode column and RechercheModele is
			// on, the size label is used as the key instead.
			string cleTaille = gencod;
			Arrondi pvarrondi = this.GetArrondi();
			structureTaille taille = new structureTaille();
			InfoChamp champTaille = this._InfoImportation[ChampDImportation.Taille];
			if (champTaille.Actif)
			{
				string textarticle = "";
				// With CodeTaille off, the size text is used directly, trimmed and lowercased;
				// with it on, a code is translated through _CalculLibelle, prefixed by the grid
				// code when that column exists, so grid "G1" and size "38" give "G1-38".
				if (this._InfoImportation[OptionImportion.CodeTaille].TBool == TBool.False)
				{
					taille.Taille = this.ALaBonneTaille(champTaille.Champ, descrt).Trim().ToLower();
				}
				else if (champTaille.Champ != "")
				{
					string codeTaille = "";
					InfoChamp champCodeGrille = this._InfoImportation[ChampDImportation.Code_Grille];
					if (champCodeGrille.Actif)
					{
						codeTaille = champCodeGrille.Champ + "-" + champTaille.Champ;
					}
					else
					{
						codeTaille = champTaille.Champ;
					}
					taille.Taille = this._CalculLibelle(contextemetier, this.ALaBonneTaille(codeTaille, descrt), this._ErrTaille, this._RTaille, ref this._OpenTaille, ref taille.Taille, "ref_taille", "code_taille", LoadPack.Translate("Le code taille ({0}) n'est pas défini"), ref textarticle, null).Trim().ToLower();
				}
				// An empty size ends up as the translated "tu" label, cut to the column width.
				if (taille.Taille == "")
				{
					taille.Taille = this.ALaBonneTaille(LoadPack.Translate("tu"), descrt);
				}
			}
			else
			{
				taille.Taille = this.ALaBonneTaille(LoadPack.Translate("tu"), descrt);
			}
			InfoChamp champLibelleFour = this._InfoImportation[ChampDImportation.Libellefour];
			if (champLibelleFour.Actif)
			{
				taille.TailleFour = this.ALaBonneTaille(champLibelleFour.Champ, descrt);
			}
			if (!this._InfoImportation[ChampDImportation.Gencod].Actif && this._InfoImportation[OptionImportion.RechercheModele].TBool == TBool.True)
			{
				cleTaille = taille.Taille;
			}
			// A line with an empty size key adds no size and no price to the model.
			if (cleTaille != "")
			{
				// First time this size key is seen: its label joins the grid, and prices and stock
				// are read from the line.
				if (!stModele._Tailles.ContainsKey(cleTaille))
				{
					this._DicGrille[cleGrille].AddTaille(taille.Taille);
					taille.Gencod = gencod;
					taille.GencodBis = gencodBis;
					InfoChamp champPA = this._InfoImportation[ChampDImportation.PA];
					if (champPA.Actif)
					{
						// A price that cannot be read becomes 0 and is reported with the model
						// code; the import goes on.
						try
						{
							taille.PCF = new decimal?(champPA.ChampNumeric);
						}
						catch
						{
							taille.PCF = new decimal?(0m);
							this.MessageErr(LoadPack.StringFormat("Pas de prix d'achats catalogue pour le modèle : {0}", new object[]
							{
								stModele.Code_Modele
							}));
						}
					}
					InfoChamp champPAReel = this._InfoImportation[ChampDImportation.PA_Reel];
					if (champPAReel.Actif)
					{
						try
						{
							taille.PA_Reel = new decimal?(champPAReel.ChampNumeric);
						}
						catch
						{
							taille.PA_Reel = new decimal?(0m);
							this.MessageErr(LoadPack.StringFormat("Pas de prix d'achats réel pour le modèle : {0}", new object[]
							{
								stModele.Code_Modele
							}));
						}
					}
					else
					{
						// Without a real purchase price column, the real price copies the
						// catalogue price.
						taille.PA_Reel = taille.PCF;
					}
					InfoChamp champPV = this._InfoImportation[ChampDImportation.PV];
					if (champPV.Actif)
					{
						try
						{
							taille.Pv = new decimal?(champPV.ChampNumeric);
						}
						catch
						{
							taille.Pv = new decimal?(0m);
							this.MessageErr(LoadPack.StringFormat("Pas de prix de ventes pour le modèle : {0}", new object[]
							{
								stModele.Code_Modele
							}));
						}
					}
					InfoChamp champPVHT = this._InfoImportation[ChampDImportation.PVHT];
					if (champPVHT.Actif)
					{
						try
						{
							taille.PvHT = new decimal?(champPVHT.ChampNumeric);
						}
						catch
						{
							taille.PvHT = new decimal?(0m);
							this.MessageErr(LoadPack.StringFormat("Pas de prix de ventes HT pour le modèle : {0}", new object[]
							{
								stModele.Code_Modele
							}));
						}
					}
					if ((TBool)this._InfoImportation[OptionImportion.TypeDePrix].Donnee == TBool.True)
					{
						taille.PCF = taille.PCF / (decimal)coeffarrondi;
						taille.PA_Reel = taille.PA_Reel / (decimal)coeffarrondi;
						taille.Pv = taille.Pv / (decimal)coeffarrondi;
						taille.PvHT = taille.PvHT / (decimal)coeffarrondi;
					}
					// Pv and PvHT start at 0 in structureTaille, so they still have a value here
					// when their columns are inactive; GetPV applies the rounding from GetArrondi.
					taille.Pv = new decimal?(this.GetPV(taille.Pv.Value, pvarrondi));
					taille.PvHT = new decimal?(this.GetPV(taille.PvHT.Value, pvarrondi));
					// A missing price is copied from the other one without any tax calculation: Pv
					// 0 and PvHT 10 give Pv 10.
					if (taille.Pv == 0m && taille.PvHT != 0m)
					{
						taille.Pv = taille.PvHT;
					}
					else if (taille.PvHT == 0m && taille.Pv != 0m)
					{
						taille.PvHT = taille.Pv;
					}
					InfoChamp champStockAlerte = this._InfoImportation[ChampDImportation.StockAlert];
					if (champStockAlerte.Actif)
					{
						try
						{
							taille.StockA = new int?(champStockAlerte.ChampInt);
						}
						catch
						{
							taille.StockA = new int?(0);
						}
					}
					InfoChamp champTypeDispo = this._InfoImportation[ChampDImportation.TypeDispo];
					InfoChamp champStockFournisseur = this._InfoImportation[ChampDImportation.StockFounisseur];
					InfoChamp champDateDispo = this._InfoImportation[ChampDImportation.DateDispo];
					InfoChamp champTypeDispoPack = this._InfoImportation[ChampDImportation.TypeDispoPack];
					InfoChamp champDateDispoPack = this._InfoImportation[ChampDImportation.DateDispoPack];
					InfoChamp champDateMEP = this._InfoImportation[ChampDImportation.DateMEP];
					// Bulk defaults to true and the availability types default to -1 when their
					// columns are inactive.
					if (this._InfoImportation[ChampDImportation.VracTaille].Actif)
					{
						taille.VracTaille = this._InfoImportation[ChampDImportation.VracTaille].ChampBool;
					}
					else
					{
						taille.VracTaille = true;
					}
					if (champTypeDispo.Actif)
					{
						taille.TypeDispo = (MetierDisponibilite.TypeDispo)champTypeDispo.ChampInt;
					}
					else
					{
						taille.TypeDispo = (MetierDisponibilite.TypeDispo)(-1);
					}
					if (champTypeDispoPack.Actif)
					{
						taille.TypeDispoPack = (MetierDisponibilite.TypeDispo)champTypeDispoPack.ChampInt;
					}
					else
					{
						taille.TypeDispoPack = (MetierDisponibilite.TypeDispo)(-1);
					}
					if (champStockFournisseur.Actif)
					{
						taille.StockFourn = new int?(champStockFournisseur.ChampInt);
					}
					// Dates are parsed only when not empty, using the format set by the TypeDate
					// option.
					if (champDateDispo.Actif && champDateDispo.Champ != "")
					{
						taille.DateDispo = new DateTime?(this.DeFormatDate(champDateDispo.Champ, OptionImportion.TypeDate));
					}
					if (champDateDispoPack.Actif && champDateDispoPack.Champ != "")
					{
						taille.DateDispoPack = new DateTime?(this.DeFormatDate(champDateDispoPack.Champ, OptionImportion.TypeDate));
					}
					if (champDateMEP.Actif && champDateMEP.Champ != "")
					{
						taille.DateMEP = new DateTime?(this.DeFormatDate(champDateMEP.Champ, OptionImportion.TypeDate));
					}
					stModele._Tailles.Add(cleTaille, taille);
				}
				else if ((TBool)this._InfoImportation[OptionImportion.DoubleLigne].Donnee == TBool.True)
				{
					taille = stModele._Tailles[cleTaille];
					switch (Cpt)
					{
						case 0:
							{
								InfoChamp champPA = this._InfoImportation[ChampDImportation.PA];
								if (champPA.Actif)
								{
									taille.PCF = new decimal?(champPA.ChampNumeric);
									taille.PA_Reel = new decimal?(champPA.ChampNumeric);
								}
								if ((TBool)this._InfoImportation[OptionImportion.TypeDePrix].Donnee == TBool.True)
								{
									taille.PCF = taille.PCF / (decimal)coeffarrondi;
									taille.PA_Reel = taille.PA_Reel / (decimal)coeffarrondi;
								}
								break;
							}
						case 1:
							{
								InfoChamp champPV = this._InfoImportation[ChampDImportation.PV];
								if (champPV.Actif)
								{
									taille.Pv = new decimal?(champPV.ChampNumeric);
								}
								InfoChamp champPVHT = this._InfoImportation[ChampDImportation.PVHT];
								if (champPVHT.Actif)
								{
									taille.PvHT = new decimal?(champPVHT.ChampNumeric);
								}
								if ((TBool)this._InfoImportation[OptionImportion.TypeDePrix].Donnee == TBool.True)
								{
									taille.Pv = taille.Pv / (decimal)coeffarrondi;
									taille.PvHT = taille.PvHT / (decimal)coeffarrondi;
								}
								taille.Pv = new decimal?(this.GetPV(taille.Pv.Value, pvarrondi));
								taille.PvHT = new decimal?(this.GetPV(taille.PvHT.Value, pvarrondi));
								if (taille.Pv == 0m && taille.PvHT != 0m)
								{
									taille.Pv = taille.PvHT;
								}
								else if (taille.PvHT == 0m && taille.Pv != 0m)
								{
									taille.PvHT = taille.Pv;
								}
								break;
							}
					}
				}
				else
				{
					// Without DoubleLigne, a repeated barcode or size only produces a debug
					// message and the line is otherwise ignored.
					this.MessageDebug(LoadPack.StringFormat("Seconde entrée pour le gencod/taille ({0})", new object[]
					{
						cleTaille
					}));
				}
				// The model-level prices take the first non-zero value found among its sizes, in
				// the order lines arrive.
				if (stModele.PCF == 0m)
				{
					stModele.PCF = taille.PCF;
				}
				if (stModele.PA_Reel == 0m)
				{
					stModele.PA_Reel = taille.PA_Reel;
				}
				if (stModele.Pv == 0m)
				{
					stModele.Pv = taille.Pv;
				}
				if (stModele.PvHT == 0m)
				{
					stModele.PvHT = taille.PvHT;
				}
			}
		}
		/// <summary>
		/// Writes everything gathered by Import: reads the supplier, gives each grid a
		/// classification number and a size group, resolves the references still missing for each
		/// model, discards models with unknown references, then passes the rest to
		/// RechercheExistant and finally sends the control file to the replicator.
		/// </summary>
		public override void Enregistrement(ProgressTraitment Source)
		{
			ContexteMetier contextemetier = this.IExtracteur.CreateContexteMetier(Source);
			Source.Stats.ClearSteps();
			Source.Stats.AddStep(new ProgressStep(LoadPack.Translate("Importation des modèles"), LoadPack.Translate("Ecriture dans la base"), true));
			// The progress step counts models, and CurrentNbMade moves forward once for each valid
			// model.
			Source.Stats.ChangeToStep(0, this._DicListeModele.Values.Count);
			Source.Stats.Invalidate();
			this.IExtracteur.Message(LoadPack.Translate("Vérification et importation des modèles"));
			// If the parameter has no row, Fournisseur stays empty and the models are queued
			// without a supplier.
			contextemetier.SQLReader(string.Format("SELECT no_fournisseur, fournisseur.nom FROM param_referencier LEFT JOIN fournisseur USING(no_fournisseur) where no_param_referencier = {0}", this.No_Param_Referencier), delegate(SQLReaderResult data)
			{
				this.Fournisseur.No = new long?(data.DataReader.GetInt64(0));
				this.Fournisseur.LibelleFourn = data.DataReader.GetString(1);
			}
			);
			InfoChamp champMagasin = this._InfoImportation[ChampDImportation.Magasin];
			InfoChamp champCollection = this._InfoImportation[ChampDImportation.Collection];
			InfoChamp champSaison = this._InfoImportation[ChampDImportation.Saison];
			InfoChamp champMarque = this._InfoImportation[ChampDImportation.Marque];
			InfoChamp champCategorie1 = this._InfoImportation[ChampDImportation.Categorie1];
			InfoChamp champCategorie2 = this._InfoImportation[ChampDImportation.Categorie2];
			InfoChamp champCategorie3 = this._InfoImportation[ChampDImportation.Categorie3];
			InfoChamp champCategorie4 = this._InfoImportation[ChampDImportation.Categorie4];
			// cacheNoRFS maps RFS text to classification number, shared by the grid pass and the
			// model pass; cacheRefRFS maps RFS text to no_ref_sous_famille for
			// ReadNo_Ref_Sous_Famille.
			Dictionary<string, long> cacheNoRFS = new Dictionary<string, long>();
			Dictionary<string, long> cacheRefRFS = new Dictionary<string, long>();
			// Each grid without a number is resolved once per RFS text: from the cache, else
			// through _RSousFamille when RFSPolaris is off and the text is not empty, else 16384;
			// the result is cached so grids with the same RFS share it.
			foreach (StuctureGrille grille in this._DicGrille.Values)
			{
				if (!grille.no_rfs.HasValue)
				{
					if (cacheNoRFS.ContainsKey(grille.RFS_Original))
					{
						grille.no_rfs = new long?(cacheNoRFS[grille.RFS_Original]);
					}
					else
					{
						long? no_rfs = default(long?);
						if (this._InfoImportation[OptionImportion.RFSPolaris].TBool == TBool.False && grille.RFS_Original != "")
						{
							no_rfs = (long?)contextemetier.SQLReader(string.Format(this._RSousFamille, StringSQL.AddSlash(grille.RFS_Original), this._No_Param_Referencier));
						}
						if (!this._AModifier(no_rfs))
						{
							grille.no_rfs = new long?(16384L);
						}
						else
						{
                            grille.no_rfs = no_rfs;
						}
						cacheNoRFS.Add(grille.RFS_Original, grille.no_rfs.Value);
					}
				}
			}
			// Size groups are computed only when GroupeTaille or GroupPays is set; otherwise every
			// grid keeps an empty group.
			if (this._InfoImportation[OptionImportion.GroupeTaille].String != "" || this._InfoImportation[OptionImportion.GroupPays].String != "")
			{
				List<StuctureGrille> grillesTriees = new List<StuctureGrille>();
				grillesTriees.AddRange(this._DicGrille.Values);
				// Grids with the most sizes come first, so the first grid seen for a group, which
				// gives the group its label, is the largest.
				grillesTriees.Sort((StuctureGrille x, StuctureGrille y) => -x.Tailles.Count.CompareTo(y.Tailles.Count));
				Dictionary<long, string> coderefParRFS = new Dictionary<long, string>();
				foreach (StuctureGrille structureGrille in grillesTriees)
				{
					if (!structureGrille.no_rfs.HasValue)
					{
						structureGrille.no_rfs = new long?(16384L);
					}
					if (!coderefParRFS.ContainsKey(structureGrille.no_rfs.Value))
					{
						// The classification code is read once per classification number and
						// reused for the other grids that share it.
						string coderefLu = (string)contextemetier.SQLReader(string.Format("SELECT t_coderef FROM classification where no_classification = {0}", structureGrille.no_rfs));
						coderefParRFS.Add(structureGrille.no_rfs.Value, coderefLu);
					}
					string coderef = coderefParRFS[structureGrille.no_rfs.Value];
					string groupeTaille = this.getGroupeTaille(coderef);
					structureGrille.groupeclassification = groupeTaille;
					if (groupeTaille != "" && !this._DiclibelleGrille.ContainsKey(groupeTaille))
					{
						this._DiclibelleGrille.Add(groupeTaille, this.getLibelleGrilleRFS(structureGrille.LibelleRFS));
					}
				}
			}
			List<StuctureModele> modelesValides = new List<StuctureModele>();
			// For each model, a reference read at Import but not resolved is looked up again with
			// its supplier label; an unresolved store, collection, season, brand or category is
			// reported and the model is skipped, while a missing classification falls back to
			// 16384.
			foreach (StuctureModele stModele in this._DicListeModele.Values)
			{
				Source.CancelCheck();
				bool enErreur = false;
				if (!this._AModifier(stModele.Classification.No))
				{
					stModele.Classification.LibelleFourn = stModele.Classification.LibelleFourn.Trim();
					if (cacheNoRFS.ContainsKey(stModele.Classification.LibelleFourn))
					{
						stModele.Classification.No = new long?(cacheNoRFS[stModele.Classification.LibelleFourn]);
						long? noClassification = stModele.Classification.No;
						long noDefaut = 16384L;
						// A cached 16384 still calls ReadNo_Ref_Sous_Famille, so each such model
						// reports the fallback and gets its no_ref_sous_famille.
						if (noClassification.GetValueOrDefault() == noDefaut && noClassification.HasValue)
						{
							this.ReadNo_Ref_Sous_Famille(contextemetier, cacheRefRFS, stModele);
						}
					}
					else
					{
						if (this._InfoImportation[OptionImportion.RFSPolaris].TBool == TBool.False && stModele.Classification.LibelleFourn != "")
						{
							stModele.Classification.No = (long?)contextemetier.SQLReader(string.Format(this._RSousFamille, StringSQL.AddSlash(stModele.Classification.LibelleFourn), this._No_Param_Referencier));
						}
						if (!this._AModifier(stModele.Classification.No))
						{
							stModele.Classification.No = new long?(16384L);
							this.ReadNo_Ref_Sous_Famille(contextemetier, cacheRefRFS, stModele);
						}
						cacheNoRFS.Add(stModele.Classification.LibelleFourn, stModele.Classification.No.Value);
					}
				}
				// Each lookup runs only if its column was active, so a number taken from the
				// constructor or a fixed value is never queried again.
				if (!this._AModifier(stModele.Magasin.No) && champMagasin.Actif)
				{
					stModele.Magasin.No = this.NoMagasin(contextemetier, stModele.Magasin.LibelleFourn);
					if (!this._AModifier(stModele.Magasin.No))
					{
						this.MessageErr(LoadPack.StringFormat("Le code magasin ({0}) n'est pas défini pour le modèle {1}", new object[]
						{
							stModele.Magasin.LibelleFourn,
							this.CodageModele(stModele)
						}));
						enErreur = true;
					}
				}
				if (!this._AModifier(stModele.Collection.No) && champCollection.Actif)
				{
					stModele.Collection.No = (long?)contextemetier.SQLReader(string.Format(this._RCollection, StringSQL.AddSlash(stModele.Collection.LibelleFourn), this._No_Param_Referencier));
					if (!this._AModifier(stModele.Collection.No))
					{
						this.MessageErr(LoadPack.StringFormat("Le code collection ({0}) n'est pas défini pour le modèle {1}", new object[]
						{
							stModele.Collection.LibelleFourn,
							this.CodageModele(stModele)
						}));
						enErreur = true;
					}
				}
				if (!this._AModifier(stModele.Saison.No) && champSaison.Actif)
				{
					stModele.Saison.No = (long?)contextemetier.SQLReader(string.Format(this._RSaison, StringSQL.AddSlash(stModele.Saison.LibelleFourn), this._No_Param_Referencier));
					if (!this._AModifier(stModele.Saison.No))
					{
						this.MessageErr(LoadPack.StringFormat("Le code saison ({0}) n'est pas défini pour le modèle {1}", new object[]
						{
							stModele.Saison.LibelleFourn,
							this.CodageModele(stModele)
						}));
						enErreur = true;
					}
				}
				if (!this._AModifier(stModele.Marque.No) && champMarque.Actif)
				{
					stModele.Marque.No = (long?)contextemetier.SQLReader(string.Format(this._RMarque, StringSQL.AddSlash(stModele.Marque.LibelleFourn), this._No_Param_Referencier));
					if (!this._AModifier(stModele.Marque.No))
					{
						this.MessageErr(LoadPack.StringFormat("Le code marque ({0}) n'est pas défini pour le modèle {1}", new object[]
						{
							stModele.Marque.LibelleFourn,
							this.CodageModele(stModele)
						}));
						enErreur = true;
					}
				}
				if (!this._AModifier(stModele.Categorie1.No) && champCategorie1.Actif)
				{
					stModele.Categorie1.No = (long?)contextemetier.SQLReader(string.Format(this._RCat1, StringSQL.AddSlash(stModele.Categorie1.LibelleFourn), this._No_Param_Referencier));
					if (!this._AModifier(stModele.Categorie1.No))
					{
						this.MessageErr(LoadPack.StringFormat("Le code categorie1 ({0}) n'est pas défini pour le modèle {1}", new object[]
						{
							stModele.Categorie1.LibelleFourn,
							this.CodageModele(stModele)
						}));
						enErreur = true;
					}
				}
				if (!this._AModifier(stModele.Categorie2.No) && champCategorie2.Actif)
				{
					stModele.Categorie2.No = (long?)contextemetier.SQLReader(string.Format(this._RCat2, StringSQL.AddSlash(stModele.Categorie2.LibelleFourn), this._No_Param_Referencier));
					if (!this._AModifier(stModele.Categorie2.No))
					{
						this.MessageErr(LoadPack.StringFormat("Le code categorie2 ({0}) n'est pas défini pour le modèle {1}", new object[]
						{
							stModele.Categorie2.LibelleFourn,
							this.CodageModele(stModele)
						}));
						enErreur = true;
					}
				}
				if (!this._AModifier(stModele.Categorie3.No) && champCategorie3.Actif)
				{
					stModele.Categorie3.No = (long?)contextemetier.SQLReader(string.Format(this._RCat3, StringSQL.AddSlash(stModele.Categorie3.LibelleFourn), this._No_Param_Referencier));
					if (!this._AModifier(stModele.Categorie3.No))
					{
						this.MessageErr(LoadPack.StringFormat("Le code categorie3 ({0}) n'est pas défini pour le modèle {1}", new object[]
						{
							stModele.Categorie3.LibelleFourn,
							this.CodageModele(stModele)
						}));
						enErreur = true;
					}
				}
				if (!this._AModifier(stModele.Categorie4.No) && champCategorie4.Actif)
				{
					stModele.Categorie4.No = (long?)contextemetier.SQLReader(string.Format(this._RCat4, StringSQL.AddSlash(stModele.Categorie4.LibelleFourn), this._No_Param_Referencier));
					if (!this._AModifier(stModele.Categorie4.No))
					{
						this.MessageErr(LoadPack.StringFormat("Le code categorie4 ({0}) n'est pas défini pour le modèle {1}", new object[]
						{
							stModele.Categorie4.LibelleFourn,
							this.CodageModele(stModele)
						}));
						enErreur = true;
					}
				}
				if (!enErreur)
				{
					modelesValides.Add(stModele);
				}
			}
			// Models with more sizes are handled first; List.Sort is not stable, so the order of
			// models with equal counts is not fixed.
			modelesValides.Sort((StuctureModele x, StuctureModele y) => -x._Tailles.Count.CompareTo(y._Tailles.Count));
			foreach (StuctureModele stModele in modelesValides)
			{
				Source.Stats.CurrentNbMade++;
				this.RechercheExistant(contextemetier, stModele, false);
			}
			// In graphical mode the imported models are removed so DicListeModele shows only what
			// is left to handle.
			if (this.IExtracteur.Graphique)
			{
				List<string> clesDejaImportees = new List<string>();
				foreach (KeyValuePair<string, StuctureModele> paireModele in this._DicListeModele)
				{
					if (paireModele.Value.DejaImporter)
					{
						clesDejaImportees.Add(paireModele.Key);
					}
				}
				foreach (string cle in clesDejaImportees)
				{
					this._DicListeModele.Remove(cle);
				}
			}
			this._IExtracteur.SendToReplicateur(Source, AddControlFile());
			this.IExtracteur.Message(LoadPack.Translate("Traitement des modèles en automatique terminé"));
		}
		/// <summary>
		/// Builds a size group name: starts from the GroupPays option trimmed and lowercased, then
		/// adds "-" and the named group "groupeclassification" from the first match of the
		/// GroupeTaille pattern in the classification code that has it; with GroupPays "FR" and a
		/// match "AB", the result is "fr-AB".
		/// </summary>
		private string getGroupeTaille(string coderef)
		{
			string groupe = this._InfoImportation[OptionImportion.GroupPays].String.Trim().ToLower();
			Regex regex = new Regex(this._InfoImportation[OptionImportion.GroupeTaille].String);
			if (regex.IsMatch(coderef))
			{
				foreach (Match match in regex.Matches(coderef))
				{
					GroupCollection groups = match.Groups;
					string nomGroupe = "groupeclassification";
					// A pattern without that named group gives an empty value, so the result is
					// just the country part.
					if (groups[nomGroupe].Value != "")
					{
						if (groupe != "")
						{
							groupe += "-";
						}
						groupe += groups[nomGroupe].Value;
						break;
					}
				}
			}
			return groupe;
		}
		/// <summary>
		/// Same construction for the grid label, using the ConstructionLibelleGrille pattern on the
		/// RFS label and the named group "libellegrille".
		/// </summary>
		private string getLibelleGrilleRFS(string libelleRFS)
		{
			string libelleGrille = this._InfoImportation[OptionImportion.GroupPays].String.Trim().ToLower();
			Regex regex = new Regex(this._InfoImportation[OptionImportion.ConstructionLibelleGrille].String);
			if (regex.IsMatch(libelleRFS))
			{
				foreach (Match match in regex.Matches(libelleRFS))
				{
					GroupCollection groups = match.Groups;
					string nomGroupe = "libellegrille";
					if (groups[nomGroupe].Value != "")
					{
						if (libelleGrille != "")
						{
							libelleGrille += "-";
						}
						libelleGrille += groups[nomGroupe].Value;
						break;
					}
				}
			}
			return libelleGrille;
		}
		/// <summary>
		/// Reports the fallback to the default sub-family, then sets No_Ref_Sous_Famille from the
		/// cache or from _RefSousFamille; only found values are cached, so a code that is missing
		/// is queried again for each model.
		/// </summary>
		private void ReadNo_Ref_Sous_Famille(ContexteMetier contextemetier, Dictionary<string, long> cacherefrfs, StuctureModele stModele)
		{
			this.MessageErr(LoadPack.StringFormat("Le code sous-famille ({0}) n'est pas défini pour le modèle {1}, il sera donc importé dans la sous-famille par défaut", new object[]
			{
				stModele.Classification.LibelleFourn,
				this.CodageModele(stModele)
			}));
			if (cacherefrfs.ContainsKey(stModele.Classification.LibelleFourn))
			{
				stModele.No_Ref_Sous_Famille = new long?(cacherefrfs[stModele.Classification.LibelleFourn]);
				return;
			}
			stModele.No_Ref_Sous_Famille = (long?)contextemetier.SQLReader(string.Format(this._RefSousFamille, StringSQL.AddSlash(stModele.Classification.LibelleFourn), this._No_Param_Referencier));
			if (stModele.No_Ref_Sous_Famille.HasValue)
			{
				cacherefrfs.Add(stModele.Classification.LibelleFourn, stModele.No_Ref_Sous_Famille.Value);
			}
		}
		/// <summary>
		/// Finds the existing criterion of a model, either by its barcodes or by its code plus the
		/// references used in the grid key, compares it, prepares photos, and decides whether to
		/// record it; with Force true a new model is recorded even when SaisieManuel is on.
		/// </summary>
		public void RechercheExistant(ContexteMetier contextemetier, StuctureModele stModele, bool Force = false)
		{
			// Collects the distinct main and second barcodes of all sizes for the IN lists.
			List<string> listeGencod = new List<string>();
			foreach (structureTaille taille in stModele._Tailles.Values)
			{
				if (listeGencod.IndexOf(taille.Gencod) < 0)
				{
					listeGencod.Add(taille.Gencod);
				}
				if (taille.GencodBis != "" && listeGencod.IndexOf(taille.GencodBis) < 0)
				{
					listeGencod.Add(taille.GencodBis);
				}
			}
			List<long> critmodsParGencod = null;
			// Barcode search runs only when RechercheModele is off; the code type is Polaris
			// before WeirdEanOrDun before Feed, matching the choice made in the later methods.
			if (this._InfoImportation[OptionImportion.RechercheModele].TBool == TBool.False)
			{
				TTypeDeCode typeDeCode = TTypeDeCode.Feed;
				if (this._InfoImportation[OptionImportion.CodePolaris].TBool == TBool.True)
				{
					typeDeCode = TTypeDeCode.Polaris;
				}
				else if (this._InfoImportation[OptionImportion.CodeBizarre].TBool == TBool.True)
				{
					typeDeCode = TTypeDeCode.WeirdEanOrDun;
				}
				critmodsParGencod = contextemetier.SqlList<long>(string.Format("SELECT DISTINCT cc.no_critmod FROM code AS co LEFT JOIN critcode AS cc ON(cc.no_code = co.no_code) LEFT JOIN critmod AS c ON(c.no_critmod = cc.no_critmod) LEFT JOIN modele AS m ON(m.no_modele = c.no_modele) WHERE co.code IN({0}) AND co.type = '{1}'", StringSQL.GenerationINCote(listeGencod), (int)typeDeCode), new object[0]);
			}
			else
			{
				critmodsParGencod = new List<long>();
			}
			bool modifModele = false;
			InfoChamp champStockAlerte = this._InfoImportation[ChampDImportation.StockAlert];
			// Exactly one criterion for the barcodes gives a match; more than one stops with an
			// error; none falls through to the search by model code.
			if (critmodsParGencod.Count == 1)
			{
				modifModele = this._ControleModification(contextemetier, critmodsParGencod[0], stModele);
			}
			else
			{
				if (critmodsParGencod.Count > 1)
				{
					this.MessageErr(LoadPack.StringFormat("Critère en double sur la lecture par gencod : ({0}) ", new object[]
					{
						this.CodageModele(stModele)
					}));
					return;
				}
				// The model condition adds each reference that _AModifier accepts and whose
				// Crontrole option is off; quotes in the code are doubled.
				string conditionModele = string.Format("m.code_modele = '{0}'", stModele.Code_Modele.Replace("'", "''"));
				if (this._AModifier(stModele.Marque.No) && this._InfoImportation[OptionImportion.CrontroleMarque].TBool == TBool.False)
				{
					conditionModele += string.Format(" AND m.No_Marque = '{0}'", stModele.Marque.No);
				}
				if (this._AModifier(stModele.Categorie1.No) && this._InfoImportation[OptionImportion.CrontroleCat1].TBool == TBool.False)
				{
					conditionModele += string.Format(" AND m.no_categorie1 = '{0}'", stModele.Categorie1.No);
				}
				if (this._AModifier(stModele.Categorie2.No) && this._InfoImportation[OptionImportion.CrontroleCat2].TBool == TBool.False)
				{
					conditionModele += string.Format(" AND m.no_categorie2 = '{0}'", stModele.Categorie2.No);
				}
				if (this._AModifier(stModele.Categorie3.No) && this._InfoImportation[OptionImportion.CrontroleCat3].TBool == TBool.False)
				{
					conditionModele += string.Format(" AND m.no_categorie3 = '{0}'", stModele.Categorie3.No);
				}
				if (this._AModifier(stModele.Categorie4.No) && this._InfoImportation[OptionImportion.CrontroleCat4].TBool == TBool.False)
				{
					conditionModele += string.Format(" AND m.no_categorie4 = '{0}'", stModele.Categorie4.No);
				}
				if (this._AModifier(stModele.Classification.No) && this._InfoImportation[OptionImportion.CrontroleRFS].TBool == TBool.False)
				{
					conditionModele += string.Format(" AND m.no_sous_famille = '{0}'", stModele.Classification.No);
				}
				int numberModele = 0;
				StringBuilder colonnesProprietesModele = new StringBuilder();
				// Appends ", propriete1" to ", propriete40" after the 8 fixed columns, so property
				// j is read at index 7 + j.
				for (int i = 1; i <= 40; i++)
				{
					colonnesProprietesModele.Append(", propriete" + i.ToString());
				}
				long? no_Categorie = default(long?);
				long? no_Categorie2 = default(long?);
				long? no_Categorie3 = default(long?);
				long? no_Categorie4 = default(long?);
				long? no_Sous_Famille = default(long?);
				long? no_Modele = default(long?);
				string libelle = "";
				long? no_grille_taille = default(long?);
				string[] ProprieteModele = new string[40];
				// Only the first row is kept; numberModele counts all rows so an ambiguous search
				// can be detected.
				contextemetier.SQLReader(string.Format("SELECT m.no_categorie1, m.no_categorie2, m.no_categorie3, m.no_categorie4, m.no_sous_famille, m.no_modele, m.libelle, m.no_grille_taille{1} FROM modele AS m WHERE {0}", conditionModele, colonnesProprietesModele.ToString()), delegate(SQLReaderResult data)
				{
					numberModele++;
					if (numberModele == 1)
					{
						no_Categorie = new long?(data.DataReader.GetInt64(0));
						no_Categorie2 = new long?(data.DataReader.GetInt64(1));
						no_Categorie3 = new long?(data.DataReader.GetInt64(2));
						no_Categorie4 = new long?(data.DataReader.GetInt64(3));
						no_Sous_Famille = new long?(data.DataReader.GetInt64(4));
						no_Modele = new long?(data.DataReader.GetInt64(5));
						libelle = data.DataReader.GetString(6);
						no_grille_taille = new long?(data.DataReader.GetInt64(7));
						for (int j = 1; j <= 40; j++)
						{
							ProprieteModele[j - 1] = data.DataReader.GetString(7 + j);
						}
					}
				}
				);
				if (numberModele == 1)
				{
					// With ForceModele off, the database values replace the imported category,
					// classification, label and properties.
					if (this._InfoImportation[OptionImportion.ForceModele].TBool == TBool.False)
					{
						stModele.Categorie1.No = no_Categorie;
						stModele.Categorie2.No = no_Categorie2;
						stModele.Categorie3.No = no_Categorie3;
						stModele.Categorie4.No = no_Categorie4;
						stModele.Classification.No = no_Sous_Famille;
						stModele.LibelleModele = libelle;
						stModele.ProprieteModele = ProprieteModele;
					}
					stModele.No_Modele = no_Modele;
					stModele.No_Grille_Taille = no_grille_taille;
					StringBuilder requeteCritere = new StringBuilder();
					StringBuilder colonnesProprietesCritere = new StringBuilder();
					for (int k = 1; k <= 20; k++)
					{
						colonnesProprietesCritere.Append(", c.propriete" + k.ToString());
					}
					// The criterion search is limited to the model found and, for each level whose
					// Crontrole option is off, to the imported level label.
					requeteCritere.AppendFormat("SELECT c.no_critmod, c.no_saison, c.no_collection, c.libelle, c.tag, c.zonage{1} FROM critmod AS c LEFT JOIN niveau1 AS n1 USING(no_niveau1) LEFT JOIN niveau2 AS n2 USING(no_niveau2) LEFT JOIN niveau3 AS n3 USING(no_niveau3) LEFT JOIN niveau4 AS n4 USING(no_niveau4) WHERE c.no_modele = '{0}'", stModele.No_Modele, colonnesProprietesCritere.ToString());
					if (this._InfoImportation[OptionImportion.CrontroleNiv1].TBool == TBool.False)
					{
						requeteCritere.AppendFormat(" AND n1.libelle = '{0}' ", StringSQL.AddSlash(stModele.Niveau1.LibelleFourn));
					}
					if (this._InfoImportation[OptionImportion.CrontroleNiv2].TBool == TBool.False)
					{
						requeteCritere.AppendFormat(" AND n2.libelle = '{0}' ", StringSQL.AddSlash(stModele.Niveau2.LibelleFourn));
					}
					if (this._InfoImportation[OptionImportion.CrontroleNiv3].TBool == TBool.False)
					{
						requeteCritere.AppendFormat(" AND n3.libelle = '{0}' ", StringSQL.AddSlash(stModele.Niveau3.LibelleFourn));
					}
					if (this._InfoImportation[OptionImportion.CrontroleNiv4].TBool == TBool.False)
					{
						requeteCritere.AppendFormat(" AND n4.libelle = '{0}' ", StringSQL.AddSlash(stModele.Niveau4.LibelleFourn));
					}
					int numberCritere = 0;
					// Each row overwrites No_CritMod; numberCritere is checked afterwards, so an
					// ambiguous result never gets compared.
					contextemetier.SQLReader(requeteCritere.ToString(), delegate(SQLReaderResult data)
					{
						numberCritere++;
						stModele.No_CritMod = new long?(data.DataReader.GetInt64(0));
						if (this._InfoImportation[OptionImportion.ForceModele].TBool == TBool.False)
						{
							stModele.Saison.No = new long?(data.DataReader.GetInt64(1));
							stModele.Collection.No = new long?(data.DataReader.GetInt64(2));
							stModele.LibelleCritere = data.DataReader.GetString(3);
							stModele.TagCritere = data.DataReader.GetString(4);
							stModele.ZoneCritmod = data.DataReader.GetString(5);
							string[] proprietesCritmod = new string[20];
							for (int l = 1; l <= 20; l++)
							{
								proprietesCritmod[l - 1] = data.DataReader.GetString(5 + l);
							}
							stModele.ProprieteCritmod = proprietesCritmod;
						}
					});
					// With one criterion: if all barcodes are already present in every store,
					// nothing changed, and there is no stock alert column, the model is left
					// alone; with none, No_Modele is kept so a new criterion is created under the
					// existing model.
					if (numberCritere == 1)
					{
						modifModele = this._ControleModification(contextemetier, stModele.No_CritMod.Value, stModele);
						if (this._ControlGencod(contextemetier, listeGencod, stModele) && !modifModele && !champStockAlerte.Actif)
						{
							return;
						}
					}
					else if (numberCritere > 1)
					{
						this.MessageErr(LoadPack.StringFormat("Des modèles de type : ({0}) existent déjà mais il est impossible de déterminer le bon", new object[]
						{
							this.CodageModele(stModele)
						}));
						return;
					}
				}
				else if (numberModele > 1)
				{
					this.MessageErr(LoadPack.StringFormat("Des modèles de type : ({0}) existent déjà mais il est impossible de déterminer le bon", new object[]
					{
						this.CodageModele(stModele)
					}));
					return;
				}
			}
			// Counts references that LocalComportement marks as required but that are still unset;
			// any missing one blocks the creation of a new model below.
			int nbObligatoiresManquants = 0;
			if (contextemetier.UserParams.LocalComportement.USous_Famille == 1 && !this._AModifier(stModele.Classification.No))
			{
				nbObligatoiresManquants++;
			}
			if (contextemetier.UserParams.LocalComportement.UCategorie1 == 1 && !this._AModifier(stModele.Categorie1.No))
			{
				nbObligatoiresManquants++;
			}
			if (contextemetier.UserParams.LocalComportement.UCategorie2 == 1 && !this._AModifier(stModele.Categorie2.No))
			{
				nbObligatoiresManquants++;
			}
			if (contextemetier.UserParams.LocalComportement.UCategorie3 == 1 && !this._AModifier(stModele.Categorie3.No))
			{
				nbObligatoiresManquants++;
			}
			if (contextemetier.UserParams.LocalComportement.UCategorie4 == 1 && !this._AModifier(stModele.Categorie4.No))
			{
				nbObligatoiresManquants++;
			}
			this._CalculPhoto(contextemetier, stModele);
			long? noClassification = stModele.Classification.No;
			long noDefaut = 16384L;
			// A model filed under the default sub-family but linked in ref_rfs_modele to a
			// different RFS code is refused.
			if (noClassification.GetValueOrDefault() == noDefaut && noClassification.HasValue && stModele.No_Modele.HasValue)
			{
				string code_rfs = "";
				contextemetier.SQLReader(string.Format("SELECT code_sous_famille\r\nFROM  ref_rfs_modele \r\nLEFT JOIN ref_sous_famille USING(no_ref_sous_famille)\r\nWHERE no_modele = '{0}' and code_sous_famille is not null", stModele.No_Modele), delegate(SQLReaderResult data)
				{
					code_rfs = data.DataReader.GetString(0).Trim();
				});
				if (code_rfs != "" && code_rfs != stModele.Classification.LibelleFourn)
				{
					this.MessageErr(LoadPack.StringFormat("Le modèle {0} n'est pas dans la même sous-famille. Il ne peut être recréé", this.CodageModele(stModele)));
					return;
				}
			}
			// An existing criterion is always recorded, with modifModele saying whether anything
			// changed, and the model is marked as imported.
			if (stModele.No_CritMod.HasValue)
			{
				this._Enregistre(contextemetier, stModele, modifModele);
				stModele.DejaImporter = true;
				return;
			}
			// A new criterion is created only when nothing required is missing and either manual
			// entry is off or Force is set.
			if (nbObligatoiresManquants == 0 && (this._InfoImportation[OptionImportion.SaisieManuel].TBool == TBool.False | Force))
			{
				this._Enregistre(contextemetier, stModele, true);
			}
		}
		/// <summary>
		/// Le modèle mis en attente dans tmpmodele (liste temporaire), sinon créé ou mis à jour
		/// </summary>
		private void _Enregistre(ContexteMetier contextemetier, StuctureModele stModele, bool ModifModele)
		{
			// The queued group name is the input file name without extension, ":" and the current
			// day in "yyyy-MMM-dd" format.
			if (this._ListeTemporaire)
			{
				contextemetier.SendToReplicateur(this.InstTempModele(stModele, Path.GetFileNameWithoutExtension(this._FileName) + ":" + DateTime.Now.ToString("yyyy-MMM-dd")), RepPriorities.HigestWaitGUI, JobTypes.Data, null, false);
				return;
			}
			this.CreationModele(contextemetier, stModele, ModifModele);
		}
		/// <summary>
		/// Builds the tmpmodele insert: the model as JSON, timestamps, group, supplier and
		/// classification, plus no_critmod only when the model already has one.
		/// </summary>
		private Instruction InstTempModele(StuctureModele StuctureModele, string groupe)
		{
			StuctureModele.Fournisseur = this.Fournisseur;
			long? noClassification = StuctureModele.Classification.No;
			long? noFournisseur = StuctureModele.Fournisseur.No;
			List<Field> champs = new List<Field>
			{
				new Field("modele", StuctureModele.ToJSON()),
				new Field("dateinsert", DateTime.Now),
				new Field("dateModification", DateTime.Now),
				new Field("groupinsert", groupe),
				new Field("no_fournisseur", noFournisseur.HasValue ? new long?(noFournisseur.Value) : null),
				new Field("no_classification", noClassification.HasValue ? new long?(noClassification.Value) : null),
			};
			if (StuctureModele.No_CritMod.HasValue)
			{
				champs.Add(new Field("no_critmod", StuctureModele.No_CritMod));
			}
			return new InsInsertMagic("tmpmodele", champs.ToArray());
		}
		/// <summary>
		/// Reads the stored criterion and model for no_critmod: with ForceModele off the stored
		/// values are copied into stModele, and with it on the imported values are compared with
		/// them to set ModifModele and ModifCritmod; then it settles the colis grid and photos and
		/// returns true if anything differs.
		/// </summary>
		private bool _ControleModification(ContexteMetier contextemetier, long no_critmod, StuctureModele stModele)
		{
			StringBuilder colonnesProprietesModele = new StringBuilder();
			for (int i = 1; i <= 40; i++)
			{
				colonnesProprietesModele.Append(", m.propriete" + i.ToString());
			}
			StringBuilder colonnesProprietesCritere = new StringBuilder();
			for (int j = 1; j <= 20; j++)
			{
				colonnesProprietesCritere.Append(", c.propriete" + j.ToString());
			}
			bool isnull = false;
			long? no_colisgrille = default(long?);
			// Column indexes: 0 to 34 are fixed fields, 35 to 74 are the 40 model properties, and
			// 75 to 94 are the 20 criterion properties, so model property 1 is 34 + 1 and
			// criterion property 1 is 74 + 1.
			contextemetier.SQLReader(string.Format("SELECT c.no_collection, c.no_saison, c.libelle, m.code_modele, m.libelle, m.no_sous_famille, m.no_categorie1, m.no_categorie2, m.no_categorie3, m.no_categorie4, n1.libelle, n2.libelle, n3.libelle, n4.libelle, m.no_grille_taille, c.pm, m.no_modele, c.no_critmod, c.no_sequencephoto, c.tag, c.vrac, c.no_colisgrille, m.encombrement, m.poids, m.volume, m.ecotaxeht, c.zonage, m.zonage, m.codedouane, m.no_pays, polaris_unaccent(COALESCE(p.pays, '')), n1.no_niveau1, n2.no_niveau2, n3.no_niveau3, n4.no_niveau4{1}{2}  FROM critmod AS c LEFT JOIN modele AS m ON(m.no_modele = c.no_modele) LEFT JOIN pays as p USING(no_pays) LEFT JOIN niveau1 AS n1 ON(n1.no_niveau1 = c.no_niveau1) LEFT JOIN niveau2 AS n2 ON(n2.no_niveau2 = c.no_niveau2) LEFT JOIN niveau3 AS n3 ON(n3.no_niveau3 = c.no_niveau3) LEFT JOIN niveau4 AS n4 ON(n4.no_niveau4 = c.no_niveau4) WHERE c.no_critmod = '{0}'", no_critmod, colonnesProprietesModele.ToString(), colonnesProprietesCritere.ToString()), delegate(SQLReaderResult data)
			{
				if (this._InfoImportation[OptionImportion.ForceModele].TBool == TBool.False)
				{
					stModele.Collection.No = new long?(data.DataReader.GetInt64(0));
					stModele.Saison.No = new long?(data.DataReader.GetInt64(1));
					stModele.LibelleCritere = data.DataReader.GetString(2);
					stModele.TagCritere = data.DataReader.GetString(19);
					stModele.Code_Modele = data.DataReader.GetString(3);
					stModele.LibelleModele = data.DataReader.GetString(4);
					stModele.Classification.No = new long?(data.DataReader.GetInt64(5));
					stModele.Categorie1.No = new long?(data.DataReader.GetInt64(6));
					stModele.Categorie2.No = new long?(data.DataReader.GetInt64(7));
					stModele.Categorie3.No = new long?(data.DataReader.GetInt64(8));
					stModele.Categorie4.No = new long?(data.DataReader.GetInt64(9));
					stModele.Niveau1.LibellePolaris = data.DataReader.GetString(10);
					stModele.Niveau2.LibellePolaris = data.DataReader.GetString(11);
					stModele.Niveau3.LibellePolaris = data.DataReader.GetString(12);
					stModele.Niveau4.LibellePolaris = data.DataReader.GetString(13);
					stModele.Niveau1.No = new long?(data.DataReader.GetInt64(31));
					stModele.Niveau2.No = new long?(data.DataReader.GetInt64(32));
					stModele.Niveau3.No = new long?(data.DataReader.GetInt64(33));
					stModele.Niveau4.No = new long?(data.DataReader.GetInt64(34));
					stModele.Vrac = data.DataReader.GetBoolean(20);
					stModele.Indices = data.DataReader.GetString(22);
					stModele.Poids = data.DataReader.GetString(23);
					int[] dimensions = null;
					if (!data.DataReader.IsDBNull(24))
					{
						// Column 24 holds three integers read as length, width and height; a null
						// value gives empty strings.
						dimensions = (int[])data.DataReader.GetValue(24);
					}
					if (dimensions != null)
					{
						stModele.Longueurs = Convert.ToString(dimensions[0]);
						stModele.Largeurs = Convert.ToString(dimensions[1]);
						stModele.Hauteurs = Convert.ToString(dimensions[2]);
					}
					else
					{
						stModele.Longueurs = "";
						stModele.Largeurs = "";
						stModele.Hauteurs = "";
					}
					if (!data.DataReader.IsDBNull(25))
					{
						stModele.Ecotaxe = data.DataReader.GetDecimal(25);
					}
					else
					{
						stModele.Ecotaxe = default(decimal);
					}
					// A criterion that already has a photo sequence clears the photo path.
					if (!data.DataReader.IsDBNull(18))
					{
						stModele.CheminDeLaPhoto = "";
					}
					stModele.ZoneCritmod = data.DataReader.GetString(26);
					stModele.ZoneModele = data.DataReader.GetString(27);
					stModele.CodeDouane = data.DataReader.GetString(28);
					if (!data.DataReader.IsDBNull(29))
					{
						stModele.Pays.No = new long?(data.DataReader.GetInt64(29));
						stModele.Pays.LibellePolaris = data.DataReader.GetString(30);
					}
					stModele.ProprieteModele = new string[40];
					for (int k = 1; k <= 40; k++)
					{
						stModele.ProprieteModele[k - 1] = data.DataReader.GetString(34 + k);
					}
					stModele.ProprieteCritmod = new string[20];
					for (int l = 1; l <= 20; l++)
					{
						stModele.ProprieteCritmod[l - 1] = data.DataReader.GetString(74 + l);
					}
				}
				else
				{
					// Model changes: code, label, classification, categories, zone and customs
					// code, the last one compared without case.
					stModele.ModifModele = (stModele.Code_Modele != data.DataReader.GetString(3) || stModele.LibelleModele != data.DataReader.GetString(4) || stModele.Classification.No != data.DataReader.GetInt64(5) || stModele.Categorie1.No != data.DataReader.GetInt64(6) || stModele.Categorie2.No != data.DataReader.GetInt64(7) || stModele.Categorie3.No != data.DataReader.GetInt64(8) || stModele.Categorie4.No != data.DataReader.GetInt64(9) || stModele.ZoneModele != data.DataReader.GetString(27) || stModele.CodeDouane.ToLower() != data.DataReader.GetString(28).ToLower());
					for (int m = 1; m <= 40; m++)
					{
						stModele.ModifModele |= (stModele.ProprieteModele[m - 1] != data.DataReader.GetString(34 + m));
					}
					// The country counts as changed only when the database has one and it differs.
					if (!data.DataReader.IsDBNull(29) && stModele.Pays.No != data.DataReader.GetInt64(29))
					{
						stModele.ModifModele = true;
					}
					int[] dimensions = null;
					if (!data.DataReader.IsDBNull(24))
					{
						dimensions = (int[])data.DataReader.GetValue(24);
					}
					else
					{
						// A null size array becomes zeros, so imported dimensions are compared
						// with "0".
						dimensions = new int[3];
					}
					// Level numbers are taken from the database only when the imported label
					// equals the stored one.
					if (stModele.Niveau1.LibellePolaris == data.DataReader.GetString(10))
					{
						stModele.Niveau1.No = new long?(data.DataReader.GetInt64(31));
					}
					if (stModele.Niveau2.LibellePolaris == data.DataReader.GetString(11))
					{
						stModele.Niveau2.No = new long?(data.DataReader.GetInt64(32));
					}
					if (stModele.Niveau3.LibellePolaris == data.DataReader.GetString(12))
					{
						stModele.Niveau3.No = new long?(data.DataReader.GetInt64(33));
					}
					if (stModele.Niveau4.LibellePolaris == data.DataReader.GetString(13))
					{
						stModele.Niveau4.No = new long?(data.DataReader.GetInt64(34));
					}
					stModele.ModifCritmod = (stModele.LibelleCritere != data.DataReader.GetString(2) || stModele.TagCritere != data.DataReader.GetString(19) || stModele.Collection.No != data.DataReader.GetInt64(0) || stModele.Saison.No != data.DataReader.GetInt64(1) || stModele.Niveau1.LibellePolaris != data.DataReader.GetString(10) || stModele.Niveau2.LibellePolaris != data.DataReader.GetString(11) || stModele.Niveau3.LibellePolaris != data.DataReader.GetString(12) || stModele.Niveau4.LibellePolaris != data.DataReader.GetString(13) || stModele.Vrac != data.DataReader.GetBoolean(20) || stModele.Indices != data.DataReader.GetString(22) || stModele.Poids != data.DataReader.GetString(23) || stModele.ZoneCritmod != data.DataReader.GetString(26));
					if (dimensions != null)
					{
						stModele.ModifCritmod = (stModele.ModifCritmod || stModele.Longueurs != Convert.ToString(dimensions[0]) || stModele.Largeurs != Convert.ToString(dimensions[1]) || stModele.Hauteurs != Convert.ToString(dimensions[2]));
					}
					for (int n = 1; n <= 20; n++)
					{
						stModele.ModifCritmod |= (stModele.ProprieteCritmod[n - 1] != data.DataReader.GetString(74 + n));
					}
					// Ecotaxe is compared only when its column is imported; otherwise the stored
					// value replaces the imported one.
					if (this._InfoImportation[ChampDImportation.ecotaxe].Actif)
					{
						decimal ecotaxeLue = 0m;
						if (!data.DataReader.IsDBNull(25))
						{
							ecotaxeLue = data.DataReader.GetDecimal(25);
						}
						stModele.ModifModele = (stModele.ModifModele || ecotaxeLue != stModele.Ecotaxe);
					}
					else
					{
						decimal ecotaxe = 0m;
						if (!data.DataReader.IsDBNull(25))
						{
							ecotaxe = data.DataReader.GetDecimal(25);
						}
						stModele.Ecotaxe = ecotaxe;
					}
				}
				// These values are set in both branches: colis grid, size grid, per-size prices
				// flag, model, criterion and photo sequence numbers.
				isnull = data.DataReader.IsDBNull(21);
				no_colisgrille = isnull ? default(long?) : new long?(data.DataReader.GetInt64(21));
				stModele.No_Grille_Taille = new long?(data.DataReader.GetInt64(14));
				stModele.Pm = data.DataReader.GetBoolean(15);
				stModele.No_Modele = new long?(data.DataReader.GetInt64(16));
				stModele.No_CritMod = new long?(data.DataReader.GetInt64(17));
				if (!data.DataReader.IsDBNull(18))
				{
					stModele.No_SequencePhoto = new long?(data.DataReader.GetInt64(18));
					return;
				}
				stModele.No_SequencePhoto = default(long?);
			}
			);
			if (stModele.GrilleCollis.LibelleFourn != null && stModele.GrilleCollis.LibelleFourn != "")
			{
				MetierColis metierColis = MetierColis.LoadFromColisGrilleLibelle(contextemetier, stModele.GrilleCollis.LibelleFourn);
				stModele.GrilleCollis.No = metierColis.GetColisGrilleNoColisGrille();
			}
			// Besides the field comparison, a change of colis grid also marks the criterion as
			// changed: stored 5 and imported none gives true, and stored none and imported 5 also
			// gives true.
			bool modifCritmod;
			if (!stModele.ModifCritmod)
			{
				if (!isnull)
				{
					long? noColisGrilleImport = stModele.GrilleCollis.No;
					long? noColisGrilleBase = no_colisgrille;
					modifCritmod = !(noColisGrilleImport.GetValueOrDefault() == noColisGrilleBase.GetValueOrDefault() && noColisGrilleImport.HasValue == noColisGrilleBase.HasValue);
				}
				else
				{
					modifCritmod = stModele.GrilleCollis.No.HasValue;
				}
			}
			else
			{
				modifCritmod = true;
			}
			stModele.ModifCritmod = modifCritmod;
			// Afterwards the structure holds the stored colis grid number, not the imported one.
			if (!isnull)
			{
				stModele.GrilleCollis.No = no_colisgrille;
			}
			else
			{
				stModele.GrilleCollis.No = default(long?);
			}
			this._CalculPhoto(contextemetier, stModele);
			return stModele.ModifModele || stModele.ModifPhoto || stModele.ModifCritmod;
		}
		/// <summary>
		/// Loads photos for a model that has neither a stored sequence nor loaded photos: from a
		/// web service when PhotoGarant is on, otherwise from the photo column; each image is
		/// fetched from a URL or a local file, resized, encoded and hashed, then compared with the
		/// stored sequence to set ModifPhoto.
		/// </summary>
		private void _CalculPhoto(ContexteMetier contextemetier, StuctureModele stModele)
		{
			if (!stModele.No_SequencePhoto.HasValue && stModele.Photos.Count == 0)
			{
				try
				{
					if (stModele.CheminDeLaPhoto == "")
					{
						if (this._InfoImportation[OptionImportion.PhotoGarant].TBool == TBool.False)
						{
							return;
						}
					}
					// The photo root loses any trailing slashes and gets one "/" added; an empty
					// root becomes "" so names are used as they are.
					string cheminPhotos = this._InfoImportation[OptionImportion.CheminPhotos].String.TrimEnd(new char[]
					{
						'\\',
						'/'
					}) + "/";
					if (cheminPhotos == "/")
					{
						cheminPhotos = "";
					}
					// The photo column is split with the separator chosen in SeparateurPhoto.
					List<string> listePhotos = LecteurFile.AvSplit(stModele.CheminDeLaPhoto, (TSeparateur)this._InfoImportation[OptionImportion.SeparateurPhoto].Donnee);
					if (this._InfoImportation[OptionImportion.PhotoGarant].TBool == TBool.True)
					{
						foreach (KeyValuePair<string, structureTaille> paireTaille in stModele._Tailles)
						{
							// The service URL is the root option, trimmed, followed by the photo
							// path or, when the path is empty, by the size's barcode.
							string urlRecherche = this._InfoImportation[OptionImportion.CheminPhotos].String.Trim();
							if (stModele.CheminDeLaPhoto == "")
							{
								urlRecherche += paireTaille.Value.Gencod;
							}
							else
							{
								urlRecherche += stModele.CheminDeLaPhoto;
							}
							try
							{
								WebClient webClient = new WebClient();
								using (Stream stream = webClient.OpenRead(urlRecherche))
								{
									RecherPhotoWeb recherPhotoWeb = new DataContractJsonSerializer(typeof(RecherPhotoWeb)).ReadObject(stream) as RecherPhotoWeb;
									if (recherPhotoWeb != null)
									{
										// A valid JSON answer replaces the list with up to nine
										// preview URLs, in the order "1" to "9".
										listePhotos.Clear();
										this.AddPhoto(recherPhotoWeb.result.P1, listePhotos);
										this.AddPhoto(recherPhotoWeb.result.P2, listePhotos);
										this.AddPhoto(recherPhotoWeb.result.P3, listePhotos);
										this.AddPhoto(recherPhotoWeb.result.P4, listePhotos);
										this.AddPhoto(recherPhotoWeb.result.P5, listePhotos);
										this.AddPhoto(recherPhotoWeb.result.P6, listePhotos);
										this.AddPhoto(recherPhotoWeb.result.P7, listePhotos);
										this.AddPhoto(recherPhotoWeb.result.P8, listePhotos);
										this.AddPhoto(recherPhotoWeb.result.P9, listePhotos);
									}
								}
								// A single name with "-NN" expands into 30 names starting at NN
								// and wrapping around: "ab-03.jpg" gives ab-03 to ab-30, then
								// ab-01 and ab-02; without two digits after the dash,
								// Convert.ToInt32 throws and the catch below logs it.
								if (listePhotos.Count == 1)
								{
									string premierePhoto = listePhotos[0];
									int positionTiret = premierePhoto.IndexOf("-");
									if (positionTiret >= 0)
									{
										string debutNom = premierePhoto.Substring(0, positionTiret + 1);
										string finNom = premierePhoto.Substring(positionTiret + 3, premierePhoto.Length - positionTiret - 3);
										int numeroDepart = Convert.ToInt32(premierePhoto.Substring(positionTiret + 1, 2));
										listePhotos.Clear();
										for (int i = numeroDepart; i < 31; i++)
										{
											listePhotos.Add(string.Format("{0}{1:d02}{2}", debutNom, i, finNom));
										}
										for (int j = 1; j < numeroDepart; j++)
										{
											listePhotos.Add(string.Format("{0}{1:d02}{2}", debutNom, j, finNom));
										}
									}
								}
							}
							catch (Exception ex)
							{
								this.MessageErr("Erreur de lecture de web : " + ex.ToString());
							}
							// Stops after the first size that yields photos, or at once when a
							// path is given, because the URL then does not depend on the size.
							if (listePhotos.Count > 0 || stModele.CheminDeLaPhoto != "")
							{
								break;
							}
						}
					}
					foreach (string sourcePhoto in listePhotos)
					{
						Image image = null;
						string fichierPhoto = cheminPhotos + sourcePhoto;
						// Only names starting with http, https, ftp or ftps count as remote; all
						// others are local files under the photo root.
						if (sourcePhoto.IndexOf("http://") == 0 || sourcePhoto.IndexOf("https://") == 0 || sourcePhoto.IndexOf("ftp://") == 0 || sourcePhoto.IndexOf("ftps://") == 0)
						{
							Uri uri = new Uri(sourcePhoto);
							// The local copy is named from the model code and the remote file
							// name, with invalid characters replaced.
							fichierPhoto = this._Chemindetravail + "/" + this.NomFichierLocal(stModele.Code_Modele + "-" + new FileInfo(uri.LocalPath).Name);
							// A file already downloaded is reused; one that cannot be read as an
							// image is deleted and downloaded again.
							if (File.Exists(fichierPhoto))
							{
								try
								{
									image = Image.FromFile(fichierPhoto, true);
								}
								catch
								{
									image = null;
									File.Delete(fichierPhoto);
								}
							}
							if (image == null)
							{
								// Redirects are not followed, so any status other than 200 skips
								// the photo; a status that GetResponse raises as a WebException
								// goes to the outer catch and ends photo loading for this model.
								HttpWebRequest httpWebRequest = WebRequest.Create(sourcePhoto) as HttpWebRequest;
								if (httpWebRequest != null)
								{
									httpWebRequest.AllowAutoRedirect = false;
									using (HttpWebResponse httpWebResponse = httpWebRequest.GetResponse() as HttpWebResponse)
									{
										if (httpWebResponse.StatusCode != HttpStatusCode.OK)
										{
											continue;
										}
									}
								}
								WebClient clientTelechargement = new WebClient();
								try
								{
									clientTelechargement.DownloadFile(sourcePhoto, fichierPhoto);
								}
								catch
								{
									continue;
								}
								if (!File.Exists(fichierPhoto))
								{
									continue;
								}
								try
								{
									image = Image.FromFile(fichierPhoto);
								}
								catch
								{
									continue;
								}
							}
						}
						if (image == null)
						{
							if (!File.Exists(fichierPhoto))
							{
								continue;
							}
							try
							{
								image = Image.FromFile(fichierPhoto);
							}
							catch
							{
								continue;
							}
						}
						// Images are resized to the DiaporamaInsertClientPhotoMaxSize setting
						// before encoding, so the hash is taken on the resized bytes.
						LoadPack.RetailImg(image, contextemetier.UserParams.LocalComportement.DiaporamaInsertClientPhotoMaxSize);
						_Photo photo = new _Photo
						{
							NamePhoto = fichierPhoto,
							PhotoBytes = LoadPack.HiResSaveImg(image, MetierSequencePhoto.GetImageFormat(fichierPhoto), null)
						};
						photo.Md5 = Md5Hash.HexaHash(photo.PhotoBytes);
						stModele.Photos.Add(photo);
					}
					// The stored sequence is compared by index: a stored index past the loaded
					// photos, or a different hash or size, sets ModifPhoto, and once it is set the
					// remaining rows are skipped.
					if (stModele.No_CritMod.HasValue)
					{
						StringBuilder requetePhotos = new StringBuilder();
						requetePhotos.Append("SELECT p.md5, p.size, lsp.index ");
						requetePhotos.Append("FROM sequencephoto AS sp ");
						requetePhotos.Append("LEFT JOIN listesequencephoto AS lsp ON(lsp.no_sequencephoto = sp.no_sequencephoto) ");
						requetePhotos.Append("LEFT JOIN photo AS p ON(lsp.no_photo = p.no_photo) ");
						requetePhotos.AppendFormat("WHERE sp.no_sequencephoto IN(SELECT no_sequencephoto FROM critmod WHERE no_critmod = '{0}') ", stModele.No_CritMod);
						requetePhotos.Append("ORDER BY lsp.index");
						bool test = true;
						contextemetier.SQLReader(requetePhotos.ToString(), delegate(SQLReaderResult data)
						{
							if (stModele.ModifPhoto)
							{
								return;
							}
							test = false;
							string md5 = data.DataReader.GetString(0);
							int size = data.DataReader.GetInt32(1);
							int index = data.DataReader.GetInt32(2);
							if (index >= stModele.Photos.Count)
							{
								stModele.ModifPhoto = true;
								return;
							}
							if (stModele.Photos[index].Md5 != md5 || stModele.Photos[index].PhotoBytes.Length != size)
							{
								stModele.ModifPhoto = true;
								return;
							}
						}
						);
						// No stored rows at all also counts as a change.
						if (test)
						{
							stModele.ModifPhoto = true;
						}
					}
					else
					{
						// A criterion that does not exist yet always gets ModifPhoto once this
						// point is reached, even with no photos.
						stModele.ModifPhoto = true;
					}
				}
				catch (Exception exPhoto)
				{
					this.MessageErr("Erreur de lecture de photo : " + exPhoto.ToString());
				}
			}
		}
		/// <summary>
		/// Replaces every character that Path.GetInvalidFileNameChars lists with "_", so "a/b"
		/// becomes "a_b".
		/// </summary>
		private string NomFichierLocal(string nom)
		{
			char[] invalides = Path.GetInvalidFileNameChars();
			StringBuilder nomNettoye = new StringBuilder(nom.Length);
			foreach (char c in nom)
			{
				nomNettoye.Append(Array.IndexOf(invalides, c) >= 0 ? '_' : c);
			}
			return nomNettoye.ToString();
		}
		private void AddPhoto(IModeleNew.PhotoWeb p1, List<string> list)
		{
			if (p1 != null)
			{
				list.Add("http://" + p1.img_preview_zoom.Replace("\\", ""));
			}
		}
		/// <summary>
		/// Checks whether the model's barcodes already exist with articles in the target stores;
		/// DejaImporter becomes true only when every barcode is found, each appears once per store
		/// in _ListMagasin, its size label matches, it has an article, and it belongs to this
		/// criterion.
		/// </summary>
		private bool _ControlGencod(ContexteMetier contextemetier, List<string> listegencod, StuctureModele stModele)
		{
			string magasins = "";
			if (stModele.Magasin.No.HasValue)
			{
				magasins = stModele.Magasin.No.Value.ToString();
			}
			else
			{
				magasins = StringSQL.GenerationIN(this._ListMagasin);
			}
			// Throws when there is no store at all, since the article join needs at least one.
			if (magasins == "")
			{
				throw new UEG_Exception(16777326, new object[0]);
			}
			TTypeDeCode typeDeCode = TTypeDeCode.Feed;
			if (this._InfoImportation[OptionImportion.CodePolaris].TBool == TBool.True)
			{
				typeDeCode = TTypeDeCode.Polaris;
			}
			else if (this._InfoImportation[OptionImportion.CodeBizarre].TBool == TBool.True)
			{
				typeDeCode = TTypeDeCode.WeirdEanOrDun;
			}
			else if (this._InfoImportation[OptionImportion.CodeDoublon].TBool == TBool.True)
			{
				typeDeCode = TTypeDeCode.DoublonsAutorises;
			}
			// With CodeDoublon on, a row that belongs to another criterion is skipped instead of
			// counted as an error.
			bool doublonSupport = this._InfoImportation[OptionImportion.CodeDoublon].TBool == TBool.True;
			Dictionary<string, int> enregistrement = new Dictionary<string, int>();
			int nberreur = 0;
			contextemetier.SQLReader(string.Format("SELECT co.code, cc.no_libtaille, lt.libelle, a.no_article, cc.no_critmod FROM code AS co LEFT JOIN critcode AS cc ON(cc.no_code = co.no_code) LEFT JOIN libtaille AS lt ON(lt.no_libtaille = cc.no_libtaille) LEFT JOIN article AS a ON(a.no_critmod = cc.no_critmod AND a.no_libtaille = cc.no_libtaille AND a.no_magasin IN({2})) WHERE co.code IN({0}) AND co.type = '{1}'", StringSQL.GenerationINCote(listegencod), (int)typeDeCode, magasins), delegate(SQLReaderResult data)
			{
				string code = data.DataReader.GetString(0).Trim();
				if (stModele._Tailles.ContainsKey(code))
				{
					if (!enregistrement.ContainsKey(code))
					{
						enregistrement.Add(code, 0);
					}
					enregistrement[code]++;
					if (data.DataReader.IsDBNull(3))
					{
						nberreur++;
					}
					// The stored size label must equal the imported one, which is lowercased, so a
					// label stored in another case counts as an error.
					if (data.DataReader.GetString(2) != stModele._Tailles[data.DataReader.GetString(0).Trim()].Taille)
					{
						nberreur++;
					}
					if (data.DataReader.GetInt64(4) != stModele.No_CritMod)
					{
						if (doublonSupport)
						{
							return;
						}
						nberreur++;
					}
				}
			}
			);
			// With 2 stores in _ListMagasin, each barcode must have exactly 2 rows; the expected
			// count comes from _ListMagasin even when the model has a single store.
			foreach (int nbOccurrences in enregistrement.Values)
			{
				if (nbOccurrences != this._ListMagasin.Count)
				{
					nberreur++;
				}
			}
			stModele.DejaImporter = (enregistrement.Count == listegencod.Count && nberreur == 0);
			return stModele.DejaImporter;
		}
		/// <summary>
		/// Returns the size grid number for a set of sizes, or null after reporting an error: an
		/// existing grid is kept or completed, and otherwise a grid is picked by classification, by
		/// compatibility within the size group, or newly created, depending on CreerGrille.
		/// </summary>
		private long? GestionTaille(ContexteMetier contextemetier, long? No_Grille_Taille, List<string> listetaille, string codeagemodele, string codagegrille, string groupedetaille, long? no_rfs, long no_marque)
		{
			// An empty size list or one longer than NombreMaxTaille is refused at once.
			if (listetaille.Count == 0)
			{
				this.MessageErr(LoadPack.StringFormat("Aucune taille de trouvée : {0} : {1}", new object[]
				{
					codeagemodele,
					codagegrille
				}));
				return null;
			}
			if (listetaille.Count > contextemetier.UserParams.LocalComportement.NombreMaxTaille)
			{
				this.MessageErr(LoadPack.StringFormat("Grille trop grande : {0} : {1}", new object[]
				{
					codeagemodele,
					codagegrille
				}));
				return null;
			}
			groupedetaille = groupedetaille.Trim().ToLower();
			if (No_Grille_Taille.HasValue)
			{
				long cpt = 0L;
				long maxtaille = 0L;
				// The first count is how many imported labels already exist in the grid; the
				// second is how many usable sizes the grid has, not counting ".", "?", "" and
				// quarantined sizes.
				contextemetier.SQLReader(string.Format("SELECT count(*), (SELECT count(*) FROM libtaille as lt LEFT JOIN grille_taille as gt USING(no_grille_taille) WHERE lt.no_grille_taille = {0} AND lt.libelle <> '.'  AND lt.libelle <> '?' AND lt.libelle <> '' AND lt.quarantaine = 0 and COALESCE(gt.groupeclassification, '') = '{2}') FROM libtaille as lt1 LEFT JOIN grille_taille as gt1 USING(no_grille_taille) WHERE lt1.no_grille_taille = {0} and lt1.libelle IN({1}) and COALESCE(gt1.groupeclassification, '') = '{2}'", No_Grille_Taille, StringSQL.GenerationINCote(listetaille), groupedetaille), delegate(SQLReaderResult data)
				{
					cpt = data.DataReader.GetInt64(0);
					maxtaille = data.DataReader.GetInt64(1);
				}
				);
				// When every size is already present, the grid is kept without change.
				if (cpt != listetaille.Count)
				{
					// With CreerGrille on, a grid that lacks sizes is refused instead of
					// completed.
					if (this._InfoImportation[OptionImportion.CreerGrille].TBool != TBool.False)
					{
						this.MessageErr(LoadPack.StringFormat("Grille incomplète : {0} : {1}", new object[]
						{
							codeagemodele,
							codagegrille
						}));
						return null;
					}
					if (maxtaille >= (long)contextemetier.UserParams.LocalComportement.NombreMaxTaille)
					{
						this.MessageErr(LoadPack.StringFormat("Erreur grille impossible de la compléter : {0} : {1}", new object[]
						{
							codeagemodele,
							codagegrille
						}));
						return null;
					}
					MetierGrilleTaille metierGrilleTaille = MetierGrilleTaille.LoadFromGrilleTaille(contextemetier, No_Grille_Taille.Value.ToString());
					decimal indiceCompatibilite = metierGrilleTaille.IndiceCompatibilite(contextemetier, listetaille, false, new List<long>(), true);
					// Completion needs a compatibility index of at least 0.45; a grid with no
					// label gets a generated one before it is completed.
					if (indiceCompatibilite < 0.45m)
					{
						this.MessageErr(string.Format("Indice de compatibilité de grille de taille trop faible sur {0} : {2} :\n {1:n2}. La grille ne sera pas complétée", codeagemodele, indiceCompatibilite, codagegrille));
						return null;
					}
					if (metierGrilleTaille.GetGrilleTailleLibelle() == "")
					{
						metierGrilleTaille.SetGrilleTailleLibelle("Grille " + DateTime.Now.ToString() + " " + (this._CptNomTaille++).ToString());
					}
					try
					{
						metierGrilleTaille.CompleteGrille(contextemetier, listetaille, this.IExtracteur.GetLog());
						// Completing a grid changes its sizes, so the grids cached per group are
						// dropped.
						this.DicGroupMetierGT.Clear();
						return No_Grille_Taille;
					}
					catch (Exception ex)
					{
						this.MessageErr(string.Format("Erreur sur {0} : {2} :\n {1}", codeagemodele, ex.ToString(), codagegrille));
						return null;
					}
				}
			}
			else
			{
				if (no_rfs.HasValue && no_rfs != 16384L)
				{
					long no_gt = 0L;
					long cpttaille = 0L;
					// Looks for a grid of the classification that holds every imported size; with
					// several grids, the last row read wins.
					contextemetier.SQLReader(string.Format("SELECT count(*), libtaille.no_grille_taille FROM libtaille LEFT JOIN classification USING(no_grille_taille) LEFT JOIN grille_taille as gt1 on(gt1.no_grille_taille = libtaille.no_grille_taille) WHERE no_classification = {0} AND libtaille.quarantaine = 0 and libtaille.libelle IN({1}) and COALESCE(gt1.groupeclassification, '') = '{2}' GROUP BY libtaille.no_grille_taille", no_rfs, StringSQL.GenerationINCote(listetaille), groupedetaille), delegate(SQLReaderResult data)
					{
						no_gt = data.DataReader.GetInt64(1);
						cpttaille = data.DataReader.GetInt64(0);
					}
					);
					if (cpttaille >= (long)listetaille.Count)
					{
						No_Grille_Taille = new long?(no_gt);
					}
				}
				if (!No_Grille_Taille.HasValue)
				{
					if (!this.DicGroupMetierGT.ContainsKey(groupedetaille))
					{
						List<MetierGrilleTaille> grillesDuGroupe = new List<MetierGrilleTaille>();
						foreach (long noGrille in contextemetier.SqlList<long>(string.Format("SELECT no_grille_taille FROM grille_taille as gt1 WHERE COALESCE(gt1.groupeclassification, '') = '{0}' and gt1.quarantaine = 0", groupedetaille), new object[0]))
						{
							grillesDuGroupe.Add(MetierGrilleTaille.LoadFromGrilleTaille(contextemetier, noGrille));
						}
						this.DicGroupMetierGT.Add(groupedetaille, grillesDuGroupe);
					}
					// Grids most used by models of the same sub-family and brand come first, then
					// those of the sub-family alone; this list is passed to IndiceCompatibilite.
					List<long> prioritegrille = new List<long>();
					if (no_rfs.HasValue && no_rfs != 16384L)
					{
						contextemetier.SQLReader(string.Format("SELECT count(*), m.no_grille_taille FROM  modele as m  WHERE m.no_sous_famille = {0} and m.no_marque = {1} GROUP BY m.no_grille_taille order by count(*)  desc", no_rfs, no_marque), delegate(SQLReaderResult data)
						{
							prioritegrille.Add(data.DataReader.GetInt64(1));
						}
						);
						contextemetier.SQLReader(string.Format("SELECT count(*), m.no_grille_taille FROM  modele as m  WHERE m.no_sous_famille = {0}  GROUP BY m.no_grille_taille order by count(*)  desc", no_rfs), delegate(SQLReaderResult data)
						{
							if (!prioritegrille.Contains(data.DataReader.GetInt64(1)))
							{
								prioritegrille.Add(data.DataReader.GetInt64(1));
							}
						}
						);
					}
					// Starting at -1000 means that when the group has no grids, the best index
					// stays at -1000 and the grid stays null.
					decimal meilleurIndice = -1000m;
					MetierGrilleTaille meilleureGrille = null;
					foreach (MetierGrilleTaille grille in this.DicGroupMetierGT[groupedetaille])
					{
						decimal indiceGrille = grille.IndiceCompatibilite(contextemetier, listetaille, this._InfoImportation[OptionImportion.CreerGrille].TBool == TBool.True, prioritegrille, false);
						if (meilleurIndice < indiceGrille)
						{
							meilleurIndice = indiceGrille;
							meilleureGrille = grille;
						}
					}
					if (this._InfoImportation[OptionImportion.CreerGrille].TBool == TBool.False)
					{
						// With CreerGrille off, a new grid is created when the best index is under
						// 0.45 and there are more than 5 sizes or the index is 0 or less: 8 sizes
						// at 0.3 create a grid, 4 sizes at 0.3 complete the best one, and 4 sizes
						// at 0 create a grid.
						if (meilleurIndice < 0.45m && (listetaille.Count > 5 || meilleurIndice <= 0m))
						{
							MetierGrilleTaille nouvelleGrille = new MetierGrilleTaille(contextemetier.UserParams);
							nouvelleGrille.SetGrilleTailleLibelle(this.GetNomGrille(contextemetier, groupedetaille, ref this._CptNomTaille));
							nouvelleGrille.SetGrilleTailleGroupeClassification(groupedetaille);
							try
							{
								nouvelleGrille.CompleteGrille(contextemetier, listetaille, this.IExtracteur.GetLog());
								meilleureGrille = nouvelleGrille;
								this.DicGroupMetierGT.Clear();
							}
							catch (Exception exCreation)
							{
								this.MessageErr(string.Format("Erreur sur {0} : {2} :\n {1}", codeagemodele, exCreation.ToString(), codagegrille));
							}
						}
						else
						{
							if (listetaille.Count > contextemetier.UserParams.LocalComportement.NombreMaxTaille)
							{
								this.MessageErr(LoadPack.StringFormat("Grille trop grande : {0} : {1}", new object[]
								{
									codeagemodele,
									codagegrille
								}));
								return null;
							}
							MetierGrilleTaille grilleACompleter = meilleureGrille;
							if (grilleACompleter.GetGrilleTailleLibelle() == "")
							{
								grilleACompleter.SetGrilleTailleLibelle(this.GetNomGrille(contextemetier, groupedetaille, ref this._CptNomTaille));
							}
							try
							{
								grilleACompleter.CompleteGrille(contextemetier, listetaille, this.IExtracteur.GetLog());
							}
							catch (Exception exCompletion)
							{
								this.MessageErr(string.Format("Erreur sur {0} : {2} :\n {1}", codeagemodele, exCompletion.ToString(), codagegrille));
							}
						}
					}
					else
					{
						// With CreerGrille on, no grid is created or completed: an index under
						// 0.45 only warns, and 0 or less fails.
						if (meilleurIndice < 0.45m)
						{
							this.MessageErr(string.Format("Indice de compatibilité de grille de taille est trop faible sur {0} : {2} :\n {1:n2}. L'utilisation de cette grille de taille est hasardeuse.", codeagemodele, meilleurIndice, codagegrille));
						}
						if (meilleurIndice <= 0m)
						{
							this.MessageErr(LoadPack.StringFormat("Grille introuvable : {0} : {1}", new object[]
							{
								codeagemodele,
								codagegrille
							}));
							return null;
						}
					}
					No_Grille_Taille = new long?(meilleureGrille.GetGrilleTailleNoGrilleTaille());
				}
			}
			return No_Grille_Taille;
		}
		/// <summary>
		/// Grid names: "Grille", the group's label or "Groupe" plus the group, followed by the
		/// current time and the counter, which goes up through the ref parameter.
		/// </summary>
		private string GetNomGrille(ContexteMetier ContexteMetier, string GroupeClassification, ref int cptNomTaille)
		{
			if (GroupeClassification == "")
			{
				return "Grille " + DateTime.Now.ToString() + " " + cptNomTaille++;
			}
			if (this._DiclibelleGrille.ContainsKey(GroupeClassification) && this._DiclibelleGrille[GroupeClassification] != "")
			{
				return this._DiclibelleGrille[GroupeClassification] + " " + DateTime.Now.ToString() + " " + cptNomTaille++;
			}
			return string.Concat(new string[]
			{
				"Groupe ",
				GroupeClassification,
				" ",
				DateTime.Now.ToString(),
				" ",
				cptNomTaille++.ToString()
			});
		}
		/// <summary>
		/// Loads all active sizes of grids not in quarantine, by grid then order, keyed by the
		/// trimmed lowercase label; when a label repeats within a grid, the first one in order is
		/// kept.
		/// </summary>
		private Dictionary<long?, Dictionary<string, IModeleNew._ITaille>> GetGrilles(ContexteMetier contextemetier)
		{
			Dictionary<long?, Dictionary<string, IModeleNew._ITaille>> listGrille = new Dictionary<long?, Dictionary<string, IModeleNew._ITaille>>();
			contextemetier.SQLReader(string.Format("SELECT lt.libelle, lt.ordre, lt.no_grille_taille, lt.no_libtaille, g.libelle \r\nFROM libtaille AS lt\r\nLEFT JOIN grille_taille AS g ON(g.no_grille_taille = lt.no_grille_taille)\r\nWHERE g.quarantaine = 0 and lt.quarantaine = 0 AND lt.libelle <> '.' AND lt.libelle <> '?'\r\nORDER BY lt.no_grille_taille, lt.ordre", new object[0]), delegate(SQLReaderResult data)
			{
				Dictionary<string, IModeleNew._ITaille> taillesGrille = null;
				long noGrille = data.DataReader.GetInt64(2);
				if (listGrille.ContainsKey(noGrille))
				{
					taillesGrille = listGrille[noGrille];
				}
				else
				{
					taillesGrille = new Dictionary<string, IModeleNew._ITaille>();
					listGrille.Add(noGrille, taillesGrille);
				}
				string libelleTaille = data.DataReader.GetString(0).Trim().ToLower();
				if (!taillesGrille.ContainsKey(libelleTaille))
				{
					IModeleNew._ITaille taille = new IModeleNew._ITaille
					{
						Libelle = libelleTaille,
						Ordre = data.DataReader.GetInt32(1),
						No_LibTaille = data.DataReader.GetString(3),
						LibelleGrille = data.DataReader.GetString(4)
					};
					taillesGrille.Add(libelleTaille, taille);
				}
			}
			);
			return listGrille;
		}
		/// <summary>
		/// Writes one model: applies default numbers, gets a size grid for all sizes of its grid
		/// key, fills the model and criterion, adds barcodes and per-store articles, and saves
		/// within a transaction whose commit writes the numbers back and saves availability.
		/// </summary>
		public void CreationModele(ContexteMetier contextemetier, StuctureModele stModele, bool ModifModele)
		{
			Instructions instructions = new Instructions();
			this.ForceChampsDefaut(ref stModele.Classification.No);
			this.ForceChampsDefaut(ref stModele.Categorie1.No);
			this.ForceChampsDefaut(ref stModele.Categorie2.No);
			this.ForceChampsDefaut(ref stModele.Categorie3.No);
			this.ForceChampsDefaut(ref stModele.Categorie4.No);
			// The grid receives the distinct sizes of every model that shares this grid key, not
			// only this model's sizes.
			HashSet<string> taillesVues = new HashSet<string>();
			List<string> listeTailles = new List<string>();
			foreach (string libelleTaille in this._DicGrille[stModele.clegrille].Tailles)
			{
				if (!taillesVues.Contains(libelleTaille.Trim().ToLower()))
				{
					listeTailles.Add(libelleTaille.Trim().ToLower());
					taillesVues.Add(libelleTaille.Trim().ToLower());
				}
			}
			stModele.No_Grille_Taille = this.GestionTaille(contextemetier, stModele.No_Grille_Taille, listeTailles, this.CodageModele(stModele), this.CodageGrille(stModele), this._DicGrille[stModele.clegrille].groupeclassification, this._DicGrille[stModele.clegrille].no_rfs, Convert.ToInt64(stModele.Marque.No));
			if (stModele.No_Grille_Taille == null)
			{
				return;
			}
			Dictionary<long?, Dictionary<string, IModeleNew._ITaille>> grilles = this.GetGrilles(contextemetier);
			if (grilles == null)
			{
				return;
			}
			if (!stModele.Classification.No.HasValue)
			{
				throw new UEG_Exception(16777319, new object[]
				{
					LoadPack.Translate("Sous-Famille")
				});
			}
			string no_etiquette = "";
			string no_taxe = "";
			long? noClassification = stModele.Classification.No;
			long noDefaut = 16384L;
			// Tax group and label come from the sub-family unless it is 16384; then from the
			// default settings, then from the value most used among sub-families; the Force
			// options override all of this.
			if (noClassification.GetValueOrDefault() != noDefaut || !noClassification.HasValue)
			{
				contextemetier.SQLReader(string.Format("SELECT no_groupe_taxe, no_etiquette FROM sous_famille WHERE no_sous_famille = '{0}'", stModele.Classification.No), delegate(SQLReaderResult data)
				{
					no_taxe = data.DataReader.GetString(0);
					no_etiquette = data.DataReader.GetString(1);
				}
				);
			}
			if (no_taxe == "")
			{
				no_taxe = contextemetier.UserParams.LocalComportement.TaxeDefault;
				if (no_taxe == "")
				{
					no_taxe = (contextemetier.SQLReader(string.Format("SELECT no_groupe_taxe FROM (SELECT no_groupe_taxe,  count(*) as cpt FROM sous_famille WHERE no_groupe_taxe is not null GROUP BY no_groupe_taxe) As t ORDER BY cpt  desc LIMIT 1", new object[0]))?.ToString());
				}
			}
			if (no_etiquette == "")
			{
				no_etiquette = contextemetier.UserParams.LocalComportement.EtiquetteDefault;
				if (no_etiquette == "")
				{
					no_etiquette = (contextemetier.SQLReader(string.Format("SELECT no_etiquette FROM (SELECT no_etiquette,  count(*) as cpt FROM sous_famille WHERE no_etiquette is not null GROUP BY no_etiquette) As t ORDER BY cpt  desc LIMIT 1", new object[0]))?.ToString());
				}
			}
			if (contextemetier.UserParams.LocalComportement.ForceEtiquette)
			{
				no_etiquette = contextemetier.UserParams.LocalComportement.EtiquetteDefault;
			}
			if (contextemetier.UserParams.LocalComportement.ForceTaxe)
			{
				no_taxe = contextemetier.UserParams.LocalComportement.TaxeDefault;
			}
			Arrondi arrondi = this.GetArrondi();
			MetierModele modele;
			MetierModele.CritMod critmod;
			// An existing criterion is loaded with its model; otherwise a new criterion is added
			// to the existing model or to a new one.
			if (stModele.No_CritMod.HasValue)
			{
				modele = MetierModele.LoadFromCritMod(contextemetier, Convert.ToInt64(stModele.No_CritMod), null);
				critmod = modele.GetCritMod(Convert.ToInt64(stModele.No_CritMod));
			}
			else
			{
				if (stModele.No_Modele.HasValue)
				{
					modele = MetierModele.LoadFromModeleOnly(contextemetier, Convert.ToInt64(stModele.No_Modele), false, null);
				}
				else
				{
					modele = new MetierModele();
				}
				critmod = modele.GetCritMod(modele.AddCritMod());
			}
			modele.SetModeleGrilleTaille(new long?(Convert.ToInt64(stModele.No_Grille_Taille)));
			modele.SetModeleSous_Famille(new long?(stModele.Classification.No.Value));
			modele.SetModeleCategorie(1, new long?(stModele.Categorie1.No.Value), "");
			modele.SetModeleCategorie(2, new long?(stModele.Categorie2.No.Value), "");
			modele.SetModeleCategorie(3, new long?(stModele.Categorie3.No.Value), "");
			modele.SetModeleCategorie(4, new long?(stModele.Categorie4.No.Value), "");
			modele.SetModeleMarque(new long?(Convert.ToInt64(stModele.Marque.No)));
			modele.SetModeleLibelle(stModele.LibelleModele);
			modele.SetModeleCode_Modele(stModele.Code_Modele);
			// A null tax group or label converts to 0 here.
			modele.SetModeleGroupeTaxe(new long?(Convert.ToInt64(no_taxe)));
			modele.SetModeleEtiquette(new long?(Convert.ToInt64(no_etiquette)));
			modele.SetModeleEcoTaxe(stModele.Ecotaxe);
			modele.SetModeleCodeRef(stModele.MCodeReg);
			if (stModele.ZoneModele != "" && modele.GetModeleZonage() != stModele.ZoneModele)
			{
				modele.SetModeleZonage(stModele.ZoneModele);
			}
			modele.SetModeleCodeDouane(stModele.CodeDouane);
			modele.SetModelePays(stModele.Pays.No);
			if (stModele.Indices != "")
			{
				modele.SetModeleEncombrement(Convert.ToInt32(stModele.Indices));
			}
			if (stModele.Poids != "")
			{
				modele.SetModelePoids(Convert.ToInt32(stModele.Poids), UnitePoid.GR);
			}
			// Dimensions are written only when all three are present, in centimetres; weight is in
			// grams.
			if (stModele.Longueurs != "" && stModele.Largeurs != "" && stModele.Hauteurs != "")
			{
				modele.SetModeleHauteur(Convert.ToInt32(stModele.Hauteurs), UniteMettre.CM);
				modele.SetModeleLargeur(Convert.ToInt32(stModele.Largeurs), UniteMettre.CM);
				modele.SetModeleLongueur(Convert.ToInt32(stModele.Longueurs), UniteMettre.CM);
			}
			for (int i = 1; i <= 40; i++)
			{
				modele.SetModelePropriete((byte)i, stModele.ProprieteModele[i - 1]);
			}
			// PASurTTC treats the catalogue price as tax-included and keeps P100Pa percent of the
			// net price: PCF 120 with rate 0.2 gives a tax part of 20, a net of 100, and at 50
			// percent a price of 50.00 for both purchase prices.
			if (this._InfoImportation[OptionImportion.PASurTTC].TBool == TBool.True)
			{
				decimal tauxTaxe = (decimal)contextemetier.SQLReader(string.Format("SELECT taux FROM groupe_taxe LEFT JOIN taxe USING(no_groupe_taxe) LEFT JOIN tauxtaxe USING(no_taxe) WHERE no_groupe_taxe = {0} AND date_debut <= '{1}' AND date_fin >= '{1}' and ordre = 1 LIMIT 1", no_taxe, StringSQL.FormatSQLDate(DateTime.UtcNow)));
				foreach (structureTaille taillePrix in stModele._Tailles.Values)
				{
					decimal partTaxe = Math.Round(taillePrix.PCF.Value * tauxTaxe / (tauxTaxe + decimal.One), 2);
					decimal prixAchatCalcule = Math.Round((taillePrix.PCF.Value - partTaxe) * (decimal)Convert.ToInt32(this._InfoImportation[OptionImportion.P100Pa].Donnee) / 100m, 2);
					taillePrix.PA_Reel = new decimal?(prixAchatCalcule);
					taillePrix.PCF = new decimal?(prixAchatCalcule);
				}
			}
			// The zone is set only when one is imported and it differs from the stored one.
			if (stModele.ZoneCritmod != "" && critmod.Zonage != stModele.ZoneCritmod)
			{
				critmod.SetZonage(stModele.ZoneCritmod);
			}
			critmod.SetNiveau(1, stModele.Niveau1.No, stModele.Niveau1.LibellePolaris);
			critmod.SetNiveau(2, stModele.Niveau2.No, stModele.Niveau2.LibellePolaris);
			critmod.SetNiveau(3, stModele.Niveau3.No, stModele.Niveau3.LibellePolaris);
			critmod.SetNiveau(4, stModele.Niveau4.No, stModele.Niveau4.LibellePolaris);
			critmod.SetLibelle(stModele.LibelleCritere);
			critmod.SetTag(stModele.TagCritere);
			critmod.SetCollection(new long?(Convert.ToInt64(stModele.Collection.No)), "");
			critmod.SetSaison(new long?(Convert.ToInt64(stModele.Saison.No)), "");
			critmod.SetPrixDif(stModele.Pm);
			critmod.SetVrac(stModele.Vrac);
			critmod.CodeRef = stModele.CCodeReg;
			for (int j = 1; j <= 20; j++)
			{
				critmod.SetPropriete((byte)j, stModele.ProprieteCritmod[j - 1]);
			}
			if (stModele.GrilleCollis.LibelleFourn != "")
			{
				MetierColis metierColis = MetierColis.LoadFromColisGrilleLibelle(contextemetier, stModele.GrilleCollis.LibelleFourn);
				critmod.SetNoColisGrille(metierColis.GetColisGrilleNoColisGrille());
			}
			else
			{
				critmod.SetNoColisGrille(default(long?));
			}
			// With ForceModele off, an existing criterion has ForceNonModification called on its
			// model before the barcodes and articles are added.
			if (this._InfoImportation[OptionImportion.ForceModele].TBool == TBool.False && stModele.No_CritMod.HasValue)
			{
				modele.ForceNonModification();
			}
			TypeMedia typeMedia = (TypeMedia)this._InfoImportation[OptionImportion.TypeMedia].Donnee;
			// A change with no photos removes the sequence; otherwise a new sequence replaces the
			// old one, and a failed save is logged without stopping the import.
			if (stModele.ModifPhoto)
			{
				if (stModele.Photos.Count == 0)
				{
					critmod.SetNoSequencePhoto(default(long?));
				}
				else
				{
					MetierSequencePhoto metierSequencePhoto = new MetierSequencePhoto(contextemetier.UserParams);
					metierSequencePhoto.SetOldNoSequencePhoto(stModele.No_SequencePhoto);
					foreach (_Photo photo in stModele.Photos)
					{
						metierSequencePhoto.AddPhoto(photo.NamePhoto, typeMedia);
					}
					try
					{
						metierSequencePhoto.Sauvegarde(contextemetier, true);
						critmod.SetNoSequencePhoto(new long?(metierSequencePhoto.GetSequencePhotoNoSequencePhoto()));
						this._IExtracteur.Message(LoadPack.StringFormat("Importation photo de : {0}", new object[]
						{
							stModele.CheminDeLaPhoto
						}));
					}
					catch (Exception ex)
					{
						this.MessageErr(LoadPack.StringFormat("Erreur d'importation photo de : {0}", new object[]
						{
							stModele.CheminDeLaPhoto
						}));
						this.IExtracteur.WriteException(ex);
					}
				}
			}
			// -1 marks that no size has been seen yet, so the first size is never compared.
			decimal pcfPrecedent = -1m;
			decimal pvPrecedent = -1m;
			decimal pvhtPrecedent = -1m;
			decimal paReelPrecedent = -1m;
			TTypeDeCode typeDeCode = TTypeDeCode.Feed;
			if (this._InfoImportation[OptionImportion.CodePolaris].TBool == TBool.True)
			{
				typeDeCode = TTypeDeCode.Polaris;
			}
			else if (this._InfoImportation[OptionImportion.CodeBizarre].TBool == TBool.True)
			{
				typeDeCode = TTypeDeCode.WeirdEanOrDun;
			}
			else if (this._InfoImportation[OptionImportion.CodeDoublon].TBool == TBool.True)
			{
				typeDeCode = TTypeDeCode.DoublonsAutorises;
			}
			// Polaris codes always use noCode false; other types follow the NotCodeMove option.
			bool noCode;
			if (typeDeCode == TTypeDeCode.Polaris)
			{
				noCode = false;
			}
			else
			{
				noCode = (this._InfoImportation[OptionImportion.NotCodeMove].TBool == TBool.False);
			}
			MetierGencod metierGencod = modele.AddGencod(contextemetier, true, noCode, typeDeCode);
			// A grid missing from GetGrilles is in quarantine, and the model stops here before any
			// article is written.
			if (!grilles.ContainsKey(stModele.No_Grille_Taille))
			{
				this.MessageErr(LoadPack.StringFormat("La grille de taille du modèle est en quarantaine : {0}", new object[]
				{
					this.CodageModele(stModele)
				}));
				return;
			}
			Dictionary<string, IModeleNew._ITaille> taillesGrille = grilles[stModele.No_Grille_Taille];
			foreach (structureTaille taille in stModele._Tailles.Values)
			{
				if (taillesGrille.ContainsKey(taille.Taille))
				{
					// A barcode containing "_auto_" is generated only if the size has no type 1
					// code on the criterion yet; a DebutGencod of "300" gives the mask
					// "300_________<key>".
					if (taille.Gencod.IndexOf("_auto_") >= 0)
					{
						long nbCodesExistants = 0L;
						if (taillesGrille[taille.Taille].No_LibTaille != "" && stModele.No_CritMod.HasValue)
						{
							nbCodesExistants = Convert.ToInt64(contextemetier.SQLReader(string.Format("SELECT count(*) FROM code AS c LEFT JOIN critcode AS cc ON(cc.no_code = c.no_code) WHERE cc.no_libtaille = {0} and cc.no_critmod = {1} AND c.type = {2}", taillesGrille[taille.Taille].No_LibTaille, stModele.No_CritMod, 1)));
						}
						if (nbCodesExistants == 0L)
						{
							string masqueGencod = this._InfoImportation[OptionImportion.DebutGencod].String;
							masqueGencod = masqueGencod.PadRight(12, '_') + "<key>";
							metierGencod.AddGencodAutoCalcul(critmod, modele.GetTaille(Convert.ToInt64(taillesGrille[taille.Taille].No_LibTaille)), masqueGencod);
							ModifModele = true;
						}
					}
					else if (taille.Gencod != "")
					{
						// A null No_Code from AddGencod counts as a model change.
						long? no_Code = metierGencod.AddGencod(critmod, modele.GetTaille(Convert.ToInt64(taillesGrille[taille.Taille].No_LibTaille)), taille.Gencod).No_Code;
						if (!no_Code.HasValue)
						{
							ModifModele = true;
						}
					}
					if (taille.GencodBis != "")
					{
						long? no_Code = metierGencod.AddGencod(critmod, modele.GetTaille(Convert.ToInt64(taillesGrille[taille.Taille].No_LibTaille)), taille.GencodBis).No_Code;
						if (!no_Code.HasValue)
						{
							ModifModele = true;
						}
					}
				}
				// Any difference between consecutive sizes turns on per-size prices: sizes priced
				// 10, 10, 12 turn it on at the third one; for an existing criterion this only
				// counts as a change the first time.
				if (pcfPrecedent != -1m)
				{
					if (!(taille.PCF == pcfPrecedent && taille.Pv == pvPrecedent && taille.PA_Reel == paReelPrecedent && taille.PvHT == pvhtPrecedent))
					{
						if (!stModele.No_CritMod.HasValue)
						{
							stModele.Pm = true;
							critmod.SetPrixDif(true);
						}
						else if (!critmod.Pm)
						{
							critmod.SetPrixDif(true);
							ModifModele = true;
							stModele.Pm = true;
						}
					}
				}
				pcfPrecedent = taille.PCF.Value;
				pvPrecedent = taille.Pv.Value;
				pvhtPrecedent = taille.PvHT.Value;
				paReelPrecedent = taille.PA_Reel.Value;
			}
			List<long> listMagasins;
			if (stModele.Magasin.No.HasValue)
			{
				listMagasins = new List<long>();
				listMagasins.Add(stModele.Magasin.No.Value);
			}
			else
			{
				listMagasins = this._ListMagasin;
			}
			bool articleAjoute = false;
			foreach (long noMagasin in listMagasins)
			{
				Dictionary<string, int> dictailleexiste = new Dictionary<string, int>();
				decimal pa = default(decimal);
				decimal pa_mp = default(decimal);
				decimal pv = default(decimal);
				decimal pvht = default(decimal);
				decimal pa_hc = default(decimal);
				bool test = false;
				// An existing criterion without per-size prices reuses the prices of one of its
				// articles in this store for every size.
				if (stModele.No_CritMod.HasValue)
				{
					if (!stModele.Pm)
					{
						decimal r_pcf = default(decimal);
						decimal r_pa = default(decimal);
						decimal r_pv = default(decimal);
						decimal r_pamp = default(decimal);
						decimal r_pvht = default(decimal);
						contextemetier.SQLReader(string.Format("SELECT a.pa_hc, a.pa, a.pva, a.pamp, a.pvaht FROM article AS a WHERE a.no_critmod = '{0}' AND a.no_magasin = '{1}' LIMIT 1", stModele.No_CritMod, noMagasin), delegate(SQLReaderResult data)
						{
							test = true;
							r_pcf = data.DataReader.GetDecimal(0);
							r_pa = data.DataReader.GetDecimal(1);
							r_pv = data.DataReader.GetDecimal(2);
							r_pamp = data.DataReader.GetDecimal(3);
							r_pvht = data.DataReader.GetDecimal(4);
						}
						);
						if (test)
						{
							pa_hc = r_pcf;
							pa = r_pa;
							pv = r_pv;
							pvht = r_pvht;
							pa_mp = r_pamp;
						}
					}
					// Existing sizes of the criterion in this store, with their stock alert.
					contextemetier.SQLReader(string.Format("SELECT DISTINCT a.no_libtaille, a.qsm FROM article AS a WHERE a.no_critmod = '{0}' AND a.no_magasin = '{1}'", stModele.No_CritMod, noMagasin), delegate(SQLReaderResult data)
					{
						dictailleexiste.Add(data.DataReader.GetString(0), data.DataReader.GetInt32(1));
					}
					);
				}
				foreach (structureTaille taille in stModele._Tailles.Values)
				{
					if (!test)
					{
						pa = taille.PA_Reel.Value;
						pa_hc = taille.PCF.Value;
						pv = taille.Pv.Value;
						pvht = taille.PvHT.Value;
						pa_mp = taille.PA_Reel.Value;
					}
					// For a size already present, only the stock alert is updated; the article is
					// added again only when prices are not per size and the model changed.
					if (taillesGrille.ContainsKey(taille.Taille))
					{
						if (dictailleexiste.ContainsKey(taillesGrille[taille.Taille].No_LibTaille))
						{
							if (this._InfoImportation[ChampDImportation.StockAlert].Actif)
							{
								int stockAlerteExistant = dictailleexiste[taillesGrille[taille.Taille].No_LibTaille];
								int? stockA = taille.StockA;
								if (!(stockAlerteExistant == stockA.GetValueOrDefault() && stockA.HasValue))
								{
									Instruction majStockAlerte = new InsUpdateConditionMagic("article", new Field[]
									{
										new Field("qsm", stockA.HasValue ? new long?((long)stockA.Value) : null)
									}, "no_critmod = {0} AND no_libtaille = {1} AND no_magasin = {2}", new Field[]
									{
										new Field("no_critmod", stModele.No_CritMod),
										new Field("no_libtaille", taillesGrille[taille.Taille].No_LibTaille),
										new Field("no_magasin", noMagasin)
									});
									instructions.Add(majStockAlerte);
								}
							}
							if (stModele.Pm || !ModifModele)
							{
								continue;
							}
						}
						// Currency conversion applies only to imported prices; Inversermonnaies
						// swaps the direction, and with ChangementMonnaisPA on, sale prices stay
						// unconverted.
						if (this._ForcerMonnaies && !test)
						{
							MetierMonnaiesParites monnaieSource;
							MetierMonnaiesParites monnaieCible;
							if ((TBool)this._InfoImportation[OptionImportion.Inversermonnaies].Donnee == TBool.False)
							{
								monnaieSource = this.RetourMonnaiesMagasin(contextemetier, noMagasin);
								monnaieCible = this._MetierMonnaiesParites;
							}
							else
							{
								monnaieCible = this.RetourMonnaiesMagasin(contextemetier, noMagasin);
								monnaieSource = this._MetierMonnaiesParites;
							}
							pa_hc = monnaieSource.ToConvert(pa_hc, monnaieCible, this._UserParams.LocalComportement.TailleDecimal);
							pa = monnaieSource.ToConvert(pa, monnaieCible, this._UserParams.LocalComportement.TailleDecimal);
							if ((TBool)this._InfoImportation[OptionImportion.ChangementMonnaisPA].Donnee == TBool.False)
							{
								pv = arrondi.Round(monnaieSource.ToConvert(pv, monnaieCible, this._UserParams.LocalComportement.TailleDecimal), this._UserParams.LocalComportement.TailleDecimal);
								pvht = arrondi.Round(monnaieSource.ToConvert(pvht, monnaieCible, this._UserParams.LocalComportement.TailleDecimal), this._UserParams.LocalComportement.TailleDecimal);
							}
							pa_mp = monnaieSource.ToConvert(pa_mp, monnaieCible, this._UserParams.LocalComportement.TailleDecimal);
						}
						TClassTable ligneArticle = critmod.AddArticle(contextemetier, Convert.ToInt64(noMagasin), Convert.ToInt64(taillesGrille[taille.Taille].No_LibTaille), new decimal?(pa_hc), new decimal?(pa), new decimal?(pv), new decimal?(pvht));
						if (this._InfoImportation[ChampDImportation.StockAlert].Actif)
						{
							ligneArticle["qsm"] = taille.StockA;
						}
						articleAjoute = true;
						// A size with both sale prices at 0 is still added, with an error message.
						if (pv == 0m && pvht == 0m)
						{
							this.MessageErr(LoadPack.StringFormat("La taille ({0}) pour le modèle ({1}) a un prix de vente à 0", taille.Taille, this.CodageModele(stModele)));
						}
					}
					else
					{
						this.MessageErr(LoadPack.StringFormat("La taille ({0}) n'existe pas pour le modèle ({1})", taille.Taille, this.CodageModele(stModele)));
					}
				}
			}
			// Runs when the transaction closes: writes the new numbers back, marks the model
			// imported, and saves availability once a criterion number exists.
			EventHandler<ContexteMetier.ContextEventCommitArgs> surCloture = delegate(object sender, ContexteMetier.ContextEventCommitArgs e)
			{
				stModele.No_CritMod = critmod.No_CritMod;
				stModele.No_Modele = modele.GetModeleNoModele();
				stModele.DejaImporter = true;
				if (stModele.No_CritMod.HasValue)
				{
					this.DispoModele(contextemetier, stModele, grilles);
				}
			};
			contextemetier.Transaction(true).EvCloture += surCloture;
			try
			{
				Instructions instructionsAEnvoyer = new Instructions();
				// The model is saved and linked to its ref_rfs_modele entry only if something
				// changed or an article was added.
				if (ModifModele | articleAjoute)
				{
					this._IExtracteur.Message(LoadPack.StringFormat("{1} de : {0}", this.CodageModele(stModele), articleAjoute ? "Importation" : "Modification"));
					modele.Sauvegarde(contextemetier, true);
					if (modele.GetPrincipalMagicField("no_modele") != null && stModele.Classification.No.HasValue)
					{
						InstInsertLienMagic lienRFSModele = new InstInsertLienMagic("ref_rfs_modele", new Field[]
						{
							new Field("no_ref_sous_famille", stModele.No_Ref_Sous_Famille),
							modele.GetPrincipalMagicField("no_modele")
						}, false);
						instructionsAEnvoyer.Add(lienRFSModele);
					}
				}
				// Stock alert updates are sent even when the model itself was not saved.
				instructionsAEnvoyer.Add(instructions);
				if (instructionsAEnvoyer.Count > 0)
				{
					contextemetier.SendToReplicateur(instructionsAEnvoyer, RepPriorities.HigestWaitGUI, JobTypes.Data, null, false);
				}
				contextemetier.Commit();
			}
			catch (CancelException)
			{
				contextemetier.RollBack();
			}
			catch (Exception exImportation)
			{
				this.MessageErr(LoadPack.StringFormat("Erreur d'importation de : {0}", new object[]
				{
					this.CodageModele(stModele)
				}));
				this.IExtracteur.WriteException(exImportation);
				contextemetier.RollBack();
			}
		}
		/// <summary>
		/// Saves the availability of each size that exists in the grid; StockFourn starts at 0, so
		/// its value is there even without its column.
		/// </summary>
		private void DispoModele(ContexteMetier contextemetier, StuctureModele stModele, Dictionary<long?, Dictionary<string, IModeleNew._ITaille>> ListGrille)
		{
			if (ListGrille != null && ListGrille.ContainsKey(stModele.No_Grille_Taille.Value))
			{
				Dictionary<string, IModeleNew._ITaille> taillesGrille = ListGrille[stModele.No_Grille_Taille.Value];
				MetierDisponibilite metierDisponibilite = MetierDisponibilite.LoadFromCritmod(contextemetier, stModele.No_CritMod.Value, true);
				foreach (structureTaille taille in stModele._Tailles.Values)
				{
					if (taillesGrille.ContainsKey(taille.Taille))
					{
						metierDisponibilite.AddDispo(Convert.ToInt64(taillesGrille[taille.Taille].No_LibTaille), taille.TypeDispo, taille.DateDispo, taille.StockFourn.Value, taille.TypeDispoPack, taille.DateDispoPack, taille.DateMEP, taille.VracTaille, taille.TailleFour);
					}
				}
				metierDisponibilite.Sauvegarde(contextemetier, true);
			}
		}
		/// <summary>
		/// Replaces a missing number with 16384.
		/// </summary>
		private void ForceChampsDefaut(ref long? No_Interne)
		{
			if (!No_Interne.HasValue)
			{
				No_Interne = new long?(16384L);
			}
		}
		/// <summary>
		/// Only the model list is cleared here; grids, caches and pending instructions stay as they
		/// are.
		/// </summary>
		protected override void Init(ProgressTraitment Source)
		{
			Source.Stats.ClearSteps();
			Source.Stats.AddStep(new ProgressStep(LoadPack.Translate("Importation des modèles"), LoadPack.Translate("Traitement du fichier"), false));
			Source.Stats.Invalidate();
			this.IExtracteur.Message(LoadPack.Translate("Traitement des modèles"));
			this._DicListeModele.Clear();
		}
		/// <summary>
		/// The base instructions are always sent; the message is shown only when there are any.
		/// </summary>
		protected override void Fin(ProgressTraitment Source)
		{
			if (this._Instructions.Count > 0)
			{
				this.IExtracteur.Message(LoadPack.Translate("Création des nouveaux mappages"));
			}
			this.IExtracteur.CreateContexteMetier().SendToReplicateur(20, this._Instructions, RepPriorities.HigestWaitGUI, JobTypes.Data, null, false);
		}
		/// <summary>
		/// Model code in upper case, "-", and the level labels joined by
		/// FormatString.SansChaineVide.
		/// </summary>
		private string CodageModele(StuctureModele StuctureModele)
		{
			return string.Format("{0}-{1}", StuctureModele.Code_Modele.ToUpper(), FormatString.SansChaineVide(new string[]
			{
				StuctureModele.Niveau1.LibellePolaris,
				StuctureModele.Niveau2.LibellePolaris,
				StuctureModele.Niveau3.LibellePolaris,
				StuctureModele.Niveau4.LibellePolaris
			}));
		}
		/// <summary>
		/// Lists the size labels in upper case, separated by ", ", for example "S, M, L".
		/// </summary>
		private string CodageGrille(StuctureModele StuctureModele)
		{
			StringBuilder codage = new StringBuilder();
			int nbTailles = 0;
			foreach (structureTaille taille in StuctureModele._Tailles.Values)
			{
				if (nbTailles > 0)
				{
					codage.Append(", ");
				}
				codage.Append(taille.Taille.ToUpper());
				nbTailles++;
			}
			return codage.ToString();
		}
		/// <summary>
		/// Finds a country by comparing its unaccented text with the database and caches the hit;
		/// it returns null when no country matches.
		/// </summary>
		private GroupRef _Pays(ContexteMetier ContexteMetier, string pays)
		{
			pays = StringSQL.AddSlash(pays).ToLower();
			if (this._DicPays.ContainsKey(pays))
			{
				return this._DicPays[pays];
			}
			ContexteMetier.SQLReader(string.Format("SELECT DISTINCT polaris_unaccent(pays), no_pays FROM pays WHERE polaris_unaccent(pays) = polaris_unaccent('{0}') ", pays), delegate(SQLReaderResult data)
			{
				this._DicPays.Add(pays, new GroupRef
				{
					LibelleFourn = pays,
					No = new long?(data.DataReader.GetInt64(1)),
					LibellePolaris = data.DataReader.GetString(0)
				});
			}
			);
			if (this._DicPays.ContainsKey(pays))
			{
				return this._DicPays[pays];
			}
			return null;
		}
		/// <summary>
		/// Sizes and classification data shared by every model with the same grid key.
		/// </summary>
		public class StuctureGrille
		{
			public long? no_rfs;
			public List<string> Tailles = new List<string>();
			public int Count;
			/// <summary>
			/// Labels are lowercased and trimmed; an empty or repeated label is ignored.
			/// </summary>
			public void AddTaille(string libtaille)
			{
				libtaille = libtaille.ToLower().Trim();
				if (libtaille != "" && !this.Tailles.Contains(libtaille))
				{
					this.Tailles.Add(libtaille);
				}
			}
			public string clegrille = "";
			public string RFS_Original = "";
			public string groupeclassification = "";
			public string LibelleRFS = "";
		}
		/// <summary>
		/// Compare gives the share of the given sizes found in this set, or 0 when the two sets
		/// differ in IsPaire: ["38","40","42"] against ["38","40"] gives 2/3.
		/// </summary>
		public class groupegrilles
		{
			public List<string> Tailles = new List<string>();
			public string No_Grille_Taille = "";
			public float Compare(List<string> tailles)
			{
				int nbCommunes = 0;
				bool taillesPaires = this.IsPaire(tailles);
				bool grillePaire = this.IsPaire(this.Tailles);
				if (taillesPaires != grillePaire)
				{
					return 0f;
				}
				foreach (string taille in tailles)
				{
					if (this.Tailles.Contains(taille))
					{
						nbCommunes++;
					}
				}
				return (float)nbCommunes / (float)tailles.Count;
			}
			/// <summary>
			/// True only for more than one size, when every numeric size is even and at most one
			/// size is not numeric; one odd size gives false.
			/// </summary>
			private bool IsPaire(List<string> tailles)
			{
				int nbNonEntiers = 0;
				if (tailles.Count == 1)
				{
					return false;
				}
				foreach (string taille in tailles)
				{
					if (!FormatString.IsEntier(taille))
					{
						nbNonEntiers++;
						if (nbNonEntiers > 1)
						{
							return false;
						}
					}
					else if ((Convert.ToInt32(taille) & 1) == 1)
					{
						return false;
					}
				}
				return true;
			}
			public void Add(List<string> tailles)
			{
				foreach (string taille in tailles)
				{
					if (!this.Tailles.Contains(taille))
					{
						this.Tailles.Add(taille);
					}
				}
			}
		}
		/// <summary>
		/// Number and labels of one reference: LibelleFourn holds the text read from the file and
		/// LibellePolaris the database label, as _Pays shows.
		/// </summary>
		public class GroupRef
		{
			public long? No;
			public string LibelleFourn;
			public string LibellePolaris;
		}
		/// <summary>
		/// Model data built by Import, serialised to JSON for tmpmodele, with its sizes exposed
		/// through Tailles.
		/// </summary>
		public class StuctureModele : SerializableJSON<StuctureModele>
		{
			public string Code_Modele = "";
			public string LibelleModele = "";
			public long? No_Ref_Sous_Famille;
			public string CodeDouane = "";
			public GroupRef Fournisseur = new GroupRef();
			public GroupRef Classification = new GroupRef();
			public GroupRef Marque = new GroupRef();
			public GroupRef Magasin = new GroupRef();
			public GroupRef Pays = new GroupRef();
			public GroupRef Saison = new GroupRef();
			public GroupRef Collection = new GroupRef();
			public GroupRef Niveau1 = new GroupRef();
			public GroupRef Niveau2 = new GroupRef();
			public GroupRef Niveau3 = new GroupRef();
			public GroupRef Niveau4 = new GroupRef();
			public GroupRef Categorie1 = new GroupRef();
			public GroupRef Categorie2 = new GroupRef();
			public GroupRef Categorie3 = new GroupRef();
			public GroupRef Categorie4 = new GroupRef();
			public GroupRef GrilleCollis = new GroupRef();
			public GroupRef GrilleTaille = new GroupRef();
			public string LibelleCritere = "";
			public string TagCritere = "";
			public structureTaille[] Tailles
			{
				get
				{
					return this._Tailles.Values.ToArray<structureTaille>();
				}
				// Rebuilds the size dictionary: a size without a barcode gets "_auto_" and a
				// counter, and a repeated barcode is dropped, so barcodes "", "123", "123", ""
				// give keys "_auto_0", "123", "_auto_1".
				set
				{
					this._Tailles.Clear();
					int numeroAuto = 0;
					foreach (structureTaille taille in value)
					{
						if (taille.Gencod == "" || taille.Gencod == null)
						{
							this._Tailles.Add("_auto_" + (numeroAuto++).ToString(), taille);
						}
						else if (!this._Tailles.ContainsKey(taille.Gencod))
						{
							this._Tailles.Add(taille.Gencod, taille);
						}
					}
				}
			}
			public string ZoneModele = "";
			public string ZoneCritmod = "";
			public decimal Ecotaxe;
			public bool ModifModele;
			public bool ModifCritmod;
			public bool Pm;
			/// <summary>
			/// Sizes keyed by barcode, or by size label when Import uses the label as key.
			/// </summary>
			internal Dictionary<string, structureTaille> _Tailles = new Dictionary<string, structureTaille>();
			public long? No_Modele;
			public long? No_CritMod;
			public long? No_Grille_Taille;
			public bool DejaImporter;
			public long? No_SequencePhoto;
			public string CheminDeLaPhoto = "";
			public bool ModifPhoto;
			internal List<_Photo> Photos = new List<_Photo>();
			public bool Vrac = true;
			public string Indices = "";
			public string Poids = "";
			public string Longueurs = "";
			public string Largeurs = "";
			public string Hauteurs = "";
			public int? MCodeReg;
			public int? CCodeReg;
			public string RFS_Original = "";
			public string LibelleRFS = "";
			public string clegrille = "";
			public string[] ProprieteCritmod;
			public string[] ProprieteModele;
			/// <summary>
			/// Model-level prices taken by Import from the first size that has a non-zero value.
			/// </summary>
			public decimal? PCF = new decimal?(0m);
			public decimal? PA_Reel = new decimal?(0m);
			public decimal? Pv = new decimal?(0m);
			public decimal? PvHT = new decimal?(0m);
			public int StockA;
			/// <summary>
			/// Copie indépendante du modèle (par son JSON), pour montrer plusieurs modèles à la fois sans les modifier
			/// </summary>
			public StuctureModele Copie()
			{
				using (MemoryStream m = new MemoryStream(Encoding.UTF8.GetBytes(this.ToJSON())))
				{
					return (StuctureModele)new DataContractJsonSerializer(typeof(StuctureModele)).ReadObject(m);
				}
			}
		}
		/// <summary>
		/// One size of a model with its barcodes, prices, stock and availability; -1 availability
		/// types mean the column was absent.
		/// </summary>
		public class structureTaille
		{
			public string idTaille = "";
			public string Taille = "";
			public string TailleFour = "";
			public string Gencod = "";
			public string GencodBis = "";
			public decimal? PCF = new decimal?(0m);
			public decimal? PA_Reel = new decimal?(0m);
			public decimal? Pv = new decimal?(0m);
			public decimal? PvHT = new decimal?(0m);
			public int? StockA = new int?(0);
			public MetierDisponibilite.TypeDispo TypeDispo = (MetierDisponibilite.TypeDispo)(-1);
			public MetierDisponibilite.TypeDispo TypeDispoPack = (MetierDisponibilite.TypeDispo)(-1);
			public int? StockFourn = new int?(0);
			public DateTime? DateDispo;
			public DateTime? DateDispoPack;
			public DateTime? DateMEP;
			public bool VracTaille = true;
			/// <summary>
			/// Store orders keyed by store code; the setter keeps the first entry for each code.
			/// </summary>
			private Dictionary<string, IModeleNew.CdeMagasin> _CdeMagasins = new Dictionary<string, CdeMagasin>();
			public IModeleNew.CdeMagasin[] CdeMagasins
			{
				get
				{
					return this._CdeMagasins.Values.ToArray<IModeleNew.CdeMagasin>();
				}
				set
				{
					this._CdeMagasins.Clear();
					foreach (IModeleNew.CdeMagasin cdeMagasin in value)
					{
						if (!this._CdeMagasins.ContainsKey(cdeMagasin.CodeMagasin.ToString()))
						{
							this._CdeMagasins.Add(cdeMagasin.CodeMagasin.ToString(), cdeMagasin);
						}
					}
				}
			}
		}
		public class CdeMagasin
		{
			public int CodeMagasin;
			public int Qte;
			public decimal? PCF;
			public decimal? PA_Reel;
			public decimal? Pv;
			public decimal? PvHT;
		}
		/// <summary>
		/// One loaded photo: its file path, encoded bytes and MD5 hex used for comparison.
		/// </summary>
		internal class _Photo
		{
			public string NamePhoto = "";
			public byte[] PhotoBytes;
			public string Md5 = "";
		}
		/// <summary>
		/// One size of a loaded grid; No_LibTaille is read as text and converted to a number where
		/// it is used.
		/// </summary>
		private class _ITaille
		{
			public string No_LibTaille = "";
			public string Libelle = "";
			public int Ordre;
			public string LibelleGrille = "";
		}
		/// <summary>
		/// Shape of the photo service's JSON answer; the result holds up to nine photos under the
		/// names "1" to "9".
		/// </summary>
		[DataContract]
		public class RecherPhotoWeb
		{
			[DataMember(EmitDefaultValue = false, IsRequired = false)]
			public string cTime;
			[DataMember(EmitDefaultValue = false, IsRequired = false)]
			public string ErrMsg;
			[DataMember(EmitDefaultValue = false, IsRequired = false)]
			public string error;
			[DataMember(EmitDefaultValue = false, IsRequired = false)]
			public string numResults;
			[DataMember(EmitDefaultValue = false, IsRequired = false)]
			public IModeleNew.Result result = new Result();
		}
		[DataContract]
		public class Result
		{
			[DataMember(EmitDefaultValue = false, IsRequired = false, Name = "1")]
			public IModeleNew.PhotoWeb P1;
			[DataMember(EmitDefaultValue = false, IsRequired = false, Name = "2")]
			public IModeleNew.PhotoWeb P2;
			[DataMember(EmitDefaultValue = false, IsRequired = false, Name = "3")]
			public IModeleNew.PhotoWeb P3;
			[DataMember(EmitDefaultValue = false, IsRequired = false, Name = "4")]
			public IModeleNew.PhotoWeb P4;
			[DataMember(EmitDefaultValue = false, IsRequired = false, Name = "5")]
			public IModeleNew.PhotoWeb P5;
			[DataMember(EmitDefaultValue = false, IsRequired = false, Name = "6")]
			public IModeleNew.PhotoWeb P6;
			[DataMember(EmitDefaultValue = false, IsRequired = false, Name = "7")]
			public IModeleNew.PhotoWeb P7;
			[DataMember(EmitDefaultValue = false, IsRequired = false, Name = "8")]
			public IModeleNew.PhotoWeb P8;
			[DataMember(EmitDefaultValue = false, IsRequired = false, Name = "9")]
			public IModeleNew.PhotoWeb P9;
		}
		/// <summary>
		/// One photo entry; AddPhoto reads only img_preview_zoom.
		/// </summary>
		[DataContract]
		public class PhotoWeb
		{
			[DataMember(EmitDefaultValue = false, IsRequired = false)]
			public string ID;
			[DataMember(EmitDefaultValue = false, IsRequired = false)]
			public string dateCreated;
			[DataMember(EmitDefaultValue = false, IsRequired = false)]
			public string str_mandant;
			[DataMember(EmitDefaultValue = false, IsRequired = false)]
			public string gtin;
			[DataMember(EmitDefaultValue = false, IsRequired = false)]
			public string cc_gtin;
			[DataMember(EmitDefaultValue = false, IsRequired = false)]
			public string img_cache;
			[DataMember(EmitDefaultValue = false, IsRequired = false)]
			public string img_cache_detail;
			[DataMember(EmitDefaultValue = false, IsRequired = false)]
			public string img_cache_list;
			[DataMember(EmitDefaultValue = false, IsRequired = false)]
			public string img_cache_info;
			[DataMember(EmitDefaultValue = false, IsRequired = false)]
			public string img_preview;
			[DataMember(EmitDefaultValue = false, IsRequired = false)]
			public string img_preview_zoom;
		}
	}
}
