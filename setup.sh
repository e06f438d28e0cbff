#!/usr/bin/env bash
# Installs with apt-get what this machine lacks (Mono, libgdiplus, Xvfb, PostgreSQL, the mail and FTP test
# servers, CUPS with its PDF printer and pdftotext), starts PostgreSQL and CUPS (the PDF printer as the default
# printer) and creates the database from sql/ where it is missing (--recreate: anew).
set -euo pipefail
cd "$(dirname "$0")"
need=()
command -v mono >/dev/null || need+=(mono-devel)
command -v Xvfb >/dev/null || need+=(xvfb xauth)
ls /usr/lib/libgdiplus.so* /usr/lib/*/libgdiplus.so* 2>/dev/null | grep -q . || need+=(libgdiplus)
command -v pg_ctlcluster >/dev/null || need+=(postgresql)
/usr/bin/python3 -c 'import aiosmtpd' 2>/dev/null || need+=(python3-aiosmtpd)
/usr/bin/python3 -c 'import pyftpdlib' 2>/dev/null || need+=(python3-pyftpdlib)
[ -x /usr/sbin/cupsd ] || need+=(cups)
[ -e /usr/lib/cups/backend/cups-pdf ] || need+=(printer-driver-cups-pdf)
command -v pdftotext >/dev/null || need+=(poppler-utils)
if [ ${#need[@]} -gt 0 ]; then
  apt-get update -q
  DEBIAN_FRONTEND=noninteractive apt-get install -y -q "${need[@]}"
fi
if ! pg_lsclusters -h | grep -q online; then
  read -r v c _ < <(pg_lsclusters -h | head -n1)
  pg_ctlcluster "$v" "$c" start
fi
# CUPS (no service manager here: cupsd started directly) and its PDF printer as the default printer; the PDFs
# land in ~/PDF of the user who prints
if ! LC_ALL=C lpstat -r 2>/dev/null | grep -qx 'scheduler is running'; then
  /usr/sbin/cupsd
  for _ in $(seq 30); do LC_ALL=C lpstat -r 2>/dev/null | grep -qx 'scheduler is running' && break; sleep 1; done
fi
LC_ALL=C lpstat -v 2>/dev/null | grep -q '^device for PDF:' \
  || lpadmin -p PDF -v cups-pdf:/ -m lsb/usr/cups-pdf/CUPS-PDF_opt.ppd -o printer-is-shared=no -E 2>/dev/null
lpadmin -d PDF
sql/create_db.sh "$@"
