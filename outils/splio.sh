# Remplaçant des API web de Splio (stubs/SplioApi, Python, HTTPS) : certificat fait et approuvé pour Mono, arrêt et
# (re)démarrage sur l'adresse « SplioAPI » de tests/Programme.Tests/app.config (127.0.0.1:port), compte « SplioUnivers »
# et clé « SplioCle » du même fichier. Sourcé par test.sh (demarrer_splio, arrêté à la sortie sauf si REMPLACANT_GARDER
# est posé) ; à la main : outils/splio.sh demarrer|arreter
. outils/remplacant.sh
SPLIO_ETAT=stubs/SplioApi/bin

arreter_splio() { arreter_remplacant SplioApi splio_api.py; }

# certificat du remplaçant (127.0.0.1 et localhost), approuvé dans le magasin de Mono de l'utilisateur
certificat_splio() {
    mkdir -p $SPLIO_ETAT
    if [ ! -e $SPLIO_ETAT/cert.pem ]; then
        openssl req -x509 -newkey rsa:2048 -nodes -days 3650 -subj /CN=127.0.0.1 \
            -addext "subjectAltName=IP:127.0.0.1,DNS:127.0.0.1,DNS:localhost" \
            -keyout $SPLIO_ETAT/cle.pem -out $SPLIO_ETAT/cert.pem 2>/dev/null
    fi
    # magasin « new-certs » (fichiers <empreinte du sujet>.N) que lit le TLS de Mono (btls)
    local dossier=~/.config/.mono/new-certs/Trust h n=0
    h=$(openssl x509 -in $SPLIO_ETAT/cert.pem -noout -subject_hash)
    mkdir -p $dossier
    for f in $dossier/$h.*; do cmp -s "$f" $SPLIO_ETAT/cert.pem && return 0; done
    while [ -e $dossier/$h.$n ]; do n=$((n + 1)); done
    cp $SPLIO_ETAT/cert.pem $dossier/$h.$n
}

demarrer_splio() {
    local adresse
    adresse=$(adresse_remplacant SplioAPI)
    certificat_splio
    : >$SPLIO_ETAT/requetes.log
    lancer_remplacant SplioApi splio_api.py "${adresse%%:*}" "${adresse##*:}" "de Splio" \
        python3 stubs/SplioApi/splio_api.py --hote "${adresse%%:*}" --port "${adresse##*:}" --certificat $SPLIO_ETAT/cert.pem \
        --cle $SPLIO_ETAT/cle.pem --univers "$(adresse_remplacant SplioUnivers)" --cle-api "$(adresse_remplacant SplioCle)" \
        --journal $SPLIO_ETAT/requetes.log
}

if [ "${BASH_SOURCE[0]}" = "$0" ]; then
    set -euo pipefail
    cd "$(dirname "$0")/.."
    case "${1:-}" in
        demarrer) REMPLACANT_GARDER=1 demarrer_splio; echo "remplaçant de Splio : https://$(adresse_remplacant SplioAPI)/" ;;
        arreter) arreter_splio ;;
        *) echo "usage : outils/splio.sh demarrer|arreter" >&2; exit 2 ;;
    esac
fi
