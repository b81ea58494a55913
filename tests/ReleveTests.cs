/*
 * Drives the main window through mail checks against the local SMTP and POP3 servers started by
 * Serveurs. Most tests send messages from labo to medecin, write a medecin account into the
 * options file left by a first launch, then launch with the password and call a check handler.
 * They wait for the window's checkMail flag to drop before reading its fields, the mailboxes or
 * the export folder.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using MailKit.Net.Pop3;
using MailStore;
using MimeKit;
using Options;
using Xunit;
using static LannevioV3.Tests.MainWindowTests;

namespace LannevioV3.Tests
{
	// relève du courrier par POP3 (Postfix et Dovecot de stubs/servers) depuis la fenêtre principale
	public class ReleveTests
	{
		/// <summary>
		/// Folder from nouveauDossier whose LannevioV3.xml holds the options read and saved by the
		/// tests.
		/// </summary>
		string documents;

		public ReleveTests()
		{
			// Serveurs starts the servers only once per process.
			Serveurs.demarrer();
			documents = nouveauDossier();
		}

		// premier lancement, puis le compte medecin dans les options
		void compteMedecin(Action<ApiV3EmailParam, ApiV3GlobalOptions> reglages)
		{
			lancer(premierLancement, delegate { });
			GestionOption options = new GestionOption(Path.Combine(documents, "LannevioV3.xml"));
			options.load();
			ApiV3EmailParam compte = Serveurs.compte("medecin");
			// The callback edits the new account before it is added and the loaded global options
			// in place, so both are in the saved file the next launch reads.
			reglages(compte, options.GlobalOptions);
			options.addEmailAccount(compte);
			options.ParamApicrypt.KeyPath = Serveurs.DossierClefs;
			options.save();
		}

		// envoie par SMTP un message de labo à medecin et attend qu'il soit dans la boite POP
		static MimeMessage envoyer(string sujet, string texte)
		{
			MimeMessage m = new MimeMessage();
			m.From.Add(MailboxAddress.Parse("labo@apicrypt.test"));
			m.To.Add(MailboxAddress.Parse("medecin@apicrypt.test"));
			m.Subject = sujet;
			m.Body = new TextPart("plain") { Text = texte };
			// Names labo as the receipt address; the Apicrypt test expects an acknowledgement sent
			// there.
			m.Headers[HeaderId.DispositionNotificationTo] = "labo@apicrypt.test";
			EmailComposer.envoyer(Serveurs.compte("labo"), m);
			// Waiting for delivery ensures the later mail check finds the message.
			Assert.NotNull(attendre("medecin", sujet));
			return m;
		}

		// le message de la boite POP du compte dont le sujet contient sujet (attendu quelques secondes)
		static MimeMessage attendre(string nom, string sujet, int essais = 50)
		{
			// Up to 50 attempts with 200 ms pauses, about ten seconds plus connection time.
			for (int essai = 0; essai < essais; essai++)
			{
				// A new session each attempt, since a POP3 session only lists the messages present
				// when it opened.
				using (Pop3Client pop = new Pop3Client())
				{
					pop.Connect("127.0.0.1", 110, false);
					pop.Authenticate(nom + "@apicrypt.test", Serveurs.motDePasse(nom));
					for (int i = 0; i < pop.Count; i++)
					{
						MimeMessage m = pop.GetMessage(i);
						// Substring match: a longer subject containing sujet also matches.
						if (m.Subject.Contains(sujet))
							return m;
					}
				}
				Thread.Sleep(200);
			}
			return null;
		}

		// appelle le gestionnaire de relève et attend la fin de la relève
		internal static void relever(MainWindow mw, string gestionnaire)
		{
			// Calls the handler named by gestionnaire with no sender.
			appeler(mw, gestionnaire, null, EventArgs.Empty);
			attendreLaFin(mw);
		}

		static void attendreLaFin(MainWindow mw)
		{
			// At most 3000 rounds of 20 ms, about a minute; DoEvents lets the window process the
			// work that clears checkMail.
			for (int i = 0; i < 3000 && champ<bool>(mw, "checkMail"); i++)
			{
				Application.DoEvents();
				Thread.Sleep(20);
			}
			// One more pass handles anything queued as the check finished.
			Application.DoEvents();
		}

		static string[] uidsDuSujet(MailGestWrapper boite, string sujet)
		{
			string[] uids = null;
			boite.getListUniqueID(ref uids);
			// Exact subject equality, unlike the substring match in attendre.
			return uids.Where(u => { string s = ""; boite.getMailFromUniqueID(u, 0).getSubject(ref s); return s == sujet; }).ToArray();
		}

		[Fact]
		public void ReleverRangeLeMessageDansEntreeUneSeuleFois()
		{
			// A unique subject keeps messages left in the shared boxes by other runs from
			// matching.
			string sujet = "Releve " + Guid.NewGuid().ToString("N");
			envoyer(sujet, "Bonjour docteur");
			compteMedecin(delegate(ApiV3EmailParam c, ApiV3GlobalOptions g)
			{
				// Keeps the message on the server for one day, so the second check sees it again.
				c.DelayDeleteFromServer = true;
				c.LeaveOnServerFor = 1;
				g.PopupOnNewMail = true;
			});
			int entree = 0, grille = 0;
			string alerte = null;
			lancer(motDePasse(MDP, delegate { }), delegate(MainWindow mw)
			{
				relever(mw, "toolStripButtonCheckMail_Click");
				FrmNewMail popup = champ<FrmNewMail>(mw, "popupNewMail");
				// Null when no popup is shown, which makes the EndsWith assertion fail.
				alerte = popup.Visible ? popup.Controls.OfType<Label>().First().Text : null;
				popup.Close();
				// The second check must not file the message again: both inbox and grid must hold
				// it once.
				relever(mw, "toolStripButtonCheckMail_Click");
				entree = uidsDuSujet(champ<MailGestWrapper>(mw, "inboxMbox"), sujet).Length;
				grille = champ<DataGridView>(mw, "dataGridViewMailList").Rows.Cast<DataGridViewRow>().Count(r => (string)r.Cells["subject"].Value == sujet);
			});
			Assert.Equal(1, entree);
			Assert.Equal(1, grille);
			Assert.EndsWith("nouveau(x) message(s)", alerte);
			// laissé sur le serveur (un jour)
			Assert.NotNull(attendre("medecin", sujet));
		}

		[Fact]
		public void UnMessageApicryptDuLaboArriveDechiffreEtAccuse()
		{
			string sujet = "Apicrypt " + Guid.NewGuid().ToString("N"), texte = "DUPONT Jean : glycémie 1,02 g/l", chiffre = null;
			EmailCryptUtilsWindowsWrapper crypt = new EmailCryptUtilsWindowsWrapper();
			crypt.setApicryptFolder(Serveurs.DossierClefs);
			// Encrypted with the keys in DossierClefs, the same folder compteMedecin sets as
			// KeyPath so the application can decrypt it.
			Assert.Equal(0, crypt.cryptApicrypt(texte, "labo", "medecin@apicrypt.test", "", "", ref chiffre));
			MimeMessage envoye = envoyer(sujet, chiffre);
			// Turns on the acknowledgement asserted below.
			compteMedecin(delegate(ApiV3EmailParam c, ApiV3GlobalOptions g) { g.SendEmailSuivi = true; });
			string securite = null, lu = null;
			lancer(motDePasse(MDP, delegate { }), delegate(MainWindow mw)
			{
				relever(mw, "reToolStripMenuItemCheckMail_Click");
				MailGestWrapper entree = champ<MailGestWrapper>(mw, "inboxMbox");
				// Single throws unless exactly one inbox message has the subject.
				EmailWrapper mail = entree.getMailFromUniqueID(uidsDuSujet(entree, sujet).Single());
				ArrayList parts = null;
				mail.getSecurityType(ref securite);
				mail.getPartList(ref parts);
				((MailPartWrapper)parts[0]).getText(ref lu);
			});
			Assert.Equal("Apicrypt", securite);
			// TrimEnd ignores trailing whitespace the decrypted part may carry.
			Assert.Equal(texte, lu.TrimEnd());
			// accusé de réception envoyé à labo, message effacé du serveur
			MimeMessage accuse = attendre("labo", sujet);
			Assert.StartsWith("Accuse de reception du message " + envoye.MessageId, accuse.TextBody);
			// One attempt only: the message must already be gone from medecin's box.
			Assert.Null(attendre("medecin", sujet, 1));
		}

		[Fact]
		public void UnResultatReleveEstExporteAutomatiquementEtPasUneLettre()
		{
			string sujet = "Auto " + Guid.NewGuid().ToString("N"), dossier = Path.Combine(documents, "export");
			Directory.CreateDirectory(dossier);
			envoyer(sujet, "123456\r\nDUPONT\r\nJean\r\n\r\n\r\n\r\n01/02/1960\r\n\r\n\r\n07/12/2026\r\nDr MARTIN\r\nDr MARTIN\r\nGlycemie 1.02 g/l\r\n****LAB****\r\n****FIN****\r\n");
			// Same subject with a suffix: a letter that must not be exported.
			envoyer(sujet + " lettre", "Cher confrere,\r\nje vous adresse M. DUPONT.\r\n");
			compteMedecin(delegate { });
			// Reloaded after compteMedecin has saved, so the export settings are added to the
			// account already written.
			GestionOption options = new GestionOption(Path.Combine(documents, "LannevioV3.xml"));
			options.load();
			ApiV3ExportOptions bio = options.getExportOptions("biologie");
			bio.AutoExport = true;
			bio.ExportPath = dossier;
			// Exported files are found below by this extension.
			bio.ExportExt = "hpm";
			options.save();
			lancer(motDePasse(MDP, delegate { }), delegate(MainWindow mw) { relever(mw, "toolStripButtonCheckMail_Click"); });
			Assert.Contains(Directory.GetFiles(dossier, "*.hpm"), f => File.ReadAllText(f).Contains("Glycemie 1.02 g/l"));
			// Checks every file in the folder, whatever its extension.
			Assert.DoesNotContain(Directory.GetFiles(dossier), f => File.ReadAllText(f).Contains("je vous adresse"));
		}

		[Fact]
		public void UnMauvaisMotDePasseRemplitLeJournalDesErreursEtFinitLaReleve()
		{
			// A wrong POP password makes authentication fail.
			compteMedecin(delegate(ApiV3EmailParam c, ApiV3GlobalOptions g) { c.PasswordPOP = "mauvais"; });
			string erreurs = null, bouton = null;
			bool enCours = true;
			lancer(motDePasse(MDP, delegate { }), delegate(MainWindow mw)
			{
				relever(mw, "releverLeCourrierToolStripMenuItem_Click");
				ErrorRetrieveMail errWin = champ<ErrorRetrieveMail>(mw, "errWin");
				erreurs = errWin.Visible ? errWin.Text : null;
				errWin.Hide();
				// After the failure the check must be over and the button tooltip back to its idle
				// text.
				enCours = champ<bool>(mw, "checkMail");
				bouton = champ<ToolStripButton>(mw, "toolStripButtonCheckMail").ToolTipText;
			});
			Assert.Contains("Authentication failed", erreurs);
			Assert.False(enCours);
			Assert.Equal("vérifier les courriers", bouton);
		}

		[Fact]
		public void SansCompteLeBoutonResteVerifierLesCourriers()
		{
			// Only the first launch, so no account exists when the check runs.
			lancer(premierLancement, delegate { });
			string bouton = null;
			lancer(motDePasse(MDP, delegate { }), delegate(MainWindow mw)
			{
				relever(mw, "toolStripButtonCheckMail_Click");
				bouton = champ<ToolStripButton>(mw, "toolStripButtonCheckMail").ToolTipText;
			});
			Assert.Equal("vérifier les courriers", bouton);
		}

		[Fact]
		public void LeBoutonArreteLaReleveEnCoursSansErreur()
		{
			// Dovecot fait attendre un mauvais mot de passe : la relève est encore en cours quand on l'arrête
			compteMedecin(delegate(ApiV3EmailParam c, ApiV3GlobalOptions g) { c.PasswordPOP = "mauvais"; });
			bool erreur = true, enCours = true;
			lancer(motDePasse(MDP, delegate { }), delegate(MainWindow mw)
			{
				ToolStripButton bouton = champ<ToolStripButton>(mw, "toolStripButtonCheckMail");
				// The first click starts a check; the second, 200 ms later, stops it while
				// authentication is still pending.
				bouton.PerformClick();
				Thread.Sleep(200);
				bouton.PerformClick();
				attendreLaFin(mw);
				// Three more seconds let a late authentication failure show the error window if
				// stopping did not suppress it.
				Thread.Sleep(3000);
				Application.DoEvents();
				erreur = champ<ErrorRetrieveMail>(mw, "errWin").Visible;
				enCours = champ<bool>(mw, "checkMail");
			});
			Assert.False(erreur);
			Assert.False(enCours);
		}
	}
}
