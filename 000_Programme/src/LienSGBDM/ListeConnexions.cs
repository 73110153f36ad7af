using System.Data.Common;
using RepGestionBase.Replication;
using TemplateObjet;

namespace LienSGBDM
{
    /// <summary>
    /// Connexions du programme à sa base : chaque traitement en prend une (ouverte) et la rend (Delock)
    /// </summary>
    public class ListeConnexions
    {
        private InfoTables _BaseSchema;

        /// <summary>Schéma des tables du programme (lu à la première demande)</summary>
        public InfoTables BaseSchema
        {
            get
            {
                if (_BaseSchema == null)
                    using (DbConnection c = GetConnection(null))
                        _BaseSchema = new InfoTables(c);
                return _BaseSchema;
            }
        }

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
