/*
 * These tests run ClientCore against the daemon API stub whose address comes from the DemonApi app
 * setting, logging in as demo. Each test makes its own client, mostly through Client(), calls the
 * synchronous and asynchronous form of each endpoint and checks that both agree or that state
 * moves on between them. Unique GUID text (log markers, backup labels, task titles, push
 * endpoints) keeps assertions on shared stub state to the rows each test created. Statut turns an
 * ApiException, whether thrown directly or wrapped by Task.Wait(), into its HTTP status. It is
 * used wherever a test expects an error response.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using ApiPolaris.Core.Models;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using RepCommon;
using RepDaemon.WebService2.CoreAPI.Health;
using solsaVex.ClientApi.Core;
using TemplateObjet.API;
using WebPush;

namespace Programme.Tests.ClientApi
{
    /// <summary>
    /// ClientCore contre le remplaçant de l'API du démon (stubs/DaemonApi, utilisateur demo/demo de son appsettings.json)
    /// </summary>
    [TestClass]
    public class TestsClientCore
    {
        /// <summary>
        /// Read once from the test configuration; every client and the endpoint URL assertion in
        /// Session_Login_Utilisateur_Logout rely on this exact string.
        /// </summary>
        private static readonly string Adresse = ConfigurationManager.AppSettings["DemonApi"];

        private static ClientCore Client()
        {
            // With AuthRequestInfo the client logs in by itself; Session_RouverteApres401 relies
            // on it logging in again after a 401.
            return new ClientCore(Adresse, new ClientCore.AuthRequestInfo { Login = "demo", Password = "demo" });
        }

        /// <summary>
        /// Runs the call and returns the status of the ApiException it raises. A synchronous call
        /// throws the ApiException itself, while a Task.Wait() wraps it in an AggregateException,
        /// hence the second filtered catch. Any other exception propagates and fails the test. If
        /// the call succeeds the test fails; the return after Assert.Fail is never reached because
        /// Assert.Fail throws, but the compiler needs it.
        /// </summary>
        private static HttpStatusCode Statut(Action appel)
        {
            try
            {
                appel();
            }
            catch (ClientCore.ApiException e)
            {
                return e.StatusCode;
            }
            catch (AggregateException e) when (e.InnerException is ClientCore.ApiException a)
            {
                return a.StatusCode;
            }
            Assert.Fail("aucune erreur");
            return 0;
        }

        [TestMethod]
        public async Task Session_Login_Utilisateur_Logout()
        {
            // No credentials at all, so both a wrong password and an identity request must come
            // back as 401.
            ClientCore anonyme = new ClientCore(Adresse);
            Assert.AreEqual(HttpStatusCode.Unauthorized, Statut(() => anonyme.ServicePostLogin(new LoginRequest { Login = "demo", Password = "faux" })));
            Assert.AreEqual(HttpStatusCode.Unauthorized, Statut(() => anonyme.ServiceGetIdentity()));

            ConnectedUserInfos u = anonyme.ServicePostLogin(new LoginRequest { Login = "demo", Password = "demo" });
            // Two logins for the same user must yield two distinct sessions; u2 is later ended
            // from the session built on u.
            ConnectedUserInfos u2 = await anonyme.ServicePostLoginAsync(new LoginRequest { Login = "demo", Password = "demo" });
            Assert.AreNotEqual(u.Session, u2.Session);
            // AuthInfo sends the given header as is, so the session token is passed as a bearer
            // value.
            ClientCore session = new ClientCore(Adresse, new ClientCore.AuthInfo { Header = "Authorization", Value = "Bearer " + u.Session });
            Assert.AreEqual(u.Session, session.ServiceGetConnectedUser().Session);
            Assert.AreEqual("demo", (await session.ServiceGetConnectedUserAsync()).Login);
            Assert.IsFalse(string.IsNullOrEmpty(session.ServiceGetIdentity().Name));
            Assert.AreEqual(session.ServiceGetIdentity().StartedAt, (await session.ServiceGetIdentityAsync()).StartedAt);
            Assert.AreEqual(Adresse, session.AppGetCurrentEndpointInfo().Url);
            // The assertion expects the stub to see the test as calling from the loopback address.
            Assert.AreEqual("127.0.0.1", (await session.AppGetCurrentEndpointInfoAsync()).RemoteAddress);

            // An explicit id ends that other session (u2); passing null ends the caller's own
            // session u, which is why both following calls return 401.
            Assert.IsTrue(await session.ServicePostLogoutAsync(u2.Session));
            Assert.IsTrue(session.ServicePostLogout(null));
            Assert.AreEqual(HttpStatusCode.Unauthorized, Statut(() => session.ServiceGetConnectedUser()));
            // The async form is forced through Wait() so that Statut's AggregateException branch
            // is exercised.
            Assert.AreEqual(HttpStatusCode.Unauthorized, Statut(() => session.ServiceGetConnectedUserAsync().Wait()));
        }

        [TestMethod]
        public async Task Session_RouverteApres401()
        {
            using (ClientCore c = Client())
            {
                // The first call makes the client log in, so u.Session is the session it opened
                // itself.
                ConnectedUserInfos u = c.ServiceGetConnectedUser();
                Assert.IsTrue(c.ServicePostLogout(u.Session));
                // Right after the logout the synchronous call still fails with 401. The async call
                // that follows succeeds with a new session, showing that the client logs in again
                // after a 401.
                Assert.AreEqual(HttpStatusCode.Unauthorized, Statut(() => c.ServiceGetConnectedUser()));
                Assert.AreNotEqual(u.Session, (await c.ServiceGetConnectedUserAsync()).Session);
            }
        }

        [TestMethod]
        public async Task Journaux_Pages_Filtres_Flux()
        {
            // A fresh marker makes the log filters match only the lines this test writes, whatever
            // else the stub has logged.
            string marque = Guid.NewGuid().ToString("N");
            using (ClientCore c = Client())
            {
                c.ServicePostPhotoRepair(marque, PhotoSize.Large);
                await c.ServicePostPhotoRepairAsync(marque);
                // Two repairs match the filter. With page size 1, page 1 holds the Large request
                // and page 2 the async one made without a size, which is logged as Undefined;
                // Total counts all matches, not the page.
                var page = c.ServiceGetAppLogs(1, 1, new LogFilter { Text = "photo " + marque });
                Assert.AreEqual(2, page.Total);
                Assert.AreEqual(1, page.Lines.Count);
                StringAssert.EndsWith(page.Lines[0], "taille Large");
                StringAssert.EndsWith((await c.ServiceGetAppLogsAsync(2, 1, new LogFilter { Text = "photo " + marque })).Lines[0], "taille Undefined");

                List<string> lignes = null;
                string nom = null;
                // By default the download is gzip-compressed and named applogs.log.gz. The second
                // download, passed false, is read directly as plain text; both must hold the same
                // two lines.
                c.ServiceGetDownloadAppLogs(a =>
                {
                    nom = a.FileName;
                    using (StreamReader r = new StreamReader(new GZipStream(a.Stream, CompressionMode.Decompress)))
                        lignes = r.ReadToEnd().Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries).ToList();
                }, filter: new LogFilter { Text = "réparation photo " + marque });
                Assert.AreEqual("applogs.log.gz", nom);
                Assert.AreEqual(2, lignes.Count);
                string texte = null;
                await c.ServiceGetDownloadAppLogsAsync(async a => texte = await new StreamReader(a.Stream).ReadToEndAsync(), false, filter: new LogFilter { Text = "réparation photo " + marque });
                Assert.AreEqual(2, texte.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries).Length);

                // The call makes sure this client has logged in, so the CONNEXION filter has at
                // least one line for demo.
                c.ServiceGetConnectedUser();
                var nf = c.ServiceGetNF525Logs(1, 1000, new NF525LogFilter { Event = "CONNEXION" });
                Assert.IsTrue(nf.Total > 0 && nf.Lines.All(l => l.Contains(" CONNEXION demo")));
                Assert.AreEqual(nf.Total, (await c.ServiceGetNF525LogsAsync(1, 1000, new NF525LogFilter { Event = "CONNEXION" })).Total);
            }
        }

        [TestMethod]
        public async Task Base_Sauvegarde_Maintenance_Infos()
        {
            using (ClientCore c = Client())
            {
                string libelle = Guid.NewGuid().ToString("N");
                // Backup ids are expected to be consecutive, so the second backup gets the first
                // id plus one, provided nothing else backs up in between.
                BackupInfo b = c.ServicePostBddBackup(new BackupOptions { Label = libelle });
                Assert.AreEqual("demo", b.Login);
                Assert.AreEqual(b.Id, c.ServiceGetBddCurrentBackup().Id);
                BackupInfo b2 = await c.ServicePostBddBackupAsync(new BackupOptions { Label = libelle + "2" });
                Assert.AreEqual(b.Id + 1, b2.Id);
                Assert.AreEqual(libelle + "2", (await c.ServiceGetBddCurrentBackupAsync()).Label);

                // LastMaintenanceOperations lists the enabled options comma-joined in the order
                // vacuum then reindex. Maintenances rises by one per call, so the second call
                // gives d.Maintenances + 1.
                c.ServicePostBddMaintenance(new BddMaintenanceOptions { Vacuum = true });
                DbInfo d = c.ServiceGetDbInfos();
                Assert.AreEqual("vacuum", d.LastMaintenanceOperations);
                Assert.IsTrue(d.Backups >= 2);
                await c.ServicePostBddMaintenanceAsync(new BddMaintenanceOptions { Vacuum = true, Reindex = true });
                DbInfo d2 = await c.ServiceGetDbInfosAsync();
                Assert.AreEqual(d.Maintenances + 1, d2.Maintenances);
                Assert.AreEqual("vacuum,reindex", d2.LastMaintenanceOperations);
            }
        }

        [TestMethod]
        public async Task Taches_Lancer_Suivre_Annuler()
        {
            using (ClientCore c = Client())
            {
                string titre = "Export " + Guid.NewGuid().ToString("N");
                // A new task starts at once in state EnCours; the unique title is how it is found
                // among all jobs.
                c.ServicePostRunNewCronTask(new CronTaskDefinition { Title = titre, Settings = "<Parametres><Format>INVRPT</Format></Parametres>" });
                JobTaskInfo t = c.ServiceGetJobInfos().Single(j => j.Title == titre);
                Assert.AreEqual("EnCours", t.State);
                ProcessInfo p = c.ServiceGetProcessInfo(t.ProcessId);
                Assert.AreEqual(t.NoTask, p.NoTask);

                // Cancelling returns true the first time, then false once the process is already
                // Annulé.
                Assert.IsTrue(c.ServicePostProcessCancel(p.Id));
                Assert.AreEqual("Annulé", (await c.ServiceGetProcessInfoAsync(p.Id)).State);
                Assert.IsFalse(await c.ServicePostProcessCancelAsync(p.Id));
                Assert.AreEqual("Annulé", (await c.ServiceGetJobInfosAsync()).Single(j => j.Title == titre).State);

                // Rerunning an existing task by NoTask starts a new process, so ProcessId changes
                // on each run while the title and NoTask stay.
                await c.ServicePostRunCronTaskAsync(t.NoTask);
                // Service_JobInfosAsync and Service_NurListAsync take extra arguments, given here
                // as null and a default cancellation token; they must match the plain forms.
                JobTaskInfo t2 = (await c.Service_JobInfosAsync(null, default)).Single(j => j.Title == titre);
                Assert.AreEqual("EnCours", t2.State);
                Assert.AreNotEqual(p.Id, t2.ProcessId);
                c.ServicePostRunCronTask(t.NoTask);
                Assert.AreNotEqual(t2.ProcessId, c.ServiceGetJobInfos().Single(j => j.Title == titre).ProcessId);
                await c.ServicePostRunNewCronTaskAsync(new CronTaskDefinition { Title = titre + "b" });
                // New tasks are numbered consecutively, so the task created next gets t.NoTask +
                // 1.
                Assert.AreEqual(t.NoTask + 1, c.ServiceGetJobInfos().Single(j => j.Title == titre + "b").NoTask);

                Assert.IsTrue(c.ServiceGetNURsList().Any(n => n.Login == "demo" && n.Address == "127.0.0.1"));
                Assert.AreEqual(c.ServiceGetNURsList().Count, (await c.ServiceGetNURsListAsync()).Count);
                Assert.AreEqual(c.ServiceGetNURsList().Count, (await c.Service_NurListAsync(null, default)).Count);
            }
        }

        [TestMethod]
        public async Task Systeme_Infos_Charge_BancDEssai()
        {
            using (ClientCore c = Client())
            {
                // The stub reports the processor count of the machine running the tests, so the
                // two must run on the same host.
                Assert.AreEqual(Environment.ProcessorCount, c.ServiceGetSystemInfos().ProcessorCount);
                Assert.IsFalse(string.IsNullOrEmpty((await c.ServiceGetSystemInfosAsync()).MachineName));
                ServiceUsage u = c.ServiceGetSystemUsage();
                Assert.IsTrue(u.Sessions >= 1);
                // Every request is counted, so the second usage read must show more requests than
                // the first.
                Assert.IsTrue(c.ServiceGetSystemUsage().Requests > u.Requests);

                var r = c.ServiceGetBenchmark(2, 1);
                Assert.AreEqual(2, r.NbUsers);
                Assert.IsTrue(r.Operations > 0);
                Assert.IsTrue((await c.Service_BenchmarkAsync(1, 1, null, default)).Operations > 0);
            }
        }

        [TestMethod]
        public async Task App_Push_Notifications_PreuveDeClee()
        {
            using (ClientCore c = Client())
            {
                // The unique endpoint shows up at the end of a notification message once the
                // subscription is posted.
                string point = "https://push.exemple/" + Guid.NewGuid().ToString("N");
                c.AppPostPushSubscription(new PushSubscription { Endpoint = point, P256DH = "cle", Auth = "secret" });
                Assert.IsTrue(c.AppGetNotifications().Any(n => n.Message.EndsWith(point)));
                await c.AppPostPushSubscriptionAsync(new PushSubscription { Endpoint = point + "b" });
                Assert.IsTrue((await c.AppGetNotificationsAsync()).Any(n => n.Message.EndsWith(point + "b")));

                c.AppGetSharedKeyProof(Guid.NewGuid().ToString());
                await c.AppGetSharedKeyProofAsync(Guid.NewGuid().ToString());
                // The key proof argument must parse as a GUID; any other text yields 400.
                Assert.AreEqual(HttpStatusCode.BadRequest, Statut(() => c.AppGetSharedKeyProof("pas-un-guid")));
            }
        }

        [TestMethod]
        public async Task Utilitaires_QRCode_SSL()
        {
            using (ClientCore c = Client())
            {
                byte[] petit = null, grand = null;
                // The small image uses size 2, the other the default; the header bytes and
                // image/png content type are checked, and the default size must give more bytes.
                c.ServiceGetQRCodeFor(a => { MemoryStream m = new MemoryStream(); a.Stream.CopyTo(m); petit = m.ToArray(); Assert.AreEqual("image/png", a.ContentType); }, "POLARIS-123", 2);
                await c.ServiceGetQRCodeForAsync(async a => { MemoryStream m = new MemoryStream(); await a.Stream.CopyToAsync(m); grand = m.ToArray(); }, "POLARIS-123");
                CollectionAssert.AreEqual(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, petit.Take(4).ToArray());
                Assert.IsTrue(grand.Length > petit.Length);

                // The redirect URL is the same whatever boolean is passed.
                string ssl = c.ServiceGetRedirectToSSL(true);
                StringAssert.StartsWith(ssl, "https://127.0.0.1:");
                Assert.AreEqual(ssl, await c.ServiceGetRedirectToSSLAsync(false));
            }
        }

        [TestMethod]
        public async Task Erreurs_404_500_DelaiDepasse()
        {
            using (ClientCore c = Client())
            {
                // Ids at the type maximum match no process or task, so 404 is expected. Truncated
                // or non-XML task settings make the stub fail with 500.
                Assert.AreEqual(HttpStatusCode.NotFound, Statut(() => c.ServiceGetProcessInfo(ulong.MaxValue)));
                Assert.AreEqual(HttpStatusCode.NotFound, Statut(() => c.ServicePostRunCronTaskAsync(long.MaxValue).Wait()));
                Assert.AreEqual(HttpStatusCode.InternalServerError, Statut(() => c.ServicePostRunNewCronTask(new CronTaskDefinition { Title = "x", Settings = "<Parametres>" })));
                Assert.AreEqual(HttpStatusCode.InternalServerError, Statut(() => c.ServicePostRunNewCronTaskAsync(new CronTaskDefinition { Title = "x", Settings = "pas du xml" }).Wait()));

                // XferInfo is filled by the call with the status and content type of the transfer.
                XferInfo x = new XferInfo();
                c.ServiceGetSystemUsage(apiArgs: new RestJsonApiArgs { XferInfo = x });
                Assert.AreEqual(HttpStatusCode.OK, x.StatusCode);
                StringAssert.StartsWith(x.ContentType, "application/json");

                // The timeout surfaces as a WebException with status Timeout rather than an
                // ApiException, so Statut cannot be used here; the benchmark call lasts longer
                // than the 300 given.
                WebException e = Assert.ThrowsException<WebException>(() => c.ServiceGetBenchmark(1, 3, apiArgs: new RestJsonApiArgs { Timeout = 300 }));
                Assert.AreEqual(WebExceptionStatus.Timeout, e.Status);
            }
        }
    }
}
