#!/usr/bin/env bash
# Builds everything and runs all tests: sets up PostgreSQL and a fresh database (setup.sh --recreate), builds the
# solution, then runs the xunit tests and upgrade_db's MSTest test under Mono and Xvfb.
set -euo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
./setup.sh --recreate
dotnet build Retail.slnx -nologo -v:q -clp:NoSummary
if [ -z "${DISPLAY:-}" ]; then
  Xvfb :99 -screen 0 1280x1024x24 >/dev/null 2>&1 &
  xvfb=$!; trap 'kill $xvfb 2>/dev/null || true' EXIT
  export DISPLAY=:99
fi
dotnet test tests/Tests.csproj --no-build -nologo
dotnet test 008_TestsUnitaire/src/TestsUnitaire/TestsUnitaire.csproj --no-build -nologo
