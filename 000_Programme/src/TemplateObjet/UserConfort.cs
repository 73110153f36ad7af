namespace TemplateObjet
{
    /// <summary>
    /// Réglages d'affichage de l'utilisateur appliqués aux fenêtres et aux listes (UpdateIU)
    /// </summary>
    public class UserConfort
    {
    }
}
