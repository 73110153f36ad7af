namespace RepGestionSQL
{
    /// <summary>
    /// Ligne courante d'une lecture SQLReader
    /// </summary>
    public class SQLReaderResult
    {
        public readonly DataVega DataReader;

        internal SQLReaderResult(DataVega DataReader)
        {
            this.DataReader = DataReader;
        }
    }
}
