// Stand-in for the IP*Works! S/MIME runtime (nsoftware, not in the first commit): the Java-port
// runtime nsoftware.core.j2cs that nsoftware/ uses (byte streams, file and memory streams, Vector,
// StringBuffer, StringTokenizer, File, arraycopy), on the .NET classes. Only the members nsoftware/ calls.
using System;
using System.Collections;
using System.IO;
using System.Text;

namespace nsoftware.core.j2cs {

	// A byte stream (java.io streams) over a System.IO.Stream.
	internal class ipm80a {
		protected Stream s;
		internal ipm80a(Stream s) { this.s = s; }
		internal static ipm80a a(Stream s) { return s == null ? null : new ipm80a(s); }
		internal static Stream a(ipm80a f) { return f.s; }
		internal void c8(byte[] o) { s.Write(o, 0, o.Length); }
		internal void c9(byte[] o, int i, int n) { s.Write(o, i, n); }
		internal int d3(byte[] o, int i, int n) { int lu = s.Read(o, i, n); return lu == 0 && n > 0 ? -1 : lu; }
		internal int ds(byte[] o) { return d3(o, 0, o.Length); }
		internal int d4() { return s.ReadByte(); }
		internal void dq() { s.Close(); }
	}
	internal static class StreamWrapper {
		internal static ipm80a WrapStream(Stream s) { return ipm80a.a(s); }
	}
	internal class ipm80d : ipm80a { internal ipm80d(string fichier) : base(File.OpenRead(fichier)) {} }
	internal class ipm80o : ipm80a {
		internal ipm80o(string fichier) : base(File.Create(fichier)) {}
		internal ipm80o(ipm80i fichier) : this(fichier.e()) {}
	}
	internal class ipm80e : ipm80a {
		internal ipm80e() : base(new MemoryStream()) {}
		internal byte[] a() { return ((MemoryStream)s).ToArray(); }
	}
	internal class ipm80f : ipm80a { internal ipm80f(byte[] o) : base(new MemoryStream(o ?? new byte[0])) {} }

	// java.util.Vector.
	internal class ipm80j : ArrayList {
		internal void a(object o) { Add(o); }
		internal void a(object o, int i) { Insert(i, o); }
		internal object a() { return this[Count - 1]; }
		internal object b(int i) { return this[i]; }
		internal object d(int i) { return this[i]; }
		internal int c() { return Count; }
		internal void c(int i) { RemoveAt(i); }
	}

	// java.lang.StringBuffer.
	internal class ipm80h {
		readonly StringBuilder sb;
		internal ipm80h() { sb = new StringBuilder(); }
		internal ipm80h(string s) { sb = new StringBuilder(s); }
		internal ipm80h a(string s) { sb.Append(s); return this; }
		internal ipm80h a(char c) { sb.Append(c); return this; }
		internal ipm80h a(object o) { sb.Append(o); return this; }
		internal ipm80h a(char[] c, int i, int n) { sb.Append(c, i, n); return this; }
		internal int a() { return sb.Length; }
		internal void b(int n) { sb.Length = n; }
		internal string b() { return sb.ToString(); }
	}

	// java.util.StringTokenizer.
	internal class ipm80l {
		readonly string[] jetons; int i;
		/// <summary>
		/// Splits on space, tab, carriage return and line feed only, while the default delimiters
		/// of java.util.StringTokenizer also include form feed.
		/// </summary>
		internal ipm80l(string s) { jetons = s.Split(new[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries); }
		internal string b() { return jetons[i++]; }
	}

	// System.arraycopy.
	internal static class ipm80m {
		internal static void a(byte[] src, int i, byte[] dst, int j, int n) { Array.Copy(src, i, dst, j, n); }
	}

	// java.io.File (used by the HTML mailer HtmlMailerEngine).
	internal class ipm80i {
		readonly string chemin;
		internal ipm80i(string chemin) { this.chemin = chemin; }
		internal ipm80i(string dossier, string nom) { chemin = Path.Combine(dossier, nom); }
		internal static string a() { return Path.DirectorySeparatorChar.ToString(); }
		internal static ipm80i a(string chemin) { return new ipm80i(chemin); }
		internal string c() { return chemin; }
		/// <summary>
		/// Always returns true, unlike java.io.File.delete, which returns false when nothing was
		/// deleted; File.Delete also raises no error when the file does not exist.
		/// </summary>
		internal bool d() { File.Delete(chemin); return true; }
		internal string e() { return Path.GetFullPath(chemin); }
		internal bool f() { return File.Exists(chemin); }
	}
}
