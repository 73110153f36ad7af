using System;
using System.Data.Common;
using System.Windows.Forms;
using RepCommon;
using RepGestionBase.Replication;

namespace LienSGBDM.UIs
{
    /// <summary>
    /// Saisie numérique d'une colonne de la table de son FileSchema : le maximum et les décimales sont ceux de la colonne
    /// (lus à l'affichage ; sans plafond avant)
    /// </summary>
    public class SchemaNumericUpDown : NumericUpDown
    {
        public FileSchema FileSchema { get; set; }
        public string Champs { get; set; } = "";

        public SchemaNumericUpDown()
        {
            Maximum = decimal.MaxValue;
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            if (FileSchema == null || Champs == "")
                return;
            DescriptionChamp d;
            using (DbConnection c = global::Programme.Programme.NouvelleConnexion())
                d = new InfoTables(c).ReturnObject(FileSchema.Table)?.Champs.ReturnObject(Champs);
            if (d == null || d.Precision == 0)
                return;
            DecimalPlaces = d.Decimales;
            Maximum = (decimal)Math.Pow(10, Math.Min(d.Precision - d.Decimales, 28)) - (decimal)Math.Pow(10, -d.Decimales);
        }
    }
}
