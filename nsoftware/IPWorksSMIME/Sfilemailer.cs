/*
 * Provides a mail-sending component that designers and application code can use. It is a thin
 * layer over an internal engine held in obj. Most public properties, and every method in the
 * Methods region, forward to a single engine member, and ipm80go failures are rethrown as
 * IPWorksSMIMESfilemailerException. The engine reports back through the explicit IFilemailerEvents
 * methods, which fill an event-args object and raise the matching public event, marshalled onto a
 * Control's thread when InvokeThrough needs it. The constructor validates a license, and every
 * public method runs a once-per-instance runtime license check before it does its work.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Runtime.CompilerServices;

using nsoftware.IPWorksSMIME;

using nsoftware;
using nsoftware.core;
using nsoftware.core.j2cs;

namespace nsoftware.IPWorksSMIME {
  /// <summary>
  /// OnTransfer is the event a designer opens by default. The LicenseProvider attribute names the
  /// provider that LicenseManager.Validate consults for this type in the constructor.
  /// </summary>
  [DefaultEvent("OnTransfer")]
  [LicenseProvider(typeof(SfilemailerExtraValues))]
  public class Sfilemailer : System.ComponentModel.Component, ISfilemailerHost {
    /// <summary>
    /// The engine that holds every setting and does the work. It is built in the constructor with
    /// this component passed as both arguments. Nearly every member below reads or writes through
    /// it, so it must exist before any property or method is used.
    /// </summary>
    internal SfilemailerEngine obj;
    /// <summary>
    /// The runtime license key. Null or empty means it is not set, and then the RuntimeLicense
    /// getter tries to derive one. EnsureRuntimeLicense passes it on as it stands, null included.
    /// </summary>
    private string rtk;
    /// <summary>
    /// Holds the License returned by LicenseManager.Validate on the non-web path. It stays null on
    /// the web path and when ipm80cr.a() is true. MyDispose releases it.
    /// </summary>
    private System.ComponentModel.License lob;

    /// <summary>
    /// This is the only member that touches System.Web. Because the reference sits in its own
    /// method, GetHttpContext's try surrounds the call that reaches it.
    /// </summary>
    private static object GetHttpContextBase() {
      return System.Web.HttpContext.Current;
    }

    /// <summary>
    /// Returns the current HttpContext. It returns null outside a request or when the call throws
    /// for any reason, such as System.Web failing to load. The constructor takes null to mean the
    /// ordinary, non-web license path.
    /// </summary>
    private static object GetHttpContext() {
      try {
        return GetHttpContextBase();
      } catch (Exception) {
        return null;
      }
    }

    /// <summary>
    /// Constructor for code and designers. It passes null, so the component is added to no
    /// container.
    /// </summary>
    public Sfilemailer() : this(null) {
    }

    /// <summary>
    /// Set to true once the runtime license check counts as done. The constructor sets it when
    /// ipm80cr.a() is true; otherwise EnsureRuntimeLicense sets it after its first check returns
    /// without throwing.
    /// </summary>
    private bool rtk_pass = false;
    /// <summary>
    /// Order matters here: register with the container, build the engine, push the initial values
    /// into it, then validate the license. Validation comes last, so a LicenseException on the
    /// desktop path leaves a component that is already registered and has a live engine.
    /// </summary>
    public Sfilemailer(System.ComponentModel.IContainer container) {
      if (container != null)
        container.Add(this);
      // An ipm80go thrown by the engine constructor or by any initial setter is swallowed, and the
      // setters after it do not run. Exceptions of other types propagate out of the constructor.
      try {
        obj = new SfilemailerEngine(this, this);
        // Each initial value goes through the same engine setter a public property uses: q(0)
        // AuthMechanism, v BCc, ae Cc, t DeliveryNotificationTo, b("3DES") EncryptingAlgorithm, l
        // From, n(0) Importance, a(false) IncludeChain, m MailServer, d MessageText, o(0)
        // Priority, q("") ReadReceiptTo, o("") ReplyTo, aa SendTo, l(0) Sensitivity, a("SHA1")
        // SigningAlgorithm, p Subject, bb(60) Timeout. Overloads are told apart by argument type,
        // so q(0) and q("") set different properties.
        obj.q(0);
        obj.v("");
        obj.ae("");
        obj.t("");
        obj.b("3DES");
        obj.l("");
        obj.n(0);
        obj.a(false);
        obj.m("");
        obj.d("");
        obj.o(0);
        obj.q("");
        obj.o("");
        obj.aa("");
        obj.l(0);
        obj.a("SHA1");
        obj.p("");
        obj.bb(60);
      } catch (ipm80go) {
      }
      // When ipm80cr.a() is true, no license is validated here, and the per-method runtime check
      // is marked done from the start.
      if (ipm80cr.a()) {
        rtk_pass = true;
      } else {
        // Web path: at runtime, inside a request, validation runs under a license context that is
        // swapped in for the moment.
        if (GetHttpContext() != null && LicenseManager.CurrentContext.UsageMode == LicenseUsageMode.Runtime) {
          // LicenseManager.CurrentContext is static and shared by the whole process. Locking on
          // the LicenseManager type serialises this swap with the same swap in instances built on
          // other threads.
          lock (typeof(LicenseManager)) {
            LicenseContext lc = LicenseManager.CurrentContext;
            try {
              try {
                // LockContext with licenseManagerLock stops other code from changing
                // CurrentContext until the matching UnlockContext in the finally block.
                LicenseManager.CurrentContext = new ipm80hf();
                LicenseManager.LockContext(licenseManagerLock);

                // The returned License is discarded and any exception is swallowed. On this path a
                // failed validation does not stop construction, and lob stays null.
                LicenseManager.Validate(typeof(Sfilemailer), this);
              } catch (Exception) {
              }
            } finally {
              // Unlocking comes before restoring because a locked context cannot be reassigned.
              // Together the two lines put back the caller's context even when validation throws.
              LicenseManager.UnlockContext(licenseManagerLock);
              LicenseManager.CurrentContext = lc;
            }
          }
        } else {
          // Desktop or design-time path: LicenseManager.Validate throws LicenseException when no
          // valid license is granted, which makes construction fail. The License it returns is
          // kept so MyDispose can release it.
          lob = LicenseManager.Validate(typeof(Sfilemailer), this);
        }
      }
    }

    /// <summary>
    /// Releases the license first, then the engine. Setting lob to null makes a second call skip
    /// the license dispose.
    /// </summary>
    private void MyDispose() {
      if (lob != null) {
        lob.Dispose();
        lob = null;
      }
      obj.Dispose();
    }
    /// <summary>
    /// Static, so the lock and unlock calls in every instance use the same key object.
    /// UnlockContext must get the key that locked the context.
    /// </summary>
    private static readonly object licenseManagerLock = new object();

    /// <summary>
    /// Runs the runtime license check once per instance. Each public method calls it before its own
    /// try block. A failure here therefore comes out as whatever ipm80x.a throws, not as
    /// IPWorksSMIMESfilemailerException, and rtk_pass stays false so the next call checks again.
    /// </summary>
    private void EnsureRuntimeLicense() {
      if (!rtk_pass) {
        ipm80x.a(41, typeof(Sfilemailer), rtk);
        rtk_pass = true;
      }
    }

    #region Component Designer Support
    /// <summary>
    /// Runtime license key (derived automatically from the development license).
    /// </summary>
    [Category("SFileMailer")]
    [Description("Runtime license key (derived automatically from the development license).")]
    [DefaultValue("")]
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public string RuntimeLicense {
      // Returns the cached key when one is set. Otherwise it tries to derive one with ipm80x.a and
      // caches the result. A failed derivation is swallowed and the getter returns an empty
      // string, never null.
      get {
        if (rtk != null && rtk.Length > 0)
          return rtk;
        try {
          // e is passed by reference and is not read afterwards.
          int e = 0;
          rtk = ipm80x.a(41, typeof(Sfilemailer), ref e);
        } catch (Exception) {
        }
        return rtk == null ? "" : rtk;
      }
      // Null and empty values are ignored and the current key stays. The value "-" clears the key:
      // its length passes the first test, so rtk briefly holds "-", then the second test sets it
      // to null, and the next get derives the key again.
      set {
        if (value != null && value.Length > 0)
          this.rtk = value;
        if (value == "-")
          this.rtk = null;
      }
    }

    /// <summary>
    /// MyDispose runs whether disposing is true or false. The finally block makes base.Dispose run
    /// even when the engine's Dispose throws.
    /// </summary>
    protected override void Dispose(bool disposing) {
      try {
        MyDispose();
      } finally {
        base.Dispose(disposing);
      }
    }

    /// <summary>
    /// Information shown in the designer. The getter returns fixed text and the setter discards
    /// whatever it is given.
    /// </summary>
    [DefaultValue("IP*Works! S/MIME V8 - www.nsoftware.example")]
    [Description("Information about the component. Click to visit the product web page.")]
    [ParenthesizePropertyName(true)]
    [Editor(typeof(AboutSfilemailerTypeEditor), typeof(UITypeEditor))]
    public string About {
      get {
        return "IP*Works! S/MIME V8 [Build 3477]";
      }
      set {
      }
    }
    #endregion

    #region Events
    /// <summary>
    /// Each event keeps its handlers in a private delegate field. The add and remove accessors are
    /// Synchronized, which locks this instance, so subscribing from several threads at once does
    /// not lose handlers.
    /// </summary>
    public delegate void OnConnectionStatusHandler(object sender, SfilemailerConnectionStatusEventArgs e);
    private OnConnectionStatusHandler connectionStatusHandler;
    [Description("Fired to indicate changes in connection state.")]
    public event OnConnectionStatusHandler OnConnectionStatus {
      [MethodImpl(MethodImplOptions.Synchronized)]
      add { connectionStatusHandler += value; }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove { connectionStatusHandler -= value; }
    }
    public delegate void OnEndTransferHandler(object sender, SfilemailerEndTransferEventArgs e);
    private OnEndTransferHandler endTransferHandler;
    [Description("Fired when the message text completes transferring.")]
    public event OnEndTransferHandler OnEndTransfer {
      [MethodImpl(MethodImplOptions.Synchronized)]
      add { endTransferHandler += value; }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove { endTransferHandler -= value; }
    }
    /// <summary>
    /// OnError is raised for errors the engine reports. It is also raised directly on the current
    /// thread whenever another event's handler throws.
    /// </summary>
    public delegate void OnErrorHandler(object sender, SfilemailerErrorEventArgs e);
    private OnErrorHandler errorHandler;
    [Description("Information about errors during data delivery.")]
    public event OnErrorHandler OnError {
      [MethodImpl(MethodImplOptions.Synchronized)]
      add { errorHandler += value; }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove { errorHandler -= value; }
    }
    public delegate void OnPITrailHandler(object sender, SfilemailerPITrailEventArgs e);
    private OnPITrailHandler piTrailHandler;
    [Description("Traces the commands sent to the mail server, and the respective replies.")]
    public event OnPITrailHandler OnPITrail {
      [MethodImpl(MethodImplOptions.Synchronized)]
      add { piTrailHandler += value; }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove { piTrailHandler -= value; }
    }
    public delegate void OnStartTransferHandler(object sender, SfilemailerStartTransferEventArgs e);
    private OnStartTransferHandler startTransferHandler;
    [Description("Fired when the message text starts transferring.")]
    public event OnStartTransferHandler OnStartTransfer {
      [MethodImpl(MethodImplOptions.Synchronized)]
      add { startTransferHandler += value; }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove { startTransferHandler -= value; }
    }
    /// <summary>
    /// OnTransfer reports progress and is the designer default event, as set by DefaultEvent above.
    /// </summary>
    public delegate void OnTransferHandler(object sender, SfilemailerTransferEventArgs e);
    private OnTransferHandler transferHandler;
    [Description("Fired while the message text gets transferred to MailServer.")]
    public event OnTransferHandler OnTransfer {
      [MethodImpl(MethodImplOptions.Synchronized)]
      add { transferHandler += value; }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove { transferHandler -= value; }
    }

    /// <summary>
    /// When this is set and InvokeRequired is true on the firing thread, handlers run on the
    /// control's thread. When it is null, handlers run on whichever thread the engine fires from.
    /// </summary>
    private System.Windows.Forms.Control invoker;
    private readonly object invokeLock = new object(); // not this: the Synchronized event accessors lock it
    [Description("If set to a valid Control, all event calls are synchronized through it.")]
    [DefaultValue(null)]
    [Browsable(true)]
    public System.Windows.Forms.Control InvokeThrough {
      get {
        return invoker;
      }
      set {
        invoker = value;
      }
    }

    [Browsable(false)]
    [Description("Gets or sets an object that can be used to synchronize access to this component.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public object SyncRoot {
      // Both accessors go straight to the engine; this class stores no sync object of its own.
      get {
        return obj.dt();
      }
      set {
        ((ipm80cr) obj).e(value);
      }
    }

    #region Firing Events
    /// <summary>
    /// Engine callback for connection-state changes. All six firing methods share one pattern: with
    /// no subscriber nothing is built. Otherwise the args are filled and the handler is called
    /// directly, or, when invoker needs it, through BeginInvoke on the control's thread. In that
    /// case this thread repeatedly calls ipm80dq.a(this, 10) until IsCompleted, then calls
    /// EndInvoke.
    /// </summary>
    void IFilemailerEvents.a(string connectionEvent, int statusCode, string description) {
      if (connectionStatusHandler != null) {
        SfilemailerConnectionStatusEventArgs e = new SfilemailerConnectionStatusEventArgs();
        e._ConnectionEvent = connectionEvent;
        e._StatusCode = statusCode;
        e._Description = description;
        try {
          if (invoker != null && invoker.InvokeRequired) {
            // Only one marshalled call per instance is pending at a time. A second firing thread
            // blocks here until the first finishes.
            lock (invokeLock) {
              IAsyncResult cs = invoker.BeginInvoke(connectionStatusHandler, new object[]{this, e});
              while (!cs.IsCompleted)
                ipm80dq.a(this, 10);
              invoker.EndInvoke(cs);
            }
          } else {
            connectionStatusHandler(this, e);
          }
        } catch (Exception e_) {
          // Any exception from the handler call is wrapped as an ipm80go with code -1 and a
          // prefixed message. For example, a handler failing with "disk full" yields "External
          // application error: disk full".
          ipm80go e_2 = new ipm80go(e_, -1, "External application error: " + e_.Message);
          // OnError is raised directly on the current thread, not through invoker, and any
          // exception it throws is not caught here. The wrapped error is then passed to the engine
          // through ((ipm80cr) obj).d.
          if (errorHandler != null) {
            SfilemailerErrorEventArgs e_3 = new SfilemailerErrorEventArgs();
            e_3._ErrorCode = e_2.b();
            e_3._Description = e_2.a();
            errorHandler(this, e_3);
          }
          ((ipm80cr) obj).d(e_2);
        } 
      }
    }

    /// <summary>
    /// Engine callback for the end of a transfer in the given direction. Dispatch and error
    /// handling are the same as for the connection-status callback.
    /// </summary>
    void IFilemailerEvents.b(int direction) {
      if (endTransferHandler != null) {
        SfilemailerEndTransferEventArgs e = new SfilemailerEndTransferEventArgs();
        e._Direction = direction;
        try {
          if (invoker != null && invoker.InvokeRequired) {
            lock (invokeLock) {
              IAsyncResult cs = invoker.BeginInvoke(endTransferHandler, new object[]{this, e});
              while (!cs.IsCompleted)
                ipm80dq.a(this, 10);
              invoker.EndInvoke(cs);
            }
          } else {
            endTransferHandler(this, e);
          }
        } catch (Exception e_) {
          ipm80go e_2 = new ipm80go(e_, -1, "External application error: " + e_.Message);
          if (errorHandler != null) {
            SfilemailerErrorEventArgs e_3 = new SfilemailerErrorEventArgs();
            e_3._ErrorCode = e_2.b();
            e_3._Description = e_2.a();
            errorHandler(this, e_3);
          }
          ((ipm80cr) obj).d(e_2);
        } 
      }
    }

    /// <summary>
    /// Engine callback for errors. If the OnError handler itself throws, the wrapped exception goes
    /// only to the engine and OnError is not raised again, so a failing error handler cannot
    /// re-enter itself through this path.
    /// </summary>
    void IFilemailerEvents.a(int errorCode, string description) {
      if (errorHandler != null) {
        SfilemailerErrorEventArgs e = new SfilemailerErrorEventArgs();
        e._ErrorCode = errorCode;
        e._Description = description;
        try {
          if (invoker != null && invoker.InvokeRequired) {
            lock (invokeLock) {
              IAsyncResult cs = invoker.BeginInvoke(errorHandler, new object[]{this, e});
              while (!cs.IsCompleted)
                ipm80dq.a(this, 10);
              invoker.EndInvoke(cs);
            }
          } else {
            errorHandler(this, e);
          }
        } catch (Exception e_) {
          ipm80go e_2 = new ipm80go(e_, -1, "External application error: " + e_.Message);
          ((ipm80cr) obj).d(e_2);
        } 
      }
    }

    /// <summary>
    /// Engine callback that traces one protocol line together with its direction. A handler failure
    /// is routed to OnError as in the other callbacks.
    /// </summary>
    void IFilemailerEvents.b(int direction, string message) {
      if (piTrailHandler != null) {
        SfilemailerPITrailEventArgs e = new SfilemailerPITrailEventArgs();
        e._Direction = direction;
        e._Message = message;
        try {
          if (invoker != null && invoker.InvokeRequired) {
            lock (invokeLock) {
              IAsyncResult cs = invoker.BeginInvoke(piTrailHandler, new object[]{this, e});
              while (!cs.IsCompleted)
                ipm80dq.a(this, 10);
              invoker.EndInvoke(cs);
            }
          } else {
            piTrailHandler(this, e);
          }
        } catch (Exception e_) {
          ipm80go e_2 = new ipm80go(e_, -1, "External application error: " + e_.Message);
          if (errorHandler != null) {
            SfilemailerErrorEventArgs e_3 = new SfilemailerErrorEventArgs();
            e_3._ErrorCode = e_2.b();
            e_3._Description = e_2.a();
            errorHandler(this, e_3);
          }
          ((ipm80cr) obj).d(e_2);
        } 
      }
    }

    /// <summary>
    /// Engine callback for the start of a transfer in the given direction.
    /// </summary>
    void IFilemailerEvents.a(int direction) {
      if (startTransferHandler != null) {
        SfilemailerStartTransferEventArgs e = new SfilemailerStartTransferEventArgs();
        e._Direction = direction;
        try {
          if (invoker != null && invoker.InvokeRequired) {
            lock (invokeLock) {
              IAsyncResult cs = invoker.BeginInvoke(startTransferHandler, new object[]{this, e});
              while (!cs.IsCompleted)
                ipm80dq.a(this, 10);
              invoker.EndInvoke(cs);
            }
          } else {
            startTransferHandler(this, e);
          }
        } catch (Exception e_) {
          ipm80go e_2 = new ipm80go(e_, -1, "External application error: " + e_.Message);
          if (errorHandler != null) {
            SfilemailerErrorEventArgs e_3 = new SfilemailerErrorEventArgs();
            e_3._ErrorCode = e_2.b();
            e_3._Description = e_2.a();
            errorHandler(this, e_3);
          }
          ((ipm80cr) obj).d(e_2);
        } 
      }
    }

    /// <summary>
    /// Engine callback for progress. bytesTransferred is a long, so counts beyond the int range
    /// pass through unchanged. percentDone is forwarded without any range check here.
    /// </summary>
    void IFilemailerEvents.a(int direction, long bytesTransferred, int percentDone) {
      if (transferHandler != null) {
        SfilemailerTransferEventArgs e = new SfilemailerTransferEventArgs();
        e._Direction = direction;
        e._BytesTransferred = bytesTransferred;
        e._PercentDone = percentDone;
        try {
          if (invoker != null && invoker.InvokeRequired) {
            lock (invokeLock) {
              IAsyncResult cs = invoker.BeginInvoke(transferHandler, new object[]{this, e});
              while (!cs.IsCompleted)
                ipm80dq.a(this, 10);
              invoker.EndInvoke(cs);
            }
          } else {
            transferHandler(this, e);
          }
        } catch (Exception e_) {
          ipm80go e_2 = new ipm80go(e_, -1, "External application error: " + e_.Message);
          if (errorHandler != null) {
            SfilemailerErrorEventArgs e_3 = new SfilemailerErrorEventArgs();
            e_3._ErrorCode = e_2.b();
            e_3._Description = e_2.a();
            errorHandler(this, e_3);
          }
          ((ipm80cr) obj).d(e_2);
        } 
      }
    }
    #endregion
    #endregion

    #region Properties
    [Description("The paths of files to attach to the message.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [Browsable(false)]
    [Category("SFileMailer")]
    public FileAttachmentList Attachments {
      // Every read returns a new FileAttachmentList around the engine's collection, so two reads
      // give two different wrapper objects. The property has no setter.
      get {
        return new FileAttachmentList(obj.h(), false);
      }
    }

    [Category("SFileMailer")]
    [Editor(typeof(CertificateUITypeEditor), typeof(UITypeEditor))]
    [Browsable(true)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [Description("The current selected certificate.")]
    public Certificate Certificate {
      // Null when the engine holds no certificate; otherwise each read gets a new Certificate
      // wrapper.
      get {
        ipm80ep cert = obj.a();
        return cert != null ? new Certificate(cert) : null;
      }
      // Assigning null passes null to the engine. Only an engine ipm80go is converted to
      // IPWorksSMIMESfilemailerException; other exception types pass through unchanged.
      set {
        try {
          obj.a(value != null ? value.Unwrap() : null);
        } catch (ipm80go e) {
          throw new IPWorksSMIMESfilemailerException(e);
        }
      }
    }

    /// <summary>
    /// The designer finds this method by the ShouldSerialize naming convention, so Certificate is
    /// written to designer code only when one is set.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    private bool ShouldSerializeCertificate() {
      return this.Certificate != null;
    }

    [Browsable(true)]
    [Description("A set of properties related to firewall access.")]
    [Category("SFileMailer")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public Firewall Firewall {
      // Null when the engine returns no firewall settings; otherwise each read gets a new Firewall
      // wrapper.
      get {
        ipm80bg firewall = obj.da();
        return firewall != null ? new Firewall(firewall) : null;
      }
      // Unlike most setters, this one reaches the engine through an ipm80gb cast instead of a
      // direct member.
      set {
        try {
          ((ipm80gb) obj).a(value != null ? value.Unwrap() : null);
        } catch (ipm80go e) {
          throw new IPWorksSMIMESfilemailerException(e);
        }
      }
    }

    /// <summary>
    /// Same convention as ShouldSerializeCertificate: Firewall is serialised only when the getter
    /// returns non-null.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    private bool ShouldSerializeFirewall() {
      return this.Firewall != null;
    }

    [Description("The collection of recipients of the message.")]
    [Category("SFileMailer")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [Browsable(true)]
    public MessageRecipientList MessageRecipients {
      // Like Attachments, every read returns a new list wrapper around the engine's recipient
      // collection.
      get {
        return new MessageRecipientList(obj.bd(), false);
      }
    }

    [Category("SFileMailer")]
    [Browsable(true)]
    [DefaultValue(SfilemailerAuthMechanisms.amUserPassword)]
    [Description("The authentication mechanism to be used when connecting to the mail server.")]
    public SfilemailerAuthMechanisms AuthMechanism {
      // The enum and the engine's int are converted by plain casts. An int that matches no enum
      // member still passes through unchanged, because nothing here checks it. Importance,
      // Priority and Sensitivity follow the same pattern.
      get {
        return (SfilemailerAuthMechanisms) obj.ce();
      }
      set {
        try {
          obj.q((int) value);
        } catch (ipm80go e) {
          throw new IPWorksSMIMESfilemailerException(e);
        }
      }
    }

    [DefaultValue("")]
    [Browsable(true)]
    [Description("A comma separated list of addresses for blind carbon copies (optional).")]
    [Category("SFileMailer")]
    public string BCc {
      get {
        return obj.bb();
      }
      set {
        try {
          obj.v(value);
        } catch (ipm80go e) {
          throw new IPWorksSMIMESfilemailerException(e);
        }
      }
    }

    [Category("SFileMailer")]
    [Browsable(true)]
    [DefaultValue("")]
    [Description("A comma separated list of addresses for carbon copies (optional).")]
    public string Cc {
      get {
        return obj.bm();
      }
      set {
        try {
          obj.ae(value);
        } catch (ipm80go e) {
          throw new IPWorksSMIMESfilemailerException(e);
        }
      }
    }

    [Category("SFileMailer")]
    [Description("Can be used to send additional commands directly to the server.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    [DefaultValue("")]
    public string Command {
      // Always returns an empty string, whatever was set last. Assigning to it only hands the text
      // to the engine.
      get {
        return "";
      }
      set {
        try {
          obj.r(value);
        } catch (ipm80go e) {
          throw new IPWorksSMIMESfilemailerException(e);
        }
      }
    }

    [Browsable(false)]
    [Description("Shows whether the component is connected.")]
    [DefaultValue(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Category("SFileMailer")]
    public bool Connected {
      // Reads the engine's connection state. The setter hands the requested state to the engine
      // through an ipm80gb cast, so setting true or false asks the engine to change state.
      get {
        return obj.c0();
      }
      set {
        try {
          ((ipm80gb) obj).j(value);
        } catch (ipm80go e) {
          throw new IPWorksSMIMESfilemailerException(e);
        }
      }
    }

    [Browsable(true)]
    [Description("Email address to send a delivery notification to.")]
    [DefaultValue("")]
    [Category("SFileMailer")]
    public string DeliveryNotificationTo {
      get {
        return obj.ao();
      }
      set {
        try {
          obj.t(value);
        } catch (ipm80go e) {
          throw new IPWorksSMIMESfilemailerException(e);
        }
      }
    }

    /// <summary>
    /// The constructor sets "3DES", which matches the DefaultValue; any other name is passed to the
    /// engine as given.
    /// </summary>
    [DefaultValue("3DES")]
    [Category("SFileMailer")]
    [Description("Textual description of the encrypting algorithm.")]
    [Browsable(true)]
    public string EncryptingAlgorithm {
      get {
        return obj.f();
      }
      set {
        try {
          obj.b(value);
        } catch (ipm80go e) {
          throw new IPWorksSMIMESfilemailerException(e);
        }
      }
    }

    [Browsable(true)]
    [Category("SFileMailer")]
    [Description("The email address of the sender (required).")]
    [DefaultValue("")]
    public string From {
      // Calls the parameterless @as overload, escaped because as is a C# keyword. Config uses the
      // overload that takes a string.
      get {
        return obj.@as();
      }
      set {
        try {
          obj.l(value);
        } catch (ipm80go e) {
          throw new IPWorksSMIMESfilemailerException(e);
        }
      }
    }

    [DefaultValue(true)]
    [Browsable(true)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Description("The current status of the component.")]
    [ReadOnly(true)]
    [Category("SFileMailer")]
    public bool Idle {
      // Read-only; the value comes straight from the engine on each read.
      get {
        return obj.m();
      }
    }

    [Browsable(true)]
    [Category("SFileMailer")]
    [Description("Importance of the mail message (optional).")]
    [DefaultValue(SfilemailerImportances.miUnspecified)]
    public SfilemailerImportances Importance {
      get {
        return (SfilemailerImportances) obj.a6();
      }
      set {
        try {
          obj.n((int) value);
        } catch (ipm80go e) {
          throw new IPWorksSMIMESfilemailerException(e);
        }
      }
    }

    [Browsable(true)]
    [Category("SFileMailer")]
    [Description("Specifies whether to include the signer's certificate chain with the signed message.")]
    [DefaultValue(false)]
    public bool IncludeChain {
      // The constructor sets false, matching the DefaultValue above.
      get {
        return obj.e();
      }
      set {
        try {
          obj.a(value);
        } catch (ipm80go e) {
          throw new IPWorksSMIMESfilemailerException(e);
        }
      }
    }

    [Category("SFileMailer")]
    [DefaultValue("")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Description("The last reply from the server.")]
    [Browsable(true)]
    [ReadOnly(true)]
    public string LastReply {
      // Read-only and never cached here, so each read reflects the engine's latest stored reply.
      get {
        return obj.ci();
      }
    }

    [DefaultValue("")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(true)]
    [Category("SFileMailer")]
    [Description("The name of the local host or user-assigned IP interface through which connections are initiated or accepted.")]
    public string LocalHost {
      get {
        return obj.cr();
      }
      set {
        try {
          obj.al(value);
        } catch (ipm80go e) {
          throw new IPWorksSMIMESfilemailerException(e);
        }
      }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    [Category("SFileMailer")]
    [Description("The server port for SMTP (default 25).")]
    [DefaultValue(25)]
    public int MailPort {
      // The constructor does not push a value for this property, so its first value comes from the
      // engine itself.
      get {
        return obj.ar();
      }
      set {
        try {
          obj.j(value);
        } catch (ipm80go e) {
          throw new IPWorksSMIMESfilemailerException(e);
        }
      }
    }

    [Description("The name or address of a mail server (mail relay).")]
    [DefaultValue("")]
    [Browsable(true)]
    [Category("SFileMailer")]
    public string MailServer {
      get {
        return obj.bf();
      }
      set {
        try {
          obj.m(value);
        } catch (ipm80go e) {
          throw new IPWorksSMIMESfilemailerException(e);
        }
      }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [DefaultValue("")]
    [Category("SFileMailer")]
    [Description("The Date of the mail message (optional).")]
    [Browsable(false)]
    public string MessageDate {
      get {
        return obj.bl();
      }
      set {
        try {
          obj.u(value);
        } catch (ipm80go e) {
          throw new IPWorksSMIMESfilemailerException(e);
        }
      }
    }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [DefaultValue("*")]
    [Category("SFileMailer")]
    [Description("The MessageId for the message.")]
    public string MessageId {
      // The constructor does not set this property; the getter reports whatever the engine holds.
      get {
        return obj.au();
      }
      set {
        try {
          obj.ah(value);
        } catch (ipm80go e) {
          throw new IPWorksSMIMESfilemailerException(e);
        }
      }
    }

    [Description("The full text of the message to send (without headers).")]
    [DefaultValue("")]
    [Browsable(true)]
    [Category("SFileMailer")]
    public string MessageText {
      // The constructor sets this to an empty string.
      get {
        return obj.i();
      }
      set {
        try {
          obj.d(value);
        } catch (ipm80go e) {
          throw new IPWorksSMIMESfilemailerException(e);
        }
      }
    }

    [Category("SFileMailer")]
    [Description("An RFC 822 compliant string consisting of extra headers.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [DefaultValue("")]
    [Browsable(false)]
    public string OtherHeaders {
      get {
        return obj.dk();
      }
      set {
        try {
          obj.x(value);
        } catch (ipm80go e) {
          throw new IPWorksSMIMESfilemailerException(e);
        }
      }
    }

    [Description("A password for logon to the MailServer.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    [Category("SFileMailer")]
    [DefaultValue("")]
    public string Password {
      get {
        return obj.ap();
      }
      // The value is stored only in the engine; this class keeps no copy.
      set {
        try {
          obj.ab(value);
        } catch (ipm80go e) {
          throw new IPWorksSMIMESfilemailerException(e);
        }
      }
    }

    [Description("Priority of the mail message (optional).")]
    [DefaultValue(SfilemailerPriorities.epUnspecified)]
    [Category("SFileMailer")]
    [Browsable(true)]
    public SfilemailerPriorities Priority {
      get {
        return (SfilemailerPriorities) obj.ak();
      }
      set {
        try {
          obj.o((int) value);
        } catch (ipm80go e) {
          throw new IPWorksSMIMESfilemailerException(e);
        }
      }
    }

    [DefaultValue("")]
    [Category("SFileMailer")]
    [Browsable(true)]
    [Description("Email address to send a read receipt to.")]
    public string ReadReceiptTo {
      get {
        return obj.an();
      }
      set {
        try {
          obj.q(value);
        } catch (ipm80go e) {
          throw new IPWorksSMIMESfilemailerException(e);
        }
      }
    }

    [Browsable(true)]
    [Category("SFileMailer")]
    [Description("A mail address to reply to (optional).")]
    [DefaultValue("")]
    public string ReplyTo {
      get {
        return obj.bg();
      }
      set {
        try {
          obj.o(value);
        } catch (ipm80go e) {
          throw new IPWorksSMIMESfilemailerException(e);
        }
      }
    }

    [Category("SFileMailer")]
    [Browsable(true)]
    [DefaultValue("")]
    [Description("A comma separated list of addresses for destinations (required).")]
    public string SendTo {
      get {
        return obj.av();
      }
      set {
        try {
          obj.aa(value);
        } catch (ipm80go e) {
          throw new IPWorksSMIMESfilemailerException(e);
        }
      }
    }

    [Browsable(true)]
    [DefaultValue(SfilemailerSensitivities.esUnspecified)]
    [Category("SFileMailer")]
    [Description("Sensitivity of the mail message (optional).")]
    public SfilemailerSensitivities Sensitivity {
      get {
        return (SfilemailerSensitivities) obj.bk();
      }
      set {
        try {
          obj.l((int) value);
        } catch (ipm80go e) {
          throw new IPWorksSMIMESfilemailerException(e);
        }
      }
    }

    [Description("Textual description of the signature hash algorithm.")]
    [DefaultValue("SHA1")]
    [Browsable(true)]
    [Category("SFileMailer")]
    public string SigningAlgorithm {
      get {
        // The constructor sets "SHA1", matching the DefaultValue.
        return obj.b();
      }
      set {
        try {
          obj.a(value);
        } catch (ipm80go e) {
          throw new IPWorksSMIMESfilemailerException(e);
        }
      }
    }

    [Browsable(true)]
    [Category("SFileMailer")]
    [Description("The subject of the mail message (optional).")]
    [DefaultValue("")]
    public string Subject {
      get {
        return obj.a1();
      }
      set {
        try {
          obj.p(value);
        } catch (ipm80go e) {
          throw new IPWorksSMIMESfilemailerException(e);
        }
      }
    }

    [DefaultValue(60)]
    [Category("SFileMailer")]
    [Description("A timeout for the component.")]
    [Browsable(true)]
    public int Timeout {
      // The constructor sets 60, matching the DefaultValue. Nothing here checks the range, so zero
      // or negative values reach the engine unchanged.
      get {
        return obj.dm();
      }
      set {
        try {
          obj.bb(value);
        } catch (ipm80go e) {
          throw new IPWorksSMIMESfilemailerException(e);
        }
      }
    }

    [DefaultValue("")]
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Category("SFileMailer")]
    [Description("A user id to login as in the MailServer.")]
    public string User {
      get {
        return obj.aj();
      }
      set {
        try {
          obj.z(value);
        } catch (ipm80go e) {
          throw new IPWorksSMIMESfilemailerException(e);
        }
      }
    }
    #endregion

    #region Methods
    /// <summary>
    /// Passes the path to the engine as given; nothing here checks for null or empty.
    /// </summary>
    public void AddAttachment(string fileName) {
      EnsureRuntimeLicense();
      try {
        obj.c(fileName);
      } catch (ipm80go e) {
        throw new IPWorksSMIMESfilemailerException(e);
      }
    }

    /// <summary>
    /// Passes the encoded certificate bytes to the engine as given; nothing here checks for null or
    /// length.
    /// </summary>
    public void AddRecipientCert(byte[] certEncoded) {
      EnsureRuntimeLicense();
      try {
        obj.a(certEncoded);
      } catch (ipm80go e) {
        throw new IPWorksSMIMESfilemailerException(e);
      }
    }

    /// <summary>
    /// Returns the engine's string result for the configuration string.
    /// </summary>
    public string Config(string configurationString) {
      EnsureRuntimeLicense();
      try {
        return obj.@as(configurationString);
      } catch (ipm80go e) {
        throw new IPWorksSMIMESfilemailerException(e);
      }
    }

    /// <summary>
    /// Connect and Disconnect each make a single engine call after the license check.
    /// </summary>
    public void Connect() {
      EnsureRuntimeLicense();
      try {
        obj.at();
      } catch (ipm80go e) {
        throw new IPWorksSMIMESfilemailerException(e);
      }
    }

    public void Disconnect() {
      EnsureRuntimeLicense();
      try {
        obj.n();
      } catch (ipm80go e) {
        throw new IPWorksSMIMESfilemailerException(e);
      }
    }

    /// <summary>
    /// Makes a single engine call after the license check.
    /// </summary>
    public void DoEvents() {
      EnsureRuntimeLicense();
      try {
        obj.dg();
      } catch (ipm80go e) {
        throw new IPWorksSMIMESfilemailerException(e);
      }
    }

    /// <summary>
    /// Encrypt, Sign and SignAndEncrypt each call a different engine member. SignAndEncrypt is its
    /// own engine call, not Sign followed by Encrypt at this level.
    /// </summary>
    public void Encrypt() {
      EnsureRuntimeLicense();
      try {
        obj.d();
      } catch (ipm80go e) {
        throw new IPWorksSMIMESfilemailerException(e);
      }
    }

    /// <summary>
    /// Makes a single engine call after the license check, with errors wrapped like every other
    /// method.
    /// </summary>
    public void Interrupt() {
      EnsureRuntimeLicense();
      try {
        obj.j();
      } catch (ipm80go e) {
        throw new IPWorksSMIMESfilemailerException(e);
      }
    }

    /// <summary>
    /// Hands the directory to the engine and returns nothing. Queue, by contrast, returns the
    /// engine's string result.
    /// </summary>
    public void ProcessQueue(string queueDir) {
      EnsureRuntimeLicense();
      try {
        obj.ad(queueDir);
      } catch (ipm80go e) {
        throw new IPWorksSMIMESfilemailerException(e);
      }
    }

    /// <summary>
    /// Returns the engine's string result for the given queue directory.
    /// </summary>
    public string Queue(string queueDir) {
      EnsureRuntimeLicense();
      try {
        return obj.n(queueDir);
      } catch (ipm80go e) {
        throw new IPWorksSMIMESfilemailerException(e);
      }
    }

    /// <summary>
    /// Makes a single engine call after the license check.
    /// </summary>
    public void ResetHeaders() {
      EnsureRuntimeLicense();
      try {
        obj.ay();
      } catch (ipm80go e) {
        throw new IPWorksSMIMESfilemailerException(e);
      }
    }

    /// <summary>
    /// The sending happens in the engine. Events raised while it runs come back through the firing
    /// methods above.
    /// </summary>
    public void Send() {
      EnsureRuntimeLicense();
      try {
        obj.co();
      } catch (ipm80go e) {
        throw new IPWorksSMIMESfilemailerException(e);
      }
    }

    /// <summary>
    /// The stream is passed through ipm80a.a, and the result is what the engine receives.
    /// </summary>
    public void SetMessageStream(System.IO.Stream messageStream) {
      EnsureRuntimeLicense();
      try {
        obj.b(ipm80a.a(messageStream));
      } catch (ipm80go e) {
        throw new IPWorksSMIMESfilemailerException(e);
      }
    }

    public void Sign() {
      EnsureRuntimeLicense();
      try {
        obj.c();
      } catch (ipm80go e) {
        throw new IPWorksSMIMESfilemailerException(e);
      }
    }

    /// <summary>
    /// As with the other methods, only an ipm80go from the engine is converted to
    /// IPWorksSMIMESfilemailerException.
    /// </summary>
    public void SignAndEncrypt() {
      EnsureRuntimeLicense();
      try {
        obj.g();
      } catch (ipm80go e) {
        throw new IPWorksSMIMESfilemailerException(e);
      }
    }
    #endregion
  }
}
