namespace nsoftware.core;

internal class EmbeddedFile {
  protected internal string a;
  protected internal string b;
  protected internal string uf;

  public EmbeddedFile(string file, string contentId, string contentType) {
    a = file;
    b = contentId;
    uf = contentType;
  }

  public string e() {
    return a;
  }

  public string c() {
    return b;
  }

  public string d() {
    return uf;
  }

  public void e(string file) {
    a = file;
  }

  public void c(string contentId) {
    b = contentId;
  }

  public void d(string contentType) {
    uf = contentType;
  }
}
