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

		protected Dictionary<string, _ImportBase> _DicBase = new Dictionary<string, _ImportBase>();

		protected string _Libelle = "";

		protected DateTime _Date = DateTime.Now;

		protected string _No_Magasin = "%nil%";

		public override TImp TypeImport => TImp.Inventaire;

		public IInventaireBarres(IExtracteur IExtracteur, IParamsValues UserParams, OptionImp OptionImp, string No_Param_Referencier)
			: base(IExtracteur, UserParams, OptionImp, No_Param_Referencier)
		{
			if (!UserParams.Licence.HaveOption(IOLicenceOptions.Poste_Referencier_Inventaire))
			{
				throw new InvalidOperationException(LoadPack.Translate("L'importation d'inventaires est disponible sur option, si vous souhaitez utiliser ce module contactez votre revendeur."));
			}
		}

		protected override void Import(ProgressTraitment Source, int Cpt, string Ligne)
		{
			_ImportBase _ImportBase = new _ImportBase();
			InfoChamp value = _InfoImportation[ChampDImportation.Ean];
			if (value.Actif)
			{
				if (value.Champ != "")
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
			InfoChamp value2 = _InfoImportation[ChampDImportation.Qte];
			if (value2.Actif)
			{
				_ImportBase.Qte = value2.ChampInt;
			}
			else
			{
				_ImportBase.Qte = 1;
			}
			string Signature = "";
			DescriptionChamp description = _IExtracteur.InfoTables.ReturnObject("ref_magasin").Champs.ReturnObject("code_magasin");
			InfoChamp value3 = _InfoImportation[ChampDImportation.Magasin];
			if (value3.Actif)
			{
				if (_InfoImportation[OptionImportion.MagasinPolaris].TBool == TBool.False)
				{
					_ImportBase.No_Magasin = _CalculNo(Source, ALaBonneTaille(value3.Champ, description), _ErrNoMagasin, _RMagasin, ref _OpenMagasin, ref _ImportBase.Magasin, "ref_magasin", "code_magasin", LoadPack.Translate("Le code magasin ({0}) n'est pas défini"), ref Signature);
					if (_ImportBase.No_Magasin == "")
					{
						_IExtracteur.SendToReplicateur(Source, _Instructions);
						_Instructions.Clear();
						return;
					}
				}
				else
				{
					_ImportBase.No_Magasin = NoMagasin(Source, ALaBonneTaille(value3.Champ, description));
					if (_ImportBase.No_Magasin == "")
					{
						return;
					}
				}
			}
			else
			{
				_ImportBase.No_Magasin = _No_Magasin;
			}
			_ImportBase.Date = _Date;
			_ImportBase.Libelle = _Libelle;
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
			Source.Stats.ClearSteps();
			Source.Stats.AddStep(new ProgressStep(LoadPack.Translate("Importation d'inventaire par code barres"), LoadPack.Translate("Traitement du fichier"), Dependant: false));
			Source.Stats.Invalidate();
			IExtracteur.Message(LoadPack.Translate("Importation d'inventaire par code barres"));
			_DicBase.Clear();
		}

		protected override void Fin(ProgressTraitment Source)
		{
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
			bool flag = true;
			if (_InfoImportation[ChampDImportation.TagEnteteInv]?.Actif ?? false)
			{
				if (_InfoImportation[ChampDImportation.TagEnteteInv].Champ == _InfoImportation[OptionImportion.TagEnteteInv].String.ToLower())
				{
					flag = false;
					InfoChamp infoChamp = _InfoImportation[ChampDImportation.DateInv];
					if (infoChamp.Actif)
					{
						_Date = DeFormatDate(infoChamp.Champ, OptionImportion.TypeDate);
					}
					InfoChamp value = _InfoImportation[ChampDImportation.Magasin];
					if (value.Actif)
					{
						DescriptionChamp description = _IExtracteur.InfoTables.ReturnObject("ref_magasin").Champs.ReturnObject("code_magasin");
						if (_InfoImportation[OptionImportion.MagasinPolaris].TBool == TBool.False)
						{
							string Signature = "";
							_No_Magasin = _CalculNo(Source, ALaBonneTaille(value.Champ, description), _ErrNoMagasin, _RMagasin, ref _OpenMagasin, ref value.Champ, "ref_magasin", "code_magasin", LoadPack.Translate("Le code magasin ({0}) n'est pas défini"), ref Signature);
						}
						else
						{
							_No_Magasin = NoMagasin(Source, ALaBonneTaille(value.Champ, description));
						}
					}
				}
			}
			else
			{
				InfoChamp infoChamp2 = _InfoImportation[ChampDImportation.DateInv];
				if (infoChamp2.Actif)
				{
					_Date = DeFormatDate(infoChamp2.Champ, OptionImportion.TypeDate);
				}
				InfoChamp value2 = _InfoImportation[ChampDImportation.Magasin];
				if (value2.Actif)
				{
					DescriptionChamp description2 = _IExtracteur.InfoTables.ReturnObject("ref_magasin").Champs.ReturnObject("code_magasin");
					if (_InfoImportation[OptionImportion.MagasinPolaris].TBool == TBool.False)
					{
						string Signature2 = "";
						_No_Magasin = _CalculNo(Source, ALaBonneTaille(value2.Champ, description2), _ErrNoMagasin, _RMagasin, ref _OpenMagasin, ref value2.Champ, "ref_magasin", "code_magasin", LoadPack.Translate("Le code magasin ({0}) n'est pas défini"), ref Signature2);
					}
					else
					{
						_No_Magasin = NoMagasin(Source, ALaBonneTaille(value2.Champ, description2));
					}
				}
			}
			if (_InfoImportation[ChampDImportation.TagLibelleInv]?.Actif ?? false)
			{
				if (_InfoImportation[ChampDImportation.TagLibelleInv].Champ == _InfoImportation[OptionImportion.TagLibelleInv].String.ToLower())
				{
					flag = false;
					InfoChamp infoChamp3 = _InfoImportation[ChampDImportation.LibelleInv];
					if (infoChamp3.Actif)
					{
						_Libelle = infoChamp3.Champ;
					}
				}
			}
			else
			{
				InfoChamp infoChamp4 = _InfoImportation[ChampDImportation.LibelleInv];
				if (infoChamp4.Actif)
				{
					_Libelle = infoChamp4.Champ;
				}
			}
			if (flag)
			{
				Import(Source, 0, Ligne);
			}
		}

		public override void Enregistrement(ProgressTraitment Source)
		{
			Source.Stats.ClearSteps();
			Source.Stats.AddStep(new ProgressStep(LoadPack.Translate("Importation d'inventaire par code barres"), LoadPack.Translate("Ecriture dans la base"), Dependant: true));
			Source.Stats.ChangeToStep(0, _DicBase.Count);
			Source.Stats.Invalidate();
			InfoTable infoTable = _IExtracteur.InfoTables.ReturnObject("entinvbar");
			InfoTable infoTable2 = _IExtracteur.InfoTables.ReturnObject("invcode");
			_ = infoTable.Champs.ReturnObject("libelle");
			DescriptionChamp description = infoTable2.Champs.ReturnObject("code");
			string Instruction_No = "";
			Instructions Instructions = new Instructions();
			string libelle = "";
			string no_Magasin = "";
			DateTime date = DateTime.MinValue;
			List<_ImportBase> list = new List<_ImportBase>();
			list.AddRange(_DicBase.Values);
			list.Sort(delegate(_ImportBase x, _ImportBase y)
			{
				int num = x.No_Magasin.CompareTo(y.No_Magasin);
				if (num == 0)
				{
					num = x.Date.CompareTo(y.Date);
					if (num == 0)
					{
						num = x.Libelle.CompareTo(y.Libelle);
					}
				}
				return num;
			});
			foreach (_ImportBase item in list)
			{
				item.Code_Barres = ALaBonneTaille(item.Code_Barres, description);
				if (libelle != item.Libelle || no_Magasin != item.No_Magasin || date != item.Date)
				{
					libelle = item.Libelle;
					no_Magasin = item.No_Magasin;
					date = item.Date;
					Instruction_No = "";
				}
				if (Instruction_No == "")
				{
					Instruction instruction = GestionBase.Add.EntInvBar(item.Libelle, "%nil%", item.No_Magasin, item.Date, item.Code_Barres, item.Qte);
					IExtracteur.Message(LoadPack.StringFormat("Création de : {0}", item.Libelle));
					Instruction_No = _IExtracteur.SendToReplicateur(Source, instruction).ReturnNo_Interne("entinvbar");
				}
				else
				{
					Instructions.Add(GestionBase.Add.InvCode(item.Code_Barres, item.Qte, Instruction_No));
					if (Instructions.Count > 20)
					{
						_IExtracteur.SendToReplicateur(Source, Instructions);
						Instructions.Clear();
					}
				}
				Source.Stats.CurrentNbMade++;
			}
			Instructions.Add(AddControlFile());
			if (Instructions.Count > 0)
			{
				_IExtracteur.SendToReplicateur(Source, Instructions);
			}
		}

		public override void Importer(string FileName, ProgressTraitment Source)
		{
			FileInfo fileInfo = new FileInfo(FileName);
			_Libelle = fileInfo.Name;
			base.Importer(FileName, Source);
		}
	}
}
