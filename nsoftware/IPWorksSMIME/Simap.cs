/*
 * Exposes an IMAP mail client with S/MIME decrypt and signature checks as a designer component:
 * almost all of the work happens in a SimapEngine held in obj, and this class mostly forwards to
 * it. Property getters and setters pass straight to engine members, and each public method runs a
 * one-time runtime license check before calling the engine. Engine errors of type ipm80go come
 * back out as the component's own exception type. The engine reports progress through the explicit
 * IImapEvents methods, which fill an event-args object and raise the matching public event, on the
 * InvokeThrough control's thread when one is set. The constructor sets the engine defaults and
 * then validates the license, and Dispose releases the license before the engine.
 */
namespace nsoftware.IPWorksSMIME {
	using System;
	using System.ComponentModel;
	using System.Runtime.CompilerServices;
	using System.IO;

	using nsoftware.core;

	/// <summary>
	/// The SIMAP component is used to fetch messages from a mail (IMAP) server.
	/// </summary>
	[LicenseProvider(typeof(SimapExtraValues))]
	[DefaultEvent("OnTransfer")]
	public class Simap : System.ComponentModel.Component, ISimapHost {

		/// <summary>
		/// Each delegate matches one public event below, and each event gets its arguments from
		/// exactly one of the explicit IImapEvents callbacks further down.
		/// </summary>
		public delegate void OnConnectionStatusHandler(object sender, SimapConnectionStatusEventArgs e);
		public delegate void OnEndTransferHandler(object sender, SimapEndTransferEventArgs e);
		public delegate void OnErrorHandler(object sender, SimapErrorEventArgs e);
		public delegate void OnHeaderHandler(object sender, SimapHeaderEventArgs e);
		public delegate void OnMailboxACLHandler(object sender, SimapMailboxACLEventArgs e);
		public delegate void OnMailboxListHandler(object sender, SimapMailboxListEventArgs e);
		public delegate void OnMessageInfoHandler(object sender, SimapMessageInfoEventArgs e);
		public delegate void OnMessagePartHandler(object sender, SimapMessagePartEventArgs e);
		public delegate void OnPITrailHandler(object sender, SimapPITrailEventArgs e);
		public delegate void OnStartTransferHandler(object sender, SimapStartTransferEventArgs e);
		public delegate void OnTransferHandler(object sender, SimapTransferEventArgs e);

		/// <summary>
		/// Every property, method and callback reads this field; it is assigned once in the
		/// constructor and disposed in MyDispose.
		/// </summary>
		internal SimapEngine obj = null;

		/// <summary>
		/// Cached runtime key: filled by the RuntimeLicense getter or setter and passed to ipm80x.a
		/// on the first method call; null means nothing cached yet.
		/// </summary>
		private string rtk;
		/// <summary>
		/// Only the non-web validation path stores a license here; MyDispose disposes it and clears
		/// it.
		/// </summary>
		private System.ComponentModel.License lob;

		#region Constructors

    /// <summary>
    /// The reference to System.Web lives in this separate method, so a failure to load that
    /// assembly surfaces when this method is called, inside the try block of GetHttpContext.
    /// </summary>
    private static object GetHttpContextBase()
    {
      return System.Web.HttpContext.Current;
    }

    /// <summary>
    /// Returns null on any exception, so "no current request" and "System.Web not usable" lead the
    /// constructor to the same license branch.
    /// </summary>
    private static object GetHttpContext()
    {
      try
      {
        return GetHttpContextBase();
      }
      catch
      {
        return null;
      }
    }

    /// <summary>
    /// Chains to the container constructor with null, so the component is not added to any
    /// container.
    /// </summary>
    public Simap() : this(null) { }

    /// <summary>
    /// Becomes true once the runtime check no longer needs to run: either in the constructor when
    /// ipm80cr.a() returns true, or after the first successful ipm80x.a call in any public method.
    /// </summary>
    private bool rtk_pass = false;
		/// <summary>
		/// Adding the component to a non-null container makes that container dispose it. After that
		/// the engine is created and given its defaults, and only then is the license checked.
		/// </summary>
		public Simap(System.ComponentModel.IContainer container) {
			if(container != null) container.Add(this);

			try {
        // The engine receives this component in both constructor arguments; the IImapEvents
        // methods below are the callbacks it can reach through it.
        obj = new SimapEngine(this, this);
        // These calls set the same defaults that the DefaultValue attributes declare, through the
        // same setters the properties use: q(0) AuthMechanism, c(false) AutoDecodeParts, ai
        // LocalFile, aa("Inbox") Mailbox, m MailServer, q("") MessageSet, v Password, a("SHA1")
        // SigningAlgorithm, w SortCriteria, bb(60) Timeout, s User.
        obj.q(0);
        obj.c(false);
        obj.ai("");
        obj.aa("Inbox");
        obj.m("");
        obj.q("");
        obj.v("");
        obj.a("SHA1");
        obj.w("");
        obj.bb(60);
        obj.s("");
    	}
			catch(ipm80go e) {}

      // There are three license paths: skip validation when ipm80cr.a() is true; validate under a
      // substitute context when running inside a web request at runtime; otherwise run a plain
      // LicenseManager.Validate and keep the result in lob.
      if (ipm80cr.a())
        this.rtk_pass = true;
      else if (Simap.GetHttpContext() != null && LicenseManager.CurrentContext.UsageMode == LicenseUsageMode.Runtime)
      {
        // LicenseManager.CurrentContext is process-wide, so locking on the LicenseManager type
        // keeps two instances from swapping it at the same time.
        lock (typeof (LicenseManager))
        {
          // The previous context is saved so that the finally block can put it back whether or not
          // Validate throws.
          LicenseContext licenseContext = LicenseManager.CurrentContext;
          try
          {
            // For the length of this one validation, the substitute ipm80hf context replaces the
            // process-wide license context.
            LicenseManager.CurrentContext = (LicenseContext) new ipm80hf();
            // Locking the context with licenseManagerLock stops other code from replacing
            // CurrentContext while Validate runs; UnlockContext must later be given the same
            // object.
            LicenseManager.LockContext(licenseManagerLock);
            // The returned license is discarded here, so in this path lob stays null and MyDispose
            // has no license to release.
            LicenseManager.Validate(typeof (Simap), (object) this);
          }
          catch (Exception ex)
          {
          }
          finally
          {
            // Unlocking has to come before the restore on the next line, because assigning
            // LicenseManager.CurrentContext while it is locked throws InvalidOperationException.
            LicenseManager.UnlockContext(licenseManagerLock);
            LicenseManager.CurrentContext = licenseContext;
          }
        }
      }
      else
        this.lob = LicenseManager.Validate(typeof (Simap), (object) this);
		}

    /// <summary>
    /// Releases the license before the engine, and nulls lob so that a repeated call skips the
    /// license; the engine's Dispose is called on every invocation.
    /// </summary>
    private void MyDispose()
		{
			if(lob != null) {
				lob.Dispose();
				lob = null;
			}
			obj.Dispose();
		}

		/// <summary>
		/// The getter returns the cached key when it is non-empty and otherwise asks ipm80x.a for
		/// one and caches that. The setter ignores null and "", stores any other value, and clears
		/// the cache on "-".
		/// </summary>
		[Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[DefaultValue("")]
		[Category("SIMAP")]
		[Description("Runtime license key (derived automatically from the development license).")]
		public string RuntimeLicense
		{
			get {  
				// An empty cached string counts as absent, so the lookup below runs again on the
				// next read.
				if (rtk != null && rtk.Length > 0)
					return rtk;
				try {
					int ret_code = 0;
					// ret_code is passed by reference but never read afterwards; only the returned
					// string is used.
					rtk = ipm80x.a(31, typeof(Simap), ref ret_code);
				} catch(Exception) {}
				// If the lookup threw or returned null, callers get "" rather than null.
				return rtk == null ? "" : rtk;
			}
			// Setting "-" first stores "-" because it is non-empty, and the next check then
			// replaces it with null, so a later get performs a fresh lookup.
			set { 
				if (value != null && value.Length > 0)
					rtk = value;
				if (value == "-")
					rtk = null;
			}
		}

		#endregion

		#region Destructor
		/// <summary>
		/// MyDispose runs whether disposing is true or false, and the finally block makes sure the
		/// base Component cleanup still runs if it throws.
		/// </summary>
		protected override void Dispose(bool disposing) {
			try {
				MyDispose();
			}
			finally {
				base.Dispose(disposing);
			}
		}
		#endregion

		/// <summary>
		/// Information about the component.
		/// </summary>
		[ParenthesizePropertyName(true)]
		[Description("Information about the component. Click to visit the product web page.")]
		[Editor(typeof(AboutSimapTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[DefaultValue("IP*Works! S/MIME V8 - www.component-vendor.example")]
		public string About {
			// The getter always returns the same fixed text, and the setter on the next line
			// discards whatever is assigned.
			get { return "IP*Works! S/MIME V8 [Build 3477]"; }
			set { }
		}

		#region Events

		/// <summary>
		/// Each event below is raised only from its matching IImapEvents method; when it has no
		/// subscriber, that method returns at once without building arguments.
		/// </summary>
		[Description("Fired to indicate changes in connection state.")]
		public event OnConnectionStatusHandler OnConnectionStatus;
		[Description("Fired when the message or the part data finishes transferring.")]
		public event OnEndTransferHandler OnEndTransfer;
		[Description("Information about errors during data delivery.")]
		public event OnErrorHandler OnError;
		[Description("Fired every time a header line comes in.")]
		public event OnHeaderHandler OnHeader;
		[Description("Fires for each set of access control rights returned by the server")]
		public event OnMailboxACLHandler OnMailboxACL;
		[Description("Fired for each mailbox received through the ListMailboxes and ListSubscribedMailboxes methods.")]
		public event OnMailboxListHandler OnMailboxList;
		[Description("Fired with information for the message(s) retrieved by the server.")]
		public event OnMessageInfoHandler OnMessageInfo;
		[Description("Fired for each message part when FetchMessageInfo is called.")]
		public event OnMessagePartHandler OnMessagePart;
		[Description("Traces the commands sent to the mail server, and the respective replies.")]
		public event OnPITrailHandler OnPITrail;
		[Description("Fired when the message or the part data starts transferring.")]
		public event OnStartTransferHandler OnStartTransfer;
		[Description("Fired while the message gets transferred from the MailServer.")]
		public event OnTransferHandler OnTransfer;

		#endregion

		#region Event implementations
		/// <summary>
		/// Raises OnConnectionStatus. If a control is set and InvokeRequired is true, the handler
		/// runs on that control's thread while this thread polls for completion. Otherwise it runs
		/// directly. A handler exception is wrapped with code -1, reported through OnError on the
		/// current thread, and passed to the engine through d.
		/// </summary>
		void IImapEvents.a(string connectionEvent, int statusCode, string description) {
    	if (OnConnectionStatus == null) return;
    	SimapConnectionStatusEventArgs e = new SimapConnectionStatusEventArgs();
			e._ConnectionEvent = connectionEvent;
			e._StatusCode = statusCode;
			e._Description = description;
			try {
			  // The control is used only when it reports that the current thread is not its own;
			  // otherwise the handler is called directly on the current thread.
			  if (this.invoker != null && this.invoker.InvokeRequired) {
			  lock (this) {
			  // lock(this) lets only one marshalled callback from this component wait on the
			  // control at a time; the loop after this line calls ipm80dq.a(this, 10) until the
			  // asynchronous call completes.
			  IAsyncResult ar = this.invoker.BeginInvoke(OnConnectionStatus, new object[] { this, e });
			  while (!ar.IsCompleted) ipm80dq.a(this, 10);
			  // EndInvoke rethrows any exception the handler raised on the control's thread, so
			  // the catch block below sees it just as it would for a direct call.
			  this.invoker.EndInvoke(ar);
          }
			  }
			  else 
			    OnConnectionStatus(this, e);
			}
			catch (Exception ex) {
				// The message is the handler's own message with a fixed prefix, and the code is
				// -1, so an application-side failure is kept apart from codes the engine reports.
				ipm80go exception = new ipm80go(ex, -1, "External application error: " + ex.Message);
    		// This OnError is raised directly, not through the control, and the error is then
    		// handed to the engine through the ipm80cr cast whether or not anyone listened.
    		if (OnError != null) {
      		SimapErrorEventArgs ee = new SimapErrorEventArgs();
      		ee._ErrorCode = exception.b();
      		ee._Description = exception.a();
      		OnError(this, ee);
    		}
    		((ipm80cr)obj).d(exception);
  		}

		}
		/// <summary>
		/// Raises OnEndTransfer with the direction value. Overload resolution separates it from
		/// a(int), which raises OnStartTransfer, and from the two-argument a(int, string), which
		/// raises OnPITrail.
		/// </summary>
		void IImapEvents.b(int direction) {
    	if (OnEndTransfer == null) return;
    	SimapEndTransferEventArgs e = new SimapEndTransferEventArgs();
			e._Direction = direction;
			try {
			  if (this.invoker != null && this.invoker.InvokeRequired) {
			  lock (this) {
			  IAsyncResult ar = this.invoker.BeginInvoke(OnEndTransfer, new object[] { this, e });
			  while (!ar.IsCompleted) ipm80dq.a(this, 10);
			  this.invoker.EndInvoke(ar);
          }
			  }
			  else 
			    OnEndTransfer(this, e);
			}
			catch (Exception ex) {
				// Handler failures are handled exactly as in the connection-status callback: code
				// -1, prefixed message, OnError, then d on the engine.
				ipm80go exception = new ipm80go(ex, -1, "External application error: " + ex.Message);
    		if (OnError != null) {
      		SimapErrorEventArgs ee = new SimapErrorEventArgs();
      		ee._ErrorCode = exception.b();
      		ee._Description = exception.a();
      		OnError(this, ee);
    		}
    		((ipm80cr)obj).d(exception);
  		}

		}
		/// <summary>
		/// Raises OnError itself. Its catch does not raise OnError again, so a throwing error
		/// handler is reported only to the engine through d and does not call back into the handler
		/// that just failed.
		/// </summary>
		void IImapEvents.bd(int errorCode, string description) {
    	if (OnError == null) return;
    	SimapErrorEventArgs e = new SimapErrorEventArgs();
			e._ErrorCode = errorCode;
			e._Description = description;
			try {
			  if (this.invoker != null && this.invoker.InvokeRequired) {
			  lock (this) {
			  IAsyncResult ar = this.invoker.BeginInvoke(OnError, new object[] { this, e });
			  while (!ar.IsCompleted) ipm80dq.a(this, 10);
			  this.invoker.EndInvoke(ar);
          }
			  }
			  else 
			    OnError(this, e);
			}
			catch (Exception ex) {
				// The wrapped exception is built the same way as in the other callbacks, but it
				// goes only to the engine.
				ipm80go exception = new ipm80go(ex, -1, "External application error: " + ex.Message);
    		((ipm80cr)obj).d(exception);
  		}

		}
		/// <summary>
		/// Raises OnHeader for one field and value pair. Among the a overloads it is the one taking
		/// exactly two strings.
		/// </summary>
		void IImapEvents.a(string field, string value) {
    	if (OnHeader == null) return;
    	SimapHeaderEventArgs e = new SimapHeaderEventArgs();
			e._Field = field;
			e._Value = value;
			try {
			  if (this.invoker != null && this.invoker.InvokeRequired) {
			  lock (this) {
			  IAsyncResult ar = this.invoker.BeginInvoke(OnHeader, new object[] { this, e });
			  while (!ar.IsCompleted) ipm80dq.a(this, 10);
			  this.invoker.EndInvoke(ar);
          }
			  }
			  else 
			    OnHeader(this, e);
			}
			catch (Exception ex) {
				ipm80go exception = new ipm80go(ex, -1, "External application error: " + ex.Message);
    		if (OnError != null) {
      		SimapErrorEventArgs ee = new SimapErrorEventArgs();
      		ee._ErrorCode = exception.b();
      		ee._Description = exception.a();
      		OnError(this, ee);
    		}
    		((ipm80cr)obj).d(exception);
  		}

		}
		/// <summary>
		/// Raises OnMailboxACL with mailbox, user and rights. It is the three-string a overload;
		/// the three-string b overload below raises OnMailboxList instead.
		/// </summary>
		void IImapEvents.a(string mailbox, string user, string rights) {
    	if (OnMailboxACL == null) return;
    	SimapMailboxACLEventArgs e = new SimapMailboxACLEventArgs();
			e._Mailbox = mailbox;
			e._User = user;
			e._Rights = rights;
			try {
			  if (this.invoker != null && this.invoker.InvokeRequired) {
			  lock (this) {
			  IAsyncResult ar = this.invoker.BeginInvoke(OnMailboxACL, new object[] { this, e });
			  while (!ar.IsCompleted) ipm80dq.a(this, 10);
			  this.invoker.EndInvoke(ar);
          }
			  }
			  else 
			    OnMailboxACL(this, e);
			}
			catch (Exception ex) {
				ipm80go exception = new ipm80go(ex, -1, "External application error: " + ex.Message);
    		if (OnError != null) {
      		SimapErrorEventArgs ee = new SimapErrorEventArgs();
      		ee._ErrorCode = exception.b();
      		ee._Description = exception.a();
      		OnError(this, ee);
    		}
    		((ipm80cr)obj).d(exception);
  		}

		}
		/// <summary>
		/// Raises OnMailboxList with the mailbox name, the separator and the flags string, all
		/// passed through unchanged.
		/// </summary>
		void IImapEvents.b(string mailbox, string separator, string flags) {
    	if (OnMailboxList == null) return;
    	SimapMailboxListEventArgs e = new SimapMailboxListEventArgs();
			e._Mailbox = mailbox;
			e._Separator = separator;
			e._Flags = flags;
			try {
			  if (this.invoker != null && this.invoker.InvokeRequired) {
			  lock (this) {
			  IAsyncResult ar = this.invoker.BeginInvoke(OnMailboxList, new object[] { this, e });
			  while (!ar.IsCompleted) ipm80dq.a(this, 10);
			  this.invoker.EndInvoke(ar);
          }
			  }
			  else 
			    OnMailboxList(this, e);
			}
			catch (Exception ex) {
				ipm80go exception = new ipm80go(ex, -1, "External application error: " + ex.Message);
    		if (OnError != null) {
      		SimapErrorEventArgs ee = new SimapErrorEventArgs();
      		ee._ErrorCode = exception.b();
      		ee._Description = exception.a();
      		OnError(this, ee);
    		}
    		((ipm80cr)obj).d(exception);
  		}

		}
		/// <summary>
		/// Raises OnMessageInfo with five strings and an int size, copied one to one into the
		/// arguments object.
		/// </summary>
		void IImapEvents.a(string messageId, string subject, string messageDate, string from, string flags, int size) {
    	if (OnMessageInfo == null) return;
    	SimapMessageInfoEventArgs e = new SimapMessageInfoEventArgs();
			e._MessageId = messageId;
			e._Subject = subject;
			e._MessageDate = messageDate;
			e._From = from;
			e._Flags = flags;
			e._Size = size;
			try {
			  if (this.invoker != null && this.invoker.InvokeRequired) {
			  lock (this) {
			  IAsyncResult ar = this.invoker.BeginInvoke(OnMessageInfo, new object[] { this, e });
			  while (!ar.IsCompleted) ipm80dq.a(this, 10);
			  this.invoker.EndInvoke(ar);
          }
			  }
			  else 
			    OnMessageInfo(this, e);
			}
			catch (Exception ex) {
				ipm80go exception = new ipm80go(ex, -1, "External application error: " + ex.Message);
    		if (OnError != null) {
      		SimapErrorEventArgs ee = new SimapErrorEventArgs();
      		ee._ErrorCode = exception.b();
      		ee._Description = exception.a();
      		OnError(this, ee);
    		}
    		((ipm80cr)obj).d(exception);
  		}

		}
		/// <summary>
		/// Raises OnMessagePart with the part id, size, content type, filename, encoding,
		/// parameters and multipart mode, copied one to one.
		/// </summary>
		void IImapEvents.a(string partId, int size, string contentType, string filename, string contentEncoding, string parameters, string multipartMode) {
    	if (OnMessagePart == null) return;
    	SimapMessagePartEventArgs e = new SimapMessagePartEventArgs();
			e._PartId = partId;
			e._Size = size;
			e._ContentType = contentType;
			e._Filename = filename;
			e._ContentEncoding = contentEncoding;
			e._Parameters = parameters;
			e._MultipartMode = multipartMode;
			try {
			  if (this.invoker != null && this.invoker.InvokeRequired) {
			  lock (this) {
			  IAsyncResult ar = this.invoker.BeginInvoke(OnMessagePart, new object[] { this, e });
			  while (!ar.IsCompleted) ipm80dq.a(this, 10);
			  this.invoker.EndInvoke(ar);
          }
			  }
			  else 
			    OnMessagePart(this, e);
			}
			catch (Exception ex) {
				ipm80go exception = new ipm80go(ex, -1, "External application error: " + ex.Message);
    		if (OnError != null) {
      		SimapErrorEventArgs ee = new SimapErrorEventArgs();
      		ee._ErrorCode = exception.b();
      		ee._Description = exception.a();
      		OnError(this, ee);
    		}
    		((ipm80cr)obj).d(exception);
  		}

		}
		/// <summary>
		/// Raises OnPITrail with a direction and the message text.
		/// </summary>
		void IImapEvents.a(int direction, string message) {
    	if (OnPITrail == null) return;
    	SimapPITrailEventArgs e = new SimapPITrailEventArgs();
			e._Direction = direction;
			e._Message = message;
			try {
			  if (this.invoker != null && this.invoker.InvokeRequired) {
			  lock (this) {
			  IAsyncResult ar = this.invoker.BeginInvoke(OnPITrail, new object[] { this, e });
			  while (!ar.IsCompleted) ipm80dq.a(this, 10);
			  this.invoker.EndInvoke(ar);
          }
			  }
			  else 
			    OnPITrail(this, e);
			}
			catch (Exception ex) {
				ipm80go exception = new ipm80go(ex, -1, "External application error: " + ex.Message);
    		if (OnError != null) {
      		SimapErrorEventArgs ee = new SimapErrorEventArgs();
      		ee._ErrorCode = exception.b();
      		ee._Description = exception.a();
      		OnError(this, ee);
    		}
    		((ipm80cr)obj).d(exception);
  		}

		}
		/// <summary>
		/// Raises OnStartTransfer; the one-int overload b raises OnEndTransfer, so swapping these
		/// two names would swap the events.
		/// </summary>
		void IImapEvents.a(int direction) {
    	if (OnStartTransfer == null) return;
    	SimapStartTransferEventArgs e = new SimapStartTransferEventArgs();
			e._Direction = direction;
			try {
			  if (this.invoker != null && this.invoker.InvokeRequired) {
			  lock (this) {
			  IAsyncResult ar = this.invoker.BeginInvoke(OnStartTransfer, new object[] { this, e });
			  while (!ar.IsCompleted) ipm80dq.a(this, 10);
			  this.invoker.EndInvoke(ar);
          }
			  }
			  else 
			    OnStartTransfer(this, e);
			}
			catch (Exception ex) {
				ipm80go exception = new ipm80go(ex, -1, "External application error: " + ex.Message);
    		if (OnError != null) {
      		SimapErrorEventArgs ee = new SimapErrorEventArgs();
      		ee._ErrorCode = exception.b();
      		ee._Description = exception.a();
      		OnError(this, ee);
    		}
    		((ipm80cr)obj).d(exception);
  		}

		}
		/// <summary>
		/// Raises OnTransfer with the direction, the byte count as a long, the percentage and the
		/// text, copied unchanged into the arguments.
		/// </summary>
		void IImapEvents.a(int direction, long bytesTransferred, int percentDone, string text) {
    	if (OnTransfer == null) return;
    	SimapTransferEventArgs e = new SimapTransferEventArgs();
			e._Direction = direction;
			e._BytesTransferred = bytesTransferred;
			e._PercentDone = percentDone;
			e._Text = text;
			try {
			  if (this.invoker != null && this.invoker.InvokeRequired) {
			  lock (this) {
			  IAsyncResult ar = this.invoker.BeginInvoke(OnTransfer, new object[] { this, e });
			  while (!ar.IsCompleted) ipm80dq.a(this, 10);
			  this.invoker.EndInvoke(ar);
          }
			  }
			  else 
			    OnTransfer(this, e);
			}
			catch (Exception ex) {
				// Errors thrown by a transfer handler take the same path as in the other
				// callbacks.
				ipm80go exception = new ipm80go(ex, -1, "External application error: " + ex.Message);
    		if (OnError != null) {
      		SimapErrorEventArgs ee = new SimapErrorEventArgs();
      		ee._ErrorCode = exception.b();
      		ee._Description = exception.a();
      		OnError(this, ee);
    		}
    		((ipm80cr)obj).d(exception);
  		}

		}

		#endregion

		#region Properties
		/// <summary>
		/// When null, event handlers run on whatever thread the engine calls back on; when set, the
		/// callbacks marshal through this control whenever it reports InvokeRequired.
		/// </summary>
		private System.Windows.Forms.Control invoker = null;

		/// <summary>
		/// If set to a valid Control, all event calls are synchronized through it.
		/// </summary>
		[Browsable(true),DefaultValue(null)]
		[Description("If set to a valid Control, all event calls are synchronized through it.")]
		public System.Windows.Forms.Control InvokeThrough { 
			get { return invoker; }
			set { invoker = value; }
		}

		/// <summary>
		/// Gets or sets an object that can be used to synchronize access to this component.
		/// </summary>
		/// <remarks>
		/// The SyncRoot is needed to ensure synchronous access to the component when using it from multiple threads simultaneously.
		/// Object locking in C# is expressed using the <i>lock</i> keyword. The SyncRoot is used for expressing critical sections
		/// in managed code. To implement a critical section, enclose the relevant part of your code between:
		/// 	<code>
		///   lock (component.SyncRoot)
		///   {
		///       // Your code here
		///   }	</code>
		/// <br><br>If thread A has entered the section,
		/// and thread B tries to do so, then thread B would <i>block</i> (its execution would be delayed) until thread A leaves the
		/// critical section. Please note that is operation reduces the overall efficiency of multithreaded applications, so please use
		/// synchronized sections only when needed.</br>
		/// </remarks>
		[Browsable(false)]
		[Description("Gets or sets an object that can be used to synchronize access to this component.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public object SyncRoot {
			// Both directions go to the engine: the getter returns its dt() object, and the setter
			// replaces it through the ipm80cr cast, so code that locks on SyncRoot locks on
			// whatever the engine currently holds.
			get { return obj.dt(); }
			set { ((ipm80cr)obj).e(value); }
		}

		/// <summary>
		/// The current selected certificate.
		/// </summary>
		[Category("SIMAP")]
		[Description("The current selected certificate.")]
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Editor(typeof(CertificateUITypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public Certificate Certificate {
			// Each read builds a new Certificate wrapper around the engine's ipm80ep, or returns
			// null when the engine has none, so two reads never give the same wrapper instance.
			get {
				ipm80ep retVal = obj.a();
				return retVal != null ? new Certificate(retVal) : null;
			}
			set {
				// A null value is passed on as null; otherwise the wrapper's Unwrap result goes to
				// the engine's b overload that takes ipm80ep.
				try {
						obj.b(value != null ? value.Unwrap() : null);
				}
				catch(ipm80go e) {
					throw new IPWorksSMIMESimapException(e);
				}
			}
		}
		/// <summary>
		/// The designer serializes Certificate only when the getter returns non-null; each check
		/// builds a throwaway wrapper through the getter.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		private bool ShouldSerializeCertificate() {
			return !(this.Certificate == null);
		}
		
		/// <summary>
		/// A set of properties related to firewall access.
		/// </summary>
		[Category("SIMAP")]
		[Description("A set of properties related to firewall access.")]
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public Firewall Firewall {
			// Each read wraps the engine's da() result in a new Firewall, or returns null when
			// there is none; the setter goes through the ipm80gb cast.
			get {
				ipm80bg retVal = obj.da();
				return retVal != null ? new Firewall(retVal) : null;
			}
			set {
				try {
						((ipm80gb)obj).a(value != null ? value.Unwrap() : null);
				}
				catch(ipm80go e) {
					throw new IPWorksSMIMESimapException(e);
				}
			}
		}
		/// <summary>
		/// Firewall is serialized only when the getter returns a wrapper.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		private bool ShouldSerializeFirewall() {
			return !(this.Firewall == null);
		}
		
		/// <summary>
		/// Collection of mailboxes listed by the server.
		/// </summary>
		[Category("SIMAP")]
		[Description("Collection of mailboxes listed by the server.")]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public MailboxList MailboxList {
			// Each read creates a new MailboxList around the engine's ap() collection.
			get { return new MailboxList(obj.ap(), true); }
		}
		
		/// <summary>
		/// Collection of RFC822-encoded headers of the message.
		/// </summary>
		[Category("SIMAP")]
		[Description("Collection of RFC822-encoded headers of the message.")]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public HeaderList MessageHeaders {
			// MessageHeaders is the only collection wrapper here built with false as its second
			// argument; the other lists pass true.
			get { return new HeaderList(obj.aw(), false); }
		}
		
		/// <summary>
		/// Collection of messages retrieved by FetchMessageInfo.
		/// </summary>
		[Category("SIMAP")]
		[Description("Collection of messages retrieved by FetchMessageInfo.")]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public MessageInfoList MessageInfo {
			// A fresh MessageInfoList over the engine's bz() collection on every read.
			get { return new MessageInfoList(obj.bz(), true); }
		}
		
		/// <summary>
		/// Collection of message parts collected by FetchMessageInfo.
		/// </summary>
		[Category("SIMAP")]
		[Description("Collection of message parts collected by FetchMessageInfo.")]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public MessagePartList MessageParts {
			// A fresh MessagePartList over the engine's a1() collection on every read.
			get { return new MessagePartList(obj.a1(), true); }
		}
		
		/// <summary>
		/// Collection of recipients for the current message.
		/// </summary>
		[Category("SIMAP")]
		[Description("Collection of recipients for the current message.")]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public MessageRecipientList MessageRecipients {
			// A fresh MessageRecipientList over the engine's au() collection on every read.
			get { return new MessageRecipientList(obj.au(), true); }
		}
		
		/// <summary>
		/// Contains the certificate of the message signer.
		/// </summary>
		[Category("SIMAP")]
		[Description("Contains the certificate of the message signer.")]
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Editor(typeof(CertificateUITypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public Certificate SignerCert {
			get {
				// Same pattern as Certificate, but reading h() and writing through the a(ipm80ep)
				// overload.
				ipm80ep retVal = obj.h();
				return retVal != null ? new Certificate(retVal) : null;
			}
			set {
				try {
						obj.a(value != null ? value.Unwrap() : null);
				}
				catch(ipm80go e) {
					throw new IPWorksSMIMESimapException(e);
				}
			}
		}
		[EditorBrowsable(EditorBrowsableState.Never)]
		private bool ShouldSerializeSignerCert() {
			return !(SignerCert == null);
		}
		
		/// <summary>
		/// The certificate chain of the signing certificate.
		/// </summary>
		[Category("SIMAP")]
		[Description("The certificate chain of the signing certificate.")]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public CertificateList SignerCertChain {
			// A fresh CertificateList over the engine's b() collection on every read.
			get { return new CertificateList(obj.b(), true); }
		}
		
		/// <summary>
		/// The authentication mechanism to be used when connecting to the mail server.
		/// </summary>
		[Category("SIMAP")]
		[Description("The authentication mechanism to be used when connecting to the mail server.")]
		[Browsable(true)]
		[DefaultValue(SimapAuthMechanisms.amUserPassword)]
		public SimapAuthMechanisms AuthMechanism {
			// The engine stores the mechanism as an int; the getter casts it back to the enum, and
			// the setter uses q(int), the call the constructor makes with 0.
			get { return (SimapAuthMechanisms) obj.ce(); }
			set { 
				try {
					obj.q((int) value);
				}
				catch(ipm80go e) {
					throw new IPWorksSMIMESimapException(e);
				}
			}
		}
		
		/// <summary>
		/// Determines whether to automatically decode message parts.
		/// </summary>
		[Category("SIMAP")]
		[Description("Determines whether to automatically decode message parts.")]
		[Browsable(true)]
		[DefaultValue(false)]
		public bool AutoDecodeParts {
			// Backed by b5(); the setter uses c(bool), which is a different overload from c(int)
			// used by StartByte.
			get { return obj.b5(); }
			set { 
				try {
					obj.c(value);
				}
				catch(ipm80go e) {
					throw new IPWorksSMIMESimapException(e);
				}
			}
		}
		
		/// <summary>
		/// Can be used to send additional commands directly to the server.
		/// </summary>
		[Category("SIMAP")]
		[Description("Can be used to send additional commands directly to the server.")]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DefaultValue("")]
		public string Command {
			// Reading always gives "", whatever was assigned, so the value handed to obj.l cannot
			// be read back.
			get { return ""; }
			set { 
				try {
					obj.l(value);
				}
				catch(ipm80go e) {
					throw new IPWorksSMIMESimapException(e);
				}
			}
		}
		
		/// <summary>
		/// Shows whether the component is connected.
		/// </summary>
		[Category("SIMAP")]
		[Description("Shows whether the component is connected.")]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DefaultValue(false)]
		public bool Connected {
			// The getter reads c0(); assigning true or false passes the value to the engine's j,
			// and engine errors surface as the component exception.
			get { return obj.c0(); }
			set { 
				try {
					obj.j(value);
				}
				catch(ipm80go e) {
					throw new IPWorksSMIMESimapException(e);
				}
			}
		}
		
		/// <summary>
		/// The byte index of the position where the transfer should end.
		/// </summary>
		[Category("SIMAP")]
		[Description("The byte index of the position where the transfer should end.")]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DefaultValue(0)]
		public int EndByte {
			// Setter goes through e(int); the no-argument e() is MessageSigned's getter.
			get { return obj.bu(); }
			set { 
				try {
					obj.e(value);
				}
				catch(ipm80go e) {
					throw new IPWorksSMIMESimapException(e);
				}
			}
		}
		
		/// <summary>
		/// The current status of the component.
		/// </summary>
		[Category("SIMAP")]
		[Description("The current status of the component.")]
		[Browsable(true)][ReadOnly(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DefaultValue(true)]
		public bool Idle {
			// Read-only and backed by u(); the designer default is true.
			get { return obj.u(); }
		}
		
		/// <summary>
		/// The last reply from the server.
		/// </summary>
		[Category("SIMAP")]
		[Description("The last reply from the server.")]
		[Browsable(true)][ReadOnly(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DefaultValue("")]
		public string LastReply {
			get { return obj.ci(); }
		}
		
		/// <summary>
		/// The path to a local file for downloading the message body.  If the file exists, it is overwritten (optional).
		/// </summary>
		[Category("SIMAP")]
		[Description("The path to a local file for downloading the message body.  If the file exists, it is overwritten (optional).")]
		[Browsable(true)]
		[DefaultValue("")]
		public string LocalFile {
			// Setter is ai(string), the call the constructor makes with ""; the no-argument ai()
			// is FetchMessageText.
			get { return obj.ch(); }
			set { 
				try {
					obj.ai(value);
				}
				catch(ipm80go e) {
					throw new IPWorksSMIMESimapException(e);
				}
			}
		}
		
		/// <summary>
		/// The name of the local host or user-assigned IP interface through which connections are initiated or accepted.
		/// </summary>
		[Category("SIMAP")]
		[Description("The name of the local host or user-assigned IP interface through which connections are initiated or accepted.")]
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DefaultValue("")]
		public string LocalHost {
			// Backed by cr() and al(string); the no-argument al() is SubscribeMailbox.
			get { return obj.cr(); }
			set { 
				try {
					obj.al(value);
				}
				catch(ipm80go e) {
					throw new IPWorksSMIMESimapException(e);
				}
			}
		}
		
		/// <summary>
		/// Name of the mailbox selected on the server.
		/// </summary>
		[Category("SIMAP")]
		[Description("Name of the mailbox selected on the server.")]
		[Browsable(true)]
		[DefaultValue("Inbox")]
		public string Mailbox {
			// Setter aa(string) is the same call the constructor uses to set "Inbox".
			get { return obj.cb(); }
			set { 
				try {
					obj.aa(value);
				}
				catch(ipm80go e) {
					throw new IPWorksSMIMESimapException(e);
				}
			}
		}
		
		/// <summary>
		/// Defined flags in the selected mailbox.
		/// </summary>
		[Category("SIMAP")]
		[Description("Defined flags in the selected mailbox.")]
		[Browsable(false)][ReadOnly(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DefaultValue("")]
		public string MailboxFlags {
			get { return obj.b4(); }
		}
		
		/// <summary>
		/// The port of the IMAP server (default is 143).
		/// </summary>
		[Category("SIMAP")]
		[Description("The port of the IMAP server (default is 143).")]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DefaultValue(143)]
		public int MailPort {
			// The setter's b(int) is chosen by argument type, apart from b(bool) used by PeekMode
			// and b(ipm80ep) used by Certificate.
			get { return obj.bl(); }
			set { 
				try {
					obj.b(value);
				}
				catch(ipm80go e) {
					throw new IPWorksSMIMESimapException(e);
				}
			}
		}
		
		/// <summary>
		/// The name or address of the mail server (IMAP server).
		/// </summary>
		[Category("SIMAP")]
		[Description("The name or address of the mail server (IMAP server).")]
		[Browsable(true)]
		[DefaultValue("")]
		public string MailServer {
			// Backed by bo() and m(string); the no-argument m() is UIDValidity's getter.
			get { return obj.bo(); }
			set { 
				try {
					obj.m(value);
				}
				catch(ipm80go e) {
					throw new IPWorksSMIMESimapException(e);
				}
			}
		}
		
		/// <summary>
		/// The ContentEncoding of the selected message.
		/// </summary>
		[Category("SIMAP")]
		[Description("The ContentEncoding of the selected message.")]
		[Browsable(false)][ReadOnly(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DefaultValue("")]
		public string MessageContentEncoding {
			get { return obj.b0(); }
		}
		
		/// <summary>
		/// The ContentType of the message.
		/// </summary>
		[Category("SIMAP")]
		[Description("The ContentType of the message.")]
		[Browsable(false)][ReadOnly(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DefaultValue("")]
		public string MessageContentType {
			get { return obj.b1(); }
		}
		
		/// <summary>
		/// The total number of messages on the Mailbox.
		/// </summary>
		[Category("SIMAP")]
		[Description("The total number of messages on the Mailbox.")]
		[Browsable(true)][ReadOnly(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DefaultValue(0)]
		public int MessageCount {
			get { return obj.bm(); }
		}
		
		/// <summary>
		/// The time the message was created.
		/// </summary>
		[Category("SIMAP")]
		[Description("The time the message was created.")]
		[Browsable(false)][ReadOnly(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DefaultValue("")]
		public string MessageDate {
			get { return obj.bt(); }
		}
		
		/// <summary>
		/// The time the message was delivered to the mail server.
		/// </summary>
		[Category("SIMAP")]
		[Description("The time the message was delivered to the mail server.")]
		[Browsable(false)][ReadOnly(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DefaultValue("")]
		public string MessageDeliveryTime {
			get { return obj.av(); }
		}
		
		/// <summary>
		/// Whether or not the current message is encrypted.
		/// </summary>
		[Category("SIMAP")]
		[Description("Whether or not the current message is encrypted.")]
		[Browsable(true)][ReadOnly(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DefaultValue(false)]
		public bool MessageEncrypted {
			get { return obj.d(); }
		}
		
		/// <summary>
		/// Contains the flags of the current message.
		/// </summary>
		[Category("SIMAP")]
		[Description("Contains the flags of the current message.")]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DefaultValue("")]
		public string MessageFlags {
			// Setter uses t(string); the no-argument t() is the User getter.
			get { return obj.am(); }
			set { 
				try {
					obj.t(value);
				}
				catch(ipm80go e) {
					throw new IPWorksSMIMESimapException(e);
				}
			}
		}
		
		/// <summary>
		/// The address of the author of the message.
		/// </summary>
		[Category("SIMAP")]
		[Description("The address of the author of the message.")]
		[Browsable(false)][ReadOnly(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DefaultValue("")]
		public string MessageFrom {
			get { return obj.bf(); }
		}
		
		/// <summary>
		/// String version of RFC822-encoded headers of the message.
		/// </summary>
		[Category("SIMAP")]
		[Description("String version of RFC822-encoded headers of the message.")]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DefaultValue("")]
		public string MessageHeadersString {
			// Setter k(string) is separate from the no-argument k() that CloseMailbox calls.
			get { return obj.bd(); }
			set { 
				try {
					obj.k(value);
				}
				catch(ipm80go e) {
					throw new IPWorksSMIMESimapException(e);
				}
			}
		}
		
		/// <summary>
		/// The message id of the current message.
		/// </summary>
		[Category("SIMAP")]
		[Description("The message id of the current message.")]
		[Browsable(false)][ReadOnly(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DefaultValue("")]
		public string MessageId {
			get { return obj.ao(); }
		}
		
		/// <summary>
		/// The unique message ID of the message this one is in reply to.
		/// </summary>
		[Category("SIMAP")]
		[Description("The unique message ID of the message this one is in reply to.")]
		[Browsable(false)][ReadOnly(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DefaultValue("")]
		public string MessageInReplyTo {
			get { return obj.b7(); }
		}
		
		/// <summary>
		/// The globally unique id of the message.
		/// </summary>
		[Category("SIMAP")]
		[Description("The globally unique id of the message.")]
		[Browsable(false)][ReadOnly(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DefaultValue("")]
		public string MessageNetId {
			get { return obj.a8(); }
		}
		
		/// <summary>
		/// Email address(s) where replies to the message should be sent.
		/// </summary>
		[Category("SIMAP")]
		[Description("Email address(s) where replies to the message should be sent.")]
		[Browsable(false)][ReadOnly(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DefaultValue("")]
		public string MessageReplyTo {
			get { return obj.ar(); }
		}
		
		/// <summary>
		/// The address of the sender of the message.
		/// </summary>
		[Category("SIMAP")]
		[Description("The address of the sender of the message.")]
		[Browsable(false)][ReadOnly(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DefaultValue("")]
		public string MessageSender {
			get { return obj.ah(); }
		}
		
		/// <summary>
		/// The set of messages to operate on.
		/// </summary>
		[Category("SIMAP")]
		[Description("The set of messages to operate on.")]
		[Browsable(true)]
		[DefaultValue("")]
		public string MessageSet {
			// The @ prefix is needed because as is a C# keyword; the one-string @as overload is
			// what Config calls.
			get { return obj.@as(); }
			set { 
				try {
					// The q(string) overload, which the constructor calls with "", as opposed to
					// q(int) used by AuthMechanism.
					obj.q(value);
				}
				catch(ipm80go e) {
					throw new IPWorksSMIMESimapException(e);
				}
			}
		}
		
		/// <summary>
		/// Whether or not the current message is signed.
		/// </summary>
		[Category("SIMAP")]
		[Description("Whether or not the current message is signed.")]
		[Browsable(true)][ReadOnly(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DefaultValue(false)]
		public bool MessageSigned {
			get { return obj.e(); }
		}
		
		/// <summary>
		/// The size of the selected message.
		/// </summary>
		[Category("SIMAP")]
		[Description("The size of the selected message.")]
		[Browsable(false)][ReadOnly(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DefaultValue(0)]
		public int MessageSize {
			get { return obj.b6(); }
		}
		
		/// <summary>
		/// The subject of the message.
		/// </summary>
		[Category("SIMAP")]
		[Description("The subject of the message.")]
		[Browsable(false)][ReadOnly(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DefaultValue("")]
		public string MessageSubject {
			get { return obj.l(); }
		}
		
		/// <summary>
		/// The body of the retrieved message
		/// </summary>
		[Category("SIMAP")]
		[Description("The body of the retrieved message")]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DefaultValue("")]
		public string MessageText {
			get { return obj.bq(); }
			set { 
				try {
					obj.r(value);
				}
				catch(ipm80go e) {
					throw new IPWorksSMIMESimapException(e);
				}
			}
		}
		
		/// <summary>
		/// The password used to authenticate to the MailServer.
		/// </summary>
		[Category("SIMAP")]
		[Description("The password used to authenticate to the MailServer.")]
		[Browsable(true)]
		[DefaultValue("")]
		public string Password {
			// Backed by an() and v(string); the no-argument v() is UnsetMessageFlags.
			get { return obj.an(); }
			set { 
				try {
					obj.v(value);
				}
				catch(ipm80go e) {
					throw new IPWorksSMIMESimapException(e);
				}
			}
		}
		
		/// <summary>
		/// When set to True, the message Seen flag is not changed during reading.
		/// </summary>
		[Category("SIMAP")]
		[Description("When set to True, the message Seen flag is not changed during reading.")]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DefaultValue(false)]
		public bool PeekMode {
			// b(bool) is selected by the bool argument.
			get { return obj.aq(); }
			set { 
				try {
					obj.b(value);
				}
				catch(ipm80go e) {
					throw new IPWorksSMIMESimapException(e);
				}
			}
		}
		
		/// <summary>
		/// Number of new messages in the Mailbox.
		/// </summary>
		[Category("SIMAP")]
		[Description("Number of new messages in the Mailbox.")]
		[Browsable(true)][ReadOnly(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DefaultValue(0)]
		public int RecentMessageCount {
			get { return obj.aj(); }
		}
		
		/// <summary>
		/// Textual description of the signature hash algorithm.
		/// </summary>
		[Category("SIMAP")]
		[Description("Textual description of the signature hash algorithm.")]
		[Browsable(true)]
		[DefaultValue("SHA1")]
		public string SigningAlgorithm {
			// Setter a(string) is the call the constructor makes with "SHA1".
			get { return obj.c(); }
			set { 
				try {
					obj.a(value);
				}
				catch(ipm80go e) {
					throw new IPWorksSMIMESimapException(e);
				}
			}
		}
		
		/// <summary>
		/// Sort criteria to use for message retrieval operations.
		/// </summary>
		[Category("SIMAP")]
		[Description("Sort criteria to use for message retrieval operations.")]
		[Browsable(true)]
		[DefaultValue("")]
		public string SortCriteria {
			get { return obj.bs(); }
			set { 
				try {
					obj.w(value);
				}
				catch(ipm80go e) {
					throw new IPWorksSMIMESimapException(e);
				}
			}
		}
		
		/// <summary>
		/// The byte index of the position where the transfer should start.
		/// </summary>
		[Category("SIMAP")]
		[Description("The byte index of the position where the transfer should start.")]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DefaultValue(0)]
		public int StartByte {
			// Setter c(int) is selected by the int argument, apart from c(bool) for
			// AutoDecodeParts.
			get { return obj.bv(); }
			set { 
				try {
					obj.c(value);
				}
				catch(ipm80go e) {
					throw new IPWorksSMIMESimapException(e);
				}
			}
		}
		
		/// <summary>
		/// A timeout for the component.
		/// </summary>
		[Category("SIMAP")]
		[Description("A timeout for the component.")]
		[Browsable(true)]
		[DefaultValue(60)]
		public int Timeout {
			// bb(int) is the call the constructor makes with 60; the no-argument bb() is
			// ExamineMailbox.
			get { return obj.dm(); }
			set { 
				try {
					obj.bb(value);
				}
				catch(ipm80go e) {
					throw new IPWorksSMIMESimapException(e);
				}
			}
		}
		
		/// <summary>
		/// If true, permanent message id-s are used instead of the default temporary id-s.
		/// </summary>
		[Category("SIMAP")]
		[Description("If true, permanent message id-s are used instead of the default temporary id-s.")]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DefaultValue(false)]
		public bool UIDMode {
			// Backed by b3() and the d(bool) overload.
			get { return obj.b3(); }
			set { 
				try {
					obj.d(value);
				}
				catch(ipm80go e) {
					throw new IPWorksSMIMESimapException(e);
				}
			}
		}
		
		/// <summary>
		/// The UIDValidity parameter sent from the server in response to SelectMailbox command.
		/// </summary>
		[Category("SIMAP")]
		[Description("The UIDValidity parameter sent from the server in response to SelectMailbox command.")]
		[Browsable(false)][ReadOnly(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DefaultValue("")]
		public string UIDValidity {
			get { return obj.m(); }
		}
		
		/// <summary>
		/// The user name used to authenticate to the MailServer.
		/// </summary>
		[Category("SIMAP")]
		[Description("The user name used to authenticate to the MailServer.")]
		[Browsable(true)]
		[DefaultValue("")]
		public string User {
			// The getter is t() and the setter s(string), the call the constructor makes with "".
			get { return obj.t(); }
			set { 
				try {
					obj.s(value);
				}
				catch(ipm80go e) {
					throw new IPWorksSMIMESimapException(e);
				}
			}
		}
		#endregion

		#region Methods
		#pragma warning disable 1591

		/// <summary>
		/// Every public method follows this shape. On the first call the rtk key goes to ipm80x.a
		/// outside the try block, so a failure there propagates unwrapped and rtk_pass stays false.
		/// The engine call follows, and only ipm80go is converted to the component exception.
		/// </summary>
		public void AddMessageFlags(string flags) {
			if (!rtk_pass) {
				ipm80x.a(31, typeof(Simap), rtk);
				// After one successful check, no later call on this instance runs ipm80x.a again.
				rtk_pass = true;
			}
			try {
				// The flags string is passed to the engine's o(string); the no-argument o() is
				// what Noop calls.
				obj.o(flags);
			}
			catch(ipm80go e) {
				throw new IPWorksSMIMESimapException(e);
			}
		}
		
		public void AppendToMailbox() {
			if (!rtk_pass) {
				ipm80x.a(31, typeof(Simap), rtk);
				rtk_pass = true;
			}
			try {
				// Passes straight to the engine's at(); any ipm80go it throws becomes the
				// component exception.
				obj.at();
			}
			catch(ipm80go e) {
				throw new IPWorksSMIMESimapException(e);
			}
		}
		
		public void CheckMailbox() {
			if (!rtk_pass) {
				ipm80x.a(31, typeof(Simap), rtk);
				rtk_pass = true;
			}
			try {
				// Passes straight to the engine's bj().
				obj.bj();
			}
			catch(ipm80go e) {
				throw new IPWorksSMIMESimapException(e);
			}
		}
		
		public void CloseMailbox() {
			if (!rtk_pass) {
				ipm80x.a(31, typeof(Simap), rtk);
				rtk_pass = true;
			}
			try {
				// Uses the no-argument k(), apart from the k(string) setter of
				// MessageHeadersString.
				obj.k();
			}
			catch(ipm80go e) {
				throw new IPWorksSMIMESimapException(e);
			}
		}
		
		public string Config(string configurationString) {
			if (!rtk_pass) {
				ipm80x.a(31, typeof(Simap), rtk);
				rtk_pass = true;
			}
			try {
				// Returns whatever the engine's @as(string) produces for the configuration string.
				return obj.@as(configurationString);
			}
			catch(ipm80go e) {
				throw new IPWorksSMIMESimapException(e);
			}
		}
		
		public void Connect() {
			if (!rtk_pass) {
				ipm80x.a(31, typeof(Simap), rtk);
				rtk_pass = true;
			}
			try {
				// Passes straight to the engine's b8().
				obj.b8();
			}
			catch(ipm80go e) {
				throw new IPWorksSMIMESimapException(e);
			}
		}
		
		public void CopyToMailbox() {
			if (!rtk_pass) {
				ipm80x.a(31, typeof(Simap), rtk);
				rtk_pass = true;
			}
			try {
				// Passes straight to the engine's ay().
				obj.ay();
			}
			catch(ipm80go e) {
				throw new IPWorksSMIMESimapException(e);
			}
		}
		
		public void CreateMailbox() {
			if (!rtk_pass) {
				ipm80x.a(31, typeof(Simap), rtk);
				rtk_pass = true;
			}
			try {
				// Passes straight to the engine's bk().
				obj.bk();
			}
			catch(ipm80go e) {
				throw new IPWorksSMIMESimapException(e);
			}
		}
		
		public void Decrypt() {
			if (!rtk_pass) {
				ipm80x.a(31, typeof(Simap), rtk);
				rtk_pass = true;
			}
			try {
				// Calls the engine's i().
				obj.i();
			}
			catch(ipm80go e) {
				throw new IPWorksSMIMESimapException(e);
			}
		}
		
		public void DecryptAndVerifySignature() {
			if (!rtk_pass) {
				ipm80x.a(31, typeof(Simap), rtk);
				rtk_pass = true;
			}
			try {
				// Calls the engine's g().
				obj.g();
			}
			catch(ipm80go e) {
				throw new IPWorksSMIMESimapException(e);
			}
		}
		
		public void DeleteFromMailbox() {
			if (!rtk_pass) {
				ipm80x.a(31, typeof(Simap), rtk);
				rtk_pass = true;
			}
			try {
				// Calls the engine's bw().
				obj.bw();
			}
			catch(ipm80go e) {
				throw new IPWorksSMIMESimapException(e);
			}
		}
		
		public void DeleteMailbox() {
			if (!rtk_pass) {
				ipm80x.a(31, typeof(Simap), rtk);
				rtk_pass = true;
			}
			try {
				// Calls the engine's bi().
				obj.bi();
			}
			catch(ipm80go e) {
				throw new IPWorksSMIMESimapException(e);
			}
		}
		
		public void DeleteMailboxACL(string user) {
			if (!rtk_pass) {
				ipm80x.a(31, typeof(Simap), rtk);
				rtk_pass = true;
			}
			try {
				// The user name goes to the engine's u(string); the no-argument u() is the Idle
				// getter.
				obj.u(user);
			}
			catch(ipm80go e) {
				throw new IPWorksSMIMESimapException(e);
			}
		}
		
		public void Disconnect() {
			if (!rtk_pass) {
				ipm80x.a(31, typeof(Simap), rtk);
				rtk_pass = true;
			}
			try {
				// Calls the engine's no-argument n(); the n(string) overload is used by
				// SearchMailbox.
				obj.n();
			}
			catch(ipm80go e) {
				throw new IPWorksSMIMESimapException(e);
			}
		}
		
		public void DoEvents() {
			if (!rtk_pass) {
				ipm80x.a(31, typeof(Simap), rtk);
				rtk_pass = true;
			}
			try {
				// Calls the engine's dg(), with the same one-time check and error wrapping as the
				// other methods.
				obj.dg();
			}
			catch(ipm80go e) {
				throw new IPWorksSMIMESimapException(e);
			}
		}
		
		public void ExamineMailbox() {
			if (!rtk_pass) {
				ipm80x.a(31, typeof(Simap), rtk);
				rtk_pass = true;
			}
			try {
				// Uses the no-argument bb(), not the bb(int) that sets Timeout.
				obj.bb();
			}
			catch(ipm80go e) {
				throw new IPWorksSMIMESimapException(e);
			}
		}
		
		public void ExpungeMailbox() {
			if (!rtk_pass) {
				ipm80x.a(31, typeof(Simap), rtk);
				rtk_pass = true;
			}
			try {
				// Uses the no-argument w(), not the w(string) that sets SortCriteria.
				obj.w();
			}
			catch(ipm80go e) {
				throw new IPWorksSMIMESimapException(e);
			}
		}
		
		public void FetchMessageHeaders() {
			if (!rtk_pass) {
				ipm80x.a(31, typeof(Simap), rtk);
				rtk_pass = true;
			}
			try {
				// Calls the engine's b9().
				obj.b9();
			}
			catch(ipm80go e) {
				throw new IPWorksSMIMESimapException(e);
			}
		}
		
		public void FetchMessageInfo() {
			if (!rtk_pass) {
				ipm80x.a(31, typeof(Simap), rtk);
				rtk_pass = true;
			}
			try {
				// Calls the engine's bh().
				obj.bh();
			}
			catch(ipm80go e) {
				throw new IPWorksSMIMESimapException(e);
			}
		}
		
		public void FetchMessagePart(string partId) {
			if (!rtk_pass) {
				ipm80x.a(31, typeof(Simap), rtk);
				rtk_pass = true;
			}
			try {
				// Passes the part id to the engine's p(string).
				obj.p(partId);
			}
			catch(ipm80go e) {
				throw new IPWorksSMIMESimapException(e);
			}
		}
		
		public void FetchMessageText() {
			if (!rtk_pass) {
				ipm80x.a(31, typeof(Simap), rtk);
				rtk_pass = true;
			}
			try {
				// Uses the no-argument ai(), apart from the ai(string) LocalFile setter.
				obj.ai();
			}
			catch(ipm80go e) {
				throw new IPWorksSMIMESimapException(e);
			}
		}
		
		public void GetMailboxACL() {
			if (!rtk_pass) {
				ipm80x.a(31, typeof(Simap), rtk);
				rtk_pass = true;
			}
			try {
				// Calls the engine's ca().
				obj.ca();
			}
			catch(ipm80go e) {
				throw new IPWorksSMIMESimapException(e);
			}
		}
		
		public void Interrupt() {
			if (!rtk_pass) {
				ipm80x.a(31, typeof(Simap), rtk);
				rtk_pass = true;
			}
			try {
				// Calls the engine's bc().
				obj.bc();
			}
			catch(ipm80go e) {
				throw new IPWorksSMIMESimapException(e);
			}
		}
		
		public void ListMailboxes() {
			if (!rtk_pass) {
				ipm80x.a(31, typeof(Simap), rtk);
				rtk_pass = true;
			}
			try {
				// Calls the engine's ak().
				obj.ak();
			}
			catch(ipm80go e) {
				throw new IPWorksSMIMESimapException(e);
			}
		}
		
		public void ListSubscribedMailboxes() {
			if (!rtk_pass) {
				ipm80x.a(31, typeof(Simap), rtk);
				rtk_pass = true;
			}
			try {
				// Calls the engine's bn().
				obj.bn();
			}
			catch(ipm80go e) {
				throw new IPWorksSMIMESimapException(e);
			}
		}
		
		public string LocalizeDate(string dateTime) {
			if (!rtk_pass) {
				ipm80x.a(31, typeof(Simap), rtk);
				rtk_pass = true;
			}
			try {
				// Returns the engine's z(string) result for the given date string.
				return obj.z(dateTime);
			}
			catch(ipm80go e) {
				throw new IPWorksSMIMESimapException(e);
			}
		}
		
		public void MoveToMailbox() {
			if (!rtk_pass) {
				ipm80x.a(31, typeof(Simap), rtk);
				rtk_pass = true;
			}
			try {
				// Calls the engine's bg().
				obj.bg();
			}
			catch(ipm80go e) {
				throw new IPWorksSMIMESimapException(e);
			}
		}
		
		public void Noop() {
			if (!rtk_pass) {
				ipm80x.a(31, typeof(Simap), rtk);
				rtk_pass = true;
			}
			try {
				// Uses the no-argument o(), apart from o(string) used by AddMessageFlags.
				obj.o();
			}
			catch(ipm80go e) {
				throw new IPWorksSMIMESimapException(e);
			}
		}
		
		public void RenameMailbox(string newName) {
			if (!rtk_pass) {
				ipm80x.a(31, typeof(Simap), rtk);
				rtk_pass = true;
			}
			try {
				// The new name goes to the engine's x(string).
				obj.x(newName);
			}
			catch(ipm80go e) {
				throw new IPWorksSMIMESimapException(e);
			}
		}
		
		public void ResetMessageFlags() {
			if (!rtk_pass) {
				ipm80x.a(31, typeof(Simap), rtk);
				rtk_pass = true;
			}
			try {
				// Calls the engine's a6().
				obj.a6();
			}
			catch(ipm80go e) {
				throw new IPWorksSMIMESimapException(e);
			}
		}
		
		public void SearchMailbox(string searchCriteria) {
			if (!rtk_pass) {
				ipm80x.a(31, typeof(Simap), rtk);
				rtk_pass = true;
			}
			try {
				// The criteria string goes to the n(string) overload.
				obj.n(searchCriteria);
			}
			catch(ipm80go e) {
				throw new IPWorksSMIMESimapException(e);
			}
		}
		
		public void SelectMailbox() {
			if (!rtk_pass) {
				ipm80x.a(31, typeof(Simap), rtk);
				rtk_pass = true;
			}
			try {
				// Calls the engine's b2().
				obj.b2();
			}
			catch(ipm80go e) {
				throw new IPWorksSMIMESimapException(e);
			}
		}
		
		public void SetMailboxACL(string user, string rights) {
			if (!rtk_pass) {
				ipm80x.a(31, typeof(Simap), rtk);
				rtk_pass = true;
			}
			try {
				// Both strings go to c(string, string), which is selected by its two-string
				// signature.
				obj.c(user, rights);
			}
			catch(ipm80go e) {
				throw new IPWorksSMIMESimapException(e);
			}
		}
		
		public void SetMessageStream(Stream messageStream) {
			if (!rtk_pass) {
				ipm80x.a(31, typeof(Simap), rtk);
				rtk_pass = true;
			}
			try {
				// Before reaching the engine's a overload, the .NET Stream is adapted through
				// ipm80a.a.
				obj.a(nsoftware.core.j2cs.ipm80a.a(messageStream));
			}
			catch(ipm80go e) {
				throw new IPWorksSMIMESimapException(e);
			}
		}
		
		public void SubscribeMailbox() {
			if (!rtk_pass) {
				ipm80x.a(31, typeof(Simap), rtk);
				rtk_pass = true;
			}
			try {
				// Uses the no-argument al(), apart from the al(string) LocalHost setter.
				obj.al();
			}
			catch(ipm80go e) {
				throw new IPWorksSMIMESimapException(e);
			}
		}
		
		public void UnsetMessageFlags() {
			if (!rtk_pass) {
				ipm80x.a(31, typeof(Simap), rtk);
				rtk_pass = true;
			}
			try {
				// Uses the no-argument v(), apart from the v(string) Password setter.
				obj.v();
			}
			catch(ipm80go e) {
				throw new IPWorksSMIMESimapException(e);
			}
		}
		
		public void UnsubscribeMailbox() {
			if (!rtk_pass) {
				ipm80x.a(31, typeof(Simap), rtk);
				rtk_pass = true;
			}
			try {
				// Calls the engine's bx().
				obj.bx();
			}
			catch(ipm80go e) {
				throw new IPWorksSMIMESimapException(e);
			}
		}
		
		public void VerifySignature() {
			if (!rtk_pass) {
				ipm80x.a(31, typeof(Simap), rtk);
				rtk_pass = true;
			}
			try {
				// Calls the engine's f().
				obj.f();
			}
			catch(ipm80go e) {
				throw new IPWorksSMIMESimapException(e);
			}
		}
		#pragma warning restore 1591
		#endregion
    /// <summary>
    /// The static object is shared by every instance; the constructor passes this same object to
    /// LockContext and to UnlockContext, which the unlock requires.
    /// </summary>
    private static readonly object licenseManagerLock = new object();
  }
}
