/*
 * Queues one reservation insert for each imported line and sends them all at the end. Import
 * resolves the item for the store in the line's Magasin field, passing an empty default store, and
 * takes the quantity and the client name. The date is DateActive, or today when it is missing.
 * Enregistrement reports the count and sends the batch.
 */
using System;
using LoadResources;
using mellaNia.Common;
using mellaNia.Utilitaire;
using RepGestionBase.Replication;
using TemplateObjet;
using TemplateObjet.ParamsControl;

namespace mellaNia.Importateur
{
    /// <summary>
    /// Importation des réservations (reservation) : magasin (Magasin), article, quantité, client (NomClient) et date
    /// (DateActive, le jour sinon)
    /// </summary>
    public class IReservation : IMouvement
    {
        private readonly Instructions _Reservations = new Instructions();

        public IReservation(IExtracteur IExtracteur, IParamsValues UserParams, OptionImp OptionImp, string No_Param_Referencier)
            : base(IExtracteur, UserParams, OptionImp, No_Param_Referencier, "", false, "")
        {
        }

        public override TImp TypeImport { get { return TImp.Reservation; } }

        public override string TitreTraitement { get { return LoadPack.Translate("Importation des réservations"); } }

        protected override void Import(ProgressTraitment Source, int Cpt, string Ligne)
        {
            long article = Article(Magasin(Source, ChampDImportation.Magasin, ""));
            // The date falls back to today, and .Date keeps only the day.
            _Reservations.Add(new InsInsertMagic("reservation", new Field("no_article", article), new Field("qte", Quantite()),
                new Field("nomclient", _InfoImportation[ChampDImportation.NomClient].Champ), new Field("date_reservation", DateChamp(ChampDImportation.DateActive, DateTime.Today).Value.Date)));
        }

        public override void Enregistrement(ProgressTraitment Source)
        {
            // The whole batch counts as one write step.
            EtapeEcriture(Source, 1);
            IExtracteur.Message(LoadPack.StringFormat("{0} réservations", _Reservations.Count));
            Envoyer(Source, _Reservations);
        }
    }
}
