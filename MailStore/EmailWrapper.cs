using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using MimeKit;
using MimeKit.Cryptography;

namespace MailStore
{
	// un message : son texte eml, analysé par MimeKit à la demande
	public class EmailWrapper : IDisposable
	{
		private bool analyseImmediate;
		private string contenu;
		private MimeMessage message;
		// colonnes de la liste ; remplies par la boite (entetesLus) ou calculées depuis le message
		internal TocEmail toc = new TocEmail();
		internal bool entetesLus;
		// lecture différée du contenu, pour un message rendu par une boite
		internal Func<string> chargeur;

		// param_analyseImmediate : analyser le message dès initFromEml (sinon au premier accès)
		public EmailWrapper(bool param_analyseImmediate)
		{
			analyseImmediate = param_analyseImmediate;
		}

		public int initFromEml(string eml, int length)
		{
			if (eml == null) return -1;
			// A negative or too large length keeps the whole text. Example: "abcdef" with 3 keeps
			// "abc".
			contenu = (length >= 0 && length < eml.Length) ? eml.Substring(0, length) : eml;
			// Clears the parse and the header cache so the columns are computed from the new text.
			message = null;
			entetesLus = false;
			// With immediate analysis, text MimeKit cannot load gives -1, but the text stays
			// stored.
			if (analyseImmediate && getMessage() == null) return -1;
			return 0;
		}

		public int getMailContent(ref string eml)
		{
			// The loader's result is kept. A null result means the loader runs again on the next
			// call.
			if (contenu == null && chargeur != null) contenu = chargeur();
			if (contenu == null) return -1;
			eml = contenu;
			return 0;
		}

		/// <summary>
		/// These read toc directly and never parse the message.
		/// </summary>
		public int getIDUnique(ref string id) { id = toc.uid; return 0; }
		public int setIDUnique(string id) { toc.uid = id ?? ""; return 0; }
		// 1 lu, 0 non lu
		public int getEmailStatus(ref int status) { status = toc.etat; return 0; }
		public int setEmailStatus(int status) { toc.etat = status; return 0; }
		// "Apicrypt" quand le message reçu était chiffré par Apicrypt, sinon "Aucune"
		public int getSecurityType(ref string type) { type = toc.securite; return 0; }

		/// <summary>
		/// -1 only when headers were not already filled and the content is missing or cannot be
		/// parsed.
		/// </summary>
		public int getSubject(ref string s) { TocEmail t = entetes(); if (t == null) return -1; s = t.subject; return 0; }
		public int getFrom(ref string s) { TocEmail t = entetes(); if (t == null) return -1; s = t.from; return 0; }
		public int getTo(ref string s) { TocEmail t = entetes(); if (t == null) return -1; s = t.to; return 0; }
		public int getDate(ref DateTime d) { TocEmail t = entetes(); if (t == null) return -1; d = t.date; return 0; }
		public int getNomPatient(ref string s) { TocEmail t = entetes(); if (t == null) return -1; s = t.nomPatient; return 0; }
		public int getPrenomPatient(ref string s) { TocEmail t = entetes(); if (t == null) return -1; s = t.prenomPatient; return 0; }
		// "Biologie", "Courrier" ou "" (voir lireHprim)
		public int getTypeEmail(ref string s) { TocEmail t = entetes(); if (t == null) return -1; s = t.type; return 0; }
		// 0 non signé, 1 signé (S/MIME)
		public int getSignatureState(ref int etat) { TocEmail t = entetes(); if (t == null) return -1; etat = t.sign; return 0; }
		// taille du message reçu, en octets
		public int getSize(ref int taille) { TocEmail t = entetes(); if (t == null) return -1; taille = t.size; return 0; }
		public int getHasPJ(ref bool pj) { TocEmail t = entetes(); if (t == null) return -1; pj = t.pj; return 0; }

		// les parties feuilles du message (MailPartWrapper), dans l'ordre
		public int getPartList(ref ArrayList parts)
		{
			MimeMessage m = getMessage();
			if (m == null) return -1;
			parts = new ArrayList();
			foreach (MimeEntity e in m.BodyParts) parts.Add(new MailPartWrapper(e));
			return 0;
		}

		public void Dispose()
		{
			// Columns already in toc stay readable after Dispose; content access then returns -1.
			message = null;
			contenu = null;
			chargeur = null;
		}

		internal MimeMessage getMessage()
		{
			if (message == null) {
				string eml = null;
				if (getMailContent(ref eml) != 0) return null;
				message = analyser(eml);
			}
			return message;
		}

		internal TocEmail entetes()
		{
			if (!entetesLus) {
				MimeMessage m = getMessage();
				if (m == null) return null;
				// With no Date header MimeKit gives MinValue, which is kept as DateTime.MinValue
				// rather than converted to local time.
				toc.date = m.Date == DateTimeOffset.MinValue ? DateTime.MinValue : m.Date.LocalDateTime;
				toc.from = m.From.ToString();
				toc.to = m.To.ToString();
				toc.subject = m.Subject ?? "";
				// Size in bytes as versOctets encodes the text: one byte per char for Latin-1
				// text.
				toc.size = versOctets(contenu).Length;
				toc.sign = 0;
				toc.pj = false;
				string texte = null;
				foreach (MimeEntity e in m.BodyParts) {
					TextPart t = e as TextPart;
					// The HPRIM text is the first plain part that is not an attachment.
					if (texte == null && t != null && t.IsPlain && !t.IsAttachment) texte = t.Text;
					if (e.IsAttachment) toc.pj = true;
					ApplicationPkcs7Mime p7 = e as ApplicationPkcs7Mime;
					// Either a detached signature part or a pkcs7-mime signed-data part marks the
					// message as signed.
					if (e is ApplicationPkcs7Signature || (p7 != null && p7.SecureMimeType == SecureMimeType.SignedData)) toc.sign = 1;
				}
				lireHprim(texte ?? "", toc);
				entetesLus = true;
			}
			return toc;
		}

		// Règle HPRIM (comptes rendus transmis par Apicrypt) : le texte commence par l'entête HPRIM de
		// 12 lignes (1 n° patient, 2 nom, 3 prénom, 4-5 adresse, 6 code postal et ville, 7 date de naissance,
		// 8 n° de sécurité sociale, 9 n° de dossier, 10 date du dossier, 11 code et 12 nom du prescripteur)
		// et a une ligne ****FIN**** (suivie de ****FINFICHIER****). Un tel texte donne le nom et le prénom
		// du patient, et le type "Biologie" s'il a une section de résultats ****LAB****, sinon "Courrier".
		// Un autre texte ne donne ni patient ni type.
		// Une pré-entête (HelloCom) peut précéder l'entête : celle-ci commence alors à la première ligne dont
		// les 7e et 10e lignes (naissance, dossier) sont des dates jj/mm/aaaa. Rend l'indice de la première
		// ligne de l'entête, -1 sans entête.
		internal static int lireHprim(string texte, TocEmail toc)
		{
			// Removing \r lets CRLF and LF texts split the same way.
			string[] lignes = texte.Replace("\r", "").Split('\n');
			toc.nomPatient = toc.prenomPatient = toc.type = "";
			Func<int, bool> date = i => i < lignes.Length && DateTime.TryParseExact(lignes[i].Trim(), "dd/MM/yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out _);
			int debut = Enumerable.Range(0, lignes.Length).FirstOrDefault(k => date(k + 6) && date(k + 9));
			// Needs 13 lines from debut, and the first ****FIN line at debut+12 or later
			// (****FINFICHIER also matches).
			if (lignes.Length - debut < 13 || Array.FindIndex(lignes, debut, l => l.Trim().StartsWith("****FIN")) < debut + 12) return -1;
			toc.nomPatient = lignes[debut + 1].Trim();
			toc.prenomPatient = lignes[debut + 2].Trim();
			// ****LAB is searched in the whole text, pre-header included.
			toc.type = Array.Exists(lignes, l => l.Trim().StartsWith("****LAB")) ? "Biologie" : "Courrier";
			return debut;
		}

		internal static MimeMessage analyser(string eml)
		{
			try {
				return MimeMessage.Load(new MemoryStream(versOctets(eml)));
			} catch (Exception) {
				// Any parse failure gives null.
				return null;
			}
		}

		// un eml est une suite d'octets : un caractère par octet (Latin-1), comme MimeMessage.ToString() ;
		// un texte qui a des caractères au-delà est pris en UTF-8
		internal static byte[] versOctets(string eml)
		{
			foreach (char c in eml) {
				// Example: "é" (U+00E9) gives the single byte E9, but one "€" sends the whole text
				// to UTF-8.
				if (c > '\u00ff') return Encoding.UTF8.GetBytes(eml);
			}
			return Encoding.GetEncoding(28591).GetBytes(eml);
		}

		internal static string versTexte(byte[] octets)
		{
			return Encoding.GetEncoding(28591).GetString(octets);
		}

		internal static string versTexte(MimeMessage m)
		{
			MemoryStream s = new MemoryStream();
			FormatOptions f = FormatOptions.Default.Clone();
			// Lines end in CRLF whatever the platform default.
			f.NewLineFormat = NewLineFormat.Dos;
			m.WriteTo(f, s);
			return versTexte(s.ToArray());
		}
	}
}
