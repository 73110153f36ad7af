using System.ComponentModel;

namespace LienSGBDM.UIs
{
    /// <summary>
    /// Table de la base dont des contrôles de saisie (SchemaTextBox, SchemaNumericUpDown) saisissent des colonnes
    /// </summary>
    public class FileSchema : Component
    {
        public string Table { get; set; } = "";

        public FileSchema() { }

        public FileSchema(IContainer Conteneur)
        {
            Conteneur.Add(this);
        }
    }
}
