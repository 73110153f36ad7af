using System;
using System.Collections.Generic;

namespace Listes
{
    /// <summary>
    /// Cases cochées ou décochées : les lignes concernées
    /// </summary>
    public class EventArgsCheckBox : EventArgs
    {
        public List<BListViewItem> Items = new List<BListViewItem>();
    }
}
