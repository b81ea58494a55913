// Stand-in for the IP*Works! S/MIME runtime (nsoftware, not in the first commit): the engines behind
// the components of nsoftware/ (SimapEngine for Simap on the present ImapEngine, SmtpEngine/SsmtpEngine/SfilemailerEngine for
// Ssmtp and Sfilemailer, nsoftware.core.Spop for Spop) and their event interfaces. Written from the
// calls in nsoftware/: the properties keep their values for real; the methods are only reached after the
// licence check, which refuses every key, so they only exist with their callers' signatures.
using System;

namespace nsoftware.core {

	#region Event interfaces (implemented by the components)

	internal interface ISmimeEvents { void d1(int code, string description); void ah(string emetteur, string serie); }
	internal interface IImapEvents {
		void a(string evenement, int statut, string description); void b(int sens); void bd(int code, string description);
		void a(string champ, string valeur); void a(string boite, string user, string droits); void b(string boite, string separateur, string drapeaux);
		void a(string id, string sujet, string date, string de, string drapeaux, int taille);
		void a(string partie, int taille, string type, string fichier, string codage, string parametres, string mode);
		void a(int sens, string message); void a(int sens); void a(int sens, long n, int pourcent, string texte);
	}
	internal interface ISimapHost : IImapEvents {}
	internal interface ISmtpEvents {
		void a(string evenement, int statut, string description); void b(int sens); void b(int code, string description);
		void a(string adresse); void a(int sens, string message); void a(int sens); void a(int sens, long n, int pourcent);
	}
	internal interface ISsmtpHost : ISmtpEvents {}
	internal interface IFilemailerEvents {
		void a(string evenement, int statut, string description); void b(int sens); void a(int code, string description);
		void b(int sens, string message); void a(int sens); void a(int sens, long n, int pourcent);
	}
	internal interface ISfilemailerHost : IFilemailerEvents {}
	internal interface ISpopEvents {
		void FireConnectionStatus(string evenement, int statut, string description); void FireEndTransfer(int sens);
		void FireError(int code, string description); void FireHeader(string champ, string valeur);
		void FireMessageList(int numero, string uid, int taille); void FirePITrail(int sens, string message);
		void FireStartTransfer(int sens); void FireTransfer(int sens, long n, int pourcent, byte[] texte, bool fin);
	}
	internal interface ISpopHost : ISpopEvents {}

	#endregion

	// Engine of Simap: the IMAP client ImapEngine (nsoftware/) with the S/MIME members.
	internal class SimapEngine : ImapEngine {
		ipm80ep certificat, signataire;
		string signature = "";
		readonly j2cs.ipm80j chaine = new j2cs.ipm80j();
		internal SimapEngine(object composant, object reglages) : base(composant, reglages) {}
		internal new ipm80ep a() { return certificat; }
		internal new void b(ipm80ep c) { certificat = c; }
		internal ipm80ep h() { return signataire; }
		internal void a(ipm80ep c) { signataire = c; }
		internal new j2cs.ipm80j b() { return chaine; }
		internal string c() { return signature; }
		internal void a(string algo) { signature = algo; }
		internal string ch() { return base.g; }
		internal void ai(string fichier) { base.g = fichier ?? ""; }
		internal bool d() { return false; }
		internal new bool e() { return false; }
		internal new void i() => throw Absent.E;
		internal new void g() => throw Absent.E;
		internal void f() => throw Absent.E;
	}

	// SMTP engine: the message and its headers, the server and the account.
	internal class SmtpEngine : ipm80gf {
		string bcc = "", cc = "", accuse = "", de = "", date = "", id = "", texte = "", autres = "", mdp = "",
			lecture = "", reponse = "", pour = "", sujet = "", user = "";
		int importance, priorite, sensibilite;
		ipm80ep certificat;
		readonly j2cs.ipm80j destinataires = new j2cs.ipm80j();
		internal SmtpEngine(object composant, object reglages) : base(composant, reglages) { w(25); }
		internal string bb() { return bcc; }
		internal void v(string s) { bcc = s; }
		internal string bm() { return cc; }
		internal void ae(string s) { cc = s; }
		internal string ao() { return accuse; }
		internal new void t(string s) { accuse = s; }
		internal string @as() { return de; }
		internal new void l(string s) { de = s; }
		internal new bool m() { return true; }
		internal int a6() { return importance; }
		internal new void n(int i) { importance = i; }
		internal int ar() { return ct(); }
		internal new void j(int p) { w(p); }
		internal string bf() { return ba(); }
		internal new void m(string s) { an(s); }
		internal string bl() { return date; }
		internal new void u(string s) { date = s; }
		internal string au() { return id; }
		internal void ah(string s) { id = s; }
		internal new string i() { return texte; }
		internal void d(string s) { texte = s; }
		public virtual string dk() { return autres; }
		internal new void x(string s) { autres = s; }
		internal string ap() { return mdp; }
		internal void ab(string s) { mdp = s; }
		internal int ak() { return priorite; }
		internal void o(int i) { priorite = i; }
		internal string an() { return lecture; }
		internal new void q(string s) { lecture = s; }
		internal string bg() { return reponse; }
		internal void o(string s) { reponse = s; }
		internal string av() { return pour; }
		internal void aa(string s) { pour = s; }
		internal int bk() { return sensibilite; }
		internal new void l(int i) { sensibilite = i; }
		internal string a1() { return sujet; }
		internal new void p(string s) { sujet = s; }
		internal string aj() { return user; }
		internal void z(string s) { user = s; }
		internal new ipm80ep a() { return certificat; }
		internal void a(ipm80ep c) { certificat = c; }
		internal j2cs.ipm80j bd() { return destinataires; }
		// A command goes to the server: it needs the connection.
		internal void r(string commande) { cm(); }
		internal new void at() => throw Absent.E;
		internal new void n() => throw Absent.E;
		internal void ad(string dossier) => throw Absent.E;
		internal new string n(string dossier) => throw Absent.E;
		internal void ay() => throw Absent.E;
		public virtual void co() => throw Absent.E;
		internal new void b(j2cs.ipm80a flux) => throw Absent.E;
		internal void a(byte[] certificat) => throw Absent.E;
		internal void ac(string s) => throw Absent.E;
		internal void ak(string fichier) => throw Absent.E;
		internal new void p(int action) => throw Absent.E;
		internal string ds() => throw Absent.E;
	}

	// Engine of Ssmtp (SMTP with S/MIME).
	internal class SsmtpEngine : SmtpEngine {
		string chiffrement = "", signature = "", retour = "";
		bool certificatInclus, chaineIncluse, extensions;
		readonly j2cs.ipm80j entetes = new j2cs.ipm80j();
		internal SsmtpEngine(object composant, object reglages) : base(composant, reglages) {}
		internal new string g() { return chiffrement; }
		internal new void b(string s) { chiffrement = s; }
		internal bool f() { return chaineIncluse; }
		internal new void b(bool b) { chaineIncluse = b; }
		internal new bool b() { return certificatInclus; }
		internal void a(bool b) { certificatInclus = b; }
		internal string c() { return signature; }
		internal void a(string s) { signature = s; }
		internal bool ax() { return extensions; }
		internal void d(bool b) { extensions = b; }
		internal string bi() { return retour; }
		internal void af(string s) { retour = s; }
		internal j2cs.ipm80j be() { return entetes; }
		internal string al() { return ""; }
		internal new void e() => throw Absent.E;
		internal void d() => throw Absent.E;
		internal void h() => throw Absent.E;
		internal void w(string adresse) => throw Absent.E;
		internal void y(string adresse) => throw Absent.E;
		internal void aq() => throw Absent.E;
		internal void bh() => throw Absent.E;
		internal void a4() => throw Absent.E;
	}

	// Engine of Sfilemailer (SMTP with attachments and S/MIME).
	internal class SfilemailerEngine : SmtpEngine {
		string chiffrement = "", signature = "";
		bool chaineIncluse;
		readonly j2cs.ipm80j pieces = new j2cs.ipm80j();
		internal SfilemailerEngine(object composant, object reglages) : base(composant, reglages) {}
		internal j2cs.ipm80j h() { return pieces; }
		internal string f() { return chiffrement; }
		internal new void b(string s) { chiffrement = s; }
		internal new bool e() { return chaineIncluse; }
		internal void a(bool b) { chaineIncluse = b; }
		internal new string b() { return signature; }
		internal void a(string s) { signature = s; }
		internal void c(string fichier) => throw Absent.E;
		internal void d() => throw Absent.E;
		internal void c() => throw Absent.E;
		internal new void g() => throw Absent.E;
		internal new void j() => throw Absent.E;
	}

	// Engine of Spop (POP3 with S/MIME), under readable names.
	internal class Spop {
		internal Spop(object composant, ISpopHost hote) {}
		// A licence already granted to this machine: never.
		internal static bool IsLicensed() { return false; }
		internal int AuthMechanism { get; set; }
		internal bool IncludeHeaders { get; set; }
		internal string MailServer { get; set; } = "";
		internal int MaxLines { get; set; }
		internal int MessageNumber { get; set; }
		internal string Password { get; set; } = "";
		internal string SigningAlgorithm { get; set; } = "";
		internal int Timeout { get; set; }
		internal string User { get; set; } = "";
		internal string LocalHost { get; set; } = "";
		internal int MailPort { get; set; } = 110;
		internal ipm80ep Certificate { get; set; }
		internal ipm80ep SignerCert { get; set; }
		internal ipm80bg Firewall { get; set; } = new ipm80bg();
		internal object SyncRoot { get; set; }
		/// <summary>
		/// Reading this always gives false, and setting it to true throws error 301. The real Spop
		/// opens the POP3 connection when Connected is set to true. Setting false does nothing
		/// here.
		/// </summary>
		internal bool Connected {
			get { return false; }
			set { if (value) throw new IPWorksSMIMEException(301, "IP*Works! stand-in: no network connection."); }
		}
		/// <summary>
		/// Any command throws error 301 here, even an empty one, and nothing is sent. The real Spop
		/// sends the text to the server as a command.
		/// </summary>
		internal string Command { set { throw new IPWorksSMIMEException(301, "IP*Works! stand-in: no network connection."); } }
		/// <summary>
		/// This is always true in this stub. In the real Spop, Idle turns false while an operation
		/// is in progress.
		/// </summary>
		internal bool Idle { get; } = true;
		internal string LastReply { get; } = "";
		internal string MessageCc { get; } = "";
		internal int MessageCount { get; }
		internal string MessageDate { get; } = "";
		internal bool MessageEncrypted { get; }
		internal string MessageFrom { get; } = "";
		internal j2cs.ipm80j MessageHeaders { get; } = new j2cs.ipm80j();
		internal string MessageHeadersString { get; } = "";
		internal j2cs.ipm80j MessageRecipients { get; } = new j2cs.ipm80j();
		internal string MessageReplyTo { get; } = "";
		internal bool MessageSigned { get; }
		internal int MessageSize { get; }
		internal string MessageSubject { get; } = "";
		internal string MessageText { get; } = "";
		internal string MessageTo { get; } = "";
		internal string MessageUID { get; } = "";
		internal j2cs.ipm80j SignerCertChain { get; } = new j2cs.ipm80j();
		internal long TotalSize { get; }
		internal string Config(string config) => throw Absent.E;
		internal void Connect() => throw Absent.E;
		internal void Decrypt() => throw Absent.E;
		internal void DecryptAndVerifySignature() => throw Absent.E;
		internal void Delete() => throw Absent.E;
		internal void Disconnect() => throw Absent.E;
		internal void DoEvents() => throw Absent.E;
		internal void Interrupt() => throw Absent.E;
		internal void ListMessageSizes() => throw Absent.E;
		internal void ListMessageUIDs() => throw Absent.E;
		internal string LocalizeDate(string date) => throw Absent.E;
		internal void Reset() => throw Absent.E;
		internal void Retrieve() => throw Absent.E;
		internal void RetrieveHeaders() => throw Absent.E;
		internal void SetMessageStream(j2cs.ipm80a flux) => throw Absent.E;
		internal void VerifySignature() => throw Absent.E;
		internal void RaiseError(IPWorksSMIMEException e) {}
		internal void Dispose() {}
	}
}
