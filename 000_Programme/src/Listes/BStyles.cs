using System.Collections.Generic;

namespace Listes
{
    /// <summary>
    /// Styles des cellules d'une liste (BListView.StyleCase) : Add rend le rang du style ajouté
    /// </summary>
    public class BStyles : List<BStyle>
    {
        public new int Add(BStyle Style)
        {
            base.Add(Style);
            return Count - 1;
        }
    }
}
