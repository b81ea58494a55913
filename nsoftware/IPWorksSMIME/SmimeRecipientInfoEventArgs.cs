using System;
namespace nsoftware.IPWorksSMIME {

/// <summary>
/// Fired for each recipient certificate of the encrypted message.
/// <para>The event handler receives an argument of type SmimeRecipientInfoEventArgs containing data relevant to this event.</para>
/// </summary>
public class SmimeRecipientInfoEventArgs : System.EventArgs { 
  /// <summary>
  /// Issuer and SerialNumber together identify one recipient certificate. Both stay null until the
  /// library sets them.
  /// </summary>
  internal String _Issuer = null;

  /// <summary>
  ///  The issuer of the recipient certificate.
  /// </summary>

  public String Issuer { get {
      return _Issuer;
      } }

  internal String _SerialNumber = null;

  /// <summary>
  ///  The serial number of the recipient certificate.
  /// </summary>

  public String SerialNumber { get {
      return _SerialNumber;
      } }
  public SmimeRecipientInfoEventArgs() {
  }
}
}
