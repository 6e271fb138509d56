#!/usr/bin/env bash
# Makes PostgreSQL 15 ready for Rendanix.DataSync; safe to run again.
set -euo pipefail
if ! command -v pg_ctlcluster >/dev/null 2>&1 || [ ! -d /etc/postgresql/15/main ]; then
  apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq postgresql >/dev/null
fi
pg_ctlcluster 15 main start 2>/dev/null || true
for i in $(seq 1 30); do pg_isready -q -h 127.0.0.1 -p 5432 && break; sleep 1; done
psql_postgres() { su postgres -c "psql -v ON_ERROR_STOP=1 -tAc \"$1\""; }
[ "$(psql_postgres "SELECT 1 FROM pg_roles WHERE rolname='datasync'")" = "1" ] \
  || psql_postgres "CREATE ROLE datasync LOGIN CREATEDB PASSWORD 'datasync'"
[ "$(psql_postgres "SELECT 1 FROM pg_database WHERE datname='datasync'")" = "1" ] \
  || psql_postgres "CREATE DATABASE datasync OWNER datasync"
