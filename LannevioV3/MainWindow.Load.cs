/*
 * Start-up and main event handling of the mail window. Load reads hidden settings and the options
 * file, gets the password and may read the card certificate. It then opens every configured box
 * through openMbox, which needs cryptKey, unCrypt and globalMutex already set. The grid is filled
 * on demand from arrayUIDEmail, the uid list of curMbox, through a per-uid cache that
 * refreshCurrentView empties each time it reloads the list, and selecting a row shows the message
 * and marks it read. Other handlers reply, forward, move, delete, export HPRIM text or
 * attachments, import .eml files, change the box password and check for a newer version.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using ApiSignaturePC;
using ControlLannevioV3;
using MailStore;
using MimeKit.Text;
using MutexApicrypt;
using Options;

namespace LannevioV3
{
	public partial class MainWindow : Form
	{
		#region MainWindow_Load
		// démarrage : options, premier lancement, CPS, boites, arbre, carnet, journal
		void MainWindow_Load(object sender, EventArgs e)
		{
			// These containers are created first because openMbox, the grid handlers and the
			// browser lock use them during the rest of Load.
			resourcesManager = new ComponentResourceManager(typeof(MainWindow));
			cacheEmailContainer = new Hashtable();
			arrayListThread = new ArrayList();
			localMutexPool = new ArrayList();
			mBoxAutre = new ArrayList();
			arrayPartEmail = new ArrayList();
			lockBrowser = new object();
			fastSearch = true;
			emailReadFont = Font;
			// Bold copy of the form font, given by CellValueNeeded to rows of unread messages.
			emailUnReadFont = new Font(Font, FontStyle.Bold);
			errWin = new ErrorRetrieveMail();

			// dossier des documents : celui de esoterique.xml, sinon Mes Documents\LannevioV3
			try
			{
				// The file is opened relative to the current directory, not to workFolder. Any
				// failure, from a missing file to bad XML, leaves sysOptions null, and the default
				// folder is used.
				System.Xml.Serialization.XmlSerializer serXML = new System.Xml.Serialization.XmlSerializer(typeof(HiddenOptions));
				using (FileStream fileXML = new FileStream("./esoterique.xml", FileMode.Open))
					sysOptions = serXML.Deserialize(fileXML) as HiddenOptions;
			}
			catch (Exception)
			{
				sysOptions = null;
			}
			workFolder = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
			if (sysOptions != null && sysOptions.DocumentFolder.Length > 0)
				userWorkFolder = sysOptions.DocumentFolder;
			else
				userWorkFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "LannevioV3");
			// Created before the options file inside it is read or written; an existing folder is
			// left as it is.
			Directory.CreateDirectory(userWorkFolder);
			tempRep = Path.GetTempPath();
			optionFilePath = Path.Combine(userWorkFolder, "LannevioV3.xml");
			// Tested before the options are loaded, so a missing options file is what marks a
			// first launch.
			bool premierLancement = !File.Exists(optionFilePath);
			option = new GestionOption(optionFilePath);
			option.load();

			// carte CPS, sauf si désactivée
			if (!option.GlobalOptions.DisableCPS && !File.Exists(Path.Combine(workFolder, "nocps.txt")))
			{
				try
				{
					// Reached only when the options allow the card and no nocps.txt sits next to
					// the program. A failing constructor leaves apiSignature null, which skips the
					// certificate refresh further down.
					apiSignature = new ApiSignaturePCWrapper();
				}
				catch (Exception)
				{
					apiSignature = null;
				}
			}

			if (premierLancement)
			{
				string x509 = "", privateKey = "";
				FrmFirstLaunch frmFirst = new FrmFirstLaunch(apiSignature);
				frmFirst.getMdp(ref cryptKey);
				frmFirst.getX509(ref x509);
				frmFirst.getPrivateKey(ref privateKey);
				frmFirst.Dispose();
				// An empty password from the first-launch dialog ends the program before any box
				// is opened.
				if (cryptKey.Length == 0)
				{
					Application.Exit();
					return;
				}
				option.GlobalOptions.X509 = x509;
				// A null private key is stored as an empty string.
				option.GlobalOptions.PrivateKey = privateKey == null ? "" : privateKey;
				option.save();
			}
			else
			{
				// Cancelling returns null and ends the program. The text is not checked here; it
				// is handed to every box in openMbox.
				cryptKey = askPassword();
				if (cryptKey == null)
				{
					Application.Exit();
					return;
				}
			}

			// certificat oublié (changement de carte CPS) : celui de la carte présente
			if (!premierLancement && apiSignature != null && option.GlobalOptions.X509.Length == 0 && apiSignature.checkIfCPS() == 0)
			{
				// Runs only on later launches, with a card present (checkIfCPS returns 0) and no
				// certificate stored in the options.
				unsafe
				{
					// Native buffer filled by getX509Auth. The string constructor reads it up to
					// the first zero byte, and the buffer is freed once copied.
					sbyte* myca = (sbyte*)Module1.malloc(25048 * 2);
					apiSignature.getX509Auth(myca);
					option.GlobalOptions.X509 = new string(myca);
					Module1.free(myca);
				}
				option.save();
			}

			// Must exist before appliquerOptions, which sets its key folder, and before openMbox,
			// which hands it to each box.
			unCrypt = new EmailCryptUtilsWindowsWrapper();
			appliquerOptions();
			// globalMutex is shared by every box and also guards decryption in importerEml; each
			// box gets a second mutex of its own in openMbox.
			globalMutex = new ApiMutexWindowsWrapper();
			guiMutex = new ApiMutexWindowsWrapper();

			// ouverture des boites des options
			treeViewMboxList.Nodes[0].Nodes.Clear();
			foreach (Mbox m in option.ListMbox)
			{
				// A single box that fails to open ends the whole program.
				if (!openMbox(m))
				{
					Application.Exit();
					return;
				}
			}

			string carnet = option.GlobalOptions.AdressBookFilePath;
			// Without a configured path, the address book is carnet.xml in the user folder.
			addressBook = new AddressBookWrapper(carnet.Length > 0 ? carnet : Path.Combine(userWorkFolder, "carnet.xml"));
			// synchronisation automatique de l'annuaire Apicrypt quand SyncDelay jours ont passé depuis LastSync (options enregistrées)
			ApiV3AnnuOptions annu = option.ImportAnnuOptions;
			// With SyncDelay 7, the sync runs once seven days have passed since LastSync;
			// SyncDelay 0 syncs at every start. The form is never shown and is disposed right
			// after.
			if (annu.SyncAnnu && DateTime.Now >= annu.LastSync.AddDays(annu.SyncDelay))
			{
				using (FrmImportAnnuaireOnline sync = new FrmImportAnnuaireOnline(addressBook, option, userWorkFolder))
					sync.synchroniser();
			}

			handlerReceiveFinish = new MailReceiveFinishHandler(newMailReceived);
			handlerRetrieveFinish = new MailRetrieveFinishHandler(retrieveFinish);
			handlerError = new MailRetrieveErrorHandler(mailRetrieveError);
			handlerChangeStatusText = new ChangeStatusTextHandler(changeStatusBarText);
			cellClickEvent = new DataGridViewCellEventHandler(dataGridViewMailList_CellEnter);
			initDBufferedDataGridView();
			// Mono prend pour la zone de recherche la largeur de son texte (nulle quand il est vide) : celle du Designer
			toolStripTextBoxSearch.TextBox.MinimumSize = new Size(150, 0);

			// dernière boite et dernier message
			treeViewMboxList.ExpandAll();
			// Falls back to the first box, which needs at least one box in the options. If several
			// boxes carry the saved name, the last one wins.
			TreeNode last = treeViewMboxList.Nodes[0].Nodes[0];
			foreach (TreeNode n in treeViewMboxList.Nodes[0].Nodes)
			{
				if (n.Text == option.ParamLastUse.LastMboxName)
					last = n;
			}
			treeViewMboxList.SelectedNode = last;
			// IndexOf gives -1 when the saved message is not in the list, and then no row is
			// selected.
			int row = Array.IndexOf(arrayUIDEmail, option.ParamLastUse.LastMessageUniqueID);
			if (row >= 0)
				dataGridViewMailList.CurrentCell = dataGridViewMailList.Rows[row].Cells[0];
		}

		// options lues par le programme (au démarrage et après Valider dans les options) :
		// relève automatique (minutes, 0 = jamais) et dossier des clefs Apicrypt
		internal void appliquerOptions()
		{
			// Disabled first, so turning the option off or setting a delay of 0 stops a running
			// timer; re-enabling restarts the count.
			timerAutoCheckMail.Enabled = false;
			if (option.GlobalOptions.AutoCheckMail && option.GlobalOptions.AutoCheckDelay > 0)
			{
				// Minutes to milliseconds: a delay of 5 gives 300000.
				timerAutoCheckMail.Interval = option.GlobalOptions.AutoCheckDelay * 60000;
				timerAutoCheckMail.Enabled = true;
			}
			// An empty key path keeps the folder unCrypt already uses.
			if (option.ParamApicrypt.KeyPath.Length > 0)
				unCrypt.setApicryptFolder(option.ParamApicrypt.KeyPath);
			// journal des échanges sur les clefs du dossier Apicrypt
			string keyFolder = null;
			unCrypt.getApicryptFolder(ref keyFolder);
			// Read before the old viewer is disposed, so a journal on screen can be replaced by
			// the new one.
			bool montre = journalViewer != null && splitContainerMainView.Panel2.Controls.Contains(journalViewer);
			if (journalViewer != null)
				journalViewer.Dispose();
			journalViewer = new ApiJournalViewer(keyFolder);
			journalViewer.Dock = DockStyle.Fill;
			// le journal affiché est remplacé par le nouveau
			if (montre)
				toolStripButtonJournalEchange_Click(null, EventArgs.Empty);
		}

		// ouvre une boite comme "Créer une nouvelle boite" et l'ajoute à l'arbre et aux menus
		private bool openMbox(Mbox m)
		{
			int error;
			MailGestWrapper box = new MailGestWrapper();
			box.setWorkFolder(userWorkFolder);
			ApiMutexWindowsWrapper balGestMutex = new ApiMutexWindowsWrapper();
			// Each box gets its own mutex, kept in localMutexPool next to the shared globalMutex.
			localMutexPool.Add(balGestMutex);
			// Each step runs only while the previous ones returned 0. After the chain, 0 or -2
			// counts as success, and any other code is reported with the box name.
			error = box.setApiMutex(globalMutex, balGestMutex);
			if (error == 0) error = box.setCryptKey(cryptKey);
			if (error == 0) error = box.setNomBal(m.Name);
			if (error == 0) error = box.setEmailCryptUtils(unCrypt);
			if (error == 0) error = box.loadTocFile();
			if (error != 0 && error != -2)
			{
				errorMailGest(error, m.Name);
				return false;
			}
			TreeNode node = new TreeNode(m.Name);
			node.Tag = box;
			switch (m.TypeMbox)
			{
				// A box type sets the matching field and tree icon. A second box of the same type
				// replaces the earlier field, while all other types collect in mBoxAutre.
				case TypeMbox.TYPE_MBOX_IN: inboxMbox = box; node.ImageIndex = 1; break;
				case TypeMbox.TYPE_MBOX_OUT: outboxMbox = box; node.ImageIndex = 2; break;
				case TypeMbox.TYPE_MBOX_CBE: trashMbox = box; node.ImageIndex = 3; break;
				default: mBoxAutre.Add(box); node.ImageIndex = 4; break;
			}
			node.SelectedImageIndex = node.ImageIndex;
			treeViewMboxList.Nodes[0].Nodes.Add(node);
			// The box is added to both move menus; its Tag is what
			// moveMessageToolStripMenuItem_Click uses as the target.
			foreach (ToolStripMenuItem menu in new ToolStripMenuItem[] { deplacerVersToolStripMenuItem, menuDeplacerToolStripMenuItem })
			{
				ToolStripMenuItem item = new ToolStripMenuItem();
				item.Text = m.Name;
				item.Tag = box;
				item.Click += new EventHandler(moveMessageToolStripMenuItem_Click);
				menu.DropDown.Items.Add(item);
			}
			return true;
		}

		// mot de passe des boites, demandé à chaque lancement
		private string askPassword()
		{
			Form frm = new Form();
			Label label = new Label();
			label.Text = "Mot de passe des boites aux lettres :";
			label.Location = new Point(10, 12);
			label.AutoSize = true;
			TextBox textBoxMdp = new TextBox();
			textBoxMdp.UseSystemPasswordChar = true;
			textBoxMdp.Location = new Point(10, 35);
			textBoxMdp.Width = 260;
			Button buttonOk = new Button();
			buttonOk.Text = "OK";
			buttonOk.Location = new Point(110, 70);
			buttonOk.DialogResult = DialogResult.OK;
			Button buttonCancel = new Button();
			buttonCancel.Text = "Annuler";
			buttonCancel.Location = new Point(195, 70);
			buttonCancel.DialogResult = DialogResult.Cancel;
			frm.Controls.AddRange(new Control[] { label, textBoxMdp, buttonOk, buttonCancel });
			frm.AcceptButton = buttonOk;
			frm.CancelButton = buttonCancel;
			frm.ClientSize = new Size(285, 105);
			frm.FormBorderStyle = FormBorderStyle.FixedDialog;
			frm.StartPosition = FormStartPosition.CenterScreen;
			frm.Text = "LannevioV3";
			// OK returns the typed text, even when empty; Annuler, Escape or the close box return
			// null.
			return frm.ShowDialog() == DialogResult.OK ? textBoxMdp.Text : null;
		}

		protected override void Dispose(bool disposing)
		{
			// cleanBeforeQuit runs only for an explicit disposal. The finally block still releases
			// the form if it throws, and the exception then propagates.
			if (disposing)
			{
				try
				{
					cleanBeforeQuit();
				}
				finally
				{
					base.Dispose(true);
				}
				return;
			}
			base.Dispose(false);
		}
		#endregion

		#region relève
		// messages arrivés pendant la relève en cours
		int nbNouveauxMessages;

		// un message de plus est arrivé dans la boite d'entrée
		void newMailReceived(int done, int total)
		{
			// Called from retrieval threads; BeginInvoke re-runs the method on the UI thread
			// without waiting.
			if (InvokeRequired)
			{
				BeginInvoke(new MailReceiveFinishHandler(newMailReceived), new object[] { done, total });
				return;
			}
			// Takes the done count reported by the retrieval rather than adding one. The list
			// reloads only when the inbox is the box on screen.
			nbNouveauxMessages = done;
			toolStripStatusLabelActionRetrieveMail.Text = string.Format("Message {0} sur {1}", done, total);
			if (curMbox == inboxMbox)
				refreshCurrentView();
		}

		// fin de relève : le bouton redevient "vérifier les courriers"
		void retrieveFinish()
		{
			if (InvokeRequired)
			{
				BeginInvoke(new MailRetrieveFinishHandler(retrieveFinish));
				return;
			}
			toolStripButtonCheckMail.Image = (Image)resourcesManager.GetObject("toolStripButtonCheckMail.Image");
			toolStripButtonCheckMail.ToolTipText = "vérifier les courriers";
			// Removing a handler that is not attached does nothing, so removing both before adding
			// leaves exactly one check-mail handler however often this runs.
			toolStripButtonCheckMail.Click -= new EventHandler(toolStripButtonStopDownload_Click);
			toolStripButtonCheckMail.Click -= new EventHandler(toolStripButtonCheckMail_Click);
			toolStripButtonCheckMail.Click += new EventHandler(toolStripButtonCheckMail_Click);
			checkMail = false;
			toolStripContainerMainContainer.BottomToolStripPanel.Hide();
			refreshCurrentView();
			if (nbNouveauxMessages > 0)
			{
				string texte = string.Format("{0} nouveau(x) message(s)", nbNouveauxMessages);
				// The popup takes priority. The tray balloon appears only when the popup option is
				// off and the notify option is on, and stays for 10 seconds.
				if (option.GlobalOptions.PopupOnNewMail)
				{
					// A previous popup is disposed before the new one replaces it.
					if (popupNewMail != null)
						popupNewMail.Dispose();
					popupNewMail = new FrmNewMail(texte);
					popupNewMail.Show();
				}
				else if (option.GlobalOptions.NotifyOnNewMail)
				{
					notifyIconLannevio.Visible = true;
					notifyIconLannevio.ShowBalloonTip(10000, "LannevioV3", texte, ToolTipIcon.Info);
				}
				nbNouveauxMessages = 0;
			}
		}
		#endregion

		#region liste des messages
		public void refreshCurrentView()
		{
			if (InvokeRequired)
			{
				BeginInvoke(new MethodInvoker(refreshCurrentView));
				return;
			}
			if (curMbox == null)
				return;
			string[] uids = null;
			curMbox.getListUniqueID(ref uids);
			// Cached messages are dropped because the uid list may have changed or been reordered.
			cleanEmailCache();
			arrayUIDEmail = uids;
			numberOfMail = uids.Length;
			// Dropping to 0 first makes the grid ask for every cell again through CellValueNeeded,
			// even when the count is unchanged.
			dataGridViewMailList.RowCount = 0;
			dataGridViewMailList.RowCount = numberOfMail;
			dataGridViewMailList.Invalidate();
		}

		void cleanEmailCache()
		{
			cacheEmailContainer.Clear();
		}

		private EmailWrapper getEmailFromCache(string uid)
		{
			// A lookup that returns null is not cached and is tried again on the next request.
			EmailWrapper mail = (EmailWrapper)cacheEmailContainer[uid];
			if (mail == null)
			{
				mail = curMbox.getMailFromUniqueID(uid, 0);
				if (mail != null)
					cacheEmailContainer[uid] = mail;
			}
			return mail;
		}

		void dataGridViewMailList_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
		{
			// Rows past the current list can be requested while the list is being replaced; they
			// stay empty.
			if (arrayUIDEmail == null || e.RowIndex >= arrayUIDEmail.Length)
				return;
			EmailWrapper mail = getEmailFromCache(arrayUIDEmail[e.RowIndex]);
			if (mail == null)
				return;
			string s = "";
			int i = 0;
			switch (dataGridViewMailList.Columns[e.ColumnIndex].Name)
			{
				case "Etat":
					mail.getEmailStatus(ref i);
					// Outbox rows use image 2. Elsewhere, status 1 (read) uses image 0 and a
					// normal font, and any other status uses image 1 and bold.
					e.Value = imageListEtatEmail.Images[curMbox == outboxMbox ? 2 : (i == 1 ? 0 : 1)];
					dataGridViewMailList.Rows[e.RowIndex].DefaultCellStyle.Font = i == 1 ? emailReadFont : emailUnReadFont;
					break;
				case "Date":
					DateTime d = DateTime.MinValue;
					mail.getDate(ref d);
					e.Value = d.ToString("dd/MM/yyyy HH:mm");
					break;
				case "from": mail.getFrom(ref s); e.Value = s; break;
				case "subject": mail.getSubject(ref s); e.Value = s; break;
				case "nomPatient": mail.getNomPatient(ref s); e.Value = s; break;
				case "prenomPatient": mail.getPrenomPatient(ref s); e.Value = s; break;
				case "type": mail.getTypeEmail(ref s); e.Value = s; break;
				case "sign":
					mail.getSignatureState(ref i);
					// State 0 uses image 1, state 1 uses image 0, and any other value uses image
					// 3.
					e.Value = imageListSignIcon.Images[i == 0 ? 1 : (i == 1 ? 0 : 3)];
					break;
				case "size":
					mail.getSize(ref i);
					// Rounded up to whole kilobytes: 1 byte gives 1 Ko, 1024 gives 1, 1025 gives 2
					// and 0 gives 0.
					e.Value = string.Format("{0} Ko", (i + 1023) / 1024);
					break;
				case "pj":
					bool pj = false;
					mail.getHasPJ(ref pj);
					e.Value = imageListIconPJ.Images[pj ? 1 : 2];
					break;
			}
		}

		// tri par colonne (clic sur l'entête)
		void dataGridViewMailList_ColumnHeaderMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
		{
			DataGridViewColumn c = dataGridViewMailList.Columns[e.ColumnIndex];
			// A column that is not currently ascending becomes ascending; double-clicking it again
			// gives descending, then ascending again.
			bool ascending = c.HeaderCell.SortGlyphDirection != SortOrder.Ascending;
			foreach (DataGridViewColumn g in dataGridViewMailList.Columns)
				g.HeaderCell.SortGlyphDirection = SortOrder.None;
			c.HeaderCell.SortGlyphDirection = ascending ? SortOrder.Ascending : SortOrder.Descending;
			// The box sorts by the column name, and the list is then reloaded in that order.
			curMbox.setSortOrder(c.Name, ascending);
			refreshCurrentView();
		}

		// recherche en tâche de fond (entêtes ou corps)
		void findInMailThr(object searchText)
		{
			// Runs on a worker thread; fastSearch chooses a header-only search over a body search.
			if (fastSearch)
				curMbox.findInHeaders((string)searchText);
			else
				curMbox.findInBody((string)searchText);
			// The waiting window and the grid belong to the UI thread, so both are updated through
			// BeginInvoke.
			BeginInvoke((MethodInvoker)delegate
			{
				waitFrm.Hide();
				refreshCurrentView();
			});
		}

		static string cleanFileName(string name)
		{
			// The platform list can be shorter than the Windows one (on Unix it holds only '/' and
			// the null character), so the Windows characters are replaced as well: "a:b?.txt"
			// gives "a_b_.txt".
			foreach (char c in Path.GetInvalidFileNameChars())
				name = name.Replace(c, '_');
			foreach (char c in "\\/:*?\"<>|")
				name = name.Replace(c, '_');
			return name;
		}
		#endregion

		#region lecture d'un message
		// affiche le message de la ligne sélectionnée : entêtes, pièces jointes, corps
		void dataGridViewMailList_CellEnter(object sender, DataGridViewCellEventArgs e)
		{
			if (arrayUIDEmail == null || e.RowIndex < 0 || e.RowIndex >= arrayUIDEmail.Length)
				return;
			string uid = arrayUIDEmail[e.RowIndex];
			if (uid == currentUniqueID && curMailContainer != null)
				return;
			EmailWrapper mail = curMbox.getMailFromUniqueID(uid);
			if (mail == null)
				return;
			currentUniqueID = uid;
			curMailContainer = mail;

			string s = "";
			mail.getSubject(ref s); toolStripLabelSubject.Text = s;
			mail.getFrom(ref s); toolStripLabelFrom.Text = s;
			mail.getTo(ref s); toolStripLabelTo.Text = s;
			DateTime d = DateTime.MinValue;
			mail.getDate(ref d);
			toolStripLabelDate.Text = d.ToString("dd/MM/yyyy HH:mm");
			int i = 0;
			mail.getSignatureState(ref i);
			toolStripLabelInfoSignaure.Text = i == 0 ? "Non signé" : (i == 1 ? "Signé" : "Signature invalide");
			mail.getSecurityType(ref s); toolStripLabelTypeSecuEmail.Text = s;
			mail.getSize(ref i);
			toolStripLabelTailleEmail.Text = string.Format("{0} Ko", (i + 1023) / 1024);

			arrayPartEmail = new ArrayList();
			mail.getPartList(ref arrayPartEmail);
			toolStripPJList.Items.Clear();
			MailPartWrapper corps = null;
			for (int p = 0; p < arrayPartEmail.Count; p++)
			{
				MailPartWrapper part = (MailPartWrapper)arrayPartEmail[p];
				string disposition = "", fileName = "", type = "";
				part.getContentDisposition(ref disposition);
				part.getFileName(ref fileName);
				if (fileName.Length == 0)
					part.getPjName(ref fileName);
				part.getContentType(ref type);
				// Attachments are parts marked attachment, or inline parts with a file name. Each
				// becomes a link whose Tag is the part index, read by changeMailPart.
				if (disposition == "attachment" || (disposition == "inline" && fileName.Length > 0))
				{
					ToolStripLabel label = new ToolStripLabel(fileName, imageListIconPJ.Images[1]);
					label.IsLink = true;
					label.Tag = p;
					label.Click += new EventHandler(changeMailPart);
					toolStripPJList.Items.Add(label);
				}
				else if (type.StartsWith("text/") && (corps == null || type.StartsWith("text/html")))
				{
					// The first text part is kept unless a text/html part comes later: plain then
					// html shows the html, and html then plain keeps the html.
					corps = part;
				}
			}
			// Mono n'agrandit pas seul une ToolStrip posée dans un ToolStripPanel
			toolStripPJList.Size = toolStripPJList.GetPreferredSize(Size.Empty);
			toolStripContainerEmail.BottomToolStripPanelVisible = toolStripPJList.Items.Count > 0;
			if (corps != null)
				showPart(corps, arrayPartEmail);
			else
				webBrowserShowMailMultiPart.DocumentText = "";

			mail.getEmailStatus(ref i);
			// Status 0 (unread) becomes 1 and is saved. The cache entry is dropped and the row
			// repainted so that it loses its bold font.
			if (i == 0)
			{
				mail.setEmailStatus(1);
				curMbox.updateEmail(mail);
				cacheEmailContainer.Remove(uid);
				dataGridViewMailList.InvalidateRow(e.RowIndex);
			}
		}

		// affiche une partie texte ou html dans le navigateur
		void showPart(MailPartWrapper part, ArrayList parts)
		{
			if (InvokeRequired)
			{
				// Invoke waits for the UI thread, so the page is set before the caller continues.
				Invoke((MethodInvoker)delegate { showPart(part, parts); });
				return;
			}
			string type = "", text = "";
			part.getContentType(ref type);
			part.getText(ref text);
			// lockBrowser serialises every change of the browser contents.
			lock (lockBrowser)
			{
				webBrowserShowMailMultiPart.AllowNavigation = true;
				// HTML goes through filtrerHtml. Plain text is HTML-encoded inside pre, so tags in
				// it show literally and line breaks are kept.
				if (type.StartsWith("text/html"))
					webBrowserShowMailMultiPart.DocumentText = filtrerHtml(text);
				else
					webBrowserShowMailMultiPart.DocumentText = "<html><body><pre>" + System.Web.HttpUtility.HtmlEncode(text) + "</pre></body></html>";
			}
		}

		// HTML d'un message reçu sans rien qui s'exécute ni se charge : scripts, commentaires et styles retirés,
		// des attributs seuls ceux de mise en page (ni événement, ni lien, ni adresse d'image ou de cadre)
		static string filtrerHtml(string html)
		{
			string[] miseEnPage = { "align", "valign", "width", "height", "border", "cellpadding", "cellspacing", "colspan", "rowspan", "bgcolor", "color", "face", "size", "alt", "title" };
			HtmlToHtml filtre = new HtmlToHtml();
			filtre.FilterHtml = filtre.FilterComments = true;
			filtre.HtmlTagCallback = delegate(HtmlTagContext ctx, HtmlWriter w)
			{
				// A style element is dropped together with its content. Every other tag is written
				// without attributes and then gets back only those in miseEnPage, with names
				// compared in lower case.
				ctx.DeleteTag = ctx.DeleteEndTag = ctx.SuppressInnerContent = ctx.TagId == HtmlTagId.Style;
				if (ctx.DeleteTag)
					return;
				ctx.WriteTag(w, false);
				foreach (HtmlAttribute a in ctx.Attributes)
					if (Array.IndexOf(miseEnPage, a.Name.ToLowerInvariant()) >= 0)
						w.WriteAttribute(a);
			};
			return filtre.Convert(html);
		}
		#endregion

		#region boites et journal
		// supprimer : vers la corbeille, ou définitivement depuis la corbeille
		void toolStripButtonRemove_Click(object sender, EventArgs e)
		{
			// Outside the trash, a delete goes through the move handler, using a temporary menu
			// item whose Tag is the trash box.
			if (curMbox != trashMbox)
			{
				ToolStripMenuItem vers = new ToolStripMenuItem();
				vers.Tag = trashMbox;
				moveMessageToolStripMenuItem_Click(vers, e);
				return;
			}
			foreach (DataGridViewRow r in dataGridViewMailList.SelectedRows)
				curMbox.removeEmail((string)r.Tag);
			refreshCurrentView();
		}

		void toolStripButtonJournalEchange_Click(object sender, EventArgs e)
		{
			// Clearing the panel first means the journal replaces whatever the lower panel was
			// showing.
			splitContainerMainView.Panel2.Controls.Clear();
			splitContainerMainView.Panel2.Controls.Add(journalViewer);
			journalViewer.Visible = true;
		}

		void journalDesÉchangesToolStripMenuItem_Click(object sender, EventArgs e)
		{
			toolStripButtonJournalEchange_Click(sender, e);
		}
		#endregion

		#region paramètres de sécurité
		// rechiffre chaque boite avec le nouveau mot de passe, demandé dès le prochain lancement
		internal void changerMotDePasse(string ancien, string nouveau)
		{
			// The old password must equal the one the boxes were opened with.
			if (ancien != cryptKey)
			{
				MessageBox.Show("Le mot de passe actuel est incorrect");
				return;
			}
			foreach (TreeNode n in treeViewMboxList.Nodes[0].Nodes)
			{
				// Example with four boxes where the third (index 2) fails: indexes 1 and 0 get the
				// old password back, and cryptKey is left unchanged.
				int err = ((MailGestWrapper)n.Tag).changeCryptKey(nouveau);
				if (err != 0)
				{
					// les boites déjà rechiffrées reprennent l'ancien mot de passe, qui reste celui des boites
					for (int i = n.Index - 1; i >= 0; i--)
						((MailGestWrapper)treeViewMboxList.Nodes[0].Nodes[i].Tag).changeCryptKey(ancien);
					errorMailGest(err, n.Text);
					return;
				}
			}
			cryptKey = nouveau;
			MessageBox.Show("Le mot de passe des boites aux lettres a été modifié");
		}
		#endregion

		#region gestionnaires sans action
		void fichierToolStripMenuItem_Click(object sender, EventArgs e) { }
		void outilsToolStripMenuItem_Click(object sender, EventArgs e) { }
		void toolStripMailAction_ItemClicked(object sender, ToolStripItemClickedEventArgs e) { }
		void toolStripButtonExporter_multiple_Click(object sender, EventArgs e) { }
		void treeViewMboxList_Click(object sender, EventArgs e) { }
		void dataGridViewMailList_CellContentClick(object sender, DataGridViewCellEventArgs e) { }
		void toolStripLabelInfoMailValue_ItemClicked(object sender, ToolStripItemClickedEventArgs e) { }
		void webBrowserShowMailMultiPart_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e) { }
		void contextMenuStripWebBrowser_Opening(object sender, CancelEventArgs e) { }
		#endregion

		#region messages, importation, exportation, sécurité
		// répondre à l'expéditeur du message sélectionné
		void toolStripButtonReply_Click(object sender, EventArgs e)
		{
			if (curMailContainer == null)
				return;
			string de = "";
			curMailContainer.getFrom(ref de);
			// Replies go to the sender with "RE: " and without attachments.
			composerDepuis("Répondre", de, "RE: ", false);
		}

		// transférer le message sélectionné avec ses pièces jointes
		void transToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Forwards keep an empty recipient, use "TR: " and carry the attachments.
			if (curMailContainer != null)
				composerDepuis("Transférer", "", "TR: ", true);
		}

		// fenêtre de rédaction préremplie depuis le message sélectionné : objet, texte cité, pièces jointes
		void composerDepuis(string titre, string a, string prefixe, bool avecPJ)
		{
			// Reloads the options from disk so the composer gets the latest saved settings; the
			// first account is always used.
			option.load();
			EmailComposer ec = new EmailComposer(unCrypt, option, option.getEmailAccount(0), outboxMbox, addressBook, option.GlobalOptions.SignatureFilePath, userWorkFolder);
			ec.onEmailSent += refreshCurrentView;
			ec.setWindowsTitle(titre);
			string sujet = "", texte = "";
			curMailContainer.getSubject(ref sujet);
			ArrayList parts = new ArrayList(), pj = new ArrayList();
			curMailContainer.getPartList(ref parts);
			foreach (MailPartWrapper part in parts)
			{
				string disposition = "", fileName = "";
				part.getContentDisposition(ref disposition);
				part.getFileName(ref fileName);
				if (fileName.Length == 0)
					part.getPjName(ref fileName);
				if (disposition == "attachment" || (disposition == "inline" && fileName.Length > 0))
				{
					byte[] contenu = null;
					// Attachments are skipped when not forwarding or when decoding fails.
					if (!avecPJ || part.getDecodedContent(ref contenu) != 0)
						continue;
					// Each attachment goes in its own random temporary folder, so two attachments
					// with the same name do not overwrite each other.
					string dossier = Path.Combine(tempRep, "Lannevio_" + Path.GetRandomFileName());
					Directory.CreateDirectory(dossier);
					pj.Add(Path.Combine(dossier, cleanFileName(fileName)));
					File.WriteAllBytes((string)pj[pj.Count - 1], contenu);
				}
				else if (texte.Length == 0)
					part.getText(ref texte);
			}
			// The quoted text is the first non-attachment part with non-empty text, and each of
			// its lines gets "> ": "a\r\nb\n" becomes "a\r\nb", then "a\nb", then "\r\n> a\r\n>
			// b".
			ec.setEmail(a, prefixe + sujet, "\r\n> " + texte.TrimEnd().Replace("\r\n", "\n").Replace("\n", "\r\n> "), (string[])pj.ToArray(typeof(string)));
			ec.Show();
		}
		void exportAsBiologieToolStripMenuItem_Click(object sender, EventArgs e)
		{
			exporterSelection("biologie");
		}

		void ExportAsAutreToolStripMenuItem_Click(object sender, EventArgs e)
		{
			exporterSelection("autre");
		}

		void exportAllPJToolStripMenuItem_Click(object sender, EventArgs e)
		{
			exporterSelection("pj");
		}

		// exporte les messages sélectionnés avec les options d'exportation id
		void exporterSelection(string id)
		{
			ApiV3ExportOptions optE = option.getExportOptions(id);
			foreach (DataGridViewRow r in dataGridViewMailList.SelectedRows)
			{
				// Stops at the first message whose export reports a missing folder; messages
				// exported before it stay written.
				if (exporter(curMbox.getMailFromUniqueID((string)r.Tag), optE, option, true) < 0)
				{
					MessageBox.Show(string.Format("Le dossier d'exportation n'existe pas\r\nDossier : {0}", optE.ExportPath));
					return;
				}
			}
		}

		// Exportation d'un message (le message traité, déchiffré) dans optE.ExportPath, qui n'est pas créé.
		// "pj" : chaque pièce jointe, décodée, sous son nom. "biologie" ou "autre" : le texte du message, un fichier
		// par résultat HPRIM si SplitEmailMultiHPRIM (découpé après chaque ****FIN****), sans la pré-entête sauf
		// ExportPreHPRIM ; nommé Resutextxxx_<prenom>_<nom> (ExportLastNameFirstName), Resutextxxx ("Resutext")
		// ou sur 8 caractères, extension ExportExt. demander (thread de l'interface seulement) : le nom du patient
		// d'un texte sans entête HPRIM est demandé si AskHPRIMHeader ; sinon le fichier est nommé sans patient.
		// Rend le nombre de fichiers écrits, -1 si le dossier n'existe pas.
		internal static int exporter(EmailWrapper mail, ApiV3ExportOptions optE, GestionOption option, bool demander = false)
		{
			if (!Directory.Exists(optE.ExportPath))
				return -1;
			ArrayList parts = null;
			string texte = null;
			int n = 0;
			mail.getPartList(ref parts);
			foreach (MailPartWrapper part in parts)
			{
				string disposition = "", nom = "", type = "";
				part.getContentDisposition(ref disposition);
				part.getFileName(ref nom);
				if (nom.Length == 0)
					part.getPjName(ref nom);
				part.getContentType(ref type);
				if (disposition == "attachment" || (disposition == "inline" && nom.Length > 0))
				{
					byte[] contenu = null;
					// Attachments are written only in "pj" mode, and only when decoding succeeds.
					if (optE.Identifiant != "pj" || part.getDecodedContent(ref contenu) != 0)
						continue;
					nom = cleanFileName(nom.Length > 0 ? nom : "pj");
					string f = Path.Combine(optE.ExportPath, nom);
					// A name already taken gets a number: with rapport.pdf present, the file
					// becomes rapport_1.pdf, or the first higher number that no file starts with.
					if (File.Exists(f))
						f = fichierLibre(optE.ExportPath, Path.GetFileNameWithoutExtension(nom) + "_", "D", Path.GetExtension(nom));
					File.WriteAllBytes(f, contenu);
					n++;
				}
				else if (texte == null && type == "text/plain")
					part.getText(ref texte);
			}
			// Only the first part typed exactly text/plain became the text. In pj mode, or without
			// such a part, the count of attachments written is returned.
			if (optE.Identifiant == "pj" || texte == null)
				return n;

			List<List<string>> resultats = new List<List<string>>();
			List<string> courant = new List<string>();
			// Carriage returns and trailing empty lines are removed before the text is split into
			// lines.
			foreach (string l in texte.Replace("\r", "").TrimEnd('\n').Split('\n'))
			{
				courant.Add(l);
				// With splitting on, "A\n****FIN****\nB\n****FIN****" gives two results, each
				// ending with ****FIN**** and ****FINFICHIER****.
				if (option.GlobalOptions.SplitEmailMultiHPRIM && l.Trim() == "****FIN****")
				{
					courant.Add("****FINFICHIER****");
					resultats.Add(courant);
					courant = new List<string>();
				}
			}
			// Without splitting, or when no ****FIN**** line occurs, the whole text forms one
			// result.
			if (resultats.Count == 0)
				resultats.Add(courant);
			foreach (List<string> lignes in resultats)
			{
				TocEmail toc = new TocEmail();
				int debut = EmailWrapper.lireHprim(string.Join("\n", lignes), toc);
				// debut counts the lines before the HPRIM header. With 2, those two lines are
				// removed unless ExportPreHPRIM is set; 0 removes nothing, and a negative value
				// means no header.
				if (debut > 0 && !optE.ExportPreHPRIM)
					lignes.RemoveRange(0, debut);
				if (debut < 0 && demander && option.GlobalOptions.AskHPRIMHeader && demanderPatient(mail, toc))
				{
					// Builds a 12-line header (an empty line, the name, the first name, then nine
					// empty lines) and closes the text with the two end markers.
					lignes.InsertRange(0, new string[] { "", toc.nomPatient, toc.prenomPatient, "", "", "", "", "", "", "", "", "" });
					lignes.AddRange(new string[] { "****FIN****", "****FINFICHIER****" });
				}
				// ExportExt "hpr" gives ".hpr"; an empty setting gives no extension.
				string ext = optE.ExportExt.Length > 0 ? "." + optE.ExportExt : "";
				string f;
				// Names come out as Resutext001_<prenom>_<nom>.hpr, Resutext001.hpr, or
				// 00000001.hpr with eight digits, each using the first free number.
				if (optE.ExportLastNameFirstName && toc.nomPatient.Length > 0)
					f = fichierLibre(optE.ExportPath, "Resutext", "D3", cleanFileName("_" + toc.prenomPatient + "_" + toc.nomPatient) + ext);
				else if (optE.ExportLastNameFirstName || optE.ExportFileName == "Resutext")
					f = fichierLibre(optE.ExportPath, "Resutext", "D3", ext);
				else
					f = fichierLibre(optE.ExportPath, "", "D8", ext);
				// Written in Windows-1252 with CRLF line ends and a final CRLF.
				File.WriteAllText(f, string.Join("\r\n", lignes) + "\r\n", Encoding.GetEncoding(1252));
				n++;
			}
			return n;
		}

		// debut + le premier numéro qu'aucun fichier du dossier ne porte + fin
		static string fichierLibre(string dossier, string debut, string format, string fin)
		{
			int i = 1;
			// A number counts as taken when any file starts with debut plus that number: with
			// Resutext001.hpr and Resutext002_x.hpr present, D3 gives Resutext003. Past 999, D3
			// yields four digits.
			while (Directory.GetFiles(dossier, debut + i.ToString(format) + "*").Length > 0)
				i++;
			return Path.Combine(dossier, debut + i.ToString(format) + fin);
		}

		// demande le nom et le prénom du patient d'un message sans entête HPRIM ; faux si annulé
		static bool demanderPatient(EmailWrapper mail, TocEmail toc)
		{
			string sujet = "";
			mail.getSubject(ref sujet);
			Form frm = new Form();
			Label label = new Label();
			label.Text = "Patient du message \"" + sujet + "\" :";
			label.Location = new Point(10, 12);
			label.AutoSize = true;
			TextBox textBoxNom = new TextBox(), textBoxPrenom = new TextBox();
			textBoxNom.Location = new Point(80, 40);
			textBoxPrenom.Location = new Point(80, 70);
			textBoxNom.Width = textBoxPrenom.Width = 190;
			Label labelNom = new Label(), labelPrenom = new Label();
			labelNom.Text = "Nom :";
			labelNom.Location = new Point(10, 43);
			labelPrenom.Text = "Prénom :";
			labelPrenom.Location = new Point(10, 73);
			labelNom.AutoSize = labelPrenom.AutoSize = true;
			Button buttonOk = new Button();
			buttonOk.Text = "OK";
			buttonOk.Location = new Point(110, 105);
			buttonOk.DialogResult = DialogResult.OK;
			Button buttonCancel = new Button();
			buttonCancel.Text = "Annuler";
			buttonCancel.Location = new Point(195, 105);
			buttonCancel.DialogResult = DialogResult.Cancel;
			frm.Controls.AddRange(new Control[] { label, labelNom, textBoxNom, labelPrenom, textBoxPrenom, buttonOk, buttonCancel });
			frm.AcceptButton = buttonOk;
			frm.CancelButton = buttonCancel;
			frm.ClientSize = new Size(285, 140);
			// la fenêtre s'élargit pour montrer le sujet entier
			frm.AutoSize = true;
			frm.FormBorderStyle = FormBorderStyle.FixedDialog;
			frm.StartPosition = FormStartPosition.CenterScreen;
			frm.Text = "Entête HPRIM";
			// An empty name counts as cancelled; the first name may stay empty.
			if (frm.ShowDialog() != DialogResult.OK || textBoxNom.Text.Trim().Length == 0)
				return false;
			toc.nomPatient = textBoxNom.Text.Trim();
			toc.prenomPatient = textBoxPrenom.Text.Trim();
			return true;
		}
		// renvoie tel quel le message de Sortie sélectionné
		void SendAgainToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (curMailContainer == null)
				return;
			string eml = "";
			// Sends the stored original of the selected message, parsed again, using the first
			// account of freshly reloaded options; send errors are only shown.
			curMbox.getMailOriginFromUniqueID(currentUniqueID).getMailContent(ref eml);
			option.load();
			try
			{
				EmailComposer.envoyer(option.getEmailAccount(0), EmailWrapper.analyser(eml));
			}
			catch (Exception ex)
			{
				MessageBox.Show("Erreur d'envoi : " + ex.Message, "Envoyer à nouveau");
			}
		}
		void MenuItempChangerSecurityParam_Click(object sender, EventArgs e)
		{
			FrmAskForNewPassword frmAskPassword = new FrmAskForNewPassword();
			frmAskPassword.ShowDialog();
			// The password change runs only when the dialog was not cancelled and the user
			// confirms.
			if (frmAskPassword.IsCancel == false && MessageBox.Show("Attention la modification des paramètres de sécurité va prendre quelques minutes ", "Attention", MessageBoxButtons.YesNo) == DialogResult.Yes)
				changerMotDePasse(frmAskPassword.AncienMotDePasse, frmAskPassword.NouveauMotDePasse);
		}
		void reconstruireUneBoiteToolStripMenuItem_Click(object sender, EventArgs e) { }
		void messageTexteToolStripMenuItem_Click(object sender, EventArgs e)
		{
			importerEml(false);
		}

		void messagesEMLChiffresToolStripMenuItem_Click(object sender, EventArgs e)
		{
			importerEml(true);
		}

		// range les fichiers .eml choisis dans la boite courante, comme "Déplacer vers" ; chiffres : chaque partie
		// texte doit se déchiffrer avec les clefs Apicrypt, sinon le fichier est signalé et laissé
		void importerEml(bool chiffres)
		{
			OpenFileDialog d = new OpenFileDialog();
			d.Filter = "Message EML | *.eml";
			d.Multiselect = true;
			if (d.ShowDialog() != DialogResult.OK)
				return;
			foreach (string fichier in d.FileNames)
			{
				string eml = EmailWrapper.versTexte(File.ReadAllBytes(fichier));
				EmailWrapper mail = new EmailWrapper(true);
				if (mail.initFromEml(eml, eml.Length) != 0)
				{
					MessageBox.Show(string.Format("Le fichier {0} n'est pas un message, il n'est pas importé", fichier));
					continue;
				}
				bool dechiffre = true;
				ArrayList parts = null;
				// Parts are read only when decryption is checked; otherwise the loop below runs
				// over an empty list.
				if (chiffres)
					mail.getPartList(ref parts);
				foreach (MailPartWrapper part in parts ?? new ArrayList())
				{
					string texte = null, clair = null, disposition = "";
					part.getContentDisposition(ref disposition);
					// Attachments and parts without text are not tested, so a message with no text
					// part counts as decrypted.
					if (disposition == "attachment" || part.getText(ref texte) != 0)
						continue;
					// Decryption runs under globalMutex, the lock shared with every box.
					globalMutex.lockMutex();
					// A single failing part (negative result) marks the whole file as not
					// decryptable.
					dechiffre &= unCrypt.decryptApicrypt(texte, ref clair) >= 0;
					globalMutex.unlockMutex();
				}
				if (!dechiffre)
				{
					MessageBox.Show(string.Format("Aucune clef Apicrypt ne déchiffre le message {0}, il n'est pas importé", fichier));
					continue;
				}
				// The parsed message is stored, then disposed; files rejected above are left where
				// they are.
				curMbox.putEmail(mail);
				mail.Dispose();
			}
			refreshCurrentView();
		}
		// dernière version publiée, comparée à celle de l'exe
		void chercherUneMiseÀJourToolStripMenuItem_Click(object sender, EventArgs e)
		{
			string derniere = "";
			HttpDownloaderLib.HttpDownloader downloader = new HttpDownloaderLib.HttpDownloader("http://autoconfig.apicrypt.org/miseajour/version.php?produit=LannevioV3");
			downloader.startDownloadWithText("Recherche d'une mise à jour");
			// A failed download leaves the text empty, which TryParse also rejects.
			downloader.getData(ref derniere);
			Version installee = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version, publiee;
			// réponse vide ou qui n'est pas un numéro de version (page d'erreur du serveur ou d'un mandataire)
			if (!Version.TryParse(derniere.Trim(), out publiee))
				MessageBox.Show("Recherche de mise à jour impossible");
			else if (publiee > installee)
				MessageBox.Show(string.Format("Une nouvelle version de LannevioV3 est disponible : {0} (version installée : {1})", derniere.Trim(), installee));
			else
				MessageBox.Show(string.Format("LannevioV3 est à jour (version {0})", installee));
		}
		#endregion
	}
}
