namespace Listes
{
    /// <summary>
    /// Contrôle de saisie de cellule qui modifie sa donnée lui-même (par un bouton…)
    /// </summary>
    public interface IHotModifiableCtrl
    {
    }
}
