/*
 * Talks to a JSON REST service over HTTP and writes the records it returns as semicolon-separated
 * CSV rows. The constructor derives a base URL from the DSN. GetToken posts the API key and keeps
 * the returned token, and GetHttp puts that token in a bearer header on every later request, so
 * GetToken has to run before the other calls. Each endpoint method builds a request with GetHttp,
 * writes a JSON body for POST and PATCH with DataContractJsonSerializer, and reads the reply into
 * one of the nested data contract classes. The contact, product, store and order Get and Set
 * methods, and PostSubscribe, turn a 404 into null and rewrap other web errors with the ID, while
 * the contract classes' ToTitreCSV and ToCsv methods write matching header and value lines.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Web;

namespace lansaVex
{
    /// <summary>
    /// Declared without an access modifier, so it is internal to the assembly. Each instance keeps
    /// its own base URL, fixed at construction, and its own token, which changes whenever GetToken
    /// runs.
    /// </summary>
    class SplioUIAPI
    {
        /// <summary>
        /// Read for DSN in the constructor and for CleAPI in GetToken; it is not touched after
        /// that.
        /// </summary>
        private readonly CronArgsSplioAPI _CronArgsSplio;
        /// <summary>
        /// Base URL that ends in exactly one slash, so endpoint paths are appended without a
        /// separator of their own.
        /// </summary>
        private readonly string _URL;
        /// <summary>
        /// Starts empty, so a request built before GetToken carries an Authorization header of
        /// "bearer " with nothing after it. A reply without a token member sets this to null, which
        /// concatenates the same way.
        /// </summary>
        private string _Token = "";

        /// <summary>
        /// Only stores the arguments and composes the URL; no network call happens until GetToken
        /// or an endpoint method runs.
        /// </summary>
        public SplioUIAPI(CronArgsSplioAPI CronArgsSplio)
        {
            _CronArgsSplio = CronArgsSplio;
            _URL = "https://" + _CronArgsSplio.DSN;
            // TrimEnd strips every trailing slash and backslash before one slash is added back.
            // For example, a DSN of abc\/ becomes the scheme prefix, abc and a single slash. For
            // an empty DSN the trim also eats the scheme's own two slashes, leaving "https:/".
            _URL = _URL.TrimEnd(new char[] { '\\', '/' }) + "/";

        }



        /// <summary>
        /// Posts {"api_key": ...} to authenticate, reads the token member of the JSON reply, stores
        /// it in _Token for GetHttp and returns it. It builds its request by hand rather than
        /// through GetHttp because no token exists yet, and so sends no Authorization or Accept
        /// header. A null key is dropped by EmitDefaultValue=false, and the body is then {}.
        /// </summary>
        public string GetToken()
        {
            KeyApi _KeyApi = new KeyApi() { api_key = _CronArgsSplio.CleAPI };
            HttpWebRequest InitRequest = (HttpWebRequest)WebRequest.Create(_URL + "authenticate");
            InitRequest.Method = "POST";
            InitRequest.ContentType = "application/json; charset=utf-8";
            // The serializer writes UTF-8 JSON bytes into memory. Decoding them back to a string
            // lets StreamWriter re-encode them with its default UTF-8 encoding, without a byte
            // order mark, straight into the request stream.
            DataContractJsonSerializer serializer = new DataContractJsonSerializer(_KeyApi.GetType());
            MemoryStream ms = new MemoryStream();
            serializer.WriteObject(ms, _KeyApi);

            var dataString = Encoding.UTF8.GetString(ms.ToArray());
            // Close flushes the writer's buffer into the request stream and closes it; without it
            // the JSON would stay buffered and never be sent. GetRequestStream runs before the
            // try, so errors raised while opening the connection reach the caller as they are.
            StreamWriter writer = new StreamWriter(InitRequest.GetRequestStream());
            writer.Write(dataString);
            writer.Close();

            try
            {
                // GetResponse raises WebException for any non-success status, so reaching this
                // block means the server accepted the key.
                using (var resp = InitRequest.GetResponse() as HttpWebResponse)
                {
                    // The as-cast yields null if the reply cannot be read as returnToken; a reply
                    // without a token member leaves token null and _Token follows it.
                    returnToken desResult = new DataContractJsonSerializer(typeof(returnToken)).ReadObject(resp.GetResponseStream()) as returnToken;
                    _Token = desResult.token;
                    return _Token;
                }
            }
            catch (WebException ex)
            {
                // Passes the same WebException on without adding context, unlike the endpoint
                // methods, which wrap it with the ID.
                throw ex;
            }
        }


        /// <summary>
        /// Creates, but does not send, a request to the base URL plus the relative path. The path
        /// is appended raw, so callers URL-encode IDs themselves. JSON Content-Type and Accept are
        /// set even for GET, PUT and DELETE, which write no body. The token is read when the
        /// request is built, so a later GetToken does not change requests that already exist.
        /// </summary>
        private HttpWebRequest GetHttp(string fonction, string method)
        {
            HttpWebRequest InitRequest = (HttpWebRequest)WebRequest.Create(_URL + fonction);
            InitRequest.Method = method;
            InitRequest.ContentType = "application/json; charset=utf-8";
            InitRequest.Accept = "application/json";
            InitRequest.Headers.Set("Authorization", "bearer " + _Token);
            return InitRequest;
        }


        /// <summary>
        /// GETs data/contacts/{ID} and returns the parsed contact. UrlEncode turns "a b@c" into
        /// "a+b%40c". A 404 yields null. Any other WebException, including one with no response
        /// such as a timeout, where the ?. gives null, is wrapped in an Exception whose message
        /// starts with "ID : " and whose inner exception is the original.
        /// </summary>
        public Contact GetContact(string ID)
        {
            var InitRequest = GetHttp("data/contacts/" + HttpUtility.UrlEncode(ID), "GET");
            try
            {
                using (var resp = InitRequest.GetResponse() as HttpWebResponse)
                {
                    return new DataContractJsonSerializer(typeof(Contact)).ReadObject(resp.GetResponseStream()) as Contact;
                }
            }
            catch (WebException ex)
            {
                if ((ex.Response as HttpWebResponse)?.StatusCode == HttpStatusCode.NotFound)
                {
                    return null;
                }
                throw new Exception("ID : " + ID, ex);
            }
        }

        /// <summary>
        /// Sends DELETE; the empty using block disposes the response at once, so success just means
        /// no exception was thrown. Here a 404 is not singled out and is wrapped like any other
        /// failure.
        /// </summary>
        public void DeleteContact(string ID)
        {
            var InitRequest = GetHttp("data/contacts/" + HttpUtility.UrlEncode(ID), "DELETE");
            try
            {
                using (var resp = InitRequest.GetResponse() as HttpWebResponse) { }
            }
            catch (WebException ex)
            {
                throw new Exception("ID : " + ID, ex);
            }
        }

        /// <summary>
        /// A null ID POSTs to the collection to create a contact; any other ID, even an empty one,
        /// PATCHes data/contacts/{ID}. Null members are left out of the JSON, so a PATCH carries
        /// only the members the caller set. The reply is parsed as a Contact and a 404 yields null.
        /// </summary>
        public Contact SetContact(Contact Contact, string ID = null)
        {

            HttpWebRequest InitRequest;
            if (ID != null)
            {
                InitRequest = GetHttp("data/contacts/" + HttpUtility.UrlEncode(ID), "PATCH");
            }
            else
            {
                InitRequest = GetHttp("data/contacts", "POST");
            }

            // Serializing Contact.GetType() rather than typeof(Contact) uses the runtime type of
            // the argument.
            DataContractJsonSerializer serializer = new DataContractJsonSerializer(Contact.GetType());
            MemoryStream ms = new MemoryStream();
            serializer.WriteObject(ms, Contact);

            var dataString = Encoding.UTF8.GetString(ms.ToArray());
            StreamWriter writer = new StreamWriter(InitRequest.GetRequestStream());
            writer.Write(dataString);
            writer.Close();            

            try
            {
                using (var resp = InitRequest.GetResponse() as HttpWebResponse)
                {
                    return new DataContractJsonSerializer(typeof(Contact)).ReadObject(resp.GetResponseStream()) as Contact;
                }
            }
            catch (WebException ex)
            {
                if ((ex.Response as HttpWebResponse)?.StatusCode == HttpStatusCode.NotFound)
                {
                    return null;
                }
                // The message holds the ID, a newline and the JSON that was sent. For a POST the
                // ID is null and concatenates as nothing, so the message starts with "ID : "
                // followed directly by the newline.
                throw new Exception("ID : " + ID + "\n" + dataString, ex);
            }
        }

        /// <summary>
        /// POSTs {"list_ids":[...]} to data/contacts/{ID}/lists/subscribe and parses the reply as a
        /// Contact, with the same 404 and wrapping rules as SetContact.
        /// </summary>
        public Contact PostSubscribe(string ID, Subscribe Subscribe)
        {
            // The ID is appended as given, without UrlEncode, so it must already be valid inside a
            // URL path; a space, for example, is not turned into "+".
            var InitRequest = GetHttp("data/contacts/" + ID + "/lists/subscribe", "POST");

            DataContractJsonSerializer serializer = new DataContractJsonSerializer(Subscribe.GetType());
            MemoryStream ms = new MemoryStream();
            serializer.WriteObject(ms, Subscribe);

            var dataString = Encoding.UTF8.GetString(ms.ToArray());
            StreamWriter writer = new StreamWriter(InitRequest.GetRequestStream());
            writer.Write(dataString);
            writer.Close();

            try
            {
                using (var resp = InitRequest.GetResponse() as HttpWebResponse)
                {
                    return new DataContractJsonSerializer(typeof(Contact)).ReadObject(resp.GetResponseStream()) as Contact;
                }
            }
            catch (WebException ex)
            {
                if ((ex.Response as HttpWebResponse)?.StatusCode == HttpStatusCode.NotFound)
                {
                    return null;
                }
                throw new Exception("ID : " + ID + "\n" + dataString, ex);
            }
        }

        /// <summary>
        /// GETs lists/ and reads the {"lists":[...]} wrapper through listss, returning the array,
        /// or null when the member is absent. There is no try, so any WebException, including a
        /// 404, reaches the caller unwrapped.
        /// </summary>
        public lists[] GetLists()
        {
            var InitRequest = GetHttp("lists/", "GET");
            using (var resp = InitRequest.GetResponse() as HttpWebResponse)
            {
                var res = new DataContractJsonSerializer(typeof(listss)).ReadObject(resp.GetResponseStream()) as listss;
                return res?.lists;
            }
        }

        /// <summary>
        /// Same shape as GetLists, reading the {"fields":[...]} wrapper through fieldss; errors
        /// propagate unwrapped.
        /// </summary>
        public fields[] GetFields()
        {
            var InitRequest = GetHttp("fields/", "GET");
            using (var resp = InitRequest.GetResponse() as HttpWebResponse)
            {
                var res = new DataContractJsonSerializer(typeof(fieldss)).ReadObject(resp.GetResponseStream()) as fieldss;
                return res?.fields;
            }
        }

        /// <summary>
        /// Returns true only when the status is exactly 200, so another success code such as 204
        /// gives false. A 404 also gives false.
        /// </summary>
        public bool GetBlackList(string ID)
        {
            var InitRequest = GetHttp("blacklist/" + HttpUtility.UrlEncode(ID), "GET");
            try
            {
                using (var resp = InitRequest.GetResponse() as HttpWebResponse)
                {
                    return resp.StatusCode == HttpStatusCode.OK;
                }
            }
            catch (WebException ex) when ((ex.Response as HttpWebResponse)?.StatusCode == HttpStatusCode.NotFound)
            {
                return false;
            }
            
        }
        /// <summary>
        /// PUTs to blacklist/{ID} with no body. The response is disposed immediately, and any error
        /// status propagates as an unwrapped WebException.
        /// </summary>
        public void SetBlackList(string ID)
        {
            var InitRequest = GetHttp("blacklist/" + HttpUtility.UrlEncode(ID), "PUT");
            using (var resp = InitRequest.GetResponse() as HttpWebResponse){ }
            
        }


        /// <summary>
        /// Products live under data/v1/products. A 404 returns null and other failures are wrapped
        /// with "ID : " as in GetContact.
        /// </summary>
        public Product GetProduct(string ID)
        {
            var InitRequest = GetHttp("data/v1/products/" + HttpUtility.UrlEncode(ID), "GET");
            try
            {
                using (var resp = InitRequest.GetResponse() as HttpWebResponse)
                {
                    return new DataContractJsonSerializer(typeof(Product)).ReadObject(resp.GetResponseStream()) as Product;
                }
            }
            catch (WebException ex)
            {
                if ((ex.Response as HttpWebResponse)?.StatusCode == HttpStatusCode.NotFound)
                {
                    return null;
                }
                throw new Exception("ID : " + ID, ex);
            }
        }

        /// <summary>
        /// Same create-or-update choice as SetContact: a null ID POSTs to data/v1/products, any
        /// other ID PATCHes data/v1/products/{ID}.
        /// </summary>
        public Product SetProduct(Product Product, string ID = null)
        {

            HttpWebRequest InitRequest;
            if (ID != null)
            {
                InitRequest = GetHttp("data/v1/products/" + HttpUtility.UrlEncode(ID), "PATCH");
                // Setting external_id to null keeps it out of the PATCH body through
                // EmitDefaultValue=false, so the record is identified only by the URL. The
                // caller's Product object is modified, and it still has a null external_id after
                // the call; ToCsv would then write an empty first column.
                Product.external_id = null;
            }
            else
            {
                InitRequest = GetHttp("data/v1/products", "POST");
            }

            DataContractJsonSerializer serializer = new DataContractJsonSerializer(Product.GetType());
            MemoryStream ms = new MemoryStream();
            serializer.WriteObject(ms, Product);

            var dataString = Encoding.UTF8.GetString(ms.ToArray());
            StreamWriter writer = new StreamWriter(InitRequest.GetRequestStream());
            writer.Write(dataString);
            writer.Close();

            try
            {
                using (var resp = InitRequest.GetResponse() as HttpWebResponse)
                {
                    return new DataContractJsonSerializer(typeof(Product)).ReadObject(resp.GetResponseStream()) as Product;
                }
            }
            catch (WebException ex)
            {
                if ((ex.Response as HttpWebResponse)?.StatusCode == HttpStatusCode.NotFound)
                {
                    return null;
                }
                throw new Exception("ID : " + ID + "\n" + dataString, ex);
            }
        }


        /// <summary>
        /// GETs data/v1/stores/{ID}; a 404 gives null, and other failures are wrapped with the ID.
        /// </summary>
        public Store GetStore(string ID)
        {
            var InitRequest = GetHttp("data/v1/stores/" + HttpUtility.UrlEncode(ID), "GET");
            try
            {
                using (var resp = InitRequest.GetResponse() as HttpWebResponse)
                {
                    return new DataContractJsonSerializer(typeof(Store)).ReadObject(resp.GetResponseStream()) as Store;
                }
            }
            catch (WebException ex)
            {
                if ((ex.Response as HttpWebResponse)?.StatusCode == HttpStatusCode.NotFound)
                {
                    return null;
                }
                throw new Exception("ID : " + ID, ex);
            }
        }

        /// <summary>
        /// Creates with POST when ID is null and otherwise PATCHes data/v1/stores/{ID}, following
        /// the same steps as SetProduct.
        /// </summary>
        public Store SetStore(Store Store, string ID = null)
        {

            HttpWebRequest InitRequest;
            if (ID != null)
            {
                InitRequest = GetHttp("data/v1/stores/" + HttpUtility.UrlEncode(ID), "PATCH");
                // As in SetProduct, the caller's Store loses its external_id, so the PATCH body
                // omits it.
                Store.external_id = null;
            }
            else
            {
                InitRequest = GetHttp("data/v1/stores", "POST");
            }

            DataContractJsonSerializer serializer = new DataContractJsonSerializer(Store.GetType());
            MemoryStream ms = new MemoryStream();
            serializer.WriteObject(ms, Store);

            var dataString = Encoding.UTF8.GetString(ms.ToArray());
            StreamWriter writer = new StreamWriter(InitRequest.GetRequestStream());
            writer.Write(dataString);
            writer.Close();

            try
            {
                using (var resp = InitRequest.GetResponse() as HttpWebResponse)
                {
                    return new DataContractJsonSerializer(typeof(Store)).ReadObject(resp.GetResponseStream()) as Store;
                }
            }
            catch (WebException ex)
            {
                if ((ex.Response as HttpWebResponse)?.StatusCode == HttpStatusCode.NotFound)
                {
                    return null;
                }
                throw new Exception("ID : " + ID + "\n" + dataString, ex);
            }
        }

        /// <summary>
        /// GETs data/v1/orders/{ID}; a 404 gives null, and other failures are wrapped with the ID.
        /// </summary>
        public Order GetOrder(string ID)
        {
            var InitRequest = GetHttp("data/v1/orders/" + HttpUtility.UrlEncode(ID), "GET");
            try
            {
                using (var resp = InitRequest.GetResponse() as HttpWebResponse)
                {
                    return new DataContractJsonSerializer(typeof(Order)).ReadObject(resp.GetResponseStream()) as Order;
                }
            }
            catch (WebException ex)
            {
                if ((ex.Response as HttpWebResponse)?.StatusCode == HttpStatusCode.NotFound)
                {
                    return null;
                }
                throw new Exception("ID : " + ID, ex);
            }
        }

        /// <summary>
        /// Creates with POST when ID is null and otherwise PATCHes data/v1/orders/{ID}. The reply
        /// is parsed back into an Order.
        /// </summary>
        public Order SetOrder(Order Order, string ID = null)
        {

            HttpWebRequest InitRequest;
            if (ID != null)
            {
                InitRequest = GetHttp("data/v1/orders/" + HttpUtility.UrlEncode(ID), "PATCH");
                // The external_id of the caller's Order is cleared and stays null after the call,
                // which leaves the first column empty in both CSV files written by ToCsv.
                Order.external_id = null;
            }
            else
            {
                InitRequest = GetHttp("data/v1/orders", "POST");
            }

            DataContractJsonSerializer serializer = new DataContractJsonSerializer(Order.GetType());
            MemoryStream ms = new MemoryStream();
            serializer.WriteObject(ms, Order);

            var dataString = Encoding.UTF8.GetString(ms.ToArray());
            StreamWriter writer = new StreamWriter(InitRequest.GetRequestStream());
            writer.Write(dataString);
            writer.Close();

            try
            {
                using (var resp = InitRequest.GetResponse() as HttpWebResponse)
                {
                    return new DataContractJsonSerializer(typeof(Order)).ReadObject(resp.GetResponseStream()) as Order;
                }
            }
            catch (WebException ex)
            {
                if ((ex.Response as HttpWebResponse)?.StatusCode == HttpStatusCode.NotFound)
                {
                    return null;
                }
                throw new Exception("ID : " + ID + "\n" + dataString, ex);
            }
        }

        /// <summary>
        /// Sends DELETE for one order and disposes the response. Every WebException, a 404
        /// included, is wrapped with the ID.
        /// </summary>
        public void DeleteOrder(string ID)
        {
            var InitRequest = GetHttp("data/v1/orders/" + HttpUtility.UrlEncode(ID), "DELETE");
            try
            {
                using (var resp = InitRequest.GetResponse() as HttpWebResponse) { }
            }
            catch (WebException ex)
            {
                throw new Exception("ID : " + ID, ex);
            }
        }


        #region data contract

        /// <summary>
        /// Shape of the authenticate reply; only token is mapped, and other members of the reply
        /// are skipped when it is read.
        /// </summary>
        [DataContract]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Code quality", "IDE0052:Remove unread private members", Justification = "Transmit to Splio.")]
        internal class returnToken
        {
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string token;
        }

        /// <summary>
        /// Request body for authenticate: a single api_key member.
        /// </summary>
        [DataContract]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Code quality", "IDE0052:Remove unread private members", Justification = "Transmit to Splio.")]
        internal class KeyApi
        {
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string api_key;
        }

        /// <summary>
        /// Body for PostSubscribe. The IDs are int, so they go out as JSON numbers, whereas
        /// lists.id is a string. A null array is omitted, giving {}.
        /// </summary>
        [DataContract]
        public class Subscribe
        {
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public int[] list_ids;
        }

        /// <summary>
        /// Used both to read and to write contacts. With IsRequired=false an absent key reads as
        /// null, and with EmitDefaultValue=false a null member is not written. Dates are kept as
        /// strings, so no date parsing or formatting takes place.
        /// </summary>
        [DataContract]
        public class Contact
        {
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string email;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string creation_date;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string firstname;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string lastname;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string language;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string cellphone;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public fields[] custom_fields;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public lists[] lists;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public optin[] double_optin;


            /// <summary>
            /// Writes the header line of the contact CSV. Its column order must stay in step with
            /// ToCsv, which writes creation_date under dateOfCreation; adding or moving a column
            /// means changing both methods.
            /// </summary>
            internal static void ToTitreCSV(StreamWriter fileContact)
            {
                fileContact.WriteLine("email;dateOfCreation;firstname;lastname;language;cellphone;mag_rattachement;birthdate;age;gender;departement;last_bday_date_update;prefered_brand_1;prefered_brand_2;prefered_family_1;prefered_family_2;members_id_list;next_bday_date;next_bday_firstname;next_bday_prefered_family1;next_bday_prefered_brand1;reward_mont_cum_encours;reward_nb_pass_reste;reward_birthday_expirydate;sous_univers;reward_mont_avoir1;reward_mont_chq1;reward_code_chq1;last_purchase_amount;last_store_purchase_id;reward_inact_type;total_amount_multi_ccv;optin_email;last_email_optindate_ccv;optin_sms;updated_at;subscriptions;ID_POLARIS");

            }
            /// <summary>
            /// Writes one row: six direct members, then custom field values looked up by name in
            /// dic, then the caller's subscriptions string, then the optional ID_POLARIS. This
            /// method does not read custom_fields; the caller fills dic beforehand.
            /// </summary>
            internal void ToCsv(StreamWriter fileContact, Dictionary<string, fields> dic, string subscriptions)
            {
                fileContact.Write(TacheSplioAPI.GetChaine(this.email));
                fileContact.Write(";");
                fileContact.Write(TacheSplioAPI.GetChaine(this.creation_date));
                fileContact.Write(";");
                fileContact.Write(TacheSplioAPI.GetChaine(this.firstname));
                fileContact.Write(";");
                fileContact.Write(TacheSplioAPI.GetChaine(this.lastname));
                fileContact.Write(";");
                fileContact.Write(TacheSplioAPI.GetChaine(this.language));
                fileContact.Write(";");
                fileContact.Write(TacheSplioAPI.GetChaine(this.cellphone));
                fileContact.Write(";");
                // From here each lookup uses the indexer, which throws KeyNotFoundException when a
                // name is missing. A dic without "age", for instance, stops the method after the
                // birthdate cell and leaves a partial line in the file.
                fileContact.Write(TacheSplioAPI.GetChaine(dic["mag_rattachement"].value));
                fileContact.Write(";");
                fileContact.Write(TacheSplioAPI.GetChaine(dic["birthdate"].value));
                fileContact.Write(";");
                fileContact.Write(TacheSplioAPI.GetChaine(dic["age"].value));
                fileContact.Write(";");
                fileContact.Write(TacheSplioAPI.GetChaine(dic["gender"].value));
                fileContact.Write(";");
                fileContact.Write(TacheSplioAPI.GetChaine(dic["departement"].value));
                fileContact.Write(";");
                fileContact.Write(TacheSplioAPI.GetChaine(dic["last_bday_date_update"].value));
                fileContact.Write(";");
                fileContact.Write(TacheSplioAPI.GetChaine(dic["prefered_brand_1"].value));
                fileContact.Write(";");
                fileContact.Write(TacheSplioAPI.GetChaine(dic["prefered_brand_2"].value));
                fileContact.Write(";");
                fileContact.Write(TacheSplioAPI.GetChaine(dic["prefered_family_1"].value));
                fileContact.Write(";");
                fileContact.Write(TacheSplioAPI.GetChaine(dic["prefered_family_2"].value));
                fileContact.Write(";");
                fileContact.Write(TacheSplioAPI.GetChaine(dic["members_id_list"].value));
                fileContact.Write(";");
                fileContact.Write(TacheSplioAPI.GetChaine(dic["next_bday_date"].value));
                fileContact.Write(";");
                fileContact.Write(TacheSplioAPI.GetChaine(dic["next_bday_firstname"].value));
                fileContact.Write(";");
                fileContact.Write(TacheSplioAPI.GetChaine(dic["next_bday_prefered_family1"].value));
                fileContact.Write(";");
                fileContact.Write(TacheSplioAPI.GetChaine(dic["next_bday_prefered_brand1"].value));
                fileContact.Write(";");
                fileContact.Write(TacheSplioAPI.GetChaine(dic["reward_mont_cum_encours"].value));
                fileContact.Write(";");
                fileContact.Write(TacheSplioAPI.GetChaine(dic["reward_nb_pass_reste"].value));
                fileContact.Write(";");
                fileContact.Write(TacheSplioAPI.GetChaine(dic["reward_birthday_expirydate"].value));
                fileContact.Write(";");
                fileContact.Write(TacheSplioAPI.GetChaine(dic["sous_univers"].value));
                fileContact.Write(";");
                fileContact.Write(TacheSplioAPI.GetChaine(dic["reward_mont_avoir1"].value));
                fileContact.Write(";");
                fileContact.Write(TacheSplioAPI.GetChaine(dic["reward_mont_chq1"].value));
                fileContact.Write(";");
                fileContact.Write(TacheSplioAPI.GetChaine(dic["reward_code_chq1"].value));
                fileContact.Write(";");
                fileContact.Write(TacheSplioAPI.GetChaine(dic["last_purchase_amount"].value));
                fileContact.Write(";");
                fileContact.Write(TacheSplioAPI.GetChaine(dic["last_store_purchase_id"].value));
                fileContact.Write(";");
                fileContact.Write(TacheSplioAPI.GetChaine(dic["reward_inact_type"].value));
                fileContact.Write(";");
                fileContact.Write(TacheSplioAPI.GetChaine(dic["total_amount_multi_ccv"].value));
                fileContact.Write(";");
                fileContact.Write(TacheSplioAPI.GetChaine(dic["optin_email"].value));
                fileContact.Write(";");
                fileContact.Write(TacheSplioAPI.GetChaine(dic["last_email_optindate_ccv"].value));
                fileContact.Write(";");
                fileContact.Write(TacheSplioAPI.GetChaine(dic["optin_sms"].value));
                fileContact.Write(";");
                fileContact.Write(TacheSplioAPI.GetChaine(dic["updated_at"].value));
                fileContact.Write(";");
                // Subscriptions arrive as one ready-made string and are written through the same
                // GetChaine call as the other cells.
                fileContact.Write(TacheSplioAPI.GetChaine(subscriptions));
                fileContact.Write(";");
                // The separator before this check is written unconditionally, so a contact without
                // ID_POLARIS still ends with an empty last cell and keeps the header's column
                // count.
                if (dic.ContainsKey("ID_POLARIS"))
                    fileContact.Write(TacheSplioAPI.GetChaine(dic["ID_POLARIS"].value));

                fileContact.WriteLine();


            }

        }
        /// <summary>
        /// Id, name and value triple, used for entries in custom_fields arrays and for the
        /// definitions returned by GetFields; ToCsv methods look entries up by name.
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

            /// <summary>
            /// Declaring the three-argument constructor removes the implicit parameterless one, so
            /// it is written out to keep new fields() available.
            /// </summary>
            public fields() {}

            public fields(string id,string name,string value)
            {
                this.id = id;
                this.name = name;
                this.value = value;
            }
        }

        /// <summary>
        /// Options carried in Contact.double_optin; reminder_delay is nullable, so it is left out
        /// of the JSON when unset.
        /// </summary>
        [DataContract]
        public class optin
        {
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string message;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string reminder;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public int? reminder_delay;
        }

        /// <summary>
        /// A list reference. The id is a string here, unlike the int values in Subscribe.
        /// </summary>
        [DataContract]
        public class lists
        {
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string id;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string name;
            public lists() { }
            /// <summary>
            /// Builds a reference by id alone; name stays null and is therefore omitted when
            /// serialized.
            /// </summary>
            public lists(string id) { this.id = id; }

        }

        /// <summary>
        /// Private wrapper matching the {"fields":[...]} reply so GetFields can return the bare
        /// array.
        /// </summary>
        [DataContract]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1052:Les types de conteneur statiques doivent être scellés", Justification = "<En attente>")]
        private class fieldss
        {
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            // ReSharper disable once MemberHidesStaticFromOuterClass
            public fields[] fields;
        }

        /// <summary>
        /// Private wrapper matching the {"lists":[...]} reply, used only by GetLists.
        /// </summary>
        [DataContract]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1052:Les types de conteneur statiques doivent être scellés", Justification = "<En attente>")]
        private class listss
        {
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            // ReSharper disable once MemberHidesStaticFromOuterClass
            public lists[] lists;
        }

        /// <summary>
        /// Product record for the product endpoints. price is nullable, so an unset price is absent
        /// from the JSON rather than sent as 0.
        /// </summary>
        [DataContract]
        public class Product
        {
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string external_id;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string date_updated;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string name;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string brand;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string description;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public decimal? price;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string sku;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string category;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string img_url;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public fields[] custom_fields;


            /// <summary>
            /// Header of the product CSV. Its first column, product_id, is filled from external_id,
            /// and the column order must match ToCsv.
            /// </summary>
            internal static void ToTitreCSV( StreamWriter fileProduct)
            {
                fileProduct.WriteLine("product_id;name;brand;description;price;sku;category;img_url;type;color;family;shape;reference_interne;size;season;sizecut;arm_length;active;product_url_ccv;product_url_mus;product_url_rkr;product_url_rdh;product_url_max;product_img_ccv;product_img_mus;product_img_rkr;product_img_rdh;product_img_max;front_price_ccv;front_price_mus;front_price_rkr;front_price_rdh;front_price_max;titre_ccv;titre_mus;titre_rkr;titre_rdh;titre_max");
            }
            /// <summary>
            /// Writes the eight direct members, then the custom field values from dic. Every name
            /// used here must exist in dic, since no key is optional. The last cell has no trailing
            /// separator, unlike the contact row.
            /// </summary>
            internal void ToCsv(StreamWriter fileProduct, Dictionary<string, fields> dic)
            {
                fileProduct.Write(TacheSplioAPI.GetChaine(this.external_id));
                fileProduct.Write(";");
                fileProduct.Write(TacheSplioAPI.GetChaine(this.name));
                fileProduct.Write(";");
                fileProduct.Write(TacheSplioAPI.GetChaine(this.brand));
                fileProduct.Write(";");
                fileProduct.Write(TacheSplioAPI.GetChaine(this.description));
                fileProduct.Write(";");
                // GetValueOrDefault turns a null price into 0 before GetMontant, so a missing
                // price and a zero price produce the same cell.
                fileProduct.Write(TacheSplioAPI.GetMontant(this.price.GetValueOrDefault())); 
                fileProduct.Write(";");
                fileProduct.Write(TacheSplioAPI.GetChaine(this.sku));
                fileProduct.Write(";");
                fileProduct.Write(TacheSplioAPI.GetChaine(this.category));
                fileProduct.Write(";");
                fileProduct.Write(TacheSplioAPI.GetChaine(this.img_url));                
                fileProduct.Write(";");

                fileProduct.Write(TacheSplioAPI.GetChaine(dic["type"].value));
                fileProduct.Write(";");
                fileProduct.Write(TacheSplioAPI.GetChaine(dic["color"].value));
                fileProduct.Write(";");
                fileProduct.Write(TacheSplioAPI.GetChaine(dic["family"].value));
                fileProduct.Write(";");
                fileProduct.Write(TacheSplioAPI.GetChaine(dic["shape"].value));
                fileProduct.Write(";");
                fileProduct.Write(TacheSplioAPI.GetChaine(dic["reference_interne"].value));
                fileProduct.Write(";");
                fileProduct.Write(TacheSplioAPI.GetChaine(dic["size"].value));
                fileProduct.Write(";");
                fileProduct.Write(TacheSplioAPI.GetChaine(dic["season"].value));
                fileProduct.Write(";");
                fileProduct.Write(TacheSplioAPI.GetChaine(dic["sizecut"].value));
                fileProduct.Write(";");
                fileProduct.Write(TacheSplioAPI.GetChaine(dic["arm_length"].value));
                fileProduct.Write(";");
                fileProduct.Write(TacheSplioAPI.GetChaine(dic["active"].value));
                fileProduct.Write(";");
                fileProduct.Write(TacheSplioAPI.GetChaine(dic["product_url_ccv"].value));
                fileProduct.Write(";");
                fileProduct.Write(TacheSplioAPI.GetChaine(dic["product_url_mus"].value));
                fileProduct.Write(";");
                fileProduct.Write(TacheSplioAPI.GetChaine(dic["product_url_rkr"].value));
                fileProduct.Write(";");
                fileProduct.Write(TacheSplioAPI.GetChaine(dic["product_url_rdh"].value));
                fileProduct.Write(";");
                fileProduct.Write(TacheSplioAPI.GetChaine(dic["product_url_max"].value));
                fileProduct.Write(";");
                fileProduct.Write(TacheSplioAPI.GetChaine(dic["product_img_ccv"].value));
                fileProduct.Write(";");
                fileProduct.Write(TacheSplioAPI.GetChaine(dic["product_img_mus"].value));
                fileProduct.Write(";");
                fileProduct.Write(TacheSplioAPI.GetChaine(dic["product_img_rkr"].value));
                fileProduct.Write(";");
                fileProduct.Write(TacheSplioAPI.GetChaine(dic["product_img_rdh"].value));
                fileProduct.Write(";");
                fileProduct.Write(TacheSplioAPI.GetChaine(dic["product_img_max"].value));
                fileProduct.Write(";");
                fileProduct.Write(TacheSplioAPI.GetChaine(dic["front_price_ccv"].value));
                fileProduct.Write(";");
                fileProduct.Write(TacheSplioAPI.GetChaine(dic["front_price_mus"].value));
                fileProduct.Write(";");
                fileProduct.Write(TacheSplioAPI.GetChaine(dic["front_price_rkr"].value));
                fileProduct.Write(";");
                fileProduct.Write(TacheSplioAPI.GetChaine(dic["front_price_rdh"].value));
                fileProduct.Write(";");
                fileProduct.Write(TacheSplioAPI.GetChaine(dic["front_price_max"].value));
                fileProduct.Write(";");
                fileProduct.Write(TacheSplioAPI.GetChaine(dic["titre_ccv"].value));
                fileProduct.Write(";");
                fileProduct.Write(TacheSplioAPI.GetChaine(dic["titre_mus"].value));
                fileProduct.Write(";");
                fileProduct.Write(TacheSplioAPI.GetChaine(dic["titre_rkr"].value));
                fileProduct.Write(";");
                fileProduct.Write(TacheSplioAPI.GetChaine(dic["titre_rdh"].value));
                fileProduct.Write(";");
                fileProduct.Write(TacheSplioAPI.GetChaine(dic["titre_max"].value));

                fileProduct.WriteLine();


            }
        }

        /// <summary>
        /// Store record for GetStore and SetStore. It has no CSV methods.
        /// </summary>
        [DataContract]
        public class Store
        {
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string external_id;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string name;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public bool? online;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string store_type;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string manager;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public fields[] custom_fields;

        }

        /// <summary>
        /// One order line nested in Order.products. Every numeric member is nullable and is left
        /// out of the JSON when unset.
        /// </summary>
        [DataContract]
        public class products
        {
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string product_id;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public decimal? unit_price;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public int? quantity;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public decimal? total_line_amount;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public decimal? discount_amount;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public decimal? tax_amount;

        }

        /// <summary>
        /// Order record. Besides the API calls, it writes itself to two CSV files through ToCsv:
        /// one row per order plus one row per line item.
        /// </summary>
        [DataContract]
        public class Order
        {
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string external_id;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string contact_id;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string card_code;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string store_external_id;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string ordered_at;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public decimal? shipping_amount;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public decimal? discount_amount;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public decimal? total_price;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public bool? completed;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public decimal? tax_amount;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string currency;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string sales_person;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public fields[] custom_fields;
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public products[] products;

            /// <summary>
            /// Header of the order file. customer_key takes contact_id, store_id takes
            /// store_external_id and total_amount takes total_price; card_code and completed have
            /// no column.
            /// </summary>
            internal static void ToTitreCSV( StreamWriter fileOrder)
            {
                fileOrder.WriteLine("order_id;customer_key;store_id;order_date;shipping_amount;discount_amount;total_amount;tax_amount;currency;salesperson;source;category;Département;coupon_2_3;coupon_15_75;paiement_client;carte_cado_web;chq_cad");
            }
            /// <summary>
            /// Header of the order items file. Each row starts with the order's external_id so
            /// items can be joined to their order row.
            /// </summary>
            internal static void ToTitreCSV2( StreamWriter fileOrder)
            {
                fileOrder.WriteLine("order_id;product_id;unit_price;quantity;total_line_amount;discount_amount;tax_amount");
            }

            /// <summary>
            /// First copies this order's custom_fields into dic with Add, which throws
            /// ArgumentException on a name already present. The caller must therefore pass a
            /// dictionary without those names, and one reused for a second order without clearing
            /// fails. A null custom_fields or products array makes its foreach throw
            /// NullReferenceException.
            /// </summary>
            internal void ToCsv(StreamWriter fileOrder, StreamWriter fileOrdersItems, Dictionary<string, fields> dic, ref int cptfileOrdersItems)
            {
                foreach(var f in this.custom_fields)
                {
                    dic.Add(f.name, f);
                }
                fileOrder.Write(TacheSplioAPI.GetChaine(this.external_id));
                fileOrder.Write(";");
                fileOrder.Write(TacheSplioAPI.GetChaine(this.contact_id));
                fileOrder.Write(";");
                fileOrder.Write(TacheSplioAPI.GetChaine(this.store_external_id));
                fileOrder.Write(";");
                fileOrder.Write(TacheSplioAPI.GetChaine(this.ordered_at));
                fileOrder.Write(";");
                fileOrder.Write(TacheSplioAPI.GetMontant(this.shipping_amount.GetValueOrDefault()));
                fileOrder.Write(";");
                fileOrder.Write(TacheSplioAPI.GetMontant(this.discount_amount.GetValueOrDefault()));
                fileOrder.Write(";");
                fileOrder.Write(TacheSplioAPI.GetMontant(this.total_price.GetValueOrDefault()));
                fileOrder.Write(";");
                fileOrder.Write(TacheSplioAPI.GetMontant(this.tax_amount.GetValueOrDefault()));
                fileOrder.Write(";");
                fileOrder.Write(TacheSplioAPI.GetChaine(this.currency));
                fileOrder.Write(";");
                fileOrder.Write(TacheSplioAPI.GetChaine(this.sales_person));
                fileOrder.Write(";");
                // The keys must match exactly, including the accented "Département". With the
                // default string comparer the match is ordinal and case-sensitive.
                fileOrder.Write(TacheSplioAPI.GetChaine(dic["source"].value));
                fileOrder.Write(";");
                fileOrder.Write(TacheSplioAPI.GetChaine(dic["category"].value));
                fileOrder.Write(";");
                fileOrder.Write(TacheSplioAPI.GetChaine(dic["Département"].value));
                fileOrder.Write(";");
                // These five values are written raw, without GetChaine; a null value writes
                // nothing and leaves an empty cell.
                fileOrder.Write(dic["coupon_2_3"].value);
                fileOrder.Write(";");
                fileOrder.Write(dic["coupon_15_75"].value);
                fileOrder.Write(";");
                fileOrder.Write(dic["paiement_client"].value);
                fileOrder.Write(";");
                fileOrder.Write(dic["carte_cado_web"].value);
                fileOrder.Write(";");
                fileOrder.Write(dic["chq_cad"].value);
                fileOrder.WriteLine();

                // The counter is passed by ref and increases once per item row, so it accumulates
                // across orders: 5 before an order with three products becomes 8 after. An empty
                // products array adds no rows and leaves it unchanged.
                foreach(var p in this.products)
                {
                    cptfileOrdersItems++;
                    
                    fileOrdersItems.Write(TacheSplioAPI.GetChaine(this.external_id));
                    fileOrdersItems.Write(";");                    
                    fileOrdersItems.Write(TacheSplioAPI.GetChaine(p.product_id));
                    fileOrdersItems.Write(";");
                    fileOrdersItems.Write(TacheSplioAPI.GetMontant(p.unit_price.GetValueOrDefault()));
                    fileOrdersItems.Write(";");
                    // ToString on a null int? returns an empty string, so a missing quantity gives
                    // an empty cell, while missing amounts go through GetValueOrDefault and are
                    // written as GetMontant(0).
                    fileOrdersItems.Write(p.quantity.ToString());
                    fileOrdersItems.Write(";");
                    fileOrdersItems.Write(TacheSplioAPI.GetMontant(p.total_line_amount.GetValueOrDefault()));
                    fileOrdersItems.Write(";");
                    fileOrdersItems.Write(TacheSplioAPI.GetMontant(p.discount_amount.GetValueOrDefault()));
                    fileOrdersItems.Write(";");
                    fileOrdersItems.Write(TacheSplioAPI.GetMontant(p.tax_amount.GetValueOrDefault()));
                    fileOrdersItems.WriteLine();
                }
            }

        }






        #endregion




    }
}
