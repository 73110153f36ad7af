using System;
using System.ComponentModel;
using System.Reflection;

namespace TemplateObjet
{
    /// <summary>
    /// Libellé d'une valeur d'énumération : son attribut [Description], sinon son nom
    /// </summary>
    public static class EnumDescription
    {
        /// <summary>
        /// Libellé d'une valeur quelconque : celui de l'énumération, sinon son texte
        /// </summary>
        public static string ReturnDescription(object Valeur)
        {
            return Valeur is Enum ? ReturnDescription((Enum)Valeur) : System.Convert.ToString(Valeur);
        }

        /// <summary>
        /// Libellé de la valeur si elle a un attribut [Description] ("" sinon, Culture : langue des textes)
        /// </summary>
        public static string ReturnDescriptionIfExists(System.Globalization.CultureInfo Culture, Enum Valeur)
        {
            FieldInfo champ = Valeur.GetType().GetField(Valeur.ToString());
            DescriptionAttribute attribut = champ == null ? null : champ.GetCustomAttribute<DescriptionAttribute>();
            return attribut == null ? "" : attribut.Description;
        }

        public static string ReturnDescription(this Enum Valeur)
        {
            FieldInfo champ = Valeur.GetType().GetField(Valeur.ToString());
            DescriptionAttribute attribut = champ == null ? null : champ.GetCustomAttribute<DescriptionAttribute>();
            return attribut == null ? Valeur.ToString() : attribut.Description;
        }
    }
}
