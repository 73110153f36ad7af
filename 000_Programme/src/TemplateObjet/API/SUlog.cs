/*
 * Collects timestamped log lines in Lignes and sets HasWarning or HasErrors on the first warning
 * or error; neither flag is ever reset. Every write goes through Ecrire, which locks Lignes, the
 * same lock SUlogInfo takes while counting lines by their level word.
 */
using System;
using System.Collections.Generic;

namespace TemplateObjet.API
{
    /// <summary>
    /// Journal d'un traitement : lignes datées avec leur niveau
    /// </summary>
    public class SUlog
    {
        public readonly List<string> Lignes = new List<string>();

        public bool HasErrors { get; private set; }

        public bool HasWarning { get; private set; }

        /// <summary>
        /// Audit NF525 écrit dans ce journal
        /// </summary>
        public SUlogNF525 NF525 { get { return new SUlogNF525(this); } }

        private void Ecrire(string Niveau, string Format, object[] Args)
        {
            // Format is used as is when there are no arguments, so braces in a plain message are
            // not parsed; Info("a {0}", 5) at 14:03:07 gives "14:03:07 INFO a 5".
            string texte = Args == null || Args.Length == 0 ? Format : string.Format(Format, Args);
            lock (Lignes)
                Lignes.Add(DateTime.Now.ToString("HH:mm:ss") + " " + Niveau + " " + texte);
        }

        public void Debug(string Format, params object[] Args) { Ecrire("DEBUG", Format, Args); }

        public void Info(string Format, params object[] Args) { Ecrire("INFO", Format, Args); }

        public void Warning(string Format, params object[] Args) { HasWarning = true; Ecrire("ATTENTION", Format, Args); }

        public void Error(string Format, params object[] Args) { HasErrors = true; Ecrire("ERREUR", Format, Args); }

        public void Error(Exception Exception) { Error("{0}", Exception); }

        /// <summary>
        /// Writes "Message : exception" with the full exception text, whereas the Warning overloads
        /// keep only Exception.Message.
        /// </summary>
        public void Error(Exception Exception, string Message) { Error("{0} : {1}", Message, Exception); }

        public void Warning(Exception Exception) { Warning("{0}", Exception.Message); }

        public void Warning(Exception Exception, string Format, params object[] Args) { Warning("{0} : {1}", string.Format(Format, Args), Exception.Message); }
    }
}
