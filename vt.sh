# Sourced by start.sh and .ci/run: starts PostgreSQL 15 when it is not running (creating the
# cluster if there is none) and creates the role and database of src/App.config if missing.
# Sets VT_BASLATILDI=1 when it started the server itself.
vt_hazirla() {
    VT_BASLATILDI=0
    if ! pg_lsclusters -h | grep -q '^15 *main'; then
        pg_createcluster 15 main >/dev/null
    fi
    if ! pg_lsclusters -h | grep -q '^15 *main .* online'; then
        pg_ctlcluster 15 main start
        VT_BASLATILDI=1
    fi
    su postgres -c "psql -qtAc \"SELECT 1 FROM pg_roles WHERE rolname = 'cydalio'\"" | grep -q 1 ||
        su postgres -c "psql -qc \"CREATE ROLE cydalio LOGIN PASSWORD 'cydalio' SUPERUSER\""
    su postgres -c "psql -qtAc \"SELECT 1 FROM pg_database WHERE datname = 'cydalio'\"" | grep -q 1 ||
        su postgres -c "psql -qc 'CREATE DATABASE cydalio OWNER cydalio'"
}

# Stops the server (fast shutdown) by the postmaster's PID, if vt_hazirla started it.
vt_durdur() {
    if [ "${VT_BASLATILDI:-0}" = 1 ] && [ -f /var/run/postgresql/15-main.pid ]; then
        kill -INT "$(head -1 /var/run/postgresql/15-main.pid)" 2>/dev/null || true
    fi
}
