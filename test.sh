#!/usr/bin/env bash
# Builds everything and runs all tests: starts PostgreSQL and creates the database where they are
# missing, then runs the xunit tests under Mono and Xvfb.
set -euo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
if command -v pg_lsclusters >/dev/null && ! pg_lsclusters -h | grep -q online; then
  v=$(pg_lsclusters -h | awk 'NR==1{print $1}'); c=$(pg_lsclusters -h | awk 'NR==1{print $2}')
  pg_ctlcluster "$v" "$c" start
fi
sql/create_db.sh --recreate
dotnet build Retail.slnx -nologo -v:q -clp:NoSummary
if [ -z "${DISPLAY:-}" ]; then
  Xvfb :99 -screen 0 1280x1024x24 >/dev/null 2>&1 &
  xvfb=$!; trap 'kill $xvfb 2>/dev/null || true' EXIT
  export DISPLAY=:99
fi
dotnet test tests/Tests.csproj --no-build -nologo
