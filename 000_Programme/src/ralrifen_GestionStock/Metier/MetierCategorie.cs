using System;
using System.Collections.Generic;
using RepGestionBase;

namespace ralrifen_GestionStock.Metier
{
    /// <summary>
    /// Catégories et niveaux de la nomenclature
    /// </summary>
    public static class MetierCategorie
    {
        /// <summary>
        /// Libellé construit : Construction où {0} est la valeur du fichier et {1} la date du jour au format
        /// FormatDate (« yyyy » par défaut) ; null sans construction. Les libellés déjà construits sont gardés en Cache.
        /// </summary>
        public static string AutoLibelle(ContexteMetier Contexte, string Construction, string Valeur, string FormatDate, Dictionary<string, string> Cache)
        {
            if (string.IsNullOrWhiteSpace(Construction))
                return null;
            Valeur = (Valeur ?? "").Trim();
            string libelle;
            if (!Cache.TryGetValue(Valeur, out libelle))
            {
                libelle = string.Format(Construction, Valeur, DateTime.Now.ToString(string.IsNullOrWhiteSpace(FormatDate) ? "yyyy" : FormatDate)).Trim();
                Cache.Add(Valeur, libelle);
            }
            return libelle;
        }
    }
}
