using System;
namespace nsoftware.IPWorksSMIME {

/// <summary>
/// Fired for each article summary returned by the overview query.
/// <para>The event handler receives an argument of type SnntpGroupOverviewEventArgs containing data relevant to this event.</para>
/// </summary>
public class SnntpGroupOverviewEventArgs : System.EventArgs { 
  /// <summary>
  /// One instance describes one summary. Unset strings are null and unset numbers are 0, and
  /// handlers can only read them.
  /// </summary>
  internal int _ArticleNumber = 0;

  /// <summary>
  ///  The article number of the article the summary is for.
  /// </summary>

  public int ArticleNumber { get {
      return _ArticleNumber;
      } }

  internal String _Subject = null;

  /// <summary>
  ///  The subject of the article.
  /// </summary>

  public String Subject { get {
      return _Subject;
      } }

  internal String _From = null;

  /// <summary>
  ///  The originator of the article.
  /// </summary>

  public String From { get {
      return _From;
      } }

  internal String _ArticleDate = null;

  /// <summary>
  ///  The date and time the article was posted.
  /// </summary>

  public String ArticleDate { get {
      return _ArticleDate;
      } }

  internal String _MessageId = null;

  /// <summary>
  ///  The unique Message-ID of the article.
  /// </summary>

  public String MessageId { get {
      return _MessageId;
      } }

  /// <summary>
  /// References may hold several Message-IDs in a single string. It is null when unset.
  /// </summary>
  internal String _References = null;

  /// <summary>
  ///  The Message-IDs of the article this article is a reply to, if any.
  /// </summary>

  public String References { get {
      return _References;
      } }

  /// <summary>
  /// ArticleSize is an int, so sizes beyond int range cannot be represented.
  /// </summary>
  internal int _ArticleSize = 0;

  /// <summary>
  ///  The size (in bytes) of the article.
  /// </summary>

  public int ArticleSize { get {
      return _ArticleSize;
      } }

  /// <summary>
  /// ArticleLines reads 0 until set, so it cannot tell an unset count from an empty article.
  /// </summary>
  internal int _ArticleLines = 0;

  /// <summary>
  ///  The number of lines in the article.
  /// </summary>

  public int ArticleLines { get {
      return _ArticleLines;
      } }

  internal String _OtherHeaders = null;

  /// <summary>
  ///  Any other headers for the article, if the server supports it.
  /// </summary>

  public String OtherHeaders { get {
      return _OtherHeaders;
      } }
  public SnntpGroupOverviewEventArgs() {
  }
}
}
