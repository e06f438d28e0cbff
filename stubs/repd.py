#!/usr/bin/env python3
"""STAND-IN for the replication service (polarisrepservice.exe) on machines without it: for each service of the
repdconf.xml given, listens on localhost:<ListenPort> and answers the RepClient.RepStream protocol (one request a
line; answer "NNN text", "NNN-text" lines going on): greeting 220; "profiles" lists the user profiles (no_profil,
utilisateur) of the service's database (SQLServerURL, read with psql) with 250, or 451 and the error; "localresync
check" 250, then the stand-in stops, as the service stops to resync (it copies no data); "quit" 221; anything else
500. usage: repd.py <repdconf.xml>"""
import os, socketserver, subprocess, sys, threading, urllib.parse
import xml.etree.ElementTree as ET

def profiles(url):
    u = urllib.parse.urlsplit(url)
    env = dict(os.environ, PGPASSWORD=urllib.parse.unquote(u.password or ''))
    r = subprocess.run(['psql', '-h', u.hostname or 'localhost', '-p', str(u.port or 5432), '-U',
                        urllib.parse.unquote(u.username or ''), '-d', u.path.lstrip('/'), '-AtX', '-F', ' ', '-c',
                        'SELECT no_profil, utilisateur FROM profil ORDER BY no_profil'],
                       capture_output=True, text=True, env=env)
    if r.returncode != 0:
        return '451', r.stderr.strip().splitlines() or ['psql %d' % r.returncode]
    rows = r.stdout.strip().splitlines()
    return '250', ['%d profils' % len(rows)] + rows

def serve(port, url):
    class Handler(socketserver.StreamRequestHandler):
        def reply(self, code, lines):
            for i, line in enumerate(lines):
                self.wfile.write(('%s%s%s\n' % (code, ' ' if i == len(lines) - 1 else '-', line)).encode())
        def handle(self):
            self.reply('220', ['repd stand-in'])
            for raw in self.rfile:
                cmd = raw.decode().strip()
                if cmd == 'profiles':
                    self.reply(*profiles(url))
                elif cmd == 'localresync check':
                    self.reply('250', ['resynchronisation locale'])
                    threading.Timer(0.5, os._exit, (0,)).start()
                elif cmd == 'quit':
                    self.reply('221', ['bye'])
                    return
                else:
                    self.reply('500', ['commande inconnue : ' + cmd])
    socketserver.ThreadingTCPServer.allow_reuse_address = True
    socketserver.ThreadingTCPServer(('localhost', port), Handler).serve_forever()

conf = ET.parse(sys.argv[1]).getroot()
threads = [threading.Thread(target=serve, args=(int(s.findtext('ListenPort')), s.findtext('SQLServerURL')))
           for s in conf.findall('RepService')]
for t in threads:
    t.start()
for t in threads:
    t.join()
