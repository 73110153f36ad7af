using System.Windows.Forms;

namespace VegaControl
{
    /// <summary>
    /// Case à cocher du programme
    /// </summary>
    public class VCheckBox : CheckBox
    {
        public string ImageFromIconPack { get; set; } = "";
    }
}
