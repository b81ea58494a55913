/*
 * Tests the mail store directly, without the window: mailboxes opened in a temporary folder with a
 * key, messages stored, reread, updated, removed and searched, Apicrypt decryption on reception,
 * MIME part decoding, and the address book's save and reload. ouvrir repeats the same setup
 * sequence each time. Tests that reopen a folder call destroy first, so the new instance reads
 * what the previous one wrote.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using MailStore;
using MutexApicrypt;
using Xunit;

namespace LannevioV3.Tests
{
	public class MailStoreTests
	{
		/// <summary>
		/// One HPRIM result with patient DUPONT Jean on header lines two and three, plus end
		/// markers; the tests look for the name in the stored file, the patient column and the
		/// searches.
		/// </summary>
		const string hprim = "4521\r\nDUPONT\r\nJean\r\n1 rue des Lilas\r\n\r\n75001 PARIS\r\n01/02/1950\r\n150027500100112\r\n"
			+ "D123\r\n12/03/2024\r\nP01\r\nDr MARTIN\r\nGlycemie a jeun : 1,05 g/l\r\n****LAB****\r\nRES|Glycemie|GLY|N|1.05|g/l\r\n****FIN****\r\n****FINFICHIER****\r\n";

		static string eml(string sujet, string date, string corps)
		{
			return "From: Laboratoire <labo@medical.apicrypt.org>\r\nTo: dr@medical.apicrypt.org\r\nSubject: " + sujet
				+ "\r\nDate: " + date + "\r\nMIME-Version: 1.0\r\nContent-Type: text/plain; charset=us-ascii\r\n\r\n" + corps;
		}

		// ouvre la boite comme MainWindow ("Créer une nouvelle boite")
		static MailGestWrapper ouvrir(string dossier, string clef, ref int err)
		{
			MailGestWrapper bal = new MailGestWrapper();
			bal.setWorkFolder(dossier);
			bal.setApiMutex(new ApiMutexWindowsWrapper(), new ApiMutexWindowsWrapper());
			bal.setCryptKey(clef);
			bal.setNomBal("Entrée");
			// Without crypt utilities, stored messages are not decrypted until setEmailCryptUtils
			// supplies some.
			bal.setEmailCryptUtils(null);
			// Folder, both mutexes, key and mailbox name are set before loadTocFile, whose result
			// goes to err: in these tests, -2 for a new folder, 0 on reopening with the right key
			// and -6 with another key.
			err = bal.loadTocFile();
			return bal;
		}

		/// <summary>
		/// Parses and stores a message, asserting that both steps return 0, and returns the unique
		/// ID the store assigned.
		/// </summary>
		static string mettre(MailGestWrapper bal, string contenu)
		{
			EmailWrapper m = new EmailWrapper(true);
			Assert.Equal(0, m.initFromEml(contenu, contenu.Length));
			Assert.Equal(0, bal.putEmail(m));
			string uid = null;
			m.getIDUnique(ref uid);
			return uid;
		}

		static string dossierTemporaire()
		{
			string d = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			Directory.CreateDirectory(d);
			return d;
		}

		[Fact]
		public void MessageReluAvecLaClefDeLaBoiteEtPasAvecUneAutre()
		{
			string dossier = dossierTemporaire(), contenu = eml("Résultats", "Tue, 12 Mar 2024 10:00:00 +0100", hprim), lu = null, sujet = null;
			int err = 0;
			MailGestWrapper bal = ouvrir(dossier, "secret", ref err);
			Assert.Equal(-2, err);
			string uid = mettre(bal, contenu);
			Assert.NotEmpty(uid);
			bal.destroy();
			// Closing writes the mailbox file, in which the patient name is not found as plain
			// ASCII.
			Assert.DoesNotContain("DUPONT", Encoding.ASCII.GetString(File.ReadAllBytes(Path.Combine(dossier, "Entrée.db"))));

			bal = ouvrir(dossier, "secret", ref err);
			Assert.Equal(0, err);
			EmailWrapper m = bal.getMailFromUniqueID(uid);
			m.getMailContent(ref lu);
			m.getSubject(ref sujet);
			Assert.Equal(contenu, lu);
			Assert.Equal("Résultats", sujet);
			Assert.Null(bal.getMailFromUniqueID("inconnu"));
			bal.destroy();

			ouvrir(dossier, "autre", ref err);
			Assert.Equal(-6, err);
			Directory.Delete(dossier, true);
		}

		[Fact]
		public void SuppressionEtatLuRechercheEtColonnesHprim()
		{
			string dossier = dossierTemporaire(), nom = null, prenom = null, type = null;
			int err = 0, etat = 0;
			string[] uids = null;
			MailGestWrapper bal = ouvrir(dossier, "secret", ref err);
			string bio = mettre(bal, eml("Résultats", "Tue, 12 Mar 2024 10:00:00 +0100", hprim));
			string autre = mettre(bal, eml("Rendez-vous", "Wed, 13 Mar 2024 10:00:00 +0100", "Bonjour, rendez-vous lundi."));
			string efface = mettre(bal, eml("A effacer", "Mon, 11 Mar 2024 10:00:00 +0100", "texte"));

			EmailWrapper m = bal.getMailFromUniqueID(bio, 0);
			m.getNomPatient(ref nom);
			m.getPrenomPatient(ref prenom);
			m.getTypeEmail(ref type);
			// Patient names and the Biologie type come from the HPRIM body; a plain message has an
			// empty type.
			Assert.Equal(new[] { "DUPONT", "Jean", "Biologie" }, new[] { nom, prenom, type });
			bal.getMailFromUniqueID(autre).getTypeEmail(ref type);
			Assert.Equal("", type);

			m.setEmailStatus(1);
			// The read status is saved by updateEmail and survives the reopen below.
			Assert.Equal(0, bal.updateEmail(m));
			Assert.Equal(0, bal.removeEmail(efface));
			bal.destroy();

			bal = ouvrir(dossier, "secret", ref err);
			bal.getMailFromUniqueID(bio).getEmailStatus(ref etat);
			Assert.Equal(1, etat);
			bal.getListUniqueID(ref uids);
			// The removed message is gone, and the rest come back in reverse insertion order, the
			// later-dated one first.
			Assert.Equal(new[] { autre, bio }, uids);

			// dupont appears only in bio's HPRIM body, not in its mail headers, yet findInHeaders
			// counts it and matches the uppercase name; LUNDI is only in the other body, so only
			// the body search finds it.
			Assert.Equal(1, bal.findInHeaders("dupont"));
			Assert.Equal(0, bal.findInHeaders("LUNDI"));
			Assert.Equal(1, bal.findInBody("LUNDI"));
			// The last search's matches become the listed IDs until useAllEmailContext restores
			// both.
			bal.getListUniqueID(ref uids);
			Assert.Equal(new[] { autre }, uids);
			bal.useAllEmailContext();
			Assert.Equal(2, bal.getEmailCount());
			bal.destroy();
			Directory.Delete(dossier, true);
		}

		[Fact]
		public void MessageApicryptDechiffreALaReceptionPuisRetraite()
		{
			string dossier = dossierTemporaire(), clefs = Path.Combine(dossier, "apicrypt"), chiffre = null, securite = null, nom = null, texte = null;
			Directory.CreateDirectory(Path.Combine(clefs, "clefs"));
			foreach (string c in new[] { "moi", "dupont" }) {
				// Keys moi and dupont are 16 random bytes, named with .1 and the two-digit current
				// year.
				File.WriteAllBytes(Path.Combine(clefs, "clefs", c + ".1" + DateTime.Now.ToString("yy")), Guid.NewGuid().ToByteArray());
			}
			EmailCryptUtilsWindowsWrapper crypt = new EmailCryptUtilsWindowsWrapper();
			crypt.setApicryptFolder(clefs);
			Assert.Equal(0, crypt.cryptApicrypt(hprim, "moi", "dupont@medical.apicrypt.org", "", "", ref chiffre));
			string contenu = eml("Résultats", "Tue, 12 Mar 2024 10:00:00 +0100", chiffre);
			int err = 0;
			MailGestWrapper bal = ouvrir(dossier, "secret", ref err);
			bal.setEmailCryptUtils(crypt);
			string recu = mettre(bal, contenu);
			crypt.setApicryptFolder(dossier);
			// Pointed at a folder without the keys, the same message is stored undecrypted, with
			// security Aucune.
			string sansClef = mettre(bal, contenu);
			bal.getMailFromUniqueID(sansClef).getSecurityType(ref securite);
			Assert.Equal("Aucune", securite);
			crypt.setApicryptFolder(clefs);
			// Restoring the key folder and calling reInitEmailFromUniqueID reprocesses that stored
			// message, so both copies end up alike below.
			Assert.Equal(0, bal.reInitEmailFromUniqueID(sansClef));

			foreach (string uid in new[] { recu, sansClef }) {
				EmailWrapper m = bal.getMailFromUniqueID(uid);
				ArrayList parts = null;
				m.getSecurityType(ref securite);
				m.getNomPatient(ref nom);
				m.getPartList(ref parts);
				((MailPartWrapper)parts[0]).getText(ref texte);
				// Decrypted copies: Apicrypt security, patient from the HPRIM body, and the HPRIM
				// text compared with CR removed.
				Assert.Equal(new[] { "Apicrypt", "DUPONT", hprim.Replace("\r", "") }, new[] { securite, nom, texte.Replace("\r", "") });
				bal.getMailOriginFromUniqueID(uid).getMailContent(ref texte);
				// The original stays the encrypted EML as received.
				Assert.Equal(contenu, texte);
			}
			bal.destroy();
			Directory.Delete(dossier, true);
		}

		[Fact]
		public void PartiesEtPiecesJointesDunMessageMultipart()
		{
			string contenu = "From: a@b.fr\r\nTo: c@d.fr\r\nSubject: PJ\r\nMIME-Version: 1.0\r\n"
				+ "Content-Type: multipart/mixed; boundary=\"XX\"\r\n\r\n"
				+ "--XX\r\nContent-Type: text/plain; charset=utf-8\r\nContent-Transfer-Encoding: quoted-printable\r\n\r\nCompte rendu ci-joint =C3=A9\r\n"
				+ "--XX\r\nContent-Type: application/pdf; name=\"cr.pdf\"\r\nContent-Disposition: attachment; filename=\"compte-rendu.pdf\"\r\n"
				+ "Content-Transfer-Encoding: base64\r\n\r\nJVBERi0xLjQ=\r\n"
				+ "--XX\r\nContent-Type: image/png; name=\"logo.png\"\r\nContent-Disposition: inline\r\nContent-Transfer-Encoding: base64\r\n\r\niVBORw==\r\n"
				+ "--XX--\r\n";
			EmailWrapper m = new EmailWrapper(true);
			m.initFromEml(contenu, contenu.Length);
			ArrayList parts = null;
			bool pj = false;
			Assert.Equal(0, m.getPartList(ref parts));
			m.getHasPJ(ref pj);
			Assert.True(pj);
			Assert.Equal(3, parts.Count);

			string texte = null, disposition = null, fichier = null, nom = null;
			byte[] octets = null;
			MailPartWrapper p0 = (MailPartWrapper)parts[0], p1 = (MailPartWrapper)parts[1], p2 = (MailPartWrapper)parts[2];
			p0.getText(ref texte);
			p0.getContentDisposition(ref disposition);
			Assert.Equal("Compte rendu ci-joint é", texte);
			// The quoted-printable UTF-8 bytes decode to é, and a part with no Content-Disposition
			// gives an empty string.
			Assert.Equal("", disposition);

			p1.getContentDisposition(ref disposition);
			p1.getFileName(ref fichier);
			p1.getPjName(ref nom);
			p1.getDecodedContent(ref octets);
			// The file name comes from the Content-Disposition filename and the PJ name from the
			// Content-Type name; base64 decodes to the PDF header, and getText returns -1 on this
			// non-text part.
			Assert.Equal(new[] { "attachment", "compte-rendu.pdf", "cr.pdf", "%PDF-1.4" }, new[] { disposition, fichier, nom, Encoding.ASCII.GetString(octets) });
			Assert.Equal(-1, p1.getText(ref texte));

			p2.getContentDisposition(ref disposition);
			p2.getFileName(ref fichier);
			p2.getPjName(ref nom);
			// An inline part without a filename has an empty file name but keeps its Content-Type
			// name.
			Assert.Equal(new[] { "inline", "", "logo.png" }, new[] { disposition, fichier, nom });
		}

		[Fact]
		public void CarnetDAdressesEnregistrePuisRelu()
		{
			string chemin = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".xml"), nom = null, email = null;
			AddressBookWrapper carnet = new AddressBookWrapper(chemin);
			carnet.addContact("Dr Martin", "martin@medical.apicrypt.org");
			carnet.addContact("Labo", "labo@medical.apicrypt.org");
			// Removing index 0 leaves only Labo, which a new instance on the same path reads back
			// after save.
			carnet.removeContact(0);
			Assert.Equal(0, carnet.save());
			carnet = new AddressBookWrapper(chemin);
			Assert.Equal(1, carnet.getContactCount());
			carnet.getContact(0, ref nom, ref email);
			Assert.Equal(new[] { "Labo", "labo@medical.apicrypt.org" }, new[] { nom, email });
			File.Delete(chemin);
		}
	}
}
