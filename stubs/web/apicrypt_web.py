#!/usr/bin/env python3
# Stand-in des services web Apicrypt (voir README, « Stand-ins (stubs/) ») : journal des échanges,
# auto-configuration, annuaire en ligne, mise à jour. Un petit serveur HTTP sur 127.0.0.1, utilisé comme
# mandataire (http_proxy) : les URL du programme gardent leurs noms d'hôtes. Ses réponses sont calculées
# à partir des données des serveurs de stubs/servers (stubs/run).
# usage : apicrypt_web.py PORT
import http.server
import os
import sys
import urllib.parse

ICI = os.path.dirname(os.path.abspath(__file__))
RUN = os.path.join(ICI, '..', 'run')
ROUTES = {}


def route(chemin):
	def enregistrer(f):
		ROUTES[chemin] = f
		return f
	return enregistrer


class Mandataire(http.server.BaseHTTPRequestHandler):
	def do_GET(self):
		url = urllib.parse.urlsplit(self.path)
		f = ROUTES.get(url.path)
		if f is None:
			self.send_error(404)
			return
		params = {k: v[0] for k, v in urllib.parse.parse_qs(url.query, keep_blank_values=True).items()}
		corps = f(params).encode('utf-8')
		self.send_response(200)
		self.send_header('Content-Type', 'text/xml; charset=utf-8')
		self.send_header('Content-Length', str(len(corps)))
		self.end_headers()
		self.wfile.write(corps)


if __name__ == '__main__':
	http.server.ThreadingHTTPServer(('127.0.0.1', int(sys.argv[1])), Mandataire).serve_forever()
