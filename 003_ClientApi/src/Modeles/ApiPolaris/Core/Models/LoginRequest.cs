namespace ApiPolaris.Core.Models
{
    /// <summary>
    /// Identifiants d'ouverture de session
    /// </summary>
    public class LoginRequest
    {
        public string Login { get; set; }

        public string Password { get; set; }
    }
}
