using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Net;
using System.Text;
using LienSGBDM;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Vega.PolarisMailing;

namespace piu_Systeme.Utilitaire
{
    /// <summary>
    /// Envoi de SMS par la plateforme SMS (adresse : paramètre PlateformeSMS) : travaux d'envoi (campagnes) et crédit
    /// </summary>
    public class SendSMS
    {
        /// <summary>
        /// Travail d'envoi de la plateforme : son coût en points SMS, le nombre de clients visés et son état
        /// </summary>
        public class Travail
        {
            public long id_travail;
            public decimal credit_sms_prevu;
            public int Nb_Membre;
            public CampaignStates statut;
        }

        /// <summary>
        /// Un SMS d'un travail : numéro du destinataire et son message
        /// </summary>
        public class Destinataire
        {
            public string numero;
            public string message;
        }

        private readonly string _Adresse;

        public SendSMS() : this(ConfigurationManager.AppSettings["PlateformeSMS"])
        {
        }

        public SendSMS(string Adresse)
        {
            _Adresse = Adresse.TrimEnd('/') + "/";
        }

        /// <summary>
        /// Crée sur la plateforme le travail d'envoi des messages, en attente de confirmation
        /// </summary>
        public Travail SetNouvelEnvoi(ContexteFrontEnd Contexte, string Texte, List<Destinataire> Destinataires, int Points)
        {
            Travail t = Appel<Travail>("POST", "travaux", new { texte = Texte, destinataires = Destinataires, credit_sms_prevu = Points });
            Contexte.Logs.Info("Travail SMS {0} créé : {1} client(s), {2} point(s)", t.id_travail, t.Nb_Membre, t.credit_sms_prevu);
            return t;
        }

        /// <summary>
        /// Planifie l'envoi du travail (la plateforme le débite du crédit)
        /// </summary>
        public void SetPlanifierEnvoi(ContexteFrontEnd Contexte, long id_travail)
        {
            Appel<Travail>("POST", "travaux/" + id_travail + "/planifier", null);
            Contexte.Logs.Info("Travail SMS {0} planifié", id_travail);
        }

        /// <summary>
        /// Annule définitivement le travail
        /// </summary>
        public void SetAnnulerEnvoi(ContexteFrontEnd Contexte, long id_travail)
        {
            Appel<Travail>("POST", "travaux/" + id_travail + "/annuler", null);
            Contexte.Logs.Info("Travail SMS {0} annulé", id_travail);
        }

        public Travail GetTravail(long id_travail)
        {
            return Appel<Travail>("GET", "travaux/" + id_travail, null);
        }

        /// <summary>
        /// Crédit disponible en points SMS
        /// </summary>
        public decimal GetCredit()
        {
            return Appel<JObject>("GET", "credit", null).Value<decimal>("credit");
        }

        /// <summary>
        /// Adresse d'une page web de la plateforme
        /// </summary>
        public string GetAdressePage(string Page)
        {
            return _Adresse + Page;
        }

        private T Appel<T>(string Methode, string Chemin, object Corps)
        {
            using (WebClient w = new WebClient { Encoding = Encoding.UTF8 })
            {
                try
                {
                    if (Methode == "GET")
                        return JsonConvert.DeserializeObject<T>(w.DownloadString(_Adresse + Chemin));
                    w.Headers[HttpRequestHeader.ContentType] = "application/json";
                    return JsonConvert.DeserializeObject<T>(w.UploadString(_Adresse + Chemin, Methode, JsonConvert.SerializeObject(Corps)));
                }
                catch (WebException e) when (e.Response != null)
                {
                    // la plateforme explique son refus : {"erreur": "..."}
                    using (StreamReader r = new StreamReader(e.Response.GetResponseStream()))
                    {
                        string reponse = r.ReadToEnd();
                        string erreur = null;
                        try { erreur = JObject.Parse(reponse).Value<string>("erreur"); } catch (JsonException) { }
                        throw new InvalidOperationException("Plateforme SMS : " + (erreur ?? reponse), e);
                    }
                }
            }
        }
    }
}
