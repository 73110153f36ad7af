namespace mellaNia.NextGenEDI.Structure
{
    /// <summary>
    /// Ce qui se repère dans la mise en page : un bloc de segments ou un élément
    /// </summary>
    public interface IBloque
    {
        /// <summary>Clé courte (code du bloc, position et qualifiants de l'élément)</summary>
        string GetKeyShort();
        /// <summary>Clé longue (chemin des blocs en plus)</summary>
        string GetKeyLong();
    }
}
