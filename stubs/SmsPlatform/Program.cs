// Remplaçant de la plateforme SMS (le service d'envoi de campagnes SMS n'est pas reconstruit). Il garde l'état des
// requêtes : travaux d'envoi (campagnes : texte, destinataires et leurs messages, coût en points, état) et crédit de
// points SMS. Créer un travail : POST /travaux ; le planifier (débite le crédit, refusé s'il ne suffit pas) :
// POST /travaux/{id}/planifier ; l'annuler : POST /travaux/{id}/annuler ; son état : GET /travaux/{id} ;
// crédit : GET /credit. Acheter du crédit est une facturation : le crédit vaut 0 (impayé) et seul un test le fixe
// (PUT /credit). GET /mailing : page web des campagnes et du crédit. Erreur : {"erreur": "..."} avec 400, 402 ou 404.
// Lancé par outils/plateformesms.sh sur 127.0.0.1 (adresse « PlateformeSMS » des fichiers app.config).
using System.Net;

var builder = WebApplication.CreateBuilder(args);
builder.Logging.ClearProviders();
builder.Services.ConfigureHttpJsonOptions(o => o.SerializerOptions.PropertyNamingPolicy = null);
var app = builder.Build();

// État gardé des requêtes (verrou : etat)
var etat = new object();
var travaux = new Dictionary<long, Travail>();
decimal credit = 0;
long noTravail = 0;

IResult Erreur(int code, string message) => Results.Json(new { erreur = message }, statusCode: code);

app.MapGet("/credit", () => { lock (etat) return Results.Json(new { credit }); });

app.MapPut("/credit", (CreditDemande d) => { lock (etat) { credit = d.credit; return Results.Json(new { credit }); } });

app.MapPost("/travaux", (Travail t) =>
{
    if (string.IsNullOrWhiteSpace(t.texte) || t.destinataires == null)
        return Erreur(400, "texte et destinataires requis");
    lock (etat)
    {
        t.id_travail = ++noTravail;
        t.Nb_Membre = t.destinataires.Count;
        t.statut = 0;
        travaux[t.id_travail] = t;
        return Results.Json(t);
    }
});

app.MapGet("/travaux/{id:long}", (long id) =>
{
    lock (etat)
        return travaux.TryGetValue(id, out var t) ? Results.Json(t) : Erreur(404, $"travail {id} inconnu");
});

app.MapPost("/travaux/{id:long}/planifier", (long id) =>
{
    lock (etat)
    {
        if (!travaux.TryGetValue(id, out var t))
            return Erreur(404, $"travail {id} inconnu");
        if (t.statut != 0)
            return Erreur(400, $"travail {id} déjà {Etats[t.statut]}");
        if (t.credit_sms_prevu > credit)
            return Erreur(402, $"crédit insuffisant : {credit} point(s) pour {t.credit_sms_prevu}");
        credit -= t.credit_sms_prevu;
        t.statut = 1;
        t.planifie = DateTime.Now;
        return Results.Json(t);
    }
});

app.MapPost("/travaux/{id:long}/annuler", (long id) =>
{
    lock (etat)
    {
        if (!travaux.TryGetValue(id, out var t))
            return Erreur(404, $"travail {id} inconnu");
        if (t.statut == 2)
            return Erreur(400, $"travail {id} déjà annulé");
        if (t.statut == 1)
            credit += t.credit_sms_prevu;
        t.statut = 2;
        return Results.Json(t);
    }
});

app.MapGet("/mailing", () =>
{
    lock (etat)
    {
        var lignes = travaux.Values.OrderByDescending(t => t.id_travail).Select(t =>
            $"<tr><td>{t.id_travail}</td><td>{WebUtility.HtmlEncode(t.texte)}</td><td>{t.Nb_Membre}</td><td>{t.credit_sms_prevu}</td><td>{Etats[t.statut]}</td></tr>");
        return Results.Content($"<html><head><title>Campagnes SMS</title></head><body><h1>Campagnes SMS</h1>" +
            $"<p>Crédit disponible : {credit} point(s) SMS</p><table><tr><th>N°</th><th>Texte</th><th>Clients</th>" +
            $"<th>Points</th><th>État</th></tr>{string.Join("", lignes)}</table></body></html>", "text/html; charset=utf-8");
    }
});

app.Run();

partial class Program
{
    static readonly string[] Etats = { "en attente", "planifié", "annulé" };
}

class CreditDemande
{
    public decimal credit { get; set; }
}

class Destinataire
{
    public string numero { get; set; }
    public string message { get; set; }
}

class Travail
{
    public long id_travail { get; set; }
    public string texte { get; set; }
    public List<Destinataire> destinataires { get; set; }
    public decimal credit_sms_prevu { get; set; }
    public int Nb_Membre { get; set; }
    public int statut { get; set; }
    public DateTime? planifie { get; set; }
}
