/*
 * Opens the message composer from main-window menu handlers and checks what it fills in, sends and
 * refuses. options runs a first launch, then writes a test account, the key folder and a directory
 * address into LannevioV3.xml; ranger stores a message in a mailbox beforehand. Each test then
 * launches with repondre, which notes every message-box text in messages and otherwise answers the
 * password prompt. Sent mail is fetched over POP3 with MailKit and parsed with MimeKit, and
 * encrypted bodies are decrypted with key folders built by dossierClef.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using ControlLannevioV3;
using MailKit.Net.Pop3;
using MailStore;
using MimeKit;
using Options;
using Xunit;
using static LannevioV3.Tests.MainWindowTests;

namespace LannevioV3.Tests
{
	// nouveau message, réponse, transfert, envoi à nouveau, annuaire en ligne : EmailComposer ouvert par MainWindow
	public class ComposerTests
	{
		string documents;
		/// <summary>
		/// Texts in the order shown; tests compare the whole list, so any unexpected box makes them
		/// fail.
		/// </summary>
		List<string> messages = new List<string>();

		public ComposerTests()
		{
			documents = nouveauDossier();
		}

		// premier lancement puis le compte de test, les clefs Apicrypt (chiffrement par défaut) et l'annuaire de stubs/servers
		void options(string compte, int smtpPort)
		{
			lancer(premierLancement, delegate { });
			GestionOption o = new GestionOption(Path.Combine(documents, "LannevioV3.xml"));
			o.load();
			ApiV3EmailParam c = Serveurs.compte(compte);
			// Overrides the account's port; 1 is passed only where a sending error is expected.
			c.SmtpPort = smtpPort;
			o.addEmailAccount(c);
			o.ParamApicrypt.KeyPath = Serveurs.DossierClefs;
			// With this set, a new message opens with the encryption box checked, which the first
			// test asserts.
			o.ParamApicrypt.DefaultSignApi = true;
			// Directory queried by the composer's lookup button in the last test.
			o.ImportAnnuOptions.LdapAnnu = "ldap://127.0.0.1:3389";
			o.save();
		}

		void ranger(string boite, string eml)
		{
			MailGestWrapper b = new MailGestWrapper();
			b.setWorkFolder(documents);
			// The mailbox is opened with the test password as key; loadTocFile must return 0, and
			// the wrapper is saved and destroyed before the application opens the same files.
			b.setCryptKey(MDP);
			b.setNomBal(boite);
			Assert.Equal(0, b.loadTocFile());
			EmailWrapper mail = new EmailWrapper(true);
			mail.initFromEml(eml, eml.Length);
			b.putEmail(mail);
			b.saveAll();
			b.destroy();
		}

		// mot de passe au lancement ; le texte de chaque MessageBox est noté dans messages
		void repondre(Form f)
		{
			// Message boxes are detected by a private field msgbox_text read through reflection;
			// setting DialogResult on a modal form closes it.
			FieldInfo texte = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
			if (texte != null)
			{
				messages.Add((string)texte.GetValue(f));
				f.DialogResult = DialogResult.OK;
			}
			else
				motDePasse(MDP, delegate { })(f);
		}

		static EmailComposer composer()
		{
			// OpenForms lists forms in opening order, so Last is the most recent composer.
			return Application.OpenForms.OfType<EmailComposer>().Last();
		}

		// le message de ce sujet dans la boite POP du compte (la livraison par LMTP prend un instant)
		static MimeMessage recevoir(string compte, string sujet)
		{
			// Up to 50 attempts 200 ms apart, about 10 s, reconnecting each time; the subject must
			// match exactly, else null.
			for (int essai = 0; essai < 50; essai++)
			{
				using (Pop3Client pop = new Pop3Client())
				{
					pop.Connect("127.0.0.1", 110, false);
					pop.Authenticate(compte + "@apicrypt.test", Serveurs.motDePasse(compte));
					for (int i = 0; i < pop.Count; i++)
					{
						MimeMessage m = pop.GetMessage(i);
						if (m.Subject == sujet)
							return m;
					}
				}
				Thread.Sleep(200);
			}
			return null;
		}

		// dossier de clefs Apicrypt ne contenant que la clef donnée
		string dossierClef(string nom, byte[] contenu)
		{
			// A sibling of documents holding one key file, named nom.126 under clefs, so
			// decryption can use only that key.
			string dossier = Path.Combine(Path.GetDirectoryName(documents), "clefs_" + nom);
			Directory.CreateDirectory(Path.Combine(dossier, "clefs"));
			File.WriteAllBytes(Path.Combine(dossier, "clefs", nom + ".126"), contenu);
			return dossier;
		}

		[Fact]
		public void NouveauMessageChiffreAvecPieceJointeArriveChezLaboEtDansSortie()
		{
			Serveurs.demarrer();
			options("medecin", 0);
			// The random part keeps this run's message apart from older ones in the same POP box.
			string sujet = "Bilan " + Guid.NewGuid().ToString("N");
			string pj = Path.Combine(Path.GetDirectoryName(documents), "cr.pdf"), export = Path.Combine(Path.GetDirectoryName(documents), "pj");
			File.WriteAllText(pj, "%PDF-1.4 compte rendu");
			Directory.CreateDirectory(export);
			bool ferme = false, chiffre = false;
			int sortie = 0;
			lancer(repondre, delegate(MainWindow mw)
			{
				appeler(mw, "nouveauMessageToolStripMenuItem_Click", null, EventArgs.Empty);
				EmailComposer ec = composer();
				chiffre = champ<CheckBox>(ec, "checkBoxApicrypt").Checked;
				champ<controlEmailFinder>(ec, "controlEmailFinderTo").Text = "labo@apicrypt.test";
				champ<controlEmailFinder>(ec, "controlEmailFinderCc").Text = "medecin@apicrypt.test";
				champ<TextBox>(ec, "textBoxSubject").Text = sujet;
				champ<TextBox>(ec, "textBoxBody").Text = "Bonjour, le bilan de M. Durand.";
				champ<ListBox>(ec, "listBoxPJ").Items.Add(pj);
				appeler(ec, "buttonSend_Click", null, EventArgs.Empty);
				// A disposed composer means it closed itself after sending; the outbox must then
				// hold exactly one message.
				ferme = ec.IsDisposed;
				sortie = champ<MailGestWrapper>(mw, "outboxMbox").getEmailCount();
				// relevé par medecin (en copie) : la pièce jointe exportée est en clair
				Assert.NotNull(recevoir("medecin", sujet));
				// Checks mail in the application so the copy sent to the doctor appears in the
				// grid.
				ReleveTests.relever(mw, "toolStripButtonCheckMail_Click");
				DataGridView grille = champ<DataGridView>(mw, "dataGridViewMailList");
				grille.ClearSelection();
				// Single throws unless exactly one row carries the subject.
				grille.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells["subject"].Value == sujet).Selected = true;
				// The attachment export folder is changed on the running options before the export
				// handler reads it.
				champ<GestionOption>(mw, "option").getExportOptions("pj").ExportPath = export;
				appeler(mw, "exportAllPJToolStripMenuItem_Click", null, EventArgs.Empty);
			});
			Assert.Equal("%PDF-1.4 compte rendu", File.ReadAllText(Path.Combine(export, "cr.pdf")));
			Assert.True(chiffre);
			Assert.Empty(messages);
			Assert.True(ferme);
			Assert.Equal(1, sortie);

			MimeMessage recu = recevoir("labo", sujet);
			Assert.NotNull(recu);
			// le corps ne se déchiffre qu'avec la clef de labo (ou celle de l'expéditeur), pas avec une autre
			string corps = recu.TextBody, clair = null;
			Assert.DoesNotContain("Durand", corps);
			// The lab key is taken from the shared key folder; decryption with it must return 0
			// and give the typed body.
			byte[] clefLabo = File.ReadAllBytes(Directory.GetFiles(Path.Combine(Serveurs.DossierClefs, "clefs"), "labo.*").First());
			EmailCryptUtilsWindowsWrapper labo = new EmailCryptUtilsWindowsWrapper();
			labo.setApicryptFolder(dossierClef("labo", clefLabo));
			Assert.Equal(0, labo.decryptApicrypt(corps, ref clair));
			Assert.Equal("Bonjour, le bilan de M. Durand.", clair);
			EmailCryptUtilsWindowsWrapper autre = new EmailCryptUtilsWindowsWrapper();
			// Any other key, here 1024 bytes all set to 7, must make decryptApicrypt return a
			// negative code.
			autre.setApicryptFolder(dossierClef("autre", Enumerable.Repeat((byte)7, 1024).ToArray()));
			Assert.True(autre.decryptApicrypt(corps, ref clair) < 0);
			// la pièce jointe part chiffrée par cryptPJ et garde son nom
			MimePart joint = recu.Attachments.OfType<MimePart>().Single();
			Assert.Equal("cr.pdf", joint.FileName);
			MemoryStream envoyee = new MemoryStream();
			joint.Content.DecodeTo(envoyee);
			Assert.StartsWith("-----DEBUT MESSAGE APICRYPT-----", Encoding.ASCII.GetString(envoyee.ToArray()));
		}

		/// <summary>
		/// Two parts: a plain text body and a base64 attachment named cr.pdf, which the forward
		/// test saves and reads back.
		/// </summary>
		const string AVEC_PJ = "From: confrere@apicrypt.test\r\nTo: medecin@apicrypt.test\r\nSubject: Compte rendu\r\nDate: Tue, 8 Dec 2026 10:00:00 +0000\r\nMessage-ID: <2@confrere>\r\nMIME-Version: 1.0\r\n" +
			"Content-Type: multipart/mixed; boundary=\"b1\"\r\n\r\n--b1\r\nContent-Type: text/plain; charset=utf-8\r\n\r\nBonjour,\r\nvoici le compte rendu.\r\n--b1\r\n" +
			"Content-Type: application/pdf; name=\"cr.pdf\"\r\nContent-Disposition: attachment; filename=\"cr.pdf\"\r\nContent-Transfer-Encoding: base64\r\n\r\nJVBERi0xLjQK\r\n--b1--\r\n";

		// le message de la boite d'entrée sélectionné, puis le gestionnaire ; rend A, objet, texte et pièces jointes du composer
		string[] prerempli(string gestionnaire)
		{
			options("medecin", 0);
			ranger("Entrée", AVEC_PJ);
			string[] champs = null;
			lancer(repondre, delegate(MainWindow mw)
			{
				DataGridView grille = champ<DataGridView>(mw, "dataGridViewMailList");
				// Clearing CurrentCell first makes the next line a real change of current cell
				// even when the first row was already current.
				grille.CurrentCell = null;
				grille.CurrentCell = grille.Rows[0].Cells[0];
				appeler(mw, gestionnaire, null, EventArgs.Empty);
				EmailComposer ec = composer();
				champs = new string[] { champ<controlEmailFinder>(ec, "controlEmailFinderTo").Text, champ<TextBox>(ec, "textBoxSubject").Text,
					champ<TextBox>(ec, "textBoxBody").Text }.Concat(champ<ListBox>(ec, "listBoxPJ").Items.Cast<string>()).ToArray();
				ec.Close();
			});
			return champs;
		}

		[Fact]
		public void RepondreAdresseALExpediteurAvecLeTexteCite()
		{
			string[] champs = prerempli("toolStripButtonReply_Click");
			// Reply: To is the sender, the subject gets RE: and each body line is quoted with >
			// after a leading line break.
			Assert.Equal(new string[] { "confrere@apicrypt.test", "RE: Compte rendu", "\r\n> Bonjour,\r\n> voici le compte rendu." }, champs);
		}

		[Fact]
		public void TransmettreReprendLesPiecesJointes()
		{
			string[] champs = prerempli("transToolStripMenuItem_Click");
			// Forward leaves To empty, prefixes TR: and adds the attachment as a saved file path,
			// the fourth field.
			Assert.Equal(4, champs.Length);
			Assert.Equal(new string[] { "", "TR: Compte rendu", "\r\n> Bonjour,\r\n> voici le compte rendu." }, champs.Take(3));
			Assert.Equal("cr.pdf", Path.GetFileName(champs[3]));
			Assert.Equal("%PDF-1.4\n", File.ReadAllText(champs[3]));
		}

		[Fact]
		public void EnvoyerANouveauRenvoieLeMessageDeSortieTelQuel()
		{
			Serveurs.demarrer();
			options("medecin", 0);
			string id = Guid.NewGuid().ToString("N"), sujet = "Renvoi " + id;
			// The stored outbox message carries its own Message-ID; the received copy must keep it
			// and the same body, so it is sent as stored.
			ranger("Sortie", "From: medecin@apicrypt.test\r\nTo: labo@apicrypt.test\r\nSubject: " + sujet + "\r\nMessage-ID: <" + id + "@medecin>\r\n\r\nTexte tel quel.\r\n");
			lancer(repondre, delegate(MainWindow mw)
			{
				TreeView arbre = champ<TreeView>(mw, "treeViewMboxList");
				// Selecting the Sortie node under the first root makes the grid list the outbox.
				arbre.SelectedNode = arbre.Nodes[0].Nodes.Cast<TreeNode>().First(n => n.Text == "Sortie");
				DataGridView grille = champ<DataGridView>(mw, "dataGridViewMailList");
				grille.CurrentCell = null;
				grille.CurrentCell = grille.Rows[0].Cells[0];
				appeler(mw, "SendAgainToolStripMenuItem_Click", null, EventArgs.Empty);
			});
			Assert.Empty(messages);
			MimeMessage recu = recevoir("labo", sujet);
			Assert.NotNull(recu);
			Assert.Equal(id + "@medecin", recu.MessageId);
			Assert.Equal("Texte tel quel.", recu.TextBody.Trim());
		}

		// remplit le composer d'un nouveau message, l'envoie ; rend vrai si la fenêtre est restée ouverte, et le nombre de messages de Sortie
		Tuple<bool, int> envoyer(string a)
		{
			bool ouvert = false;
			int sortie = -1;
			lancer(repondre, delegate(MainWindow mw)
			{
				appeler(mw, "nouveauMessageToolStripMenuItem_Click", null, EventArgs.Empty);
				EmailComposer ec = composer();
				champ<controlEmailFinder>(ec, "controlEmailFinderTo").Text = a;
				champ<TextBox>(ec, "textBoxSubject").Text = "Sans suite";
				appeler(ec, "buttonSend_Click", null, EventArgs.Empty);
				// The window counts as kept only if it is not disposed and still shows the subject
				// typed here.
				ouvert = !ec.IsDisposed && champ<TextBox>(ec, "textBoxSubject").Text == "Sans suite";
				sortie = champ<MailGestWrapper>(mw, "outboxMbox").getEmailCount();
				ec.Close();
			});
			return Tuple.Create(ouvert, sortie);
		}

		[Fact]
		public void UnMessageSansDestinataireNEstPasEnvoye()
		{
			options("medecin", 0);
			// No recipient: the window stays, the outbox stays empty and exactly that one message
			// is shown.
			Assert.Equal(Tuple.Create(true, 0), envoyer(""));
			Assert.Equal(new string[] { "Le message n'a pas de destinataire : il n'est pas envoyé." }, messages);
		}

		[Fact]
		public void UnDestinataireSansClefApicryptEstRefuse()
		{
			options("medecin", 0);
			// A recipient with no key: encryption reports code -3 and nothing is sent or stored.
			Assert.Equal(Tuple.Create(true, 0), envoyer("dupont.marie@apicrypt.test"));
			Assert.Equal(new string[] { "Erreur de chiffrement Apicrypt (code -3) : le message n'est pas envoyé." }, messages);
		}

		[Fact]
		public void UneErreurSmtpEstAfficheeEtLeMessageResteDansLaFenetre()
		{
			options("medecin", 1);
			Assert.Equal(Tuple.Create(true, 0), envoyer("labo@apicrypt.test"));
			// Assert.Single also requires exactly one message box.
			Assert.StartsWith("Erreur d'envoi : ", Assert.Single(messages));
		}

		[Fact]
		public void LAnnuaireEnLigneListeLesAdressesPuisRemplitLeDestinataire()
		{
			Serveurs.demarrer();
			options("medecin", 0);
			string[] liste = null;
			string a = null;
			lancer(repondre, delegate(MainWindow mw)
			{
				appeler(mw, "nouveauMessageToolStripMenuItem_Click", null, EventArgs.Empty);
				EmailComposer ec = composer();
				controlEmailFinder to = champ<controlEmailFinder>(ec, "controlEmailFinderTo");
				// The typed prefix is searched through the directory button; the two matching
				// entries are sorted before comparing.
				to.Text = "dup";
				appeler(to, "buttonShowAnnu_Click", null, EventArgs.Empty);
				FrmAutoComplete frm = Application.OpenForms.OfType<FrmAutoComplete>().Last();
				ListBox resultats = champ<ListBox>(frm, "listBoxResult");
				liste = resultats.Items.Cast<string>().OrderBy(s => s).ToArray();
				// Clicking a result puts only the address, without the display name, into the To
				// field.
				resultats.SelectedIndex = resultats.Items.IndexOf("Marie Dupont <dupont.marie@apicrypt.test>");
				appeler(frm, "listBoxResult_Click", null, EventArgs.Empty);
				a = to.Text;
				ec.Close();
			});
			Assert.Equal(new string[] { "Jean Dupuis <dupuis.jean@apicrypt.test>", "Marie Dupont <dupont.marie@apicrypt.test>" }, liste);
			Assert.Equal("dupont.marie@apicrypt.test", a);
		}
	}
}
