using System;

namespace Listes
{
    /// <summary>
    /// Contexte passé à la fenêtre de saisie ou de suppression d'une liste
    /// </summary>
    public class BrowseEventDataArgs : EventArgs
    {
        public object BrowseContext;
    }
}
