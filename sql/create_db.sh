#!/usr/bin/env bash
# Creates the suite's PostgreSQL database from the files of sql/: the role and the database that
# Settings.xml names (dropped first when --recreate is given), then every sql/NN_*.sql in order.
# Runs as root (through the postgres account) or as a PostgreSQL superuser.
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
settings="$here/../Settings.xml"
get() { sed -n "s:.*<$1>\(.*\)</$1>.*:\1:p" "$settings" | head -n1; }
db=$(get Database); user=$(get User); pass=$(get Password); port=$(get Port)
as_pg() { if [ "$(id -u)" = 0 ]; then runuser -u postgres -- "$@"; else "$@"; fi; }
psql_su() { as_pg psql -v ON_ERROR_STOP=1 -q -p "$port" "$@"; }
if [ "${1:-}" = "--recreate" ]; then
  psql_su -d postgres -c "DROP DATABASE IF EXISTS \"$db\""
fi
psql_su -d postgres -tc "SELECT 1 FROM pg_roles WHERE rolname = '$user'" | grep -q 1 \
  || psql_su -d postgres -c "CREATE ROLE \"$user\" LOGIN SUPERUSER PASSWORD '$pass'"
if ! psql_su -d postgres -tc "SELECT 1 FROM pg_database WHERE datname = '$db'" | grep -q 1; then
  psql_su -d postgres -c "CREATE DATABASE \"$db\" OWNER \"$user\" ENCODING 'UTF8' TEMPLATE template0"
  for f in "$here"/[0-9][0-9]_*.sql; do
    [ -e "$f" ] || continue
    PGPASSWORD="$pass" psql -v ON_ERROR_STOP=1 -q -h "$(get Host)" -p "$port" -U "$user" -d "$db" -f "$f"
  done
fi
