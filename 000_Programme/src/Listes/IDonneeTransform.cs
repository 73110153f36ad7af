namespace Listes
{
    /// <summary>
    /// Liste dont une cellule est en cours de mise en forme (ProcedureFormatage.PTransform)
    /// </summary>
    public interface IDonneeTransform
    {
    }
}
