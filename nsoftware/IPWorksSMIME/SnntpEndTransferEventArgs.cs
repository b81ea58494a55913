using System;
namespace nsoftware.IPWorksSMIME {

/// <summary>
/// Signals the end of a document transfer (either send or receive).
/// <para>The event handler receives an argument of type SnntpEndTransferEventArgs containing data relevant to this event.</para>
/// </summary>
public class SnntpEndTransferEventArgs : System.EventArgs { 
  /// <summary>
  /// Direction is an integer code. Its default of 0 is indistinguishable from a real 0.
  /// </summary>
  internal int _Direction = 0;

  /// <summary>
  ///  The direction of the transfer.
  /// </summary>

  public int Direction { get {
      return _Direction;
      } }
  public SnntpEndTransferEventArgs() {
  }
}
}
