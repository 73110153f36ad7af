/*
 * Loads, checks and writes one import profile row of param_referencier, made of a label, an
 * optional supplier number and an XML payload. LoadReferencier reads the row on its own connection
 * and throws when no row matched. CheckData reports each problem to the Erreur callback as a
 * numbered error before a save. Sauvegarde inserts or updates depending on whether the number is
 * set, then keeps the number the database returns.
 */
using System;
using System.Data.Common;
using LienSGBDM;
using RepGestionBase;
using RepMetier;
using TemplateObjet;

namespace ralrifen_GestionStock.Metier.Import
{
    /// <summary>
    /// Référencier : profil d'importation d'un fournisseur (table param_referencier, donneexml : XML de mellaNia.Common.OptionImp)
    /// </summary>
    public class MetierReferencier : CMetier
    {
        /// <summary>
        /// Null until the row is loaded or first saved; Sauvegarde relies on null to choose INSERT
        /// rather than UPDATE.
        /// </summary>
        public long? NoParamReferencier;
        public string Libelle = "";
        public long? NoFournisseur;
        public string DonneeXml = "";

        /// <summary>Le référencier enregistré sous ce numéro</summary>
        public static MetierReferencier LoadReferencier(ContexteFrontEnd Contexte, long NoParamReferencier)
        {
            MetierReferencier r = new MetierReferencier();
            using (DbConnection c = SGBDM.ListeConnexions.GetConnection(null))
                new ContexteMetier(c, new ProgressTraitment()).SqlForEach("SELECT libelle, no_fournisseur, donneexml FROM param_referencier WHERE no_param_referencier = {0}", l =>
                {
                    // The number is set only inside the row callback. If the query returns no row
                    // it stays null and the check after the query throws.
                    r.NoParamReferencier = NoParamReferencier;
                    r.Libelle = l.GetString(0);
                    // no_fournisseur may be NULL in the table, and it is then read as no supplier.
                    r.NoFournisseur = l.IsDBNull(1) ? (long?)null : l.GetInt64(1);
                    r.DonneeXml = l.GetString(2);
                }, NoParamReferencier);
            if (r.NoParamReferencier == null)
                throw new InvalidOperationException("Référencier " + NoParamReferencier + " introuvable");
            return r;
        }

        /// <summary>
        /// Contrôle avant l'enregistrement : fournisseur existant (erreur 1), libellé non vide (erreur 3) ; Erreur reçoit
        /// chaque erreur ; vrai si aucune
        /// </summary>
        public bool CheckData(ContexteFrontEnd Contexte, EventHandler<CheckDataEventArgs> Erreur)
        {
            bool ok = true;
            // A null supplier counts as missing without any query. Otherwise the supplier must
            // exist in fournisseur, which is counted on a separate connection.
            bool fournisseur = NoFournisseur != null;
            if (fournisseur)
                using (DbConnection c = SGBDM.ListeConnexions.GetConnection(null))
                    fournisseur = new ContexteMetier(c, new ProgressTraitment()).SqlGet<long>("SELECT count(*) FROM fournisseur WHERE no_fournisseur = {0}", NoFournisseur) > 0;
            // Both checks run even when the first one fails, so the callback can be called twice
            // (code 1, then code 3) and the caller sees every error.
            if (!fournisseur)
            {
                ok = false;
                Erreur?.Invoke(this, new CheckDataEventArgs(1));
            }
            if (string.IsNullOrWhiteSpace(Libelle))
            {
                ok = false;
                Erreur?.Invoke(this, new CheckDataEventArgs(3));
            }
            return ok;
        }

        /// <summary>Enregistre le référencier (création s'il n'a pas encore de numéro)</summary>
        public override void Sauvegarde(ProgressTraitment Traitement)
        {
            // RETURNING gives the new number after an INSERT and the same number after an UPDATE.
            // The fourth argument is used only by the UPDATE text ({3}). After a first save, a
            // second call updates the row instead of inserting it again.
            using (DbConnection c = SGBDM.ListeConnexions.GetConnection(Traitement))
                NoParamReferencier = new ContexteMetier(c, Traitement).SqlGet<long>(NoParamReferencier == null
                    ? "INSERT INTO param_referencier (libelle, no_fournisseur, donneexml) VALUES ({0}, {1}, {2}) RETURNING no_param_referencier"
                    : "UPDATE param_referencier SET libelle = {0}, no_fournisseur = {1}, donneexml = {2} WHERE no_param_referencier = {3} RETURNING no_param_referencier",
                    Libelle, NoFournisseur, DonneeXml, NoParamReferencier);
        }
    }
}
