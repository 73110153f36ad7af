/*
 * Wraps a Stopwatch. Repeated Start and Stop calls add to the same total, and ElapsedTime can be
 * read while it runs.
 */
using System;
using System.Diagnostics;

namespace MelleZa.TALDABEX.Log
{
    /// <summary>
    /// Chronomètre d'une opération
    /// </summary>
    public class TALDABEXChrono
    {
        private readonly Stopwatch _Montre = new Stopwatch();

        public void Start() { _Montre.Start(); }

        public void Stop() { _Montre.Stop(); }

        public TimeSpan ElapsedTime { get { return _Montre.Elapsed; } }
    }
}
