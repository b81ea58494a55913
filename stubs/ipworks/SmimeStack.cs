// Stand-in for the IP*Works! S/MIME runtime (nsoftware, not in the first commit): the S/MIME base of
// the present engine SmimeEngine (ipm80fe), the engine certificate (ipm80ep) and the ASN.1, PKCS#7,
// cipher and digest classes SmimeEngine calls. Written from the calls in nsoftware/: what Smime's
// constructor and properties use keeps its value for real; the S/MIME operations are only reached
// after the licence check, which refuses every key, so no cipher or ASN.1 codec is written here.
using System;
using System.Collections;
using System.Security.Cryptography;

namespace nsoftware.core {

	// The engine certificate (the readable name is the one Spop uses).
	internal class Certificate {}
	internal class ipm80ep : Certificate {
		internal ipm80ep() => throw Absent.E;
		internal ipm80ep(byte[] encode) => throw Absent.E;
		internal ipm80ep(string sujet) => throw Absent.E;
		internal ipm80ep(int typeMagasin, string magasin, string mdp, string sujet) => throw Absent.E;
		internal ipm80ep(int typeMagasin, byte[] magasin, string mdp, string sujet) => throw Absent.E;
		internal ipm80ep(int typeMagasin, byte[] magasin, string mdp, byte[] encode) => throw Absent.E;
		internal byte[] ao() => throw Absent.E;
		internal byte[] ai() => throw Absent.E;
		internal string am() => throw Absent.E;
		internal string j() => throw Absent.E;
		internal string w() => throw Absent.E;
		internal string @as() => throw Absent.E;
		internal bool ak() => throw Absent.E;
		internal byte[] m() => throw Absent.E;
		internal byte[] ax() => throw Absent.E;
		internal ipm80ep[] ah() => throw Absent.E;
		internal int aj() => throw Absent.E;
		internal int aq() => throw Absent.E;
		internal object c() => throw Absent.E;
		internal object al() => throw Absent.E;
		internal j2cs.ipm80j av() => throw Absent.E;
		internal IntPtr i() => throw Absent.E;
		internal void k() => throw Absent.E;
		internal ipm80dy y() => throw Absent.E;
	}

	// S/MIME base of SmimeEngine: settings, certificates, message, headers and streams.
	internal class ipm80fe : ipm80cr {
		// Settings and state read by SmimeEngine.
		internal new bool j, k, l, m;
		internal bool n, o;
		internal bool alp, alq, alr, als, alt, alu, alv;
		internal int aln, alo;
		internal string aly, alz, ama = "", amc, amd, r, s;
		internal byte[] ame = new byte[0], amf, amg;
		internal j2cs.ipm80a amh, ami;
		internal ipm80hi amj;
		internal ipm80j aml;
		internal ipm80ep amm, amn;
		internal Hashtable amo = new Hashtable();
		internal j2cs.ipm80j p = new j2cs.ipm80j();
		internal new j2cs.ipm80j q = new j2cs.ipm80j();
		readonly j2cs.ipm80j chaine = new j2cs.ipm80j();
		string chiffrement = "", signature = "", entetes = "", csp = "";
		bool chiffre, signe, inclureCertificat;

		internal ipm80fe(object proprietaire, object contexte) : base(proprietaire) {}

		internal ipm80ep an() { return amm; }
		internal new void b(ipm80ep c) { amm = c; }
		internal ipm80ep @as() { return amn; }
		internal void a(ipm80ep c) { amn = c; }
		internal j2cs.ipm80j ah() { return p; }
		internal j2cs.ipm80j ao() { return q; }
		internal j2cs.ipm80j aq() { return chaine; }
		internal bool am() { return alq; }
		internal void c(bool b) { alq = b; }
		internal string w() { return chiffrement; }
		internal void f(string s) { chiffrement = s; }
		internal bool ap() { return inclureCertificat; }
		internal void e(bool b) { inclureCertificat = b; }
		internal bool ak() { return alt; }
		internal void d(bool b) { alt = b; }
		internal new string x() { return ama; }
		internal void h(string s) { ama = s; }
		internal byte[] v() { return ame; }
		internal void h(byte[] o) { ame = o; }
		internal bool y() { return chiffre; }
		internal new string u() { return entetes; }
		internal void i(string s) { entetes = s; }
		internal bool ar() { return signe; }
		internal string al() { return signature; }
		internal void e(string s) { signature = s; }
		internal string ai() { return csp; }
		internal void d(string s) { csp = s; }
		internal new string t() { return entetes; }
		internal void aj() {}

		// The Windows CryptoAPI path (UseCryptoAPI) and the operations.
		public virtual void z() => throw Absent.E;
		public virtual void aa() => throw Absent.E;
		public virtual void ab() => throw Absent.E;
		public virtual void ac() => throw Absent.E;
		public virtual void ad() => throw Absent.E;
		public virtual void ae() => throw Absent.E;
		public new virtual void x(string entree, string sortie) => throw Absent.E;
		public virtual void y(string entree, string sortie) => throw Absent.E;
		protected internal virtual void af() => throw Absent.E;
		protected internal virtual void ag() => throw Absent.E;
		internal void h() => throw Absent.E;
	}

	// Running MD5 / SHA-1 digest of a signed message.
	internal class ipm80j {
		internal void a() => throw Absent.E;
		internal void d() => throw Absent.E;
		internal void c(byte[] o) => throw Absent.E;
		internal void d(byte[] o) => throw Absent.E;
	}

	#region ASN.1 and PKCS#7

	// The ASN.1 records are reached through fields that the decompiled callers also invoke as methods
	// (obfuscated IL lets a field and a method share a name) and that SmimeEngine and CertMgrEngine (two builds)
	// give different types: their fields are dynamic.
	internal class ipm80d3 { internal dynamic a, b, mr; internal byte[] c() => throw Absent.E; internal void d6(ipm80hg p) => throw Absent.E; }
	internal class ipm80hx { internal dynamic a, b, c; }
	internal class ipm80dl { internal dynamic a, b, c, d; }
	internal class ipm80ei { internal j2cs.ipm80j agm; }
	internal class ipm80d7 { internal dynamic a, b; }
	internal class ipm80f5 { internal dynamic a, b, c; }
	internal class ipm80hq { internal dynamic a, b; internal byte[] c() => throw Absent.E; }
	internal class ipm80ad { internal byte[] mp; internal byte[] c() => throw Absent.E; internal void a(bool b) => throw Absent.E; }
	internal class ipm80ex : ipm80ad {}
	internal class ipm80df : ipm80ad { internal ipm80df(byte[] o) { mp = o; } }
	// RC2 parameters (effective key bits, IV in b.a).
	internal class ipm80g : ipm80ad {
		internal dynamic b;
		internal void a(byte[] o) => throw Absent.E;
		internal int a() => throw Absent.E;
		internal void a(int bits) => throw Absent.E;
	}
	// Result of a signature check: digest, digest OID, signer certificate.
	internal class ipm80at { internal byte[] a, c; internal string b; }
	// Big integer.
	internal class ipm80am {
		internal ipm80am(string s, int base_) => throw Absent.E;
		internal ipm80am(int signe, byte[] o) => throw Absent.E;
		internal string k(int base_) => throw Absent.E;
		internal string l() => throw Absent.E;
	}
	// Object identifiers.
	internal static class ipm80h5 {
		internal const string c = "1.2.840.113549.1.1.1", f = "1.2.840.113549.1.1.5", g = "1.2.840.113549.1.7.1",
			h = "1.2.840.113549.1.7.3", ad = "1.2.840.113549.2.5", aj = "1.3.14.3.2.26", ae = "1.2.840.113549.3.2",
			af = "1.2.840.113549.3.4", ag = "1.2.840.113549.3.7", ai = "1.3.14.3.2.7", al = "2.16.840.1.101.3.4.1",
			am = "2.16.840.1.101.3.4.1.2", an = "2.16.840.1.101.3.4.1.22", ao = "2.16.840.1.101.3.4.1.42";
	}
	// BER stream parser and writer.
	internal class ipm80hg { internal ipm80hg(j2cs.ipm80a entree, j2cs.ipm80a sortie) => throw Absent.E; internal object b() => throw Absent.E; }
	internal class ipm80hy : j2cs.ipm80a { internal ipm80hy(j2cs.ipm80a f, object p) : base(null) => throw Absent.E; }
	internal class ipm80bb : j2cs.ipm80a { internal ipm80bb(int tag, j2cs.ipm80a f, object info, bool b) : base(null) => throw Absent.E; }

	#endregion

	#region Ciphers, signatures, digests, random

	internal class ipm80b6 : j2cs.ipm80a { internal ipm80b6(j2cs.ipm80a f, byte[] cle, byte[] iv) : base(null) => throw Absent.E; }
	internal class ipm80d0 : j2cs.ipm80a { internal ipm80d0(j2cs.ipm80a f, byte[] cle, byte[] iv, int bits) : base(null) => throw Absent.E; }
	internal class ipm80es : j2cs.ipm80a { internal ipm80es(j2cs.ipm80a f, byte[] cle, byte[] iv) : base(null) => throw Absent.E; }
	internal class ipm80a4 : j2cs.ipm80a { internal ipm80a4(j2cs.ipm80a f, byte[] cle) : base(null) => throw Absent.E; }
	internal class ipm80fk : j2cs.ipm80a { internal ipm80fk(j2cs.ipm80a f, byte[] cle, byte[] iv) : base(null) => throw Absent.E; }
	internal class ipm80dp : j2cs.ipm80a { internal ipm80dp(j2cs.ipm80a f, byte[] cle, byte[] iv, byte[] prefixe) : base(null) => throw Absent.E; }
	internal class ipm80gs : j2cs.ipm80a { internal ipm80gs(j2cs.ipm80a f, byte[] cle, byte[] iv, int bits, byte[] prefixe) : base(null) => throw Absent.E; }
	internal class ipm80fa : j2cs.ipm80a { internal ipm80fa(j2cs.ipm80a f, byte[] cle, byte[] iv, byte[] prefixe) : base(null) => throw Absent.E; }
	internal class ipm80e6 : j2cs.ipm80a { internal ipm80e6(j2cs.ipm80a f, byte[] cle, byte[] prefixe) : base(null) => throw Absent.E; }
	internal class ipm80ho : j2cs.ipm80a { internal ipm80ho(j2cs.ipm80a f, byte[] cle, byte[] iv, byte[] prefixe) : base(null) => throw Absent.E; }
	// Base64 decoding input and encoding output.
	internal class ipm80iq : j2cs.ipm80a { internal ipm80iq(j2cs.ipm80a f) : base(null) => throw Absent.E; }
	internal class ipm80b4 : j2cs.ipm80a {
		internal ipm80b4(j2cs.ipm80a f) : base(null) => throw Absent.E;
		internal ipm80b4(j2cs.ipm80a f, bool b) : base(null) => throw Absent.E;
	}
	// multipart/signed writer.
	internal class ipm80au : j2cs.ipm80a {
		internal ipm80au(j2cs.ipm80a f, byte[] limite, byte[] entetes, bool md5, bool sha1, ipm80j empreinte, bool b, bool als,
			byte[] cle, byte[] module, byte[] certificat, string hachage, bool alp, bool horodatage, ipm80ep[] chaine, SmimeEngine moteur) : base(null) => throw Absent.E;
	}
	// SignedData writer and reader, serial number comparison.
	internal static class ipm80ib {
		internal static void a(byte[] prefixe, j2cs.ipm80a entree, j2cs.ipm80a sortie, byte[] cle, byte[] module, byte[] certificat,
			string hachage, bool alp, bool horodatage, ipm80ep[] chaine) => throw Absent.E;
		internal static string a(j2cs.ipm80a entree, j2cs.ipm80a sortie, ipm80at resultat, string limite, ipm80cr.Texte codec,
			string r, bool b, SmimeEngine moteur) => throw Absent.E;
		internal static bool a(string serie1, string serie2) => throw Absent.E;
	}
	// RSA PKCS#1 v1.5 (public key encryption, private key decryption).
	internal static class ipm80aw {
		internal static byte[] a(byte[] o, string module, string exposant, bool b) => throw Absent.E;
		internal static byte[] a(byte[] o, byte[] module, byte[] cle) => throw Absent.E;
	}
	internal static class ipm80e3 { internal static byte[] a(HashAlgorithm h) => throw Absent.E; }
	internal class ipm80ev { internal void a(byte[] o) => throw Absent.E; }
	internal class ipm80im {
		internal ipm80im(object a, object b) => throw Absent.E;
		internal void a(byte[] graine) => throw Absent.E;
		internal void e(int n) => throw Absent.E;
		internal void f(int n) => throw Absent.E;
		internal byte[] m() => throw Absent.E;
	}

	#endregion
}
