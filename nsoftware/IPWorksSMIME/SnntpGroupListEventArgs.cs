using System;
namespace nsoftware.IPWorksSMIME {

/// <summary>
/// Fired once for each group returned from the server.
/// <para>The event handler receives an argument of type SnntpGroupListEventArgs containing data relevant to this event.</para>
/// </summary>
public class SnntpGroupListEventArgs : System.EventArgs { 
  internal String _Group = null;

  /// <summary>
  ///  The name of the group.
  /// </summary>

  public String Group { get {
      return _Group;
      } }

  /// <summary>
  /// FirstArticle and LastArticle read 0 until set, so an empty range and an unset one look alike.
  /// </summary>
  internal int _FirstArticle = 0;

  /// <summary>
  ///  The first article in the group.
  /// </summary>

  public int FirstArticle { get {
      return _FirstArticle;
      } }

  internal int _LastArticle = 0;

  /// <summary>
  ///  The last article in the group.
  /// </summary>

  public int LastArticle { get {
      return _LastArticle;
      } }

  /// <summary>
  /// CanPost defaults to false, so an unset value reads as not postable.
  /// </summary>
  internal bool _CanPost = false;

  /// <summary>
  ///  Whether or not articles can be posted.
  /// </summary>

  public bool CanPost { get {
      return _CanPost;
      } }
  public SnntpGroupListEventArgs() {
  }
}
}
