// Stand-in for the IP*Works! S/MIME runtime (nsoftware, not in the first commit): the public types of
// nsoftware.IPWorksSMIME that the components of nsoftware/ use (exceptions, certificate and firewall
// wrappers, lists, enums, event arguments, editors, licence providers). Only the members that
// nsoftware/ calls; written from those calls.
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Runtime.Serialization;
using nsoftware.core;

namespace nsoftware.IPWorksSMIME {

	#region Exceptions

	[Serializable]
	public class IPWorksSMIMEException : Exception {
		public int Code { get; }
		public IPWorksSMIMEException() {}
		public IPWorksSMIMEException(string msg) : base(msg) {}
		public IPWorksSMIMEException(string msg, Exception e) : base(msg, e) {}
		protected IPWorksSMIMEException(SerializationInfo info, StreamingContext context) : base(info, context) {}
		internal IPWorksSMIMEException(nsoftware.core.IPWorksSMIMEException e) : base(e.Message, e) { Code = e.Code; }
	}

	[Serializable]
	public class IPWorksSMIMESimapException : IPWorksSMIMEException {
		public IPWorksSMIMESimapException(string msg) : base(msg) {}
		internal IPWorksSMIMESimapException(ipm80go e) : base(e) {}
	}

	[Serializable]
	public class IPWorksSMIMESsmtpException : IPWorksSMIMEException {
		public IPWorksSMIMESsmtpException(string msg) : base(msg) {}
		internal IPWorksSMIMESsmtpException(ipm80go e) : base(e) {}
	}

	[Serializable]
	public class IPWorksSMIMESfilemailerException : IPWorksSMIMEException {
		public IPWorksSMIMESfilemailerException(string msg) : base(msg) {}
		internal IPWorksSMIMESfilemailerException(ipm80go e) : base(e) {}
	}

	[Serializable]
	public class IPWorksSMIMESpopException : IPWorksSMIMEException {
		public IPWorksSMIMESpopException(string msg) : base(msg) {}
		internal IPWorksSMIMESpopException(nsoftware.core.IPWorksSMIMEException e) : base(e) {}
	}

	#endregion

	#region Certificate, Firewall, lists

	/// <summary>
	/// Unlike the library's Certificate, which has public constructors and properties such as
	/// Subject, this stub only wraps an engine certificate for internal use and exposes no public
	/// member.
	/// </summary>
	public class Certificate {
		readonly ipm80ep c;
		internal Certificate(ipm80ep c) { this.c = c; }
		internal Certificate(nsoftware.core.Certificate c) { this.c = (ipm80ep)c; }
		internal ipm80ep Unwrap() { return c; }
	}

	public class Firewall {
		readonly ipm80bg f;
		internal Firewall(ipm80bg f) { this.f = f; }
		internal Firewall(nsoftware.core.Firewall f) { this.f = (ipm80bg)f; }
		internal ipm80bg Unwrap() { return f; }
	}

	// Views on an engine list (j2cs.ipm80j); the bool says whether the view is read-only.
	public class CertificateList { readonly core.j2cs.ipm80j l; internal CertificateList(core.j2cs.ipm80j l, bool lectureSeule) { this.l = l; } }
	public class HeaderList { readonly core.j2cs.ipm80j l; internal HeaderList(core.j2cs.ipm80j l, bool lectureSeule) { this.l = l; } }
	public class MessageRecipientList { readonly core.j2cs.ipm80j l; internal MessageRecipientList(core.j2cs.ipm80j l, bool lectureSeule) { this.l = l; } }
	public class FileAttachmentList { readonly core.j2cs.ipm80j l; internal FileAttachmentList(core.j2cs.ipm80j l, bool lectureSeule) { this.l = l; } }
	public class MailboxList { readonly core.j2cs.ipm80j l; internal MailboxList(core.j2cs.ipm80j l, bool lectureSeule) { this.l = l; } }
	public class MessageInfoList { readonly core.j2cs.ipm80j l; internal MessageInfoList(core.j2cs.ipm80j l, bool lectureSeule) { this.l = l; } }
	public class MessagePartList { readonly core.j2cs.ipm80j l; internal MessagePartList(core.j2cs.ipm80j l, bool lectureSeule) { this.l = l; } }

	#endregion

	#region Enums (the engines keep them as int)

	/// <summary>
	/// Each enum in this stub has a single member, while the library's enums offer further choices,
	/// such as other authentication mechanisms and other importance, priority and sensitivity
	/// values, so only the user-password or unspecified value can be named here.
	/// </summary>
	public enum SimapAuthMechanisms { amUserPassword }
	public enum SpopAuthMechanisms { amUserPassword }
	public enum SsmtpAuthMechanisms { amUserPassword }
	public enum SfilemailerAuthMechanisms { amUserPassword }
	public enum SsmtpImportances { miUnspecified }
	public enum SfilemailerImportances { miUnspecified }
	public enum SsmtpPriorities { epUnspecified }
	public enum SfilemailerPriorities { epUnspecified }
	public enum SsmtpSensitivities { esUnspecified }
	public enum SfilemailerSensitivities { esUnspecified }

	#endregion

	#region Designer editors and licence providers

	public class CertificateUITypeEditor : UITypeEditor {}

	public class AboutSpopTypeEditor : nsoftware.core.ipm80ih {
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value) { return a(24, context, provider, value); }
	}
	public class AboutSsmtpTypeEditor : nsoftware.core.ipm80ih {
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value) { return a(23, context, provider, value); }
	}
	public class AboutSfilemailerTypeEditor : nsoftware.core.ipm80ih {
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value) { return a(41, context, provider, value); }
	}

	// Like SmimeExtraValues: a key saved in the licence context goes to RuntimeLicense; the
	// licence object itself grants nothing (every method checks the runtime key).
	internal class SpopExtraValues : LicenseProvider {
		public override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions) {
			if (context == null) return null;
			string cle = context.UsageMode == LicenseUsageMode.Runtime ? context.GetSavedLicenseKey(type, null) : null;
			if (cle != null) ((Spop)instance).RuntimeLicense = cle;
			return new nsoftware.core.ipm80e(null);
		}
	}
	internal class SsmtpExtraValues : LicenseProvider {
		public override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions) {
			if (context == null) return null;
			string cle = context.UsageMode == LicenseUsageMode.Runtime ? context.GetSavedLicenseKey(type, null) : null;
			if (cle != null) ((Ssmtp)instance).RuntimeLicense = cle;
			return new nsoftware.core.ipm80e(null);
		}
	}
	internal class SfilemailerExtraValues : LicenseProvider {
		public override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions) {
			if (context == null) return null;
			string cle = context.UsageMode == LicenseUsageMode.Runtime ? context.GetSavedLicenseKey(type, null) : null;
			if (cle != null) ((Sfilemailer)instance).RuntimeLicense = cle;
			return new nsoftware.core.ipm80e(null);
		}
	}

	#endregion
}
