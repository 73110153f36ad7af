using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using LienSGBDM;
using TemplateObjet;

namespace RepGestionSQL
{
    /// <summary>
    /// Exécute une requête et remet toutes ses lignes à DatasTraitment (SqlDataResult.DataReader.Read() les parcourt),
    /// sur une connexion prise à la liste des connexions du programme ou sur une connexion donnée ; menée comme un
    /// traitement (ContextDatas : données remises à Execute, ContextReturnData : ce que DatasTraitment rend)
    /// </summary>
    public class SQLDirectReader : DesignProgress.Traitment
    {
        public delegate void DataTraitmentEventHandler(SQLDirectReader Reader, SQLReaderResult SqlDataResult);

        public event DataTraitmentEventHandler DatasTraitment;

        private readonly ListeConnexions _ListeConnexions;
        private readonly DbConnection _Connexion;
        private readonly string _SQL;

        /// <summary>Traitement sans requête (chargement d'un objet métier par une fiche)</summary>
        public SQLDirectReader()
        {
        }

        public SQLDirectReader(ListeConnexions ListeConnexions, string SQL)
        {
            _ListeConnexions = ListeConnexions;
            _SQL = SQL;
        }

        public SQLDirectReader(DbConnection Connexion, string SQL)
        {
            _Connexion = Connexion;
            _SQL = SQL;
        }

        public void Execute(ProgressTraitment Source, object ContextDatas = null)
        {
            this.ContextDatas = ContextDatas;
            DbConnection c = _Connexion ?? _ListeConnexions.GetConnection(Source);
            try
            {
                List<object[]> lignes = new List<object[]>();
                string[] noms;
                using (DbCommand cmd = c.CreateCommand())
                {
                    cmd.CommandText = _SQL;
                    using (DbDataReader r = cmd.ExecuteReader())
                    {
                        noms = Enumerable.Range(0, r.FieldCount).Select(r.GetName).ToArray();
                        while (r.Read())
                        {
                            object[] valeurs = new object[r.FieldCount];
                            r.GetValues(valeurs);
                            lignes.Add(valeurs);
                        }
                    }
                }
                DatasTraitment?.Invoke(this, new SQLReaderResult(new DataVega(lignes, noms)));
            }
            finally
            {
                if (_Connexion == null)
                    _ListeConnexions.Delock(c);
            }
        }
    }
}
