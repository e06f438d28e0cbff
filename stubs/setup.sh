#!/usr/bin/env bash
# Lays out, on a machine without Windows, the stand-ins that upgrade_db (008_TestsUnitaire/src/upgrade_db) meets on a
# shop server, so that its own flow runs here (see the stand-ins' headers in this folder):
#  - state in $STUBS_ROOT (default /var/tmp/retail-stubs): services/ (sc and WMI stand-ins), accounts/ (NET
#    stand-in), installer.exe (PgInstaller.cs compiled: the PostgreSQL installer stand-in);
#  - the current install "/Program Files/PostgreSQL/<x.y>" (this machine's PostgreSQL, as made by the installer
#    stand-in; port $PG_PORT, service postgresql-x64-<x.y>, account postgres) holding the shop database "retail"
#    (user retail) made from ../sql/;
#  - the replication service stand-in "PolarisRep" (repd.py on localhost:$REP_PORT) and /etc/polaris/repdconf.xml;
#  - the WMI service "winmgmt" (always running);
#  - the download server stand-in (download-server.py on localhost:$HTTP_PORT) offering version $1 (default: next
#    major, e.g. 16.0; give <x.y>.1 for a minor upgrade). upgrade_db reaches it with http_proxy=http://localhost:$HTTP_PORT.
# usage: stubs/setup.sh [offered version]      stubs/setup.sh --reset (removes all of it)
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
export STUBS_ROOT=${STUBS_ROOT:-/var/tmp/retail-stubs}
export PATH="$here/bin:$PATH"
PG_PORT=${PG_PORT:-5433}; REP_PORT=${REP_PORT:-7380}; HTTP_PORT=${HTTP_PORT:-8780}
root=$STUBS_ROOT

# reset: stop the services and servers, remove installs, config and state
if [ -d "$root/services" ]; then
  for s in "$root"/services/*; do [ -f "$s" ] && sc stop "$(basename "$s")" >/dev/null 2>&1 || true; done
fi
[ -f "$root/http.pid" ] && kill "$(cat "$root/http.pid")" 2>/dev/null || true
rm -rf "$root" "/Program Files/PostgreSQL" /etc/polaris/repdconf.xml; rmdir "/Program Files" 2>/dev/null || true
[ "${1:-}" = --reset ] && exit 0

version=$(pg_config --version | sed -n 's/^PostgreSQL \([0-9]*\)\.\([0-9]*\).*/\1.\2/p')
offer=${1:-$(( ${version%%.*} + 1 )).0}
mkdir -p "$root/services" "$root/accounts" "$root/setup"
mcs -nologo -out:"$root/installer.exe" "$here/PgInstaller.cs"

printf '%s\n' 'PathName=C:\Windows\system32\svchost.exe -k netsvcs' 'StartName=LocalSystem' 'StartMode=demand' \
  'StartCmd=true' 'StopCmd=true' 'StatusCmd=true' > "$root/services/winmgmt"

# the current PostgreSQL, installed by the installer stand-in
password=$(head -c 12 /dev/urandom | base64 | tr -dc 'A-Za-z0-9')
cp "$root/installer.exe" "$root/setup/postgresql-$version-1-windows-x64.exe"
mono "$root/setup/postgresql-$version-1-windows-x64.exe" --mode unattended --superaccount postgres \
  --serviceaccount postgres --servicepassword "$password" --superpassword "$password" --serverport "$PG_PORT"
current="/Program Files/PostgreSQL/$version"

# the shop database, from the project's sql/
export PGPASSWORD=$password
psql -q -h localhost -p "$PG_PORT" -U postgres -d postgres -c "CREATE ROLE retail LOGIN PASSWORD 'retail'" \
  -c "CREATE DATABASE retail OWNER retail"
for f in "$here"/../sql/[0-9][0-9]_*.sql; do
  PGPASSWORD=retail psql -q -h localhost -p "$PG_PORT" -U retail -d retail -f "$f" >/dev/null 2>&1 || echo "setup: $f failed" >&2
done
PGPASSWORD=retail psql -q -h localhost -p "$PG_PORT" -U retail -d retail \
  -c "CREATE TABLE IF NOT EXISTS profil (no_profil integer PRIMARY KEY, utilisateur text, password text)"
unset PGPASSWORD

# the replication service and its configuration
mkdir -p /etc/polaris
cat > /etc/polaris/repdconf.xml <<XML
<?xml version="1.0" encoding="utf-8"?>
<RepConfigs>
  <RepService>
    <HostName>$(hostname)</HostName>
    <ListenPort>$REP_PORT</ListenPort>
    <IsMasterRep>false</IsMasterRep>
    <BddSaveUtilities>$current/bin/</BddSaveUtilities>
    <SQLServerURL>pgsql://retail:retail@localhost:$PG_PORT/retail</SQLServerURL>
    <SQLServerROURL>pgsql://retail:retail@localhost:$PG_PORT/retail</SQLServerROURL>
  </RepService>
</RepConfigs>
XML
printf '%s\n' 'PathName="C:\Program Files\Polaris\polarisrepservice.exe"' 'StartName=LocalSystem' 'StartMode=auto' \
  "StartCmd=setsid python3 '$here/repd.py' /etc/polaris/repdconf.xml </dev/null >>'$root/repd.log' 2>&1 & echo \$! > '$root/repd.pid'; sleep 1" \
  "StopCmd=kill \$(cat '$root/repd.pid')" "StatusCmd=kill -0 \$(cat '$root/repd.pid')" > "$root/services/PolarisRep"
sc start PolarisRep >/dev/null

# the download server
setsid python3 "$here/download-server.py" "$HTTP_PORT" "$offer" "$root/installer.exe" </dev/null >>"$root/http.log" 2>&1 &
echo $! > "$root/http.pid"
echo "Stand-ins ready: PostgreSQL $version in '$current' (port $PG_PORT), replication on $REP_PORT, download server on $HTTP_PORT offering $offer"
