using System;
using System.Net;
using logger;

namespace NetworkLayer.Utilitaires {
    /// <summary>
    /// Un WebClient qui effectue les opérations avec les cookies configurés en interne.
    /// </summary>
    public class CookieAwareWebClient : WebClient {
        /// <summary>Le timeout en ms de la requête</summary>
        private int _Timeout = 65000;
        /// <summary>
        /// Timeout in milliseconds, applied to every request this client creates. The default is
        /// 65000.
        /// </summary>
        public int TimeOut {
            get { return _Timeout; }
            set { _Timeout = value; }
        }

        /// <summary>Une session de cookie utilisée.</summary>
        private CookieContainer m_container = new CookieContainer();
        /// <summary>Accessor de la session de cookie</summary>
        public CookieContainer Session {
            get { return m_container; }
            set { m_container = value; }
        }

        /// <summary>Renvoi un CookieAwareWebClient utilisant la session de cookie fournie</summary>
        /// <param name="Session">Une session de cookie</param>
        public static CookieAwareWebClient GetNetWebClient(CookieContainer Session) {
            return new CookieAwareWebClient() { Session = Session };
        }

        /// <summary>
        /// Renvoi un objet système pour la gestion d'une requête Web pour une URI à l'aide d'un WebClient, en l'initialisant sur les données courantes de CookieAwareWebClient
        /// </summary>
        /// <param name="address">Une URI valide qui identifie la capture de cookie.</param>
        /// <returns>Un objet système pour la gestion d'une requête Web.</returns>
        protected override WebRequest GetWebRequest(Uri address) {
            WebRequest w = base.GetWebRequest(address);
            // Only HTTP requests carry cookies. Other schemes still get the timeout.
            if (w is HttpWebRequest)
                (w as HttpWebRequest).CookieContainer = this.m_container;
            w.Timeout = this._Timeout;

            ULog.AppLog.Debug("Requête web ({0}) {1}", w.Method, w.RequestUri);

            return w;
        }
    }
}
