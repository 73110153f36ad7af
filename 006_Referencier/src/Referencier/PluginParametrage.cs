/*
 * Registers the Referencier module with the plugin host by supplying a priority, a name and the
 * entries the host exposes. GetEntries returns three scheduled import and export tasks, and a set
 * of form entries under the Paramétrage > Référenciers menu path. Eight of those form entries, the
 * numbered category and level mappings, carry a ReloadTitle callback. Each callback builds its
 * label from the current user's local behaviour settings instead of a fixed string, so the mapping
 * screens take the names configured for those categories and levels.
 */
using IOLicence;
using LoadResources;
using Parametre;
using PlugIns;
using System.Windows.Forms;
using TemplateObjet.FormObjets;
using TemplateObjet.ParamsControl;

namespace Referencier
{
    public class PluginParametrage : Plugin
    {
        /// <summary>
        /// Forwards unchanged to the base implementation, so this plugin adds no parameters of its
        /// own beyond what Plugin already registers.
        /// </summary>
        public override void SetParamsList(ParamsSet Params)
        {
            base.SetParamsList(Params);
        }

        protected override int GetPriority()
        {
            return 10000;
        }

        /// <summary>
        /// Retourne le titre
        /// </summary>
        protected override string GetName()
        {
            return "Referencier";
        }

        /// <summary>
        /// Entrées du module : les tâches automatisées d'exportation EDI, d'importation et des photos par dossier, la liste des référenciers, le paramétrage des fichiers EDI, la fenêtre d'importation et les écrans de mappage
        /// des codes des fournisseurs (titres des catégories et des niveaux repris du comportement local)
        /// </summary>
        protected override PluginEntry[] GetEntries()
        {
            // Common menu prefix "&Paramétrage|&Référenciers|" built from translated pieces. The
            // trailing pipe lets each entry append its own leaf label: menu + "&Importations"
            // gives a three-level path. The & before a letter marks that letter as the menu access
            // key.
            string menu = LoadPack.Translate("&Paramétrage") + "|" + LoadPack.Translate("&Référenciers") + "|";
            // A single-element array holding one combined rights value, built with bitwise OR. All
            // thirteen mapping entries below share it: four categories, four levels, collections,
            // stores, brands, seasons and sub-families.
            CSTRights[] mappage = new CSTRights[] { CSTRights.Create | CSTRights._Read | CSTRights.Modify | CSTRights.Delete | CSTRights.View | CSTRights.User3 | CSTRights.System };
            // The cron argument types are given as "Namespace.Type, Assembly" strings, the form
            // Type.GetType resolves, so renaming those argument classes or the assembly means
            // editing these strings too. The cron tasks require Auto_OnlySuper and the EDI
            // settings screen requires System. The thirteen mapping forms share the key
            // "ParamCategorie", and the eight numbered mapping labels are not passed through
            // Translate.
            return new PluginEntry[] {
                new PluginCronTache(LoadPack.Translate("Exportation EDI"), typeof(mellaNia.TacheCron.TacheCronExportEDI), "Referencier.Utilitaires.ArgsExportEDI, Referencier", LoadPack.Translate("Import - Export"), new CSTRights[] { CSTRights.Auto_OnlySuper }),
                new PluginCronTache(LoadPack.Translate("Importation automatique"), typeof(mellaNia.TacheCron.TacheCronImportation), "Referencier.Utilitaires.ArgsImportations, Referencier", LoadPack.Translate("Import - Export"), new CSTRights[] { CSTRights.Auto_OnlySuper }),
                new PluginCronTache(LoadPack.Translate("Photos par dossier"), typeof(mellaNia.TacheCron.TacheCronPhotoParDossier), "Referencier.Utilitaires.ArgsPhotoParDossier, Referencier", LoadPack.Translate("Import - Export"), new CSTRights[] { CSTRights.Auto_OnlySuper }),
                new VFormPluginEntry("Referencier", menu + LoadPack.Translate("&Référenciers"), "", typeof(Parametrages.ListeReferencier), new CSTRights[] { (CSTRights)222 }),
                new VFormPluginEntry("Importation", menu + LoadPack.Translate("&Importations"), "", typeof(Importateur.InterfaceImportation), new CSTRights[] { (CSTRights)222 }),
                new VFormPluginEntry("ParamCategorie", menu + "Mappage catégorie 1", "", typeof(TableRef.RefCategorie1), mappage) { ReloadTitle = ReloadTitleCat1 },
                new VFormPluginEntry("ParamCategorie", menu + "Mappage catégorie 2", "", typeof(TableRef.RefCategorie2), mappage) { ReloadTitle = ReloadTitleCat2 },
                new VFormPluginEntry("ParamCategorie", menu + "Mappage catégorie 3", "", typeof(TableRef.RefCategorie3), mappage) { ReloadTitle = ReloadTitleCat3 },
                new VFormPluginEntry("ParamCategorie", menu + "Mappage catégorie 4", "", typeof(TableRef.RefCategorie4), mappage) { ReloadTitle = ReloadTitleCat4 },
                new VFormPluginEntry("ParamCategorie", menu + "Mappage niveau 1", "", typeof(TableRef.RefNiveau1), mappage) { ReloadTitle = ReloadTitleNiv1 },
                new VFormPluginEntry("ParamCategorie", menu + "Mappage niveau 2", "", typeof(TableRef.RefNiveau2), mappage) { ReloadTitle = ReloadTitleNiv2 },
                new VFormPluginEntry("ParamCategorie", menu + "Mappage niveau 3", "", typeof(TableRef.RefNiveau3), mappage) { ReloadTitle = ReloadTitleNiv3 },
                new VFormPluginEntry("ParamCategorie", menu + "Mappage niveau 4", "", typeof(TableRef.RefNiveau4), mappage) { ReloadTitle = ReloadTitleNiv4 },
                new VFormPluginEntry("ParamCategorie", menu + LoadPack.Translate("Mappage des &collections"), "", typeof(TableRef.RefCollection), mappage),
                new VFormPluginEntry("ParamCategorie", menu + LoadPack.Translate("Mappage des ma&gasins"), "", typeof(TableRef.RefMagasin), mappage),
                new VFormPluginEntry("ParamCategorie", menu + LoadPack.Translate("Mappage des mar&ques"), "", typeof(TableRef.RefMarque), mappage),
                new VFormPluginEntry("ParamCategorie", menu + LoadPack.Translate("Mappage des &saisons"), "", typeof(TableRef.RefSaison), mappage),
                new VFormPluginEntry("ParamCategorie", menu + LoadPack.Translate("Mappage des sous-&familles"), "", typeof(TableRef.RefRFS), mappage),
                new VFormPluginEntry("", menu + LoadPack.Translate("Paramétrage &EDI"), "", typeof(EDI.ParametrageEDI), new CSTRights[] { CSTRights.System })
            };
        }

        /// <summary>
        /// Level title callback: Source is ignored and the title is returned through the out
        /// parameter. The access-key marker moves one letter further in each of the four level
        /// callbacks (&amp;M, M&amp;a, Ma&amp;p, Mappa&amp;g), so the four level entries get
        /// different access keys. For example, a Niveau1 setting of "Rayon" would give the title
        /// "&amp;Mappage Rayon".
        /// </summary>
        private void ReloadTitleNiv1(PluginEntry Source, out string Title)
        {
            Title = LoadPack.StringFormat("&Mappage {0}", CurrentUser.Params.LocalComportement.Niveau1);
        }
        private void ReloadTitleNiv2(PluginEntry Source, out string Title)
        {
            Title = LoadPack.StringFormat("M&appage {0}", CurrentUser.Params.LocalComportement.Niveau2);
        }
        private void ReloadTitleNiv3(PluginEntry Source, out string Title)
        {
            Title = LoadPack.StringFormat("Ma&ppage {0}", CurrentUser.Params.LocalComportement.Niveau3);
        }
        private void ReloadTitleNiv4(PluginEntry Source, out string Title)
        {
            Title = LoadPack.StringFormat("Mappa&ge {0}", CurrentUser.Params.LocalComportement.Niveau4);
        }

        /// <summary>
        /// Category callbacks follow the same pattern and the same access-key positions as the
        /// level ones, reading Categorie1 to Categorie4 instead.
        /// </summary>
        private void ReloadTitleCat1(PluginEntry Source, out string Title)
        {
            Title = LoadPack.StringFormat("&Mappage {0}", CurrentUser.Params.LocalComportement.Categorie1);
        }
        private void ReloadTitleCat2(PluginEntry Source, out string Title)
        {
            Title = LoadPack.StringFormat("M&appage {0}", CurrentUser.Params.LocalComportement.Categorie2);
        }
        private void ReloadTitleCat3(PluginEntry Source, out string Title)
        {
            Title = LoadPack.StringFormat("Ma&ppage {0}", CurrentUser.Params.LocalComportement.Categorie3);
        }
        private void ReloadTitleCat4(PluginEntry Source, out string Title)
        {
            Title = LoadPack.StringFormat("Mappa&ge {0}", CurrentUser.Params.LocalComportement.Categorie4);
        }
    }
}
