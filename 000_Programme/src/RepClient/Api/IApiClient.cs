namespace RepClient.Api
{
    /// <summary>
    /// Client typé d'une API REST du démon (ClientCore l'implémente)
    /// </summary>
    public interface IApiClient
    {
    }
}
