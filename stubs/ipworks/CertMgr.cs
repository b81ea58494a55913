// Stand-in for the IP*Works! S/MIME runtime (nsoftware, not in the first commit): what the certificate
// manager engine CertMgrEngine of nsoftware/ calls: its base ipm80fr, certificate stores, keys, and the Windows
// CryptoAPI wrappers (nsoftware.Sys.Internal.Public, where CertMgrEngine's own names for them live). Only
// the members CertMgrEngine calls; CertMgrEngine is created nowhere, so nothing here is ever run.
using System;
using System.Security.Cryptography;

namespace nsoftware.Sys.Internal.Public {
	using nsoftware.core;

	// Trust flags of a chain element.
	internal struct ipm80a { internal int a, b; }
	// A CryptoAPI blob (CRYPT_DATA_BLOB / encoded name).
	internal class ipm80e {}
	// A CryptoAPI error.
	internal class ipm80i : Exception {}
	// Text of the last Windows error.
	internal static class ipm80d { internal static string b() => throw Absent.E; }
	// Time conversions (kernel32).
	internal static class ipm80n {
		internal static void a(ref ipm80v temps) => throw Absent.E;
		internal static void a(ref ipm80v temps, ref ipm80b fichier) => throw Absent.E;
	}
	// crypt32 / advapi32 calls.
	internal static class ipm80j {
		internal delegate bool f(IntPtr nom, uint drapeaux, IntPtr info, IntPtr reserve, IntPtr arg);
		internal static void a(IntPtr contexte) => throw Absent.E;
		internal static bool a(IntPtr magasin, IntPtr contexte, int n) => throw Absent.E;
		internal static void a(IntPtr magasin, int n) => throw Absent.E;
		internal static void a(IntPtr contexte, int n, IntPtr p, ref int taille) => throw Absent.E;
		internal static bool a(IntPtr contexte, int n, ref IntPtr fournisseur, ref int cle, ref bool liberer) => throw Absent.E;
		internal static bool a(int n, IntPtr p, IntPtr q, f rappel) => throw Absent.E;
		internal static IntPtr a(int n, int m, IntPtr p, int o, string s) => throw Absent.E;
		internal static bool a(int n, int m, byte[] o, int l, int d, byte[] r, ref int taille) => throw Absent.E;
		internal static string a(uint n, byte[] o, int i) => throw Absent.E;
		internal static bool aod(ref IntPtr fournisseur, string conteneur, string csp, uint type, uint drapeaux) => throw Absent.E;
		internal static void aoe(IntPtr fournisseur, uint drapeaux) => throw Absent.E;
		internal static bool aof(IntPtr fournisseur, int type, uint drapeaux, ref IntPtr cle) => throw Absent.E;
		internal static void aog(IntPtr cle) => throw Absent.E;
		internal static bool aoh(IntPtr fournisseur, uint p, byte[] o, ref int taille, uint drapeaux) => throw Absent.E;
		internal static bool aoi(IntPtr cle, uint p, byte[] o, ref int taille, uint drapeaux) => throw Absent.E;
		internal static bool aoj(IntPtr fournisseur, int type, ref IntPtr cle) => throw Absent.E;
		internal static void b(IntPtr chaine) => throw Absent.E;
	}

	// CERT_INFO, FILETIME, SYSTEMTIME, CERT_REQUEST_INFO.
	internal class ipm80ac {
		internal uint a, k;
		internal Serie b = new Serie();
		internal ipm80e c, d, g, h;
		internal ipm80b e, f;
		internal class Serie { internal int a; internal IntPtr b; }
	}
	internal class ipm80b {}
	internal class ipm80v { internal short a, b, d; }
	internal class ipm80t { internal int a, d; internal ipm80e b, c; }

	// crypt32 helpers.
	internal static class ipm80ae {
		internal static void a(byte[] oid, ref ipm80ac info) => throw Absent.E;
		internal static void a(int taille, IntPtr fournisseur, int cle, ref ipm80e cleePublique) => throw Absent.E;
		internal static void a(IntPtr fournisseur, int cle, ipm80ac info, ipm80e nom, byte[] o, ref int taille) => throw Absent.E;
		internal static void a(IntPtr fournisseur, int cle, byte[] oid, ipm80t demande, byte[] o, ref int taille) => throw Absent.E;
		internal static void a(string conteneur, string csp, uint drapeaux, int cle, uint type, IntPtr contexte) => throw Absent.E;
		internal static IntPtr a(IntPtr contexte) => throw Absent.E;
		internal static ipm80t a(byte[] o) => throw Absent.E;
		internal static byte[] a(int taille, IntPtr magasin, ipm80e nom, string mdp, uint drapeaux) => throw Absent.E;
		internal static ipm80a b(IntPtr chaine) => throw Absent.E;
		internal static IntPtr c(IntPtr p) => throw Absent.E;
		internal static IntPtr d(IntPtr p) => throw Absent.E;
		internal static int e(IntPtr p) => throw Absent.E;
		internal static IntPtr f(IntPtr p) => throw Absent.E;
		internal static IntPtr g(IntPtr p) => throw Absent.E;
		internal static int h(IntPtr p) => throw Absent.E;
		internal static IntPtr i(IntPtr p) => throw Absent.E;
		internal static IntPtr j(IntPtr p) => throw Absent.E;
		internal static ipm80e k(IntPtr p) => throw Absent.E;
		internal static ipm80e l(IntPtr p) => throw Absent.E;
	}
	// CERT_CONTEXT properties.
	internal static class ipm80y {
		internal static string a(string algo) => throw Absent.E;
		internal static string c(IntPtr p) => throw Absent.E;
		internal static string d(IntPtr p) => throw Absent.E;
		internal static string i(IntPtr p) => throw Absent.E;
		internal static byte[] o(IntPtr p) => throw Absent.E;
	}
	// X.500 name encoder.
	internal class ipm80z {
		internal ipm80z() => throw Absent.E;
		internal ipm80e a() => throw Absent.E;
		internal void a(string nom) => throw Absent.E;
	}
	// CSP and key container.
	internal class ipm80f0 {
		internal ipm80f0() => throw Absent.E;
		internal bool a(int cle) => throw Absent.E;
		internal void a(int cle, uint bits) => throw Absent.E;
		internal void a(string csp, string conteneur) => throw Absent.E;
		internal void a(string csp, string conteneur, uint drapeaux) => throw Absent.E;
		internal void b(int cle) => throw Absent.E;
		internal IntPtr c() => throw Absent.E;
		internal IntPtr e() => throw Absent.E;
	}
}

namespace nsoftware.core {

	// Base of the certificate manager.
	internal class ipm80fr : ipm80cr {
		internal ipm80fr(object proprietaire) : base(proprietaire) {}
		internal static bool a(string sujet, string motif) => throw Absent.E;
		internal static object a(DateTime t) => throw Absent.E;
		internal static byte[] a(string sujet, int serie, string mdp, int jours, ipm80ep emetteur, ipm80dy cle, j2cs.ipm80j info) => throw Absent.E;
		internal new static object b(ipm80ep c) => throw Absent.E;
		internal static object d(string nom) => throw Absent.E;
	}
	internal interface ICertMgrEvents {
		void c(byte[] o, string sujet, string emetteur, string serie, int statut, int info);
		void d(byte[] o, string sujet, string emetteur, string serie, bool clePrivee);
		void e(int code, string message); void f(string conteneur, int type, string algo, int bits); void g(string nom);
	}
	internal class ipm80dy {}
	internal class ipm80f : Exception {}

	// Certificate stores: system, CryptoAPI, PFX, others.
	internal class ipm80is {
		internal ipm80is() => throw Absent.E;
		internal void bg(int type, byte[] nom, string mdp) => throw Absent.E;
		internal ipm80ep[] aw() => throw Absent.E;
	}
	internal class ipm80ga : ipm80is {
		internal IntPtr a(string sujet, byte[] encode) => throw Absent.E;
		internal void a(IntPtr contexte, int n) => throw Absent.E;
		internal void a(byte[] encode, int n, ref IntPtr contexte) => throw Absent.E;
		internal IntPtr a(int n, int m, IntPtr p) => throw Absent.E;
		internal object b() => throw Absent.E;
		internal int d() => throw Absent.E;
	}
	internal class ipm80gj : ipm80is {}
	internal class ipm80ce : ipm80is {}

	// Keys: SSH blob writer, RSA and DSA keys, RSA signer.
	internal class ipm80f6 {
		internal void a(string s) => throw Absent.E;
		internal void b(string s) => throw Absent.E;
		internal dynamic k() => throw Absent.E;
	}
	internal class ipm80hl { internal ipm80am b() => throw Absent.E; internal ipm80am ap() => throw Absent.E; }
	internal class ipm80an { internal ipm80am b3() => throw Absent.E; internal dynamic dm() => throw Absent.E; }
	internal class ipm80bu {
		internal void ImportParameters(RSAParameters p) => throw Absent.E;
		internal byte[] a(byte[] o, HashAlgorithm h) => throw Absent.E;
	}
	// PKCS#10 request and version (ASN.1 records, see ipm80f5).
	internal class ipm80aq { internal dynamic a, b, c; }
	internal class ipm80ap { internal int a; }
}
