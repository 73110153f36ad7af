using System;

namespace Listes.DragDroppers
{
    /// <summary>
    /// Déplacement d'une ligne : la ligne et le rang où elle va
    /// </summary>
    public class SwapEventArgs : EventArgs
    {
        public BListViewItem Item;
        public int Index;
    }
}
