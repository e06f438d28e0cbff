#!/usr/bin/env bash
# Installs with apt-get what this machine lacks (Mono, libgdiplus, Xvfb, PostgreSQL, the mail and FTP test
# servers), starts PostgreSQL and creates the database from sql/ where it is missing (--recreate: anew).
set -euo pipefail
cd "$(dirname "$0")"
need=()
command -v mono >/dev/null || need+=(mono-devel)
command -v Xvfb >/dev/null || need+=(xvfb xauth)
ls /usr/lib/libgdiplus.so* /usr/lib/*/libgdiplus.so* >/dev/null 2>&1 || need+=(libgdiplus)
command -v pg_ctlcluster >/dev/null || need+=(postgresql)
/usr/bin/python3 -c 'import aiosmtpd' 2>/dev/null || need+=(python3-aiosmtpd)
/usr/bin/python3 -c 'import pyftpdlib' 2>/dev/null || need+=(python3-pyftpdlib)
if [ ${#need[@]} -gt 0 ]; then
  apt-get update -q
  DEBIAN_FRONTEND=noninteractive apt-get install -y -q "${need[@]}"
fi
if ! pg_lsclusters -h | grep -q online; then
  read -r v c _ < <(pg_lsclusters -h | head -n1)
  pg_ctlcluster "$v" "$c" start
fi
sql/create_db.sh "$@"
