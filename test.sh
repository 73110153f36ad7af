#!/usr/bin/env bash
# Tests : installe ce qui manque, démarre PostgreSQL et les serveurs des tests, recrée la base de test
# depuis 000_Programme/sql/schema.sql, compile la solution et lance tous les tests sous Xvfb.
set -euo pipefail
cd "$(dirname "$0")"
. outils/environnement.sh
installer_manquants
demarrer_postgresql
. outils/serveurs.sh && demarrer_serveurs
creer_base "${POLARIS_BASE_TEST:-polaris_test}" recreer
. outils/demon.sh && demarrer_demon
. outils/splio.sh && demarrer_splio
. outils/plateformesms.sh && demarrer_plateforme_sms
dotnet build -nologo -v q Programme.sln
sortie=$(mktemp)
xvfb-run -a -s "-screen 0 1280x1024x24" dotnet test --no-build -nologo Programme.sln | tee "$sortie"
# ligne de bilan : N passed, N failed
sed -n 's/.*Failed: *\([0-9]*\), Passed: *\([0-9]*\), Skipped: *\([0-9]*\).*/tests: \2 passed, \1 failed, \3 skipped/p' "$sortie"
