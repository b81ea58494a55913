// Stand-in for the IP*Works! S/MIME runtime (nsoftware, not in the first commit): the root of the
// engines (ipm80cr), errors, configuration settings and the transport bases (ipm80fx, ipm80gb,
// ipm80gf) under the IMAP/NNTP engines of nsoftware/ and the SMTP engine SmtpEngine. Written from the calls
// in nsoftware/: what the constructors and properties use keeps its value for real; there is no socket,
// so what is only reached after the licence check throws NotSupportedException.
using System;
using System.Collections;
using System.Text;
using System.Threading;

namespace nsoftware.core {

	internal static class Absent {
		internal static NotSupportedException E => new NotSupportedException("IP*Works! stand-in: no protocol or crypto engine here.");
	}

	#region Errors

	internal class IPWorksSMIMEException : Exception {
		internal int Code;
		internal IPWorksSMIMEException(int code, string msg) : base(msg) { Code = code; }
		internal IPWorksSMIMEException(Exception e, int code, string msg) : base(msg, e) { Code = code; }
	}

	internal class ipm80go : IPWorksSMIMEException {
		internal ipm80go(int code, string msg) : base(code, msg) {}
		internal ipm80go(Exception e, int code, string msg) : base(e, code, msg) {}
		internal ipm80go(Exception e) : base(e, -1, e.Message) {}
		internal string a() { return Message; }
		internal int b() { return Code; }
		internal static string c(Exception e) { return e.Message; }
	}

	internal class ipm80cf : ipm80go {
		internal ipm80cf(int code, string msg) : base(code, msg) {}
	}

	#endregion

	// A "Name=Value" configuration setting given to Config(); "Name" alone asks for the value.
	internal class ipm80w {
		readonly string nom, valeur;
		internal ipm80w(string s) {
			int i = s.IndexOf('=');
			nom = (i < 0 ? s : s.Substring(0, i)).Trim();
			valeur = i < 0 ? null : s.Substring(i + 1).Trim();
		}
		internal bool a(string n) { return string.Equals(nom, n, StringComparison.OrdinalIgnoreCase); }
		internal bool a() { return valeur == null; }
		internal int b() { return int.Parse(valeur); }
		internal string c() { return valeur; }
		internal bool d() { return valeur == "1" || string.Equals(valeur, "true", StringComparison.OrdinalIgnoreCase); }
		internal string f() { return valeur; }
	}

	// Waiting while an event is marshalled through InvokeThrough.
	internal static class ipm80dq {
		internal static void a(object composant, int ms) { System.Windows.Forms.Application.DoEvents(); Thread.Sleep(ms); }
		internal static object a(IDictionary d, string cle) { return d[cle]; }
	}
	internal static class Pipe {
		internal static void StaticDoEvents(object composant, int ms) { ipm80dq.a(composant, ms); }
	}

	// Root of every engine: owner, SyncRoot, last error, text codec, Config().
	internal class ipm80cr {
		internal static readonly byte[] b = new byte[0], j = { 13 }, k = { 10 }, l = { 13, 10 }, m = { 13, 10, 13, 10 };
		internal static readonly string ny = "", oa = "\r\n";
		internal static bool q = true; // true: managed .NET path, no Windows CryptoAPI
		// A licence already granted to this machine: never.
		internal static bool a() { return false; }

		internal object x = new object();
		internal ipm80go u;
		internal Texte t = new Texte();
		object syncRoot;

		internal ipm80cr(object proprietaire) { syncRoot = proprietaire; }
		internal void d(ipm80go e) { u = e; }
		internal void e(object o) { syncRoot = o; }
		public object dt() { return syncRoot; }
		public string @as(string config) { return dt(new ipm80w(config)); }
		protected internal virtual string dt(ipm80w config) { throw new ipm80go(201, "Unknown configuration setting."); }
		public virtual void d1(int code, string description) {}
		internal void dw() { if (u != null) { ipm80go e = u; u = null; throw e; } }
		public virtual void Dispose() {}

		// Text of the messages and headers, in a charset.
		internal class Texte {
			Encoding enc = Encoding.GetEncoding(28591);
			internal string a(byte[] o) { return enc.GetString(o); }
			internal string a(byte[] o, int i, int n) { return enc.GetString(o, i, n); }
			internal byte[] b(string s) { return enc.GetBytes(s); }
			internal string e() { return enc.WebName; }
			internal void c(string charset) { enc = charset == null ? Encoding.GetEncoding(28591) : Encoding.GetEncoding(charset); }
			internal int c() => throw Absent.E;
			internal byte[] b() => throw Absent.E;
			internal void a() => throw Absent.E;
			internal void a(string contentType) => throw Absent.E;
			internal string a(string ligne, int max) => throw Absent.E;
			internal string a(string nom, string valeur, int max) => throw Absent.E;
			internal string d(string entete) => throw Absent.E;
		}
	}

	internal class ipm80fx : ipm80cr {
		internal new int e;
		internal ipm80fx(object proprietaire) : base(proprietaire) {}
	}

	// Firewall settings (the readable name is the one Spop uses).
	internal class Firewall {}
	internal class ipm80bg : Firewall {}

	// A connection: host, port, local host, timeout, firewall; no socket in this stand-in.
	internal class ipm80gb : ipm80fx {
		string hote = "", hoteLocal = "";
		int port, delai;
		ipm80bg parefeu = new ipm80bg();
		bool connecte;
		internal bool rj;
		internal int p; // default port
		internal ipm80gb(object proprietaire) : base(proprietaire) {}
		internal string ba() { return hote; }
		internal void an(string h) { hote = h ?? ""; }
		internal int ct() { return port; }
		internal void w(int p) { port = p; }
		internal string cr() { return hoteLocal; }
		internal void al(string h) { hoteLocal = h ?? ""; }
		internal int dm() { return delai; }
		internal void bb(int s) { delai = s; }
		internal ipm80bg da() { return parefeu; }
		internal void a(ipm80bg f) { parefeu = f ?? new ipm80bg(); }
		internal bool c0() { return connecte; }
		internal new void j(bool c) { if (c && !connecte) cm(); connecte = c; }
		internal void cm() { throw new ipm80go(301, "IP*Works! stand-in: no network connection."); }
		internal void a(bool b1, bool b2) { connecte = false; }
		internal void r(int n) {}
		internal int c3() => throw Absent.E;
		internal void dc() => throw Absent.E;
		internal void dg() => throw Absent.E;
		internal void bc() => throw Absent.E;
		// An error met during an action goes to the Error event.
		internal void g(ipm80go e) { d1(e.b(), e.a()); }
	}

	// A line-oriented mail protocol over the connection (IMAP, NNTP, SMTP).
	internal class ipm80gf : ipm80gb {
		internal new int l, m;
		internal int at;
		internal string rn = "", rp = "";
		internal new string g = "";
		internal j2cs.ipm80a i;
		internal ipm80f2 rm = new ipm80f2();
		internal Attente qs = new Attente();
		internal Compteur[] n = { new Compteur(), new Compteur() };
		internal ipm80gf(object proprietaire, object reglages) : base(proprietaire) {}
		internal int ce() { return l; }
		internal new void q(int mecanisme) { l = mecanisme; }
		internal string ci() { return rn; }
		internal void f(byte[] finDeLigne) {}
		public virtual void dh(object proprietaire) {}
		public virtual void ch(int etat) {}
		protected internal virtual string ci(byte[] o, int i, int n) => throw Absent.E;
		protected internal virtual int cj() => throw Absent.E;
		internal virtual void ck() => throw Absent.E;
		internal virtual void du() => throw Absent.E;
		public virtual void di(byte[] ligne, bool fin) => throw Absent.E;
		public virtual void dv(string donnees, int type, string texte, string extra) {}
		public virtual void d2(int sens, string texte) {}
		public virtual void dy(int sens) {}
		public virtual void dz(int sens, long n, byte[] o) {}
		public virtual void d0(int sens) {}
		public virtual void dw(int code, string texte) {}
		public virtual void dx(int code, string texte) {}
		internal string dv() => throw Absent.E;
		internal void d(string ligne, string fin) => throw Absent.E;
		internal void d(byte[] o) => throw Absent.E;
		internal void c(byte[] o) => throw Absent.E;
		internal void c(j2cs.ipm80a flux) => throw Absent.E;
		internal void aj(string ligne) => throw Absent.E;
		internal void dh() => throw Absent.E;
		internal new void p(bool donnees) => throw Absent.E;
		internal long cf() => throw Absent.E;
		internal new void b(byte[] o, int n) => throw Absent.E;
		internal new void b(string s, int i, int n, bool b) => throw Absent.E;
		internal void a(long n) => throw Absent.E;
		internal void a(byte[] o, byte[] fin) => throw Absent.E;
		internal void cd() => throw Absent.E;
		internal bool cl() => throw Absent.E;
		internal byte[] a(byte[] defi, string user, string mdp) => throw Absent.E;
		internal string a(string mecanisme, string user, string mdp, string hote, string defi) => throw Absent.E;
		// An action starts with no error and ends with nothing to release here.
		internal new void x() { u = null; }
		internal new void x(int n) => throw Absent.E;
		internal void dp() => throw Absent.E;
		internal void br() {}

		internal class Attente { internal void e(int n) {} }
		internal class Compteur { internal long wg; internal int a(long n) { return wg > 0 ? (int)(n * 100 / wg) : 0; } }
	}
}
