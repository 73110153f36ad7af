# Remplaçant de l'API REST du démon (stubs/DaemonApi, ASP.NET Core net10) : compilation, arrêt et (re)démarrage
# sur l'adresse « DemonApi » de tests/Programme.Tests/app.config (127.0.0.1).
# Sourcé par test.sh (demarrer_demon, arrêté à la sortie) ; à la main : outils/demon.sh demarrer|arreter
. "$(dirname "${BASH_SOURCE[0]}")/remplacant.sh"

adresse_demon() { adresse_remplacant DemonApi; }
arreter_demon() { arreter_remplacant DaemonApi; }
demarrer_demon() { REMPLACANT_GARDER=${DEMON_GARDER:-} demarrer_remplacant DaemonApi DemonApi "du démon"; }

if [ "${BASH_SOURCE[0]}" = "$0" ]; then
    set -euo pipefail
    cd "$(dirname "$0")/.."
    case "${1:-}" in
        demarrer) DEMON_GARDER=1 demarrer_demon; echo "remplaçant du démon : $(adresse_demon)" ;;
        arreter) arreter_demon ;;
        *) echo "usage : outils/demon.sh demarrer|arreter" >&2; exit 2 ;;
    esac
fi
