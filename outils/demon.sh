# Remplaçant de l'API REST du démon (stubs/DaemonApi, ASP.NET Core net10) : compilation, arrêt et (re)démarrage
# sur l'adresse « DemonApi » de tests/Programme.Tests/app.config (127.0.0.1).
# Sourcé par test.sh (demarrer_demon, arrêté à la sortie) ; à la main : outils/demon.sh demarrer|arreter
DEMON_SORTIE=stubs/DaemonApi/bin/Debug/net10.0

adresse_demon() {
    sed -n 's/.*key="DemonApi" value="\([^"]*\)".*/\1/p' tests/Programme.Tests/app.config
}

arreter_demon() {
    local pid i
    pid=$(cat stubs/DaemonApi/bin/demon.pid 2>/dev/null) || return 0
    if grep -qa DaemonApi.dll "/proc/$pid/cmdline" 2>/dev/null; then
        kill "$pid"
        for i in $(seq 50); do kill -0 "$pid" 2>/dev/null || break; sleep 0.1; done
        kill -9 "$pid" 2>/dev/null || true
    fi
    rm -f stubs/DaemonApi/bin/demon.pid
}

demarrer_demon() {
    local adresse hote port pid i
    adresse=$(adresse_demon)
    hote=$(echo "$adresse" | sed 's#^[a-z]*://\([^:/]*\).*#\1#')
    port=$(echo "$adresse" | sed 's#^[a-z]*://[^:/]*:\([0-9]*\).*#\1#')
    dotnet build -nologo -v q -clp:NoSummary stubs/DaemonApi/DaemonApi.csproj
    arreter_demon
    if (exec 3<>"/dev/tcp/$hote/$port") 2>/dev/null; then
        echo "le port $port de $hote est déjà pris : le remplaçant du démon ne peut pas démarrer" >&2
        return 1
    fi
    nohup dotnet "$DEMON_SORTIE/DaemonApi.dll" --urls "http://$hote:$port" --contentRoot "$PWD/$DEMON_SORTIE" \
        >stubs/DaemonApi/bin/demon.log 2>&1 &
    pid=$!
    echo $pid >stubs/DaemonApi/bin/demon.pid
    [ -n "${DEMON_GARDER:-}" ] || trap arreter_demon EXIT
    for i in $(seq 100); do
        kill -0 "$pid" 2>/dev/null || break
        (exec 3<>"/dev/tcp/$hote/$port") 2>/dev/null && return 0
        sleep 0.2
    done
    echo "le remplaçant du démon ne répond pas sur $adresse" >&2
    cat stubs/DaemonApi/bin/demon.log >&2
    return 1
}

if [ "${BASH_SOURCE[0]}" = "$0" ]; then
    set -euo pipefail
    cd "$(dirname "$0")/.."
    case "${1:-}" in
        demarrer) DEMON_GARDER=1 demarrer_demon; echo "remplaçant du démon : $(adresse_demon)" ;;
        arreter) arreter_demon ;;
        *) echo "usage : outils/demon.sh demarrer|arreter" >&2; exit 2 ;;
    esac
fi
