namespace RepGestionSQL
{
    /// <summary>
    /// Lecture directe dans la base, menée comme un traitement
    /// </summary>
    public class SQLDirectReader : DesignProgress.Traitment
    {
    }
}
