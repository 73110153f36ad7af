using System;

namespace TemplateObjet
{
    /// <summary>
    /// Section du journal : sa fin est écrite quand on la libère
    /// </summary>
    public class LogSwitch : IDisposable
    {
        private readonly Action _Fin;

        public LogSwitch(Action Fin) { _Fin = Fin; }

        public void Dispose() { _Fin(); }
    }
}
