namespace RepCommon
{
    /// <summary>
    /// Constantes des envois au réplicateur
    /// </summary>
    public static class Constantes
    {
        /// <summary>
        /// Priorité d'un envoi au réplicateur
        /// </summary>
        public enum RepPriorities
        {
            Systemes,
            HigestWaitGUI,
            HighExpress,
            Normal,
            normale,
            medium,
            SECOND_LEVEL_TASK,
        }

        /// <summary>
        /// Nature d'un envoi au réplicateur
        /// </summary>
        public enum JobTypes
        {
            ReferenceFormat,
            CustomMethod,
            Data,
            INSERT,
            UPDATE,
            InternalReadWrite,
            ReadWrite,
            JOB_REPLIC_TASK,
        }
    }
}
