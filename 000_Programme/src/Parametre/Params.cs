namespace Parametre
{
    /// <summary>
    /// État du programme : DesignMode est vrai quand ses fenêtres sont ouvertes par un concepteur de formulaires
    /// </summary>
    public static class Params
    {
        public static bool DesignMode;
    }
}
