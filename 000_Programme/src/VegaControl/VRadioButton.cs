using System.Windows.Forms;

namespace VegaControl
{
    /// <summary>
    /// Bouton d'option du programme
    /// </summary>
    public class VRadioButton : RadioButton
    {
    }
}
