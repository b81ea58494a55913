// Stand-in for the IP*Works! S/MIME runtime (nsoftware, not in the first commit): the MIME encoder
// (ipm80hi, ipm80g5) under SmimeEngine and the HTML mailer HtmlMailerEngine of nsoftware/, the HTML parser (ipm80ab)
// and the records and event interfaces of HtmlMailerEngine. Only the members nsoftware/ calls; all of it is only
// reached after the licence check, which refuses every key (and HtmlMailerEngine is created nowhere).
using System;

namespace nsoftware.core {

	// MIME message: its parts u(), per-part setters, encoding.
	internal class ipm80hi {
		internal ipm80hi(object a, object verrou) => throw Absent.E;
		internal string @as(string config) => throw Absent.E;
		internal j2cs.ipm80j u() => throw Absent.E;
		internal ipm80g5 d(int partie) => throw Absent.E;
		internal void f(string s) => throw Absent.E;
		internal void g(int n) => throw Absent.E;
		internal void a(int partie, byte[] o) => throw Absent.E;
		internal void a(int partie, int codage) => throw Absent.E;
		internal void a(int partie, string s) => throw Absent.E;
		internal void b(int partie, string s) => throw Absent.E;
		internal void b(string type) => throw Absent.E;
		internal void c(j2cs.ipm80a sortie) => throw Absent.E;
		internal void c(int partie, string s) => throw Absent.E;
		internal void d(int partie, string s) => throw Absent.E;
		internal void e(int partie, string s) => throw Absent.E;
		internal void f(int partie, string s) => throw Absent.E;
		internal void ch(string charset) => throw Absent.E;
		internal void j() => throw Absent.E;
		internal string l() => throw Absent.E;
		internal byte[] t() => throw Absent.E;
	}
	// A MIME part.
	internal class ipm80g5 {
		internal void a(int codage) => throw Absent.E;
		internal void b(string parametres) => throw Absent.E;
		internal void c(string type) => throw Absent.E;
		internal void j(string entetes) => throw Absent.E;
		internal string v() => throw Absent.E;
	}

	// HTML parser calling back ipm80cg.
	internal interface ipm80cg {
		void cp(byte[] o); void cq(string nom, string texte); void cr(string texte); void cs(string texte);
		void ct(string entite, string[] resultat); void cu(string uri, string prefixe, string element, bool vide);
		void cv(string uri, string prefixe, string element, bool vide); void cw(string texte); void cx(string texte);
		void cy(string condition, string contenu); void cz(string texte);
	}
	internal class ipm80ab {
		internal j2cs.ipm80j v;
		internal ipm80ab(object a, object b) => throw Absent.E;
		internal string @as(string config) => throw Absent.E;
		internal string dt(ipm80w config) => throw Absent.E;
		internal void a(char[] c, int i, int n) => throw Absent.E;
		internal void ar(string charset) => throw Absent.E;
		internal void d(bool b) => throw Absent.E;
		internal void m() => throw Absent.E;
	}
	internal class ipm80g6 { internal string a() => throw Absent.E; internal string b() => throw Absent.E; }
	// Attachment and related part (image) records.
	internal class ipm80bx { internal void a(string fichier) => throw Absent.E; }
	internal class ipm80c4 {
		internal ipm80c4() {}
		internal ipm80c4(string fichier, string id, string type) => throw Absent.E;
		internal string a() => throw Absent.E;
		internal string c() => throw Absent.E;
		internal void c(string id) => throw Absent.E;
		internal string d() => throw Absent.E;
	}
	internal interface IHtmlMailerEvents {
		void a(string evenement, int statut, string description); void b(int sens, string message); void a(int sens);
		void a(int sens, long n, int pourcent); void b(int sens); void a(int code, string description);
	}
}
