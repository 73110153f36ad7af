using System.Windows.Forms;

namespace LienSGBDM.UIs
{
    /// <summary>
    /// Saisie numérique d'une colonne de la table de son FileSchema
    /// </summary>
    public class SchemaNumericUpDown : NumericUpDown
    {
        public FileSchema FileSchema { get; set; }
        public string Champs { get; set; } = "";
    }
}
