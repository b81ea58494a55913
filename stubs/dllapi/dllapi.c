/*
 * Stand-in de dllapi.dll, la bibliothèque de chiffrement Apicrypt (code extérieur, voir README,
 * « Stand-ins (stubs/) »). Bibliothèque native libdllapi.so (dllmap ".\dllapi.dll" de App.config) qui
 * fait pour de vrai, avec OpenSSL (libcrypto), les huit fonctions déclarées dans
 * MailStore/Natif/Module1.Dllapi.cs.
 *
 * Dossier des clefs K : une clef est le fichier K/clefs/{nom}.1AA (AA = année sur deux chiffres) ;
 * toute extension est acceptée, le fichier le plus récent l'emporte. Clef AES = SHA-256 du fichier.
 * Un message ou une pièce jointe chiffrés forment un bloc de texte ASCII :
 *     -----DEBUT MESSAGE APICRYPT-----
 *     Expediteur: {clef de l'expéditeur}
 *     Fichier: {nom du fichier}                              (pièce jointe seulement)
 *     Clef: {nom} {base64(iv 12 | tag 16 | clef de contenu chiffrée 32)}   (une ligne par destinataire)
 *                                                            (ligne vide)
 *     {base64(iv 12 | tag 16 | contenu chiffré), lignes de 64 caractères}
 *     -----FIN MESSAGE APICRYPT-----
 * Tout est en AES-256-GCM : la clef de contenu est tirée au hasard et chiffrée avec la clef de chaque
 * destinataire (nom de clef = partie locale, avant '@', des adresses de to, cc et bcc ; l'expéditeur
 * Username en est aussi). Chaînes en UTF-8 ou ANSI terminées par un zéro.
 *
 * Codes retour :
 *    0  succès
 *    1  pas de bloc Apicrypt dans les données : APIDecrypterMem4 rend dans *resultat une copie des
 *       données, APIDecrypterPJ n'écrit rien
 *   -1  paramètre manquant ou trop long, aucun destinataire
 *   -2  aucune clef du dossier ne déchiffre le bloc, ou clef de l'expéditeur absente
 *   -3  clef d'un destinataire absente du dossier
 *   -4  bloc corrompu (format, base64, authentification GCM)
 *   -5  fichier illisible ou impossible à écrire
 *   -6  erreur OpenSSL ou mémoire
 * *resultat de APICcrypterMem2 et APIDecrypterMem4 est alloué ici et se rend par APICApicDisposePtr.
 * Tampons fournis par l'appelant : 1024 octets (APICheminParDefaut, APIClefParDefaut, APIGenererAccuse).
 */
#include <ctype.h>
#include <dirent.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <sys/stat.h>
#include <time.h>
#include <openssl/crypto.h>
#include <openssl/evp.h>
#include <openssl/rand.h>
#include <openssl/sha.h>

#define TAMPON 1024
#define MAX_DEST 64
#define DEBUT "-----DEBUT MESSAGE APICRYPT-----"
#define FIN "-----FIN MESSAGE APICRYPT-----"

/* chemin du fichier le plus récent de la clef nom dans dossier/clefs ; 0 si trouvé */
static int cheminClef(const char *dossier, const char *nom, char *chemin)
{
	char rep[TAMPON], f[2 * TAMPON];
	struct dirent *e;
	struct stat st;
	time_t recent = 0;
	int trouve = -1;
	size_t n = strlen(nom);
	DIR *d;
	snprintf(rep, sizeof rep, "%s/clefs", dossier);
	if (n == 0 || (d = opendir(rep)) == NULL)
		return -1;
	while ((e = readdir(d)) != NULL) {
		const char *point = strrchr(e->d_name, '.');
		if (point == NULL || (size_t)(point - e->d_name) != n || strncasecmp(e->d_name, nom, n) != 0)
			continue;
		snprintf(f, sizeof f, "%s/%s", rep, e->d_name);
		if (stat(f, &st) == 0 && S_ISREG(st.st_mode) && strlen(f) < TAMPON
		    && (trouve != 0 || st.st_mtime > recent || (st.st_mtime == recent && strcmp(f, chemin) > 0))) {
			recent = st.st_mtime;
			strcpy(chemin, f);
			trouve = 0;
		}
	}
	closedir(d);
	return trouve;
}

/* contenu du fichier, alloué et terminé par un zéro */
static unsigned char *lireFichier(const char *chemin, size_t *n)
{
	FILE *f = fopen(chemin, "rb");
	unsigned char *b = NULL;
	long t = 0;
	if (f == NULL)
		return NULL;
	if (fseek(f, 0, SEEK_END) == 0 && (t = ftell(f)) >= 0 && fseek(f, 0, SEEK_SET) == 0
	    && (b = malloc(t + 1)) != NULL && fread(b, 1, t, f) != (size_t)t) {
		free(b);
		b = NULL;
	}
	if (b != NULL) {
		b[t] = 0;
		*n = t;
	}
	fclose(f);
	return b;
}

static int ecrireFichier(const char *chemin, const void *b, size_t n)
{
	FILE *f = fopen(chemin, "wb");
	int ok;
	if (f == NULL)
		return -5;
	ok = fwrite(b, 1, n, f) == n;
	return (fclose(f) == 0 && ok) ? 0 : -5;
}

static int lireClef(const char *dossier, const char *nom, unsigned char clef[32])
{
	char chemin[TAMPON];
	unsigned char *b;
	size_t n;
	if (cheminClef(dossier, nom, chemin) != 0 || (b = lireFichier(chemin, &n)) == NULL)
		return -1;
	SHA256(b, n, clef);
	free(b);
	return 0;
}

/* AES-256-GCM ; chiffré = iv 12 | tag 16 | données. Rend la taille écrite dans out, -1 si échec */
static int gcm(int chiffrer, const unsigned char *clef, const unsigned char *in, int n, unsigned char *out)
{
	EVP_CIPHER_CTX *c = EVP_CIPHER_CTX_new();
	int l = 0, l2 = 0, ok;
	if (c == NULL)
		return -1;
	if (chiffrer) {
		ok = RAND_bytes(out, 12) == 1
			&& EVP_EncryptInit_ex(c, EVP_aes_256_gcm(), NULL, clef, out) == 1
			&& EVP_EncryptUpdate(c, out + 28, &l, in, n) == 1
			&& EVP_EncryptFinal_ex(c, out + 28 + l, &l2) == 1
			&& EVP_CIPHER_CTX_ctrl(c, EVP_CTRL_GCM_GET_TAG, 16, out + 12) == 1;
		l += 28;
	} else {
		ok = n >= 28
			&& EVP_DecryptInit_ex(c, EVP_aes_256_gcm(), NULL, clef, in) == 1
			&& EVP_DecryptUpdate(c, out, &l, in + 28, n - 28) == 1
			&& EVP_CIPHER_CTX_ctrl(c, EVP_CTRL_GCM_SET_TAG, 16, (void *)(in + 12)) == 1
			&& EVP_DecryptFinal_ex(c, out + l, &l2) == 1;
	}
	EVP_CIPHER_CTX_free(c);
	return ok ? l + l2 : -1;
}

static char *base64(const unsigned char *b, int n)
{
	char *s = malloc(4 * ((n + 2) / 3) + 1);
	if (s != NULL)
		EVP_EncodeBlock((unsigned char *)s, b, n);
	return s;
}

/* décode les n caractères de s (blancs ignorés) dans *b alloué ; rend la taille, -1 si invalide */
static int debase64(const char *s, size_t n, unsigned char **b)
{
	char *propre = malloc(n + 1);
	size_t i, k = 0;
	int t = -1;
	*b = NULL;
	if (propre == NULL)
		return -1;
	for (i = 0; i < n; i++)
		if (!isspace((unsigned char)s[i]))
			propre[k++] = s[i];
	if (k % 4 == 0 && (*b = malloc(k / 4 * 3 + 1)) != NULL
	    && (t = EVP_DecodeBlock(*b, (unsigned char *)propre, (int)k)) >= 0)
		t -= (k > 0 && propre[k - 1] == '=') + (k > 1 && propre[k - 2] == '=');
	free(propre);
	if (t < 0) {
		free(*b);
		*b = NULL;
	}
	return t;
}

/* ajoute à noms (sans doublon) la partie locale de chaque adresse du champ (séparateur ',' ou ';', « Nom <adresse> » admis) */
static int ajouterDestinataires(const char *champ, char noms[][256], int *nb)
{
	const char *p = champ;
	while (p != NULL && *p) {
		size_t l = strcspn(p, ",;");
		const char *debut = p, *fin = p + l, *c;
		int i;
		if ((c = memchr(p, '<', l)) != NULL) {
			debut = c + 1;
			if ((c = memchr(debut, '>', fin - debut)) != NULL)
				fin = c;
		}
		if ((c = memchr(debut, '@', fin - debut)) != NULL)
			fin = c;
		while (debut < fin && (isspace((unsigned char)*debut) || *debut == '"'))
			debut++;
		while (fin > debut && (isspace((unsigned char)fin[-1]) || fin[-1] == '"'))
			fin--;
		if (fin > debut) {
			if (fin - debut >= 256 || *nb >= MAX_DEST)
				return -1;
			memcpy(noms[*nb], debut, fin - debut);
			noms[*nb][fin - debut] = 0;
			for (i = 0; i < *nb && strcasecmp(noms[i], noms[*nb]) != 0; i++)
				;
			if (i == *nb)
				(*nb)++;
		}
		p += l;
		if (*p)
			p++;
	}
	return 0;
}

/* bloc Apicrypt (alloué dans *sortie) des n octets de donnees pour les clefs noms */
static int chiffrer(const unsigned char *donnees, size_t n, const char *dossier, const char *expediteur,
	const char *fichier, char noms[][256], int nb, char **sortie)
{
	unsigned char cek[32], clef[32], enveloppe[60], *corps = NULL;
	char *b64 = NULL, *e64, *s;
	size_t taille, pos, k, l;
	int i, t, ret = -6;
	if (n > 0x7ffff000)
		return -1;
	for (i = 0; i < nb; i++)
		if (lireClef(dossier, noms[i], clef) != 0)
			return (expediteur != NULL && strcasecmp(noms[i], expediteur) == 0) ? -2 : -3;
	if (RAND_bytes(cek, 32) != 1 || (corps = malloc(n + 28)) == NULL)
		goto fin;
	if ((t = gcm(1, cek, donnees, (int)n, corps)) < 0 || (b64 = base64(corps, t)) == NULL)
		goto fin;
	l = strlen(b64);
	taille = l + l / 32 + 200 + nb * 400 + (fichier ? strlen(fichier) : 0) + (expediteur ? strlen(expediteur) : 0);
	if ((s = malloc(taille)) == NULL)
		goto fin;
	pos = sprintf(s, DEBUT "\r\n");
	if (expediteur != NULL && *expediteur)
		pos += sprintf(s + pos, "Expediteur: %s\r\n", expediteur);
	if (fichier != NULL)
		pos += sprintf(s + pos, "Fichier: %s\r\n", fichier);
	for (i = 0; i < nb; i++) {
		if (lireClef(dossier, noms[i], clef) != 0 || gcm(1, clef, cek, 32, enveloppe) != 60
		    || (e64 = base64(enveloppe, 60)) == NULL) {
			free(s);
			goto fin;
		}
		pos += sprintf(s + pos, "Clef: %s %s\r\n", noms[i], e64);
		free(e64);
	}
	pos += sprintf(s + pos, "\r\n");
	for (k = 0; k < l; k += 64)
		pos += sprintf(s + pos, "%.64s\r\n", b64 + k);
	sprintf(s + pos, FIN "\r\n");
	*sortie = s;
	ret = 0;
fin:
	OPENSSL_cleanse(cek, sizeof cek);
	free(corps);
	free(b64);
	return ret;
}

/* déchiffre le premier bloc Apicrypt de texte ; *sortie allouée (terminée par un zéro), fichier reçoit le nom de la pièce jointe */
static int dechiffrer(const char *texte, const char *dossier, unsigned char **sortie, size_t *n, char *fichier)
{
	const char *debut = strstr(texte, DEBUT), *fin, *p, *corps = NULL;
	unsigned char cek[32], clef[32], *env, *chiffre = NULL;
	int ret = -2, t;
	if (debut == NULL)
		return 1;
	if ((fin = strstr(debut, FIN)) == NULL || (p = strchr(debut, '\n')) == NULL || p > fin)
		return -4;
	for (p++; p < fin; p = strchr(p, '\n') + 1) {
		const char *eol = strchr(p, '\n'), *esp;
		size_t l;
		char nom[256];
		if (eol == NULL || eol > fin)
			break;
		l = eol - p - (eol > p && eol[-1] == '\r');
		if (l == 0) {
			corps = eol + 1;
			break;
		}
		if (fichier != NULL && l > 9 && l - 9 < TAMPON && strncmp(p, "Fichier: ", 9) == 0) {
			memcpy(fichier, p + 9, l - 9);
			fichier[l - 9] = 0;
		}
		if (ret != 0 && l > 6 && strncmp(p, "Clef: ", 6) == 0 && (esp = memchr(p + 6, ' ', l - 6)) != NULL
		    && esp - (p + 6) < 256) {
			memcpy(nom, p + 6, esp - (p + 6));
			nom[esp - (p + 6)] = 0;
			if (lireClef(dossier, nom, clef) == 0) {
				if (debase64(esp + 1, p + l - esp - 1, &env) == 60 && gcm(0, clef, env, 60, cek) == 32)
					ret = 0;
				free(env);
			}
		}
	}
	if (ret != 0)
		return ret;
	ret = -4;
	if (corps != NULL && (t = debase64(corps, fin - corps, &chiffre)) >= 28) {
		if ((*sortie = malloc(t + 1)) == NULL)
			ret = -6;
		else if ((t = gcm(0, cek, chiffre, t, *sortie)) < 0) {
			free(*sortie);
			*sortie = NULL;
		} else {
			(*sortie)[t] = 0;
			*n = t;
			ret = 0;
		}
	}
	OPENSSL_cleanse(cek, sizeof cek);
	free(chiffre);
	return ret;
}

int APICcrypterMem2(char *donnees, char **resultat, char *Username, char *keyFolderPath, char *fieldto, char *fieldcc, char *fieldbcc)
{
	char noms[MAX_DEST][256];
	int nb = 0;
	if (donnees == NULL || resultat == NULL || keyFolderPath == NULL)
		return -1;
	*resultat = NULL;
	if (ajouterDestinataires(Username, noms, &nb) != 0 || ajouterDestinataires(fieldto, noms, &nb) != 0
	    || ajouterDestinataires(fieldcc, noms, &nb) != 0 || ajouterDestinataires(fieldbcc, noms, &nb) != 0 || nb == 0)
		return -1;
	return chiffrer((unsigned char *)donnees, strlen(donnees), keyFolderPath, Username, NULL, noms, nb, resultat);
}

int APIDecrypterMem4(char *donnees, char **resultat, char *keyFolderPath, char *messageid)
{
	unsigned char *clair = NULL;
	size_t n;
	int ret;
	if (donnees == NULL || resultat == NULL || keyFolderPath == NULL)
		return -1;
	*resultat = NULL;
	ret = dechiffrer(donnees, keyFolderPath, &clair, &n, NULL);
	if (ret == 1 && (*resultat = strdup(donnees)) == NULL)
		return -6;
	if (ret == 0)
		*resultat = (char *)clair;
	return ret;
}

void APICApicDisposePtr(char *data)
{
	free(data);
}

int APICrypterPieceJointe(char *fileNameSourceFile, char *fileNameDestFile, char *userKey, char *keypath, int format, int verbose)
{
	char noms[1][256], *bloc = NULL;
	const char *nom = fileNameSourceFile;
	unsigned char *b;
	size_t n;
	int ret;
	if (fileNameSourceFile == NULL || fileNameDestFile == NULL || userKey == NULL || keypath == NULL
	    || *userKey == 0 || strlen(userKey) >= 256)
		return -1;
	if ((b = lireFichier(fileNameSourceFile, &n)) == NULL)
		return -5;
	strcpy(noms[0], userKey);
	for (const char *c = nom; *c; c++)
		if (*c == '/' || *c == '\\')
			nom = c + 1;
	ret = chiffrer(b, n, keypath, userKey, nom, noms, 1, &bloc);
	free(b);
	if (ret == 0) {
		ret = ecrireFichier(fileNameDestFile, bloc, strlen(bloc));
		free(bloc);
	}
	return ret;
}

int APIDecrypterPJ(char *fileNameSourceFile, char *pathDestFiles, char *keypath, int verbose)
{
	char fichier[TAMPON] = "", chemin[2 * TAMPON + 2];
	unsigned char *b, *clair = NULL;
	size_t n;
	int ret;
	if (fileNameSourceFile == NULL || pathDestFiles == NULL || keypath == NULL)
		return -1;
	if ((b = lireFichier(fileNameSourceFile, &n)) == NULL)
		return -5;
	ret = dechiffrer((char *)b, keypath, &clair, &n, fichier);
	free(b);
	if (ret != 0)
		return ret;
	if (fichier[0] == 0 || fichier[0] == '.' || strchr(fichier, '/') != NULL)
		ret = -4;
	else {
		snprintf(chemin, sizeof chemin, "%s/%s", pathDestFiles, fichier);
		ret = ecrireFichier(chemin, clair, n);
	}
	free(clair);
	return ret;
}

int APICheminParDefaut(char *keyPath)
{
	const char *env = getenv("APICRYPT_KEYPATH"), *home = getenv("HOME");
	int t;
	if (keyPath == NULL)
		return -1;
	if (env != NULL && *env)
		t = snprintf(keyPath, TAMPON, "%s", env);
	else
		t = snprintf(keyPath, TAMPON, "%s/apicrypt/", home ? home : "");
	return (t < 0 || t >= TAMPON) ? -1 : 0;
}

int APIClefParDefaut(char *keypath, char *userKey)
{
	char rep[TAMPON], nom[256];
	struct dirent *e;
	int ret = -2;
	DIR *d;
	if (keypath == NULL || userKey == NULL)
		return -1;
	snprintf(rep, sizeof rep, "%s/clefs", keypath);
	if ((d = opendir(rep)) == NULL)
		return -2;
	while ((e = readdir(d)) != NULL) {
		const char *point = strrchr(e->d_name, '.');
		size_t l = point ? (size_t)(point - e->d_name) : 0;
		if (e->d_name[0] == '.' || l == 0 || l >= sizeof nom)
			continue;
		memcpy(nom, e->d_name, l);
		nom[l] = 0;
		if (ret != 0 || strcmp(nom, userKey) < 0) {
			strcpy(userKey, nom);
			ret = 0;
		}
	}
	closedir(d);
	return ret;
}

int APIGenererAccuse(char *typeaccuse, char *messageid, char *reponsearenvoyer)
{
	char date[64];
	time_t t = time(NULL);
	struct tm tmv;
	int n;
	if (typeaccuse == NULL || messageid == NULL || reponsearenvoyer == NULL)
		return -1;
	strftime(date, sizeof date, "%d/%m/%Y %H:%M:%S", localtime_r(&t, &tmv));
	n = snprintf(reponsearenvoyer, TAMPON, "Accuse de %s du message %s le %s\r\n", typeaccuse, messageid, date);
	return (n < 0 || n >= TAMPON) ? -1 : 0;
}
