using System.Data.Common;
using TemplateObjet;

namespace LienSGBDM
{
    /// <summary>
    /// Connexions du programme à sa base : chaque traitement en prend une (ouverte) et la rend (Delock)
    /// </summary>
    public class ListeConnexions
    {
        /// <summary>Schéma des tables du programme</summary>
        public string BaseSchema = "public";

        public DbConnection GetConnection(ProgressTraitment Source, int Delai = -1)
        {
            return global::Programme.Programme.NouvelleConnexion();
        }

        public void Delock(DbConnection Connexion)
        {
            Connexion?.Dispose();
        }
    }
}
