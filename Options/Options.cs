/*
 * Defines plain setting holders for a mail client. They cover per-account POP/SMTP parameters, the
 * last message and mailbox used, key and signing flags, directory lookup options, a mailbox
 * descriptor, export options and global options. Each property only reads or writes its private
 * backing field, with no validation, events or cross-checks, so a null or out-of-range value is
 * stored as given. Constructors supply the defaults and give every string field an empty or fixed
 * value, so a new instance holds no null strings. The classes share no state and do not call one
 * another; only Mbox refers to another type, TypeMbox.
 */
using System;

namespace Options
{
	/// <summary>
	/// Holds one mail account's settings: names, sender address, separate POP and SMTP credentials
	/// and servers, ports, folder names and retention flags. Related values, such as
	/// UseDiffSmtpLogin and the SMTP credentials, or DelayDeleteFromServer and LeaveOnServerFor,
	/// are stored independently with no check between them.
	/// </summary>
	public class ApiV3EmailParam
	{

		private string nomCompte;
		public string NomCompte 
		{
			get { return nomCompte;}
			set {nomCompte = value;}
		}

		private string nom;
		public string Nom 
		{
			get { return nom;}
			set {nom = value;}
		}
		private string mailFrom;
		public string MailFrom 
		{
			get { return mailFrom;}
			set {mailFrom = value;}
		}

		private string userPOP;
		public string UserPOP 
		{
			get { return userPOP;}
			set {userPOP = value;}
		}
		private string passPOP;
		public string PasswordPOP 
		{
			get { return passPOP;}
			set {passPOP = value;}
		}
		private string userSMTP;
		public string UserSMTP 
		{
			get { return userSMTP;}
			set {userSMTP = value;}
		}
		private string passSMTP;
		public string PasswordSMTP 
		{
			get { return passSMTP;}
			set {passSMTP = value;}
		}

		private string serveurPop;
		public string ServeurPop 
		{
			get { return serveurPop;}
			set {serveurPop = value;}
		}

		private string serveurSmtp;
		public string ServeurSmtp 
		{
			get { return serveurSmtp;}
			set {serveurSmtp = value;}
		}
		private string defaultInBox;
		public string DefaultInBox 
		{
			get { return defaultInBox;}
			set {defaultInBox = value;}
		}
		private string defaultOutBox;
		public string DefaultOutBox 
		{
			get { return defaultOutBox;}
			set {defaultOutBox = value;}
		}
		private bool smtpAuth;
		public bool SmtpAuth 
		{
			get { return smtpAuth;}
			set {smtpAuth = value;}
		}
		private bool delayDeleteFromServer;
		public bool DelayDeleteFromServer 
		{
			get { return delayDeleteFromServer;}
			set {delayDeleteFromServer = value;}
		}
		/// <summary>
		/// Stored as given; no unit or range is applied here, and a new instance holds 0.
		/// </summary>
		private int leaveOnServerFor;
		public int LeaveOnServerFor 
		{
			get { return leaveOnServerFor;}
			set {leaveOnServerFor = value;}
		}
		
		/// <summary>
		/// A per-instance flag only; nothing in this class stops several account objects from being
		/// marked default at once.
		/// </summary>
		private bool defaultAccount;
		public bool DefaultAccount 
		{
			get { return defaultAccount;}
			set {defaultAccount = value;}
		}

		private int smtpPort;
		public int SmtpPort 
		{
			get { return smtpPort;}
			set {smtpPort = value;}
		}

		private int popPort;
		public int PopPort 
		{
			get { return popPort;}
			set {popPort = value;}
		}
		
		private bool  useDiffSmtpLogin;
		public bool UseDiffSmtpLogin 
		{
			get { return useDiffSmtpLogin;}
			set {useDiffSmtpLogin = value;}
		}

		private bool savePopDLDebug;

		public bool SavePopDLDebug 
		{
			get { return savePopDLDebug;}
			set {savePopDLDebug = value;}
		}


		/// <summary>
		/// Sets all eleven string fields to empty strings, so reads need no null check as long as
		/// no setter is later given null. The bool and int assignments repeat the runtime defaults
		/// (false and 0). Both ports start at 0; no standard port number is filled in here.
		/// </summary>
		public ApiV3EmailParam()
		{
		nomCompte = "";
		nom="";
		mailFrom="";
		userPOP="";
		passPOP="";
		userSMTP = "";
		passSMTP="";
		serveurPop="";
		serveurSmtp="";
		defaultInBox="";
		defaultOutBox="";
		smtpAuth = false;
		delayDeleteFromServer=false;
		leaveOnServerFor = 0;
		defaultAccount=false;
		useDiffSmtpLogin=false;
		savePopDLDebug=false;
		smtpPort = 0;
		popPort = 0;
		}



	}
	/// <summary>
	/// Records the unique ID of the last message and the name of the last mailbox. Both start as
	/// empty strings rather than null.
	/// </summary>
	public class ApiV3ParamLastUse
	{
		private string lastMessageUniqueID;
		public string LastMessageUniqueID 
		{
			get { return lastMessageUniqueID;}
			set {lastMessageUniqueID = value;}
		}
		private string lastMboxName;
		public string LastMboxName 
		{
			get { return lastMboxName;}
			set {lastMboxName = value;}
		}
		public ApiV3ParamLastUse()
		{
			lastMboxName = "";
			lastMessageUniqueID = "";
		}
	}

	/// <summary>
	/// Key-related settings: a key path, a default-sign flag and a proxy mode flag. Its KeyPath is
	/// a separate field from ApiV3GlobalOptions.KeyPath. The defaults differ (empty here, a fixed
	/// folder there), and nothing keeps the two in step.
	/// </summary>
	public class ApiV3ParamApicrypt
	{

		private string keyPath;
		public string KeyPath 
		{
			get { return keyPath;}
			set {keyPath = value;}
		}

		private bool defaultSignApi;
		public bool DefaultSignApi 
		{
			get { return defaultSignApi;}
			set {defaultSignApi = value;}
		}
	
		private bool proxyMode;
		public bool ProxyMode 
		{
			get { return proxyMode;}
			set {proxyMode = value;}
		}

		public ApiV3ParamApicrypt()
		{
			keyPath="";
			defaultSignApi=false;
			proxyMode=false;
		}
	}
	

	
	/// <summary>
	/// Directory lookup settings: server address, an on/off flag and two base DNs, one named for
	/// proxy use and one for non-proxy use. It also stores a sync flag, a sync interval, a URL
	/// parameter and the last sync time.
	/// </summary>
	public class ApiV3AnnuOptions
	{

		private string ldapAnnu;
		public string LdapAnnu 
		{
			get { return ldapAnnu;}
			set {ldapAnnu = value;}
		}
		private bool useLdap;
		public bool UseLdap 
		{
			get { return useLdap;}
			set {useLdap = value;}
		}
		private string baseDNNoProxy;
		public string BaseDNNoProxy 
		{
			get { return baseDNNoProxy;}
			set {baseDNNoProxy = value;}
		}
		private string baseDNProxy;
		public string BaseDNProxy 
		{
			get { return baseDNProxy;}
			set {baseDNProxy = value;}
		}

		private bool syncAnnu;
		public bool SyncAnnu 
		{
			get { return syncAnnu;}
			set {syncAnnu = value;}
		}

		private int syncDelay;
		public int SyncDelay 
		{
			get { return syncDelay;}
			set {syncDelay = value;}
		}
		private string urlParam;
		public string UrlParam 
		{
			get { return urlParam;}
			set {urlParam = value;}
		}

		private DateTime lastSync;
		public DateTime LastSync 
		{
			get { return lastSync;}
			set {lastSync = value;}
		}


		/// <summary>
		/// Unlike the other classes, these defaults are mostly non-empty. Directory lookup is on, a
		/// server and both base DNs are preset, and syncing is off with an interval of 15. This
		/// class sets no unit for that interval; only UrlParam starts empty.
		/// </summary>
		public ApiV3AnnuOptions()
		{

			this.ldapAnnu = "ldap://ldap.apicrypt.org";
			this.useLdap = true;
			this.baseDNNoProxy = "dc=apicrypt,dc=org";
			this.baseDNProxy = "dc=apicrypt,dc=fr";

			this.syncAnnu = false;
			this.syncDelay = 15;
			this.urlParam = "";
			// DateTime.Now is local time at construction, so a fresh instance reports a last sync
			// of now even though none has run, and elapsed time measured from it starts at zero.
			this.lastSync = DateTime.Now;
		}

	}

	/// <summary>
	/// Describes a mailbox by display name, file name and the account whose inbox it is, plus its
	/// kind.
	/// </summary>
	public class Mbox
	{
	
		private string name;
		public string Name 
		{
			get { return name;}
			set {name = value;}
		}
		private string fileName;
		public string FileName 
		{
			get { return fileName;}
			set {fileName = value;}
		}
		private string inboxForAccount;
		public string InboxForAccount 
		{
			get { return inboxForAccount;}
			set {inboxForAccount = value;}
		}

		private TypeMbox typeMbox;
		public TypeMbox TypeMbox 
		{
			get { return typeMbox;}
			set {typeMbox = value;}
		}
		/// <summary>
		/// New mailboxes default to the personal kind (TypeMbox.typeMboxPerso) with empty strings,
		/// so callers must set TypeMbox explicitly for any other kind.
		/// </summary>
		public Mbox()
		{
			name = "";
			fileName = "";
			inboxForAccount = "";
			typeMbox = TypeMbox.typeMboxPerso;
		}
	}

	
	public class ApiV3ExportOptions
	{

		private string identifiant;
		public string Identifiant 
		{
			get { return identifiant;}
			set {identifiant = value;}
		}

		private string exportPath;
		public string ExportPath
		{
			get { return exportPath;}
			set {exportPath = value;}
		}
	
		private string exportExt;
		public string ExportExt
		{
			get { return exportExt;}
			set {exportExt = value;}
		}
		private string exportFileName;
		public string ExportFileName
		{
			get { return exportFileName;}
			set {exportFileName = value;}
		}
		private bool autoExport;
		public bool AutoExport 
		{
			get { return autoExport;}
			set {autoExport = value;}
		}


		private bool exportPreHPRIM;
		public bool ExportPreHPRIM
		{
			get { return exportPreHPRIM;}
			set {exportPreHPRIM = value;}
		}

		private bool exportLastNameFirstName;
		public bool ExportLastNameFirstName
		{
			get { return exportLastNameFirstName;}
			set {exportLastNameFirstName = value;}
		}

		/// <summary>
		/// The identifier and base file name get fixed non-empty defaults, while path and extension
		/// stay empty. AutoExport, ExportPreHPRIM and ExportLastNameFirstName all start off.
		/// </summary>
		public ApiV3ExportOptions()
		{
			identifiant = "biologie";
			exportPreHPRIM=false;
			exportPath="";
			autoExport=false;
			exportExt="";
			exportFileName = "resutext";
			exportLastNameFirstName=false;
		}

	}

	/// <summary>
	/// Application-wide settings: key material and its password, working and data file paths, and
	/// flags for window behaviour, notifications, automatic mail checks, HPRIM handling and mailbox
	/// encryption.
	/// </summary>
	public class ApiV3GlobalOptions
	{

		private string passwdPrivateKey;
		public string PasswdPrivateKey 
		{
			get { return passwdPrivateKey;}
			set {passwdPrivateKey = value;}
		}

		private string temporaryFolder;
		public string TemporaryFolder 
		{
			get { return temporaryFolder;}
			set {temporaryFolder = value;}
		}

		private string signatureFilePath;
		public string SignatureFilePath 
		{
			get { return signatureFilePath;}
			set {signatureFilePath = value;}
		}

		private string adressBookFilePath;
		public string AdressBookFilePath 
		{
			get { return adressBookFilePath;}
			set {adressBookFilePath = value;}
		}


		private string uidFilePath;
		public string UIDFilePath 
		{
			get { return uidFilePath;}
			set {uidFilePath = value;}
		}
		
		private string x509;
		public string X509 
		{
			get { return x509;}
			set {x509 = value;}
		}
		
		private string privateKey;
		public string PrivateKey 
		{
			get { return privateKey;}
			set {privateKey = value;}
		}
		
		private string publicKey;
		public string PublicKey 
		{
			get { return publicKey;}
			set {publicKey = value;}
		}
		
		private bool debug;
		public bool Debug 
		{
			get { return debug;}
			set {debug = value;}
		}
		
		private bool keepInBackground;
		public bool KeepInBackground 
		{
			get { return keepInBackground;}
			set {keepInBackground = value;}
		}

		private bool showInTaskBarWhenMinimized;
		public bool ShowInTaskBarWhenMinimized 
		{
			get { return showInTaskBarWhenMinimized;}
			set {showInTaskBarWhenMinimized = value;}
		}



		private bool splitEmailMultiHPRIM;
		public bool SplitEmailMultiHPRIM 
		{
			get { return splitEmailMultiHPRIM;}
			set {splitEmailMultiHPRIM = value;}
		}
		private bool useDefaultFolder;
		public bool UseDefaultFolder 
		{
			get { return useDefaultFolder;}
			set {useDefaultFolder = value;}
		}


		private bool sendEmailSuivi;
		public bool SendEmailSuivi 
		{
			get { return sendEmailSuivi;}
			set {sendEmailSuivi = value;}
		}

		private bool notifyOnNewMail;
		public bool NotifyOnNewMail 
		{
			get { return notifyOnNewMail;}
			set {notifyOnNewMail = value;}
		}

		private bool disableCPS;
		public bool DisableCPS 
		{
			get { return disableCPS;}
			set {disableCPS = value;}
		}

		private bool autoCheckMail;
		public bool AutoCheckMail 
		{
			get { return autoCheckMail;}
			set {autoCheckMail = value;}
		}
		
		private bool popupOnNewMail;
		public bool PopupOnNewMail 
		{
			get { return popupOnNewMail;}
			set {popupOnNewMail = value;}
		}
		private int autoCheckDelay;
		public int AutoCheckDelay 
		{
			get { return autoCheckDelay;}
			set {autoCheckDelay = value;}
		}

		private bool openPJAfterSave;
		public bool OpenPJAfterSave 
		{
			get { return openPJAfterSave;}
			set {openPJAfterSave = value;}
		}
	
		
		private bool askHPRIMHeader;
		public bool AskHPRIMHeader 
		{
			get { return askHPRIMHeader;}
			set {askHPRIMHeader = value;}
		}

		private bool cryptMBox;
		public bool CryptMBox 
		{
			get { return cryptMBox;}
			set {cryptMBox = value;}
		}

		private string keyPath;
		public string KeyPath 
		{
			get { return keyPath;}
			set {keyPath = value;}
		}



		/// <summary>
		/// Path and key strings start empty, and most flags start false. Six start true:
		/// AskHPRIMHeader, SendEmailSuivi, ShowInTaskBarWhenMinimized, SplitEmailMultiHPRIM,
		/// UseDefaultFolder and KeepInBackground. AutoCheckDelay starts at 0 while AutoCheckMail is
		/// off, so no delay value is implied by default.
		/// </summary>
		public ApiV3GlobalOptions()
		{
			passwdPrivateKey = "";
			temporaryFolder = "";
			signatureFilePath = "";
			adressBookFilePath="";
			uidFilePath="";
			x509="";
			privateKey="";
			publicKey="";
			askHPRIMHeader = true;
			sendEmailSuivi = true;
			showInTaskBarWhenMinimized = true;
			autoCheckMail = false;
			popupOnNewMail = false;
			autoCheckDelay = 0;
			
			openPJAfterSave = false;
			cryptMBox = false;
			// Two assignments share this line; DisableCPS starts false along with NotifyOnNewMail.
			notifyOnNewMail = false;	disableCPS = false;
			splitEmailMultiHPRIM = true;
			useDefaultFolder = true;
			// Verbatim literal, so the backslashes are taken as written. The path ends with a
			// separator, so a file name can be appended directly. It is the only non-empty string
			// default in this class.
			keyPath = @"c:\apicrypt\";
			debug = false;
			keepInBackground = true;
		}
	}
	

}
