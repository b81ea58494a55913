/*
 * Wraps a core POP mail client object in a Windows Forms designer component. The constructor
 * creates the core object with default settings, then validates a license by one of three paths.
 * Properties forward to the core object, wrap certificate, firewall and list values in public
 * types, and turn core exceptions into IPWorksSMIMESpopException. The core object calls back
 * through the explicit ISpopEvents methods, which raise the public events, through the
 * InvokeThrough control when that is needed. Every public method runs a one-time runtime license
 * check before delegating, and Dispose releases the license and then the core object.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Security.Permissions;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using nsoftware.IPWorksSMIME;

namespace nsoftware.IPWorksSMIME {
	/// <summary>
	/// DefaultEvent makes OnTransfer the event a designer offers first, and LicenseProvider makes
	/// LicenseManager.Validate ask SpopExtraValues for the license of this type.
	/// </summary>
	[DefaultEvent("OnTransfer")]
	[LicenseProvider(typeof(nsoftware.IPWorksSMIME.SpopExtraValues))]
	public class Spop : System.ComponentModel.Component, nsoftware.core.ISpopHost
	{
		/// <summary>
		/// Key passed to LockContext and UnlockContext; because it is static, every instance locks
		/// and unlocks with the same object.
		/// </summary>
		static private readonly object licenseManagerLock = new object();
		/// <summary>
		/// Core object that every property, method and event callback goes through; created in the
		/// constructor and disposed in MyDispose.
		/// </summary>
		internal nsoftware.core.Spop obj;
		/// <summary>
		/// Runtime license key, filled lazily by the RuntimeLicense getter or set by its setter,
		/// and handed to CheckRuntimeLicense on the first method call.
		/// </summary>
		private string rtk;
		/// <summary>
		/// License granted by LicenseManager.Validate on the non-web path; it stays null on the
		/// other two paths and is released in MyDispose.
		/// </summary>
		private System.ComponentModel.License lob;

		/// <summary>
		/// The System.Web reference sits in its own method, so a failure to load that assembly
		/// surfaces when this method is compiled at its call inside GetHttpContext's try block, not
		/// while the caller is compiled.
		/// </summary>
		private static object GetHttpContextT() { return System.Web.HttpContext.Current; }

		/// <summary>
		/// Returns the current HttpContext, or null outside a web request or when the lookup
		/// throws; the result only chooses the license path in the constructor.
		/// </summary>
		private static object GetHttpContext() {
			try { return GetHttpContextT(); }
			catch { return null; }
		}

		/// <summary>
		/// Chains to the container constructor with null, so the component is not added to any
		/// container.
		/// </summary>
		public Spop() : this(null) {
		}

		/// <summary>
		/// Becomes true once licensing is settled, either in the constructor when the core reports
		/// a license or after the first successful CheckRuntimeLicense; if that check throws, the
		/// flag stays false and the next method call checks again.
		/// </summary>
		private bool rtk_pass = false;
		/// <summary>
		/// Adds the component to the container before anything can fail, then builds and configures
		/// the core object, passing this component for both constructor arguments so callbacks come
		/// back to the ISpopEvents methods below.
		/// </summary>
		public Spop(System.ComponentModel.IContainer container) {
			if (container != null) container.Add(this);
			try {
				obj = new nsoftware.core.Spop(this, this);
				// MessageNumber 1, Timeout 60 and SigningAlgorithm SHA1 set here agree with the
				// DefaultValue attributes of the wrapper properties, and the designer skips
				// serializing a property whose value equals its DefaultValue.
				obj.AuthMechanism = 0;
				obj.IncludeHeaders = false;
				obj.MailServer = "";
				obj.MaxLines = 0;
				obj.MessageNumber = 1;
				obj.Password = "";
				obj.SigningAlgorithm = "SHA1";
				obj.Timeout = 60;
				obj.User = "";
			}
			catch (nsoftware.core.IPWorksSMIMEException ) {}
			// Three license paths: a licensed core needs no further check; inside a web request at
			// runtime, validation runs under a temporary license context and its result is
			// ignored; otherwise LicenseManager.Validate either returns a license kept in lob or
			// throws LicenseException, which ends construction.
			if (nsoftware.core.Spop.IsLicensed()) {
				rtk_pass = true;
			} else if (GetHttpContext() != null && System.ComponentModel.LicenseManager.CurrentContext.UsageMode == System.ComponentModel.LicenseUsageMode.Runtime) {
				// Holds the process-wide context that the finally block restores.
				System.ComponentModel.LicenseContext licenseContext;
				
				// LicenseManager.CurrentContext is shared by the whole process, so locking on its
				// type keeps two constructors from swapping it at the same time.
				lock (typeof(System.ComponentModel.LicenseManager)) {
					licenseContext = System.ComponentModel.LicenseManager.CurrentContext;
					try {
						// Installs the replacement context and then locks it, so other code cannot
						// replace CurrentContext while Validate runs.
						System.ComponentModel.LicenseManager.CurrentContext = new nsoftware.core.SimLicenseContext();
						System.ComponentModel.LicenseManager.LockContext(licenseManagerLock);
						// Any exception is swallowed, so this path never fails construction; lob
						// stays null and rtk_pass stays false, which moves the real check to the
						// first method call.
						System.ComponentModel.LicenseManager.Validate(typeof(Spop), this);
					} catch (Exception) {
						
					} finally {
						// Unlocking must come first, because LicenseManager refuses to change
						// CurrentContext while it is locked, and the saved context would not be
						// restored.
						System.ComponentModel.LicenseManager.UnlockContext(licenseManagerLock);
						System.ComponentModel.LicenseManager.CurrentContext = licenseContext;
					}
				}
			}
			else lob = System.ComponentModel.LicenseManager.Validate(typeof(Spop), this);

		}

		/// <summary>
		/// Setting lob to null keeps a second Dispose from releasing the license twice; obj is not
		/// cleared, so obj.Dispose runs on each call.
		/// </summary>
		private void MyDispose() {
			if (lob != null) {
				lob.Dispose();
				lob = null;
			}
			obj.Dispose();
		}

		/// <summary>
		/// Hidden from the property grid, yet serialized as content by the designer, so a key set
		/// at design time is written into the form's code.
		/// </summary>
		[DefaultValue("")]
		[Description("Runtime license key (derived automatically from the development license).")]
		[Category("SPOP")]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public string RuntimeLicense {
			// When no key is stored, asks LicenseHelper to derive one; any failure is swallowed
			// and the key stays empty. The lic value returned by reference is not used.
			get {
				if (rtk == null || rtk.Length < 1) {
					try {
						int lic = 0;
						rtk = nsoftware.core.LicenseHelper.GetRuntimeLicense(24, typeof(Spop), ref lic);
					} catch (Exception) {}
				}
				// Never returns null; a missing key reads as an empty string.
				return rtk == null ? "" : (string)rtk;
			}
			set {
 				if (value != null && value.Length > 0) rtk = (string)value;
				if (value == "-") rtk = null;
			}
		}

		/// <summary>
		/// The finally block makes base.Dispose run even when releasing the license or the core
		/// object throws.
		/// </summary>
		protected override void Dispose(bool disposing) {
			try { MyDispose(); } finally { base.Dispose(disposing); }
		}

		/// <summary>
		/// The getter returns a constant and the setter discards what it is given, so the property
		/// always reads the same text; the attribute only attaches an editor for the property grid.
		/// </summary>
		[ParenthesizePropertyName(true), Description("Information about the component. Click to visit the product web page."), DefaultValue("IP*Works! S/MIME V8 - www.nsoftware.com")]
		[Editor(typeof(AboutSpopTypeEditor), typeof(UITypeEditor))]
		public string About {
			get {  return "IP*Works! S/MIME V8 [Build 3477]"; }
			set {  }
		}

		#region Events

		/// <summary>
		/// Each handler delegate below belongs to one public event, and each event is raised only
		/// from the matching explicit ISpopEvents method.
		/// </summary>
		public delegate void OnConnectionStatusHandler(object sender, SpopConnectionStatusEventArgs e);
		/// <summary>Fired to indicate changes in connection state.</summary>
		[Description("Fired to indicate changes in connection state.")]
		public event OnConnectionStatusHandler OnConnectionStatus;
		
		public delegate void OnEndTransferHandler(object sender, SpopEndTransferEventArgs e);
		/// <summary>Fired when the message completes transferring.</summary>
		[Description("Fired when the message completes transferring.")]
		public event OnEndTransferHandler OnEndTransfer;
		
		public delegate void OnErrorHandler(object sender, SpopErrorEventArgs e);
		/// <summary>Information about errors during data delivery.</summary>
		[Description("Information about errors during data delivery.")]
		public event OnErrorHandler OnError;
		
		public delegate void OnHeaderHandler(object sender, SpopHeaderEventArgs e);
		/// <summary>Fired for every message header being retrieved.</summary>
		[Description("Fired for every message header being retrieved.")]
		public event OnHeaderHandler OnHeader;
		
		public delegate void OnMessageListHandler(object sender, SpopMessageListEventArgs e);
		/// <summary>Fired for every message listed by [ListMessageSizes] and/or [ListMessageUIDs].</summary>
		[Description("Fired for every message listed by ListMessageSizes and/or ListMessageUIDs.")]
		public event OnMessageListHandler OnMessageList;
		
		public delegate void OnPITrailHandler(object sender, SpopPITrailEventArgs e);
		/// <summary>Traces the commands sent to the mail server, and the respective replies.</summary>
		[Description("Traces the commands sent to the mail server, and the respective replies.")]
		public event OnPITrailHandler OnPITrail;
		
		public delegate void OnStartTransferHandler(object sender, SpopStartTransferEventArgs e);
		/// <summary>Fired when the message starts transferring.</summary>
		[Description("Fired when the message starts transferring.")]
		public event OnStartTransferHandler OnStartTransfer;
		
		public delegate void OnTransferHandler(object sender, SpopTransferEventArgs e);
		/// <summary>Fired while the message gets transferred from MailServer.</summary>
		[Description("Fired while the message gets transferred from MailServer.")]
		public event OnTransferHandler OnTransfer;

		/// <summary>
		/// When set and called from another thread, the callbacks below marshal event handlers onto
		/// this control's thread; when null, handlers run on the calling thread.
		/// </summary>
		private System.Windows.Forms.Control invoker;
		
		[DefaultValue(null)]
		[Description("If set to a valid Control, all event calls are synchronized through it.")]
		[Browsable(true)]
		public System.Windows.Forms.Control InvokeThrough {
			get { return invoker; }
			set { invoker = value; }
		}

		/// <summary>
		/// Passes straight through to the core object; this wrapper does not lock on it.
		/// </summary>
		[Browsable(false)]
		[Description("Gets or sets an object that can be used to synchronize access to this component.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public object SyncRoot {
			get { return obj.SyncRoot; }
			set { obj.SyncRoot = value; }
		}

		/// <summary>
		/// The pattern shared by all callbacks: return at once when no handler is attached, copy
		/// the arguments into a new EventArgs, call the handler directly or through the invoker,
		/// and report any handler exception back to the core.
		/// </summary>
		void nsoftware.core.ISpopEvents.FireConnectionStatus(string connectionEvent, int statusCode, string description) {
				
					if (OnConnectionStatus != null) {
				
					SpopConnectionStatusEventArgs e = new SpopConnectionStatusEventArgs();
					e._ConnectionEvent = connectionEvent;
					e._StatusCode = statusCode;
					e._Description = description;
					try {
						// lock(this) serializes marshalled calls from several threads; the worker
						// thread polls StaticDoEvents until the control's thread has run the
						// handler, then calls EndInvoke to complete the call.
						if (invoker != null && invoker.InvokeRequired) {
							lock(this) {
								IAsyncResult ar = invoker.BeginInvoke(OnConnectionStatus, new object[]{this, e});
								while (!ar.IsCompleted)
									nsoftware.core.Pipe.StaticDoEvents(this, 10);
								invoker.EndInvoke(ar);
							}
						}
						else OnConnectionStatus(this, e);
					} catch (Exception ex) {
						// A handler failure gets error code -1 and a message made from the prefix
						// plus the original text, for example "External application error: "
						// followed by the handler exception's message.
						nsoftware.core.IPWorksSMIMEException error = new nsoftware.core.IPWorksSMIMEException(ex, -1, "External application error: " + ex.Message);
						// OnError is raised on the current thread, not through the invoker, and an
						// exception from this call is not caught here.
						if (OnError != null) {
							SpopErrorEventArgs errorEventArgs = new SpopErrorEventArgs();
							errorEventArgs._ErrorCode = error.Code;
							errorEventArgs._Description = error.Message;
							OnError(this, errorEventArgs);
						}
						// Hands the wrapped error to the core object after the OnError handlers
						// have run.
						obj.RaiseError(error);
					}
			}
				
		}
					
		
		/// <summary>
		/// Same flow as the connection-status callback, carrying only the transfer direction.
		/// </summary>
		void nsoftware.core.ISpopEvents.FireEndTransfer(int direction) {
				
					if (OnEndTransfer != null) {
				
					SpopEndTransferEventArgs e = new SpopEndTransferEventArgs();
					e._Direction = direction;
					try {
						if (invoker != null && invoker.InvokeRequired) {
							lock(this) {
								IAsyncResult ar = invoker.BeginInvoke(OnEndTransfer, new object[]{this, e});
								while (!ar.IsCompleted)
									nsoftware.core.Pipe.StaticDoEvents(this, 10);
								invoker.EndInvoke(ar);
							}
						}
						else OnEndTransfer(this, e);
					} catch (Exception ex) {
						nsoftware.core.IPWorksSMIMEException error = new nsoftware.core.IPWorksSMIMEException(ex, -1, "External application error: " + ex.Message);
						if (OnError != null) {
							SpopErrorEventArgs errorEventArgs = new SpopErrorEventArgs();
							errorEventArgs._ErrorCode = error.Code;
							errorEventArgs._Description = error.Message;
							OnError(this, errorEventArgs);
						}
						obj.RaiseError(error);
					}
			}
				
		}
					
		
		/// <summary>
		/// Unlike the other callbacks, a failure here does not raise OnError again, which would
		/// call the handler that just failed; the error goes straight to RaiseError.
		/// </summary>
		void nsoftware.core.ISpopEvents.FireError(int errorCode, string description) {
				
					if (OnError != null) {
				
					SpopErrorEventArgs e = new SpopErrorEventArgs();
					e._ErrorCode = errorCode;
					e._Description = description;
					try {
						if (invoker != null && invoker.InvokeRequired) {
							lock(this) {
								IAsyncResult ar = invoker.BeginInvoke(OnError, new object[]{this, e});
								while (!ar.IsCompleted)
									nsoftware.core.Pipe.StaticDoEvents(this, 10);
								invoker.EndInvoke(ar);
							}
						}
						else OnError(this, e);
					} catch (Exception ex) {
						nsoftware.core.IPWorksSMIMEException error = new nsoftware.core.IPWorksSMIMEException(ex, -1, "External application error: " + ex.Message);
						obj.RaiseError(error);
					}
			}
				
		}
					
		
		/// <summary>
		/// Called once for each header field and value pair; a failing handler is reported through
		/// OnError before RaiseError.
		/// </summary>
		void nsoftware.core.ISpopEvents.FireHeader(string field, string value) {
				
					if (OnHeader != null) {
				
					SpopHeaderEventArgs e = new SpopHeaderEventArgs();
					e._Field = field;
					e._Value = value;
					try {
						if (invoker != null && invoker.InvokeRequired) {
							lock(this) {
								IAsyncResult ar = invoker.BeginInvoke(OnHeader, new object[]{this, e});
								while (!ar.IsCompleted)
									nsoftware.core.Pipe.StaticDoEvents(this, 10);
								invoker.EndInvoke(ar);
							}
						}
						else OnHeader(this, e);
					} catch (Exception ex) {
						nsoftware.core.IPWorksSMIMEException error = new nsoftware.core.IPWorksSMIMEException(ex, -1, "External application error: " + ex.Message);
						if (OnError != null) {
							SpopErrorEventArgs errorEventArgs = new SpopErrorEventArgs();
							errorEventArgs._ErrorCode = error.Code;
							errorEventArgs._Description = error.Message;
							OnError(this, errorEventArgs);
						}
						obj.RaiseError(error);
					}
			}
				
		}
					
		
		/// <summary>
		/// Each listed message arrives as its number, UID and size in one EventArgs.
		/// </summary>
		void nsoftware.core.ISpopEvents.FireMessageList(int messageNumber, string messageUID, int messageSize) {
				
					if (OnMessageList != null) {
				
					SpopMessageListEventArgs e = new SpopMessageListEventArgs();
					e._MessageNumber = messageNumber;
					e._MessageUID = messageUID;
					e._MessageSize = messageSize;
					try {
						if (invoker != null && invoker.InvokeRequired) {
							lock(this) {
								IAsyncResult ar = invoker.BeginInvoke(OnMessageList, new object[]{this, e});
								while (!ar.IsCompleted)
									nsoftware.core.Pipe.StaticDoEvents(this, 10);
								invoker.EndInvoke(ar);
							}
						}
						else OnMessageList(this, e);
					} catch (Exception ex) {
						nsoftware.core.IPWorksSMIMEException error = new nsoftware.core.IPWorksSMIMEException(ex, -1, "External application error: " + ex.Message);
						if (OnError != null) {
							SpopErrorEventArgs errorEventArgs = new SpopErrorEventArgs();
							errorEventArgs._ErrorCode = error.Code;
							errorEventArgs._Description = error.Message;
							OnError(this, errorEventArgs);
						}
						obj.RaiseError(error);
					}
			}
				
		}
					
		
		/// <summary>
		/// Carries the direction and text of one protocol exchange to the OnPITrail handlers.
		/// </summary>
		void nsoftware.core.ISpopEvents.FirePITrail(int direction, string message) {
				
					if (OnPITrail != null) {
				
					SpopPITrailEventArgs e = new SpopPITrailEventArgs();
					e._Direction = direction;
					e._Message = message;
					try {
						if (invoker != null && invoker.InvokeRequired) {
							lock(this) {
								IAsyncResult ar = invoker.BeginInvoke(OnPITrail, new object[]{this, e});
								while (!ar.IsCompleted)
									nsoftware.core.Pipe.StaticDoEvents(this, 10);
								invoker.EndInvoke(ar);
							}
						}
						else OnPITrail(this, e);
					} catch (Exception ex) {
						nsoftware.core.IPWorksSMIMEException error = new nsoftware.core.IPWorksSMIMEException(ex, -1, "External application error: " + ex.Message);
						if (OnError != null) {
							SpopErrorEventArgs errorEventArgs = new SpopErrorEventArgs();
							errorEventArgs._ErrorCode = error.Code;
							errorEventArgs._Description = error.Message;
							OnError(this, errorEventArgs);
						}
						obj.RaiseError(error);
					}
			}
				
		}
					
		
		/// <summary>
		/// Mirrors FireEndTransfer at the start of a transfer.
		/// </summary>
		void nsoftware.core.ISpopEvents.FireStartTransfer(int direction) {
				
					if (OnStartTransfer != null) {
				
					SpopStartTransferEventArgs e = new SpopStartTransferEventArgs();
					e._Direction = direction;
					try {
						if (invoker != null && invoker.InvokeRequired) {
							lock(this) {
								IAsyncResult ar = invoker.BeginInvoke(OnStartTransfer, new object[]{this, e});
								while (!ar.IsCompleted)
									nsoftware.core.Pipe.StaticDoEvents(this, 10);
								invoker.EndInvoke(ar);
							}
						}
						else OnStartTransfer(this, e);
					} catch (Exception ex) {
						nsoftware.core.IPWorksSMIMEException error = new nsoftware.core.IPWorksSMIMEException(ex, -1, "External application error: " + ex.Message);
						if (OnError != null) {
							SpopErrorEventArgs errorEventArgs = new SpopErrorEventArgs();
							errorEventArgs._ErrorCode = error.Code;
							errorEventArgs._Description = error.Message;
							OnError(this, errorEventArgs);
						}
						obj.RaiseError(error);
					}
			}
				
		}
					
		
		/// <summary>
		/// The byte array is stored in the EventArgs as received, together with the byte count,
		/// percentage and end-of-line flag for this piece of the transfer.
		/// </summary>
		void nsoftware.core.ISpopEvents.FireTransfer(int direction, long bytesTransferred, int percentDone, byte[] text, bool EOL) {
				
					if (OnTransfer != null) {
				
					SpopTransferEventArgs e = new SpopTransferEventArgs();
					e._Direction = direction;
					e._BytesTransferred = bytesTransferred;
					e._PercentDone = percentDone;
					e._TextB = text;
					e._EOL = EOL;
					try {
						if (invoker != null && invoker.InvokeRequired) {
							lock(this) {
								IAsyncResult ar = invoker.BeginInvoke(OnTransfer, new object[]{this, e});
								while (!ar.IsCompleted)
									nsoftware.core.Pipe.StaticDoEvents(this, 10);
								invoker.EndInvoke(ar);
							}
						}
						else OnTransfer(this, e);
					} catch (Exception ex) {
						nsoftware.core.IPWorksSMIMEException error = new nsoftware.core.IPWorksSMIMEException(ex, -1, "External application error: " + ex.Message);
						if (OnError != null) {
							SpopErrorEventArgs errorEventArgs = new SpopErrorEventArgs();
							errorEventArgs._ErrorCode = error.Code;
							errorEventArgs._Description = error.Message;
							OnError(this, errorEventArgs);
						}
						obj.RaiseError(error);
					}
			}
				
		}
					

		#endregion
		#region Properties
		
		/// <summary>
		/// Each get creates a new wrapper around the core certificate, so two reads give two
		/// distinct objects; null passes through both ways.
		/// </summary>
		[Browsable(true)]
		[Description("The current selected certificate.")]
		[Category("SPOP")]
		[Editor(typeof(nsoftware.IPWorksSMIME.CertificateUITypeEditor), typeof(UITypeEditor))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public Certificate Certificate {
			get { 
			nsoftware.core.Certificate CertificateValue = obj.Certificate;
			return CertificateValue != null ? new Certificate(CertificateValue) : null;
}
			set {
				try {
					// The wrapper is unwrapped to the core certificate, and a rejection by the
					// core surfaces as IPWorksSMIMESpopException.
					obj.Certificate = (value != null ? value.Unwrap() : null);
}
				catch(nsoftware.core.IPWorksSMIMEException ex) { throw new IPWorksSMIMESpopException(ex); }
			}
		}

		/// <summary>
		/// The designer calls ShouldSerializeCertificate by naming convention and writes the
		/// property out only when it is not null.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		private bool ShouldSerializeCertificate() {
			return !(this.Certificate == null);
		}
		
		[Browsable(true)]
		[Description("A set of properties related to firewall access.")]
		[Category("SPOP")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public Firewall Firewall {
			// Same wrapping rules as Certificate, over the core firewall settings.
			get { 
			nsoftware.core.Firewall FirewallValue = obj.Firewall;
			return FirewallValue != null ? new Firewall(FirewallValue) : null;
}
			set {
				try {
					obj.Firewall = (value != null ? value.Unwrap() : null);
}
				catch(nsoftware.core.IPWorksSMIMEException ex) { throw new IPWorksSMIMESpopException(ex); }
			}
		}

		/// <summary>
		/// Serialized only while a firewall object exists.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		private bool ShouldSerializeFirewall() {
			return !(this.Firewall == null);
		}
		
		[Browsable(true)]
		[Description("Collection of the message headers as retrieved from the server.")]
		[Category("SPOP")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public HeaderList MessageHeaders {
			// Returns a new HeaderList over the core collection on each read and has no setter, so
			// entries are changed through the list itself.
			get {
				return new HeaderList(obj.MessageHeaders, true);
}
		}
		
		[Browsable(false)]
		[Description("A collection of recipients for the current message.")]
		[Category("SPOP")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public MessageRecipientList MessageRecipients {
			get {
				// Returns a new MessageRecipientList over the core collection on each read.
				return new MessageRecipientList(obj.MessageRecipients, true);
}
		}
		
		[Browsable(true)]
		[Description("Contains the certificate of the message signer.")]
		[Category("SPOP")]
		[Editor(typeof(nsoftware.IPWorksSMIME.CertificateUITypeEditor), typeof(UITypeEditor))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public Certificate SignerCert {
			// Same get and set wrapping as Certificate, applied to the signer's certificate.
			get { 
			nsoftware.core.Certificate SignerCertValue = obj.SignerCert;
			return SignerCertValue != null ? new Certificate(SignerCertValue) : null;
}
			set {
				try {
					obj.SignerCert = (value != null ? value.Unwrap() : null);
}
				catch(nsoftware.core.IPWorksSMIMEException ex) { throw new IPWorksSMIMESpopException(ex); }
			}
		}

		/// <summary>
		/// Serialized only while a signer certificate is present.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		private bool ShouldSerializeSignerCert() {
			return !(this.SignerCert == null);
		}
		
		[Browsable(false)]
		[Description("The certificate chain of the signing certificate.")]
		[Category("SPOP")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public CertificateList SignerCertChain {
			get {
				// Returns a new CertificateList over the core chain on each read.
				return new CertificateList(obj.SignerCertChain, true);
}
		}
		
		[Browsable(true)]
		[Description("The authentication mechanism to be used when connecting to the mail server.")]
		[Category("SPOP")]
		[DefaultValue(SpopAuthMechanisms.amUserPassword)]
		public SpopAuthMechanisms AuthMechanism {
			// The core holds the mechanism as an int; the getter casts it to the enum without a
			// range check, and the setter casts the enum back.
			get{ return (SpopAuthMechanisms) obj.AuthMechanism; }
			set {
				try {
					obj.AuthMechanism = (int) value;
}
				catch(nsoftware.core.IPWorksSMIMEException ex) { throw new IPWorksSMIMESpopException(ex); }
			}
		}
		
		[Browsable(false)]
		[DefaultValue("")]
		[Description("Can be used to send additional commands directly to the server.")]
		[Category("SPOP")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string Command {
			// Reading always gives an empty string; only assignment does anything, by passing the
			// text to the core.
			get { return ""; }
			set {
				try {
					obj.Command = value;
				}
				catch(nsoftware.core.IPWorksSMIMEException ex) { throw new IPWorksSMIMESpopException(ex); }
			}
		}

		
		[Browsable(false)]
		[DefaultValue(false)]
		[Description("Shows whether the component is connected.")]
		[Category("SPOP")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool Connected {
			// Assigning forwards to the core, so the core decides what a change of this value
			// does; failures arrive as IPWorksSMIMESpopException.
			get{ return obj.Connected; }
			set {
				try {
					obj.Connected = value;
}
				catch(nsoftware.core.IPWorksSMIMEException ex) { throw new IPWorksSMIMESpopException(ex); }
			}
		}
		
		[Browsable(true)]
		[Description("The current status of the component.")]
		[Category("SPOP")]
		[DefaultValue(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[ReadOnly(true)]
		public bool Idle {
			// Read-only pass-through of the core's busy state.
			get{ return obj.Idle; }
		}
		
		[Browsable(true)]
		[Description("Instructs the component to include the headers in the MessageText and LocalFile.")]
		[Category("SPOP")]
		[DefaultValue(false)]
		public bool IncludeHeaders {
			get{ return obj.IncludeHeaders; }
			set {
				try {
					obj.IncludeHeaders = value;
}
				catch(nsoftware.core.IPWorksSMIMEException ex) { throw new IPWorksSMIMESpopException(ex); }
			}
		}
		
		[Browsable(true)]
		[Description("The last reply from the server.")]
		[Category("SPOP")]
		[DefaultValue("")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[ReadOnly(true)]
		public string LastReply {
			// Read-only pass-through; the core supplies the text.
			get{ return obj.LastReply; }
		}
		
		[Browsable(true)]
		[Description("The name of the local host or user-assigned IP interface through which connections are initiated or accepted.")]
		[Category("SPOP")]
		[DefaultValue("")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string LocalHost {
			get{ return obj.LocalHost; }
			set {
				try {
					obj.LocalHost = value;
}
				catch(nsoftware.core.IPWorksSMIMEException ex) { throw new IPWorksSMIMESpopException(ex); }
			}
		}
		
		/// <summary>
		/// The constructor does not set the port, so its starting value comes from the core object.
		/// </summary>
		[Browsable(false)]
		[DefaultValue(110)]
		[Description("The server port for POP (default 110).")]
		[Category("SPOP")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int MailPort {
			get{ return obj.MailPort; }
			set {
				try {
					obj.MailPort = value;
}
				catch(nsoftware.core.IPWorksSMIMEException ex) { throw new IPWorksSMIMESpopException(ex); }
			}
		}
		
		[Browsable(true)]
		[Description("The name or address of a mail server (internet post office server).")]
		[Category("SPOP")]
		[DefaultValue("")]
		public string MailServer {
			get{ return obj.MailServer; }
			set {
				try {
					obj.MailServer = value;
}
				catch(nsoftware.core.IPWorksSMIMEException ex) { throw new IPWorksSMIMESpopException(ex); }
			}
		}
		
		[Browsable(true)]
		[Description("The maximum number of message lines besides headers to retrieve.")]
		[Category("SPOP")]
		[DefaultValue(0)]
		public int MaxLines {
			// Forwarded unchanged; any range check is left to the core.
			get{ return obj.MaxLines; }
			set {
				try {
					obj.MaxLines = value;
}
				catch(nsoftware.core.IPWorksSMIMEException ex) { throw new IPWorksSMIMESpopException(ex); }
			}
		}
		
		[Browsable(true)]
		[Description("The value of the Cc header of the last retrieved message.")]
		[Category("SPOP")]
		[DefaultValue("")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[ReadOnly(true)]
		public string MessageCc {
			get{ return obj.MessageCc; }
		}
		
		[Browsable(true)]
		[Description("The number of messages waiting in the mailbox.")]
		[Category("SPOP")]
		[DefaultValue(0)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[ReadOnly(true)]
		public int MessageCount {
			// Read-only pass-through from the core; the mailbox counts and sizes below work the
			// same way.
			get{ return obj.MessageCount; }
		}
		
		[Browsable(true)]
		[Description("The value of the Date: header of the last retrieved message.")]
		[Category("SPOP")]
		[DefaultValue("")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[ReadOnly(true)]
		public string MessageDate {
			get{ return obj.MessageDate; }
		}
		
		[Browsable(true)]
		[Description("Whether or not the current message is encrypted.")]
		[Category("SPOP")]
		[DefaultValue(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[ReadOnly(true)]
		public bool MessageEncrypted {
			get{ return obj.MessageEncrypted; }
		}
		
		[Browsable(true)]
		[Description("The value of the From header of the last retrieved message.")]
		[Category("SPOP")]
		[DefaultValue("")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[ReadOnly(true)]
		public string MessageFrom {
			get{ return obj.MessageFrom; }
		}
		
		[Browsable(true)]
		[Description("A string representation of the full headers of the message as retrieved from the server.")]
		[Category("SPOP")]
		[DefaultValue("")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[ReadOnly(true)]
		public string MessageHeadersString {
			get{ return obj.MessageHeadersString; }
		}
		
		[Browsable(true)]
		[Description("Current (selected) message.")]
		[Category("SPOP")]
		[DefaultValue(1)]
		public int MessageNumber {
			// The constructor starts this at 1; the core may reject other values with an exception
			// that is rethrown as IPWorksSMIMESpopException.
			get{ return obj.MessageNumber; }
			set {
				try {
					obj.MessageNumber = value;
}
				catch(nsoftware.core.IPWorksSMIMEException ex) { throw new IPWorksSMIMESpopException(ex); }
			}
		}
		
		[Browsable(true)]
		[Description("The value of the Reply-To header of the last retrieved message.")]
		[Category("SPOP")]
		[DefaultValue("")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[ReadOnly(true)]
		public string MessageReplyTo {
			get{ return obj.MessageReplyTo; }
		}
		
		[Browsable(true)]
		[Description("Whether or not the current message is signed.")]
		[Category("SPOP")]
		[DefaultValue(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[ReadOnly(true)]
		public bool MessageSigned {
			get{ return obj.MessageSigned; }
		}
		
		[Browsable(true)]
		[Description("The size in bytes of the current message.")]
		[Category("SPOP")]
		[DefaultValue(0)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[ReadOnly(true)]
		public int MessageSize {
			get{ return obj.MessageSize; }
		}
		
		[Browsable(true)]
		[Description("The value of the Subject header of the last retrieved message.")]
		[Category("SPOP")]
		[DefaultValue("")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[ReadOnly(true)]
		public string MessageSubject {
			get{ return obj.MessageSubject; }
		}
		
		[Browsable(true)]
		[Description("The full text of the message as retrieved from the server.")]
		[Category("SPOP")]
		[DefaultValue("")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[ReadOnly(true)]
		public string MessageText {
			get{ return obj.MessageText; }
		}
		
		[Browsable(true)]
		[Description("The value of the To header of the last retrieved message.")]
		[Category("SPOP")]
		[DefaultValue("")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[ReadOnly(true)]
		public string MessageTo {
			get{ return obj.MessageTo; }
		}
		
		[Browsable(true)]
		[Description("The unique id of the message as specified by the server.")]
		[Category("SPOP")]
		[DefaultValue("")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[ReadOnly(true)]
		public string MessageUID {
			get{ return obj.MessageUID; }
		}
		
		[Browsable(true)]
		[Description("The password for the mailbox user.")]
		[Category("SPOP")]
		[DefaultValue("")]
		public string Password {
			get{ return obj.Password; }
			set {
				try {
					// Stored in the core as given; the wrapper neither checks nor transforms it.
					obj.Password = value;
}
				catch(nsoftware.core.IPWorksSMIMEException ex) { throw new IPWorksSMIMESpopException(ex); }
			}
		}
		
		[Browsable(true)]
		[Description("Textual description of the signature hash algorithm.")]
		[Category("SPOP")]
		[DefaultValue("SHA1")]
		public string SigningAlgorithm {
			get{ return obj.SigningAlgorithm; }
			set {
				try {
					// Starts as SHA1 from the constructor; the core validates any other name.
					obj.SigningAlgorithm = value;
}
				catch(nsoftware.core.IPWorksSMIMEException ex) { throw new IPWorksSMIMESpopException(ex); }
			}
		}
		
		[Browsable(true)]
		[Description("A timeout for the component.")]
		[Category("SPOP")]
		[DefaultValue(60)]
		public int Timeout {
			get{ return obj.Timeout; }
			set {
				try {
					// Starts at 60 from the constructor.
					obj.Timeout = value;
}
				catch(nsoftware.core.IPWorksSMIMEException ex) { throw new IPWorksSMIMESpopException(ex); }
			}
		}
		
		[Browsable(true)]
		[Description("Cumulative size in bytes of messages in the mailbox (including headers).")]
		[Category("SPOP")]
		[DefaultValue(0L)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[ReadOnly(true)]
		public long TotalSize {
			// Read as a long, unlike the int MessageSize of a single message.
			get{ return obj.TotalSize; }
		}
		
		[Browsable(true)]
		[Description("The user ID for the mailbox.")]
		[Category("SPOP")]
		[DefaultValue("")]
		public string User {
			get{ return obj.User; }
			set {
				try {
					obj.User = value;
}
				catch(nsoftware.core.IPWorksSMIMEException ex) { throw new IPWorksSMIMESpopException(ex); }
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Runs the runtime license check before passing the string to the core and returns the
		/// core's answer unchanged.
		/// </summary>
		public string Config(string configurationString) {
			// This gate opens at most once per instance: after one successful CheckRuntimeLicense,
			// later calls skip it. Construction sets the flag early only when the core reported a
			// license.
			if (!rtk_pass) {
				nsoftware.core.LicenseHelper.CheckRuntimeLicense(24, typeof(Spop), rtk);
				rtk_pass = true;
			}
			string result;
			try {
				result = obj.Config(configurationString);
			}
			catch(nsoftware.core.IPWorksSMIMEException ex) { throw new IPWorksSMIMESpopException(ex); }
			return result;
		}

		/// <summary>
		/// Every method from here on repeats the same license gate and turns core exceptions into
		/// IPWorksSMIMESpopException.
		/// </summary>
		public void Connect() {
			if (!rtk_pass) {
				nsoftware.core.LicenseHelper.CheckRuntimeLicense(24, typeof(Spop), rtk);
				rtk_pass = true;
			}
			try {
				obj.Connect();
			}
			catch(nsoftware.core.IPWorksSMIMEException ex) { throw new IPWorksSMIMESpopException(ex); }
		}

		/// <summary>
		/// Delegates to the core after the license gate; a core failure arrives as
		/// IPWorksSMIMESpopException.
		/// </summary>
		public void Decrypt() {
			if (!rtk_pass) {
				nsoftware.core.LicenseHelper.CheckRuntimeLicense(24, typeof(Spop), rtk);
				rtk_pass = true;
			}
			try {
				obj.Decrypt();
			}
			catch(nsoftware.core.IPWorksSMIMEException ex) { throw new IPWorksSMIMESpopException(ex); }
		}

		/// <summary>
		/// Delegates the combined operation to the core in one call after the license gate.
		/// </summary>
		public void DecryptAndVerifySignature() {
			if (!rtk_pass) {
				nsoftware.core.LicenseHelper.CheckRuntimeLicense(24, typeof(Spop), rtk);
				rtk_pass = true;
			}
			try {
				obj.DecryptAndVerifySignature();
			}
			catch(nsoftware.core.IPWorksSMIMEException ex) { throw new IPWorksSMIMESpopException(ex); }
		}

		/// <summary>
		/// Delegates to the core after the license gate.
		/// </summary>
		public void Delete() {
			if (!rtk_pass) {
				nsoftware.core.LicenseHelper.CheckRuntimeLicense(24, typeof(Spop), rtk);
				rtk_pass = true;
			}
			try {
				obj.Delete();
			}
			catch(nsoftware.core.IPWorksSMIMEException ex) { throw new IPWorksSMIMESpopException(ex); }
		}

		/// <summary>
		/// Checked like every other method, so a first call that fails the license check throws
		/// before anything is disconnected.
		/// </summary>
		public void Disconnect() {
			if (!rtk_pass) {
				nsoftware.core.LicenseHelper.CheckRuntimeLicense(24, typeof(Spop), rtk);
				rtk_pass = true;
			}
			try {
				obj.Disconnect();
			}
			catch(nsoftware.core.IPWorksSMIMEException ex) { throw new IPWorksSMIMESpopException(ex); }
		}

		/// <summary>
		/// Forwards to the core's event pump after the license gate.
		/// </summary>
		public void DoEvents() {
			if (!rtk_pass) {
				nsoftware.core.LicenseHelper.CheckRuntimeLicense(24, typeof(Spop), rtk);
				rtk_pass = true;
			}
			try {
				obj.DoEvents();
			}
			catch(nsoftware.core.IPWorksSMIMEException ex) { throw new IPWorksSMIMESpopException(ex); }
		}

		/// <summary>
		/// Forwards to the core after the license gate.
		/// </summary>
		public void Interrupt() {
			if (!rtk_pass) {
				nsoftware.core.LicenseHelper.CheckRuntimeLicense(24, typeof(Spop), rtk);
				rtk_pass = true;
			}
			try {
				obj.Interrupt();
			}
			catch(nsoftware.core.IPWorksSMIMEException ex) { throw new IPWorksSMIMESpopException(ex); }
		}

		/// <summary>
		/// Results arrive through OnMessageList callbacks raised while this call runs, not as a
		/// return value.
		/// </summary>
		public void ListMessageSizes() {
			if (!rtk_pass) {
				nsoftware.core.LicenseHelper.CheckRuntimeLicense(24, typeof(Spop), rtk);
				rtk_pass = true;
			}
			try {
				obj.ListMessageSizes();
			}
			catch(nsoftware.core.IPWorksSMIMEException ex) { throw new IPWorksSMIMESpopException(ex); }
		}

		/// <summary>
		/// Like ListMessageSizes, any listed entries arrive through OnMessageList.
		/// </summary>
		public void ListMessageUIDs() {
			if (!rtk_pass) {
				nsoftware.core.LicenseHelper.CheckRuntimeLicense(24, typeof(Spop), rtk);
				rtk_pass = true;
			}
			try {
				obj.ListMessageUIDs();
			}
			catch(nsoftware.core.IPWorksSMIMEException ex) { throw new IPWorksSMIMESpopException(ex); }
		}

		/// <summary>
		/// Returns the core's string for the given date unchanged; only core exceptions are
		/// translated.
		/// </summary>
		public string LocalizeDate(string dateTime) {
			if (!rtk_pass) {
				nsoftware.core.LicenseHelper.CheckRuntimeLicense(24, typeof(Spop), rtk);
				rtk_pass = true;
			}
			string result;
			try {
				result = obj.LocalizeDate(dateTime);
			}
			catch(nsoftware.core.IPWorksSMIMEException ex) { throw new IPWorksSMIMESpopException(ex); }
			return result;
		}

		/// <summary>
		/// Forwards to the core after the license gate.
		/// </summary>
		public void Reset() {
			if (!rtk_pass) {
				nsoftware.core.LicenseHelper.CheckRuntimeLicense(24, typeof(Spop), rtk);
				rtk_pass = true;
			}
			try {
				obj.Reset();
			}
			catch(nsoftware.core.IPWorksSMIMEException ex) { throw new IPWorksSMIMESpopException(ex); }
		}

		/// <summary>
		/// Retrieves through the core; the transfer and header callbacks above run during this
		/// call.
		/// </summary>
		public void Retrieve() {
			if (!rtk_pass) {
				nsoftware.core.LicenseHelper.CheckRuntimeLicense(24, typeof(Spop), rtk);
				rtk_pass = true;
			}
			try {
				obj.Retrieve();
			}
			catch(nsoftware.core.IPWorksSMIMEException ex) { throw new IPWorksSMIMESpopException(ex); }
		}

		/// <summary>
		/// Forwards to the core after the license gate; OnHeader handlers may run during the call.
		/// </summary>
		public void RetrieveHeaders() {
			if (!rtk_pass) {
				nsoftware.core.LicenseHelper.CheckRuntimeLicense(24, typeof(Spop), rtk);
				rtk_pass = true;
			}
			try {
				obj.RetrieveHeaders();
			}
			catch(nsoftware.core.IPWorksSMIMEException ex) { throw new IPWorksSMIMESpopException(ex); }
		}

		public void SetMessageStream(System.IO.Stream messageStream) {
			if (!rtk_pass) {
				nsoftware.core.LicenseHelper.CheckRuntimeLicense(24, typeof(Spop), rtk);
				rtk_pass = true;
			}
			try {
				// The .NET stream is wrapped for the core by StreamWrapper.WrapStream before it is
				// handed over.
				obj.SetMessageStream(nsoftware.core.j2cs.StreamWrapper.WrapStream(messageStream));
			}
			catch(nsoftware.core.IPWorksSMIMEException ex) { throw new IPWorksSMIMESpopException(ex); }
		}

		/// <summary>
		/// Forwards to the core after the license gate; core failures surface as
		/// IPWorksSMIMESpopException.
		/// </summary>
		public void VerifySignature() {
			if (!rtk_pass) {
				nsoftware.core.LicenseHelper.CheckRuntimeLicense(24, typeof(Spop), rtk);
				rtk_pass = true;
			}
			try {
				obj.VerifySignature();
			}
			catch(nsoftware.core.IPWorksSMIMEException ex) { throw new IPWorksSMIMESpopException(ex); }
		}


		#endregion

	}

}
