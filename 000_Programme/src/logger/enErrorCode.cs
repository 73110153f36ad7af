namespace logger
{
    /// <summary>
    /// Codes d'erreur généraux des exceptions du programme
    /// </summary>
    public enum enErrorCode
    {
        UEG_Exception = 16777216,
        NonImplemente = 16777217,
    }
}
