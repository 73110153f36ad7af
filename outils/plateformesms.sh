# Remplaçant de la plateforme SMS (stubs/SmsPlatform, ASP.NET Core net10) : compilation, arrêt et (re)démarrage
# sur l'adresse « PlateformeSMS » de tests/Programme.Tests/app.config (127.0.0.1).
# Sourcé par test.sh (demarrer_plateforme_sms, arrêté à la sortie) ; à la main : outils/plateformesms.sh demarrer|arreter
. "$(dirname "${BASH_SOURCE[0]}")/remplacant.sh"

adresse_plateforme_sms() { adresse_remplacant PlateformeSMS; }
arreter_plateforme_sms() { arreter_remplacant SmsPlatform; }
demarrer_plateforme_sms() { REMPLACANT_GARDER=${SMS_GARDER:-} demarrer_remplacant SmsPlatform PlateformeSMS "de la plateforme SMS"; }

if [ "${BASH_SOURCE[0]}" = "$0" ]; then
    set -euo pipefail
    cd "$(dirname "$0")/.."
    case "${1:-}" in
        demarrer) SMS_GARDER=1 demarrer_plateforme_sms; echo "remplaçant de la plateforme SMS : $(adresse_plateforme_sms)" ;;
        arreter) arreter_plateforme_sms ;;
        *) echo "usage : outils/plateformesms.sh demarrer|arreter" >&2; exit 2 ;;
    esac
fi
