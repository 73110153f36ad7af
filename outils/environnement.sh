# Fonctions communes à test.sh et start.sh : installer ce qui manque, démarrer PostgreSQL, créer une base.
export DOTNET_CLI_TELEMETRY_OPTOUT=1 DOTNET_NOLOGO=1

installer_manquants() {
    local manquants=()
    command -v mono >/dev/null || manquants+=(mono-complete)
    command -v xvfb-run >/dev/null || manquants+=(xvfb xauth)
    [ -e /usr/lib/libgdiplus.so ] || [ -e /usr/lib/libgdiplus.so.0 ] || ls /usr/lib/*/libgdiplus.so* >/dev/null 2>&1 || manquants+=(libgdiplus)
    command -v pg_ctlcluster >/dev/null || manquants+=(postgresql)
    if [ ${#manquants[@]} -gt 0 ]; then
        apt-get update -qq
        DEBIAN_FRONTEND=noninteractive apt-get install -y -qq "${manquants[@]}" >/dev/null
    fi
}

demarrer_postgresql() {
    pg_lsclusters -h | grep -q online || pg_ctlcluster 15 main start
    su postgres -c "psql -qtAc \"select 1 from pg_roles where rolname='polaris'\"" | grep -q 1 ||
        su postgres -c "psql -qc \"create role polaris login superuser password 'polaris'\""
}

# creer_base NOM [recreer] : crée la base depuis 000_Programme/sql/schema.sql (la recrée si demandé)
creer_base() {
    local base=$1
    if [ "${2:-}" = recreer ]; then
        su postgres -c "dropdb --if-exists --force $base"
    fi
    if ! su postgres -c "psql -lqt" | cut -d'|' -f1 | grep -qw "$base"; then
        su postgres -c "createdb -O polaris $base"
        PGPASSWORD=polaris psql -q -v ON_ERROR_STOP=1 -h 127.0.0.1 -U polaris -d "$base" -f 000_Programme/sql/schema.sql >/dev/null
    fi
}
