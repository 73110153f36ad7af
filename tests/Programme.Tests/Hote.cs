using System;
using System.Collections.Specialized;
using System.Configuration;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Programme.Tests
{
    /// <summary>
    /// Démarre le programme une fois pour tous les tests, comme Main le fait, sur la base de test
    /// (POLARIS_BASE_TEST en change le nom)
    /// </summary>
    [TestClass]
    public static class Hote
    {
        [AssemblyInitialize]
        public static void Demarrer(TestContext Contexte)
        {
            // A copy, so the override leaves the application settings untouched.
            NameValueCollection parametres = new NameValueCollection(ConfigurationManager.AppSettings);
            string b = Environment.GetEnvironmentVariable("POLARIS_BASE_TEST");
            if (!string.IsNullOrEmpty(b))
                parametres["ConnexionSQL"] = parametres["ConnexionSQL"].Replace("Database=polaris_test", "Database=" + b);
            global::Programme.Programme.Initialiser(parametres);
        }
    }
}
