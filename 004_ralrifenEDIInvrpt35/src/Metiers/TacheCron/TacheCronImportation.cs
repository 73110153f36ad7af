/*
 * Runs an automatic import task: it reads the référencier options from the database, builds one
 * ParamsExtracteur from the task configuration, then, for each checked import type, lists the
 * matching files at the source, downloads and imports each one, and can archive it and delete it
 * at the source. Executer wraps any such work in a log section and turns exceptions, errors and
 * warnings into the task result; the photo task uses it too.
 */
using System;
using System.Collections.Generic;
using System.IO;
using mellaNia.Common;
using mellaNia.Importateur;
using mellaNia.Utilitaire;
using RepGestionBase;
using ralrifen_Systeme.Utilitaire;
using TemplateObjet;

namespace mellaNia.TacheCron
{
    /// <summary>
    /// Importation automatique : les fichiers de chaque type coché (masque TypeFile du type, sinon NameFiles) sont pris à
    /// URL, importés par l'importateur de leur type (le même que celui de la fenêtre d'importation) avec les paramètres
    /// de la tâche, puis archivés dans CheminArchive et/ou supprimés à la source. Le journal est le résultat de la tâche.
    /// </summary>
    public class TacheCronImportation : CronTacheWithArgs<CronArgsImportation>
    {
        protected override void Run(ContexteReplicateur ctx, CronTacheRunOutArgs OutArgs)
        {
            // _Importer only does the work; logging and the result are handled by Executer.
            Executer(ctx, OutArgs, "Importation", _Importer);
        }

        /// <summary>
        /// Exécute le travail d'une tâche d'importation dans la section Titre du journal ; une erreur ou un
        /// avertissement du journal met le résultat en erreur, le journal est son message
        /// </summary>
        internal static void Executer(ContexteReplicateur ctx, CronTacheRunOutArgs OutArgs, string Titre, Action<ContexteReplicateur> Travail)
        {
            using (ctx.UseLog(Titre, true, true, true, false))
            {
                // Catching here means a failed run still sets IsError and adds the log link to the
                // message.
                try
                {
                    Travail(ctx);
                }
                catch (Exception e)
                {
                    ctx.Logs.Error(e);
                }
                // A warning on its own, with no error, also marks the run as failed.
                OutArgs.IsError = ctx.Logs.HasErrors || ctx.Logs.HasWarning;
                ctx.Logs.Info("Fin du traitement");
                // Appends to the message rather than replacing it.
                OutArgs.Message += TemplateObjet.API.SUlogInfo.GetLien(ctx.Logs);
            }
        }

        private void _Importer(ContexteReplicateur ctx)
        {
            // Casting to text lets the référencier number be compared as it is stored in the
            // configuration.
            string xml = ctx.SqlGet<string>("SELECT donneexml FROM param_referencier WHERE no_param_referencier::text = {0}", _Configuration.No_Param_Referencier);
            OptionImp option = string.IsNullOrEmpty(xml) ? null : SerializableXml<OptionImp>.LoadFromXML(xml);
            // An empty or unreadable XML stops the run before any file is listed or downloaded.
            if (option == null)
            {
                ctx.Logs.Error("Référencier {0} introuvable", _Configuration.No_Param_Referencier);
                return;
            }
            IEReplicateur ie = new IEReplicateur(ctx.ProgressTraitment, ctx.SqlConnection, ctx.RepEnvironment, "");
            ie.SetLog(ctx.Logs);
            CronArgsImportation c = _Configuration;
            // Orders and clients use the first listed store, falling back to No_Magasin. For
            // example, ListMagasin ["12","15"] gives "12".
            string magasin = c.ListMagasin.Count > 0 ? c.ListMagasin[0] : c.No_Magasin;
            // sans marque, saison ni collection choisies : la ligne « aucun » de leur table
            string aucun = ralrifen_GestionStock.Metier.MetierModele.Aucun.ToString();
            // The collection is always « aucun », and an empty marque or saison also becomes «
            // aucun ».
            ParamsExtracteur p = new ParamsExtracteur
            {
                No_Param_Referencier = c.No_Param_Referencier, No_Collection = aucun,
                No_Marque = c.No_Marque != "" ? c.No_Marque : aucun, No_Saison = c.No_Saison != "" ? c.No_Saison : aucun,
                ForcerMonnaies = c.ForcerMonnaies, No_Monnaies = c.No_Monnaies,
                ListMagasinModele = c.ListMagasin, TempListe = c.TempListe,
                No_MagasinCde = magasin, Coef_PaCde = c.Coef_Pa, TypeCde = c.TypeCde,
                No_MagasinRec = c.No_Magasin, Coef_PaRec = c.Coef_Pa, No_MagasinRecCde = c.No_Magasin, Coef_PaRecCde = c.Coef_Pa,
                ListMagasinPrix = c.ListMagasin, No_Sous_Famille = c.No_Sous_Famille, No_Vendeur = c.No_Vendeur, SansModifStock = c.SansModifStock,
                No_MagasinE = c.No_MagasinE, No_MagasinR = c.No_MagasinR, Coef_PaTra = c.Coef_Pa, TypeUniversalMvt = c.TypeUniversalMvt,
                No_Site = c.No_Site, ListMagasinSolde = c.ListMagasin, Promo = c.Promo, TypeMagasin = c.TypeMagasin, TypeInternet = c.TypeInternet,
                No_MagasinClient = magasin
            };
            // Each task number gets its own download folder.
            string local = Path.Combine(ctx.TmpExePath, "importation-" + NoTache);
            // The using block closes the FTP client, even when an import throws.
            using (SourceFichiers source = new SourceFichiers(c.URL, ctx.ProgressTraitment))
            {
                foreach (CronArgsImportation.ImportFile type in c.TypeFileImport)
                {
                    // A type is kept only if all its flag bits are set in TypeImportations. For
                    // example, with A|B set, type A gives (A|B)&A == A, so it is kept.
                    if (type.TImp == TImp.Aucune || (c.TypeImportations & type.TImp) != type.TImp)
                        continue;
                    // The type's own mask wins over NameFiles, and an empty mask means "*".
                    foreach (string nom in source.Liste(type.TypeFile != "" ? type.TypeFile : c.NameFiles))
                    {
                        // A new extracteur is created for each file.
                        Extracteur extracteur = p.Creer(type.TImp, ie, Parametre.CurrentUser.Params, option);
                        if (extracteur == null)
                        {
                            ctx.Logs.Error("Aucun importateur pour le type {0} (ou option de la licence absente)", type.TImp);
                            // Leaves only this type's files; later types are still processed.
                            break;
                        }
                        // An already imported file is neither downloaded nor deleted at the
                        // source.
                        if (c.NonReTelechargement && extracteur.ControleDuFichier(ctx.ProgressTraitment, nom))
                        {
                            ctx.Logs.Info("Le fichier \"{0}\" a déjà été importé, il n'est pas retéléchargé", nom);
                            continue;
                        }
                        string fichier = source.Telecharger(nom, local);
                        // If this throws, the remaining files and types are abandoned and the
                        // downloaded copy stays in the local folder.
                        extracteur.Importer(fichier, ctx.ProgressTraitment);
                        if (c.Archive)
                        {
                            Directory.CreateDirectory(c.CheminArchive);
                            // An archived file with the same name is overwritten.
                            File.Copy(fichier, Path.Combine(c.CheminArchive, nom), true);
                        }
                        File.Delete(fichier);
                        // Deletion at the source happens only after a successful import and
                        // archive.
                        if (c.DeleteServeur)
                            source.Supprimer(nom);
                    }
                }
            }
        }
    }
}
