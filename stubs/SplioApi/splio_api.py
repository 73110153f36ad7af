#!/usr/bin/env python3
# REMPLAÇANT des deux API web de Splio (le service de Splio ne peut pas être joint ici), en HTTPS sur 127.0.0.1 :
#  - Data API 1.8 sous /api/data/1.8/ (authentification Basic univers:clé, demandée par un 401 WWW-Authenticate) :
#    contact, product, store, order, lists, fields, blacklist ;
#  - Marketing Automation API ailleurs : POST authenticate {"api_key"} -> {"token"}, puis « Authorization: bearer
#    <jeton> » sur chaque requête (sinon 401) : data/contacts (clé : e-mail ou champ ID_POLARIS), subscribe,
#    data/v1/products|stores|orders, lists, fields, blacklist.
# Il garde en mémoire, d'après les requêtes reçues, contacts, magasins, produits, ventes, listes et abonnements ;
# ce qu'il ne tient pas : 404 {"code":"404"}. Chaque requête est écrite dans le journal (--journal) avec son corps ;
# GET /_etat rend tout l'état gardé (lecture de ce que le remplaçant a reçu). Lancé par outils/splio.sh.
import argparse, base64, json, re, ssl, threading, urllib.parse, uuid
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer

p = argparse.ArgumentParser()
p.add_argument("--hote", default="127.0.0.1")
p.add_argument("--port", type=int, default=8443)
p.add_argument("--certificat", required=True)
p.add_argument("--cle", required=True)
p.add_argument("--univers", default="essai")
p.add_argument("--cle-api", default="cle-essai")
p.add_argument("--journal", default=None)
a = p.parse_args()

verrou = threading.Lock()
etat = {"contacts": [], "stores": {}, "products": {}, "orders": {}, "blacklist": [], "lists": {}, "fields": {},
        "contacts18": {}, "stores18": {}, "products18": {}, "orders18": {}, "blacklist18": []}
jetons = set()
PREFIXE_18 = "/api/data/1.8/"


def cles_contact(c):
    """Clés d'un contact de l'API Marketing Automation : son e-mail et son champ ID_POLARIS"""
    cles = [c.get("email")] + [f.get("value") for f in c.get("custom_fields") or [] if f.get("name") == "ID_POLARIS"]
    return [k for k in cles if k]


def contact(cle):
    return next((c for c in etat["contacts"] if cle in cles_contact(c)), None)


def noter(c):
    """Listes et champs rencontrés (GET lists/, fields/)"""
    for l in c.get("lists") or []:
        etat["lists"].setdefault(str(l.get("id")), {"id": str(l.get("id")), "name": l.get("name") or ""})
    for f in c.get("custom_fields") or c.get("fields") or []:
        if f.get("name"):
            etat["fields"].setdefault(f["name"], {"id": f.get("id") or str(len(etat["fields"])), "name": f["name"]})


def fusion(ancien, nouveau):
    """PATCH : les membres reçus remplacent les anciens, les champs personnalisés sont fusionnés par nom"""
    for k, v in nouveau.items():
        if k in ("custom_fields", "fields") and ancien.get(k):
            par_nom = {f.get("name") or f.get("id"): f for f in ancien[k]}
            for f in v:
                par_nom[f.get("name") or f.get("id")] = f
            ancien[k] = list(par_nom.values())
        elif v is not None:
            ancien[k] = v
    return ancien


class Gestion(BaseHTTPRequestHandler):
    protocol_version = "HTTP/1.1"

    def log_message(self, *args):
        pass

    def repondre(self, statut, corps=None, entetes=None):
        donnees = b"" if corps is None else json.dumps(corps, ensure_ascii=False).encode()
        self.send_response(statut)
        for k, v in (entetes or {}).items():
            self.send_header(k, v)
        self.send_header("Content-Type", "application/json; charset=utf-8")
        self.send_header("Content-Length", str(len(donnees)))
        self.end_headers()
        self.wfile.write(donnees)
        return statut

    def erreur(self, code, nom=""):
        return self.repondre(code, {"code": str(code), "name": nom, "description": nom})

    def traiter(self):
        longueur = int(self.headers.get("Content-Length") or 0)
        brut = self.rfile.read(longueur).decode("utf-8") if longueur else ""
        chemin = re.sub("/+", "/", urllib.parse.urlsplit(self.path).path)
        with verrou:
            statut = self.router(self.command, chemin, json.loads(brut) if brut.strip() else None)
        if a.journal:
            with open(a.journal, "a", encoding="utf-8") as j:
                j.write(f"{self.command} {chemin} {statut} {brut}\n")

    do_GET = do_POST = do_PUT = do_PATCH = do_DELETE = traiter

    def router(self, methode, chemin, corps):
        if chemin == "/_etat":
            return self.repondre(200, etat)
        if chemin.startswith(PREFIXE_18):
            return self.api18(methode, [urllib.parse.unquote(s) for s in chemin[len(PREFIXE_18):].strip("/").split("/")], corps)
        morceaux = [urllib.parse.unquote(s) for s in chemin.strip("/").split("/")]
        if morceaux == ["authenticate"] and methode == "POST":
            if (corps or {}).get("api_key") != a.cle_api:
                return self.erreur(401, "invalid api key")
            jeton = uuid.uuid4().hex
            jetons.add(jeton)
            return self.repondre(200, {"token": jeton})
        autorisation = self.headers.get("Authorization") or ""
        if not autorisation.lower().startswith("bearer ") or autorisation[7:].strip() not in jetons:
            return self.erreur(401, "missing or invalid token")
        return self.api(methode, morceaux, corps)

    # --- Marketing Automation API
    def api(self, m, s, corps):
        if s[:2] == ["data", "contacts"]:
            if len(s) == 2 and m == "POST":
                if any(contact(k) for k in cles_contact(corps)):
                    return self.erreur(409, "contact already exists")
                etat["contacts"].append(corps)
                noter(corps)
                return self.repondre(200, corps)
            c = contact(s[2]) if len(s) > 2 else None
            if c is None:
                return self.erreur(404)
            if len(s) == 5 and s[3:] == ["lists", "subscribe"] and m == "POST":
                deja = {str(l.get("id")) for l in c.get("lists") or []}
                c["lists"] = (c.get("lists") or []) + [{"id": str(i)} for i in corps.get("list_ids") or [] if str(i) not in deja]
                noter(c)
                return self.repondre(200, c)
            if m == "GET":
                return self.repondre(200, c)
            if m == "PATCH":
                noter(corps)
                return self.repondre(200, fusion(c, corps))
            if m == "DELETE":
                etat["contacts"].remove(c)
                return self.repondre(200, {})
        tables = {"products": "products", "stores": "stores", "orders": "orders"}
        if len(s) >= 3 and s[0] == "data" and s[1] == "v1" and s[2] in tables:
            t = etat[tables[s[2]]]
            if len(s) == 3 and m == "POST":
                cle = str(corps.get("external_id"))
                if cle in t:
                    return self.erreur(409, "already exists")
                if s[2] == "orders" and contact(str(corps.get("contact_id"))) is None:
                    return self.erreur(400, "customer unknown")
                t[cle] = corps
                return self.repondre(200, corps)
            if len(s) == 4 and s[3] in t:
                if m == "GET":
                    return self.repondre(200, t[s[3]])
                if m == "PATCH":
                    return self.repondre(200, fusion(t[s[3]], {k: v for k, v in corps.items() if k != "external_id"}))
                if m == "DELETE":
                    del t[s[3]]
                    return self.repondre(200, {})
            return self.erreur(404)
        return self.communs(m, s, "blacklist")

    def communs(self, m, s, noire):
        if s == ["lists"] and m == "GET":
            return self.repondre(200, {"lists": list(etat["lists"].values())})
        if s == ["fields"] and m == "GET":
            return self.repondre(200, {"fields": list(etat["fields"].values())})
        if len(s) == 2 and s[0] == "blacklist":
            if m == "PUT":
                if s[1] not in etat[noire]:
                    etat[noire].append(s[1])
                return self.repondre(200, {})
            if m == "GET":
                return self.repondre(200, {"id": s[1]}) if s[1] in etat[noire] else self.erreur(404)
        return self.erreur(404)

    # --- Data API 1.8
    def api18(self, m, s, corps):
        autorisation = self.headers.get("Authorization") or ""
        attendu = "Basic " + base64.b64encode(f"{a.univers}:{a.cle_api}".encode()).decode()
        if autorisation != attendu:
            return self.repondre(401, {"code": "401", "name": "unauthorized", "description": "unauthorized"},
                                 {"WWW-Authenticate": 'Basic realm="splio"'})
        tables = {"contact": ("contacts18", "email"), "product": ("products18", "extid"),
                  "store": ("stores18", "extid"), "order": ("orders18", "extid")}
        if s[0] in tables:
            t, cle = etat[tables[s[0]][0]], tables[s[0]][1]
            if len(s) == 1 and m == "POST":
                if str(corps.get(cle)) in t:
                    return self.erreur(400, "already exists")
                if s[0] == "order" and corps.get("customer") not in etat["contacts18"]:
                    return self.erreur(400, "customer unknown")
                if s[0] == "contact":
                    corps.setdefault("id", str(len(t) + 1))  # identifiant Splio du contact, rendu par GET
                t[str(corps.get(cle))] = corps
                noter(corps)
                return self.repondre(200, corps)
            if len(s) == 2 and s[1] in t:
                if m == "GET":
                    return self.repondre(200, t[s[1]])
                if m == "PUT":
                    ancien = t.pop(s[1])
                    t[str(corps.get(cle) or s[1])] = fusion(ancien, corps)
                    noter(corps)
                    return self.repondre(200, t[str(corps.get(cle) or s[1])])
                if m == "DELETE":
                    del t[s[1]]
                    return self.repondre(200, {})
            return self.erreur(404)
        return self.communs(m, s, "blacklist18")


serveur = ThreadingHTTPServer((a.hote, a.port), Gestion)
contexte = ssl.SSLContext(ssl.PROTOCOL_TLS_SERVER)
contexte.load_cert_chain(a.certificat, a.cle)
serveur.socket = contexte.wrap_socket(serveur.socket, server_side=True)
serveur.serve_forever()
