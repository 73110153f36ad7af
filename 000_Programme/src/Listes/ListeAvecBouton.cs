namespace Listes
{
    /// <summary>
    /// Liste dont les lignes se créent, se modifient et se suppriment par ses boutons (BCreer, BModifier…)
    /// </summary>
    public class ListeAvecBouton : BListView
    {
    }
}
