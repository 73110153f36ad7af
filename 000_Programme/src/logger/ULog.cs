using System;
using TemplateObjet.API;

namespace logger
{
    /// <summary>
    /// Journal de l'application
    /// </summary>
    public class ULog : SUlog
    {
        /// <summary>
        /// Journal général du programme
        /// </summary>
        public static readonly ULog AppLog = new ULog();

        public void Error(Exception e) { Error("{0}", e); }

        public void Warning(Exception e) { Warning("{0}", e); }
    }
}
