/*
 * Gives a window button its French caption from its template: each assignment of ButtonTemplate
 * rewrites Text, replacing any caption set earlier.
 */
using System.Windows.Forms;

namespace VegaControl.Templates
{
    /// <summary>
    /// Bouton standard d'une fenêtre (Ok, Valider, Annuler, Fermer…) : son modèle lui donne son texte
    /// </summary>
    public class VButtonTemplate : VButton
    {
        private VButtonTemplateType _ButtonTemplate;

        public VButtonTemplateType ButtonTemplate
        {
            get { return _ButtonTemplate; }
            set
            {
                _ButtonTemplate = value;
                Text = Texte(value);
            }
        }

        /// <summary>
        /// Close, Validate and Cancel share the values of Fermer, Valider and Annulation, so they
        /// match the same cases; Déconnexion and any other value fall to the default.
        /// </summary>
        private static string Texte(VButtonTemplateType Modele)
        {
            switch (Modele)
            {
                case VButtonTemplateType.Ok: return "Ok";
                case VButtonTemplateType.Valider: return "Valider";
                case VButtonTemplateType.Annulation: return "Annuler";
                case VButtonTemplateType.Fermer: return "Fermer";
                case VButtonTemplateType.Supprimer: return "Supprimer";
                default: return "Déconnexion";
            }
        }
    }
}
