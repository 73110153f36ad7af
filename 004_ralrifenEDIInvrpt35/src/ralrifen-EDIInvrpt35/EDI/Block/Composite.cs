namespace mellaNia.EDI.Block
{
    /// <summary>
    /// Élément composite d'un segment : ses composants dans l'ordre de la norme
    /// </summary>
    public abstract class Composite
    {
        internal abstract string[] Composants();
    }
}
