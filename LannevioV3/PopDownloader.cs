/*
 * Downloads new messages from the account's POP3 server on a background thread and stores each one
 * in the inbox. It records each taken message's UID, with the time it was taken, in a text file,
 * and removes messages from the server according to the account's deletion settings. retrieveMail
 * starts the thread that runs releve. Stop cancels the shared token that every network call
 * receives. Status text, progress, per-message completion, errors and the end of the run reach the
 * caller only through the events, which are raised on the worker thread.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using MailKit;
using MailKit.Net.Pop3;
using MailKit.Security;
using MimeKit;
using MailStore;
using Options;

namespace LannevioV3
{
	// relève POP3 du compte vers la boite d'entrée, dans son propre thread
	public class PopDownloader : ITransferProgress
	{
		private MailGestWrapper inbox;
		private GestionOption option;
		private ApiV3EmailParam account;
		private bool debug;
		public bool Debug
		{
			set { debug = value; }
		}
		private CancellationTokenSource annulation = new CancellationTokenSource();
		// taille du message en cours de réception
		private int tailleMessage;

		public event MailReceiveFinishHandler onNewMail;
		public event MailReceiveHandler onReceiveMail;
		public event MailRetrieveFinishHandler onRetrieveFinish;
		public event MailRetrieveErrorHandler onRetrieveError;
		public event ChangeStatusTextHandler onChangeStatusText;

		public PopDownloader(ref MailGestWrapper param_inbox, GestionOption param_option, ApiV3EmailParam param_account)
		{
			inbox = param_inbox;
			option = param_option;
			account = param_account;
		}

		/// <summary>
		/// Returns as soon as the thread starts, so the caller learns the result only from
		/// onRetrieveFinish or onRetrieveError.
		/// </summary>
		public void retrieveMail(object o)
		{
			Thread t = new Thread(releve);
			// A background thread does not keep the process alive once the main window closes.
			t.IsBackground = true;
			t.Start();
		}

		public void Stop()
		{
			annulation.Cancel();
		}

		// Les UID déjà pris sont dans GlobalOptions.UIDFilePath (par défaut uid.txt à côté des options),
		// une ligne "uid date de prise (ticks)" par message encore sur le serveur.
		private void releve()
		{
			string dossier = Path.GetDirectoryName(option.getOptionFilePath());
			string fichierUID = string.IsNullOrEmpty(option.GlobalOptions.UIDFilePath) ? Path.Combine(dossier, "uid.txt") : option.GlobalOptions.UIDFilePath;
			CancellationToken jeton = annulation.Token;
			try
			{
				// Maps each UID to the time it was taken; if a UID appears on two lines, the later
				// line wins.
				Dictionary<string, DateTime> pris = new Dictionary<string, DateTime>();
				if (File.Exists(fichierUID))
				{
					foreach (string ligne in File.ReadAllLines(fichierUID))
					{
						string[] l = ligne.Split(' ');
						pris[l[0]] = new DateTime(long.Parse(l[1]));
					}
				}
				// In debug mode the POP3 exchange is logged to PopDownloader.log in the options
				// folder.
				using (Pop3Client pop = debug ? new Pop3Client(new ProtocolLogger(Path.Combine(dossier, "PopDownloader.log"))) : new Pop3Client())
				{
					statut("Connexion au serveur " + account.ServeurPop);
					// A port of 0 or less falls back to 110, and Auto lets MailKit pick TLS or
					// STARTTLS from the port and the server's capabilities.
					pop.Connect(account.ServeurPop, account.PopPort > 0 ? account.PopPort : 110, SecureSocketOptions.Auto, jeton);
					statut("Identification de " + account.UserPOP);
					pop.Authenticate(account.UserPOP, account.PasswordPOP, jeton);
					statut("Liste des messages");
					IList<string> uids = pop.GetMessageUids(jeton);
					IList<int> tailles = pop.GetMessageSizes(jeton);
					List<int> nouveaux = new List<int>();
					// Server positions are kept rather than UIDs because GetStream and
					// DeleteMessage take an index. uids and tailles share the same order.
					for (int i = 0; i < uids.Count; i++)
					{
						if (!pris.ContainsKey(uids[i]))
							nouveaux.Add(i);
					}
					for (int n = 0; n < nouveaux.Count; n++)
					{
						int i = nouveaux[n];
						statut(string.Format("Réception du message {0} sur {1}", n + 1, nouveaux.Count));
						tailleMessage = tailles[i];
						MemoryStream octets = new MemoryStream();
						using (Stream flux = pop.GetStream(i, false, jeton, this))
							flux.CopyTo(octets);
						// Code page 28591 maps each byte to one character, so eml.Length equals
						// the raw byte count passed to initFromEml.
						string eml = Encoding.GetEncoding(28591).GetString(octets.ToArray());
						EmailWrapper mail = new EmailWrapper(true);
						mail.initFromEml(eml, eml.Length);
						mail.setIDUnique("");
						int erreur = inbox.putEmail(mail);
						if (erreur != 0)
							throw new Exception(string.Format("Boite d'entrée : erreur {0}", erreur));
						// exportation automatique du message rangé (déchiffré) : biologie (résultats HPRIM seulement) et pièces jointes
						string uid = "", typeEmail = "";
						// The stored copy is fetched by its ID and exported in place of this
						// object.
						mail.getIDUnique(ref uid);
						EmailWrapper range = inbox.getMailFromUniqueID(uid);
						range.getTypeEmail(ref typeEmail);
						foreach (string type in new string[] { "biologie", "pj" })
						{
							// pj exports every message when AutoExport is set; biologie exports
							// only messages typed Biologie.
							if (option.getExportOptions(type).AutoExport && (type == "pj" || typeEmail == "Biologie"))
								MainWindow.exporter(range, option.getExportOptions(type), option);
						}
						// The file is saved after each message, so a later failure or cancel does
						// not cause already stored messages to be fetched again.
						pris[uids[i]] = DateTime.Now;
						enregistrerUID(fichierUID, uids, pris);
						if (onNewMail != null)
							onNewMail(n + 1, nouveaux.Count);
						if (option.GlobalOptions.SendEmailSuivi)
							envoyerAccuse(MimeMessage.Load(new MemoryStream(octets.ToArray())));
					}
					// effacés du serveur tout de suite, ou si DelayDeleteFromServer passé LeaveOnServerFor jours (0 = jamais)
					for (int i = 0; i < uids.Count; i++)
					{
						// Example: with DelayDeleteFromServer on and LeaveOnServerFor 7, a message
						// taken on day 0 is deleted by the first run after day 7. With
						// LeaveOnServerFor 0 it is never deleted. With DelayDeleteFromServer off,
						// every taken message still listed is deleted.
						if (pris.ContainsKey(uids[i]) && (!account.DelayDeleteFromServer || (account.LeaveOnServerFor > 0 && pris[uids[i]].AddDays(account.LeaveOnServerFor) < DateTime.Now)))
						{
							statut("Suppression du message " + uids[i] + " sur le serveur");
							pop.DeleteMessage(i, jeton);
						}
					}
					statut("Déconnexion");
					// Disconnect(true) sends QUIT, which is when the server applies the deletions,
					// so a run that stops earlier leaves marked messages in place.
					pop.Disconnect(true, jeton);
				}
			}
			catch (OperationCanceledException)
			{
			}
			catch (Exception e)
			{
				if (onRetrieveError != null)
					onRetrieveError(e.Message);
			}
			// Raised after success, error and cancellation alike.
			if (onRetrieveFinish != null)
				onRetrieveFinish();
		}

		// les UID pris parmi ceux du serveur (les messages effacés du serveur sortent du fichier)
		private static void enregistrerUID(string fichierUID, IList<string> uids, Dictionary<string, DateTime> pris)
		{
			// Walking the server list drops UIDs that are gone from the server. Example: the file
			// holds A and B, the server lists B and C, and after C is taken the file holds B and
			// C.
			List<string> lignes = new List<string>();
			foreach (string uid in uids)
			{
				if (pris.ContainsKey(uid))
					lignes.Add(uid + " " + pris[uid].Ticks);
			}
			File.WriteAllLines(fichierUID, lignes);
		}

		// accusé de réception quand le message en demande un (Disposition-Notification-To)
		private void envoyerAccuse(MimeMessage recu)
		{
			string adresse = recu.Headers[HeaderId.DispositionNotificationTo];
			// Without the header there is no receipt and nothing is sent.
			if (adresse == null)
				return;
			string texte = "";
			new EmailCryptUtilsWindowsWrapper().genererAccuse("reception", recu.MessageId, ref texte);
			MimeMessage accuse = new MimeMessage();
			accuse.From.Add(MailboxAddress.Parse(account.MailFrom));
			accuse.To.AddRange(InternetAddressList.Parse(adresse));
			accuse.Subject = "Accusé de réception : " + recu.Subject;
			accuse.Body = new TextPart("plain") { Text = texte };
			statut("Envoi de l'accusé de réception à " + adresse);
			EmailComposer.envoyer(account, accuse);
		}

		private void statut(string texte)
		{
			if (onChangeStatusText != null)
				onChangeStatusText(texte);
		}

		void ITransferProgress.Report(long bytesTransferred, long totalSize)
		{
			if (onReceiveMail != null)
				onReceiveMail((int)bytesTransferred, (int)totalSize);
		}

		void ITransferProgress.Report(long bytesTransferred)
		{
			if (onReceiveMail != null)
				onReceiveMail((int)bytesTransferred, tailleMessage);
		}
	}
}
