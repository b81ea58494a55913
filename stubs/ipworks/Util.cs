// Stand-in for the IP*Works! S/MIME runtime (nsoftware, not in the first commit): the string and byte
// helpers (ipm80ca, ipm80f2, ipm80db, ipm80ff) and the records and tokenizers of the IMAP engine
// ImapEngine and the NNTP engine NntpEngine of nsoftware/. Only the members nsoftware/ calls; the protocol helpers
// are only reached after the licence check, which refuses every key.
using System;
using System.Text;

namespace nsoftware.core {

	internal static class ipm80ca {
		static readonly Encoding latin1 = Encoding.GetEncoding(28591);
		internal static string abz = "UTF-8";
		// Java substring(debut) / substring(debut, fin).
		internal static string a(string s, int debut) { return s.Substring(debut); }
		internal static string a(string s, int debut, int fin) { return s.Substring(debut, fin - debut); }
		internal static string a(byte[] o) { return latin1.GetString(o); }
		internal static byte[] e(string s) { return latin1.GetBytes(s); }
		internal static byte[] f(string s) { return latin1.GetBytes(s); }
		internal static byte[] h(byte[] o, int i, int n) { byte[] r = new byte[n]; Array.Copy(o, i, r, 0, n); return r; }
		internal static bool b(string a, string b) { return string.Equals(a, b, StringComparison.OrdinalIgnoreCase); }
		internal static string j(string s) { return s ?? ""; }
		internal static bool a(byte[] a, byte[] b) => throw Absent.E;
		internal static string[] a(string s, string sep, bool b) => throw Absent.E;
		internal static string a(string[] t, string sep) => throw Absent.E;
		internal static string a(int n, string s) => throw Absent.E;
		internal static byte[] a(long n) => throw Absent.E;
		internal static byte[] a(byte[] o, string type, int i, int n, string s) => throw Absent.E;
		internal static string b(byte[] o) => throw Absent.E;
		internal static byte[] b(byte[] o, string type) => throw Absent.E;
		internal static string b(int n) => throw Absent.E;
		internal static byte[] b(int codage, byte[] o) => throw Absent.E;
		internal static string b(int codage, string s) => throw Absent.E;
		internal static char b(j2cs.ipm80h h, int i) => throw Absent.E;
		internal static string[] c(string s, string sep) => throw Absent.E;
		internal static byte[] c(byte[] o, string type) => throw Absent.E;
		internal static string d(byte[] o, int i, int n) => throw Absent.E;
		internal static byte[] d(int n) => throw Absent.E;
		internal static string g(string s) => throw Absent.E;
		internal static string i(string s) => throw Absent.E;
	}

	// A header: name b(), value a().
	internal class ipm80ff {
		readonly string nom; string valeur;
		internal ipm80ff(string nom, string valeur) { this.nom = nom; this.valeur = valeur; }
		internal string b() { return nom; }
		internal string a() { return valeur; }
		internal void a(string v) { valeur = v; }
	}

	// Growing byte buffer.
	internal class ipm80f2 {
		internal string a() => throw Absent.E;
		internal string a(int i, int n) => throw Absent.E;
		internal ipm80f2 a(byte[] o) => throw Absent.E;
		internal int b() => throw Absent.E;
		internal void b(int i, int n) => throw Absent.E;
		internal void b(byte[] o, int i, int n) => throw Absent.E;
		internal void b(string s) => throw Absent.E;
		internal void b(byte[] o) => throw Absent.E;
		internal void c() => throw Absent.E;
		internal void c(byte[] o) => throw Absent.E;
		internal byte[] c(int i, int n) => throw Absent.E;
		internal string d() => throw Absent.E;
		internal int d(byte[] motif) => throw Absent.E;
		internal byte[] d(int i) => throw Absent.E;
		internal string e() => throw Absent.E;
		internal ipm80f2 e(byte[] o) => throw Absent.E;
		internal void e(byte o) => throw Absent.E;
		internal void e(int o) => throw Absent.E;
		internal byte[] f() => throw Absent.E;
		internal static int b(byte[] a, byte[] b) => throw Absent.E;
	}

	// Search in a byte array.
	internal class ipm80db {
		internal ipm80db(byte[] o) => throw Absent.E;
		internal int a(byte b) => throw Absent.E;
		internal byte[] a(int i, int n) => throw Absent.E;
	}

	#region IMAP

	// Tokenizer of IMAP responses.
	internal class ipm80gd {
		internal ipm80gd(string s) => throw Absent.E;
		internal ipm80gd(string s, bool b) => throw Absent.E;
		internal string a() => throw Absent.E;
		internal string a(bool b) => throw Absent.E;
		internal string b() => throw Absent.E;
		internal bool c() => throw Absent.E;
		internal static void a(string s, int i, j2cs.ipm80h h) => throw Absent.E;
		internal static string a(string s) => throw Absent.E;
	}
	// Header block parser ("Name: value" lines, folded lines joined).
	internal class ipm80h9 {
		readonly j2cs.ipm80j l = new j2cs.ipm80j();
		internal ipm80h9(string texte) { b(l, texte); }
		internal string a(int i) { return ((ipm80ff)l.b(i)).b(); }
		internal string b(int i) { return ((ipm80ff)l.b(i)).a(); }
		internal int c() { return l.c(); }
		internal static string b(string ligne) { int i = ligne.IndexOf(':'); return i < 0 ? ligne : ligne.Substring(0, i).Trim(); }
		internal static string a(string ligne) { int i = ligne.IndexOf(':'); return i < 0 ? "" : ligne.Substring(i + 1).Trim(); }
		internal static void b(j2cs.ipm80j entetes, string texte) {
			entetes.Clear();
			foreach (string ligne in (texte ?? "").Replace("\r\n", "\n").Split('\n')) {
				if (ligne.Trim().Length == 0) continue;
				if ((ligne[0] == ' ' || ligne[0] == '\t') && entetes.c() > 0) {
					ipm80ff derniere = (ipm80ff)entetes.a();
					derniere.a(derniere.a() + ligne);
				}
				else entetes.a(new ipm80ff(b(ligne), a(ligne)));
			}
		}
	}
	// Address, mailbox, message info and message part records.
	internal class ipm80bw {
		internal ipm80bw(string nom, string adresse, string s, int genre) => throw Absent.E;
		internal void a(int genre) => throw Absent.E;
		internal string b() => throw Absent.E;
	}
	internal class ipm80b9 { internal ipm80b9(string a, string b, string c, string d, string e, int f) => throw Absent.E; }
	internal class ipm80ej { internal ipm80ej(string a, int b, string c, string d, string e, string f, string g) => throw Absent.E; }
	internal class ipm80ip { internal ipm80ip(string a, string b, string c) => throw Absent.E; }
	internal static class ipm80g0 { internal static string a(string date) => throw Absent.E; }
	// SASL PLAIN and DIGEST-MD5.
	internal class ipm80d8 { internal void a(int n) => throw Absent.E; }
	internal class ipm80e5 : ipm80d8 { internal string aq(string user, string mdp, string id) => throw Absent.E; }
	internal class ipm80bs : ipm80d8 {
		internal string aq(string user, string mdp, string id) => throw Absent.E;
		internal void b(string defi) => throw Absent.E;
		internal void c(string s) => throw Absent.E;
	}

	#endregion

	#region NNTP

	internal interface INntpEvents {
		void a(string evenement, int statut, string description); void a(int sens); void b(int sens);
		void a(int sens, long n, int pourcent, byte[] texte, bool fin); void c(int code, string description);
		void a(string champ, string valeur); void a(string groupe, int premier, int dernier, bool poster);
		void a(int numero, string sujet, string de, string date, string id, string references, int taille, int lignes, string autres);
		void a(int numero, string ligne); void b(int sens, string message);
	}
	internal class ipm80as {
		internal ipm80as(string s, string sep) => throw Absent.E;
		internal string a() => throw Absent.E;
		internal string b() => throw Absent.E;
	}
	internal class ipm80s { internal ipm80s(string a, int b, int c, bool d) => throw Absent.E; }
	internal class ipm80io { internal ipm80io(int a, string b, string c, string d, string e, string f, int g, int h, string i) => throw Absent.E; }
	internal static class ipm80c9 { internal static ipm80f2 a(ipm80f2 f) => throw Absent.E; }

	#endregion
}
