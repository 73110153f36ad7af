using System;

namespace Listes
{
    /// <summary>
    /// Arguments d'un EventBrowse
    /// </summary>
    public class EventBrowseArgs : EventArgs
    {
    }
}
