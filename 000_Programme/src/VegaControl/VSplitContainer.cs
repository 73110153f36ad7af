using System.Windows.Forms;

namespace VegaControl
{
    /// <summary>
    /// Panneaux séparés du programme
    /// </summary>
    public class VSplitContainer : SplitContainer
    {
        public bool Action { get; set; }
        public bool SavOrientation { get; set; }
    }
}
