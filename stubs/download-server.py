#!/usr/bin/env python3
"""STAND-IN for the download server of PostgreSQL installers (http://files.example/sgbdm.php?get64bits=0|1) on
machines without it. Serves, for any URL whose path ends in sgbdm.php, the installer stand-in (the file given, see
PgInstaller.cs) under the name postgresql-<version>-1-windows[-x64].exe (Content-Disposition), GET or HEAD.
The programs reach it through their HTTP proxy setting (http_proxy=http://localhost:<port>), which points at this
machine. usage: download-server.py <port> <version> <installer file>"""
import sys, urllib.parse
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer

port, version, installer = int(sys.argv[1]), sys.argv[2], sys.argv[3]

class Handler(BaseHTTPRequestHandler):
    def do_HEAD(self):
        self.answer(False)

    def do_GET(self):
        self.answer(True)

    def answer(self, body):
        url = urllib.parse.urlsplit(self.path)
        if not url.path.endswith('/sgbdm.php'):
            self.send_error(404)
            return
        bits64 = urllib.parse.parse_qs(url.query).get('get64bits', ['0'])[0] == '1'
        name = 'postgresql-%s-1-windows%s.exe' % (version, '-x64' if bits64 else '')
        data = open(installer, 'rb').read()
        self.send_response(200)
        self.send_header('Content-Type', 'application/octet-stream')
        self.send_header('Content-Length', str(len(data)))
        self.send_header('Content-Disposition', 'attachment; filename=' + name)
        self.end_headers()
        if body:
            self.wfile.write(data)

ThreadingHTTPServer(('localhost', port), Handler).serve_forever()
