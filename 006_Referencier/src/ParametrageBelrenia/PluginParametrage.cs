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
        /// Entrées du module : la tâche automatisée d'exportation EDI, le paramétrage des fichiers EDI
        /// </summary>
        protected override PluginEntry[] GetEntries()
        {
            return new PluginEntry[] {
                new PluginCronTache(LoadPack.Translate("Exportation EDI"), typeof(mellaNia.TacheCron.TacheCronExportEDI), "Referencier.Utilitaires.ArgsExportEDI, Referencier", LoadPack.Translate("Import - Export"), new CSTRights[] { CSTRights.Auto_OnlySuper }),
                new VFormPluginEntry("", LoadPack.Translate("&Paramétrage") + "|" + LoadPack.Translate("&Référenciers") + "|" + LoadPack.Translate("Paramétrage &EDI"), "", typeof(EDI.ParametrageEDI), new CSTRights[] { CSTRights.System })
            };
        }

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
