using System;
namespace nsoftware.IPWorksSMIME {

/// <summary>
/// Information about errors during data delivery.
/// <para>The event handler receives an argument of type SnntpErrorEventArgs containing data relevant to this event.</para>
/// </summary>
public class SnntpErrorEventArgs : System.EventArgs { 
  /// <summary>
  /// ErrorCode stays 0 and Description stays null until the library sets them. Handlers can only
  /// read them.
  /// </summary>
  internal int _ErrorCode = 0;

  /// <summary>
  ///  The error code as reported by the underlying SSL implementation.
  /// </summary>

  public int ErrorCode { get {
      return _ErrorCode;
      } }

  internal String _Description = null;

  /// <summary>
  ///  The textual description of the error, as reported by the SSL layer.
  /// </summary>

  public String Description { get {
      return _Description;
      } }
  public SnntpErrorEventArgs() {
  }
}
}
