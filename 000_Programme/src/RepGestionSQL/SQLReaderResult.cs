namespace RepGestionSQL
{
    /// <summary>
    /// Ligne courante d'une lecture SQL remise à l'appelant
    /// </summary>
    public class SQLReaderResult
    {
        public readonly LecteurSQL DataReader;

        public SQLReaderResult(LecteurSQL DataReader)
        {
            this.DataReader = DataReader;
        }
    }
}
