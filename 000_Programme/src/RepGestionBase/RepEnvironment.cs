namespace RepGestionBase
{
    /// <summary>
    /// Environnement du réplicateur d'une tâche (sa cible est la base du programme)
    /// </summary>
    public class RepEnvironment
    {
    }
}
