using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Text;
using mellaNia.EDI.Block;
using mellaNia.TacheCron;
using RepGestionBase;
using TemplateObjet;

namespace mellaNia.ExportationEDI
{
    /// <summary>
    /// Base des exportateurs EDI : lit les données de la requête, construit les interchanges (UNB)
    /// et écrit un fichier par interchange qui contient des messages
    /// </summary>
    public abstract class ExportateurEDI
    {
        #region Événement UNB

        /// <summary>
        /// Un interchange vient d'être créé
        /// </summary>
        public class UNBEventArgs : EventArgs
        {
            public UNB UNB;

            public UNBEventArgs(UNB UNB)
            {
                this.UNB = UNB;
            }
        }

        public event EventHandler<UNBEventArgs> EvUNB;

        #endregion

        protected ParamExportEdi _ParamExportEdi;

        /// <summary>
        /// Date de la tâche (maintenant si la tâche n'a pas de date)
        /// </summary>
        protected DateTime _Date;

        /// <summary>
        /// Magasins et marques actifs, par no_magasin / no_marque
        /// </summary>
        protected Dictionary<string, CronArgsExportEDI.DonneParMagasin> _DMagasin = new Dictionary<string, CronArgsExportEDI.DonneParMagasin>();
        protected Dictionary<string, CronArgsExportEDI.DonneParMarque> _DMarque = new Dictionary<string, CronArgsExportEDI.DonneParMarque>();

        /// <summary>
        /// Numéros des magasins et des marques actifs
        /// </summary>
        protected List<string> _Magasin = new List<string>();
        protected List<string> _Marque = new List<string>();

        /// <summary>
        /// Un segment par ligne dans le fichier
        /// </summary>
        public bool RetourAlaLigne;

        protected ExportateurEDI(ParamExportEdi ParamExportEdi, DateTime? DateTache)
        {
            _ParamExportEdi = ParamExportEdi;
            _Date = DateTache == null || DateTache.Value == DateTime.MinValue ? DateTime.Now : DateTache.Value;
            foreach (CronArgsExportEDI.DonneParMagasin m in ParamExportEdi.CronArgsExportEDI.Magasins.Where(m => m.Actif))
            {
                _DMagasin[m.No_Magasin] = m;
                _Magasin.Add(m.No_Magasin);
            }
            foreach (CronArgsExportEDI.DonneParMarque m in ParamExportEdi.CronArgsExportEDI.Marques.Where(m => m.Actif))
            {
                _DMarque[m.No_Marque] = m;
                _Marque.Add(m.No_Marque);
            }
        }

        /// <summary>
        /// Nom du fichier d'un interchange, d'après ses infos
        /// </summary>
        public abstract string NameFile(params object[] infos);

        /// <summary>
        /// Construit les messages depuis les lignes de la requête dans l'interchange donné (ou dans de nouveaux, ajoutés à UNBs)
        /// </summary>
        protected abstract void Enregistrement(ProgressTraitment Traitement, UNB UNB, List<UNB> UNBs, List<object[]> ListDonnee);

        /// <summary>
        /// Requête des données à exporter
        /// </summary>
        protected abstract string Query();

        /// <summary>
        /// Numéro de référence unique (14 caractères au plus) : la séquence noedi de la base
        /// </summary>
        protected string CalCulNoEdi()
        {
            using (DbCommand cmd = _ParamExportEdi.SqlConnection.CreateCommand())
            {
                cmd.CommandText = "SELECT nextval('noedi')";
                return Convert.ToString(cmd.ExecuteScalar());
            }
        }

        /// <summary>
        /// Nouveau message EANCOM : UNH+référence+Type:D:Edition:UN:EAN004
        /// </summary>
        protected UNH NouveauUNH(UNA UNA, string Type, string Edition)
        {
            UNH unh = new UNH(UNA);
            unh.NumeroDeReferenceDuMessage = CalCulNoEdi();
            unh.S009.IdentificationTypeDeMessage = Type;
            unh.S009.NumeroDeLaVersionDuMessage = "D";
            unh.S009.NumeroDEdition = Edition;
            unh.S009.AgenceDeControle = "UN";
            unh.S009.CodeAttribueParLAssociation = "EAN004";
            return unh;
        }

        /// <summary>
        /// Date au format 102 (AAAAMMJJ) avec son qualifiant
        /// </summary>
        protected static DTM NouveauDTM(UNA UNA, string Qualifiant, string Date)
        {
            DTM dtm = new DTM(UNA);
            dtm.C507.QualifiantDeLaDateOuHeureOuPeriode = Qualifiant;
            dtm.C507.DateOuHeureOuPeriode = Date;
            dtm.C507.QualifiantDuFormatDeLaDateOuHeureOuPeriode = "102";
            return dtm;
        }

        /// <summary>
        /// Nouvel interchange : émetteur, destinataire, date de préparation et référence, puis EvUNB
        /// </summary>
        protected UNB InitEDI()
        {
            UNB unb = new UNB(new UNA());
            unb.S002.IdentificationDeLEmetteur = _ParamExportEdi.CronArgsExportEDI.IdentificationDeLEmetteur;
            unb.S003.IdentificationDuDestinataire = _ParamExportEdi.CronArgsExportEDI.IdentificationDuDestinataire;
            unb.S004.DateDePreparation = string.Format("{0:yyMMdd}", DateTime.Now);
            unb.S004.HeureDePreparation = string.Format("{0:HHmm}", DateTime.Now);
            unb.ReferenceDeControle = CalCulNoEdi();
            EvUNB?.Invoke(this, new UNBEventArgs(unb));
            return unb;
        }

        /// <summary>
        /// Exporte : requête, construction, un fichier par interchange contenant des messages (chemins et noms ajoutés aux listes)
        /// </summary>
        public void Export(ContexteReplicateur ctx, List<string> PathFiles, List<string> NameFiles)
        {
            List<object[]> donnees = new List<object[]>();
            using (DbCommand cmd = _ParamExportEdi.SqlConnection.CreateCommand())
            {
                cmd.CommandText = Query();
                using (DbDataReader r = cmd.ExecuteReader())
                {
                    while (r.Read())
                    {
                        object[] ligne = new object[r.FieldCount];
                        r.GetValues(ligne);
                        donnees.Add(ligne);
                    }
                }
            }

            UNB unb = InitEDI();
            List<UNB> unbs = new List<UNB> { unb };
            Enregistrement(ctx.ProgressTraitment, unb, unbs, donnees);

            Directory.CreateDirectory(ctx.TmpExePath);
            foreach (UNB u in unbs.Where(u => u.NombreDeMessages > 0))
            {
                string nom = NameFile(u.infos.ToArray());
                string chemin = Path.Combine(ctx.TmpExePath, nom);
                using (StreamWriter w = new StreamWriter(chemin, false, Encoding.GetEncoding("iso-8859-1")))
                    u.Write(w, RetourAlaLigne);
                PathFiles.Add(chemin);
                NameFiles.Add(nom);
            }
        }
    }
}
