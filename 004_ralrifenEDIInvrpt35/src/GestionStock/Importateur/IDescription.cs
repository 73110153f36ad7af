/*
 * Replaces the web description of a model for one site, line by line. Import finds the model by
 * its code, narrowed to the chosen brand when _No_Marque parses as a number, and takes the lowest
 * no_modele when several match; an unknown code throws. It then queues a delete of the description
 * already stored for that model and site, followed by an insert of the new title and text.
 * Enregistrement sends all queued statements in one write step.
 */
using LoadResources;
using logger;
using mellaNia.Common;
using mellaNia.Utilitaire;
using RepCommon;
using RepGestionBase.Replication;
using TemplateObjet;
using TemplateObjet.ParamsControl;

namespace mellaNia.Importateur
{
    /// <summary>
    /// Importation des descriptions internet des modèles pour un site (descriptionweb) : code du modèle (Code_modele, de
    /// la marque choisie s'il y en a une), titre (LibModele) et texte (Memo) ; la description déjà donnée pour le site est
    /// remplacée
    /// </summary>
    public class IDescription : IMouvement
    {
        private readonly string _No_Marque;
        private readonly string _No_Site;
        /// <summary>
        /// Holds delete and insert pairs in line order.
        /// </summary>
        private readonly Instructions _Descriptions = new Instructions();

        public IDescription(IExtracteur IExtracteur, IParamsValues UserParams, OptionImp OptionImp, string No_Param_Referencier, string No_Marque, string No_Site)
            : base(IExtracteur, UserParams, OptionImp, No_Param_Referencier, "", false, "")
        {
            _No_Marque = No_Marque;
            _No_Site = No_Site;
        }

        public override TImp TypeImport { get { return TImp.Description; } }

        public override string TitreTraitement { get { return LoadPack.Translate("Importation des descriptions internet"); } }

        protected override void Import(ProgressTraitment Source, int Cpt, string Ligne)
        {
            string code = Obligatoire(ChampDImportation.Code_modele, "Code modèle");
            // _No_Marque enters the SQL only after Numero has parsed it; the code goes through
            // StringSQL.Litteral.
            string modele = _IExtracteur.DonneeMoiLeNoDe(Source, string.Format("SELECT no_modele FROM modele WHERE code_modele = {0}{1} ORDER BY no_modele LIMIT 1",
                StringSQL.Litteral(code), Numero(_No_Marque).HasValue ? " AND no_marque = " + _No_Marque : ""));
            if (modele == "")
                throw new UEG_Exception((int)enErrorCode.UEG_Exception, LoadPack.StringFormat("modèle \"{0}\" inconnu", code));
            // A site that does not parse leaves site null, and the delete then uses IS NULL,
            // because "= NULL" would match no row in SQL.
            long? site = Numero(_No_Site);
            _Descriptions.Add(new InstSQL(string.Format("DELETE FROM descriptionweb WHERE no_modele = {0} AND no_site_internet {1}", modele, site.HasValue ? "= " + site : "IS NULL")));
            // modele is the number text returned by the lookup above, checked as non-empty before
            // it is parsed.
            _Descriptions.Add(new InsInsertMagic("descriptionweb", new Field("no_modele", long.Parse(modele)), new Field("no_site_internet", site),
                new Field("libelle", _InfoImportation[ChampDImportation.LibModele].Champ), new Field("description", _InfoImportation[ChampDImportation.Memo].Champ)));
            // One message for each line, not a total.
            IExtracteur.Message(LoadPack.StringFormat("Description du modèle {0}", code));
        }

        public override void Enregistrement(ProgressTraitment Source)
        {
            EtapeEcriture(Source, 1);
            Envoyer(Source, _Descriptions);
        }
    }
}
