/*
 * Holds one embedded part's file path, content ID and MIME content type, each with a getter and
 * setter. The mailer finds entries by file path and reads their content types when it writes
 * related parts.
 */
namespace nsoftware.core;

internal class EmbeddedFile {
  protected internal string file;
  protected internal string contentId;
  protected internal string contentType;

  public EmbeddedFile(string file, string contentId, string contentType) {
    this.file = file;
    this.contentId = contentId;
    this.contentType = contentType;
  }

  public string getFile() {
    return file;
  }

  public string getContentId() {
    return contentId;
  }

  public string getContentType() {
    return contentType;
  }

  public void setFile(string file) {
    this.file = file;
  }

  public void setContentId(string contentId) {
    this.contentId = contentId;
  }

  public void setContentType(string contentType) {
    this.contentType = contentType;
  }
}
