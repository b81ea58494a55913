/*
 * Main form of a mail client. It holds the UI controls, the mailboxes, the worker-thread arrays
 * and the locks, and handles three tasks. It shows a mail part from a packed argument. It reports
 * download errors in an error window, moving the call onto the UI thread first. On quit it stops
 * and joins worker threads, records the last mailbox and message in the options, saves settings
 * and the address book, and releases the session and mutexes. The constructor must have allocated
 * the thread arrays before any worker code indexes them.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using ApiSignaturePC;
using JalmeLor;
using ControlLannevioV3;
using MailStore;
using MutexApicrypt;
using nsoftware.IPWorks;
using Options;

namespace LannevioV3
{

public partial class MainWindow : Form
{
	private string userWorkFolder;
	private System.Collections.Hashtable cacheEmailContainer;
	private bool fastSearch;
	/// <summary>
	/// Holds UID strings for mails.
	/// </summary>
	private string[] arrayUIDEmail;
	/// <summary>
	/// Static, so the count is shared by every MainWindow instance rather than kept per window.
	/// </summary>
	private static int numberOfMail;
	private object lockBrowser;
	private static Semaphore _pool;
	private static Semaphore loadView;
	private FrmWait waitFrm;

	private unsafe VerbosePrintWindows *debugInfo;

	private string cryptKey;

	private ValueType debugInfoNativePtr;

	private ApiMutexWindowsWrapper globalMutex;
	/// <summary>
	/// Entries are disposed one by one in cleanBeforeQuit; null or non-disposable entries are
	/// skipped.
	/// </summary>
	private ArrayList localMutexPool;
	private ApiMutexWindowsWrapper guiMutex;
	private bool webBrowserOK;
	private string workFolder;
	private ArrayList mBoxAutre;
	/// <summary>
	/// Currently selected mailbox; when it is null at quit, nothing about the last session is
	/// saved.
	/// </summary>
	private MailGestWrapper curMbox;
	private MailGestWrapper inboxMbox;
	private MailGestWrapper outboxMbox;
	private MailGestWrapper trashMbox;
	private PopDownloader popDl;
	private bool checkMail;
	/// <summary>
	/// Accumulates timestamped error lines in its Text; cleared whenever it is reopened after being
	/// hidden.
	/// </summary>
	private ErrorRetrieveMail errWin;
	private DebugWindow debugWin;
	delegate void sayDebug(int type, string s);
	private sayDebug delg;
	private string tempRep;
	private IntPtr ptrDlg;
	/// <summary>
	/// Allocated with 50 slots in the constructor.
	/// </summary>
	private System.Threading.Thread[] threadInitMbox;
	private System.Threading.Thread[] dlMailThr;
	/// <summary>
	/// Slot 0 is the downloader that mailRetrieveError stops when a retrieval error is reported.
	/// </summary>
	private PopDownloader[] dlMailObj;
	/// <summary>
	/// Threads still running at quit are joined and removed by cleanBeforeQuit; stopped ones stay
	/// in the list.
	/// </summary>
	private System.Collections.ArrayList arrayListThread;
	private EmailWrapper curMail;
	private AddressBookWrapper addressBook;
	/// <summary>
	/// Mail whose unique ID is stored as the last message at quit; when null, an empty ID is stored
	/// instead.
	/// </summary>
	private EmailWrapper curMailContainer;
	private int currentRow;
	private string currentUniqueID;
	private MyCryptManaged cryptUtils;
	private string optionFilePath;
	private ApiSignaturePCWrapper apiSignature;

	// Pour les thread de P11
	private unsafe CWrapper_pkcs11 *pkcs11;
	private EmailCryptUtilsWindowsWrapper unCrypt;

	// Options
	private GestionOption option;

	private System.Resources.ResourceManager ressourceLannevioV3;
	private string codePorteur;

	private Font emailUnReadFont;
	private Font emailReadFont;
	private ComponentResourceManager resourcesManager;

	private FrmNewMail popupNewMail;

	// Gestion événement sur la gliste
	DataGridViewCellEventHandler cellClickEvent;

	// Evenement de thread.
	MailReceiveFinishHandler handlerReceiveFinish;
	MailRetrieveFinishHandler handlerRetrieveFinish;
	/// <summary>
	/// mailRetrieveError matches this delegate type, which lets it wrap itself for BeginInvoke when
	/// called off the UI thread.
	/// </summary>
	MailRetrieveErrorHandler handlerError;

	private ControlLannevioV3.ApiJournalViewer journalViewer;

	// Imprimer
	private FileSystemWatcher apiPrintWatcher;

	private HiddenOptions sysOptions;
	private ArrayList arrayPartEmail;
	private ImageList imageListSignIcon;
	private DataGridViewImageColumn Etat;
	private DataGridViewTextBoxColumn Date;
	private DataGridViewTextBoxColumn from;
	private DataGridViewTextBoxColumn subject;
	private DataGridViewTextBoxColumn nomPatient;
	private DataGridViewTextBoxColumn prenomPatient;
	private DataGridViewTextBoxColumn type;
	private DataGridViewImageColumn sign;
	private DataGridViewTextBoxColumn size;
	private DataGridViewImageColumn pj;
	private ToolStripButton toolStripButtonJournalEchange;
	private ToolStripMenuItem journalDesÉchangesToolStripMenuItem;
	private ToolStrip toolStripLabelInfoMailValue;
	private ToolStripLabel toolStripLabelSubject;
	private ToolStripLabel toolStripLabelFrom;
	private ToolStripLabel toolStripLabelTo;
	private ToolStripLabel toolStripLabelDate;
	private ToolStripMenuItem chercherUneMiseÀJourToolStripMenuItem;
	private ToolStripMenuItem MenuItempChangerSecurityParam;
	private ToolStripDropDownButton toolStripButtonExporter_multiple;
	private ToolStripMenuItem exportAsBiologieToolStripMenuItem;
	private ToolStripMenuItem ExportAsAutreToolStripMenuItem;
	private ToolStripMenuItem exportAllPJToolStripMenuItem;
	private ToolStripMenuItem SendAgainToolStripMenuItem;
	private ToolStrip toolStripInfoTypeEmail;
	private ToolStripLabel toolStripLabelInfoSignaure;
	private ToolStripLabel toolStripLabelTypeSecuEmail;
	private ToolStripLabel toolStripLabelTailleEmail;
	private ToolStripMenuItem messagesEMLChiffresToolStripMenuItem;
	private ChangeStatusTextHandler handlerChangeStatusText;
	private ToolStripContainer toolStripContainerMainContainer;
	private ToolStripMenuItem nouveauMessageToolStripMenuItem;
	private ToolStripMenuItem repondreToolStripMenuItem;
	private ToolStripMenuItem aProposToolStripMenuItem;
	private ToolStripMenuItem exporterToolStripMenuItemExportMsg;
	private ToolStripMenuItem ToolStripMenuItemCheckMail;
	private System.ComponentModel.IContainer components;
	private System.Windows.Forms.Timer timerAutoCheckMail;
	private NotifyIcon notifyIconLannevio;
	private ContextMenuStrip contextMenuStripNotifyLannevio;
	private ToolStripMenuItem afficherToolStripMenuItem;
	private ToolStripMenuItem releverLeCourrierToolStripMenuItem;
	private ToolStripMenuItem fermerToolStripMenuItem;
	private ToolStripMenuItem nouveauMessageToolStripMenuItem1;
	private ToolStripSeparator toolStripSeparator1;
	private ToolStripMenuItem lancerUnAutoTestToolStripMenuItem;
	private ToolStripMenuItem imprimmerToolStripMenuItem;
	private ToolStripMenuItem importerToolStripMenuItem;
	private ToolStripMenuItem messageDeLannevioV1ToolStripMenuItem;
	private ToolStripMenuItem messageTexteToolStripMenuItem;
	private ToolStripButton toolStripButtonPrint;
	private ToolStripMenuItem marquerCommeToolStripMenuItem;
	private ToolStripMenuItem luToolStripMenuItem;
	private ToolStripMenuItem nonLuToolStripMenuItem;
	private ToolStripMenuItem retraiterToolStripMenuItem;
	private ToolStripButton toolStripButtonOptions;
	private ToolStripButton toolStripButtonAutoTest;
	private ToolStripButton toolStripButtonForward;
	private ToolStripButton toolStripButtonReInit;
	private ToolStripButton toolStripButtonExporter;
	private ImageList imageListTreeVeiwMbox;
	private ToolStripMenuItem transmettreToolStripMenuItem;
	private ToolStripMenuItem deplacerVersToolStripMenuItem;
	private ToolStripMenuItem editionToolStripMenuItem;
	private ToolStripMenuItem couperToolStripMenuItem;
	private ToolStripMenuItem copierToolStripMenuItem;
	private ToolStripMenuItem collerToolStripMenuItem;
	private ToolStripMenuItem selectionnerToutToolStripMenuItem;
	private ToolStripButton toolStripButtonCut;
	private ToolStripButton toolStripButtonCopy;
	private ToolStripButton toolStripButtonPaste;
	private ToolStripSeparator toolStripSeparator5;
	private ToolStripButton toolStripButtonAddressBook;
	private ContextMenuStrip contextMenuStripDataGridView;
	private ToolStripMenuItem répondreToolStripMenuItem;
	private ToolStripMenuItem transmettreToolStripMenuItem1;
	private ToolStripMenuItem supprimerToolStripMenuItem;
	private ToolStripMenuItem retraiterToolStripMenuItem1;
	private ContextMenuStrip contextMenuStripWebBrowser;
	private ToolStripMenuItem sToolStripMenuItem;
	private ToolStripMenuItem copierToolStripMenuItem1;
	private ContextMenuStrip contextMenuStripTreeViewMbox;
	private ToolStripMenuItem créerUneNouvelleBoiteToolStripMenuItem;
	private ToolStripMenuItem supprimerToolStripMenuItem1;
	private ToolStripMenuItem ImporterAnnuEnLigneToolStripMenuItem;
	private ToolStripMenuItem ImportationAnnuaireAPartirDunFichierToolStripMenuItem;
	private ToolStripMenuItem createNewBalToolStripMenuItem;
	private ToolStripMenuItem menuDeplacerToolStripMenuItem;
	private ToolStripMenuItem exporterToolStripMenuItem;
	private System.Windows.Forms.Timer timerFindInToc;
	private ToolStripDropDownButton toolStripDropDownButtonSearchType;
	private ToolStripMenuItem rechercheRapToolStripMenuItem;
	private ToolStripMenuItem rerchercheCompleteToolStripMenuItem;
	private SplitContainer splitContainerMainView;
	private TreeView treeViewMboxList;
	private SplitContainer splitContainerMailList;
	private DataGridView dataGridViewMailList;
	private Panel panelMailMultiPart;
	private ToolStripContainer toolStripContainerEmail;
	private ToolStrip toolStripInfoPJ;
	private ToolStripLabel toolStripLabel6;
	private ToolStrip toolStripPJList;
	private WebBrowser webBrowserShowMailMultiPart;
	private ToolStripMenuItem aideToolStripMenuItem;
	private HelpProvider helpProvider;
	private ToolStripMenuItem exporterToolStripMenuItem1;
	private ToolStripMenuItem auFormatEMLToolStripMenuItem;
	private ToolStripMenuItem reconstruireUneBoiteToolStripMenuItem;
	private ToolStripPanel BottomToolStripPanel;
	private ToolStripPanel TopToolStripPanel;
	private ToolStripPanel RightToolStripPanel;
	private ToolStripPanel LeftToolStripPanel;
	private ToolStripContentPanel ContentPanel;
	private StatusStrip statusStrip1;
	private ToolStripStatusLabel toolStripStatusLabel1;
	private ToolStripStatusLabel toolStripStatusLabelTxtDone;
	private ToolStripStatusLabel toolStripStatusLabelActionRetrieveMail;
	private ToolStrip toolStripLabelInfoMail;
	private ToolStripLabel toolStripLabel10;
	private ToolStripLabel toolStripLabel11;
	private ToolStripLabel toolStripLabel12;
	private ToolStripLabel toolStripLabel13;
	private DataGridViewRow currentDataGridRow;
	private nsoftware.IPWorksSSL.Pops popControl;
	private ToolStripButton toolStripButtonCheckMail;
	private ToolStripButton toolStripButtonSupprimer;
	private ImageList imageListIconPJ;
	private ToolStripButton toolStripButtonNewMail;
	private ToolStripLabel toolStripLabel1;
	private ToolStripTextBox toolStripTextBoxSearch;
	private ToolStripSeparator toolStripSeparator2;
	private ToolStripButton toolStripButtonAnnulerRechercher;
	private ToolStripSeparator toolStripSeparator4;
	private ToolStripSeparator toolStripSeparator3;
	private ToolStripButton toolStripButtonReply;
	private ToolStripMenuItem importationAnnuaireToolStripMenuItem;
	private ToolStripMenuItem carnetDadresseToolStripMenuItem;
	private ImageList imageListEtatEmail;
	private ToolStripLabel toolStripLabel2;
	private ToolStripLabel toolStripLabel3;
	private ToolStripLabel toolStripLabel4;
	private ToolStripLabel toolStripLabel5;
	private MenuStrip menuStrip1;
	private ToolStripMenuItem fichierToolStripMenuItem;
	private ToolStripMenuItem quitterToolStripMenuItem;
	private ToolStripMenuItem messageToolStripMenuItem;
	private ToolStripMenuItem outilsToolStripMenuItem;
	private ToolStripMenuItem toolStripMenuItem1;
	private ToolStripMenuItem optionsToolStripMenuItem;
	private ToolStripPanel TopToolStripPanelEmailInfo;
	private ToolStrip toolStripMailAction;

	/// <summary>
	/// Takes a single object, so it can serve as a thread entry point. The argument must be an
	/// object array with the MailPartWrapper at index 0 and the ArrayList at index 1. A bad cast or
	/// any failure inside showPart shows a message box instead of propagating.
	/// </summary>
	void showPartThr(Object e) {
		try {
			Object[] o = (Object[])e;
			showPart((MailPartWrapper)o[0], (ArrayList)o[1]);
		} catch (Exception ex) { MessageBox.Show("Impossible d'afficher cette partie du message\r\n" + ex.Message); }
	}

	void mailRetrieveError(string e) {
		// Runs before the thread check. It therefore executes on the calling worker thread, and
		// again when the marshalled call arrives on the UI thread.
		dlMailObj[0].Stop();
		if (InvokeRequired) {
			// Re-posts this same method with the same message to the UI thread. BeginInvoke does
			// not wait, so the worker continues and returns at once.
			MailRetrieveErrorHandler d = new MailRetrieveErrorHandler(mailRetrieveError);
			Object[] o = new Object[] { e };
			try {
				BeginInvoke(d, o);
			} catch (System.Threading.ThreadAbortException) {
				Console.WriteLine(" abort ");
			} catch(System.Threading.ThreadInterruptedException) {
				Console.WriteLine(" ThreadInterruptedException ");
			}

			// Without this return the window would be touched from a worker thread; the UI-thread
			// pass does that work.
			return;
		}

		// A hidden window restarts with empty text, so each new display shows only errors since it
		// was reopened.
		if (!errWin.Visible) {
			errWin.Text = "";
			errWin.TopLevel = true;
			errWin.BringToFront();
			errWin.Show();
		}

		DateTime t = DateTime.Now;
		// Appends a new line "[time]message". For example, empty text plus message X at 10:15:02
		// gives "\r\n[10:15:02]X", and the next error adds another such line beneath it.
		errWin.Text = String.Format("{0}\r\n[{1}]{2}", errWin.Text, t.ToLongTimeString(), e);
	}

	public MainWindow()
	{
		// Stays false if InitializeComponent or any allocation throws, so the finally block
		// disposes the half-built form; the exception still propagates to the caller.
		bool fSuccess = false;

		//
		// La méthode InitializeComponent() est requise pour la prise en charge du concepteur
		//
		try
		{
			this.InitializeComponent();
			// The three arrays each have a fixed size of 50, so any index code must stay below 50.
			threadInitMbox = new Thread[50];
			this.dlMailThr = new Thread[50];
			this.dlMailObj = new PopDownloader[50];
			fSuccess = true;
		}
		finally
		{
			// If there is an error initializing
			// make sure that cleanup happens in our app.
			if (!fSuccess)
			{
				base.Dispose(true);
			}
		}
	}


	// Nettoie avant de quitter
	void cleanBeforeQuit()
	{
		int nCount;
		Thread t;

		// l'icône de notification est cachée et libérée ici, pas par le finaliseur (Mono n'a plus d'affichage)
		notifyIconLannevio.Visible = false;
		// Hidden before disposal so the icon leaves the notification area at once.
		notifyIconLannevio.Dispose();

		// Kill de tous le monde
		abortAllThread();        


		nCount=0;
		// Guards the do-while, which would otherwise run once and index an empty list.
		if (nCount < this.arrayListThread.Count) {

			do { 
				t = (Thread) this.arrayListThread[nCount];
				if ((t != null)&&(t.ThreadState != System.Threading.ThreadState.Stopped)) {
					// The decrement and the later increment cancel out, so after Remove the same
					// index is re-checked. For example, with [A stopped, B running, C running]:
					// index 0 skips A, index 1 joins and removes B, then joins and removes C from
					// that same index, leaving [A] and ending.
					nCount--;
					// Join blocks until the thread ends, so quitting waits for every thread not
					// yet stopped.
					t.Join();
					this.arrayListThread.Remove(t);

				}
				nCount++;
			}
			while(nCount < this.arrayListThread.Count);
		}    

		if (this.curMbox != null) {
			string unique, nomBal;

			curMbox.saveAll();
			// Both strings must be assigned before being passed by ref; the calls then fill them
			// in.
			unique=""; 
			nomBal="";
			curMbox.getNomBal(ref nomBal);
			// Remembered so the same mailbox can be selected on the next start.
			option.ParamLastUse.LastMboxName = nomBal;

			if (curMailContainer != null) {
				curMailContainer.getIDUnique(ref unique);
				option.ParamLastUse.LastMessageUniqueID = unique;
			}
			else {
				// Clears any ID left from an earlier session when no mail is selected.
				option.ParamLastUse.LastMessageUniqueID = "";
			}

			// On sauve tout
			option.save();
			this.addressBook.save();
		}

		// Runs after the mailbox is saved, so temporary files are removed only once their data has
		// been written.
		cleanTmpFile();

		// On termine la fenêtre
		if(components != null)
		{
			components.Dispose();
		}

		// Called after the form's components are disposed and before the mutexes are released.
		Module1.FermerSessionCPS();

		IDisposable d = this.arrayPartEmail as IDisposable;
		if(d != null)
		{
			d.Dispose();
		}
		// Both mutex wrappers are disposed only when they were created; null fields are skipped.
		if(this.globalMutex != null)
		{
			this.globalMutex.Dispose();
		}
		if(this.guiMutex != null)
		{
			this.guiMutex.Dispose();
		}
		nCount=0;
		// Same empty-list guard as the thread loop, here over the local mutex pool.
		if (nCount < this.localMutexPool.Count) {
			do {
				if (this.localMutexPool[nCount] != null) { 
					d = this.localMutexPool[nCount] as IDisposable;
					if (d != null)
					{
						d.Dispose();
					}
				}
				nCount++;
			}
			while(nCount < this.localMutexPool.Count);
		}

		return;
	}

}
}
