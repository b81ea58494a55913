/*
 * Self-test that starts from the Shown event of the modal window. lancerTests reloads the options,
 * takes account 0, reports the card check, then looks for the sender's key in the key folder. The
 * remaining steps run in order inside one try block, with etape naming the current step, so an
 * exception is reported against that step and skips the rest. The test message goes out through
 * EmailComposer.envoyer and comes back through relever into the inbox, and its security type shows
 * whether it was decrypted.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using MailKit.Net.Pop3;
using MailKit.Security;
using MailStore;
using MimeKit;
using Options;

namespace LannevioV3
{
	// auto-test (dialogue modal ouvert par le constructeur) : carte CPS, dossier des clefs Apicrypt, puis serveurs SMTP
	// et POP du compte par un message Apicrypt chiffré pour sa propre adresse, envoyé, relevé dans la boite d'entrée
	// et déchiffré ; chaque vérification est listée avec son résultat
	public class FrmAutoTest : Form
	{
		private ApiSignaturePC.ApiSignaturePCWrapper apiSignature;
		private GestionOption option;
		private string codePorteur;
		private MailGestWrapper inbox;
		private ListView listViewResultats;
		private Button buttonFermer;

		public FrmAutoTest(ApiSignaturePC.ApiSignaturePCWrapper param_apiSignature, GestionOption param_option, string param_codePorteur, MailGestWrapper param_inbox)
		{
			apiSignature = param_apiSignature;
			option = param_option;
			codePorteur = param_codePorteur;
			inbox = param_inbox;

			listViewResultats = new ListView();
			listViewResultats.View = View.Details;
			listViewResultats.Columns.Add("Vérification", 220);
			listViewResultats.Columns.Add("Résultat", 300);
			listViewResultats.Dock = DockStyle.Fill;
			buttonFermer = new Button();
			buttonFermer.Text = "Fermer";
			buttonFermer.Dock = DockStyle.Bottom;
			// Fermer stays disabled until every step has run, so the dialog cannot be closed
			// midway by that button.
			buttonFermer.Enabled = false;
			buttonFermer.DialogResult = DialogResult.OK;
			Controls.Add(listViewResultats);
			Controls.Add(buttonFermer);
			ClientSize = new Size(540, 200);
			StartPosition = FormStartPosition.CenterScreen;
			Text = "Auto-test";
			// Attached before ShowDialog, so the tests start once the window appears, and the
			// constructor returns only after the dialog closes.
			Shown += delegate { lancerTests(); };
			ShowDialog();
		}

		private void ajouter(string verification, string resultat)
		{
			listViewResultats.Items.Add(new ListViewItem(new string[] { verification, resultat }));
			// The tests run on the UI thread, so each new line is repainted at once instead of at
			// the end.
			listViewResultats.Refresh();
		}

		private void lancerTests()
		{
			option.load();
			ApiV3EmailParam compte = option.getEmailAccount(0);
			string adresse = compte == null ? "" : compte.MailFrom;
			// The key name is the address part before '@', and it is empty when there is no
			// account.
			string clef = adresse.Split('@')[0], dossier = null, chiffre = null, etape = "Compte de messagerie";
			ajouter("Carte CPS", carteCPS(adresse));

			EmailCryptUtilsWindowsWrapper unCrypt = new EmailCryptUtilsWindowsWrapper();
			// An empty KeyPath leaves the wrapper on its own folder.
			if (option.ParamApicrypt.KeyPath.Length > 0)
				unCrypt.setApicryptFolder(option.ParamApicrypt.KeyPath);
			ArrayList clefs = null;
			unCrypt.getApicryptFolder(ref dossier);
			unCrypt.getApicryptKeyList(ref clefs);
			// The exact key name must appear in the list returned by the wrapper.
			ajouter("Dossier des clefs Apicrypt", clefs.Contains(clef) ? "OK : " + dossier : string.Format("Clef {0} absente de {1}", clef, dossier));
			try
			{
				// Each thrown message is shown against the step held in etape at that moment.
				if (compte == null)
					throw new Exception("Aucun compte");
				etape = "Chiffrement Apicrypt";
				int err = unCrypt.cryptApicrypt("Message de test de LannevioV3", clef, adresse, "", "", ref chiffre);
				if (err != 0)
					throw new Exception("Erreur " + err);
				ajouter(etape, "OK");
				etape = "Serveur SMTP " + compte.ServeurSmtp;
				MimeMessage m = new MimeMessage();
				m.From.Add(MailboxAddress.Parse(adresse));
				m.To.Add(MailboxAddress.Parse(adresse));
				// MimeMessage generates a Message-ID on creation; relever matches that header to
				// find this message among others.
				m.Subject = "Auto-test LannevioV3 " + m.MessageId;
				m.Body = new TextPart("plain") { Text = chiffre };
				EmailComposer.envoyer(compte, m);
				ajouter(etape, "OK");
				etape = "Serveur POP " + compte.ServeurPop;
				string uid = relever(compte, m.MessageId), securite = null;
				if (uid == null)
					throw new Exception("Message de test non reçu");
				ajouter(etape, "OK");
				inbox.getMailFromUniqueID(uid).getSecurityType(ref securite);
				ajouter("Déchiffrement Apicrypt", securite == "Apicrypt" ? "OK" : "Message non déchiffré");
			}
			catch (Exception ex)
			{
				ajouter(etape, ex.Message);
			}
			buttonFermer.Enabled = true;
		}

		// code porteur donné : présenté à la carte par apiSignature ; sinon demandé par CertifCPSRetrieve
		private unsafe string carteCPS(string adresse)
		{
			if (apiSignature == null)
				return "Module CPS non détecté";
			// Without a stored code, the GUI retrieval result is negated to pick a message: 0
			// gives "OK" and -2 gives "Saisie abandonnée".
			if (codePorteur == null || codePorteur.Length == 0)
				return new string[] { "OK", "Carte CPS non trouvée", "Saisie abandonnée", "Code porteur refusé" }[-new CertifCPSRetrieve().getCertificatForEmailWithGUI(adresse)];
			if (apiSignature.checkIfCPS() != 0)
				return "Carte CPS non trouvée";
			// The certificate buffer holds 25048 * 2 bytes and is freed after authentication,
			// whatever the result.
			sbyte* myca = (sbyte*)Module1.malloc(25048 * 2);
			int ret = apiSignature.getX509Auth(myca);
			// The code is passed as a zero-terminated ASCII string, pinned only for the auth call,
			// which runs only if the certificate was read.
			fixed (byte* code = Encoding.ASCII.GetBytes(codePorteur + "\0"))
			{
				if (ret == 0)
					ret = apiSignature.auth(myca, (sbyte*)code);
			}
			Module1.free(myca);
			return ret == 0 ? "OK" : "Code porteur refusé";
		}

		// relève le message de test (reconnu à son Message-ID) dans la boite d'entrée et l'efface du serveur ; son uid, ou null
		private string relever(ApiV3EmailParam compte, string messageId)
		{
			// Up to 30 attempts one second apart, each on a new connection, before giving up with
			// null.
			for (int essai = 0; essai < 30; essai++)
			{
				using (Pop3Client pop = new Pop3Client())
				{
					pop.Connect(compte.ServeurPop, compte.PopPort > 0 ? compte.PopPort : 110, SecureSocketOptions.Auto);
					pop.Authenticate(compte.UserPOP, compte.PasswordPOP);
					// Messages are scanned from the highest index down.
					for (int i = pop.Count - 1; i >= 0; i--)
					{
						// A message without a Message-ID header compares as empty and never
						// matches.
						if ((pop.GetMessageHeaders(i)[HeaderId.MessageId] ?? "").Contains(messageId))
						{
							string eml = EmailWrapper.versTexte(pop.GetMessage(i)), uid = null;
							EmailWrapper mail = new EmailWrapper(true);
							mail.initFromEml(eml, eml.Length);
							inbox.putEmail(mail);
							// The test message is marked for deletion, and the quit sent by
							// Disconnect(true) commits the deletion on the server.
							pop.DeleteMessage(i);
							pop.Disconnect(true);
							// The uid is read after putEmail, and lancerTests uses it to find the
							// stored message in the inbox.
							mail.getIDUnique(ref uid);
							return uid;
						}
					}
					pop.Disconnect(true);
				}
				Thread.Sleep(1000);
			}
			return null;
		}
	}
}
