// Remplaçant de l'API REST du démon de l'ERP (le démon, qui exécute les tâches d'autres machines, n'est pas
// reconstruit). Il répond à chaque adresse qu'appelle solsaVex.ClientApi.Core.ClientCore, d'après l'état gardé des
// requêtes : sessions (Service/Login, Logout), tâches soumises et leurs processus, abonnements push et notifications,
// sauvegardes et maintenances demandées, journal des requêtes et journal NF525. Toute adresse sauf Service/Login
// demande une session (Authorization: Bearer <session>) : sinon 401 ; objet inconnu : 404 ; erreur : 500.
// Lancé par outils/demon.sh sur 127.0.0.1 (port : tests/Programme.Tests/app.config) ; utilisateurs dans appsettings.json.
using System.IO.Compression;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Xml.Linq;
using ApiPolaris.CommonApi.Models;
using ApiPolaris.Core.Models;
using ApiPolaris.Core.Service;
using QRCoder;
using RepCommon;
using RepDaemon.RepDaemon;
using RepDaemon.WebService2.CoreAPI.Health;
using RepDaemon.WebService2.WebServiceSession;
using WebPush;
using WebServiceCore.Api;

var builder = WebApplication.CreateBuilder(args);
builder.Logging.ClearProviders();
var app = builder.Build();
var conf = app.Configuration;
var demarrage = DateTime.Now;
var json = new JsonSerializerOptions(JsonSerializerDefaults.Web);

// État gardé des requêtes (verrou : etat)
var etat = new object();
var sessions = new Dictionary<string, ConnectedUserInfos>();
var nurs = new List<NUR>();
var journal = new List<string>();
var journalNF525 = new List<string>();
var notifications = new Dictionary<string, List<Notification>>();
var abonnements = new Dictionary<string, List<PushSubscription>>();
var taches = new Dictionary<long, JobTaskInfo>();
var processus = new Dictionary<ulong, ProcessInfo>();
var sauvegardes = new List<BackupInfo>();
var maintenances = new List<(DateTime Date, BddMaintenanceOptions Options)>();
long requetes = 0;
int noNotification = 0;
ulong noProcessus = 0;

string Utilisateur(HttpContext c) => (string)c.Items["login"];

void Notifier(string login, string message)
{
    if (!notifications.TryGetValue(login, out var liste))
        notifications[login] = liste = new List<Notification>();
    liste.Add(new Notification { Id = ++noNotification, Message = message, Date = DateTime.Now });
}

void NF525(string evenement, string detail) => journalNF525.Add($"{DateTime.Now:yyyy-MM-dd HH:mm:ss} {evenement} {detail}");

List<string> Page(List<string> lignes, int page, int pageSize) => lignes.Skip((page - 1) * pageSize).Take(pageSize).ToList();

T Filtre<T>(string filtre) where T : new() => string.IsNullOrEmpty(filtre) ? new T() : JsonSerializer.Deserialize<T>(filtre, json);

List<string> JournalFiltre(string filtre)
{
    var f = Filtre<LogFilter>(filtre);
    return journal.Where(l => string.IsNullOrEmpty(f.Text) || l.Contains(f.Text)).ToList();
}

// Lance un processus pour la tâche : il reste « EnCours » (le démon ne les exécute pas ici) jusqu'à son annulation
ProcessInfo Lancer(JobTaskInfo t, string login)
{
    var p = new ProcessInfo { Id = ++noProcessus, NoTask = t.NoTask, Title = t.Title, State = "EnCours", Started = DateTime.Now };
    processus[p.Id] = p;
    t.ProcessId = p.Id;
    t.State = p.State;
    t.Started = p.Started;
    Notifier(login, $"Tâche {t.NoTask} « {t.Title} » lancée (processus {p.Id})");
    return p;
}

// Session, journal des requêtes, erreurs
app.Use(async (c, next) =>
{
    try
    {
        string entete = c.Request.Headers.Authorization.ToString();
        lock (etat)
        {
            if (entete.StartsWith("Bearer ") && sessions.TryGetValue(entete.Substring(7), out var u))
                c.Items["login"] = u.Login;
            requetes++;
            journal.Add($"{DateTime.Now:yyyy-MM-dd HH:mm:ss} {Utilisateur(c) ?? "-"} {c.Request.Method} {c.Request.Path}{c.Request.QueryString}");
        }
        if (Utilisateur(c) == null && c.Request.Path != "/Service/Login")
        {
            c.Response.StatusCode = 401;
            await c.Response.WriteAsync("Session absente ou fermée");
            return;
        }
        await next();
    }
    catch (Exception e)
    {
        c.Response.StatusCode = 500;
        await c.Response.WriteAsync(e.Message);
    }
});

#region Session

app.MapPost("/Service/Login", (LoginRequest l, HttpContext c) =>
{
    string attendu = conf[$"Utilisateurs:{l.Login}"];
    lock (etat)
    {
        if (attendu == null || attendu != l.Password)
        {
            NF525("CONNEXION_REFUSEE", l.Login);
            return Results.Text($"Identifiants refusés pour {l.Login}", statusCode: 401);
        }
        var u = new ConnectedUserInfos { Login = l.Login, Session = Guid.NewGuid().ToString("N"), Since = DateTime.Now };
        sessions[u.Session] = u;
        string adresse = c.Connection.RemoteIpAddress?.ToString();
        if (!nurs.Any(n => n.Login == u.Login && n.Address == adresse))
            nurs.Add(new NUR { No = nurs.Count + 1, Login = u.Login, Address = adresse });
        NF525("CONNEXION", u.Login);
        return Results.Json(u);
    }
});

// Ferme la session donnée (celle de l'appel si aucune) ; false si elle n'était pas ouverte
app.MapPost("/Service/Logout", async (HttpContext c) =>
{
    string session = await JsonSerializer.DeserializeAsync<string>(c.Request.Body, json);
    if (string.IsNullOrEmpty(session))
        session = c.Request.Headers.Authorization.ToString().Substring(7);
    lock (etat)
    {
        if (!sessions.Remove(session, out var u))
            return Results.Json(false);
        NF525("DECONNEXION", u.Login);
        return Results.Json(true);
    }
});

app.MapGet("/Service/ConnectedUser", (HttpContext c) =>
{
    lock (etat)
        return Results.Json(sessions[c.Request.Headers.Authorization.ToString().Substring(7)]);
});

app.MapGet("/Service/Identity", () => Results.Json(new ServiceIdentity
{
    Name = Environment.MachineName,
    Version = typeof(ServiceIdentity).Assembly.GetName().Version.ToString(),
    StartedAt = demarrage
}));

app.MapGet("/App/CurrentEndpointInfo", (HttpContext c) => Results.Json(new CurrentEndpointInfo
{
    Url = $"{c.Request.Scheme}://{c.Request.Host}{c.Request.PathBase}/",
    RemoteAddress = c.Connection.RemoteIpAddress?.ToString()
}));

#endregion Session

#region Journaux

app.MapGet("/Service/AppLogs", (int page, int pageSize, string filter) =>
{
    lock (etat)
    {
        var lignes = JournalFiltre(filter);
        return Results.Json(new PagedLogsResults { Page = page, PageSize = pageSize, Total = lignes.Count, Lines = Page(lignes, page, pageSize) });
    }
});

app.MapGet("/Service/DownloadAppLogs", (bool gz, int page, int pageSize, string filter) =>
{
    string texte;
    lock (etat)
        texte = string.Join("\n", Page(JournalFiltre(filter), page, pageSize)) + "\n";
    byte[] octets = Encoding.UTF8.GetBytes(texte);
    if (!gz)
        return Results.File(octets, "text/plain; charset=utf-8", "applogs.log");
    var m = new MemoryStream();
    using (var z = new GZipStream(m, CompressionLevel.Optimal, true))
        z.Write(octets);
    return Results.File(m.ToArray(), "application/gzip", "applogs.log.gz");
});

app.MapGet("/Service/NF525Logs", (int page, int pageSize, string filter) =>
{
    var f = Filtre<NF525LogFilter>(filter);
    lock (etat)
    {
        var lignes = journalNF525.Where(l => string.IsNullOrEmpty(f.Event) || l.Split(' ')[2] == f.Event).ToList();
        return Results.Json(new PagedNF525LogsResults { Page = page, PageSize = pageSize, Total = lignes.Count, Lines = Page(lignes, page, pageSize) });
    }
});

#endregion Journaux

#region Base

app.MapPost("/Service/BddBackup", (BackupOptions o, HttpContext c) =>
{
    lock (etat)
    {
        var b = new BackupInfo { Id = sauvegardes.Count + 1, Label = o.Label, Login = Utilisateur(c), Requested = DateTime.Now };
        sauvegardes.Add(b);
        NF525("SAUVEGARDE", $"{b.Id} {b.Label}");
        Notifier(b.Login, $"Sauvegarde {b.Id} « {b.Label} » demandée");
        return Results.Json(b);
    }
});

app.MapGet("/Service/BddCurrentBackup", () =>
{
    lock (etat)
        return sauvegardes.Count == 0 ? Results.Text("Aucune sauvegarde demandée", statusCode: 404) : Results.Json(sauvegardes[^1]);
});

app.MapPost("/Service/BddMaintenance", (BddMaintenanceOptions o) =>
{
    lock (etat)
    {
        maintenances.Add((DateTime.Now, o));
        NF525("MAINTENANCE", $"vacuum={o.Vacuum} reindex={o.Reindex}");
    }
    return Results.NoContent();
});

app.MapGet("/Service/DbInfos", () =>
{
    lock (etat)
    {
        var d = new DbInfo { Name = conf["Base"], Backups = sauvegardes.Count, Maintenances = maintenances.Count };
        if (maintenances.Count > 0)
        {
            var (date, o) = maintenances[^1];
            d.LastMaintenance = date;
            d.LastMaintenanceOperations = string.Join(",", new[] { o.Vacuum ? "vacuum" : null, o.Reindex ? "reindex" : null }.Where(x => x != null));
        }
        return Results.Json(d);
    }
});

#endregion Base

#region Tâches et processus

// Nouvelle tâche : ses paramètres doivent être du XML (sinon erreur 500, comme le démon qui ne peut les lire)
app.MapPost("/Service/RunNewCronTask", (CronTaskDefinition d, HttpContext c) =>
{
    XDocument.Parse(d.Settings ?? "<Parametres/>");
    lock (etat)
    {
        var t = new JobTaskInfo { NoTask = taches.Count == 0 ? 1 : taches.Keys.Max() + 1, Title = d.Title };
        taches[t.NoTask] = t;
        Lancer(t, Utilisateur(c));
    }
    return Results.NoContent();
});

app.MapPost("/Service/RunCronTask", ([Microsoft.AspNetCore.Mvc.FromBody] long noTask, HttpContext c) =>
{
    lock (etat)
    {
        if (!taches.TryGetValue(noTask, out var t))
            return Results.Text($"Tâche {noTask} inconnue", statusCode: 404);
        Lancer(t, Utilisateur(c));
    }
    return Results.NoContent();
});

app.MapGet("/Service/JobInfos", () =>
{
    lock (etat)
        return Results.Json(taches.Values.OrderBy(t => t.NoTask).ToList());
});

app.MapGet("/Service/ProcessInfo", (ulong id) =>
{
    lock (etat)
        return processus.TryGetValue(id, out var p) ? Results.Json(p) : Results.Text($"Processus {id} inconnu", statusCode: 404);
});

// Annule un processus en cours ; false s'il ne l'était plus
app.MapPost("/Service/ProcessCancel", ([Microsoft.AspNetCore.Mvc.FromBody] ulong id, HttpContext c) =>
{
    lock (etat)
    {
        if (!processus.TryGetValue(id, out var p))
            return Results.Text($"Processus {id} inconnu", statusCode: 404);
        if (p.State != "EnCours")
            return Results.Json(false);
        p.State = "Annulé";
        if (taches[p.NoTask].ProcessId == id)
            taches[p.NoTask].State = p.State;
        Notifier(Utilisateur(c), $"Processus {id} annulé");
        return Results.Json(true);
    }
});

app.MapGet("/Service/NURsList", () =>
{
    lock (etat)
        return Results.Json(nurs.ToList());
});

#endregion Tâches et processus

#region Système

app.MapGet("/Service/SystemInfos", () => Results.Json(new EnvironmentInfos
{
    MachineName = Environment.MachineName,
    OSVersion = Environment.OSVersion.ToString(),
    ProcessorCount = Environment.ProcessorCount,
    Runtime = Environment.Version.ToString()
}));

app.MapGet("/Service/SystemUsage", () =>
{
    lock (etat)
        return Results.Json(new ServiceUsage { Sessions = sessions.Count, Requests = requetes, WorkingSet = Environment.WorkingSet });
});

// Banc d'essai réel : nbUsers fils calculent des SHA-256 pendant testDuration secondes
app.MapGet("/Service/Benchmark", async (int nbUsers, int testDuration) =>
{
    var fin = DateTime.UtcNow.AddSeconds(testDuration);
    long[] operations = await Task.WhenAll(Enumerable.Range(0, nbUsers).Select(n => Task.Run(() =>
    {
        long ops = 0;
        byte[] donnees = BitConverter.GetBytes(n);
        while (DateTime.UtcNow < fin)
        {
            donnees = SHA256.HashData(donnees);
            ops++;
        }
        return ops;
    })));
    return Results.Json(new BenchmarkResult { NbUsers = nbUsers, TestDuration = testDuration, Operations = operations.Sum() });
});

#endregion Système

#region App et push

app.MapPost("/App/PushSubscription", (PushSubscription s, HttpContext c) =>
{
    lock (etat)
    {
        string login = Utilisateur(c);
        if (!abonnements.TryGetValue(login, out var liste))
            abonnements[login] = liste = new List<PushSubscription>();
        liste.RemoveAll(a => a.Endpoint == s.Endpoint);
        liste.Add(s);
        Notifier(login, $"Abonnement push enregistré : {s.Endpoint}");
    }
    return Results.NoContent();
});

app.MapGet("/App/Notifications", (HttpContext c) =>
{
    lock (etat)
        return Results.Json(notifications.TryGetValue(Utilisateur(c), out var l) ? l.ToList() : new List<Notification>());
});

// Preuve de la clé partagée : HMAC-SHA256 du guid avec la clé ; 400 si guid n'en est pas un
app.MapGet("/App/SharedKeyProof", (string guid) =>
{
    if (!Guid.TryParse(guid, out var g))
        return Results.Text($"Guid invalide : {guid}", statusCode: 400);
    return Results.Json(Convert.ToHexString(HMACSHA256.HashData(Encoding.UTF8.GetBytes(conf["CleePartagee"]), g.ToByteArray())));
});

#endregion App et push

#region Utilitaires

app.MapGet("/Service/QRCodeFor", (string data, int scale) =>
{
    using var generateur = new QRCodeGenerator();
    using var code = generateur.CreateQrCode(data, QRCodeGenerator.ECCLevel.M);
    return Results.File(new PngByteQRCode(code).GetGraphic(scale), "image/png");
});

// Adresse https du démon : donnée, ou en redirection
app.MapGet("/Service/RedirectToSSL", (bool onlyGetAddress, HttpContext c) =>
{
    string adresse = $"https://{c.Request.Host.Host}:{conf["PortSSL"]}/";
    return onlyGetAddress ? Results.Json(adresse) : Results.Redirect(adresse);
});

// Réparation des photos d'un article (à toutes les tailles si Undefined) : notée au journal
app.MapPost("/Service/PhotoRepair", async (PhotoSize size, HttpContext c) =>
{
    string photo = await JsonSerializer.DeserializeAsync<string>(c.Request.Body, json);
    if (string.IsNullOrEmpty(photo))
        return Results.Text("Photo non donnée", statusCode: 400);
    lock (etat)
        journal.Add($"{DateTime.Now:yyyy-MM-dd HH:mm:ss} {Utilisateur(c)} réparation photo {photo} taille {size}");
    return Results.NoContent();
});

#endregion Utilitaires

app.Run();
