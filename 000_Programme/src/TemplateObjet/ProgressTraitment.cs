using System;
using System.IO;
using System.Threading;
using TemplateObjet.API;

namespace TemplateObjet
{
    /// <summary>
    /// Traitement en cours : son journal et sa demande d'annulation
    /// </summary>
    public class ProgressTraitment
    {
        public readonly SUlog Logs = new SUlog();

        /// <summary>
        /// Avancement affiché du traitement
        /// </summary>
        public readonly ProgressStats Stats = new ProgressStats();

        #region Données du traitement

        /// <summary>
        /// Données données au traitement à son lancement
        /// </summary>
        public object ContextDatas;

        /// <summary>
        /// Résultat rendu par le traitement
        /// </summary>
        public object ContextReturnData;

        /// <summary>
        /// Résultat rendu sous forme de tableau
        /// </summary>
        public object[] ContextReturnDatas
        {
            get { return ContextReturnData as object[]; }
            set { ContextReturnData = value; }
        }

        #endregion

        #region Annulation

        public delegate void CancellingHandler(ProgressTraitment Source);

        /// <summary>
        /// Levé quand l'annulation est demandée (pour interrompre une attente en cours)
        /// </summary>
        public event CancellingHandler Canceling;

        private readonly ManualResetEvent _Annule = new ManualResetEvent(false);

        public bool IsCanceled { get { return _Annule.WaitOne(0); } }

        /// <summary>
        /// Demande l'annulation du traitement
        /// </summary>
        public void Cancel()
        {
            _Annule.Set();
            Canceling?.Invoke(this);
        }

        /// <summary>
        /// Lève OperationCanceledException si l'annulation est demandée
        /// </summary>
        public void CancelCheck()
        {
            if (IsCanceled)
                throw new OperationCanceledException("Traitement annulé");
        }

        /// <summary>
        /// Attend, en s'interrompant si l'annulation est demandée
        /// </summary>
        public void CancelableSleep(int Millisecondes)
        {
            _Annule.WaitOne(Millisecondes);
            CancelCheck();
        }

        #endregion

        #region Fichiers et flux

        public Stream OpenFile(string Chemin, FileMode Mode, FileAccess Acces, FileShare Partage)
        {
            return File.Open(Chemin, Mode, Acces, Partage);
        }

        /// <summary>
        /// Copie un flux dans un autre, Longueur octets au plus (-1 : jusqu'à la fin), en vérifiant l'annulation
        /// </summary>
        /// <returns>le nombre d'octets copiés</returns>
        public long Copy(Stream Source, Stream Destination, long Longueur)
        {
            byte[] tampon = new byte[81920];
            long total = 0;
            int lu;
            while ((Longueur < 0 || total < Longueur)
                && (lu = Source.Read(tampon, 0, Longueur < 0 ? tampon.Length : (int)Math.Min(tampon.Length, Longueur - total))) > 0)
            {
                CancelCheck();
                Destination.Write(tampon, 0, lu);
                total += lu;
            }
            return total;
        }

        #endregion
    }
}
