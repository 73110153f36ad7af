namespace RepMetier
{
    /// <summary>
    /// Extension d'un objet métier par un module (les objets métier la reçoivent à leur création ; aucune n'est inscrite)
    /// </summary>
    public class PluginMetier
    {
    }
}
