namespace Listes
{
    /// <summary>
    /// Événement d'une liste (ses lignes viennent d'être affichées…)
    /// </summary>
    public delegate void EventBrowse(object sender, EventBrowseArgs e);
}
