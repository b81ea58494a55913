/*
 * Wraps an internal engine in a designer-friendly Component. The constructor gives the engine its
 * starting values and then validates the license, and the properties and public methods forward
 * every read, write and operation to that engine. Setters and methods catch the engine's ipm80go
 * errors and rethrow them as the component's public exception type. The explicit ISmtpEvents
 * members turn callbacks into the public On* events, and can run handlers on a Windows Forms
 * control's thread. Every public method first runs a one-time runtime-key check that rtk_pass
 * tracks, and Dispose releases the license before the engine.
 */
using System;
using System.ComponentModel;
using nsoftware.core;
using nsoftware.core.j2cs;
using System.Web.UI;
using System.Security.Permissions;
using System.Runtime.CompilerServices;

namespace nsoftware.IPWorksSMIME {
	/// <summary>
	/// DefaultEvent makes the designer open an OnTransfer handler when the component is
	/// double-clicked. LicenseProviderAttribute tells LicenseManager.Validate to use
	/// SsmtpExtraValues as the provider for this type.
	/// </summary>
	[DefaultEvent("OnTransfer")]
	[LicenseProviderAttribute(typeof(SsmtpExtraValues))]
	public class Ssmtp : System.ComponentModel.Component, ISsmtpHost {
		/// <summary>
		/// All component state lives in this engine. It is created once in the constructor and
		/// disposed by MyDispose.
		/// </summary>
		internal SsmtpEngine obj;
		/// <summary>
		/// Cached runtime key. Null or empty means none has been supplied or derived yet. The
		/// RuntimeLicense accessors fill it, and every public method passes it to its one-time
		/// check.
		/// </summary>
		private string rtk;
		/// <summary>
		/// Set only by the non-web branch of the constructor, so it stays null when validation goes
		/// through the HttpContext branch. MyDispose disposes and clears it.
		/// </summary>
		private System.ComponentModel.License license;
		/// <summary>
		/// Token passed to LicenseManager.LockContext and UnlockContext. Because it is static,
		/// every Ssmtp instance locks and unlocks with the same object.
		/// </summary>
		private static readonly object licenseManagerLock = new object();
		#region SSMTP Events
		/// <summary>
		/// Every delegate below takes (sender, args). The raise methods always pass this Ssmtp
		/// instance as sender.
		/// </summary>
		public delegate void OnConnectionStatusHandler(object sender, SsmtpConnectionStatusEventArgs e);
		public delegate void OnEndTransferHandler(object sender, SsmtpEndTransferEventArgs e);
		public delegate void OnErrorHandler(object sender, SsmtpErrorEventArgs e);
		public delegate void OnExpandHandler(object sender, SsmtpExpandEventArgs e);
		public delegate void OnPITrailHandler(object sender, SsmtpPITrailEventArgs e);
		public delegate void OnStartTransferHandler(object sender, SsmtpStartTransferEventArgs e);
		public delegate void OnTransferHandler(object sender, SsmtpTransferEventArgs e);
		#endregion // End SSMTP Events
		#region HttpContext Helpers
		/// <summary>
		/// Keeping the HttpContext reference in its own method means that if System.Web fails to
		/// load, the failure surfaces when this method is compiled at its call site. The caller can
		/// then catch it.
		/// </summary>
		private static object GetHttpContextBase() {
			return System.Web.HttpContext.Current;
		}

		private static object GetHttpContext() {
			// Any failure here, including a failure to load the web types, turns into null, which
			// the constructor treats the same as having no current request.
			try {
				return GetHttpContextBase();
			} catch {
				return null;
			}
		}
		#endregion // End HttpContext Helpers
		/// <summary>
		/// Passing null skips container registration in the main constructor.
		/// </summary>
		public Ssmtp() : this(null)
		{
		}
		/// <summary>
		/// Becomes true once a license check has passed. The constructor sets it when ipm80cr.a()
		/// returns true; otherwise the first public method sets it after running the runtime-key
		/// check.
		/// </summary>
		private bool rtk_pass=false;
		public Ssmtp(System.ComponentModel.IContainer container)
		{
			// Adding to the container means that disposing the container also disposes this
			// component.
			if (container != null)	container.Add(this);
			// If the engine constructor or any setup call throws ipm80go, the rest of the sequence
			// is skipped. Construction then goes on to license validation anyway.
			try {
				obj = new SsmtpEngine(this, this);
				// Each call here matches, by name and argument type, an engine member that a
				// property setter below uses. Where a property declares DefaultValue, the value
				// passed agrees with it, e.g. 3DES for EncryptingAlgorithm, true and false for
				// IncludeCertificate and IncludeChain, SHA1 for SigningAlgorithm and 60 for
				// Timeout.
				obj.q(0);
				obj.v("");
				obj.ae("");
				obj.t("");
				// This string overload is the one EncryptingAlgorithm's setter calls.
				obj.b("3DES");
				obj.l("");
				obj.n(0);
				obj.a(true);
				// This bool overload is the one IncludeChain's setter uses, while the bool a(...)
				// two lines up matches IncludeCertificate.
				obj.b(false);
				obj.m("");
				obj.d("");
				obj.o(0);
				obj.q("");
				obj.o("");
				obj.af("");
				obj.aa("");
				obj.l(0);
				obj.a("SHA1");
				obj.p("");
				// The same member Timeout's setter calls, so a new instance reports 60 until it is
				// changed.
				obj.bb(60);
			} catch (ipm80go) {
			}
			// There are three paths. If ipm80cr.a() is true, no LicenseManager work happens here.
			// Under a web request at runtime, validation runs inside a temporary license context.
			// Otherwise the standard LicenseManager.Validate runs directly.
			if (ipm80cr.a()) {
				rtk_pass = true;
			} else if (GetHttpContext() != null && System.ComponentModel.LicenseManager.CurrentContext.UsageMode == System.ComponentModel.LicenseUsageMode.Runtime) {
				// Locking on the LicenseManager type serializes constructions that swap the
				// process-wide CurrentContext, so two instances cannot interleave their save and
				// restore steps.
				lock(typeof(System.ComponentModel.LicenseManager)) {
					// The saved context is put back in the finally block, so the swap never
					// outlives this constructor.
					System.ComponentModel.LicenseContext context = System.ComponentModel.LicenseManager.CurrentContext;
			 		try {
			 			// Validation runs against an ipm80hf context instead of the caller's.
			 			System.ComponentModel.LicenseManager.CurrentContext = new ipm80hf();
						// While locked, CurrentContext cannot be changed except by a holder of
						// licenseManagerLock.
						System.ComponentModel.LicenseManager.LockContext(licenseManagerLock);
						// The returned license is not kept, and any exception from Validate is
						// discarded. Construction therefore never fails on this path, and rtk_pass
						// stays false.
						System.ComponentModel.LicenseManager.Validate(typeof(Ssmtp), this);
					} catch(Exception) {
					} finally {
						// Unlocking has to come first. LicenseManager refuses to change
						// CurrentContext while the context is locked, so restoring it before
						// unlocking would throw.
						System.ComponentModel.LicenseManager.UnlockContext(licenseManagerLock);
						System.ComponentModel.LicenseManager.CurrentContext = context;
					}
				}
			} else {
				// LicenseManager.Validate throws LicenseException when no valid license is
				// granted. Nothing catches it here, so the constructor itself fails. On success
				// the license is kept for disposal.
				license = System.ComponentModel.LicenseManager.Validate(typeof(Ssmtp), this);
			}
		}

		/// <summary>
		/// Clearing license after disposing it means a second call skips it. The engine is disposed
		/// on every call.
		/// </summary>
		private void MyDispose() {
			if (license != null) {
				license.Dispose();
				license = null;
			}
			obj.Dispose();
		}

		#region RuntimeLicense

		/// <summary>Runtime license key (derived automatically from the development license).</summary>
		[Description("Runtime license key (derived automatically from the development license).")]
		[Category("SSMTP")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Browsable(false)]
		[DefaultValue("")]
		public string RuntimeLicense {
			get {
				// Once a key has been set or derived, later reads return it without recomputing.
				if (!String.IsNullOrEmpty(rtk)) return rtk;
				try {
					int pResult = 0;
					// Derives a key with the same 0x17 and type arguments that the public methods'
					// check uses. pResult is never read. Any exception leaves rtk as it was.
					rtk = ipm80x.a(0x17, typeof(Ssmtp), ref pResult);
				} catch (Exception) {}
				// Callers never see null. A failed or empty derivation reads as "".
				return rtk == null ? "" : rtk;
			}
			set {
				// Null and "" are ignored, so the cached key is kept. For example, setting ""
				// after "ABC" still leaves "ABC".
				if (!String.IsNullOrEmpty(value)) {
					rtk = value;
				}
				// "-" is non-empty, so the line above stores it first and this line then clears
				// the cache. The next get will try to derive a key again.
				if (value == "-") rtk = null;
			}
		}

		#endregion // RuntimeLicense
		/// <summary>
		/// The finally block makes base.Dispose run even when MyDispose throws. MyDispose runs
		/// whether or not disposing is true.
		/// </summary>
		protected override void Dispose(bool disposing) {
			try { MyDispose(); } finally { base.Dispose(disposing); }
		}

		#region SSMTP Methods
		[Description("Information about the component. Click to visit the product web page.")]
		[ParenthesizePropertyName(true)]
		[DefaultValue("IP*Works! S/MIME V8 - www.vendor.example")]
		[Editor(typeof(AboutSsmtpTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public string About {
			 // Returns a fixed string. The DefaultValue attribute and ParenthesizePropertyName
			 // only affect how the designer lists it.
			 get { return "IP*Works! S/MIME V8 [Build 3477]"; }
			 // The setter discards the value, so designer edits never change the text.
			 set { }
		}
		#region Events
		/// <summary>
		/// Backing delegate for the event. A raise method checks it for null and skips all work,
		/// including building the event args, when it has no subscribers.
		/// </summary>
		private OnConnectionStatusHandler onConnectionStatus;
		/// <summary>Fired to indicate changes in connection state.</summary>
		[Description("Fired to indicate changes in connection state.")]
		public event OnConnectionStatusHandler OnConnectionStatus {
			// Synchronized on an instance accessor locks this object. That is the same monitor the
			// marshalled raise paths take with lock(this), so subscribing waits while one of those
			// calls is pending.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { onConnectionStatus += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { onConnectionStatus -= value; }
		}
		private OnEndTransferHandler onEndTransfer;
		/// <summary>Fired when the message text completes transferring.</summary>
		[Description("Fired when the message text completes transferring.")]
		public event OnEndTransferHandler OnEndTransfer {
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { onEndTransfer += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { onEndTransfer -= value; }
		}
		private OnErrorHandler onError;
		/// <summary>Information about errors during data delivery.</summary>
		[Description("Information about errors during data delivery.")]
		public event OnErrorHandler OnError {
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { onError += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { onError -= value; }
		}
		private OnExpandHandler onExpand;
		/// <summary>Fired for every email address returned by the server when the Expand method is called.</summary>
		[Description("Fired for every email address returned by the server when the Expand method is called.")]
		public event OnExpandHandler OnExpand {
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { onExpand += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { onExpand -= value; }
		}
		private OnPITrailHandler onPITrail;
		/// <summary>Traces the commands sent to the mail server, and the respective replies.</summary>
		[Description("Traces the commands sent to the mail server, and the respective replies.")]
		public event OnPITrailHandler OnPITrail {
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { onPITrail += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { onPITrail -= value; }
		}
		private OnStartTransferHandler onStartTransfer;
		/// <summary>Fired when the message text starts transferring.</summary>
		[Description("Fired when the message text starts transferring.")]
		public event OnStartTransferHandler OnStartTransfer {
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { onStartTransfer += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { onStartTransfer -= value; }
		}
		private OnTransferHandler onTransfer;
		/// <summary>Fired while the message text gets transferred to MailServer.</summary>
		[Description("Fired while the message text gets transferred to MailServer.")]
		public event OnTransferHandler OnTransfer {
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { onTransfer += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { onTransfer -= value; }
		}
		#endregion // Events
		/// <summary>
		/// Null means handlers run on whatever thread raises the event.
		/// </summary>
		private System.Windows.Forms.Control invoker;
		/// <summary>If set to a valid Control, all event calls are synchronized through it.</summary>
		[Browsable(true)]
		[DefaultValue(null)]
		[Description("If set to a valid Control, all event calls are synchronized through it.")]
		public System.Windows.Forms.Control InvokeThrough {
			get { return invoker; }
			set { invoker = value; }
		}
		/// <summary>Gets or sets an object that can be used to synchronize access to this component.</summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Description("Gets or sets an object that can be used to synchronize access to this component.")]
		public object SyncRoot {
			// Reads and writes go to different engine members, and the setter reaches the engine
			// through its ipm80cr type.
			get { return obj.dt(); }
			set { ((ipm80cr)obj).e(value); }
		}

		/// <summary>
		/// Raises OnConnectionStatus. The same pattern repeats in every raise method below: copy
		/// the arguments into a new args object, call the handler directly or through the invoker
		/// control, and convert any exception the handler throws into an engine error.
		/// </summary>
		void ISmtpEvents.a(string connectionEvent, int statusCode, string description) {
			if (onConnectionStatus != null) {
				SsmtpConnectionStatusEventArgs e = new SsmtpConnectionStatusEventArgs();
				e._ConnectionEvent = connectionEvent;
				e._StatusCode = statusCode;
				e._Description = description;
				try {
					// Marshalling happens only when a control is set and the current thread is not
					// that control's thread. Otherwise the handler runs inline.
					if (invoker != null && invoker.InvokeRequired) {
						lock(this) {
							// BeginInvoke queues the handler on the control's thread. The loop
							// then polls ipm80dq.a(this, 10) until the call completes, and
							// EndInvoke rethrows any exception the handler raised so the catch
							// below sees it.
							IAsyncResult ar = invoker.BeginInvoke(onConnectionStatus, new object[]{this, e});
							while (!ar.IsCompleted) ipm80dq.a(this, 10);
							invoker.EndInvoke(ar);
						}
					} else {
						// Runs every subscribed handler on the calling thread, in subscription
						// order.
						onConnectionStatus(this, e);
					}
				} catch (System.Exception ex) {
					// Code -1 and the "External application error: " prefix mark errors from user
					// handlers. For example, a handler throwing "bad" yields "External application
					// error: bad". OnError is then called directly, not through the invoker
					// control, before the error is handed to the engine.
					ipm80go oke = new ipm80go(ex, -1, "External application error: " + ex.Message);
					if (onError != null) {
						SsmtpErrorEventArgs e2 = new SsmtpErrorEventArgs();
						e2._ErrorCode = oke.b();
						e2._Description = oke.a();
						onError(this, e2);
					}
					((ipm80cr)obj).d(oke);
				}
			}
		}

		/// <summary>
		/// Raises OnEndTransfer with the transfer direction.
		/// </summary>
		void ISmtpEvents.b(int direction) {
			if (onEndTransfer != null) {
				SsmtpEndTransferEventArgs e = new SsmtpEndTransferEventArgs();
				// The direction value is passed through unchanged. This wrapper does not interpret
				// it.
				e._Direction = direction;
				try {
					if (invoker != null && invoker.InvokeRequired) {
						lock(this) {
							IAsyncResult ar = invoker.BeginInvoke(onEndTransfer, new object[]{this, e});
							while (!ar.IsCompleted) ipm80dq.a(this, 10);
							invoker.EndInvoke(ar);
						}
					} else {
						onEndTransfer(this, e);
					}
				} catch (System.Exception ex) {
					ipm80go oke = new ipm80go(ex, -1, "External application error: " + ex.Message);
					if (onError != null) {
						SsmtpErrorEventArgs e2 = new SsmtpErrorEventArgs();
						e2._ErrorCode = oke.b();
						e2._Description = oke.a();
						onError(this, e2);
					}
					((ipm80cr)obj).d(oke);
				}
			}
		}

		/// <summary>
		/// Raises OnError itself. If an OnError handler throws, the error is not reported to
		/// OnError again; it only goes to the engine.
		/// </summary>
		void ISmtpEvents.b(int errorCode, string description) {
			if (onError != null) {
				SsmtpErrorEventArgs e = new SsmtpErrorEventArgs();
				e._ErrorCode = errorCode;
				e._Description = description;
				try {
					if (invoker != null && invoker.InvokeRequired) {
						lock(this) {
							IAsyncResult ar = invoker.BeginInvoke(onError, new object[]{this, e});
							while (!ar.IsCompleted) ipm80dq.a(this, 10);
							invoker.EndInvoke(ar);
						}
					} else {
						onError(this, e);
					}
				} catch (System.Exception ex) {
					// The same -1 code and prefix as the other raise methods, but without a second
					// OnError call.
					ipm80go oke = new ipm80go(ex, -1, "External application error: " + ex.Message);
					((ipm80cr)obj).d(oke);
				}
			}
		}

		/// <summary>
		/// Raises OnExpand once per call with a single address.
		/// </summary>
		void ISmtpEvents.a(string address) {
			if (onExpand != null) {
				SsmtpExpandEventArgs e = new SsmtpExpandEventArgs();
				e._Address = address;
				try {
					if (invoker != null && invoker.InvokeRequired) {
						lock(this) {
							IAsyncResult ar = invoker.BeginInvoke(onExpand, new object[]{this, e});
							while (!ar.IsCompleted) ipm80dq.a(this, 10);
							invoker.EndInvoke(ar);
						}
					} else {
						onExpand(this, e);
					}
				} catch (System.Exception ex) {
					ipm80go oke = new ipm80go(ex, -1, "External application error: " + ex.Message);
					if (onError != null) {
						SsmtpErrorEventArgs e2 = new SsmtpErrorEventArgs();
						e2._ErrorCode = oke.b();
						e2._Description = oke.a();
						onError(this, e2);
					}
					((ipm80cr)obj).d(oke);
				}
			}
		}

		/// <summary>
		/// Raises OnPITrail with a direction and the message text, passed through unchanged.
		/// </summary>
		void ISmtpEvents.a(int direction, string message) {
			if (onPITrail != null) {
				SsmtpPITrailEventArgs e = new SsmtpPITrailEventArgs();
				e._Direction = direction;
				e._Message = message;
				try {
					if (invoker != null && invoker.InvokeRequired) {
						lock(this) {
							IAsyncResult ar = invoker.BeginInvoke(onPITrail, new object[]{this, e});
							while (!ar.IsCompleted) ipm80dq.a(this, 10);
							invoker.EndInvoke(ar);
						}
					} else {
						onPITrail(this, e);
					}
				} catch (System.Exception ex) {
					ipm80go oke = new ipm80go(ex, -1, "External application error: " + ex.Message);
					if (onError != null) {
						SsmtpErrorEventArgs e2 = new SsmtpErrorEventArgs();
						e2._ErrorCode = oke.b();
						e2._Description = oke.a();
						onError(this, e2);
					}
					((ipm80cr)obj).d(oke);
				}
			}
		}

		/// <summary>
		/// Raises OnStartTransfer. It pairs with the OnEndTransfer raise method through the same
		/// direction argument.
		/// </summary>
		void ISmtpEvents.a(int direction) {
			if (onStartTransfer != null) {
				SsmtpStartTransferEventArgs e = new SsmtpStartTransferEventArgs();
				e._Direction = direction;
				try {
					if (invoker != null && invoker.InvokeRequired) {
						lock(this) {
							IAsyncResult ar = invoker.BeginInvoke(onStartTransfer, new object[]{this, e});
							while (!ar.IsCompleted) ipm80dq.a(this, 10);
							invoker.EndInvoke(ar);
						}
					} else {
						onStartTransfer(this, e);
					}
				} catch (System.Exception ex) {
					ipm80go oke = new ipm80go(ex, -1, "External application error: " + ex.Message);
					if (onError != null) {
						SsmtpErrorEventArgs e2 = new SsmtpErrorEventArgs();
						e2._ErrorCode = oke.b();
						e2._Description = oke.a();
						onError(this, e2);
					}
					((ipm80cr)obj).d(oke);
				}
			}
		}

		/// <summary>
		/// Raises OnTransfer with a running byte count and percent value, both copied into the args
		/// as given.
		/// </summary>
		void ISmtpEvents.a(int direction, long bytesTransferred, int percentDone) {
			if (onTransfer != null) {
				SsmtpTransferEventArgs e = new SsmtpTransferEventArgs();
				e._Direction = direction;
				e._BytesTransferred = bytesTransferred;
				e._PercentDone = percentDone;
				try {
					if (invoker != null && invoker.InvokeRequired) {
						lock(this) {
							IAsyncResult ar = invoker.BeginInvoke(onTransfer, new object[]{this, e});
							while (!ar.IsCompleted) ipm80dq.a(this, 10);
							invoker.EndInvoke(ar);
						}
					} else {
						onTransfer(this, e);
					}
				} catch (System.Exception ex) {
					ipm80go oke = new ipm80go(ex, -1, "External application error: " + ex.Message);
					if (onError != null) {
						SsmtpErrorEventArgs e2 = new SsmtpErrorEventArgs();
						e2._ErrorCode = oke.b();
						e2._Description = oke.a();
						onError(this, e2);
					}
					((ipm80cr)obj).d(oke);
				}
			}
		}

		#endregion // SSMTP Methods
		#region SSMTP Properties

		/// <summary>The current selected certificate.</summary>
		[Browsable(true)]
		[Category("SSMTP")]
		[Description("The current selected certificate.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Editor(typeof(CertificateUITypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public Certificate Certificate {
			get {
				// Each read builds a new Certificate wrapper, so two reads give different objects
				// over the same engine value. An engine null reads as null.
				ipm80ep val = obj.a();
				return val != null ? new Certificate(val) : null;
			}
			set {
				try {
					// The inner value is passed through Unwrap, and assigning null passes null to
					// the engine.
					obj.a(value != null ? value.Unwrap() : null);
				} catch (ipm80go oke) {
					throw new IPWorksSMIMESsmtpException(oke);
				}
			}
		}

		/// <summary>
		/// The designer finds ShouldSerializeCertificate by naming convention and writes
		/// Certificate into designer code only when it is not null. Each check reads the property,
		/// which allocates a wrapper.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		private bool ShouldSerializeCertificate() { return this.Certificate != null; }

		/// <summary>A set of properties related to firewall access.</summary>
		[Browsable(true)]
		[Category("SSMTP")]
		[Description("A set of properties related to firewall access.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public Firewall Firewall {
			get {
				// Like Certificate, each read wraps the engine value in a new Firewall.
				ipm80bg val = obj.da();
				return val != null ? new Firewall(val) : null;
			}
			set {
				try {
					((ipm80gb)obj).a(value != null ? value.Unwrap() : null);
				} catch (ipm80go oke) {
					throw new IPWorksSMIMESsmtpException(oke);
				}
			}
		}

		/// <summary>
		/// Firewall is serialized only when the getter returns a wrapper.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		private bool ShouldSerializeFirewall() { return this.Firewall != null; }

		/// <summary>Collection of RFC822-encoded headers of the message.</summary>
		[Browsable(false)]
		[Category("SSMTP")]
		[Description("Collection of RFC822-encoded headers of the message.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public HeaderList MessageHeaders {
			// Each read returns a new HeaderList over the engine's data. The second constructor
			// argument is true here and false for MessageRecipients.
			get { return new HeaderList(obj.be(), true); }
		}

		/// <summary>The collection of recipients of the message.</summary>
		[Browsable(true)]
		[Category("SSMTP")]
		[Description("The collection of recipients of the message.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public MessageRecipientList MessageRecipients {
			// Each read builds a new MessageRecipientList over the engine's recipient data.
			get { return new MessageRecipientList(obj.bd(), false); }
		}

		/// <summary>A switch allowing the component to use ESMTP features (SMTP extensions).</summary>
		[Browsable(false)]
		[Category("SSMTP")]
		[Description("A switch allowing the component to use ESMTP features (SMTP extensions).")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DefaultValue(true)]
		public bool AllowExtensions {
			get {
				return obj.ax();
			}
			// The setter pattern used by every writable property: engine ipm80go errors come back
			// as the public exception type, while other exceptions, and any exception from a
			// getter, pass through unwrapped.
			set {
				try {
					obj.d(value);
				} catch (ipm80go oke) {
					throw new IPWorksSMIMESsmtpException(oke);
				}
			}
		}

		/// <summary>The authentication mechanism to be used when connecting to the mail server.</summary>
		[Browsable(true)]
		[Category("SSMTP")]
		[Description("The authentication mechanism to be used when connecting to the mail server.")]
		[DefaultValue(SsmtpAuthMechanisms.amUserPassword)]
		public SsmtpAuthMechanisms AuthMechanism {
			get {
				// The engine integer is cast straight to the enum. C# does not check the cast, so
				// a value with no named member still comes through.
				return (SsmtpAuthMechanisms) obj.ce();
			}
			set {
				try {
					// The setter passes the enum's underlying integer to the same member the
					// constructor called with 0.
					obj.q((int) value);
				} catch (ipm80go oke) {
					throw new IPWorksSMIMESsmtpException(oke);
				}
			}
		}

		/// <summary>A comma separated list of addresses for blind carbon copies (optional).</summary>
		[Browsable(true)]
		[Category("SSMTP")]
		[Description("A comma separated list of addresses for blind carbon copies (optional).")]
		[DefaultValue("")]
		public string BCc {
			get {
				return obj.bb();
			}
			set {
				try {
					obj.v(value);
				} catch (ipm80go oke) {
					throw new IPWorksSMIMESsmtpException(oke);
				}
			}
		}

		/// <summary>A comma separated list of addresses for carbon copies (optional).</summary>
		[Browsable(true)]
		[Category("SSMTP")]
		[Description("A comma separated list of addresses for carbon copies (optional).")]
		[DefaultValue("")]
		public string Cc {
			get {
				return obj.bm();
			}
			set {
				try {
					obj.ae(value);
				} catch (ipm80go oke) {
					throw new IPWorksSMIMESsmtpException(oke);
				}
			}
		}

		/// <summary>Can be used to send additional commands directly to the server.</summary>
		[Browsable(false)]
		[Category("SSMTP")]
		[Description("Can be used to send additional commands directly to the server.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DefaultValue("")]
		public string Command {
			// Always returns "", whatever was last written, so the property behaves as write-only.
			get {
				return "";
			}
			set {
				try {
					// Each assignment passes the value on to the engine, so assigning the same
					// text twice calls the engine twice.
					obj.r(value);
				} catch (ipm80go oke) {
					throw new IPWorksSMIMESsmtpException(oke);
				}
			}
		}

		/// <summary>Shows whether the component is connected.</summary>
		[Browsable(false)]
		[Category("SSMTP")]
		[Description("Shows whether the component is connected.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DefaultValue(false)]
		public bool Connected {
			get {
				return obj.c0();
			}
			set {
				// Writes go through the engine's ipm80gb type, like Firewall.
				try {
					((ipm80gb)obj).j(value);
				} catch (ipm80go oke) {
					throw new IPWorksSMIMESsmtpException(oke);
				}
			}
		}

		/// <summary>Email address to send a delivery notification to.</summary>
		[Browsable(true)]
		[Category("SSMTP")]
		[Description("Email address to send a delivery notification to.")]
		[DefaultValue("")]
		public string DeliveryNotificationTo {
			get {
				return obj.ao();
			}
			set {
				try {
					obj.t(value);
				} catch (ipm80go oke) {
					throw new IPWorksSMIMESsmtpException(oke);
				}
			}
		}

		/// <summary>Textual description of the encrypting algorithm.</summary>
		[Browsable(true)]
		[Category("SSMTP")]
		[Description("Textual description of the encrypting algorithm.")]
		[DefaultValue("3DES")]
		public string EncryptingAlgorithm {
			get {
				return obj.g();
			}
			set {
				try {
					obj.b(value);
				} catch (ipm80go oke) {
					throw new IPWorksSMIMESsmtpException(oke);
				}
			}
		}

		/// <summary>The email address of the sender (required).</summary>
		[Browsable(true)]
		[Category("SSMTP")]
		[Description("The email address of the sender (required).")]
		[DefaultValue("")]
		public string From {
			get {
				// The @ prefix lets C#'s keyword as serve as a member name. The same engine name
				// with a string argument appears in Config.
				return obj.@as();
			}
			set {
				try {
					obj.l(value);
				} catch (ipm80go oke) {
					throw new IPWorksSMIMESsmtpException(oke);
				}
			}
		}

		/// <summary>The current status of the component.</summary>
		[Browsable(true)]
		[Category("SSMTP")]
		[Description("The current status of the component.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[ReadOnly(true)]
		[DefaultValue(true)]
		public bool Idle {
			// Read-only: there is no setter, and ReadOnly(true) also makes the designer grid
			// display it as locked.
			get {
				return obj.m();
			}
		}

		/// <summary>Importance of the mail message (optional).</summary>
		[Browsable(true)]
		[Category("SSMTP")]
		[Description("Importance of the mail message (optional).")]
		[DefaultValue(SsmtpImportances.miUnspecified)]
		public SsmtpImportances Importance {
			get {
				return (SsmtpImportances) obj.a6();
			}
			set {
				try {
					obj.n((int) value);
				} catch (ipm80go oke) {
					throw new IPWorksSMIMESsmtpException(oke);
				}
			}
		}

		/// <summary>Specifies whether to include the signer's certificate with the signed message.</summary>
		[Browsable(true)]
		[Category("SSMTP")]
		[Description("Specifies whether to include the signer's certificate with the signed message.")]
		[DefaultValue(true)]
		public bool IncludeCertificate {
			get {
				return obj.b();
			}
			set {
				try {
					obj.a(value);
				} catch (ipm80go oke) {
					throw new IPWorksSMIMESsmtpException(oke);
				}
			}
		}

		/// <summary>Specifies whether to include the signer's certificate chain with the signed message.</summary>
		[Browsable(true)]
		[Category("SSMTP")]
		[Description("Specifies whether to include the signer's certificate chain with the signed message.")]
		[DefaultValue(false)]
		public bool IncludeChain {
			get {
				return obj.f();
			}
			set {
				try {
					obj.b(value);
				} catch (ipm80go oke) {
					throw new IPWorksSMIMESsmtpException(oke);
				}
			}
		}

		/// <summary>The last reply from the server.</summary>
		[Browsable(true)]
		[Category("SSMTP")]
		[Description("The last reply from the server.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[ReadOnly(true)]
		[DefaultValue("")]
		public string LastReply {
			get {
				// Read-only text from the engine. There is no way to assign it from here.
				return obj.ci();
			}
		}

		/// <summary>The name of the local host or user-assigned IP interface through which connections are initiated or accepted.</summary>
		[Browsable(true)]
		[Category("SSMTP")]
		[Description("The name of the local host or user-assigned IP interface through which connections are initiated or accepted.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DefaultValue("")]
		public string LocalHost {
			get {
				return obj.cr();
			}
			set {
				try {
					obj.al(value);
				} catch (ipm80go oke) {
					throw new IPWorksSMIMESsmtpException(oke);
				}
			}
		}

		/// <summary>The server port for SMTP (default 25).</summary>
		[Browsable(false)]
		[Category("SSMTP")]
		[Description("The server port for SMTP (default 25).")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DefaultValue(25)]
		public int MailPort {
			// DefaultValue here only tells the designer when to skip serialization. The
			// constructor makes no call through this member.
			get {
				return obj.ar();
			}
			set {
				try {
					obj.j(value);
				} catch (ipm80go oke) {
					throw new IPWorksSMIMESsmtpException(oke);
				}
			}
		}

		/// <summary>The name or address of a mail server (mail relay).</summary>
		[Browsable(true)]
		[Category("SSMTP")]
		[Description("The name or address of a mail server (mail relay).")]
		[DefaultValue("")]
		public string MailServer {
			get {
				return obj.bf();
			}
			set {
				try {
					obj.m(value);
				} catch (ipm80go oke) {
					throw new IPWorksSMIMESsmtpException(oke);
				}
			}
		}

		/// <summary>The Date of the mail message (optional).</summary>
		[Browsable(false)]
		[Category("SSMTP")]
		[Description("The Date of the mail message (optional).")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DefaultValue("")]
		public string MessageDate {
			get {
				return obj.bl();
			}
			set {
				try {
					obj.u(value);
				} catch (ipm80go oke) {
					throw new IPWorksSMIMESsmtpException(oke);
				}
			}
		}

		/// <summary>String representation of RFC822-encoded headers of the message.</summary>
		[Browsable(true)]
		[Category("SSMTP")]
		[Description("String representation of RFC822-encoded headers of the message.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[ReadOnly(true)]
		[DefaultValue("")]
		public string MessageHeadersString {
			get {
				// Read-only. It is a string form read from the engine separately from the
				// MessageHeaders collection.
				return obj.al();
			}
		}

		/// <summary>The MessageId for the message.</summary>
		[Browsable(false)]
		[Category("SSMTP")]
		[Description("The MessageId for the message.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DefaultValue("*")]
		public string MessageId {
			get {
				return obj.au();
			}
			set {
				try {
					obj.ah(value);
				} catch (ipm80go oke) {
					throw new IPWorksSMIMESsmtpException(oke);
				}
			}
		}

		/// <summary>The full text of the message to send (without headers).</summary>
		[Browsable(true)]
		[Category("SSMTP")]
		[Description("The full text of the message to send (without headers).")]
		[DefaultValue("")]
		public string MessageText {
			get {
				return obj.i();
			}
			set {
				try {
					obj.d(value);
				} catch (ipm80go oke) {
					throw new IPWorksSMIMESsmtpException(oke);
				}
			}
		}

		/// <summary>An RFC 822 compliant string consisting of extra headers.</summary>
		[Browsable(false)]
		[Category("SSMTP")]
		[Description("An RFC 822 compliant string consisting of extra headers.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DefaultValue("")]
		public string OtherHeaders {
			get {
				return obj.dk();
			}
			set {
				try {
					obj.x(value);
				} catch (ipm80go oke) {
					throw new IPWorksSMIMESsmtpException(oke);
				}
			}
		}

		/// <summary>A password for logon to the MailServer.</summary>
		[Browsable(false)]
		[Category("SSMTP")]
		[Description("A password for logon to the MailServer.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DefaultValue("")]
		public string Password {
			get {
				return obj.ap();
			}
			set {
				try {
					obj.ab(value);
				} catch (ipm80go oke) {
					throw new IPWorksSMIMESsmtpException(oke);
				}
			}
		}

		/// <summary>Priority of the mail message (optional).</summary>
		[Browsable(true)]
		[Category("SSMTP")]
		[Description("Priority of the mail message (optional).")]
		[DefaultValue(SsmtpPriorities.epUnspecified)]
		public SsmtpPriorities Priority {
			get {
				// Cast like AuthMechanism, so an engine value with no named member comes through
				// as that number.
				return (SsmtpPriorities) obj.ak();
			}
			set {
				try {
					obj.o((int) value);
				} catch (ipm80go oke) {
					throw new IPWorksSMIMESsmtpException(oke);
				}
			}
		}

		/// <summary>Email address to send a read receipt to.</summary>
		[Browsable(true)]
		[Category("SSMTP")]
		[Description("Email address to send a read receipt to.")]
		[DefaultValue("")]
		public string ReadReceiptTo {
			get {
				return obj.an();
			}
			set {
				try {
					obj.q(value);
				} catch (ipm80go oke) {
					throw new IPWorksSMIMESsmtpException(oke);
				}
			}
		}

		/// <summary>A mail address to reply to (optional).</summary>
		[Browsable(true)]
		[Category("SSMTP")]
		[Description("A mail address to reply to (optional).")]
		[DefaultValue("")]
		public string ReplyTo {
			get {
				return obj.bg();
			}
			set {
				try {
					obj.o(value);
				} catch (ipm80go oke) {
					throw new IPWorksSMIMESsmtpException(oke);
				}
			}
		}

		/// <summary>Sets the Return-Path to be used for sending email.</summary>
		[Browsable(true)]
		[Category("SSMTP")]
		[Description("Sets the Return-Path to be used for sending email.")]
		[DefaultValue("")]
		public string ReturnPath {
			get {
				return obj.bi();
			}
			set {
				try {
					obj.af(value);
				} catch (ipm80go oke) {
					throw new IPWorksSMIMESsmtpException(oke);
				}
			}
		}

		/// <summary>A comma separated list of addresses for destinations (required).</summary>
		[Browsable(true)]
		[Category("SSMTP")]
		[Description("A comma separated list of addresses for destinations (required).")]
		[DefaultValue("")]
		public string SendTo {
			get {
				return obj.av();
			}
			set {
				try {
					obj.aa(value);
				} catch (ipm80go oke) {
					throw new IPWorksSMIMESsmtpException(oke);
				}
			}
		}

		/// <summary>Sensitivity of the mail message (optional).</summary>
		[Browsable(true)]
		[Category("SSMTP")]
		[Description("Sensitivity of the mail message (optional).")]
		[DefaultValue(SsmtpSensitivities.esUnspecified)]
		public SsmtpSensitivities Sensitivity {
			get {
				return (SsmtpSensitivities) obj.bk();
			}
			set {
				try {
					obj.l((int) value);
				} catch (ipm80go oke) {
					throw new IPWorksSMIMESsmtpException(oke);
				}
			}
		}

		/// <summary>Textual description of the signature hash algorithm.</summary>
		[Browsable(true)]
		[Category("SSMTP")]
		[Description("Textual description of the signature hash algorithm.")]
		[DefaultValue("SHA1")]
		public string SigningAlgorithm {
			get {
				// The constructor set this through the same member with "SHA1".
				return obj.c();
			}
			set {
				try {
					obj.a(value);
				} catch (ipm80go oke) {
					throw new IPWorksSMIMESsmtpException(oke);
				}
			}
		}

		/// <summary>The subject of the mail message (optional).</summary>
		[Browsable(true)]
		[Category("SSMTP")]
		[Description("The subject of the mail message (optional).")]
		[DefaultValue("")]
		public string Subject {
			get {
				return obj.a1();
			}
			set {
				try {
					obj.p(value);
				} catch (ipm80go oke) {
					throw new IPWorksSMIMESsmtpException(oke);
				}
			}
		}

		/// <summary>A timeout for the component.</summary>
		[Browsable(true)]
		[Category("SSMTP")]
		[Description("A timeout for the component.")]
		[DefaultValue(60)]
		public int Timeout {
			get {
				return obj.dm();
			}
			set {
				try {
					// The constructor calls this member with 60.
					obj.bb(value);
				} catch (ipm80go oke) {
					throw new IPWorksSMIMESsmtpException(oke);
				}
			}
		}

		/// <summary>A user id to login as in the MailServer.</summary>
		[Browsable(false)]
		[Category("SSMTP")]
		[Description("A user id to login as in the MailServer.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DefaultValue("")]
		public string User {
			get {
				return obj.aj();
			}
			set {
				try {
					obj.z(value);
				} catch (ipm80go oke) {
					throw new IPWorksSMIMESsmtpException(oke);
				}
			}
		}

		#endregion // SSMTP Properties


		#region Public Methods
		public void AddRecipientCert(byte[] certEncoded) {
			// Runs before the try, so its errors are not wrapped. rtk_pass is set only after the
			// call returns, so if it throws, the next public method repeats the check. Once it
			// succeeds, no method of this instance repeats it.
			if (!rtk_pass) { ipm80x.a(0x17, typeof(Ssmtp), rtk); rtk_pass = true; }

			try {
				// The byte array reaches the engine unchanged. Each call is a separate engine
				// call.
				obj.a(certEncoded);
			} catch (ipm80go oke) {
				throw new IPWorksSMIMESsmtpException(oke);
			}
		}

		/// <summary>
		/// Returns whatever string the engine gives back for the configuration text.
		/// </summary>
		public string Config(string configurationString) {
			if (!rtk_pass) { ipm80x.a(0x17, typeof(Ssmtp), rtk); rtk_pass = true; }

			try {
				// This is the string overload of the same @as name From's getter uses; the escape
				// lets the keyword serve as an identifier.
				return obj.@as(configurationString);
			} catch (ipm80go oke) {
				throw new IPWorksSMIMESsmtpException(oke);
			}
		}

		/// <summary>Starts an SMTP session.</summary>
		public void Connect() {
			if (!rtk_pass) { ipm80x.a(0x17, typeof(Ssmtp), rtk); rtk_pass = true; }

			try {
				// Engine ipm80go failures while connecting come back as the public exception type.
				obj.at();
			} catch (ipm80go oke) {
				throw new IPWorksSMIMESsmtpException(oke);
			}
		}

		/// <summary>Closes the current SMTP session.</summary>
		public void Disconnect() {
			if (!rtk_pass) { ipm80x.a(0x17, typeof(Ssmtp), rtk); rtk_pass = true; }

			try {
				obj.n();
			} catch (ipm80go oke) {
				throw new IPWorksSMIMESsmtpException(oke);
			}
		}

		/// <summary>Processes events from the internal message queue.</summary>
		public void DoEvents() {
			if (!rtk_pass) { ipm80x.a(0x17, typeof(Ssmtp), rtk); rtk_pass = true; }

			try {
				// Any event callbacks this triggers run through the raise methods above, with the
				// same invoker handling.
				obj.dg();
			} catch (ipm80go oke) {
				throw new IPWorksSMIMESsmtpException(oke);
			}
		}

		/// <summary>Encrypts the message.</summary>
		public void Encrypt() {
			if (!rtk_pass) { ipm80x.a(0x17, typeof(Ssmtp), rtk); rtk_pass = true; }

			try {
				obj.e();
			} catch (ipm80go oke) {
				throw new IPWorksSMIMESsmtpException(oke);
			}
		}

		/// <summary>Returns a list of aliases for a given e-mail address (sent with the SMTP EXPN command).</summary>
		public void Expand(string emailAddress) {
			if (!rtk_pass) { ipm80x.a(0x17, typeof(Ssmtp), rtk); rtk_pass = true; }

			try {
				// The OnExpand raise method takes one address per call.
				obj.w(emailAddress);
			} catch (ipm80go oke) {
				throw new IPWorksSMIMESsmtpException(oke);
			}
		}

		/// <summary>Interrupt the current method.</summary>
		public void Interrupt() {
			if (!rtk_pass) { ipm80x.a(0x17, typeof(Ssmtp), rtk); rtk_pass = true; }

			try {
				obj.bc();
			} catch (ipm80go oke) {
				throw new IPWorksSMIMESsmtpException(oke);
			}
		}

		/// <summary>Sends the messages from the internal message queue stored in queueDir.</summary>
		public void ProcessQueue(string queueDir) {
			if (!rtk_pass) { ipm80x.a(0x17, typeof(Ssmtp), rtk); rtk_pass = true; }

			try {
				// The directory string is passed through without checks here.
				obj.ad(queueDir);
			} catch (ipm80go oke) {
				throw new IPWorksSMIMESsmtpException(oke);
			}
		}

		/// <summary>
		/// Returns the engine's result string for the given queue directory.
		/// </summary>
		public string Queue(string queueDir) {
			if (!rtk_pass) { ipm80x.a(0x17, typeof(Ssmtp), rtk); rtk_pass = true; }

			try {
				return obj.n(queueDir);
			} catch (ipm80go oke) {
				throw new IPWorksSMIMESsmtpException(oke);
			}
		}

		/// <summary>Forces all messages headers to their default value.</summary>
		public void ResetHeaders() {
			if (!rtk_pass) { ipm80x.a(0x17, typeof(Ssmtp), rtk); rtk_pass = true; }

			try {
				obj.ay();
			} catch (ipm80go oke) {
				throw new IPWorksSMIMESsmtpException(oke);
			}
		}

		/// <summary>Initiates the sending of the mail message.</summary>
		public void Send() {
			if (!rtk_pass) { ipm80x.a(0x17, typeof(Ssmtp), rtk); rtk_pass = true; }

			try {
				// Like the other methods, only ipm80go errors are wrapped. Exceptions from
				// marshalled handlers have already been converted inside the raise methods.
				obj.co();
			} catch (ipm80go oke) {
				throw new IPWorksSMIMESsmtpException(oke);
			}
		}

		/// <summary>Sends a message to the terminal (console) and email address(es) simultaneously.</summary>
		public void SendToTerminalAndEmail() {
			if (!rtk_pass) { ipm80x.a(0x17, typeof(Ssmtp), rtk); rtk_pass = true; }

			try {
				obj.aq();
			} catch (ipm80go oke) {
				throw new IPWorksSMIMESsmtpException(oke);
			}
		}

		/// <summary>Sends a message to the terminal (console) only.</summary>
		public void SendToTerminalOnly() {
			if (!rtk_pass) { ipm80x.a(0x17, typeof(Ssmtp), rtk); rtk_pass = true; }

			try {
				obj.bh();
			} catch (ipm80go oke) {
				throw new IPWorksSMIMESsmtpException(oke);
			}
		}

		/// <summary>Sends a message to either the terminal or email address(es).</summary>
		public void SendToTerminalOrEmail() {
			if (!rtk_pass) { ipm80x.a(0x17, typeof(Ssmtp), rtk); rtk_pass = true; }

			try {
				obj.a4();
			} catch (ipm80go oke) {
				throw new IPWorksSMIMESsmtpException(oke);
			}
		}

		/// <summary>Sets a Stream object containing the message.</summary>
		public void SetMessageStream(System.IO.Stream messageStream) {
			if (!rtk_pass) { ipm80x.a(0x17, typeof(Ssmtp), rtk); rtk_pass = true; }

			try {
				// The caller's stream is wrapped by ipm80a.a before the engine receives it.
				obj.b(ipm80a.a(messageStream));
			} catch (ipm80go oke) {
				throw new IPWorksSMIMESsmtpException(oke);
			}
		}

		/// <summary>Signs the message.</summary>
		public void Sign() {
			if (!rtk_pass) { ipm80x.a(0x17, typeof(Ssmtp), rtk); rtk_pass = true; }

			try {
				obj.d();
			} catch (ipm80go oke) {
				throw new IPWorksSMIMESsmtpException(oke);
			}
		}

		/// <summary>Signs and encrypts the message.</summary>
		public void SignAndEncrypt() {
			if (!rtk_pass) { ipm80x.a(0x17, typeof(Ssmtp), rtk); rtk_pass = true; }

			try {
				obj.h();
			} catch (ipm80go oke) {
				throw new IPWorksSMIMESsmtpException(oke);
			}
		}

		/// <summary>Verifies that the email address specified is valid (sent with the SMTP VRFY command).</summary>
		public void Verify(string emailAddress) {
			if (!rtk_pass) { ipm80x.a(0x17, typeof(Ssmtp), rtk); rtk_pass = true; }

			try {
				// The address is passed to the engine unchanged.
				obj.y(emailAddress);
			} catch (ipm80go oke) {
				throw new IPWorksSMIMESsmtpException(oke);
			}
		}

		#endregion // Public Methods


	}
}
