/*
 * Imports importer settings instead of data. The whole file is read as an XML OptionImp, and
 * Enregistrement stores its XML form in the donneexml column of the param_referencier row
 * identified by _No_Param_Referencier. Importer replaces the base line-by-line run, so Import is
 * left empty. The write happens from Fin in graphical mode, or right after Fin in other modes.
 */
using Common;
using LoadResources;
using logger;
using mellaNia.Common;
using mellaNia.Utilitaire;
using RepGestionBase.Replication;
using System;
using System.IO;
using TemplateObjet;
using TemplateObjet.ParamsControl;

namespace mellaNia.Importateur
{
	public class IReferencier : Extracteur
	{
		private string _TitreTraitement = LoadPack.Translate("Importation du référencier");

		private string _ActionTraitement = LoadPack.Translate("Traitement du référencier");

		public IReferencier(IExtracteur IExtracteur, IParamsValues UserParams, OptionImp OptionImp, string No_Param_Referencier)
			: base(IExtracteur, UserParams, OptionImp, No_Param_Referencier)
		{
		}

		public override void Importer(string FileName, ProgressTraitment Source)
		{
			// Locking the instance serialises concurrent Importer calls, since the error count,
			// file name and loaded options are shared instance fields.
			lock (this)
			{
				_CptError = 0;
				_ToBeContinue = true;
				_FileName = FileName;
				LogSwitch logSwitch = null;
				try
				{
					// A log is opened only in graphical mode or when none is active. The finally
					// block closes it.
					if (_IExtracteur.Graphique || !IExtracteur.IsLog())
					{
						logSwitch = Source.UseLog("Importation");
						Source.Logs.Info(LoadPack.StringFormat("Importation : {0}", EnumDescription.ReturnDescription(TypeImport)));
						_IExtracteur.SetLog(Source.Logs);
					}
					Init(Source);
					// Outside graphical mode, a file that ControleDuFichier reports as already
					// processed is skipped with a message, and nothing is loaded.
					if (!_IExtracteur.Graphique && ControleDuFichier(Source, FileName))
					{
						MessageErr(LoadPack.StringFormat("Le fichier \"{0}\" a déjà été traité. Il est donc ignoré", new FileInfo(FileName).Name.ToUpper()));
					}
					else
					{
						if (!_IExtracteur.Graphique)
						{
							_IExtracteur.Message(LoadPack.StringFormat("Traitement du fichier \"{0}\"", new FileInfo(FileName).Name.ToUpper()));
						}
						try
						{
							_OptionImp = SerializableXml<OptionImp>.LoadFromXmlFileWithError(FileName);
							// A file that does not parse as OptionImp leaves _OptionImp null and
							// counts an error. The null check in Enregistrement then prevents any
							// write.
							if (_OptionImp == null)
							{
								IExtracteur.Message(LoadPack.Translate("Le fichier n'est pas au bon format Xml"));
								_CptError++;
							}
							Fin(Source);
							// Fin has already written in graphical mode. In other modes the write
							// happens here, and only if _ToBeContinue is still true.
							if (!_IExtracteur.Graphique)
							{
								if (_ToBeContinue)
								{
									Enregistrement(Source);
								}
								else
								{
									IExtracteur.Message(LoadPack.Translate("Il y a eu des erreurs rien ne sera importer"));
								}
							}
							IExtracteur.Message(LoadPack.Translate("Traitement terminé"));
							return;
						}
						catch (Exception ex)
						{
							WriteException(ex);
							// Exceptions are logged and returned through ContextReturnData instead
							// of being rethrown. The finally block still closes the log.
							Source.ContextReturnData = ex;
							return;
						}
					}
				}
				finally
				{
					if (logSwitch != null)
					{
						Source.Logs.Info(LoadPack.Translate("Fin du traitement"));
						logSwitch.Dispose();
					}
				}
			}
		}

		protected override void Init(ProgressTraitment Source)
		{
			Source.Stats.ClearSteps();
			Source.Stats.AddStep(new ProgressStep(_TitreTraitement, LoadPack.Translate("Traitement du fichier"), Dependant: false));
			Source.Stats.Invalidate();
			IExtracteur.Message(_ActionTraitement);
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

		public override void Enregistrement(ProgressTraitment Source)
		{
			Source.Stats.ClearSteps();
			Source.Stats.AddStep(new ProgressStep(_TitreTraitement, LoadPack.Translate("Ecriture dans la base"), Dependant: true));
			Source.Stats.ChangeToStep(0, 1);
			Source.Stats.Invalidate();
			if (_OptionImp != null)
			{
				InstructionUpdate item = new InstructionUpdate("param_referencier", new Field[1]
				{
					new Field("donneexml", _OptionImp.ToXml())
				}, _No_Param_Referencier);
				_IExtracteur.SendToReplicateur(Source, item);
			}
		}

		public override TImp TypeImport => TImp.Referencier;

		/// <summary>
		/// Left empty because the overridden Importer reads the file as a whole and never passes
		/// lines here.
		/// </summary>
		protected override void Import(ProgressTraitment Source, int Cpt, string Ligne)
		{
		}
	}
}
