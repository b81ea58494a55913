/*
 * Builds and sends an HTML mail message with a plain-text alternative, embedded images, other
 * related parts and attachments. HTML can come from a file, a string or a stream. It either goes
 * straight into the HTML body or, when parsing is on, runs through the parser. The parser
 * callbacks rebuild the HTML, derive the plain text, and rewrite local image, stylesheet and
 * background references to cid: links, registering each file in the images or related-parts list.
 * Sending lays these lists out as one MIME tree, written to a temporary file or to memory, before
 * the SMTP base takes over. Synchronous sends go through dp; the asynchronous path guards itself
 * with sendState under the shared lock and clears the prepared flag and temp file in a finally
 * block.
 */
namespace nsoftware.core.j2cs;

using nsoftware.core.j2cs;


using System.IO;



using System;

internal class HtmlMailerEngine : SmtpEngine, ipm80cg {
  /// <summary>
  /// 0 while idle; holds the send mode during an asynchronous send, so a second one fails with
  /// error 166.
  /// </summary>
  private int sendState = 0;
  /// <summary>
  /// Read through s(); when true, l() streams the MIME body into a temporary file instead of an
  /// in-memory buffer.
  /// </summary>
  private bool useTempFile = true;
  /// <summary>
  /// When false, loaded HTML is copied verbatim, so no cid: rewriting happens and no images or
  /// related parts are collected.
  /// </summary>
  private bool parseHtml = false;
  /// <summary>
  /// True between a PRE start tag and its end tag, so cp keeps whitespace unchanged in the plain
  /// text.
  /// </summary>
  private bool insidePre = false;
  /// <summary>
  /// Lets the asynchronous send skip l() when the message is already built; it is reset after every
  /// such send.
  /// </summary>
  private bool messagePrepared = false;
  /// <summary>
  /// Parts are laid out after the text part in this order: images, attachments, then related parts.
  /// </summary>
  private ipm80j images = new ipm80j();
  private ipm80j relatedParts = new ipm80j();
  private ipm80j attachments = new ipm80j();
  /// <summary>
  /// Temporary file created by l(); it is deleted and nulled at the end of performSend.
  /// </summary>
  protected internal ipm80i ua = null;
  private ipm80h plainText = null;
  private ipm80h htmlText = null;
  /// <summary>
  /// MIME headers of the outermost part built by l(); dk() appends them to the base headers.
  /// </summary>
  private string partHeaders = ipm80cr.ny;
  private string htmlFile = ipm80cr.ny;
  private string currentDirectory = ipm80cr.ny;
  private string tempFilePath = ipm80cr.ny;
  /// <summary>
  /// Empty means l() picks multipart/related when images exist, and multipart/mixed otherwise.
  /// </summary>
  private string outerContentType = "";
  private ipm80ab htmlParser = null;
  private IHtmlMailerEvents eventSink = null;

  public HtmlMailerEngine(object owner, object runtime) : base(owner, runtime) {
    if (owner is IHtmlMailerEvents) {
      eventSink = (IHtmlMailerEvents)owner;
    }
    plainText = new ipm80h();
    htmlText = new ipm80h();
    htmlParser = new ipm80ab(this, runtime);
    // Comments are enabled in the parser so they reach cx and stay in the rebuilt HTML.
    htmlParser.@as("HTMLComments=true");
  }

  public override void dh(object owner) {
    // The sink is replaced only if the new owner implements IHtmlMailerEvents; otherwise the
    // previous sink stays.
    if (owner is IHtmlMailerEvents) {
      eventSink = (IHtmlMailerEvents)owner;
    }
    base.dh(owner);
  }

  // Begins asynchronous sending of the message.
  public override void co() {
    performSend(1);
  }

  // Creates and sends the message.
  public void u() {
    performSend(0);
  }

  public override string dk() {
    // partHeaders is empty for a plain-text-only message, so only the base headers are returned
    // then.
    return base.dk() + partHeaders;
  }

  public string v() {
    return tempFilePath;
  }

  public void g(string path) {
    tempFilePath = ipm80ca.j(path);
  }

  public string y() {
    return outerContentType;
  }

  public void h(string contentType) {
    outerContentType = contentType;
  }

  protected internal virtual bool s() {
    return useTempFile;
  }

  // Make a temp file contain the current message.
  protected internal void l() {
    ipm80a output = null;
    ipm80hi alternative, message;
    int partCount, index;
    string charset;
    ipm80h parameters;
    int partIndex;
    string imageFile, contentId;
    int attachmentIndex;
    ipm80j parts;
    int relatedIndex;
    string relatedFile, extension;
    // The output is either a stream over a temp file created at tempFilePath or an in-memory
    // buffer whose text is appended to the body at the end.
    if (s()) {
      ua = ipm80i.a(tempFilePath);
      try {
        output = new ipm80o(ua);
      }
      catch(IOException) {
        throw new ipm80go(306, "Error creating temporary file.");
      }
    }
    else {
      output = new ipm80e();
    }

    alternative = null;
    message = new ipm80hi(null, ((ipm80cr)this).x);
    // One slot for the text part plus one per image, attachment and related part; for example, 2
    // images, 1 attachment and no related parts give 4.
    partCount = 1 + images.c() + attachments.c() + relatedParts.c();
    // Plain text with nothing attached gets no MIME structure: partHeaders stays empty and the
    // plain text is the whole body.
    if (partCount == 1 && htmlText.a() == 0) {
      partHeaders = ipm80cr.ny;
      base.d(plainText.b());
      ac(dk());
    }
    else {
      // Allows the precomputed parts plus a margin of three, then refills the list with partCount
      // empty parts so later code can address each slot by index.
      message.@as("MaxParts=" + (partCount + 3));
      message.u().Clear();
      for (index = 0; index < partCount; index++) {
        message.u().Add(new ipm80g5());
      }

      // With HTML present, the text becomes a multipart/alternative holding the plain text first
      // and the HTML second, both tagged with the charset when one is set.
      if (htmlText.a() > 0) {
        alternative = new ipm80hi(null, ((ipm80cr)this).x);
        alternative.u().Add(new ipm80g5());
        alternative.u().Add(new ipm80g5());
        alternative.ch(ds());
        alternative.b("multipart/alternative");
        alternative.a(0, ((ipm80cr)this).t.b(plainText.b()));
        alternative.c(0, "text/plain");
        alternative.a(0, 1);
        alternative.a(1, ((ipm80cr)this).t.b(htmlText.b()));
        alternative.a(1, 1);
        alternative.c(1, "text/html");
        charset = ((ipm80cr)this).t.e();
        if (charset.Length > 0) {
          alternative.b(0, "charset=\"" + charset + "\"");
          alternative.b(1, "charset=\"" + charset + "\"");
        }

        // When other parts exist, the alternative is serialized and nested as part 0; otherwise it
        // becomes the top-level message and its headers become partHeaders.
        if (partCount > 1) {
          alternative.j();
          message.a(0, alternative.t());
          message.a(0, 4);
          message.d(0, alternative.l());
        }
        else {
          alternative.c(output);
          partHeaders = alternative.l();
          // The body then holds only the MIME preamble; the real content is in the output written
          // just above.
          base.d(ipm80cr.oa + "This is a message encoded in MIME format." + ipm80cr.oa + ipm80cr.oa);
          if (s()) {
            ak(ua.e());
          }
        }
      }
      else if (partCount > 1) {
        // Without HTML, part 0 carries the plain text directly, with a charset parameter when one
        // is configured.
        if (((ipm80cr)this).t.e().Length != 0) {
          message.a(0, 0);
          message.b(0, "charset=\"" + ((ipm80cr)this).t.e() + "\"");
        }
        else {
          message.a(0, 1);
        }

        message.c(0, "text/plain");
        message.a(0, plainText == null ? ipm80cr.b : ((ipm80cr)this).t.b(plainText.b()));
      }
      else {
        base.d(plainText.b());
      }

      if (partCount > 1) {
        // An explicit OuterMimeContentType setting wins over both defaults.
        if (outerContentType.Length > 0) {
          message.b(outerContentType);
        }
        else if (images.c() > 0) {
          // one or more images is specified, default to multipart/related
          message.b("multipart/related");
        }
        else {
          // default to multipart/mixed
          message.b("multipart/mixed");
        }

        parameters = new ipm80h();
        // Slot 0 holds the text, so images start at 1, and attachments and related parts follow in
        // that order.
        partIndex = 1;
        for (index = 0; index < images.c(); index++) {
          imageFile = f(index).a();
          // Relative paths are resolved against currentDirectory; a missing file aborts with error
          // 303.
          imageFile = resolvePath(imageFile);
          ensureFileExists(imageFile);
          contentId = f(index).c();
          message.a(partIndex, imageFile);
          // The content ID is wrapped in angle brackets here, while cu writes it bare after cid:
          // in the HTML.
          message.f(partIndex, "<" + contentId + ">");
          message.a(partIndex, 2);
          parameters.b(0);
          // The name parameter carries only the file name, without its directory.
          parameters.a("name=\"" + new FileInfo(imageFile).Name + "\"");
          message.a(partIndex, 2);
          message.c(partIndex, f(index).d());
          message.b(partIndex, parameters.b());
          message.e(partIndex, "inline");
          partIndex++;
        }

        for (attachmentIndex = 0; attachmentIndex < ah(); attachmentIndex++) {
          // write out regular attachments
          parts = message.u();
          // Each attachment object is placed as-is into the message's part list at the next slot.
          parts.a(attachments.d(attachmentIndex), partIndex);
          partIndex++;
        }

        for (relatedIndex = 0; relatedIndex < relatedParts.c(); relatedIndex++) {
          // write out miscellaneous related parts.
          relatedFile = getRelatedFile(relatedIndex);
          contentId = getRelatedContentId(relatedIndex, relatedFile);
          relatedFile = resolvePath(relatedFile);
          ensureFileExists(relatedFile);
          message.a(partIndex, relatedFile);
          message.f(partIndex, "<" + contentId + ">");
          message.a(partIndex, 2);
          extension = "";
          // The extension runs from the last dot and is compared case-sensitively, so only a
          // lowercase .css file is forced to text/css; other files keep the content type stored
          // with their entry.
          if (relatedFile.LastIndexOf(".") >= 0) {
            extension = ipm80ca.a(relatedFile, relatedFile.LastIndexOf("."));
          }

          if (extension.Equals(".css")) {
            message.a(partIndex, 1);
            message.c(partIndex, "text/css");
          }
          else {
            message.a(partIndex, 2);
            message.c(partIndex, getRelatedContentType(relatedIndex));
          }

          partIndex++;
        }

        // Writing the finished tree yields its headers, which are kept in partHeaders for dk();
        // the body text is reduced to the preamble.
        message.c(output);
        partHeaders = message.l();
        base.d(ipm80cr.oa + "This is a message encoded in MIME format." + ipm80cr.oa + ipm80cr.oa);
        if (s()) {
          ak(ua.e());
        }
      }
    }

    if (!s()) {
      // Without a temp file, the serialized MIME text is appended to whatever body was set above.
      base.d(base.i() + ipm80ca.b(((ipm80e)output).a()));
    }

    // Marks the message as built, so performSend does not rebuild it.
    messagePrepared = true;
  }

  private void performSend(int mode) {
    // Mode 0 hands off entirely to dp(), mode 1 runs the send here, and any other value does
    // nothing.
    if (mode == 0) {
      // mode of zero indicates synchronous sends
      dp();
      return;
    }
    else if (mode != 1) {
      // invalid mode
      return;
    }

    // The busy check and the state change happen under the shared lock, so two concurrent calls
    // cannot both start.
    lock (((ipm80cr)this).x) {
      if (sendState != 0) {
        throw new ipm80go(166, "Busy performing current action.");
      }

      x();
      sendState = mode;
    }

    try {
      if (!messagePrepared) {
        l();
      }

      // Cleanup below runs even when preparation or sending throws, so the next send rebuilds the
      // message and the temp file is removed.
      p(3);
    } finally {
      messagePrepared = false;
      if (ua != null) {
        try {
          ua.d();
        }
        catch(Exception) {
          // A failed delete is passed to g instead of thrown, so the state below is still reset.
          g(new ipm80go(304, "Could not delete temporary file \"" + ua.c() + "\"."));
        }

        ua = null;
      }

      lock (((ipm80cr)this).x) {
        // Returning sendState to 0 under the lock allows the next asynchronous send.
        sendState = 0;
        br();
        dw();
      }
    }
  }

  // Gets or sets one of the class's settings by name;
  // unknown names are passed on to the base class.
  protected internal override string dt(ipm80w setting) {
    // Getting returns the current value; setting stores it and falls through to the empty-string
    // return at the end.
    if (setting.a("CurrentDirectory")) {
      if (setting.a()) {
        return o();
      }
      else {
        f(setting.c());
      }
    }
    else if (setting.a("TempFilePath")) {
      if (setting.a()) {
        return v();
      }
      else {
        g(setting.c());
      }
    }
    else if (setting.a("OuterMimeContentType")) {
      if (setting.a()) {
        return y();
      }
      else {
        h(setting.c());
      }
    }
    else if (setting.a("HTMLComments")) {
      // HTMLComments is handled entirely by the HTML parser, for both get and set.
      return htmlParser.dt(setting);
    }
    else {
      return base.dt(setting);
    }

    return ipm80cr.ny;
  }

  public void a(ipm80a source) {
    loadHtml(new StreamReader(ipm80a.a(source)));
  }

  private void ensureFileExists(string path) {
    if (!new ipm80i(path).f()) throw new ipm80go(303, "File '" + path + "' does not exist.");
  }

  public ipm80j ai() {
    return attachments;
  }

  public ipm80bx g(int index) {
    h(index);
    return (ipm80bx)attachments.b(index);
  }

  internal void h(int index) {
    // The index must lie in 0..count-1; an empty slot is filled lazily, so callers get a non-null
    // attachment object.
    if (index < 0 || index >= attachments.c()) {
      throw new ipm80go(202, "Inavlid AttachmentIndex.");
    }

    if (attachments.b(index) == null) {
      attachments.a(new ipm80bx(), index);
    }
  }

  public int ah() {
    return attachments.c();
  }

  private void setAttachmentCount(int count) {
    // Negative counts are ignored.
    if (count >= 0) {
      attachments.c(count);
    }
  }

  public void i(string file) {
    // Grows the list by one slot; g() then creates the attachment in that new slot and sets its
    // file.
    setAttachmentCount(ah() + 1);
    g(ah() - 1).a(file);
  }

  private void clearParts() {
    images.Clear();
    relatedParts.Clear();
  }

  private void loadHtml(TextReader reader) {
    // Every load starts fresh: collected images and related parts and both text buffers are
    // emptied and the parser is reset, so a second load replaces the first. Attachments are not
    // touched.
    clearParts();
    plainText.b(0);
    htmlText.b(0);
    insidePre = false;
    htmlParser.m();
    htmlParser.ar(dv());
    try {
      int count;
      char[] buffer = new char[4096];
      // Reads in 4096-character chunks until Read returns 0; with parsing off, the HTML is copied
      // verbatim and the plain text stays empty.
      while ((count = reader.Read(buffer, 0, buffer.Length)) > 0) {
        if (parseHtml) {
          htmlParser.a(buffer, 0, count);
        }
        else {
          htmlText.a(buffer, 0, count);
        }
      }
    }
    catch(IOException) {
      throw new ipm80go(305, "Cannot read file.");
    }

    htmlParser.d(false);
  }

  public ipm80c4 f(int index) {
    e(index);
    return (ipm80c4)images.b(index);
  }

  internal void e(int index) {
    // Same index rule and lazy filling as the attachment list.
    if (index < 0 || index >= images.c()) {
      throw new ipm80go(202, "Inavlid ImageIndex.");
    }

    if (images.b(index) == null) {
      images.a(new ipm80c4(), index);
    }
  }

  public ipm80j k() {
    return images;
  }

  public string t() {
    return htmlText.b();
  }

  public void j(string html) {
    loadHtml(new StringReader(html));
  }

  public string o() {
    return currentDirectory;
  }

  public void f(string directory) {
    // An empty value is stored as ".".
    if (directory.Equals("")) {
      directory = ".";
    }

    currentDirectory = directory;
  }

  private string resolvePath(string path) {
    // Rooted paths are returned unchanged; others are combined with currentDirectory.
    if (Path.IsPathRooted(path)) {
      return path;
    }

    return new ipm80i(currentDirectory, path).e();
  }

  public string w() {
    return htmlFile;
  }

  public void e(string file) {
    htmlFile = ipm80ca.j(file);
    if (file.Length > 0) {
      ipm80a input = null;
      try {
        input = new ipm80d(file);
        loadHtml(new StreamReader(ipm80a.a(input)));
        // currentDirectory becomes the HTML file's folder, the prefix through its last separator,
        // so relative image and stylesheet paths resolve next to the HTML file.
        f(ipm80ca.a(file, 0, file.LastIndexOf(ipm80i.a()) + 1));
      }
      catch(Exception) {
        // Any failure, including a read error from loadHtml, is rethrown as error 303; the input
        // is closed in either case.
        throw new ipm80go(303, "Could not open/read file \"" + file + "\".");
      }
      finally {
        try {
          if (input != null)
            input.dq();
        }
        catch(Exception) {
          // suppress exceptions
        }
      }
    }
  }

  private string makeContentId(string name) {
    // creates a CID from the file name by replacing every
    // non-alphanumeric character with its character code
    ipm80h id = new ipm80h();
    // For example, "a.gif" becomes "a46gif", since '.' has character code 46.
    for (int i = 0; i < name.Length; i++) {
      char c = name[i];
      if (char.IsLetterOrDigit(c)) {
        id.a(c);
      }
      else {
        id.a((object)(int)c);
      }
    }

    return id.b();
  }

  private int findPart(string file, ipm80j parts) {
    // Exact, case-sensitive path match; returns -1 when no entry has this file.
    for (int i = 0; i < parts.c(); i++) {
      if (((EmbeddedFile)parts.b(i)).getFile().Equals(file))
        return i;
    }

    return -1;
  }

  private string getContentId(int index, ipm80j parts, string file) {
    file = ipm80ca.b(3, file);
    // An index of -1 or past the end means the file is looked up by path; cu passes -1, while l()
    // passes the related index.
    if (!(index != (-1)) || (index >= parts.c())) {
      index = findPart(file, parts);
    }

    // An unknown file is registered as a new entry with a generated ID and a type chosen from its
    // extension: GIF, JPG/JPEG, or else application/binary.
    if (index == (-1)) {
      string extension = file.LastIndexOf(".") >= 0 ? ipm80ca.a(file, file.LastIndexOf(".")) : "";
      if (ipm80ca.b(extension, ".GIF")) {
        parts.Add(new ipm80c4(file, makeContentId(file), "image/gif"));
      }
      else if (ipm80ca.b(extension, ".JPG") || ipm80ca.b(extension, ".JPEG")) {
        parts.Add(new ipm80c4(file, makeContentId(file), "image/jpeg"));
      }
      else {
        parts.Add(new ipm80c4(file, makeContentId(file), "application/binary"));
      }

      index = parts.c() - 1;
    }

    string contentId = ((ipm80c4)parts.b(index)).c();
    // An entry without an ID gets one generated from the file name and stored on it, so later
    // lookups return the same ID.
    if (contentId == null)
      ((ipm80c4)parts.b(index)).c(contentId = makeContentId(file));
    return contentId;
  }

  private string getImageContentId(int index, string file) {
    return getContentId(index, images, file);
  }

  private string getRelatedContentId(int index, string file) {
    return getContentId(index, relatedParts, file);
  }

  private string getRelatedFile(int index) {
    return ((EmbeddedFile)relatedParts.b(index)).getFile();
  }

  private string getRelatedContentType(int index) {
    return ((EmbeddedFile)relatedParts.b(index)).getContentType();
  }

  public string i() {
    return plainText.b();
  }

  public void d(string text) {
    plainText.b(0);
    // Null leaves the plain text empty.
    if ((object)text != null)
      plainText.a(text);
  }

  public bool j() {
    return parseHtml;
  }

  public void b(bool value) {
    parseHtml = value;
  }

  /// <summary>
  /// Each event override forwards to the owner's sink only when the owner implements
  /// IHtmlMailerEvents; otherwise the event is dropped.
  /// </summary>
  public override void dv(string field, int index, string value, string extra) {
    if (eventSink != null)
      eventSink.a(field, index, value);
  }

  public override void d2(int index, string value) {
    if (eventSink != null)
      eventSink.b(index, value);
  }

  public override void dy(int index) {
    if (eventSink != null)
      eventSink.a(index);
  }

  public override void dz(int index, long count, byte[] data) {
    // The sink receives a value taken from part n[index] using count, not the data array passed
    // in.
    if (eventSink != null)
      eventSink.a(index, count, ((ipm80gf)this).n[index].a(count));
  }

  public override void d0(int index) {
    if (eventSink != null)
      eventSink.b(index);
  }

  public override void d1(int index, string value) {
    if (eventSink != null)
      eventSink.a(index, value);
  }

  public void cp(byte[] data) {
    bool lastWasSpace = false;
    char last;
    string text;
    int i;
    char c;
    // lastWasSpace is seeded from the last plain-text character, so whitespace at the start of
    // this chunk is not doubled after earlier text.
    if (plainText.a() > 0) {
      last = ipm80ca.b(plainText, plainText.a() - 1);
      if (last == ' ' || last == '\n') {
        lastWasSpace = true;
      }
    }

    text = ipm80ca.b(data);
    // Outside PRE, a run of whitespace becomes one space in the plain text while the HTML keeps
    // every character; for example, "a \t\nb" gives plain text "a b".
    for (i = 0; i < text.Length; i++) {
      c = text[i];
      switch (c) {
        case '\t':
        case '\n':
        case '\r':
        case ' ':
          // normalize all white space (tabs, returns, newlines, and space characters) as space characters (unless inside a <PRE> tag)
          htmlText.a(c);
          if (insidePre) {
            plainText.a(c);
          }
          else {
            if (lastWasSpace) {
              continue;
            }

            plainText.a(' ');
          }

          lastWasSpace = true;
          break;
        // Characters 1 to 5 are placeholders set by ct for lt, gt, amp, nbsp and quot: the plain
        // text gets the literal character and the HTML gets the entity back.
        case '\u0001':
          plainText.a('<');
          lastWasSpace = false;
          htmlText.a("&lt;");
          break;
        case '\u0002':
          plainText.a('>');
          lastWasSpace = false;
          htmlText.a("&gt;");
          break;
        case '\u0003':
          plainText.a('&');
          lastWasSpace = false;
          htmlText.a("&amp;");
          break;
        // A non-breaking space counts as whitespace, so a whitespace run right after it is dropped
        // from the plain text.
        case '\u0004':
          plainText.a(' ');
          lastWasSpace = true;
          htmlText.a("&nbsp;");
          break;
        case '\u0005':
          plainText.a('"');
          lastWasSpace = false;
          htmlText.a("&quot;");
          break;
        default:
          plainText.a(c);
          lastWasSpace = false;
          htmlText.a(c);
          break;
      }
    }
  }

  public void cq(string name, string text) {
  }

  public void cr(string text) {
  }

  // explicit element character data (element is such as <SCRIPT> or <STYLE>)
  public void cs(string text) {
    // Separates this text from earlier plain text with one space; the element's content itself
    // goes only into the HTML.
    if (plainText.a() > 0) {
      char last = ipm80ca.b(plainText, plainText.a() - 1);
      if (!(last == ' ' || last == '\n'))
        plainText.a(' ');
    }

    htmlText.a(text);
  }

  // Non-structural entity references are given in there original form.  Structural entity references are converted to their actual character.
  public void ct(string entity, string[] result) {
    // Entities not listed here leave result[0] unchanged.
    if (ipm80ca.b(entity, "lt")) {
      result[0] = "" + '\u0001';
    }
    else if (ipm80ca.b(entity, "gt")) {
      result[0] = "" + '\u0002';
    }
    else if (ipm80ca.b(entity, "amp")) {
      result[0] = "" + '\u0003';
    }
    else if (ipm80ca.b(entity, "nbsp")) {
      result[0] = "" + '\u0004';
    }
    else if (ipm80ca.b(entity, "quot")) {
      result[0] = "" + '\u0005';
    }
  }

  // Attributes in are not quoted in original form, and are lower case.
  public void cu(string uri, string prefix, string element, bool isEmpty) {
    // The tag is rebuilt from the parsed attributes, so the original quoting and spacing are not
    // kept.
    htmlText.a("<").a(element);
    bool isImage = ipm80ca.b(element, "IMG");
    bool isLink = ipm80ca.b(element, "LINK");
    bool isBody = ipm80ca.b(element, "BODY");
    if (ipm80ca.b(element, "PRE")) insidePre = true;
    for (int i = 0; i < htmlParser.v.c(); i++) {
      ipm80g6 attribute = (ipm80g6)htmlParser.v.b(i);
      string name = attribute.b();
      string value = attribute.a();
      htmlText.a(" " + name);
      if (value.Length > 0) {
        // add value like
        bool isUrl = value.IndexOf("://") >= 0; // HREF & SRC attributes that have keyword "://" are considered complete URL forms
        // Single quotes are used when the value contains a double quote, so that character needs
        // no escaping.
        char quote = value.IndexOf("\"") >= 0 ? '\'' : '"';
        htmlText.a("=" + quote);
        // Local IMG SRC values become cid: references and register the file in images; values
        // containing :// are left alone.
        if (isImage && !isUrl && ipm80ca.b(name, "SRC")) {
          htmlText.a("cid:" + getImageContentId(-1, value));
        }
        else if (isLink && !isUrl && ipm80ca.b(name, "HREF") && value[0] != '/') {
          // LINK tag with HREF that isn't complete URL form -- wipe out the relative path, replacing it with the CID
          htmlText.a("cid:" + getRelatedContentId(-1, value));
        }
        else if (isBody && !isUrl && ipm80ca.b(name, "BACKGROUND")) {
          // BODY BACKGROUND files go to relatedParts rather than images, so they are laid out
          // after the attachments.
          htmlText.a("cid:" + getRelatedContentId(-1, value));
        }
        else {
          // Other values are copied, turning entity placeholders back into entities.
          char[] chars = value.ToCharArray();
          for (int j = 0; j < chars.Length; j++) {
            switch (chars[j]) {
              case '\u0001':
                htmlText.a("&lt;");
                break;
              case '\u0002':
                htmlText.a("&gt;");
                break;
              case '\u0003':
                htmlText.a("&amp;");
                break;
              case '\u0004':
                htmlText.a("&nbsp;");
                break;
              case '\u0005':
                htmlText.a("&quot;");
                break;
              default:
                htmlText.a(chars[j]);
                break;
            }
          }
        }

        htmlText.a(quote);
      }
    }

    htmlText.a(">");
    // P adds a blank line to the plain text; the line-level elements below add a single line
    // break.
    if (ipm80ca.b(element, "P")) {
      plainText.a("\r\n\r\n");
    }
    else if (ipm80ca.b(element, "BR") || ipm80ca.b(element, "LI") || ipm80ca.b(element, "DT") || ipm80ca.b(element, "DD") || ipm80ca.b(element, "UL") || ipm80ca.b(element, "H1") || ipm80ca.b(element, "H2") || ipm80ca.b(element, "H3") || ipm80ca.b(element, "H4") || ipm80ca.b(element, "H5") || ipm80ca.b(element, "H6") || ipm80ca.b(element, "H7") || ipm80ca.b(element, "H8") || ipm80ca.b(element, "H9") || ipm80ca.b(element, "DIV")) {
      plainText.a("\r\n");
    }
  }

  public void cv(string uri, string prefix, string element, bool isEmpty) {
    if (ipm80ca.b(element, "PRE")) {
      insidePre = false;
    }

    // An element the parser reports as empty gets no closing tag.
    if (!isEmpty) {
      htmlText.a("</" + element + ">");
    }
  }

  public void cw(string text) {
    htmlText.a("<?" + text + ">");
  }

  public void cx(string text) {
    htmlText.a("<!--" + text + "-->");
  }

  // Microsoft Outlook format: MSO-specific conditional expressions.
  public void cy(string condition, string content) {
    // if and endif conditions are written as a bare <![...]> marker; other conditions wrap their
    // content in a <![ ... [ ... ]]> section.
    if (condition.ToLower().StartsWith("if") || ipm80ca.b(condition, "endif")) {
      htmlText.a("<![" + condition + "]>");
    }
    else {
      htmlText.a("<![ " + condition + " [" + content + "]]>");
    }
  }

  // Other declarations -- <!DOCTYPE or <!ATTLIST etc.
  public void cz(string text) {
    htmlText.a("<!" + text + ">");
  }
}
