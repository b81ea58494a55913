/*
 * Opens the options window from the main window's menu in a launched program and sets its controls
 * through their private fields. Each test then validates or cancels the window and checks the
 * result in three places: the live main window, the reopened options window, and the options file
 * read back from the documents folder. dialogues wraps each test's responder so that every dialog
 * is handled once and the options window is left to the test. Message boxes without a planned
 * answer are confirmed, and anything else goes to the password responder. Secondary dialogs opened
 * by option buttons are answered through that responder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using MailStore;
using MimeKit;
using Options;
using Xunit;
using static LannevioV3.Tests.MainWindowTests;

namespace LannevioV3.Tests
{
	// la fenêtre des options ouverte par le menu Outils > Options, et ce que le programme fait des valeurs validées
	public class OptionWindowTests
	{
		string documents;

		public OptionWindowTests()
		{
			documents = nouveauDossier();
		}

		GestionOption optionsDuFichier()
		{
			// A new reader over the file on disk, so it sees only what the program saved.
			GestionOption o = new GestionOption(Path.Combine(documents, "LannevioV3.xml"));
			o.load();
			return o;
		}

		// texte d'une boite de message de Mono
		static string texte(Form f)
		{
			// Returns null for any form without this private field, so texte also tells message
			// boxes apart from other forms.
			FieldInfo c = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
			return c == null ? null : (string)c.GetValue(f);
		}

		static void cliquer(Form f, string bouton)
		{
			// Button text is compared with the & mnemonic markers removed, so "&OK" matches "OK";
			// no match throws.
			f.Controls.OfType<Button>().First(b => b.Text.Replace("&", "") == bouton).PerformClick();
		}

		// les dialogues de lancer : chacun passé une fois à repondre, sauf la fenêtre des options ;
		// le mot de passe du lancement est mdp, les boites de message sans réponse prévue sont validées
		static Action<Form> dialogues(string mdp, Func<Form, bool> repondre)
		{
			// Forms already handled. lancer offers a dialog on every tick while it stays open, and
			// without this set a password could be typed or a button clicked twice.
			HashSet<Form> vus = new HashSet<Form>();
			return delegate(Form f)
			{
				// The options window is driven by the verifier itself.
				if (f is OptionWindow || !vus.Add(f))
					return;
				// true from repondre means the form is handled; false falls back to the defaults
				// below.
				if (repondre(f))
					return;
				if (texte(f) != null)
					cliquer(f, "OK");
				else
					motDePasse(mdp, delegate { })(f);
			};
		}

		// Outils > Options : la fenêtre affichée
		static OptionWindow ouvrirOptions(MainWindow mw)
		{
			appeler(mw, "optionsToolStripMenuItem_Click", null, EventArgs.Empty);
			// The click handler returns with the window open; Last with Visible picks the window
			// just shown over any hidden one still listed in OpenForms.
			return Application.OpenForms.OfType<OptionWindow>().Last(o => o.Visible);
		}

		static void remplirMessagerie(OptionWindow ow)
		{
			// The address, POP login and password, and both server names come from the account
			// Serveurs provides.
			ApiV3EmailParam c = Serveurs.compte("medecin");
			champ<TextBox>(ow, "textBoxAdrEmail").Text = c.MailFrom;
			champ<TextBox>(ow, "textBoxComptePop").Text = c.UserPOP;
			champ<TextBox>(ow, "textBoxPassword").Text = c.PasswordPOP;
			champ<TextBox>(ow, "textBoxServerPop").Text = c.ServeurPop;
			champ<TextBox>(ow, "textBoxServerSmtp").Text = c.ServeurSmtp;
		}

		[Fact]
		public void LesOngletsValidesSontRelusEtUtilisesParLeProgramme()
		{
			lancer(premierLancement, delegate { });
			bool relance = false, barreDesTaches = true;
			int intervalle = 0;
			string dossierClefs = null;
			string[] relus = null;
			lancer(dialogues(MDP, f => false), delegate(MainWindow mw)
			{
				OptionWindow ow = ouvrirOptions(mw);
				remplirMessagerie(ow);
				// 5 minutes, so the timer must then hold 5 × 60000 = 300000 ms.
				champ<ComboBox>(ow, "comboBoxAutoCheck").SelectedItem = "5";
				champ<TextBox>(ow, "textBoxExportPath_biologie").Text = "/tmp/biologie";
				champ<RadioButton>(ow, "radioButtonFileNameNomPrenom_biologie").Checked = true;
				champ<TextBox>(ow, "textBoxKeyPath").Text = Serveurs.DossierClefs;
				champ<TextBox>(ow, "textBoxVille").Text = "Lyon";
				champ<TextBox>(ow, "textBoxLdapSrv").Text = "ldap://127.0.0.1";
				champ<CheckBox>(ow, "checkBoxSendSuivi").Checked = false;
				champ<CheckBox>(ow, "checkBoxShowInTaskBarWhenReduce").Checked = false;
				champ<RadioButton>(ow, "radioButtonNewMailShowNotification").Checked = true;
				appeler(ow, "buttonValider_Click", null, EventArgs.Empty);
				// A successful validation hides the window.
				Assert.False(ow.Visible);

				// le programme prend les valeurs validées
				Timer minuterie = champ<Timer>(mw, "timerAutoCheckMail");
				relance = minuterie.Enabled;
				intervalle = minuterie.Interval;
				// Filled by reference with the key folder the crypt wrapper now uses.
				champ<EmailCryptUtilsWindowsWrapper>(mw, "unCrypt").getApicryptFolder(ref dossierClefs);
				// MainWindow_Resize la lit quand la fenêtre est réduite
				barreDesTaches = champ<GestionOption>(mw, "option").GlobalOptions.ShowInTaskBarWhenMinimized;

				// rouverte, la fenêtre montre les valeurs validées
				ow = ouvrirOptions(mw);
				// Read from the window opened a second time, not from the first one.
				relus = new string[] {
					champ<TextBox>(ow, "textBoxServerSmtp").Text, champ<ComboBox>(ow, "comboBoxAutoCheck").Text,
					champ<TextBox>(ow, "textBoxExportPath_biologie").Text, champ<RadioButton>(ow, "radioButtonFileNameNomPrenom_biologie").Checked.ToString(),
					champ<TextBox>(ow, "textBoxKeyPath").Text, champ<TextBox>(ow, "textBoxVille").Text, champ<TextBox>(ow, "textBoxLdapSrv").Text,
					champ<CheckBox>(ow, "checkBoxSendSuivi").Checked.ToString(), champ<CheckBox>(ow, "checkBoxShowInTaskBarWhenReduce").Checked.ToString(),
					champ<RadioButton>(ow, "radioButtonNewMailShowNotification").Checked.ToString() };
				ow.Close();
			});
			Assert.True(relance);
			Assert.Equal(5 * 60000, intervalle);
			Assert.Equal(Serveurs.DossierClefs, dossierClefs);
			Assert.False(barreDesTaches);
			Assert.Equal(new string[] { "127.0.0.1", "5", "/tmp/biologie", "True", Serveurs.DossierClefs, "Lyon", "ldap://127.0.0.1", "False", "False", "True" }, relus);
			GestionOption o = optionsDuFichier();
			Assert.Equal("medecin@apicrypt.test", o.getEmailAccount(0).UserPOP);
			Assert.True(o.getExportOptions("biologie").ExportLastNameFirstName);
			// Built from the city field, which is the only part of it this test sets.
			Assert.Equal(";Lyon;;01", o.ImportAnnuOptions.UrlParam);
			Assert.True(o.GlobalOptions.NotifyOnNewMail);
		}

		[Fact]
		public void AnnulerGardeLesAnciennesValeurs()
		{
			lancer(premierLancement, delegate { });
			string relu = null;
			bool relance = true;
			lancer(dialogues(MDP, f => false), delegate(MainWindow mw)
			{
				OptionWindow ow = ouvrirOptions(mw);
				// 15 is picked and then discarded by Cancel; the first launch left the delay at 0
				// and the timer off, and both stay that way.
				champ<ComboBox>(ow, "comboBoxAutoCheck").SelectedItem = "15";
				appeler(ow, "buttonAnnuler_Click", null, EventArgs.Empty);
				relance = champ<Timer>(mw, "timerAutoCheckMail").Enabled;
				ow = ouvrirOptions(mw);
				relu = champ<ComboBox>(ow, "comboBoxAutoCheck").Text;
				ow.Close();
			});
			Assert.False(relance);
			Assert.Equal("0", relu);
			Assert.Equal(0, optionsDuFichier().GlobalOptions.AutoCheckDelay);
		}

		// Valider avec la messagerie remplie et le champ nommé mis à valeur : la fenêtre reste ouverte,
		// le champ porte l'erreur et aucun compte n'est enregistré
		void validerRefuse(string nom, string valeur, string erreurAttendue)
		{
			lancer(premierLancement, delegate { });
			bool visible = false;
			string erreur = null;
			lancer(dialogues(MDP, f => false), delegate(MainWindow mw)
			{
				OptionWindow ow = ouvrirOptions(mw);
				remplirMessagerie(ow);
				// Text works for a text box and a combo box alike; the rest of the account is
				// valid, so only this field can fail.
				champ<Control>(ow, nom).Text = valeur;
				appeler(ow, "buttonValider_Click", null, EventArgs.Empty);
				visible = ow.Visible;
				// The error text that validation attached to that same control.
				erreur = champ<ErrorProvider>(ow, "errorProvider").GetError(champ<Control>(ow, nom));
				ow.Close();
			});
			Assert.True(visible);
			Assert.Equal(erreurAttendue, erreur);
			// No account 0 in the file shows that nothing was saved.
			Assert.Null(optionsDuFichier().getEmailAccount(0));
		}

		[Fact]
		public void ValiderRefuseUnCompteSansAdresse()
		{
			validerRefuse("textBoxAdrEmail", "", "Le champ ne peut pas être vide");
		}

		[Fact]
		public void ValiderRefuseUnDelaiQuiNEstPasUnNombre()
		{
			validerRefuse("comboBoxAutoCheck", "dix", "Le champ doit être un nombre");
		}

		[Fact]
		public void UneClefPriveeIntrouvableEstSignaleeEtLesAutresOptionsEnregistrees()
		{
			lancer(premierLancement, delegate { });
			List<string> messages = new List<string>();
			lancer(dialogues(MDP, delegate(Form f)
			{
				if (texte(f) == null)
					return false;
				// Each message box's text is recorded before OK is clicked.
				messages.Add(texte(f));
				cliquer(f, "OK");
				return true;
			}), delegate(MainWindow mw)
			{
				OptionWindow ow = ouvrirOptions(mw);
				remplirMessagerie(ow);
				// A key path that does not exist: the single expected message is followed by a
				// saved account, so validation carries on after reporting it.
				champ<TextBox>(ow, "textBoxSMIMEPrivateKeyPath").Text = Path.Combine(documents, "absente.key");
				appeler(ow, "buttonValider_Click", null, EventArgs.Empty);
			});
			Assert.Equal(new string[] { "Impossible de charger la clef privée " }, messages);
			Assert.Equal("medecin@apicrypt.test", optionsDuFichier().getEmailAccount(0).UserPOP);
		}

		[Fact]
		public void LeSmtpAvanceEstEnregistreEtUtiliseParLEnvoi()
		{
			lancer(premierLancement, delegate { });
			lancer(dialogues(MDP, delegate(Form f)
			{
				if (!(f is FrmAdvancedSMTP))
					return false;
				// Port, authentication and a separate SMTP login are set in the advanced dialog,
				// then its OK handler is called directly.
				champ<NumericUpDown>(f, "numericUpDownPort").Value = 2526;
				champ<CheckBox>(f, "checkBoxSmtpAuth").Checked = true;
				champ<CheckBox>(f, "checkBoxDiffLogin").Checked = true;
				champ<TextBox>(f, "textBoxUserSmtp").Text = "envoi@apicrypt.test";
				champ<TextBox>(f, "textBoxPasswordSmtp").Text = "secret-smtp";
				appeler(f, "buttonOk_Click", null, EventArgs.Empty);
				return true;
			}), delegate(MainWindow mw)
			{
				OptionWindow ow = ouvrirOptions(mw);
				remplirMessagerie(ow);
				// Opens the advanced dialog, answered by the responder above, before the account
				// is validated.
				appeler(ow, "buttonSmtpAvancer_Click", null, EventArgs.Empty);
				appeler(ow, "buttonValider_Click", null, EventArgs.Empty);
			});
			ApiV3EmailParam compte = optionsDuFichier().getEmailAccount(0);
			Assert.Equal(new object[] { 2526, true, true, "envoi@apicrypt.test", "secret-smtp", "medecin@apicrypt.test" },
				new object[] { compte.SmtpPort, compte.SmtpAuth, compte.UseDiffSmtpLogin, compte.UserSMTP, compte.PasswordSMTP, compte.UserPOP });
			// A minimal message from the saved account's address for the send attempt below.
			MimeMessage m = new MimeMessage();
			m.From.Add(MailboxAddress.Parse(compte.MailFrom));
			m.To.Add(MailboxAddress.Parse("labo@apicrypt.test"));
			m.Subject = "port avancé";
			m.Body = new TextPart("plain") { Text = "essai" };
			// rien n'écoute sur le port choisi : l'envoi le prend bien
			Assert.ThrowsAny<SocketException>(() => EmailComposer.envoyer(compte, m));
		}

		// un message dans la boite d'entrée, rangé avec le mot de passe du premier lancement
		void messageDansLEntree()
		{
			MailGestWrapper entree = new MailGestWrapper();
			entree.setWorkFolder(documents);
			entree.setCryptKey(MDP);
			entree.setNomBal("Entrée");
			Assert.Equal(0, entree.loadTocFile());
			string eml = "From: labo@apicrypt.test\r\nTo: medecin@apicrypt.test\r\nSubject: Resultats\r\nDate: Mon, 7 Dec 2026 10:00:00 +0000\r\n\r\nGlycemie 1.02 g/l\r\n";
			EmailWrapper mail = new EmailWrapper(true);
			mail.initFromEml(eml, eml.Length);
			// 0 from putEmail is asserted, so a failed store stops the test here.
			Assert.Equal(0, entree.putEmail(mail));
			entree.destroy();
		}

		[Fact]
		public void ChangerLeMotDePasseRechiffreLesBoites()
		{
			const string NOUVEAU = "nouveau-mdp1";
			lancer(premierLancement, delegate { });
			messageDansLEntree();
			List<string> messages = new List<string>();
			// The responder captures this variable and reads it when the dialog appears, so the
			// first change request gets the wrong current password and the second, after the
			// assignment below, gets the right one.
			string ancien = "mauvais-mdp";
			lancer(dialogues(MDP, delegate(Form f)
			{
				if (f is FrmAskForNewPassword)
				{
					// Taken in the order the form lists them: first the current password, then the
					// new one and its confirmation.
					TextBox[] champs = f.Controls.OfType<TextBox>().ToArray();
					champs[0].Text = ancien;
					champs[1].Text = champs[2].Text = NOUVEAU;
					appeler(f, "buttonOk_Click", null, EventArgs.Empty);
					return true;
				}
				if (texte(f) == null)
					return false;
				messages.Add(texte(f));
				// Messages starting with Attention get Yes and are left out of the check below;
				// the others get OK.
				cliquer(f, texte(f).StartsWith("Attention") ? "Yes" : "OK");
				return true;
			}), delegate(MainWindow mw)
			{
				// le mot de passe actuel est demandé : un mauvais est refusé (par le menu)
				appeler(mw, "MenuItempChangerSecurityParam_Click", null, EventArgs.Empty);
				// le bon, par le bouton de l'onglet Sécurité
				ancien = MDP;
				OptionWindow ow = ouvrirOptions(mw);
				appeler(ow, "buttonChangeSecurityParam_Click", null, EventArgs.Empty);
				ow.Close();
			});
			Assert.Equal(new string[] { "Le mot de passe actuel est incorrect", "Le mot de passe des boites aux lettres a été modifié" },
				messages.Where(t => !t.StartsWith("Attention")).ToArray());

			// au lancement suivant : l'ancien mot de passe est refusé, le nouveau ouvre les boites et leurs messages
			string erreur = null;
			// The first password is now rejected with the same error as any wrong password.
			lancer(motDePasse(MDP, delegate(ErrorForm f) { erreur = f.Controls.OfType<TextBox>().First().Text; }), delegate { });
			Assert.Contains("mauvais mot de passe", erreur);
			string sujet = null;
			lancer(motDePasse(NOUVEAU, delegate { Assert.Fail("nouveau mot de passe refusé"); }), delegate(MainWindow mw)
			{
				sujet = (string)champ<DataGridView>(mw, "dataGridViewMailList").Rows[0].Cells["subject"].Value;
			});
			Assert.Equal("Resultats", sujet);
		}

		[Fact]
		public void UnCompteAjoutePuisSupprimeDeLaListe()
		{
			// Written to the current directory the constructor set, before the first launch, so
			// that launch already runs with MultiAccount true.
			File.WriteAllText("esoterique.xml", "<HiddenOptions><MultiAccount>true</MultiAccount><DocumentFolder>" + documents + "</DocumentFolder></HiddenOptions>");
			lancer(premierLancement, delegate { });
			string[] ajoute = null;
			int restants = -1;
			lancer(dialogues(MDP, delegate(Form f)
			{
				if (!(f is FrmCreateNewAccount))
					return false;
				// The new account's name; its folder becomes documents/Cabinet.
				f.Controls.OfType<TextBox>().First().Text = "Cabinet";
				appeler(f, "buttonOk_Click", null, EventArgs.Empty);
				return true;
			}), delegate(MainWindow mw)
			{
				OptionWindow ow = ouvrirOptions(mw);
				DataGridView grille = champ<DataGridView>(ow, "dataGridViewShowAccountList");
				appeler(ow, "buttonAddAccount_Click", null, EventArgs.Empty);
				ajoute = grille.Rows[0].Cells.Cast<DataGridViewCell>().Select(c => (string)c.Value).ToArray();
				grille.Rows[0].Selected = true;
				appeler(ow, "buttonRemoveSelectedAccount_Click", null, EventArgs.Empty);
				restants = grille.Rows.Count;
				ow.Close();
			});
			Assert.Equal(new string[] { "Cabinet", Path.Combine(documents, "Cabinet") }, ajoute);
			Assert.Equal(0, restants);
			// The account list, read again from the documents folder, shows that the removal was
			// saved.
			AV3AccountList liste = new AV3AccountList(documents);
			liste.loadAccountList();
			Assert.Empty(liste.ListAccount);
		}

		[Fact]
		public void LaClefPubliqueEstLueSurLaCarteAvecLeCodePorteur()
		{
			lancer(premierLancement, delegate { });
			string code = "0000";
			string[] affiche = new string[2];
			lancer(dialogues(MDP, delegate(Form f)
			{
				if (f.Text != "Carte CPS")
					return false;
				// code is read when the dialog appears: 0000 first, which is rejected, then 1234
				// after the assignment below.
				f.Controls.OfType<TextBox>().First().Text = code;
				cliquer(f, "OK");
				return true;
			}), delegate(MainWindow mw)
			{
				OptionWindow ow = ouvrirOptions(mw);
				remplirMessagerie(ow);
				appeler(ow, "buttonRecupPublicKey_Click", null, EventArgs.Empty);
				affiche[0] = champ<TextBox>(ow, "textBoxPublicKey").Text;
				code = "1234";
				appeler(ow, "buttonRecupPublicKey_Click", null, EventArgs.Empty);
				affiche[1] = champ<TextBox>(ow, "textBoxPublicKey").Text;
				appeler(ow, "buttonValider_Click", null, EventArgs.Empty);
			});
			// The rejected code leaves an error text in the key box; the accepted one leaves OK.
			Assert.Equal(new string[] { "Impossible de récupere la clef Public ", "OK" }, affiche);
			GestionOption o = optionsDuFichier();
			// The key read from the card is stored and equals the certificate saved at first
			// launch.
			Assert.Equal(o.GlobalOptions.X509, o.GlobalOptions.PublicKey);
			Assert.NotEmpty(o.GlobalOptions.PublicKey);
		}

		[Fact]
		public void DesactiverLaCPSEvitLaCarteAuLancementSuivant()
		{
			// Marker file next to the program's assembly, outside the temp folder, so finally
			// removes it whatever the outcome.
			string nocps = Path.Combine(Path.GetDirectoryName(typeof(MainWindow).Assembly.Location), "nocps.txt");
			lancer(premierLancement, delegate { });
			try
			{
				lancer(dialogues(MDP, f => false), delegate(MainWindow mw)
				{
					OptionWindow ow = ouvrirOptions(mw);
					remplirMessagerie(ow);
					champ<CheckBox>(ow, "checkBoxDisableCPS").Checked = true;
					appeler(ow, "buttonValider_Click", null, EventArgs.Empty);
				});
				Assert.True(File.Exists(nocps));
				// A non-null starting value, so the null assertion shows that the verifier ran and
				// found no card wrapper.
				object carte = "";
				lancer(dialogues(MDP, f => false), delegate(MainWindow mw)
				{
					carte = champ<object>(mw, "apiSignature");
					OptionWindow ow = ouvrirOptions(mw);
					Assert.True(champ<CheckBox>(ow, "checkBoxDisableCPS").Checked);
					champ<CheckBox>(ow, "checkBoxDisableCPS").Checked = false;
					appeler(ow, "buttonValider_Click", null, EventArgs.Empty);
				});
				Assert.Null(carte);
				// Clearing the option deletes the marker.
				Assert.False(File.Exists(nocps));
			}
			finally
			{
				File.Delete(nocps);
			}
		}

		[Fact]
		public void ChangerDeCarteOublieLeCertificatReluAuLancementSuivant()
		{
			lancer(premierLancement, delegate { });
			string premier = optionsDuFichier().GlobalOptions.X509, oublie = null;
			lancer(dialogues(MDP, f => false), delegate(MainWindow mw)
			{
				appeler(ouvrirOptions(mw), "buttonForgetX509_Click", null, EventArgs.Empty);
				// Read while the program still runs: forgetting empties the stored certificate at
				// once.
				oublie = optionsDuFichier().GlobalOptions.X509;
			});
			Assert.Equal("", oublie);
			lancer(dialogues(MDP, f => false), delegate { });
			// The next launch reads the card again and stores the same certificate.
			Assert.Equal(premier, optionsDuFichier().GlobalOptions.X509);
		}
	}
}
