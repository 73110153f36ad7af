using System;
using TemplateObjet.API;

namespace MelleZa.TALDABEX.Log.MetierExtantion
{
    /// <summary>
    /// Écriture d'une exception dans un journal
    /// </summary>
    public static class LogExtensions
    {
        public static void Warning(this SUlog Logs, Exception e, string Message)
        {
            Logs.Warning("{0} : {1}", Message, e.Message);
        }
    }
}
