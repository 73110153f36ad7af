namespace LoadResources
{
    /// <summary>
    /// Texte de l'interface à traduire
    /// </summary>
    public class LString
    {
        public string Texte = "";
    }
}
