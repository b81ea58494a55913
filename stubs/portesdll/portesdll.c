/*
 * Stand-in de portesdll.dll : le lecteur de carte CPS avec une carte de test dedans (un périphérique,
 * voir README, « Stand-ins (stubs/) »). Bibliothèque native libportesdll.so (dllmap "portesdll.dll" de
 * App.config) qui répond aux appels CPS_* que fait ApiSignature (ApiSignaturePC/ApiSignature.cs).
 * La carte : son certificat et sa clef privée dans carte_cps.pem, son code porteur dans carte_cps.pin
 * (première ligne hors commentaire « # » ; dossier CARTE_DIR, fixé à la construction) ; sans ces fichiers le lecteur est vide.
 * Un code porteur faux est refusé ; signer demande le bon code présenté dans la session.
 * Signatures : PKCS#7 détaché (DER en hexadécimal majuscule) sur la chaîne hexadécimale reçue ;
 * la « chaîne PKCS#7 » de vérification est le certificat X509 du signataire (DER en hexadécimal).
 * Codes retour : 0 succès, 1 session inconnue, 2 carte absente, 3 code porteur faux,
 * 4 code porteur non présenté, 5 paramètre ou tampon trop petit, 6 signature invalide, 7 erreur OpenSSL.
 * Le statut CPS_StatusService n'est pas écrit.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <openssl/pem.h>
#include <openssl/pkcs7.h>
#include <openssl/rand.h>
#include <openssl/x509.h>

#ifndef CARTE_DIR
#define CARTE_DIR "."
#endif

typedef unsigned short u16;

static u16 session;
static int codePresente;
static X509 *certificat;
static EVP_PKEY *clef;

static int carte(void)
{
	FILE *f;
	if (certificat != NULL && clef != NULL)
		return 1;
	if ((f = fopen(CARTE_DIR "/carte_cps.pem", "r")) == NULL)
		return 0;
	certificat = PEM_read_X509(f, NULL, NULL, NULL);
	rewind(f);
	clef = PEM_read_PrivateKey(f, NULL, NULL, NULL);
	fclose(f);
	return certificat != NULL && clef != NULL;
}

static int verifierSession(u16 s)
{
	if (s == 0 || s != session)
		return 1;
	return carte() ? 0 : 2;
}

static void hexa(const unsigned char *b, int n, unsigned char *sortie)
{
	int i;
	for (i = 0; i < n; i++)
		sprintf((char *)sortie + 2 * i, "%02X", b[i]);
	sortie[2 * n] = 0;
}

/* octets (alloués) de la chaîne hexadécimale ; rend la taille, -1 si invalide */
static long dehexa(const unsigned char *hex, unsigned char **b)
{
	long n;
	*b = hex ? OPENSSL_hexstr2buf((const char *)hex, &n) : NULL;
	return *b ? n : -1;
}

static u16 signer(u16 s, const unsigned char *donnees, u16 *idCondensat, unsigned char *sortieHex)
{
	BIO *in;
	PKCS7 *p7;
	unsigned char *der = NULL;
	int n = -1, r = verifierSession(s);
	if (r != 0)
		return r;
	if (!codePresente)
		return 4;
	if (donnees == NULL || sortieHex == NULL)
		return 5;
	in = BIO_new_mem_buf(donnees, -1);
	p7 = PKCS7_sign(certificat, clef, NULL, in, PKCS7_DETACHED | PKCS7_BINARY | PKCS7_NOCERTS);
	if (p7 != NULL && (n = i2d_PKCS7(p7, &der)) > 0)
		hexa(der, n, sortieHex);
	if (idCondensat != NULL)
		*idCondensat = 1;
	OPENSSL_free(der);
	PKCS7_free(p7);
	BIO_free(in);
	return n > 0 ? 0 : 7;
}

static u16 verifier(u16 s, const unsigned char *donnees, const unsigned char *signatureHex, const unsigned char *x509Hex)
{
	unsigned char *sig = NULL, *der = NULL;
	const unsigned char *p;
	long ns, nc;
	PKCS7 *p7 = NULL;
	X509 *x = NULL;
	STACK_OF(X509) *pile = sk_X509_new_null();
	BIO *in = NULL;
	int ok = 0;
	if (s == 0 || s != session)
		return 1;
	if (donnees != NULL && (ns = dehexa(signatureHex, &sig)) > 0 && (nc = dehexa(x509Hex, &der)) > 0) {
		p = sig;
		p7 = d2i_PKCS7(NULL, &p, ns);
		p = der;
		if ((x = d2i_X509(NULL, &p, nc)) != NULL && sk_X509_push(pile, x) <= 0) {
			X509_free(x);
			x = NULL;
		}
		in = BIO_new_mem_buf(donnees, -1);
		ok = p7 != NULL && x != NULL && PKCS7_verify(p7, pile, NULL, in, NULL, PKCS7_NOVERIFY | PKCS7_NOINTERN | PKCS7_BINARY) == 1;
	}
	BIO_free(in);
	sk_X509_pop_free(pile, X509_free);
	PKCS7_free(p7);
	OPENSSL_free(sig);
	OPENSSL_free(der);
	return ok ? 0 : 6;
}

u16 CPS_OuvertureSession(char *codeCarte, char *deviceCarte, void *status, u16 *handleSession, unsigned char *numSerie)
{
	if (handleSession == NULL)
		return 5;
	session = session % 65535 + 1;
	codePresente = 0;
	*handleSession = session;
	if (numSerie != NULL)
		strcpy((char *)numSerie, "LECTEUR-STAND-IN");
	return 0;
}

u16 CPS_IntroductionCarte(u16 numeroSession, u16 tempoMs, void *status, u16 *numeroSessionOut, u16 *carteBloquee, unsigned char *numSerie)
{
	u16 r = verifierSession(numeroSession);
	const ASN1_INTEGER *serie;
	if (r != 0)
		return r;
	if (numeroSessionOut != NULL)
		*numeroSessionOut = numeroSession;
	if (carteBloquee != NULL)
		*carteBloquee = 0;
	serie = X509_get0_serialNumber(certificat);
	if (numSerie != NULL)
		hexa(serie->data, serie->length > 16 ? 16 : serie->length, numSerie);
	return 0;
}

u16 CPS_FermetureSession(u16 numeroSession, void *status)
{
	if (numeroSession == 0 || numeroSession != session)
		return 1;
	session = 0;
	codePresente = 0;
	return 0;
}

u16 CPS_PresCodePorteur(u16 numeroSession, unsigned char *codePorteur, void *status, u16 *carteBloquee)
{
	char code[512] = "";
	FILE *f;
	u16 r = verifierSession(numeroSession);
	if (r != 0)
		return r;
	if (carteBloquee != NULL)
		*carteBloquee = 0;
	if ((f = fopen(CARTE_DIR "/carte_cps.pin", "r")) == NULL)
		return 2;
	while (fgets(code, sizeof code, f) != NULL && code[0] == '#')
		;
	if (code[0] == '#')
		code[0] = 0;
	fclose(f);
	code[strcspn(code, "\r\n")] = 0;
	codePresente = codePorteur != NULL && code[0] != 0 && strcmp((char *)codePorteur, code) == 0;
	return codePresente ? 0 : 3;
}

u16 CPS_LectureX509(u16 numeroSession, u16 communication, u16 *x509Taille, unsigned char *x509, void *status, u16 *carteBloque)
{
	int n;
	u16 r = verifierSession(numeroSession);
	if (r != 0)
		return r;
	if (x509Taille == NULL || x509 == NULL || (n = i2d_X509(certificat, NULL)) <= 0 || n > *x509Taille)
		return 5;
	i2d_X509(certificat, &x509);
	*x509Taille = (u16)n;
	return 0;
}

u16 CPS_GenereDefiAuthen(u16 numeroSession, u16 *infosCPS2HexFormat, unsigned char *defiAuthentif, void *status)
{
	unsigned char alea[20];
	u16 r = verifierSession(numeroSession);
	if (r != 0)
		return r;
	if (defiAuthentif == NULL)
		return 5;
	if (RAND_bytes(alea, sizeof alea) != 1)
		return 7;
	hexa(alea, sizeof alea, defiAuthentif);
	return 0;
}

u16 CPS_CalculAuthen2(u16 numeroSession, u16 IdConfCert, unsigned char *DefiAuthentifHex, u16 *IdConfCondensat, unsigned char *AuthentifHexFormatPkcs7, void *status, u16 *carteBloquee)
{
	return signer(numeroSession, DefiAuthentifHex, IdConfCondensat, AuthentifHexFormatPkcs7);
}

u16 CPS_CalculSign2(u16 numeroSession, u16 IdConfCert, unsigned char *DefiSignatureHex, u16 *IdConfCondensat, unsigned char *SignatureHexFormatPkcs7, void *status, u16 *carteBloquee)
{
	return signer(numeroSession, DefiSignatureHex, IdConfCondensat, SignatureHexFormatPkcs7);
}

u16 CPS_VerifAuthen2(u16 numeroSession, u16 IdConfCert, unsigned char *chaineTex, u16 reference, unsigned char *signatureHexFormat, u16 IdConfCondensat, unsigned char *chainePkcs7HexFormat, void *status)
{
	return verifier(numeroSession, chaineTex, signatureHexFormat, chainePkcs7HexFormat);
}

u16 CPS_VerifSign2(u16 numeroSession, u16 IdConfCert, unsigned char *cadreSignatureHexFormat, u16 reference, unsigned char *condensatSignifHexFormat, u16 IdConfCondensat, unsigned char *chainePkcs7HexFormat, void *status)
{
	return verifier(numeroSession, condensatSignifHexFormat, cadreSignatureHexFormat, chainePkcs7HexFormat);
}
