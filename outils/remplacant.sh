# Remplaçants de serveurs (stubs/<Projet>, ASP.NET Core net10) : compilation, arrêt et (re)démarrage sur l'adresse que
# donne une clé de tests/Programme.Tests/app.config (127.0.0.1). Celui qui les démarre les arrête à sa sortie, sauf si
# REMPLACANT_GARDER est posé. Sourcé par outils/demon.sh et outils/plateformesms.sh.

# adresse_remplacant Cle
adresse_remplacant() {
    sed -n "s/.*key=\"$1\" value=\"\([^\"]*\)\".*/\1/p" tests/Programme.Tests/app.config
}

# arreter_remplacant Projet
arreter_remplacant() {
    local pid i
    pid=$(cat "stubs/$1/bin/remplacant.pid" 2>/dev/null) || return 0
    if grep -qa "$1.dll" "/proc/$pid/cmdline" 2>/dev/null; then
        kill "$pid"
        for i in $(seq 50); do kill -0 "$pid" 2>/dev/null || break; sleep 0.1; done
        kill -9 "$pid" 2>/dev/null || true
    fi
    rm -f "stubs/$1/bin/remplacant.pid"
}

# demarrer_remplacant Projet Cle "nom dans les messages"
demarrer_remplacant() {
    local projet=$1 nom=$3 adresse hote port pid i precedent sortie=stubs/$1/bin/Debug/net10.0
    adresse=$(adresse_remplacant "$2")
    hote=$(echo "$adresse" | sed 's#^[a-z]*://\([^:/]*\).*#\1#')
    port=$(echo "$adresse" | sed 's#^[a-z]*://[^:/]*:\([0-9]*\).*#\1#')
    dotnet build -nologo -v q -clp:NoSummary "stubs/$projet/$projet.csproj"
    arreter_remplacant "$projet"
    if (exec 3<>"/dev/tcp/$hote/$port") 2>/dev/null; then
        echo "le port $port de $hote est déjà pris : le remplaçant $nom ne peut pas démarrer" >&2
        return 1
    fi
    nohup dotnet "$sortie/$projet.dll" --urls "http://$hote:$port" --contentRoot "$PWD/$sortie" \
        >"stubs/$projet/bin/remplacant.log" 2>&1 &
    pid=$!
    echo $pid >"stubs/$projet/bin/remplacant.pid"
    if [ -z "${REMPLACANT_GARDER:-}" ]; then
        # garde l'arrêt déjà prévu à la sortie (celui d'un autre remplaçant)
        precedent=$(trap -p EXIT | sed "s/^trap -- '\(.*\)' EXIT$/\1/")
        trap "${precedent:+$precedent; }arreter_remplacant $projet" EXIT
    fi
    for i in $(seq 100); do
        kill -0 "$pid" 2>/dev/null || break
        (exec 3<>"/dev/tcp/$hote/$port") 2>/dev/null && return 0
        sleep 0.2
    done
    echo "le remplaçant $nom ne répond pas sur $adresse" >&2
    cat "stubs/$projet/bin/remplacant.log" >&2
    return 1
}
