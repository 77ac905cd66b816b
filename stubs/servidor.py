#!/usr/bin/python3
"""Stand-in for the feed and upload servers the program calls (http://ligue1.feeds.example,
its two mirrors, and the three FTP servers), which can't be had here. One folder, loopback only:

- HTTP, as the proxy the program reaches through http_proxy: a GET for any host's
  .../<dir>/<file> answers <folder>/<dir>/<file>, or 404.
- FTP (pyftpdlib, Debian's python3-pyftpdlib): the three user names and passwords of
  src/App.config; an upload to /<dir>/<file> is stored as <folder>/<dir>/<file>.

So what the administrator uploads is what Update and Live download.
Usage: /usr/bin/python3 stubs/servidor.py FOLDER [HTTP_PORT=8765] [FTP_PORT=2121]
"""
import os
import sys
import threading
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import urlsplit

from pyftpdlib.authorizers import DummyAuthorizer
from pyftpdlib.handlers import FTPHandler
from pyftpdlib.servers import FTPServer

carpeta = os.path.abspath(sys.argv[1])
puerto_http = int(sys.argv[2]) if len(sys.argv) > 2 else 8765
puerto_ftp = int(sys.argv[3]) if len(sys.argv) > 3 else 2121


class Feed(BaseHTTPRequestHandler):
    def do_GET(self):
        partes = [p for p in urlsplit(self.path).path.split("/") if p]
        fichero = os.path.join(carpeta, *partes[-2:]) if len(partes) >= 2 else None
        if fichero is None or ".." in partes or not os.path.isfile(fichero):
            self.send_error(404)
            return
        with open(fichero, "rb") as f:
            datos = f.read()
        self.send_response(200)
        self.send_header("Content-Type", "text/xml")
        self.send_header("Content-Length", str(len(datos)))
        self.end_headers()
        self.wfile.write(datos)


usuarios = DummyAuthorizer()
for n in (1, 2, 3):
    usuarios.add_user("USUARIO_FTP_%d" % n, "CLAVE_FTP_%d" % n, carpeta, perm="elradfmw")
FTPHandler.authorizer = usuarios
ftp = FTPServer(("127.0.0.1", puerto_ftp), FTPHandler)
threading.Thread(target=ftp.serve_forever, daemon=True).start()

print("feed stand-in: http 127.0.0.1:%d, ftp 127.0.0.1:%d, folder %s" % (puerto_http, puerto_ftp, carpeta), flush=True)
ThreadingHTTPServer(("127.0.0.1", puerto_http), Feed).serve_forever()
