#!/usr/bin/env python3
# Stand-in des services web Apicrypt (voir README, « Stand-ins (stubs/) ») : journal des échanges,
# auto-configuration, annuaire en ligne, mise à jour. Un petit serveur HTTP sur 127.0.0.1, utilisé comme
# mandataire (http_proxy) : les URL du programme gardent leurs noms d'hôtes. Ses réponses sont calculées
# à partir des données des serveurs de stubs/servers (stubs/run).
# usage : apicrypt_web.py PORT
import email
import email.policy
import glob
import hashlib
import http.server
import os
import re
import sys
import time
import urllib.parse
from xml.sax.saxutils import escape

ICI = os.path.dirname(os.path.abspath(__file__))
RUN = os.path.join(ICI, '..', 'run')
ROUTES = {}


def route(chemin):
	def enregistrer(f):
		ROUTES[chemin] = f
		return f
	return enregistrer


DOMAINE = 'apicrypt.test'


# fichier de la clef Apicrypt d'un compte de test (None si inconnue)
def fichier_clef(nom):
	f = sorted(glob.glob(os.path.join(RUN, 'apicrypt', 'clefs', nom + '.1*')))
	return f[-1] if f else None


# messages des boites des serveurs : (heure de livraison, new ou cur, boite, texte brut, message)
def messages():
	for f in glob.glob(os.path.join(RUN, 'dovecot', 'vmail', '*', '*', '*')):
		etat = os.path.basename(os.path.dirname(f))
		if etat in ('new', 'cur'):
			with open(f, 'rb') as m:
				brut = m.read()
			yield os.path.getmtime(f), etat, f.split(os.sep)[-3], brut.decode('latin-1'), email.message_from_bytes(brut, policy=email.policy.default)


def ligne(t, qui, balise, etat, suivi, m):
	champs = (('T', time.strftime('%Y-%m-%d %H:%M:%S', time.localtime(t))), (balise, qui),
		('S', 'relevé' if etat == 'cur' else 'non relevé'), ('DS', suivi.get(str(m['Message-ID']).strip('<>'), '')), ('SU', m['Subject'] or ''))
	return '<L>' + ''.join('<%s>%s</%s>' % (b, escape(str(v)), b) for b, v in champs) + '</L>'


# journal des échanges : md5sum = MD5(date du jour + MD5 de la clef après son entête de 224 octets)
@route('/journal/affichageechanges.php')
def journal(p):
	nom = p.get('lannevio', '')
	clef = fichier_clef(nom)
	if clef is None:
		return '<ERR>clef inconnue</ERR>'
	with open(clef, 'rb') as f:
		md5clef = hashlib.md5(f.read()[224:]).hexdigest().upper()
	if p.get('md5sum', '').upper() != hashlib.md5((time.strftime('%Y-%m-%d') + md5clef).encode()).hexdigest().upper():
		return '<ERR>md5sum invalide</ERR>'
	adresse = nom + '@' + DOMAINE
	tous = sorted(messages(), key=lambda x: x[0], reverse=True)
	# accusés du courrier suivi : « Accuse de ... du message <id> le jj/mm/aaaa hh:mm:ss »
	suivi = {}
	for _, _, _, brut, _ in tous:
		for a in re.finditer(r'du message <?([^\s>]+)>? le (\d\d)/(\d\d)/(\d{4}) ([\d:]+)', brut):
			suivi.setdefault(a.group(1), '%s-%s-%s %s' % (a.group(4), a.group(3), a.group(2), a.group(5)))
	rx = [ligne(t, m['From'], 'E', etat, suivi, m) for t, etat, boite, _, m in tous if boite == adresse]
	tx = [ligne(t, boite, 'D', etat, suivi, m) for t, etat, boite, _, m in tous if boite != adresse and adresse in str(m['From'])]
	return '<journal><RX>%s</RX><TX>%s</TX></journal>' % (''.join(rx), ''.join(tx))


# auto-configuration : le compte de test de la clef, serveurs de cette machine
@route('/autoconfig/getconfig.php')
def autoconfig(p):
	nom = p.get('lannevio', '')
	if fichier_clef(nom) is None:
		return '<ERR>clef inconnue</ERR>'
	adresse = nom + '@' + DOMAINE
	return ('<root><popaccount>%s</popaccount><smtp>127.0.0.1</smtp><pop3>127.0.0.1</pop3><auth>0</auth>'
		'<crypt>0</crypt><email>%s</email></root>' % (adresse, adresse))


# mise à jour : dernière version de LannevioV3, lue dans version.txt à côté de ce fichier
@route('/miseajour/version.php')
def miseajour(p):
	with open(os.path.join(ICI, 'version.txt')) as f:
		return f.read().strip()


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
