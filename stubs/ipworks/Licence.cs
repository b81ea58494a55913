// Stand-in for the IP*Works! S/MIME runtime (nsoftware, not in the first commit): the licence check.
// No licence key exists and none is made: no runtime key is derived, every key given is refused, so
// each component method ends in the component's exception about its licence. Written from the calls
// in 006_cs (the ExtraValues providers, the rtk_pass gates, ipm80ih).
using System;
using System.ComponentModel;
using System.Text;
using nsoftware.IPWorksSMIME;

namespace nsoftware.core {

	internal static class LicenseHelper {
		// Derivation of the runtime key from a development licence: there is none here.
		internal static string GetRuntimeLicense(int produit, Type type, ref int code) {
			code = 1;
			return null;
		}

		// Validation of the runtime key: every key (or none) is refused.
		internal static void CheckRuntimeLicense(int produit, Type type, string cle) {
			string msg = "IP*Works! S/MIME: no valid runtime licence for " + (type == null ? "this component" : type.Name)
				+ " (product " + produit + "): " + (string.IsNullOrEmpty(cle) ? "no runtime key was given." : "the runtime key is refused.");
			if (type == typeof(Smime)) throw new IPWorksSMIMESmimeException(msg);
			if (type == typeof(Simap)) throw new IPWorksSMIMESimapException(msg);
			if (type == typeof(Ssmtp)) throw new IPWorksSMIMESsmtpException(msg);
			if (type == typeof(nsoftware.IPWorksSMIME.Spop)) throw new IPWorksSMIMESpopException(msg);
			if (type == typeof(Sfilemailer)) throw new IPWorksSMIMESfilemailerException(msg);
			throw new LicenseException(type, null, msg);
		}
	}

	// The same check under its obfuscated name (Smime, Simap, Ssmtp, Sfilemailer, ExtraValues, ipm80ih).
	internal static class ipm80x {
		internal static string a(int produit, Type type, ref int code) { return LicenseHelper.GetRuntimeLicense(produit, type, ref code); }
		internal static void a(int produit, Type type, string cle) { LicenseHelper.CheckRuntimeLicense(produit, type, cle); }
		// Licence level and serial number shown by the About box: none.
		internal static string a(int produit, Type type, ref int niveau, ref string serie, bool b) { niveau = 0; return null; }
	}

	// Node id shown by the About box.
	internal static class ipm80cm {
		internal static string a() { return Environment.MachineName; }
	}

	// Licence contexts installed under ASP.NET (a plain runtime context).
	internal class ipm80hf : LicenseContext {}
	internal class SimLicenseContext : LicenseContext {}

	// The licence object returned by the ExtraValues providers; it grants nothing by itself.
	internal class ipm80e : License {
		readonly byte[] cle;
		internal ipm80e(byte[] cle) { this.cle = cle; }
		public override string LicenseKey { get { return cle == null ? "" : Encoding.Default.GetString(cle).TrimEnd('\0'); } }
		public override void Dispose() {}
	}
}
