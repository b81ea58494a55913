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


@route('/annuaire/recherche.php')
def annuaire(params):
	# annuaire en ligne : les fiches de stubs/annuaire.ldif qui ont un mail et contiennent chaque critère donné
	# (nom : sn ou cn, ville : l, specialite : title, departement : début de postalCode), sans tenir compte de la casse
	import base64
	import xml.sax.saxutils
	fiches = []
	with open(os.path.join(ICI, '..', 'annuaire.ldif'), encoding='utf-8') as f:
		for bloc in f.read().split('\n\n'):
			fiche = {}
			for ligne in bloc.splitlines():
				if ':' in ligne and not ligne.startswith('#'):
					nom, valeur = ligne.split(':', 1)
					fiche[nom] = base64.b64decode(valeur[1:].strip()).decode('utf-8') if valeur.startswith(':') else valeur.strip()
			if 'mail' in fiche:
				fiches.append(fiche)
	criteres = [(('sn', 'cn'), params.get('nom', '')), (('l',), params.get('ville', '')),
		(('title',), params.get('specialite', ''))]
	lignes = []
	for c in fiches:
		if all(any(v.lower() in c.get(a, '').lower() for a in attrs) for attrs, v in criteres) and \
				c.get('postalCode', '').startswith(params.get('departement', '')):
			lignes.append('<contact nom=%s email=%s ville=%s specialite=%s departement=%s />' % tuple(
				xml.sax.saxutils.quoteattr(c.get(a, '')) for a in ('cn', 'mail', 'l', 'title', 'postalCode')))
	return '<?xml version="1.0" encoding="utf-8"?>\n<annuaire>\n%s\n</annuaire>\n' % '\n'.join(lignes)


if __name__ == '__main__':
	http.server.ThreadingHTTPServer(('127.0.0.1', int(sys.argv[1])), Mandataire).serve_forever()
