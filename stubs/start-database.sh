#!/usr/bin/env bash
# Stand-in for the Oracle server: starts this machine's PostgreSQL (as root), makes the role that the
# connection strings log in as, and the two databases for oracleConnectionString and oracleCopyStr,
# and loads src/DataBaseDLL/schema.sql into both. Running it again does no harm.
set -e
cd "$(dirname "$0")/.."
command -v pg_ctlcluster >/dev/null || { apt-get update && apt-get install -y postgresql; }
service postgresql start
as_postgres() { su postgres -c "psql -v ON_ERROR_STOP=1 -tAc \"$1\""; }
[ "$(as_postgres "SELECT 1 FROM pg_roles WHERE rolname = 'security'")" = 1 ] ||
    as_postgres "CREATE ROLE security LOGIN PASSWORD 'security'"
for db in security security_copy; do
    [ "$(as_postgres "SELECT 1 FROM pg_database WHERE datname = '$db'")" = 1 ] ||
        as_postgres "CREATE DATABASE $db OWNER security"
    PGPASSWORD=security PGOPTIONS="-c client_min_messages=warning" psql -q -v ON_ERROR_STOP=1 -h localhost -U security -d $db -f src/DataBaseDLL/schema.sql
done
