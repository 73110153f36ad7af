namespace VegaControl.Templates
{
    /// <summary>
    /// Modèle d'un bouton : son texte. Les fenêtres le nomment en français ou en anglais : Close = Fermer,
    /// Validate = Valider, Cancel = Annulation.
    /// </summary>
    public enum VButtonTemplateType
    {
        Ok,
        Valider,
        Annulation,
        Fermer,
        Supprimer,
        Déconnexion,
        Close = Fermer,
        Validate = Valider,
        Cancel = Annulation
    }
}
