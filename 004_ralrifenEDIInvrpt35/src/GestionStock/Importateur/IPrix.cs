/*
 * Records a price change per store and date for each imported line, and sets the current price
 * right away when the date is not in the future. Import takes the stores from the file's Magasin
 * field when it is active, or else from the list given to the constructor; with no store at all,
 * it throws. For each store it resolves the item, queues a changementprix insert and, for a date
 * up to today, an update of article.pva. Enregistrement reports the count and sends the batch.
 */
using System;
using System.Collections.Generic;
using LoadResources;
using logger;
using mellaNia.Common;
using mellaNia.Utilitaire;
using RepGestionBase.Replication;
using TemplateObjet;
using TemplateObjet.ParamsControl;

namespace mellaNia.Importateur
{
    /// <summary>
    /// Importation des changements de prix de vente (changementprix) : pour chaque magasin (champ Magasin du fichier ou
    /// magasins choisis), le prix (PV) de l'article à partir de la date (DateActive du fichier ou date choisie) ; le prix
    /// des articles (article.pva) change tout de suite pour une date passée ou du jour
    /// </summary>
    public class IPrix : IMouvement
    {
        private readonly List<string> _Magasins;
        private readonly DateTime _Date;
        private readonly Instructions _Prix = new Instructions();
        /// <summary>
        /// Counts store and line pairs, not lines: a line applied to three stores adds 3.
        /// </summary>
        private int _Nombre;

        public IPrix(IExtracteur IExtracteur, IParamsValues UserParams, OptionImp OptionImp, string No_Param_Referencier, string No_Collection, string No_Marque,
            List<string> Magasins, DateTime Date, bool ForcerMonnaies, string No_Monnaies)
            : base(IExtracteur, UserParams, OptionImp, No_Param_Referencier, No_Collection, ForcerMonnaies, No_Monnaies)
        {
            // A null list becomes empty, so without an active Magasin field the store check below
            // throws.
            _Magasins = Magasins ?? new List<string>();
            _Date = Date;
        }

        public override TImp TypeImport { get { return TImp.Prix; } }

        public override string TitreTraitement { get { return LoadPack.Translate("Importation des tarifications"); } }

        protected override void Import(ProgressTraitment Source, int Cpt, string Ligne)
        {
            List<long> magasins = new List<long>();
            if (_InfoImportation[ChampDImportation.Magasin].Actif)
                magasins.Add(Magasin(Source, ChampDImportation.Magasin, ""));
            else
                foreach (string m in _Magasins)
                    magasins.Add(Magasin(Source, ChampDImportation.Magasin, m));
            if (magasins.Count == 0)
                throw new UEG_Exception(Erreur.ChampObligatoire, LoadPack.Translate("Magasin"));
            // Falls back to the chosen date, and .Date drops the time: today at 15:00 becomes
            // today at 00:00, which is <= Today, so pva is updated too.
            DateTime date = DateChamp(ChampDImportation.DateActive, _Date).Value.Date;
            decimal pv = Numerique(ChampDImportation.PV, 0);
            // Return value unused; the price was already read above with 0 as its fallback.
            Obligatoire(ChampDImportation.PV, "PV");
            foreach (long magasin in magasins)
            {
                // The item is resolved per store, since Article takes the store number.
                long article = Article(magasin);
                _Prix.Add(new InsInsertMagic("changementprix", new Field("no_article", article), new Field("date_application", date), new Field("pv", pv)));
                if (date <= DateTime.Today)
                    _Prix.Add(new InstructionUpdate("article", new[] { new Field("pva", pv) }, article.ToString()));
                _Nombre++;
            }
        }

        public override void Enregistrement(ProgressTraitment Source)
        {
            EtapeEcriture(Source, 1);
            IExtracteur.Message(LoadPack.StringFormat("{0} changements de prix", _Nombre));
            Envoyer(Source, _Prix);
        }
    }
}
