/*
 * Registers the Mailing plug-in and its two entries under the translated Clients path, each
 * opening a form type and carrying the rights listed with it.
 */
using LoadResources;
using IOLicence;
using PlugIns;
using AvForm;
using Mailing;

namespace Mailing
{
    
	public class PlugInfos : Plugin
	{
	   
		protected override string GetName()
		{
			return "Mailing";
		}
		
		protected override PluginEntry[] GetEntries()
		{
			string pathClient = LoadPack.Translate("&Clients") + "|";
			return new PluginEntry[]{new VFormPluginEntry("", pathClient + LoadPack.Translate("&Publipostage / Mailing"), "", typeof(ListePublipostage), new CSTRights[]{CSTRights.Clients.Mailing, CSTRights.Clients.Publipostage}),
								     new VFormPluginEntry("", pathClient + LoadPack.Translate("&Gestion des SMS"), "", typeof(InformationSMS), new CSTRights[]{CSTRights.Clients.SMS})    
									};
		}
	}
}
