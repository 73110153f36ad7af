/*
 * Integration tests that drive SplioUIAPI against a live service, whose address and key come from
 * the SplioAPI and SplioCle app settings. Classinit builds one shared CronArgsSplioAPI and seeds
 * two contacts before the tests run. Each test then makes its own SplioUIAPI from those arguments
 * and calls GetToken before any other request. The store, contact, product and order tests read a
 * record by id, and either create it with null as the key or change one field and save it under
 * the same id, so repeated runs switch between creation and update. Any exception becomes a failed
 * assertion carrying the full exception text.
 */
using System;
using System.Linq;
using NetworkLayer.Utilitaires;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using lansaVex;
using static lansaVex.SplioUIAPI;
using System.Net.Mail;

namespace TestsUnitaire
{
    [TestClass]
    public class TestAPIWeb
    {
        /// <summary>
        /// Runs once before the tests in this class and fills _CronArgsSplio, which every test
        /// passes to its SplioUIAPI constructor.
        /// </summary>
        [ClassInitialize]
        public static void Classinit(TestContext context)
        {
            _CronArgsSplio = new CronArgsSplioAPI { DSN = System.Configuration.ConfigurationManager.AppSettings["SplioAPI"], CleAPI = System.Configuration.ConfigurationManager.AppSettings["SplioCle"] };
            SplioUIAPI s = new SplioUIAPI(_CronArgsSplio); s.GetToken(); // contacts de l'univers que lisent TestGetClient, TestPostSubscribe et TestOrder
            // The first contact carries the email that TestGetClient looks up and an ID_POLARIS of
            // 16385, the id TestPostSubscribe uses. The second carries ID_POLARIS 1, which is the
            // contact_id given to a new order in TestOrder.
            s.SetContact(new Contact { email = "contact2@example.com", custom_fields = new[] { new fields("0", "ID_POLARIS", "16385") } });
            s.SetContact(new Contact { custom_fields = new[] { new fields("0", "ID_POLARIS", "1") } });
        }

        [ClassCleanup]
        public static void EndTest()
        { 
        }
        /// <summary>
        /// Passes when a token can be obtained with the configured settings. The catch turns any
        /// exception into Assert.Fail with the exception text, instead of leaving it as an
        /// unhandled error.
        /// </summary>
        [TestMethod]
        public void Connection()
        {
            try
            {
                SplioUIAPI _Splio = new SplioUIAPI(_CronArgsSplio);
                _Splio.GetToken();
            }
            catch (Exception ex)
            {
                Assert.Fail(ex.ToString(), ex);
            }
        }
        [TestMethod]
        public void TestMagasin()
        {
            try
            {
                SplioUIAPI _Splio = new SplioUIAPI(_CronArgsSplio);
                _Splio.GetToken();
                // A null result means store "1" was not found, so a new one is saved with null as
                // the second SetStore argument. Otherwise its name is changed and it is saved
                // under the key "1".
                SplioUIAPI.Store store = _Splio.GetStore("1");
                if (store == null)
                {
                    store = new SplioUIAPI.Store();
                    store.external_id = "1";
                    store.name = "test";
                    store = _Splio.SetStore(store, null);
                }
                else
                {
                    store.name = "test3";
                    store = _Splio.SetStore(store, "1");
                }
            }
            catch (Exception ex)
            {
                Assert.Fail(ex.ToString(), ex);
            }
        }
        [TestMethod]
        public void TestPostSubscribe()
        {
            try
            {
                SplioUIAPI _Splio = new SplioUIAPI(_CronArgsSplio);
                _Splio.GetToken();
                // This is the same string as the ID_POLARIS value seeded in Classinit.
                string id = "16385";
                var strSubscribe3 = new Subscribe();
                strSubscribe3.list_ids = new int[] { 1 };
                var v1 = _Splio.PostSubscribe(id, strSubscribe3);
                // A null response counts as a failure, while an exception is handled by the catch
                // below.
                if (v1 == null)
                {
                    Assert.Fail("erreur");
                }
            }
            catch (Exception ex)
            {
                Assert.Fail(ex.ToString(), ex);
            }
        }

        [TestMethod]
        public void TestContact()
        {
            try
            {
                SplioUIAPI _Splio = new SplioUIAPI(_CronArgsSplio);
                _Splio.GetToken();
                // When contact "2" is missing, a new contact is created whose ID_POLARIS custom
                // field holds the same "2" used for the lookup.
                SplioUIAPI.Contact contact = _Splio.GetContact("2");
                if (contact == null)
                {
                    contact = new SplioUIAPI.Contact();
                    contact.lastname = "test";
                    contact.firstname = "ftest";
                    contact.custom_fields = new SplioUIAPI.fields[] { new SplioUIAPI.fields("0", "ID_POLARIS", "2") };
                    contact = _Splio.SetContact(contact, null);
                }
                else
                {
                    contact.lastname = "test3";
                    contact = _Splio.SetContact(contact, "2");
                }
            }
            catch (Exception ex)
            {
                Assert.Fail(ex.ToString(), ex);
            }
        }
        [TestMethod]
        public void TestProduit()
        {
            // The value 10 is used here only as the product price.
            int clePolaris = 10;
            try
            {
                SplioUIAPI _Splio = new SplioUIAPI(_CronArgsSplio);
                _Splio.GetToken();
                SplioUIAPI.Product product = _Splio.GetProduct("1");
                if (product == null)
                {
                    product = new SplioUIAPI.Product();
                    product.external_id = "1";
                    product.name = "produit 1";
                    product.description = "tu";
                    // These interpolated strings produce "17" and "111".
                    product.sku = $"{17}";
                    product.category = $"{111}";
                    product.price = clePolaris;
                    product = _Splio.SetProduct(product, null);
                }
                else
                {
                    product.name = "test3";
                    product = _Splio.SetProduct(product, "1");
                }
            }
            catch (Exception ex)
            {
                Assert.Fail(ex.ToString(), ex);
            }
        }

        [TestMethod]
        public void TestOrder()
        {
            // The value 10 serves as the unit price, the line total and total_price, so the single
            // line of quantity 1 at 10 agrees with the order total. Shipping of 7.5 and tax of 2.5
            // are set separately from that total.
            int clePolaris = 10;
            try
            {
                SplioUIAPI _Splio = new SplioUIAPI(_CronArgsSplio);
                _Splio.GetToken();
                SplioUIAPI.Order order = _Splio.GetOrder("1");
                if (order == null)
                {
                    order = new SplioUIAPI.Order();
                    order.external_id = "1";
                    // Store "1" is the external id that TestMagasin creates.
                    order.contact_id = "1";
                    order.store_external_id = "1";
                    // 2018-03-16 14:14:59
                    order.ordered_at = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    order.products = new SplioUIAPI.products[] { new SplioUIAPI.products() { product_id = "1", quantity = 1, unit_price = clePolaris, total_line_amount = clePolaris } };
                    order.total_price = clePolaris;
                    order.discount_amount = 0;
                    order.shipping_amount = 7.5m;
                    order.tax_amount = 2.5m;
                    order.sales_person = "vendeur";
                    order.currency = "EUR";
                    order = _Splio.SetOrder(order, null);
                }
                else
                {
                    order.sales_person = "test3";
                    order = _Splio.SetOrder(order, "1");
                }
            }
            catch (Exception ex)
            {
                Assert.Fail(ex.ToString(), ex);
            }
        }

        /// <summary>
        /// Set in Classinit and read by every test.
        /// </summary>
        public static CronArgsSplioAPI _CronArgsSplio = null;
        static CookieAwareWebClient cwc = new CookieAwareWebClient();
        [TestMethod]
        public void TestGetClient()
        {
            try
            {
                SplioUIAPI _Splio = new SplioUIAPI(_CronArgsSplio); _Splio.GetToken();
                // The lookup is done by email rather than by id. If it returns null, the next line
                // throws and the catch fails the test.
                SplioUIAPI.Contact contact = _Splio.GetContact("contact2@example.com");
                contact.lists = new SplioUIAPI.lists[] { new SplioUIAPI.lists("0") };
                contact.email = "contact3@example.com";
                _Splio.SetContact(contact, "contact2@example.com");
            }
            catch (Exception ex)
            {
                Assert.Fail(ex.ToString(), ex);
            }
        }
        [TestMethod]
        public void TestPutClient()
        {
            try
            {
                SplioUIAPI _Splio = new SplioUIAPI(_CronArgsSplio); _Splio.GetToken();
                // Builds a contact from scratch and saves it with a null key, as the other tests
                // do when creating a record.
                SplioUIAPI.Contact contact = new SplioUIAPI.Contact();
                contact.email = "contact2@example.com";
                contact.firstname = "camille";
                contact.lastname = "durand";
                contact.lists = new SplioUIAPI.lists[] { new SplioUIAPI.lists("1") };
                contact = _Splio.SetContact(contact, null);
            }
            catch (Exception ex)
            {
                Assert.Fail(ex.ToString(), ex);
            }
        }
        [TestMethod]
        public void TestMail()
        {
            try
            {
                // Calls IsMail on a well-formed address, then builds a MailAddress whose host has
                // no dot. The test fails only if one of these calls throws.
                bool result = TemplateObjet.API.FormatString.IsMail("user.one@example.com");
                MailAddress m = new MailAddress("test.user@invalidhost");
            }
            catch (Exception ex)
            {
                Assert.Fail(ex.ToString(), ex);
            }
        }
        [TestMethod]
        public void TestGetAutre()
        {
            try
            {
                // Passes if getting the token and the lists completes without an exception; the
                // returned lists are not examined.
                SplioUIAPI _Splio = new SplioUIAPI(_CronArgsSplio); _Splio.GetToken();
                var list = _Splio.GetLists();
             }
            catch (Exception ex)
            {
                Assert.Fail(ex.ToString(), ex);
            }
        }
    }
}
