using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TemplateObjet;

namespace VegaControl
{
    /// <summary>
    /// Liste déroulante des valeurs d'une énumération (Enumeration : "Espace.Type, Assembly"), affichées par leur
    /// description ; Filter ne garde que les valeurs données, IFilter retire les valeurs données
    /// </summary>
    public class AvComboBoxEnum : VComboBox
    {
        private string _Enumeration = "";
        private Type _Type;

        public AvComboBoxEnum()
        {
            DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            FormattingEnabled = true;
            Format += (s, e) => { if (e.ListItem is Enum) e.Value = ((Enum)e.ListItem).ReturnDescription(); };
        }

        public string Enumeration
        {
            get { return _Enumeration; }
            set
            {
                _Enumeration = value ?? "";
                _Type = _Enumeration == "" ? null : global::Programme.Programme.TrouverType(_Enumeration);
                Remplir(_Type == null ? new object[0] : Enum.GetValues(_Type).Cast<object>());
            }
        }

        /// <summary>
        /// Ne propose que ces valeurs (énumération prise du type des valeurs si elle n'est pas nommée)
        /// </summary>
        public void Filter(params object[] Valeurs)
        {
            Remplir(Valeurs);
        }

        /// <summary>
        /// Retire ces valeurs de la liste
        /// </summary>
        public void IFilter(IEnumerable Valeurs)
        {
            List<object> retirees = Valeurs.Cast<object>().ToList();
            Remplir(Items.Cast<object>().Where(v => !retirees.Contains(v)).ToList());
        }

        private void Remplir(IEnumerable<object> Valeurs)
        {
            object choix = SelectedItem;
            BeginUpdate();
            Items.Clear();
            foreach (object v in Valeurs)
                Items.Add(v);
            EndUpdate();
            if (choix != null && Items.Contains(choix))
                SelectedItem = choix;
            else if (Items.Count > 0)
                SelectedIndex = 0;
        }
    }
}
