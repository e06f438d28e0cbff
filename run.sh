#!/usr/bin/env bash
# Starts one of the programs from the build folder under Mono: ./run.sh FrontEnd | RepDaemon | upgrade_db [args]
# (FrontEnd needs a display: under Xvfb, DISPLAY=:99 after `Xvfb :99 &`).
set -euo pipefail
cd "$(dirname "$0")/bin"
export MONO_IOMAP=all
prog=$1; shift
exec mono "$prog.exe" "$@"
