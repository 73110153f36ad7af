namespace NetworkLayer.Comm
{
    /// <summary>
    /// Réponse du réplicateur : son code et son texte (en cas de succès, le XML du résultat)
    /// </summary>
    public class RepMessage
    {
        public RepErrors AnswerCode;
        public string StrErr = "";
    }
}
