/*
 * Imports a barcode inventory file. Each data line becomes a barcode, a quantity and a store
 * number, and lines that share barcode, store, date and label are merged by summing their
 * quantities in _DicBase. Header lines are recognised by a configured tag and set the date, store
 * and label that later lines inherit through _Date, _No_Magasin and _Libelle. Importer first sets
 * the label to the file name, then hands off to the base run. Enregistrement sorts the merged
 * lines, opens one inventory header per store, date and label group, and sends that group's
 * barcodes to the replicator in batches.
 */
using Common;
using IOLicence;
using LoadResources;
using logger;
using mellaNia.Common;
using mellaNia.Utilitaire;
using RepCommon;
using RepGestionBase.Replication;
using RepGestionSQL;
using System;
using System.Collections.Generic;
using System.IO;
using TemplateObjet;
using TemplateObjet.ParamsControl;

namespace mellaNia.Importateur
{
	public class IInventaireBarres : Extracteur
	{
		protected class _ImportBase
		{
			public string Code_Barres = "";

			public int Qte;

			public string No_Magasin = "%nil%";

			public DateTime Date = DateTime.MinValue;

			public string Libelle = "";

			public string Magasin = "";
		}

		/// <summary>
		/// Keyed by the signature built in Import. Init clears it so each run starts empty, and
		/// Enregistrement reads it to write the base.
		/// </summary>
		protected Dictionary<string, _ImportBase> _DicBase = new Dictionary<string, _ImportBase>();

		protected string _Libelle = "";

		/// <summary>
		/// Holds the construction time until a header line supplies an inventory date.
		/// </summary>
		protected DateTime _Date = DateTime.Now;

		protected string _No_Magasin = "%nil%";

		public override TImp TypeImport => TImp.Inventaire;

		public IInventaireBarres(IExtracteur IExtracteur, IParamsValues UserParams, OptionImp OptionImp, string No_Param_Referencier)
			: base(IExtracteur, UserParams, OptionImp, No_Param_Referencier)
		{
			// Without the inventory licence option the constructor throws, so no instance can
			// exist.
			if (!UserParams.Licence.HaveOption(IOLicenceOptions.Poste_Referencier_Inventaire))
			{
				throw new InvalidOperationException(LoadPack.Translate("L'importation d'inventaires est disponible sur option, si vous souhaitez utiliser ce module contactez votre revendeur."));
			}
		}

		protected override void Import(ProgressTraitment Source, int Cpt, string Ligne)
		{
			_ImportBase _ImportBase = new _ImportBase();
			// The barcode is mandatory: an inactive EAN field and an empty field name both raise
			// the same error for this line.
			InfoChamp champEan = _InfoImportation[ChampDImportation.Ean];
			if (champEan.Actif)
			{
				if (champEan.Champ != "")
				{
					_ImportBase.Code_Barres = GencodBis(Ligne);
				}
				else
				{
					throw new UEG_Exception(16777319, LoadPack.Translate("Code barres"));
				}
			}
			else
			{
				throw new UEG_Exception(16777319, LoadPack.Translate("Code barres"));
			}
			InfoChamp champQte = _InfoImportation[ChampDImportation.Qte];
			if (champQte.Actif)
			{
				_ImportBase.Qte = champQte.ChampInt;
			}
			else
			{
				// Without a quantity column each line counts as one unit, so repeated scans of a
				// barcode add up through the merge at the end of this method.
				_ImportBase.Qte = 1;
			}
			string Signature = "";
			DescriptionChamp description = _IExtracteur.InfoTables.ReturnObject("ref_magasin").Champs.ReturnObject("code_magasin");
			InfoChamp champMagasin = _InfoImportation[ChampDImportation.Magasin];
			if (champMagasin.Actif)
			{
				if (_InfoImportation[OptionImportion.MagasinPolaris].TBool == TBool.False)
				{
					_ImportBase.No_Magasin = _CalculNo(Source, ALaBonneTaille(champMagasin.Champ, description), _ErrNoMagasin, _RMagasin, ref _OpenMagasin, ref _ImportBase.Magasin, "ref_magasin", "code_magasin", LoadPack.Translate("Le code magasin ({0}) n'est pas défini"), ref Signature);
					// An empty number means the store code was not resolved. The instructions
					// queued in _Instructions are sent and cleared, and the line is dropped
					// without entering _DicBase.
					if (_ImportBase.No_Magasin == "")
					{
						_IExtracteur.SendToReplicateur(Source, _Instructions);
						_Instructions.Clear();
						return;
					}
				}
				else
				{
					_ImportBase.No_Magasin = NoMagasin(Source, ALaBonneTaille(champMagasin.Champ, description));
					if (_ImportBase.No_Magasin == "")
					{
						// This lookup also drops an unresolved line, but it sends nothing.
						return;
					}
				}
			}
			else
			{
				// With no store column, the line inherits the store set by the last header line.
				_ImportBase.No_Magasin = _No_Magasin;
			}
			_ImportBase.Date = _Date;
			_ImportBase.Libelle = _Libelle;
			// Example: barcode 3012, store 7, date ticks 100 and label inv.txt give
			// "3012-7-100-inv.txt". A later identical line with Qte 2 adds 2 to the stored entry
			// instead of adding a new one.
			Signature = _ImportBase.Code_Barres + "-" + _ImportBase.No_Magasin + "-" + _ImportBase.Date.Ticks + "-" + _ImportBase.Libelle;
			if (!_DicBase.ContainsKey(Signature))
			{
				_DicBase.Add(Signature, _ImportBase);
				return;
			}
			_DicBase[Signature].Qte += _ImportBase.Qte;
		}

		protected override void Init(ProgressTraitment Source)
		{
			// Clearing _DicBase here keeps entries from an earlier run on the same instance from
			// being written again.
			Source.Stats.ClearSteps();
			Source.Stats.AddStep(new ProgressStep(LoadPack.Translate("Importation d'inventaire par code barres"), LoadPack.Translate("Traitement du fichier"), Dependant: false));
			Source.Stats.Invalidate();
			IExtracteur.Message(LoadPack.Translate("Importation d'inventaire par code barres"));
			_DicBase.Clear();
		}

		protected override void Fin(ProgressTraitment Source)
		{
			// In graphical mode the data is written here. In other modes the caller decides. Any
			// counted error sets _ToBeContinue to false.
			if (CptError == 0)
			{
				if (_IExtracteur.Graphique)
				{
					Enregistrement(Source);
				}
			}
			else
			{
				_ToBeContinue = false;
			}
		}

		protected override void TraitmentEntete(ProgressTraitment Source, string Ligne)
		{
			// Becomes false when the line matches the header or label tag. Such a line carries
			// only header data and is not imported as an inventory line.
			bool importerLigne = true;
			// When the tag field is missing or inactive, every line is read both for header values
			// and as an inventory line.
			if (_InfoImportation[ChampDImportation.TagEnteteInv]?.Actif ?? false)
			{
				// The field value is compared with the lowercased configured tag. A tag configured
				// as "ENT" therefore matches only the field value "ent".
				if (_InfoImportation[ChampDImportation.TagEnteteInv].Champ == _InfoImportation[OptionImportion.TagEnteteInv].String.ToLower())
				{
					importerLigne = false;
					InfoChamp champDate = _InfoImportation[ChampDImportation.DateInv];
					if (champDate.Actif)
					{
						_Date = DeFormatDate(champDate.Champ, OptionImportion.TypeDate);
					}
					InfoChamp champMagasin = _InfoImportation[ChampDImportation.Magasin];
					if (champMagasin.Actif)
					{
						DescriptionChamp description = _IExtracteur.InfoTables.ReturnObject("ref_magasin").Champs.ReturnObject("code_magasin");
						if (_InfoImportation[OptionImportion.MagasinPolaris].TBool == TBool.False)
						{
							string Signature = "";
							// champMagasin.Champ is passed by ref, so _CalculNo may rewrite the
							// field's value. An unresolved code leaves _No_Magasin empty, and
							// later lines inherit that.
							_No_Magasin = _CalculNo(Source, ALaBonneTaille(champMagasin.Champ, description), _ErrNoMagasin, _RMagasin, ref _OpenMagasin, ref champMagasin.Champ, "ref_magasin", "code_magasin", LoadPack.Translate("Le code magasin ({0}) n'est pas défini"), ref Signature);
						}
						else
						{
							_No_Magasin = NoMagasin(Source, ALaBonneTaille(champMagasin.Champ, description));
						}
					}
				}
			}
			else
			{
				InfoChamp champDate = _InfoImportation[ChampDImportation.DateInv];
				if (champDate.Actif)
				{
					_Date = DeFormatDate(champDate.Champ, OptionImportion.TypeDate);
				}
				InfoChamp champMagasin = _InfoImportation[ChampDImportation.Magasin];
				if (champMagasin.Actif)
				{
					DescriptionChamp description = _IExtracteur.InfoTables.ReturnObject("ref_magasin").Champs.ReturnObject("code_magasin");
					if (_InfoImportation[OptionImportion.MagasinPolaris].TBool == TBool.False)
					{
						string Signature = "";
						_No_Magasin = _CalculNo(Source, ALaBonneTaille(champMagasin.Champ, description), _ErrNoMagasin, _RMagasin, ref _OpenMagasin, ref champMagasin.Champ, "ref_magasin", "code_magasin", LoadPack.Translate("Le code magasin ({0}) n'est pas défini"), ref Signature);
					}
					else
					{
						_No_Magasin = NoMagasin(Source, ALaBonneTaille(champMagasin.Champ, description));
					}
				}
			}
			if (_InfoImportation[ChampDImportation.TagLibelleInv]?.Actif ?? false)
			{
				if (_InfoImportation[ChampDImportation.TagLibelleInv].Champ == _InfoImportation[OptionImportion.TagLibelleInv].String.ToLower())
				{
					importerLigne = false;
					InfoChamp champLibelle = _InfoImportation[ChampDImportation.LibelleInv];
					if (champLibelle.Actif)
					{
						_Libelle = champLibelle.Champ;
					}
				}
			}
			else
			{
				InfoChamp champLibelle = _InfoImportation[ChampDImportation.LibelleInv];
				if (champLibelle.Actif)
				{
					_Libelle = champLibelle.Champ;
				}
			}
			if (importerLigne)
			{
				Import(Source, 0, Ligne);
			}
		}

		public override void Enregistrement(ProgressTraitment Source)
		{
			Source.Stats.ClearSteps();
			Source.Stats.AddStep(new ProgressStep(LoadPack.Translate("Importation d'inventaire par code barres"), LoadPack.Translate("Ecriture dans la base"), Dependant: true));
			// Progress counts merged entries, not file lines.
			Source.Stats.ChangeToStep(0, _DicBase.Count);
			Source.Stats.Invalidate();
			InfoTable tableEntete = _IExtracteur.InfoTables.ReturnObject("entinvbar");
			InfoTable tableCodes = _IExtracteur.InfoTables.ReturnObject("invcode");
			_ = tableEntete.Champs.ReturnObject("libelle");
			DescriptionChamp description = tableCodes.Champs.ReturnObject("code");
			string Instruction_No = "";
			Instructions Instructions = new Instructions();
			string libelle = "";
			string no_Magasin = "";
			DateTime date = DateTime.MinValue;
			List<_ImportBase> lignes = new List<_ImportBase>();
			lignes.AddRange(_DicBase.Values);
			// Sorting by store, then date, then label places each group's entries next to each
			// other. The change test below then opens one header per group. Example: entries for
			// stores 2, 1, 2 with equal date and label come out as 1, 2, 2.
			lignes.Sort(delegate(_ImportBase x, _ImportBase y)
			{
				int comparaison = x.No_Magasin.CompareTo(y.No_Magasin);
				if (comparaison == 0)
				{
					comparaison = x.Date.CompareTo(y.Date);
					if (comparaison == 0)
					{
						comparaison = x.Libelle.CompareTo(y.Libelle);
					}
				}
				return comparaison;
			});
			foreach (_ImportBase ligne in lignes)
			{
				// The barcode is fitted to the description of the invcode code column before it is
				// written.
				ligne.Code_Barres = ALaBonneTaille(ligne.Code_Barres, description);
				// A change of label, store or date clears Instruction_No, which forces a new
				// header for the next group.
				if (libelle != ligne.Libelle || no_Magasin != ligne.No_Magasin || date != ligne.Date)
				{
					libelle = ligne.Libelle;
					no_Magasin = ligne.No_Magasin;
					date = ligne.Date;
					Instruction_No = "";
				}
				if (Instruction_No == "")
				{
					// The first entry of a group goes into the header instruction itself. That
					// instruction is sent at once because its internal number is needed to link
					// the group's later entries.
					Instruction instruction = GestionBase.Add.EntInvBar(ligne.Libelle, "%nil%", ligne.No_Magasin, ligne.Date, ligne.Code_Barres, ligne.Qte);
					IExtracteur.Message(LoadPack.StringFormat("Création de : {0}", ligne.Libelle));
					Instruction_No = _IExtracteur.SendToReplicateur(Source, instruction).ReturnNo_Interne("entinvbar");
				}
				else
				{
					Instructions.Add(GestionBase.Add.InvCode(ligne.Code_Barres, ligne.Qte, Instruction_No));
					// A batch is flushed once it holds more than 20 instructions, that is at 21.
					if (Instructions.Count > 20)
					{
						_IExtracteur.SendToReplicateur(Source, Instructions);
						Instructions.Clear();
					}
				}
				Source.Stats.CurrentNbMade++;
			}
			// The control-file instruction is appended after every entry, so it travels in the
			// last batch.
			Instructions.Add(AddControlFile());
			if (Instructions.Count > 0)
			{
				_IExtracteur.SendToReplicateur(Source, Instructions);
			}
		}

		public override void Importer(string FileName, ProgressTraitment Source)
		{
			FileInfo fileInfo = new FileInfo(FileName);
			// Lines from a file with no label header get the file name as their label. Init does
			// not reset _Libelle.
			_Libelle = fileInfo.Name;
			base.Importer(FileName, Source);
		}
	}
}
