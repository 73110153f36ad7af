/*
 * Registers the Splio plugin's four scheduled tasks. Each pairs a translated label with the task
 * class that runs it, a settings type name, the menu folder "Import - Export/Splio" and the
 * Auto_OnlySuper right. SetParamsList only defers to the base class.
 */
using PlugIns;
using TemplateObjet.ParamsControl;
using IOLicence;
using LoadResources;
using NetworkLayer.Utilitaires;

namespace lansaVex
{
    #region PlugInfos
    public class PlugInfos : Plugin
    {
        public override void SetParamsList(ParamsSet Params)
        {
            base.SetParamsList(Params);
        }

        protected override string GetName()
        {
            return "ralrifen-Splio";
        }
        
        /// <summary>
        /// Overrides the base to declare "Splio" as this plugin's specific need; PlugInfolibre does
        /// not override it.
        /// </summary>
        protected override string GetSpecificsNeed() { return "Splio"; }

        protected override PluginEntry[] GetEntries()
        {
            // Each settings name is a type name in "Type, Assembly" form pointing into the Splio
            // assembly, and each label passes through LoadPack.Translate before registration.
            return new PluginEntry[] {
                new PluginCronTache(LoadPack.Translate("Splio API 1.8"),typeof(TacheSplio),"Splio.ArgsSplio, Splio",LoadPack.Translate("Import - Export/Splio"),new CSTRights[] { CSTRights.Auto_OnlySuper }),
                new PluginCronTache(LoadPack.Translate("API Splio Marketing Automation V1.0"),typeof(TacheSplioAPI),"Splio.ArgsSplioAPI, Splio",LoadPack.Translate("Import - Export/Splio"),new CSTRights[] { CSTRights.Auto_OnlySuper }),
                new PluginCronTache(LoadPack.Translate("Splio CSV 2023"),typeof(TacheSplio2023),"Splio.ArgsSplio2023, Splio",LoadPack.Translate("Import - Export/Splio"),new CSTRights[] { CSTRights.Auto_OnlySuper }),
                new PluginCronTache(LoadPack.Translate("Magasin des 10 derniers achats"),typeof(Tache10Mag),"Splio.Args10Mag, Splio",LoadPack.Translate("Import - Export/Splio"),new CSTRights[] { CSTRights.Auto_OnlySuper })
        };
        }
        #endregion
    }
}
