/*
 * Wraps a JSON REST API over HttpWebRequest, reading and writing bodies with
 * DataContractJsonSerializer and the nested data-contract classes. The constructor turns a
 * CronArgsSplio into a base https URL and a Basic credential, and every public call builds a
 * relative path for CreerRequete. Single-object reads go through Obtenir, which maps an error body
 * whose code is "404" to null. Writes go through Envoyer, which rethrows HTTP errors with the
 * response text. DeleteContact and SetBlackList go through Executer with no body.
 */
using System;
using System.IO;
using System.Net;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Web;

namespace lansaVex
{
    /// <summary>
    /// Its three fields are set once in the constructor and shared by every request the instance
    /// builds.
    /// </summary>
    internal class SplioUI
    {
        private readonly CronArgsSplio _CronArgsSplio;
        private readonly string _URL;
        private readonly CredentialCache _CredentialCache;

        public SplioUI(CronArgsSplio CronArgsSplio)
        {
            _CronArgsSplio = CronArgsSplio;
            _URL = "https://" + _CronArgsSplio.DSN;
            _URL = _URL.TrimEnd('\\', '/') + "/";
            _CredentialCache = new CredentialCache();
            // The credential is stored under the base URI, and CredentialCache matches by prefix,
            // so it is offered to every request built from _URL.
            _CredentialCache.Add(new Uri(_URL), "Basic", new NetworkCredential(CronArgsSplio.Univers, CronArgsSplio.CleAPI));
        }

        /// <summary>
        /// Parses the JSON error body into ErreurWeb. When e.Response is null, as on a connection
        /// failure, or when the body is not such JSON, the catch returns code "500", so callers get
        /// a code to compare instead of a second exception.
        /// </summary>
        private ErreurWeb RetourErreur(WebException e)
        {
            try
            {
                return (ErreurWeb)new DataContractJsonSerializer(typeof(ErreurWeb)).ReadObject(e.Response.GetResponseStream());
            }
            catch
            {
                return new ErreurWeb("500");
            }
        }

        /// <summary>
        /// Paths must be relative, with no leading slash, because _URL already ends in one.
        /// </summary>
        private HttpWebRequest CreerRequete(string chemin, string methode)
        {
            HttpWebRequest requete = (HttpWebRequest)WebRequest.Create(_URL + chemin);
            requete.Credentials = _CredentialCache;
            requete.Method = methode;
            return requete;
        }

        /// <summary>
        /// Deserializes the whole body as T; the caller owns and disposes the response.
        /// </summary>
        private static T Lire<T>(HttpWebResponse reponse) where T : class
        {
            return new DataContractJsonSerializer(typeof(T)).ReadObject(reponse.GetResponseStream()) as T;
        }

        /// <summary>
        /// Used by GetContact, GetProduct, GetStore and GetOrder. A missing object is recognised
        /// from the error body, not the HTTP status. Only a parsed code of "404" yields null, so a
        /// 404 whose body is not that JSON becomes "500" and is rethrown unchanged.
        /// </summary>
        private T Obtenir<T>(string chemin) where T : class
        {
            try
            {
                HttpWebRequest requete = CreerRequete(chemin, "GET");
                using (HttpWebResponse reponse = requete.GetResponse() as HttpWebResponse)
                {
                    return Lire<T>(reponse);
                }
            }
            catch (WebException ex)
            {
                if (RetourErreur(ex).code == "404")
                    return null;
                throw;
            }
        }

        /// <summary>
        /// Disposes the response unread. An error status raises WebException from GetResponse,
        /// which propagates with no 404 handling.
        /// </summary>
        private void Executer(string chemin, string methode)
        {
            HttpWebRequest requete = CreerRequete(chemin, methode);
            using (requete.GetResponse() as HttpWebResponse)
            {
            }
        }

        /// <summary>
        /// Writes objet as UTF-8 JSON and parses the reply with the same contract type T.
        /// </summary>
        private T Envoyer<T>(T objet, string chemin, string methode) where T : class
        {
            HttpWebRequest requete = CreerRequete(chemin, methode);
            requete.ContentType = "application/json; charset=utf-8";

            string json;
            using (MemoryStream flux = new MemoryStream())
            {
                // Serializes by the object's runtime type, leaving out null members. A null objet
                // throws here, before any network call.
                new DataContractJsonSerializer(objet.GetType()).WriteObject(flux, objet);
                json = Encoding.UTF8.GetString(flux.ToArray());
            }
            // Disposing the writer closes the request stream, which has to happen before
            // GetResponse sends the request.
            using (StreamWriter ecrivain = new StreamWriter(requete.GetRequestStream()))
            {
                ecrivain.Write(json);
            }

            try
            {
                using (HttpWebResponse reponse = requete.GetResponse() as HttpWebResponse)
                {
                    return Lire<T>(reponse);
                }
            }
            catch (WebException ex)
            {
                // An HTTP error is rethrown with the response body as its message and the original
                // as inner exception; without a response, the original is rethrown.
                HttpWebResponse reponseErreur = ex.Response as HttpWebResponse;
                if (reponseErreur != null)
                    throw new WebException(new StreamReader(reponseErreur.GetResponseStream()).ReadToEnd(), ex);
                throw;
            }
        }

        public Contact GetContact(string ID)
        {
            return Obtenir<Contact>("contact/" + HttpUtility.UrlEncode(ID));
        }

        /// <summary>
        /// Unlike GetContact, a missing contact is not mapped to anything: any error propagates
        /// from Executer.
        /// </summary>
        public void DeleteContact(string ID)
        {
            Executer("contact/" + HttpUtility.UrlEncode(ID), "DELETE");
        }

        public Contact SetContact(Contact Contact, string ID = null)
        {
            if (!string.IsNullOrEmpty(Contact.id) || ID != null)
            {
                if (ID == null)
                    ID = Contact.email;
                return Envoyer(Contact, "contact/" + HttpUtility.UrlEncode(ID), "PUT");
            }
            return Envoyer(Contact, "contact", "POST");
        }

        /// <summary>
        /// The reply wraps the array in an object, read through listss. There is no error handling,
        /// so any failure, including 404, propagates, and a JSON null body gives null.
        /// </summary>
        public lists[] GetLists()
        {
            HttpWebRequest requete = CreerRequete("lists/", "GET");
            using (HttpWebResponse reponse = requete.GetResponse() as HttpWebResponse)
            {
                return Lire<listss>(reponse)?.lists;
            }
        }

        /// <summary>
        /// Same pattern as GetLists, unwrapping the array from fieldss.
        /// </summary>
        public fields[] GetFields()
        {
            HttpWebRequest requete = CreerRequete("fields/", "GET");
            using (HttpWebResponse reponse = requete.GetResponse() as HttpWebResponse)
            {
                return Lire<fieldss>(reponse)?.fields;
            }
        }

        /// <summary>
        /// True only for status 200, so another success code such as 204 gives false. HTTP 404
        /// gives false through the exception filter, and other errors propagate. Unlike Obtenir,
        /// this reads 404 from the HTTP status, not from the body.
        /// </summary>
        public bool GetBlackList(string ID)
        {
            HttpWebRequest requete = CreerRequete("blacklist/" + HttpUtility.UrlEncode(ID), "GET");
            try
            {
                using (HttpWebResponse reponse = requete.GetResponse() as HttpWebResponse)
                {
                    return reponse.StatusCode == HttpStatusCode.OK;
                }
            }
            catch (WebException ex) when ((ex.Response as HttpWebResponse)?.StatusCode == HttpStatusCode.NotFound)
            {
                return false;
            }
        }

        /// <summary>
        /// PUT with no body through Executer; errors propagate.
        /// </summary>
        public void SetBlackList(string ID)
        {
            Executer("blacklist/" + HttpUtility.UrlEncode(ID), "PUT");
        }

        public Product GetProduct(string ID)
        {
            return Obtenir<Product>("product/" + HttpUtility.UrlEncode(ID));
        }

        /// <summary>
        /// Unlike SetContact, the verb depends on ID alone, so a Product carrying an extid is still
        /// POSTed when ID is null.
        /// </summary>
        public Product SetProduct(Product Product, string ID = null)
        {
            if (ID != null)
                return Envoyer(Product, "product/" + HttpUtility.UrlEncode(ID), "PUT");
            return Envoyer(Product, "product", "POST");
        }

        public Store GetStore(string ID)
        {
            return Obtenir<Store>("store/" + HttpUtility.UrlEncode(ID));
        }

        /// <summary>
        /// Same ID-only choice as SetProduct, between PUT store/{ID} and POST store.
        /// </summary>
        public Store SetStore(Store Store, string ID = null)
        {
            if (ID != null)
                return Envoyer(Store, "store/" + HttpUtility.UrlEncode(ID), "PUT");
            return Envoyer(Store, "store", "POST");
        }

        public Order GetOrder(string ID)
        {
            return Obtenir<Order>("order/" + HttpUtility.UrlEncode(ID));
        }

        /// <summary>
        /// Same ID-only choice as SetProduct, between PUT order/{ID} and POST order.
        /// </summary>
        public Order SetOrder(Order Order, string ID = null)
        {
            if (ID != null)
                return Envoyer(Order, "order/" + HttpUtility.UrlEncode(ID), "PUT");
            return Envoyer(Order, "order", "POST");
        }

        /// <summary>
        /// EmitDefaultValue=false drops null members from requests, and IsRequired=false lets
        /// replies omit any member. JSON keys are the field names exactly as written.
        /// </summary>
        [DataContract]
        public class Contact
        {
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string email;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string date;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string firstname;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string lastname;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string lang;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string cellphone;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string id;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public SplioUI.fields[] fields;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public SplioUI.lists[] lists;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public SplioUI.loyalty[] loyalty;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string program_id;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string card_code;
        }

        /// <summary>
        /// Name/value entry used by contacts, products, stores, orders and line items, and returned
        /// by GetFields.
        /// </summary>
        [DataContract]
        public class fields
        {
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string id;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string name;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string value;
        }

        [DataContract]
        public class loyalty
        {
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string card_code;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string id_program;
        }

        /// <summary>
        /// The id constructor makes a reference whose name stays null and is therefore left out of
        /// the JSON.
        /// </summary>
        [DataContract]
        public class lists
        {
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string id;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string name;

            public lists()
            {
            }

            public lists(string id)
            {
                this.id = id;
            }
        }

        /// <summary>
        /// Private envelope for the GetFields reply, whose array sits under a "fields" key.
        /// </summary>
        [DataContract]
        private class fieldss
        {
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public SplioUI.fields[] fields;
        }

        /// <summary>
        /// Private envelope for the GetLists reply, keyed "lists".
        /// </summary>
        [DataContract]
        private class listss
        {
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public SplioUI.lists[] lists;
        }

        /// <summary>
        /// price is nullable, so an unset price is left out instead of being sent as 0.
        /// </summary>
        [DataContract]
        public class Product
        {
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string extid;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string date_added;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string date_updated;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string name;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string brand;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string decription;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public decimal? price;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string sku;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string category;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string img_url;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public SplioUI.fields[] fields;
        }

        [DataContract]
        public class Store
        {
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string extid;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string date_added;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string date_updated;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string name;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string channel;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string store_type;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string manager;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public SplioUI.fields[] fields;
        }

        /// <summary>
        /// Line item inside Order.products. Amounts and quantity are nullable, so only set values
        /// are serialized.
        /// </summary>
        [DataContract]
        public class products
        {
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string extid;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public decimal? unit_price;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public int? quantity;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public decimal? discount_amount;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public decimal? tax_amount;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public decimal? total_line_amount;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public SplioUI.fields[] fields;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string currency;
        }

        /// <summary>
        /// Dates are plain strings, so their format is whatever the caller writes. Amounts are
        /// nullable decimals that are left out when unset.
        /// </summary>
        [DataContract]
        public class Order
        {
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string extid;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string date_added;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string date_updated;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string customer;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string id_store;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public decimal? shipping_amount;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public decimal? discount_amount;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public decimal? total_price;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string order_completed;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public decimal? tax_amount;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string currency;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string salesperson;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public SplioUI.fields[] fields;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public SplioUI.products[] products;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public SplioUI.loyalty[] loyalty;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string card_code;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string date_order;
        }

        /// <summary>
        /// Shape of the JSON error body read by RetourErreur. code is a string, and Obtenir
        /// compares it with "404".
        /// </summary>
        [DataContract]
        public class ErreurWeb
        {
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string code;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string name;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string description;

            public ErreurWeb()
            {
            }

            /// <summary>
            /// Used by RetourErreur to supply the fallback code "500".
            /// </summary>
            public ErreurWeb(string code)
            {
                this.code = code;
            }
        }
    }
}
