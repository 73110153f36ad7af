#!/usr/bin/env bash
# Démarre le programme : ./start.sh (fenêtre principale) ou ./start.sh --cron "<titre de la tâche>" <parametres.xml>
# (POLARIS_BASE : nom d'une autre base que polaris)
set -euo pipefail
cd "$(dirname "$0")"
. outils/environnement.sh
installer_manquants
demarrer_postgresql
creer_base "${POLARIS_BASE:-polaris}"
exe=000_Programme/bin/Debug/net48/Programme.exe
if [ ! -e "$exe" ] || [ -n "$(find 000_Programme 00[1-8]_* -newer "$exe" \( -name '*.cs' -o -name '*.csproj' -o -name '*.config' \) -print -quit)" ]; then
    dotnet build -v q -nologo -clp:ErrorsOnly 000_Programme/Programme.csproj >&2
fi
if [ "${1:-}" = --cron ] || [ -n "${DISPLAY:-}" ]; then
    exec mono "$exe" "$@"
fi
exec xvfb-run -a -s "-screen 0 1280x1024x24" mono "$exe" "$@"
