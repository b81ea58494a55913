using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using JalmeLor;
using MimeKit;
using Mono.Data.Sqlite;
using MutexApicrypt;

namespace MailStore
{
	// Une boite aux lettres : le fichier SQLite {workFolder}/{nom}.db
	//   table info  (clef, valeur) : "version" (en clair) et "verif" (VERIFICATION chiffrée avec la clef de la boite)
	//   table email (ordre, uid, toc, origine, contenu) : toc = les colonnes de la liste (TocEmail), origine = le
	//   message reçu, contenu = le message traité (parties Apicrypt déchiffrées, NULL s'il est identique) ;
	//   toc, origine et contenu sont chiffrés avec la clef de la boite (JalmeLor.MyTripleDes).
	// Codes rendus (ceux de MainWindow.errorMailGest) : 0 correct, -1 erreur interne ou message inconnu,
	// -2 boite créée, -3 fichier abimé, -4 version du fichier, -5 table des matières corrompue,
	// -6 mauvais mot de passe, -7 clef inutilisable, -8 écriture impossible.
	public class MailGestWrapper
	{
		/// <summary>
		/// Stored encrypted in info.verif. On open, decrypting it back to exactly this text is the
		/// password check (-6), so changing it makes every existing box fail to open.
		/// </summary>
		private const string VERIFICATION = "MailGest LannevioV3";
		/// <summary>
		/// Compared as ASCII text with info.version; any other stored value gives -4 on open.
		/// </summary>
		private const string VERSION_BASE = "1";

		private string workFolder = "";
		private string nomBal = "";
		private MyTripleDes chiffreur;
		private ApiMutexWindowsWrapper mutexGlobal;
		private ApiMutexWindowsWrapper mutexLocal;
		private EmailCryptUtilsWindowsWrapper cryptUtils;
		private SqliteConnection connexion;
		/// <summary>
		/// Held together with mutexLocal by prendre; guards every field of the box, including the
		/// three message lists.
		/// </summary>
		private object verrou = new object();
		/// <summary>
		/// toc and tocParUid hold the same TocEmail objects. Every add, remove or replace must
		/// update both, and contexte when it is set.
		/// </summary>
		private List<TocEmail> toc = new List<TocEmail>();
		private Dictionary<string, TocEmail> tocParUid = new Dictionary<string, TocEmail>();
		// messages retenus par la dernière recherche (null : tous)
		private List<TocEmail> contexte;
		/// <summary>
		/// Default listing is "Date" descending; see setSortOrder.
		/// </summary>
		private string colonneTri = "Date";
		private bool triCroissant = false;

		public MailGestWrapper()
		{
		}

		public void setWorkFolder(string folder)
		{
			// A null folder becomes "", so the .db file is then looked up relative to the current
			// directory.
			workFolder = folder ?? "";
		}

		// global : partagé par toutes les boites (protège cryptUtils) ; local : propre à la boite
		public int setApiMutex(ApiMutexWindowsWrapper global, ApiMutexWindowsWrapper local)
		{
			mutexGlobal = global;
			mutexLocal = local;
			return 0;
		}

		public int setCryptKey(string key)
		{
			// Only null is refused here; any other string is handed to MyTripleDes as is.
			if (key == null) return -7;
			// Replacing the key does not re-encrypt an open box; changeCryptKey does that.
			chiffreur = new MyTripleDes(key);
			return 0;
		}

		public int setNomBal(string name)
		{
			if (string.IsNullOrEmpty(name)) return -1;
			nomBal = name;
			return 0;
		}

		public int getNomBal(ref string name)
		{
			name = nomBal;
			return 0;
		}

		public int setEmailCryptUtils(EmailCryptUtilsWindowsWrapper utils)
		{
			cryptUtils = utils;
			return 0;
		}

		// ouvre la boite (setCryptKey et setNomBal d'abord), la crée si le fichier n'existe pas (-2)
		public int loadTocFile()
		{
			// Both must be set beforehand; otherwise -1 and the file is not touched.
			if (chiffreur == null || nomBal.Length == 0) return -1;
			prendre();
			try {
				// Closing first drops any box already open and its lists, so calling again reloads
				// instead of appending duplicates.
				fermer();
				string chemin = Path.Combine(workFolder, nomBal + ".db");
				// Tested before Open, because opening the connection creates a missing file.
				bool nouvelle = !File.Exists(chemin);
				try {
					SqliteConnectionStringBuilder b = new SqliteConnectionStringBuilder();
					b.DataSource = chemin;
					connexion = new SqliteConnection(b.ToString());
					connexion.Open();
					// A new box gets its schema, version and encrypted verification and returns -2
					// with an empty list; lireToc is not run.
					if (nouvelle) {
						executer("CREATE TABLE info (clef TEXT PRIMARY KEY, valeur BLOB)");
						executer("CREATE TABLE email (ordre INTEGER PRIMARY KEY AUTOINCREMENT, uid TEXT UNIQUE, toc BLOB, origine BLOB, contenu BLOB)");
						executer("INSERT INTO info VALUES ('version', @v)", "@v", Encoding.ASCII.GetBytes(VERSION_BASE));
						executer("INSERT INTO info VALUES ('verif', @v)", "@v", chiffrer(Encoding.ASCII.GetBytes(VERIFICATION)));
						return -2;
					}
				} catch (Exception) {
					// On any open or creation error connexion ends up null, so later calls return
					// -1 or null.
					fermer();
					return -8;
				}
				int err = lireToc();
				// Any error closes the box again, so a wrong password leaves neither a connection
				// nor a partial list open.
				if (err != 0) fermer();
				return err;
			} finally {
				rendre();
			}
		}

		private int lireToc()
		{
			byte[] version, verif;
			try {
				version = (byte[])lire("SELECT valeur FROM info WHERE clef='version'", null, null);
				verif = (byte[])lire("SELECT valeur FROM info WHERE clef='verif'", null, null);
			} catch (Exception) {
				return -3;
			}
			// A missing info row means the file is not a box of this format.
			if (version == null || verif == null) return -3;
			if (Encoding.ASCII.GetString(version) != VERSION_BASE) return -4;
			byte[] clair = dechiffrer(verif);
			// dechiffrer returns null when decryption fails, which is treated like a wrong text:
			// -6.
			if (clair == null || Encoding.ASCII.GetString(clair) != VERIFICATION) return -6;
			try {
				// Rows come back in insertion order (ordre), which is the order kept in toc.
				using (SqliteCommand c = new SqliteCommand("SELECT ordre, toc FROM email ORDER BY ordre", connexion))
				using (SqliteDataReader r = c.ExecuteReader()) {
					while (r.Read()) {
						// If one row fails to decrypt or parse, the exception gives -5 for the
						// whole box; loadTocFile then clears the partial list.
						TocEmail t = TocEmail.depuisOctets(dechiffrer((byte[])r[1]));
						t.ordre = r.GetInt64(0);
						toc.Add(t);
						tocParUid[t.uid] = t;
					}
				}
			} catch (Exception) {
				return -5;
			}
			return 0;
		}

		// range le message ; lui donne un identifiant unique s'il n'en a pas
		public int putEmail(EmailWrapper mail)
		{
			string eml = null;
			if (mail == null || mail.getMailContent(ref eml) != 0) return -1;
			// The uid is set on the caller's own message: 32 hex digits, no dashes ("N" format).
			if (mail.toc.uid.Length == 0) mail.setIDUnique(Guid.NewGuid().ToString("N"));
			// Works on a copy so that traiter and size never change the caller's toc.
			TocEmail t = mail.toc.copie();
			// Runs before the lock: traiter may wait on mutexGlobal, and the box stays usable
			// meanwhile.
			string traite = traiter(eml, t);
			prendre();
			try {
				// Checked under the lock, since destroy may have closed the box while traiter ran.
				if (connexion == null) return -1;
				// size is the byte length of the received message, not of the processed one.
				t.size = EmailWrapper.versOctets(eml).Length;
				try {
					using (SqliteCommand c = new SqliteCommand("INSERT INTO email (uid, toc, origine, contenu) VALUES (@uid, @toc, @origine, @contenu)", connexion)) {
						c.Parameters.AddWithValue("@uid", t.uid);
						c.Parameters.AddWithValue("@toc", chiffrer(t.versOctets()));
						c.Parameters.AddWithValue("@origine", chiffrer(EmailWrapper.versOctets(eml)));
						// NULL contenu means "identical to origine"; lireContenu then falls back
						// to origine.
						c.Parameters.AddWithValue("@contenu", traite == null ? (object)DBNull.Value : chiffrer(EmailWrapper.versOctets(traite)));
						c.ExecuteNonQuery();
					}
					// Read on the same connection under the same lock, so it is this row's ordre.
					t.ordre = (long)lire("SELECT last_insert_rowid()", null, null);
				} catch (Exception) {
					return -8;
				}
				// Lists are updated only after the insert succeeded.
				toc.Add(t);
				tocParUid[t.uid] = t;
				return 0;
			} finally {
				rendre();
			}
		}

		public int removeEmail(string uid)
		{
			prendre();
			try {
				TocEmail t;
				if (uid == null || !tocParUid.TryGetValue(uid, out t)) return -1;
				try {
					// The row goes first; memory changes only if the DELETE succeeded, so a
					// failure leaves file and lists in agreement.
					executer("DELETE FROM email WHERE uid=@uid", "@uid", uid);
				} catch (Exception) {
					return -8;
				}
				toc.Remove(t);
				tocParUid.Remove(uid);
				if (contexte != null) contexte.Remove(t);
				return 0;
			} finally {
				rendre();
			}
		}

		// le message traité (null s'il n'est pas dans la boite) ; son contenu n'est lu qu'au premier besoin
		public EmailWrapper getMailFromUniqueID(string uid)
		{
			prendre();
			try {
				TocEmail t;
				if (uid == null || !tocParUid.TryGetValue(uid, out t)) return null;
				EmailWrapper e = new EmailWrapper(false);
				// A copy, so the caller cannot alter the stored columns.
				e.toc = t.copie();
				e.entetesLus = true;
				// The loader reads the processed text when first needed; if the message was
				// removed by then, it yields null.
				e.chargeur = () => lireContenu(uid, false);
				return e;
			} finally {
				rendre();
			}
		}

		// mode : mode de chargement du moteur natif (MailGestLoadEmail), sans effet ici
		public EmailWrapper getMailFromUniqueID(string uid, int mode)
		{
			// mode is ignored.
			return getMailFromUniqueID(uid);
		}

		// le message tel qu'il a été reçu
		public EmailWrapper getMailOriginFromUniqueID(string uid)
		{
			// Read before taking the lock; lireContenu locks on its own.
			string eml = lireContenu(uid, true);
			if (eml == null) return null;
			EmailWrapper e = new EmailWrapper(false);
			e.initFromEml(eml, eml.Length);
			prendre();
			try {
				TocEmail t;
				// The message may have been removed between the two locks; then null.
				if (!tocParUid.TryGetValue(uid, out t)) return null;
				// The reparsed message keeps its own headers; only these stored fields are carried
				// over.
				e.toc.uid = t.uid;
				e.toc.etat = t.etat;
				e.toc.securite = t.securite;
			} finally {
				rendre();
			}
			return e;
		}

		// enregistre l'état lu / non lu du message
		public int updateEmail(EmailWrapper mail)
		{
			int etat = 0;
			string uid = null;
			if (mail == null) return -1;
			mail.getIDUnique(ref uid);
			mail.getEmailStatus(ref etat);
			prendre();
			try {
				TocEmail t;
				if (!tocParUid.TryGetValue(uid, out t)) return -1;
				// The copy is written first; the shared entry changes only after the UPDATE
				// succeeded.
				TocEmail nouveau = t.copie();
				nouveau.etat = etat;
				try {
					executer("UPDATE email SET toc=@v WHERE uid=@uid", "@v", chiffrer(nouveau.versOctets()), "@uid", uid);
				} catch (Exception) {
					return -8;
				}
				t.etat = etat;
				return 0;
			} finally {
				rendre();
			}
		}

		// refait le traitement (déchiffrement Apicrypt) à partir du message reçu
		public int reInitEmailFromUniqueID(string uid)
		{
			string eml = lireContenu(uid, true);
			if (eml == null) return -1;
			TocEmail nouveau = new TocEmail();
			// traiter fills a fresh entry from the message; uid, etat and size are then kept from
			// the stored one.
			string traite = traiter(eml, nouveau);
			prendre();
			try {
				TocEmail t;
				if (!tocParUid.TryGetValue(uid, out t)) return -1;
				nouveau.uid = t.uid;
				nouveau.etat = t.etat;
				nouveau.size = t.size;
				try {
					using (SqliteCommand c = new SqliteCommand("UPDATE email SET toc=@toc, contenu=@contenu WHERE uid=@uid", connexion)) {
						c.Parameters.AddWithValue("@toc", chiffrer(nouveau.versOctets()));
						c.Parameters.AddWithValue("@contenu", traite == null ? (object)DBNull.Value : chiffrer(EmailWrapper.versOctets(traite)));
						c.Parameters.AddWithValue("@uid", uid);
						c.ExecuteNonQuery();
					}
				} catch (Exception) {
					return -8;
				}
				nouveau.ordre = t.ordre;
				// Replaced in place so list order and ordre stay the same; all three collections
				// must point to the new object.
				toc[toc.IndexOf(t)] = nouveau;
				tocParUid[uid] = nouveau;
				if (contexte != null && contexte.IndexOf(t) >= 0) contexte[contexte.IndexOf(t)] = nouveau;
				return 0;
			} finally {
				rendre();
			}
		}

		// Traitement d'un message reçu : chaque partie texte et chaque pièce jointe chiffrées par Apicrypt sont
		// déchiffrées par cryptUtils. Remplit les colonnes de t depuis le message traité ; rend le message traité,
		// ou null s'il est inchangé.
		private string traiter(string eml, TocEmail t)
		{
			// Stays "Aucune" unless at least one part was decrypted.
			t.securite = "Aucune";
			// Without cryptUtils nothing is decrypted, but the columns are still filled from eml.
			MimeMessage m = cryptUtils == null ? null : EmailWrapper.analyser(eml);
			bool change = false;
			if (m != null) {
				foreach (MimeEntity e in m.BodyParts) {
					// Attachments are tested first, so a text attachment is decrypted as a file,
					// not as text.
					if (e.IsAttachment && e is MimePart) {
						change |= dechiffrerPJ((MimePart)e);
						continue;
					}
					TextPart p = e as TextPart;
					if (p == null) continue;
					string clair = null;
					// Each call goes through mutexGlobal, since cryptUtils is shared by every box.
					int err = sousMutexGlobal(() => cryptUtils.decryptApicrypt(p.Text, ref clair));
					// A non-zero code or a null result keeps the part as it was; the message is
					// still stored.
					if (err == 0 && clair != null) {
						p.SetText(Encoding.UTF8, clair);
						// Re-encoded as quoted-printable so the UTF-8 text can be written back
						// into the message.
						p.ContentTransferEncoding = ContentEncoding.QuotedPrintable;
						change = true;
					}
				}
			}
			// The message is re-serialized only when something changed; otherwise null, so contenu
			// is stored as NULL.
			string traite = change ? EmailWrapper.versTexte(m) : null;
			if (change) t.securite = "Apicrypt";
			EmailWrapper lu = new EmailWrapper(false);
			// Columns come from the processed message when there is one.
			lu.initFromEml(traite ?? eml, -1);
			// lu.toc is t itself, so entetes writes the columns into the caller's entry.
			lu.toc = t;
			lu.entetes();
			return traite;
		}

		// pièce jointe chiffrée par Apicrypt : déchiffrée (decryptPJ) dans un dossier temporaire et remise à sa place,
		// sous son nom ; vrai si elle l'a été
		private bool dechiffrerPJ(MimePart p)
		{
			// A random folder per call, so concurrent calls never share files; decryptPJ writes
			// its output into "clair".
			string dossier = Path.Combine(Path.GetTempPath(), "Lannevio_" + Path.GetRandomFileName()), clair = Path.Combine(dossier, "clair");
			Directory.CreateDirectory(clair);
			try {
				string chiffre = Path.Combine(dossier, "pj");
				using (FileStream f = File.Create(chiffre)) p.Content.DecodeTo(f);
				int err = sousMutexGlobal(() => cryptUtils.decryptPJ(chiffre, clair));
				string[] fichiers = Directory.GetFiles(clair);
				// Exactly one output file is expected; none or several leaves the attachment
				// encrypted.
				if (err != 0 || fichiers.Length != 1) return false;
				// Only the content is replaced; the part's name and other headers stay.
				p.Content = new MimeContent(new MemoryStream(File.ReadAllBytes(fichiers[0])));
				p.ContentTransferEncoding = ContentEncoding.Base64;
				return true;
			} catch (Exception) {
				return false;
			} finally {
				// Runs on every path, including the early returns.
				Directory.Delete(dossier, true);
			}
		}

		// appel de cryptUtils, qui est partagé par toutes les boites
		private int sousMutexGlobal(Func<int> appel)
		{
			// Without mutexGlobal the calls are not serialized across boxes.
			if (mutexGlobal != null) mutexGlobal.lockMutex();
			try {
				return appel();
			} finally {
				if (mutexGlobal != null) mutexGlobal.unlockMutex();
			}
		}

		private string lireContenu(string uid, bool origine)
		{
			prendre();
			try {
				if (connexion == null || uid == null) return null;
				using (SqliteCommand c = new SqliteCommand("SELECT origine, contenu FROM email WHERE uid=@uid", connexion)) {
					c.Parameters.AddWithValue("@uid", uid);
					using (SqliteDataReader r = c.ExecuteReader()) {
						if (!r.Read()) return null;
						// The received message is used when asked for, or when contenu is NULL; a
						// failed decryption gives null.
						byte[] octets = dechiffrer((byte[])((origine || r.IsDBNull(1)) ? r[0] : r[1]));
						return octets == null ? null : EmailWrapper.versTexte(octets);
					}
				}
			} catch (Exception) {
				// Any read failure looks the same as an unknown message: null.
				return null;
			} finally {
				rendre();
			}
		}

		// toute la boite redevient visible (fin de recherche)
		public void useAllEmailContext()
		{
			prendre();
			contexte = null;
			rendre();
		}

		// recherche (sans casse) dans les entêtes de toute la boite ; ne garde que les messages trouvés
		public int findInHeaders(string text)
		{
			prendre();
			try {
				// Searches toc, not contexte, so each search starts again from the whole box.
				contexte = toc.Where(t => t.contient(text)).ToList();
				return contexte.Count;
			} finally {
				rendre();
			}
		}

		// recherche complète (sans casse) : entêtes et textes du message traité
		public int findInBody(string text)
		{
			List<TocEmail> tous;
			prendre();
			// Snapshot under the lock; each message is then read with its own lock, so other calls
			// can run during a long search.
			tous = new List<TocEmail>(toc);
			rendre();
			List<TocEmail> trouves = new List<TocEmail>();
			foreach (TocEmail t in tous) {
				bool trouve = t.contient(text);
				// Messages already matched on headers are not read. Content that cannot be read is
				// searched as empty text.
				MimeMessage m = trouve ? null : EmailWrapper.analyser(lireContenu(t.uid, false) ?? "");
				if (m != null) {
					foreach (TextPart p in m.BodyParts.OfType<TextPart>()) {
						if (p.Text.IndexOf(text, StringComparison.CurrentCultureIgnoreCase) >= 0) trouve = true;
					}
				}
				if (trouve) trouves.Add(t);
			}
			prendre();
			contexte = trouves;
			rendre();
			return trouves.Count;
		}

		public int getEmailCount()
		{
			prendre();
			try {
				return (contexte ?? toc).Count;
			} finally {
				rendre();
			}
		}

		// identifiants des messages du contexte, dans l'ordre de tri
		public int getListUniqueID(ref string[] uids)
		{
			prendre();
			try {
				IEnumerable<TocEmail> l = contexte ?? toc;
				// Both sorts are stable, so equal values keep toc order, which is insertion order.
				l = triCroissant ? l.OrderBy(t => t.valeur(colonneTri)) : l.OrderByDescending(t => t.valeur(colonneTri));
				uids = l.Select(t => t.uid).ToArray();
				return 0;
			} finally {
				rendre();
			}
		}

		// colonne : un nom de TocEmail.colonnes ; par défaut "Date" décroissant
		public int setSortOrder(string column, bool ascending)
		{
			// An unknown column gives -1 and keeps the previous order.
			if (Array.IndexOf(TocEmail.colonnes, column) < 0) return -1;
			colonneTri = column;
			triCroissant = ascending;
			return 0;
		}

		public void compact()
		{
			prendre();
			try {
				// A failed VACUUM is ignored; compact reports nothing.
				if (connexion != null) executer("VACUUM");
			} catch (Exception) {
			} finally {
				rendre();
			}
		}

		// chaque modification est écrite aussitôt dans le fichier : rien n'attend d'être sauvé
		public void saveAll()
		{
		}

		// rechiffre toute la boite ouverte (messages et vérification) avec la nouvelle clef, en une transaction
		public int changeCryptKey(string newKey)
		{
			if (newKey == null) return -7;
			// Built before the lock; nothing changes until the commit succeeds.
			MyTripleDes nouveau = new MyTripleDes(newKey);
			prendre();
			try {
				if (connexion == null) return -1;
				List<object[]> lignes = new List<object[]>();
				try {
					// One transaction: either every row and verif are re-encrypted, or none are.
					executer("BEGIN");
					// All rows are read into memory before any UPDATE, so the reader is closed
					// while writing.
					using (SqliteCommand c = new SqliteCommand("SELECT uid, toc, origine, contenu FROM email", connexion))
					using (SqliteDataReader r = c.ExecuteReader()) {
						while (r.Read()) lignes.Add(new object[] { r[0], r[1], r[2], r[3] });
					}
					foreach (object[] l in lignes) {
						for (int i = 1; i < 4; i++) {
							// NULL contenu stays NULL. A row that fails to decrypt makes chiffrer
							// throw, so the whole change rolls back with -8.
							if (!(l[i] is DBNull)) l[i] = chiffrer(dechiffrer((byte[])l[i]), nouveau);
						}
						executer("UPDATE email SET toc=@toc, origine=@origine, contenu=@contenu WHERE uid=@uid", "@toc", l[1], "@origine", l[2], "@contenu", l[3], "@uid", l[0]);
					}
					// verif is rewritten in the same transaction, so after the commit the file
					// opens only with the new key.
					executer("UPDATE info SET valeur=@v WHERE clef='verif'", "@v", chiffrer(Encoding.ASCII.GetBytes(VERIFICATION), nouveau));
					executer("COMMIT");
				} catch (Exception) {
					// A failed ROLLBACK is ignored; chiffreur is unchanged, so the box keeps
					// working with the old key.
					try { executer("ROLLBACK"); } catch (Exception) { }
					return -8;
				}
				// The key is switched only after the commit.
				chiffreur = nouveau;
				return 0;
			} finally {
				rendre();
			}
		}

		// ferme la boite (son fichier peut alors être supprimé)
		public void destroy()
		{
			prendre();
			fermer();
			rendre();
		}

		private void fermer()
		{
			// Calling it again does nothing; the lists are cleared even without a connection.
			if (connexion != null) {
				connexion.Close();
				connexion.Dispose();
				connexion = null;
			}
			toc.Clear();
			tocParUid.Clear();
			contexte = null;
		}

		/// <summary>
		/// Always the file-wide mutex first, then the monitor; rendre releases them in reverse.
		/// Keeping this order everywhere avoids two threads waiting on each other.
		/// </summary>
		private void prendre()
		{
			if (mutexLocal != null) mutexLocal.lockMutex();
			Monitor.Enter(verrou);
		}

		private void rendre()
		{
			Monitor.Exit(verrou);
			if (mutexLocal != null) mutexLocal.unlockMutex();
		}

		private void executer(string sql, params object[] parametres)
		{
			using (SqliteCommand c = new SqliteCommand(sql, connexion)) {
				// Arguments are name/value pairs; an odd last element is ignored.
				for (int i = 0; i + 1 < parametres.Length; i += 2) c.Parameters.AddWithValue((string)parametres[i], parametres[i + 1]);
				c.ExecuteNonQuery();
			}
		}

		private object lire(string sql, string nom, object valeur)
		{
			using (SqliteCommand c = new SqliteCommand(sql, connexion)) {
				if (nom != null) c.Parameters.AddWithValue(nom, valeur);
				object o = c.ExecuteScalar();
				// No row and a NULL value both give null.
				return o is DBNull ? null : o;
			}
		}

		private unsafe byte[] chiffrer(byte[] clair, MyTripleDes avec = null)
		{
			byte[] res = null;
			int taille;
			// Failure throws, so callers' catch blocks turn it into -8. avec lets changeCryptKey
			// encrypt with the new key without replacing chiffreur.
			if ((avec ?? chiffreur).crypt(clair, clair.Length, ref res, &taille) != 0) throw new IOException("chiffrement");
			return res;
		}

		private unsafe byte[] dechiffrer(byte[] chiffre)
		{
			byte[] res = null;
			int taille;
			// A null input or a failed decryption returns null instead of throwing.
			if (chiffre == null || chiffreur.unCrypt(chiffre, chiffre.Length, ref res, &taille) != 0) return null;
			return res;
		}
	}
}
