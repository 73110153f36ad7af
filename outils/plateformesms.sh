# Remplaçant de la plateforme SMS (stubs/SmsPlatform, ASP.NET Core net10) : compilation, arrêt et (re)démarrage
# sur l'adresse « PlateformeSMS » de tests/Programme.Tests/app.config (127.0.0.1).
# Sourcé par test.sh (demarrer_plateforme_sms, arrêté à la sortie) ; à la main : outils/plateformesms.sh demarrer|arreter
SMS_SORTIE=stubs/SmsPlatform/bin/Debug/net10.0

adresse_plateforme_sms() {
    sed -n 's/.*key="PlateformeSMS" value="\([^"]*\)".*/\1/p' tests/Programme.Tests/app.config
}

arreter_plateforme_sms() {
    local pid i
    pid=$(cat stubs/SmsPlatform/bin/plateforme.pid 2>/dev/null) || return 0
    if grep -qa SmsPlatform.dll "/proc/$pid/cmdline" 2>/dev/null; then
        kill "$pid"
        for i in $(seq 50); do kill -0 "$pid" 2>/dev/null || break; sleep 0.1; done
        kill -9 "$pid" 2>/dev/null || true
    fi
    rm -f stubs/SmsPlatform/bin/plateforme.pid
}

demarrer_plateforme_sms() {
    local adresse hote port pid i precedent
    adresse=$(adresse_plateforme_sms)
    hote=$(echo "$adresse" | sed 's#^[a-z]*://\([^:/]*\).*#\1#')
    port=$(echo "$adresse" | sed 's#^[a-z]*://[^:/]*:\([0-9]*\).*#\1#')
    dotnet build -nologo -v q -clp:NoSummary stubs/SmsPlatform/SmsPlatform.csproj
    arreter_plateforme_sms
    if (exec 3<>"/dev/tcp/$hote/$port") 2>/dev/null; then
        echo "le port $port de $hote est déjà pris : le remplaçant de la plateforme SMS ne peut pas démarrer" >&2
        return 1
    fi
    nohup dotnet "$SMS_SORTIE/SmsPlatform.dll" --urls "http://$hote:$port" --contentRoot "$PWD/$SMS_SORTIE" \
        >stubs/SmsPlatform/bin/plateforme.log 2>&1 &
    pid=$!
    echo $pid >stubs/SmsPlatform/bin/plateforme.pid
    if [ -z "${SMS_GARDER:-}" ]; then
        # garde l'arrêt déjà prévu à la sortie (celui du démon)
        precedent=$(trap -p EXIT | sed "s/^trap -- '\(.*\)' EXIT$/\1/")
        trap "${precedent:+$precedent; }arreter_plateforme_sms" EXIT
    fi
    for i in $(seq 100); do
        kill -0 "$pid" 2>/dev/null || break
        (exec 3<>"/dev/tcp/$hote/$port") 2>/dev/null && return 0
        sleep 0.2
    done
    echo "le remplaçant de la plateforme SMS ne répond pas sur $adresse" >&2
    cat stubs/SmsPlatform/bin/plateforme.log >&2
    return 1
}

if [ "${BASH_SOURCE[0]}" = "$0" ]; then
    set -euo pipefail
    cd "$(dirname "$0")/.."
    case "${1:-}" in
        demarrer) SMS_GARDER=1 demarrer_plateforme_sms; echo "remplaçant de la plateforme SMS : $(adresse_plateforme_sms)" ;;
        arreter) arreter_plateforme_sms ;;
        *) echo "usage : outils/plateformesms.sh demarrer|arreter" >&2; exit 2 ;;
    esac
fi
