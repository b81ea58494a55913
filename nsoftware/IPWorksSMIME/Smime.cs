/*
 * Wraps a core engine in a component usable from the designer or from code. Its S/MIME properties
 * and methods forward to the engine held in obj, and most of them rethrow core ipm80go errors as
 * IPWorksSMIMESmimeException. The constructor seeds the engine with the declared property
 * defaults, then validates through LicenseManager, which finds SmimeExtraValues from the class
 * attribute. Every public method except SetMessage first runs a one-time ipm80x.a check guarded by
 * rtk_pass. Engine callbacks arrive through ISmimeEvents and are raised as OnError and
 * OnRecipientInfo, marshalled through InvokeThrough when it requires invoking.
 */
using System;
using System.ComponentModel;

using nsoftware.core;
using nsoftware.core.j2cs;

namespace nsoftware.IPWorksSMIME {
/// <summary>
/// Streamlines S/MIME email.
/// </summary>
[DefaultEvent("OnRecipientInfo")]
[LicenseProvider(typeof(SmimeExtraValues))]

public class Smime : System.ComponentModel.Component, core.ISmimeEvents
{
  /// <summary>
  /// The code casts this field to ipm80cr and ipm80fe at several call sites, so the engine instance
  /// is expected to be of those types as well.
  /// </summary>
  internal core.SmimeEngine obj; // external communication class

  /// <summary>
  /// Set only by the direct LicenseManager.Validate branch of the constructor; MyDispose releases
  /// it and sets it to null.
  /// </summary>
  private System.ComponentModel.License lob; // designer license object
  /// <summary>
  /// Filled by the RuntimeLicense setter (SmimeExtraValues calls it when a saved key exists) or
  /// lazily by its getter; the rtk_pass checks pass it to ipm80x.a.
  /// </summary>
  private String rtk; // designer runtime key
  /// <summary>
  /// A private static token, so only this class can unlock the LicenseManager context that the
  /// constructor locks with it.
  /// </summary>
  private static readonly Object licenseManagerLock = new Object(); // lock object for the license manager

  // HelperFunctions that try to get the HttpContext.Current by referring to the HttpContext class
  private static Object GetHttpContextBase() {
    return System.Web.HttpContext.Current; }
  /// <summary>
  /// Returns null both when there is no current HTTP context and when the lookup throws.
  /// </summary>
  private static Object GetHttpContext() {
    try {
      return GetHttpContextBase(); }
    catch { return null; }
  }

  public Smime() : this(null) { }
  /// <summary>
  /// While false, the next public method (other than SetMessage) calls ipm80x.a with rtk and then
  /// sets it true; if that call throws, the flag stays false and the check repeats on the next
  /// call. The constructor sets it true up front when ipm80cr.a() returns true.
  /// </summary>
  bool rtk_pass = false;
  public Smime(System.ComponentModel.IContainer container) {

    // Once added, the container disposes this component together with itself.
    if (null != container)
      container.Add(this);

    try {

      // The component passes itself twice; because it implements ISmimeEvents, the engine's
      // callbacks return through d1 and ah below.
      obj = new core.SmimeEngine(this, this);
      // These are the calls the property setters make (c DetachedSignature, f EncryptingAlgorithm,
      // e(bool) IncludeCertificate, d IncludeChain, h(byte[]) MessageB, i MessageHeadersString,
      // e(string) SigningAlgorithm), so the engine starts at the declared defaults; an ipm80go
      // raised here is swallowed.
      obj.c(true);
      obj.f("3DES");
      obj.e(true);
      obj.d(false);
      obj.h(new byte[0]);
      obj.i("");
      obj.e("SHA1");

    }
    catch (core.ipm80go) {

    }

    // Three paths: if ipm80cr.a() returns true, LicenseManager is skipped; in a web runtime,
    // validation runs under a swapped context with errors ignored; otherwise Validate is called
    // directly and may throw out of the constructor.
    if (core.ipm80cr.a()) {
      rtk_pass = true;
    }
    else if (null != GetHttpContext() && (System.ComponentModel.LicenseManager.CurrentContext.UsageMode == LicenseUsageMode.Runtime)) {
          // Locking the LicenseManager type serializes this context swap across instances; the
          // finally block unlocks and restores the previous context even when Validate throws.
          lock (typeof(System.ComponentModel.LicenseManager)) {
            LicenseContext temp = System.ComponentModel.LicenseManager.CurrentContext;
            try{
              // Validate runs under an ipm80hf context instead of the ambient one; its License
              // result is discarded, so lob stays null on this path.
              System.ComponentModel.LicenseManager.CurrentContext = new ipm80hf();
              System.ComponentModel.LicenseManager.LockContext(licenseManagerLock);
              System.ComponentModel.LicenseManager.Validate(typeof(Smime), this);
            }
            catch (Exception) {}
            finally {
              System.ComponentModel.LicenseManager.UnlockContext(licenseManagerLock);
              System.ComponentModel.LicenseManager.CurrentContext = temp;
            }
          }
    }
    else {
          // Validate calls SmimeExtraValues.GetLicense for this type; a LicenseException raised
          // here escapes the constructor.
          lob = System.ComponentModel.LicenseManager.Validate(typeof(Smime), this);
    }
  }

  /// <summary>
  /// Called from Dispose(bool) whatever the disposing flag is; the license is released first, then
  /// the engine.
  /// </summary>
  private void MyDispose() {
    if (null != lob) {
      lob.Dispose();
      lob = null;
    }

    obj.Dispose();
  }

  /// <summary>
  /// Runtime license key (derived automatically from the development license).
  /// </summary>

  [Browsable(false)]
  [DefaultValue("")]
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
  [Description("Runtime license key (derived automatically from the development license).")]
  [Category("SMIME")]
  public String RuntimeLicense {
    // Returns a non-empty cached rtk; otherwise asks ipm80x.a for a key with 79 and this type and
    // caches it. Exceptions are swallowed and a null key is reported as an empty string.
    get {
      if (rtk != null && rtk.Length > 0)
        return rtk;

      try {
        int errorCode = 0;
        rtk = core.ipm80x.a(79, typeof(Smime), ref errorCode);
      }
      catch (Exception) { }
      return rtk != null ? rtk : "";
    }
    // A null or empty value leaves rtk unchanged. "-" clears it: the first if stores "-", the
    // second resets it to null, so the next get regenerates the key. Any other value is stored as
    // given.
    set {
      if (value != null && value.Length > 0)
        this.rtk = value;
      if (value == "-")
         rtk = null;
    }
  }

  /// <exclude/>
  protected override void Dispose(bool disposing) {
    // base.Dispose runs in finally, so the Component cleanup still happens when MyDispose throws.
    try { MyDispose(); }
    finally { base.Dispose(disposing); }
  }

  /// <summary>
  /// Information about the component. Click to visit the product web page.
  /// </summary>

  [Editor(typeof(nsoftware.IPWorksSMIME.AboutSmimeTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
  [DefaultValue("IP*Works! S/MIME V8 - www.nsoftware.com")]
  [ParenthesizePropertyName(true)]
  [Description("Information about the component. Click to visit the product web page.")]
  public String About {
    // The setter discards its value, so About always returns this fixed text.
    get { return "IP*Works! S/MIME V8 [Build 3477]"; }
    set { /* Do nothing */ }
  }

  #region Events

  /// <summary>
  ///  Information about errors during data delivery.
  /// </summary>

  [Description("Information about errors during data delivery.")]
  public event OnErrorHandler OnError;
  public delegate void OnErrorHandler(object sender, SmimeErrorEventArgs e);

  /// <summary>
  /// Engine error callback. With no OnError subscriber it returns before raising anything. When
  /// InvokeThrough needs invoking, the handler runs on the control's thread through BeginInvoke,
  /// while this thread calls ipm80dq.a(this, 10) until the call completes. A handler exception is
  /// wrapped in an ipm80go with code -1 and passed to the engine through d.
  /// </summary>
  void core.ISmimeEvents.d1(int errorCode, string description)
  {
    SmimeErrorEventArgs args = new SmimeErrorEventArgs();
    ipm80go exception = null;

    if (OnError == null) return;
    args._ErrorCode = errorCode;
    args._Description = description;
    try
    {

      if ((invoker != null) && invoker.InvokeRequired)
      {
        // Only one marshalled dispatch per instance runs at a time; the direct branch below takes
        // no lock.
        lock(this)
        {
          IAsyncResult iar = invoker.BeginInvoke(OnError, new object[2] {this, args});
          while (!iar.IsCompleted) core.ipm80dq.a(this,10);
          invoker.EndInvoke(iar);
        }
      }
      else
      {
          OnError(this, args);
      }
    }
    catch (Exception ex)
    {
      exception = new ipm80go(ex, -1, "External application error: " + ex.Message);
      ((ipm80cr)obj).d(exception);
    }

  }

  /// <summary>
  ///  Fired for each recipient certificate of the encrypted message.
  /// </summary>

  [Description("Fired for each recipient certificate of the encrypted message.")]
  public event OnRecipientInfoHandler OnRecipientInfo;
  public delegate void OnRecipientInfoHandler(object sender, SmimeRecipientInfoEventArgs e);

  /// <summary>
  /// Same dispatch pattern as d1 for recipient info. A handler exception is also reported straight
  /// to OnError (not marshalled, not through d1), with ErrorCode and Description taken from the
  /// wrapper's b() and a(). If that OnError handler throws, its exception leaves this method before
  /// d is called.
  /// </summary>
  void core.ISmimeEvents.ah(string issuer, string serialNumber)
  {
    SmimeRecipientInfoEventArgs args = new SmimeRecipientInfoEventArgs();
    ipm80go exception = null;

    if (OnRecipientInfo == null) return;
    args._Issuer = issuer;
    args._SerialNumber = serialNumber;
    try
    {

      if ((invoker != null) && invoker.InvokeRequired)
      {
        lock(this)
        {
          IAsyncResult iar = invoker.BeginInvoke(OnRecipientInfo, new object[2] {this, args});
          while (!iar.IsCompleted) core.ipm80dq.a(this,10);
          invoker.EndInvoke(iar);
        }
      }
      else
      {
          OnRecipientInfo(this, args);
      }
    }
    catch (Exception ex)
    {
      exception = new ipm80go(ex, -1, "External application error: " + ex.Message);
      if (OnError != null)
      {
        SmimeErrorEventArgs error = new SmimeErrorEventArgs();
        error._ErrorCode = exception.b();
        error._Description = exception.a();
        OnError(this, error);
      }
      ((ipm80cr)obj).d(exception);
    }

  }

  /// <summary>
  /// If set to a valid Control, all event calls are synchronized through it.
  /// </summary>
  [Browsable(true)]
  [DefaultValue(null)]
  [Description("If set to a valid Control, all event calls are synchronized through it.")]
  public System.Windows.Forms.Control InvokeThrough
  {
    get { return invoker; }
    set { invoker = value; }
  }
  /// <summary>
  /// When null, handlers run on whichever thread the engine calls back on.
  /// </summary>
  private System.Windows.Forms.Control invoker = null;

  /// <summary>
  ///  Gets or sets an object that can be used to synchronize access to this component.
  /// </summary>
  [Browsable(false)]
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
  [Description("Gets or sets an object that can be used to synchronize access to this component.")]
  public Object SyncRoot {
    // The value lives in the engine, read through dt and written through ipm80cr.e; unlike most
    // setters, this one does not wrap ipm80go.
    get { return obj.dt(); }
    set { ((ipm80cr)obj).e(value); }
  }
  #endregion

  #region Public Methods

  /// <summary>
  /// The current selected certificate.
  /// </summary>

  [Browsable(true)]
  [Category("SMIME")]
  [Description("The current selected certificate.")]
  [Editor(typeof(nsoftware.IPWorksSMIME.CertificateUITypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
  public Certificate Certificate {
    // Each read builds a new Certificate wrapper, so two reads give different objects; null means
    // the engine holds none.
    get { ipm80ep ret = obj.an();
      return ret != null ? new Certificate(ret) : null; }
    set {
      // A null value passes null to the engine, and any other value passes its Unwrap() result.
      try { ((ipm80fe)obj).b(value != null ? value.Unwrap() : null); }
      catch (ipm80go e) { throw new IPWorksSMIMESmimeException(e); }
    }
  }
  /// <summary>
  /// Found by the designer through the ShouldSerialize&lt;Property&gt; naming pattern; the
  /// certificate is serialized only when one is set.
  /// </summary>
  [EditorBrowsable(EditorBrowsableState.Never)]
  private bool ShouldSerializeCertificate() {
    return (this.Certificate == null) ? false : true;
  }

  /// <summary>
  /// Collection of headers from the SMIME message.
  /// </summary>

  [Browsable(false)]
  [Category("SMIME")]
  [Description("Collection of headers from the SMIME message.")]
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
  public HeaderList MessageHeaders {
    // Each read creates a new HeaderList over the engine's collection.
    get { return new HeaderList(obj.ah(), false); }
  }

  /// <summary>
  /// The collection of recipient certificates of the message.
  /// </summary>

  [Browsable(false)]
  [Category("SMIME")]
  [Description("The collection of recipient certificates of the message.")]
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
  public CertificateList RecipientCerts {
    get { return new CertificateList(obj.ao(), false); }
  }

  /// <summary>
  /// Contains the certificate of the message signer.
  /// </summary>

  [Browsable(true)]
  [Category("SMIME")]
  [Description("Contains the certificate of the message signer.")]
  [Editor(typeof(nsoftware.IPWorksSMIME.CertificateUITypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
  public Certificate SignerCert {
    get { ipm80ep ret = obj.@as();
      return ret != null ? new Certificate(ret) : null; }
    set {
      // Mirrors the Certificate setter, but through ipm80fe.a instead of ipm80fe.b.
      try { ((ipm80fe)obj).a(value != null ? value.Unwrap() : null); }
      catch (ipm80go e) { throw new IPWorksSMIMESmimeException(e); }
    }
  }
  /// <summary>
  /// The signer certificate is serialized only when it is non-null.
  /// </summary>
  [EditorBrowsable(EditorBrowsableState.Never)]
  private bool ShouldSerializeSignerCert() {
    return (this.SignerCert == null) ? false : true;
  }

  /// <summary>
  /// The certificate chain of the signing certificate.
  /// </summary>

  [Browsable(false)]
  [Category("SMIME")]
  [Description("The certificate chain of the signing certificate.")]
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
  public CertificateList SignerCertChain {
    // Unlike RecipientCerts, this passes true as the second constructor argument.
    get { return new CertificateList(obj.aq(), true); }
  }

  /// <summary>
  /// Specifies whether to include a detached signature when signing a message.
  /// </summary>

  [Browsable(true)]
  [Category("SMIME")]
  [Description("Specifies whether to include a detached signature when signing a message.")]
  [DefaultValue(true)]
  public bool DetachedSignature {
    get { return obj.am(); }
    set {
      try { obj.c(value); }
      catch (ipm80go e) { throw new IPWorksSMIMESmimeException(e); }
    }
  }

  /// <summary>
  /// Textual description of the encrypting algorithm.
  /// </summary>

  [Browsable(true)]
  [Category("SMIME")]
  [Description("Textual description of the encrypting algorithm.")]
  [DefaultValue("3DES")]
  public string EncryptingAlgorithm {
    get { return obj.w(); }
    set {
      try { obj.f(value); }
      catch (ipm80go e) { throw new IPWorksSMIMESmimeException(e); }
    }
  }

  /// <summary>
  /// Specifies whether to include the signer's certificate with the signed message.
  /// </summary>

  [Browsable(true)]
  [Category("SMIME")]
  [Description("Specifies whether to include the signer's certificate with the signed message.")]
  [DefaultValue(true)]
  public bool IncludeCertificate {
    get { return obj.ap(); }
    set {
      try { obj.e(value); }
      catch (ipm80go e) { throw new IPWorksSMIMESmimeException(e); }
    }
  }

  /// <summary>
  /// Specifies whether to include the signer's certificate chain with the signed message.
  /// </summary>

  [Browsable(true)]
  [Category("SMIME")]
  [Description("Specifies whether to include the signer's certificate chain with the signed message.")]
  [DefaultValue(false)]
  public bool IncludeChain {
    get { return obj.ak(); }
    set {
      try { obj.d(value); }
      catch (ipm80go e) { throw new IPWorksSMIMESmimeException(e); }
    }
  }

  /// <summary>
  /// The headers of the MIME entity inside the encrypted or signed message.
  /// </summary>

  [Browsable(false)]
  [Category("SMIME")]
  [Description("The headers of the MIME entity inside the encrypted or signed message.")]
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
  [DefaultValue("")]
  public string InternalHeaders {
    get { return obj.x(); }
    set {
      try { obj.h(value); }
      catch (ipm80go e) { throw new IPWorksSMIMESmimeException(e); }
    }
  }

  /// <summary>
  /// The fully encoded or decoded S/MIME message.
  /// </summary>

  [Browsable(false)]
  [Category("SMIME")]
  [Description("The fully encoded or decoded S/MIME message.")]
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
  public byte[] MessageB {
    get { return obj.v(); }
    set {
      // The array is cloned, so later changes to the caller's array do not reach the engine.
      try { obj.h(value != null ? (byte[])value.Clone() : null); }
      catch (ipm80go e) { throw new IPWorksSMIMESmimeException(e); }
    }
  }

  /// <summary>
  /// The fully encoded or decoded S/MIME message.
  /// </summary>

  [Browsable(true)]
  [Category("SMIME")]
  [Description("The fully encoded or decoded S/MIME message.")]
  [DefaultValue("")]
  public String Message {
    // Reads the same engine value as MessageB (obj.v()) and converts it with ipm80ca.a; the setter
    // converts with ipm80ca.f.
    get { return ipm80ca.a(obj.v()); }
    set {
      try { obj.h(ipm80ca.f(value)); }
      catch (ipm80go e) { throw new IPWorksSMIMESmimeException(e); }
    }
  }

  /// <summary>
  /// Unlike the other public methods, this runs no rtk_pass check before calling the engine.
  /// </summary>
  public void SetMessage(byte[] value, int offset, int length) {
    try {
    obj.h(ipm80ca.h(value, offset, length));}
    catch (ipm80go e) { throw new IPWorksSMIMESmimeException(e); }
  }


  /// <summary>
  /// Whether or not the current message is encrypted.
  /// </summary>

  [Browsable(true)]
  [Category("SMIME")]
  [Description("Whether or not the current message is encrypted.")]
  [ReadOnly(true)]
  [DefaultValue(false)]
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
  public bool MessageEncrypted {
    // Read-only: the value comes from the engine's current message state.
    get { return obj.y(); }
  }

  /// <summary>
  /// String version of headers from the SMIME message.
  /// </summary>

  [Browsable(true)]
  [Category("SMIME")]
  [Description("String version of headers from the SMIME message.")]
  [DefaultValue("")]
  public string MessageHeadersString {
    // Backed separately from MessageHeaders, through u and i.
    get { return obj.u(); }
    set {
      try { obj.i(value); }
      catch (ipm80go e) { throw new IPWorksSMIMESmimeException(e); }
    }
  }

  /// <summary>
  /// Whether or not the current message is signed.
  /// </summary>

  [Browsable(true)]
  [Category("SMIME")]
  [Description("Whether or not the current message is signed.")]
  [ReadOnly(true)]
  [DefaultValue(false)]
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
  public bool MessageSigned {
    // Read-only, like MessageEncrypted.
    get { return obj.ar(); }
  }

  /// <summary>
  /// Textual description of the signature hash algorithm.
  /// </summary>

  [Browsable(true)]
  [Category("SMIME")]
  [Description("Textual description of the signature hash algorithm.")]
  [DefaultValue("SHA1")]
  public string SigningAlgorithm {
    get { return obj.al(); }
    set {
      try { obj.e(value); }
      catch (ipm80go e) { throw new IPWorksSMIMESmimeException(e); }
    }
  }

  /// <summary>
  /// The license check sits outside the try, so its exceptions propagate unwrapped.
  /// </summary>
  public void AddRecipientCert(byte[] certEncoded) {
    if (!rtk_pass) {
      core.ipm80x.a(79, typeof(Smime), rtk);
      rtk_pass = true;
    }
    try {
    obj.a(certEncoded);
    }
    catch (ipm80go e) { throw new IPWorksSMIMESmimeException(e); }
  }
  public string Config(string configurationString) {
    if (!rtk_pass) {
      core.ipm80x.a(79, typeof(Smime), rtk);
      rtk_pass = true;
    }
    try {
      return obj.@as(configurationString);
    }
    catch (ipm80go e) { throw new IPWorksSMIMESmimeException(e); }
  }

  public void Decrypt() {
    if (!rtk_pass) {
      core.ipm80x.a(79, typeof(Smime), rtk);
      rtk_pass = true;
    }
    try {
    obj.b();
    }
    catch (ipm80go e) { throw new IPWorksSMIMESmimeException(e); }
  }
  public void DecryptAndVerifySignature() {
    if (!rtk_pass) {
      core.ipm80x.a(79, typeof(Smime), rtk);
      rtk_pass = true;
    }
    try {
    obj.d();
    }
    catch (ipm80go e) { throw new IPWorksSMIMESmimeException(e); }
  }
  /// <summary>
  /// Both paths are passed to the engine unchanged.
  /// </summary>
  public void DecryptFile(string inputFile, string outputFile) {
    if (!rtk_pass) {
      core.ipm80x.a(79, typeof(Smime), rtk);
      rtk_pass = true;
    }
    try {
    obj.x(inputFile, outputFile);
    }
    catch (ipm80go e) { throw new IPWorksSMIMESmimeException(e); }
  }

  public void Encrypt() {
    if (!rtk_pass) {
      core.ipm80x.a(79, typeof(Smime), rtk);
      rtk_pass = true;
    }
    try {
    obj.c();
    }
    catch (ipm80go e) { throw new IPWorksSMIMESmimeException(e); }
  }
  public void EncryptFile(string inputFile, string outputFile) {
    if (!rtk_pass) {
      core.ipm80x.a(79, typeof(Smime), rtk);
      rtk_pass = true;
    }
    try {
    obj.y(inputFile, outputFile);
    }
    catch (ipm80go e) { throw new IPWorksSMIMESmimeException(e); }
  }

  public void GetRecipientInfo() {
    if (!rtk_pass) {
      core.ipm80x.a(79, typeof(Smime), rtk);
      rtk_pass = true;
    }
    try {
    obj.n();
    }
    catch (ipm80go e) { throw new IPWorksSMIMESmimeException(e); }
  }

  /// <summary>
  /// Passes through the same one-time check before calling the engine's o.
  /// </summary>
  public void Reset() {
    if (!rtk_pass) {
      core.ipm80x.a(79, typeof(Smime), rtk);
      rtk_pass = true;
    }
    try {
    obj.o();
    }
    catch (ipm80go e) { throw new IPWorksSMIMESmimeException(e); }
  }

  /// <summary>
  /// The stream is adapted by ipm80a.a before it reaches the engine; SetOutputStream does the same.
  /// </summary>
  public void SetInputStream(System.IO.Stream inputStream) {
    if (!rtk_pass) {
      core.ipm80x.a(79, typeof(Smime), rtk);
      rtk_pass = true;
    }
    try {
    obj.a(ipm80a.a(inputStream));
    }
    catch (ipm80go e) { throw new IPWorksSMIMESmimeException(e); }
  }
  public void SetOutputStream(System.IO.Stream outputStream) {
    if (!rtk_pass) {
      core.ipm80x.a(79, typeof(Smime), rtk);
      rtk_pass = true;
    }
    try {
    obj.b(ipm80a.a(outputStream));
    }
    catch (ipm80go e) { throw new IPWorksSMIMESmimeException(e); }
  }

  public void Sign() {
    if (!rtk_pass) {
      core.ipm80x.a(79, typeof(Smime), rtk);
      rtk_pass = true;
    }
    try {
    obj.a();
    }
    catch (ipm80go e) { throw new IPWorksSMIMESmimeException(e); }
  }
  /// <summary>
  /// Runs as a single engine call, k, rather than calling Sign and then Encrypt.
  /// </summary>
  public void SignAndEncrypt() {
    if (!rtk_pass) {
      core.ipm80x.a(79, typeof(Smime), rtk);
      rtk_pass = true;
    }
    try {
    obj.k();
    }
    catch (ipm80go e) { throw new IPWorksSMIMESmimeException(e); }
  }

  /// <summary>
  /// Uses the engine's g, while DecryptAndVerifySignature uses d.
  /// </summary>
  public void VerifySignature() {
    if (!rtk_pass) {
      core.ipm80x.a(79, typeof(Smime), rtk);
      rtk_pass = true;
    }
    try {
    obj.g();
    }
    catch (ipm80go e) { throw new IPWorksSMIMESmimeException(e); }
  }

  #endregion

}
}
