#!/usr/bin/env python3
"""Stand-in for the update server (sync.aspx) that PDA_bralenex's Actualizacoes asks for newer data
and software. It answers from the files in a data folder:

  bd.txt        first line: the database version; then one update line a line (D, I or U, the ID,
                then the ten fields split by ';'). Sent gzip'd as it is when its version is newer.
  software.txt  first line: the software version; second line: the program to start.

Usage: sync_server.py DATA_FOLDER [PORT]   (listens on 127.0.0.1, port 8089 by default)
"""
import gzip
import os
import sys
from http.server import BaseHTTPRequestHandler, HTTPServer


def ler(nome):
    caminho = os.path.join(PASTA, nome)
    if not os.path.exists(caminho):
        return None
    with open(caminho, 'rb') as f:
        return f.read()


def versao(conteudo):
    return int(conteudo.splitlines()[0].strip()) if conteudo else None


class Sync(BaseHTTPRequestHandler):
    def answer(self, headers, body=b''):
        self.send_response(200)
        for k, v in headers.items():
            self.send_header(k, v)
        self.send_header('Content-Length', str(len(body)))
        self.end_headers()
        self.wfile.write(body)

    def do_GET(self):
        metodo = self.headers.get('MethodName')
        if metodo == 'getLatestGenericosDatabase':
            bd = ler('bd.txt')
            local = int(self.headers.get('Local-DB-Version', '0'))
            if bd is None or versao(bd) <= local:
                return self.answer({})
            corpo = b'' if self.headers.get('Check-Only') else gzip.compress(bd)
            return self.answer({'New-Database-Version': str(versao(bd))}, corpo)
        if metodo == 'getLatestVersionInfo':
            soft = ler('software.txt')
            local = int(self.headers.get('Local-Software-Version', '0'))
            if soft is None or versao(soft) <= local:
                return self.answer({})
            return self.answer({'New-Software-Version': soft.decode('utf-8').splitlines()[1].strip()})
        self.send_error(400, 'Unknown MethodName')

    do_POST = do_GET


if __name__ == '__main__':
    PASTA = sys.argv[1]
    porta = int(sys.argv[2]) if len(sys.argv) > 2 else 8089
    HTTPServer(('127.0.0.1', porta), Sync).serve_forever()
