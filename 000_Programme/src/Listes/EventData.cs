namespace Listes
{
    /// <summary>
    /// Création, modification ou suppression demandée dans une liste : le gestionnaire y donne le contexte de la saisie
    /// </summary>
    public delegate void EventData(object sender, BrowseEventDataArgs e);
}
