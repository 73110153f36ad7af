using System;
using VegaControl;

namespace LienSGBDM.UIs
{
    /// <summary>
    /// Zone de texte d'une colonne de la table de son FileSchema
    /// </summary>
    public class SchemaTextBox : VTextBox
    {
        public FileSchema FileSchema { get; set; }
        public string Champs { get; set; } = "";

        /// <summary>
        /// Le texte a changé
        /// </summary>
        public event EventHandler DataChanged;

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            DataChanged?.Invoke(this, e);
        }
    }
}
