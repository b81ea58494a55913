using System;
namespace nsoftware.IPWorksSMIME {

/// <summary>
/// Displays information about the connection.
/// <para>The event handler receives an argument of type SnntpConnectionStatusEventArgs containing data relevant to this event.</para>
/// </summary>
public class SnntpConnectionStatusEventArgs : System.EventArgs { 
  /// <summary>
  /// The library fills these fields before the event fires, and handlers can only read them. Unset
  /// strings are null.
  /// </summary>
  internal String _ConnectionEvent = null;

  /// <summary>
  ///  The connection event.
  /// </summary>

  public String ConnectionEvent { get {
      return _ConnectionEvent;
      } }

  /// <summary>
  /// A StatusCode of 0 may also mean the value was never set.
  /// </summary>
  internal int _StatusCode = 0;

  /// <summary>
  ///  The status code returned by the server caused by the connection event.
  /// </summary>

  public int StatusCode { get {
      return _StatusCode;
      } }

  internal String _Description = null;

  /// <summary>
  ///  The textual description caused by the connection event.
  /// </summary>

  public String Description { get {
      return _Description;
      } }
  public SnntpConnectionStatusEventArgs() {
  }
}
}
