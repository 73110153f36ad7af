/*
 * Registers one scheduled task, run by TacheControle and labelled as a duplicate-customer check.
 * It is grouped under "Import - Export" and limited to the Auto_OnlySuper right; SetParamsList
 * only defers to the base class.
 */
using PlugIns;
using TemplateObjet.ParamsControl;
using LoadResources;

namespace lansaVex
{
    public class PlugInfolibre : Plugin
    {
        public override void SetParamsList(ParamsSet Params)
        {
            base.SetParamsList(Params);
        }

        protected override string GetName()
        {
            return "ralrifen-Splio2";
        }

        protected override PluginEntry[] GetEntries()
        {
            // The third argument is a type name in "Type, Assembly" form.
            return new PluginEntry[] {
                new PluginCronTache(LoadPack.Translate("Contrôle des clients en doublons"),typeof(TacheControle),"Splio.ArgsControle, Splio",LoadPack.Translate("Import - Export"),new IOLicence.CSTRights[] { IOLicence.CSTRights.Auto_OnlySuper })
            };
        }
    }
}
