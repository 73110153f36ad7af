# Remplaçants de serveurs (stubs/<Projet>, ASP.NET Core net10) : compilation, arrêt et (re)démarrage sur l'adresse que
# donne une clé de tests/Programme.Tests/app.config (127.0.0.1). Celui qui les démarre les arrête à sa sortie, sauf si
# REMPLACANT_GARDER est posé. Sourcé par outils/demon.sh, outils/plateformesms.sh et outils/splio.sh.

# adresse_remplacant Cle
adresse_remplacant() {
    sed -n "s/.*key=\"$1\" value=\"\([^\"]*\)\".*/\1/p" tests/Programme.Tests/app.config
}

# arreter_remplacant Projet [programme reconnu dans sa ligne de commande, Projet.dll par défaut]
arreter_remplacant() {
    local pid i
    pid=$(cat "stubs/$1/bin/remplacant.pid" 2>/dev/null) || return 0
    if grep -qa "${2:-$1.dll}" "/proc/$pid/cmdline" 2>/dev/null; then
        kill "$pid"
        for i in $(seq 50); do kill -0 "$pid" 2>/dev/null || break; sleep 0.1; done
        kill -9 "$pid" 2>/dev/null || true
    fi
    rm -f "stubs/$1/bin/remplacant.pid"
}

# lancer_remplacant Projet Programme Hote Port "nom dans les messages" commande… : arrête le précédent, lance la
# commande si le port est libre et attend qu'il y réponde (journal : stubs/Projet/bin/remplacant.log)
lancer_remplacant() {
    local projet=$1 programme=$2 hote=$3 port=$4 nom=$5 pid i precedent
    shift 5
    arreter_remplacant "$projet" "$programme"
    if (exec 3<>"/dev/tcp/$hote/$port") 2>/dev/null; then
        echo "le port $port de $hote est déjà pris : le remplaçant $nom ne peut pas démarrer" >&2
        return 1
    fi
    nohup "$@" >"stubs/$projet/bin/remplacant.log" 2>&1 &
    pid=$!
    echo $pid >"stubs/$projet/bin/remplacant.pid"
    if [ -z "${REMPLACANT_GARDER:-}" ]; then
        # garde l'arrêt déjà prévu à la sortie (celui d'un autre remplaçant)
        precedent=$(trap -p EXIT | sed "s/^trap -- '\(.*\)' EXIT$/\1/")
        trap "${precedent:+$precedent; }arreter_remplacant $projet $programme" EXIT
    fi
    for i in $(seq 100); do
        kill -0 "$pid" 2>/dev/null || break
        (exec 3<>"/dev/tcp/$hote/$port") 2>/dev/null && return 0
        sleep 0.2
    done
    echo "le remplaçant $nom ne répond pas sur $hote:$port" >&2
    cat "stubs/$projet/bin/remplacant.log" >&2
    return 1
}

# demarrer_remplacant Projet Cle "nom dans les messages" : projet ASP.NET Core compilé puis lancé sur l'adresse de Cle
demarrer_remplacant() {
    local projet=$1 adresse hote port sortie=stubs/$1/bin/Debug/net10.0
    adresse=$(adresse_remplacant "$2")
    hote=$(echo "$adresse" | sed 's#^[a-z]*://\([^:/]*\).*#\1#')
    port=$(echo "$adresse" | sed 's#^[a-z]*://[^:/]*:\([0-9]*\).*#\1#')
    dotnet build -nologo -v q -clp:NoSummary "stubs/$projet/$projet.csproj"
    lancer_remplacant "$projet" "$projet.dll" "$hote" "$port" "$3" \
        dotnet "$sortie/$projet.dll" --urls "http://$hote:$port" --contentRoot "$PWD/$sortie"
}
