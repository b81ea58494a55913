/*
 * Runs a line-based news (NNTP) client session on top of the ipm80gf transport. Public actions
 * funnel through doAction, which connects when needed, sends one command through sendCommand and,
 * for listing and article commands, runs receiveResponse. receiveResponse sets receiveState and
 * pumps incoming data until di sees the closing "." line. di parses each line by that state into
 * the headers, groups and overviews collections, the posting fields and articleText, and forwards
 * each result to the INntpEvents sink. Only one action runs at a time: currentAction is the busy
 * flag, and it is cleared in doAction's finally block.
 */
using System;
using System.Net.Sockets;
using nsoftware.core.j2cs;


namespace nsoftware.core
{
	internal class NntpEngine : ipm80gf
	{
		private int bytesTransferred = 0;
		private int currentAction = 0;
		/// <summary>
		/// Parsing mode read by di: 0 is plain replies, 1 is article headers, 2 and 3 are the body
		/// (before and after its first line), 4 is group lines, 5 is overview lines and 6 is search
		/// lines.
		/// </summary>
		private int receiveState = 0;
		private int maxLines = 0;
		private int maxHeaderLength = 80;
		private int firstArticle = 0;
		private int lastArticle = 0;
		private int articleCount = 0;
		private int linesReceived = 0;

		private String from = "";
		private String replyTo = "";
		private String subject = "";
		private String newsgroups = "";
		private String references = "";
		private String organization = "";
		private String otherHeaders = "";
		private String command = "";
		private nsoftware.core.j2cs.ipm80h articleHeaders = null;
		private ipm80f2 articleText = null;
		private String user = "";
		private String password = "";
		private String currentGroup = "";
		private String currentArticle = "";
		private String lastHeaderName = "";
		/// <summary>
		/// Used verbatim as the argument of the NEWGROUPS command.
		/// </summary>
		private String newGroupsSince = "000101 000000";
		/// <summary>
		/// Sent after XOVER; the default "-" is passed to the server unchanged.
		/// </summary>
		private String overviewRange = "-";
		private String searchHeader = "";
		private String searchPattern = "";
		private String searchRange = "";

		private ipm80f2 lineBuffer = new ipm80f2();
		/// <summary>
		/// True when the last chunk ended a line, so that a leading '.' in the next chunk can be
		/// treated as dot-stuffing or as the terminator.
		/// </summary>
		private bool atLineStart = false;
		private String articleDate = "";
		private String articleMessageId = "";
		private INntpEvents events = null;
		private nsoftware.core.j2cs.ipm80j headers = new nsoftware.core.j2cs.ipm80j();
		private nsoftware.core.j2cs.ipm80j overviews = new nsoftware.core.j2cs.ipm80j();
		private nsoftware.core.j2cs.ipm80j groups = new nsoftware.core.j2cs.ipm80j();

		/// <summary>
		/// For these three limits, -1 means unlimited. Each one caps how many entries are stored;
		/// events still fire for entries that are not stored.
		/// </summary>
		private int headerLimit = -1;
		private int articleInfoLimit = -1;
		private int groupInfoLimit = -1;

		/// <summary>
		/// The ipm80go caught below only skips the remaining setup calls, so construction still
		/// completes and headers are still reset.
		/// </summary>
		public NntpEngine(Object A_0, Object A_1) : base(A_0, A_1)
		{
			if (A_0 is INntpEvents)
			{
				events = (INntpEvents)A_0;
			}
			try
			{
				r(5000);
				w(rj ? 563 : 119);
			}
			catch (ipm80go ex){}
			((ipm80gb)this).p = 119;
			f(ipm80cr.l);
			resetHeaders();
		}
		public override void dh(Object A_0)
		{
			if (A_0 is INntpEvents)
			{
				events = (INntpEvents)A_0;
			}
			base.dh(A_0);
		}

		/// <summary>
		/// Named configuration. When A_0.a() is true the current value is returned as text;
		/// otherwise the value from A_0.b() is stored and ipm80cr.ny is returned. Names not handled
		/// here fall through to the base class.
		/// </summary>
		protected internal override String dt(ipm80w A_0)
		{
			if (A_0.a("MaxHeaderLength"))
			{
				if (A_0.a())
				{
					return ipm80cr.ny + t();
				}
				e(A_0.b());
			}
			else if (A_0.a("ArticleInfoLimit"))
			{
				if (A_0.a())
				{
					return ipm80cr.ny + articleInfoLimit;
				}
				articleInfoLimit = A_0.b();
			}
			else if (A_0.a("GroupInfoLimit"))
			{
				if (A_0.a())
				{
					return ipm80cr.ny + groupInfoLimit;
				}
				groupInfoLimit = A_0.b();
			}
			else if (A_0.a("HeaderLimit"))
			{
				if (A_0.a())
				{
					return ipm80cr.ny + headerLimit;
				}
				headerLimit = A_0.b();
			}
			else
			{
				return base.dt(A_0);
			}
			return ipm80cr.ny;
		}

		public void bo()
		{
			f(1);
		}
		public void n()
		{
			f(2);
		}
		public void au()
		{
			f(6);
		}
		public void ap()
		{
			f(8);
		}
		public void aw()
		{
			f(7);
		}
		public void am()
		{
			f(5);
		}
		public void bk()
		{
			f(11);
		}
		public void at()
		{
			f(3);
		}
		public void a8()
		{
			f(4);
		}
		public String x(String A_0)
		{
			return ipm80g0.a(A_0);
		}
		public void bp()
		{
			f(9);
		}
		public void u()
		{
			f(10);
		}
		public void a(nsoftware.core.j2cs.ipm80a A_0)
		{
			c(A_0);
			// Clears base.g after c(A_0), but only when base.i is set.
			if (base.i != null) base.g = ipm80cr.ny;
		}
		/// <summary>
		/// Passing null sends nothing new and only reads a reply, as connect does for the server
		/// greeting. An AUTHINFO PASS line is masked before it is logged.
		/// </summary>
		private void sendCommand(String A_0)
		{
			if (A_0 != null)
			{
				d2(0, A_0.StartsWith("AUTHINFO PASS ", StringComparison.Ordinal) ? "AUTHINFO PASS ********" : A_0);
			}

			d(A_0, ipm80cr.oa);
			bool failed = false;
			// Reads reply lines until a final one. A line whose fourth character is '-' is a
			// continuation, and 1xx lines are interim; both read again through ck(). A 2xx or 3xx
			// reply returns. Any other code, or an empty line, throws 181 with the reply text.
			while (true)
			{
				d2(1, rn);
				int length = rn.Length;
				if (length <= 3 || rn[3] != '-')
				{
					if (length > 0)
					{
						switch (rn[0])
						{
							case '1':
								break;
							case '2':
							case '3':
								return;
							case '5':
							default:
								failed = true;
								break;
						}
					}
					else
					{
						failed = true;
					}
				}

				if (failed)
				{
					throw new ipm80go(181, "NNTP protocol error. " + rn + ".");
				}

				ck();
			}
		}


		/// <summary>
		/// A_0 becomes receiveState. Only the collection that this mode fills is cleared, so for
		/// example a search leaves the last group list in place. Modes 1 and 2 rely on
		/// prepareArticle having been called first.
		/// </summary>
		private void receiveResponse(int A_0)
		{
			switch (A_0)
			{
				case 1:
					headers.Clear();
					break;
				case 4:
					groups.Clear();
					break;
				case 5:
					overviews.Clear();
					break;
			}

			receiveState = A_0;
			bytesTransferred = 0;
			lineBuffer.c();

			p(true);
		    // di sets receiveState to 0 when it sees the closing "." line. If the connection drops
		    // before that, the loop throws instead of waiting.
		    while (receiveState != 0)
			{
				if (!c0())
				{
					throw new ipm80go(32000, "Connection closed.");
				}

				dh();
			}

			p(false);
		}
		/// <summary>
		/// Clears every posting, search and command field, rp, and the article buffers. Group,
		/// article selection, user, password and limits are kept.
		/// </summary>
		private void resetHeaders()
		{
			String empty;
			lastHeaderName = empty = "";
			searchRange = empty = empty;
			searchPattern = empty = empty;
			searchHeader = empty = empty;
			command = empty = empty;
			rp = empty = empty;
			otherHeaders = empty = empty;
			organization = empty = empty;
			references = empty = empty;
			newsgroups = empty = empty;
			subject = empty = empty;
			articleMessageId = empty = empty;
			articleDate = empty = empty;
			replyTo = empty = empty;
			from = empty;

			articleHeaders = null;
			articleText = null;
			linesReceived = 0;
		}
		private void connect()
		{
			if (!c0())
			{
				d2(2, "Connecting to news server.");
				cm();
				try
				{
					// The greeting is read first. User and password are sent only when they are
					// non-empty. Any failure closes the connection before the error is rethrown,
					// so a half-open session is not kept.
					sendCommand(null);
					if (user.Length > 0) sendCommand("AUTHINFO USER " + user);
					if (password.Length > 0) sendCommand("AUTHINFO PASS " + password);
				}
				catch (ipm80go bg)
				{
					try
					{
						disconnect();
					}
					catch (ipm80go ex){}
					throw bg;
				}
			}
		}
		private void disconnect()
		{
			if (c0())
			{
				try
				{
					d2(2, "Forcing disconnection from NNTP server.");
					sendCommand("QUIT");
				}
				finally
				{
					// The connection is closed even when QUIT fails or is rejected.
					j(false);
				}
			}
		}
		private void post()
		{
			if (from.Length == 0)
			{
				throw new ipm80go(184, "Please specify a sender (From).");
			}

			if (subject.Length == 0)
			{
				throw new ipm80go(185, "Please specify a subject (Subject).");
			}

			if (newsgroups.Length == 0 && currentGroup.Length == 0)
			{
				throw new ipm80go(186, "Please specify at least a newsgroup to post to (CurrentGroup or Newsgroups).");
			}

			// Newsgroups overrides CurrentGroup. For example, with Newsgroups empty and
			// CurrentGroup "comp.test", the header reads "Newsgroups: comp.test".
			String targetGroups = newsgroups.Length > 0 ? newsgroups : currentGroup;
			sendCommand("POST");
			nsoftware.core.j2cs.ipm80h header = new nsoftware.core.j2cs.ipm80h();
			header.a(((ipm80cr)this).t.a("From: ", from, maxHeaderLength) + ipm80cr.oa);
			header.a(((ipm80cr)this).t.a("Subject: ", subject, maxHeaderLength) + ipm80cr.oa);
			header.a(((ipm80cr)this).t.a("Newsgroups: " + targetGroups, maxHeaderLength) + ipm80cr.oa);
			// A Content-Type header is added only when a charset is set and otherHeaders has no
			// Content-Type line of its own. pos 0 counts as present. A match later in otherHeaders
			// counts only when it starts right after a line terminator; the "+ 2" assumes a
			// two-character terminator.
			if (((ipm80cr)this).t.e().Length > 0)
			{
				int pos = otherHeaders.ToLower().IndexOf("content-type:");
				if ((pos == -1) || (pos > 0 && otherHeaders.LastIndexOf(ipm80cr.oa, pos) + 2 != pos))
				{
					header.a(((ipm80cr)this).t.a("Content-Type: text/plain; charset=" + ((ipm80cr)this).t.e(), maxHeaderLength) + ipm80cr.oa);
				}
			}
			if (replyTo.Length > 0) header.a(((ipm80cr)this).t.a("Reply-To: ", replyTo, maxHeaderLength) + ipm80cr.oa);
			if (references.Length > 0) header.a(((ipm80cr)this).t.a("References: " + references, maxHeaderLength) + ipm80cr.oa);
			if (organization.Length > 0) header.a(((ipm80cr)this).t.a("Organization: ", organization, maxHeaderLength) + ipm80cr.oa);
			if (otherHeaders.Length > 0) header.a(otherHeaders);
			// The empty line after the header block separates the headers from the body.
			header.a(ipm80cr.oa);
			aj(header.b());

			// The body size is cf() plus the length of articleText. Transfer events are raised
			// only when that total is non-zero. articleText is sent before rp's content.
			long bodyLength = cf();
			long totalLength = bodyLength;
			if (articleText != null)
			{
				totalLength += articleText.b();
			}

			if (totalLength != 0)
			{
				base.n[0].wg = totalLength;
				base.m = 0;
				dy(0);
				if (articleText != null) b(ipm80c9.a(articleText).f(), 2);
				if (bodyLength != 0) b(rp, 2, 1, false);
				d0(0);
			}
			c(ipm80cr.l);

			// The lone "." ends the posted article. Its reply must be 2xx or 3xx, or sendCommand
			// throws.
			sendCommand(".");
		}
		private void search()
		{
			// With all three fields empty, the command is "XPAT" followed by two spaces.
			String criteria = searchHeader + " " + searchRange + " " + searchPattern;
			sendCommand("XPAT " + criteria);
		}
		private void selectGroup()
		{
			try
			{
				sendCommand("GROUP " + currentGroup);
				// In the GROUP reply, the first token (the status code) is skipped, then count,
				// first and last are read. For example, "211 40 100 139 comp.test" gives count 40,
				// first 100 and last 139. On any failure CurrentGroup is cleared.
				ipm80as tokens = new ipm80as(rn, " ");
				tokens.a();

				articleCount = int.Parse(tokens.a());
				firstArticle = int.Parse(tokens.a());
				lastArticle = int.Parse(tokens.a());
			}
			catch (System.FormatException ex)
			{
				currentGroup = "";
				throw new ipm80go(181, "NNTP protocol error.");
			}
			catch (ipm80go bg)
			{
				currentGroup = "";
				throw bg;
			}
		}
		private void prepareArticle()
		{
			resetHeaders();
			// The articleHeaders and articleText buffers exist only when e is non-zero. Otherwise
			// di only fills the fields and the headers collection.
			if (((ipm80fx)this).e != 0)
			{
			    articleHeaders = new nsoftware.core.j2cs.ipm80h();
				articleText = new ipm80f2();
			}
		}

		private void parseGroupLine(String A_0)
		{
			// LIST and NEWGROUPS lines give the last number before the first. For "comp.test 139
			// 100 y", first is 100 and last is 139. Numbers that do not parse stay 0. Posting is
			// allowed only when the flag token matches "Y".
			ipm80as tokens = new ipm80as(A_0, " ");
			String name = tokens.a();
			String lastText = tokens.a();
			String firstText = tokens.a();
			bool canPost = ipm80ca.b(tokens.a(), "Y");

			int first = 0;
			int last = 0;
			try
			{
				first = int.Parse(firstText);
				last = int.Parse(lastText);
			}
			catch (System.FormatException ex){}

			a(name, first, last, canPost);
		}

		private void parseOverviewLine(String A_0)
		{
			// XOVER fields are tab-separated. Subject and From are decoded through t.d. The three
			// numbers are parsed in one try block, so if an earlier one fails, the later ones stay
			// 0 as well. Whatever tokens remain are passed on as the last argument.
			ipm80as tokens = new ipm80as(A_0, "\t");

			int articleNumber = 0;
			int articleSize = 0;
			int lineCount = 0;

			String numberText = tokens.a();
			String articleSubject = ((ipm80cr)this).t.d(tokens.a());
			String articleFrom = ((ipm80cr)this).t.d(tokens.a());
			String date = tokens.a();
			String messageId = tokens.a();
			String articleReferences = tokens.a();
			String sizeText = tokens.a();
			String linesText = tokens.a();

			try
			{
				articleNumber = int.Parse(numberText);
				articleSize = int.Parse(sizeText);
				lineCount = int.Parse(linesText);
			}
			catch (System.FormatException ex){}

			a(articleNumber, articleSubject, articleFrom, date, messageId, articleReferences, articleSize, lineCount, tokens.b());
		}
		private void parseSearchLine(String A_0)
		{
			try
			{
				// An XPAT line is an article number followed by the matching text. Any failure,
				// including a bad number, is wrapped in ipm80go.
				nsoftware.core.j2cs.ipm80l tokens = new nsoftware.core.j2cs.ipm80l(A_0);
				int articleNumber = int.Parse(tokens.b());
				a(articleNumber, tokens.b());
			}
			catch (System.Exception ex)
			{
				throw new ipm80go(ex);
			}
		}

		internal void x()
		{
			base.x();
			((ipm80cr)this).t.a();
		}
		public bool o()
		{
			return currentAction == 0;
		}


		public void f(int A_0)
		{
			doAction(A_0);
		}
		/// <summary>
		/// Action codes: 1 connect, 2 disconnect, 3 LIST, 4 NEWGROUPS, 5 XOVER, 6 ARTICLE, 7 HEAD,
		/// 8 BODY, 9 post, 10 reset, 11 XPAT, 12 raw command, 13 GROUP. Code 0 calls dp() and skips
		/// the busy check.
		/// </summary>
		private void doAction(int A_0)
		{
			if (A_0 == 0)
			{
				dp();
				return;
			}

			if (currentAction != 0)
			{
				throw new ipm80go(187, "Busy performing current action.");
			}
			x();
			// Every action except connect, disconnect and reset first opens the session. Case 1
			// calls connect again, which does nothing once c0() is true.
			if (!c0() && A_0 != 1 && A_0 != 2 && A_0 != 10)
			{
			    connect();
			}

			currentAction = A_0;
			try
			{
				switch (A_0)
				{
					case 1:
						connect();
						break;
					case 2:
						disconnect();
						break;
					case 3:
						sendCommand("LIST");
						receiveResponse(4);
						break;
					case 4:
						sendCommand("NEWGROUPS " + newGroupsSince);
						receiveResponse(4);
						break;
					case 5:
						// For overview and body reads, a t.c() value of 1 is replaced with
						// ipm80ca.abz before the command is sent.
						if (((ipm80cr)this).t.c() == 1)
						{
							((ipm80cr)this).t.c(ipm80ca.abz);
						}

						sendCommand("XOVER " + overviewRange);
						receiveResponse(5);
						break;
					case 6:
						prepareArticle();
						sendCommand("ARTICLE " + currentArticle);
						receiveResponse(1);
						break;
					case 7:
						prepareArticle();
						sendCommand("HEAD " + currentArticle);
						receiveResponse(1);
						break;
					case 8:
						prepareArticle();
						if (((ipm80cr)this).t.c() == 1)
						{
							((ipm80cr)this).t.c(ipm80ca.abz);
						}

						sendCommand("BODY " + currentArticle);
						receiveResponse(2);
						break;
					case 10:
						resetHeaders();
						break;
					case 9:
						post();
						break;
					case 11:
						search();
						receiveResponse(6);
						break;
					case 13:
						selectGroup();
						break;
					case 12:
						if (command.Length > 0) sendCommand(command);
						break;
				}
			}
			catch (ipm80go bg)
			{
				// ipm80go errors are handed to d(bg) rather than escaping here.
				d(bg);
			}
			finally
			{
				try
				{
					if (((ipm80cr)this).u != null)
					{
						// When u.b() is 201 the connection is closed with j(false). The nested
						// finally clears the busy flag even if this cleanup throws.
						if (((ipm80cr)this).u.b() == 201) j(false);
						dw();
					}
				}
				finally
				{
					currentAction = 0;
				}
			}
		}

		public String bf()
		{
			return ba();
		}
		public void o(String A_0)
		{
			try
			{
				an(A_0);
			}
			catch (ipm80go bh)
			{
				throw bh;
			}
		}
		public int a6()
		{
			return ct();
		}
		public void d(int A_0)
		{
			try
			{
				w(A_0);
			}
			catch (ipm80go bh)
			{
				throw bh;
			}
		}
		public String al()
		{
			return user;
		}
		public void r(String A_0)
		{
			user = A_0 != null ? A_0 : ipm80cr.ny;
		}
		public String bn()
		{
			return password;
		}
		public void m(String A_0)
		{
			password = A_0 != null ? A_0 : ipm80cr.ny;
		}

		public String bq()
		{
			return from;
		}
		public void i(String A_0)
		{
			from = ipm80ca.j(A_0);
		}
		public String ar()
		{
			return replyTo;
		}
		public void u(String A_0)
		{
			replyTo = A_0 != null ? A_0 : ipm80cr.ny;
		}
		public String aj()
		{
			return subject;
		}
		public void p(String A_0)
		{
			subject = ipm80ca.j(A_0);
		}
		public String bh()
		{
			return newsgroups;
		}
		public void t(String A_0)
		{
			newsgroups = A_0 != null ? A_0 : ipm80cr.ny;
		}
		public String ax()
		{
			return references;
		}
		public void n(String A_0)
		{
			references = ipm80ca.j(A_0);
		}
		public String @as()
		{
			return organization;
		}
		public void h(String A_0)
		{
			organization = A_0 != null ? A_0 : ipm80cr.ny;
		}
		public String ah()
		{
			return otherHeaders;
		}
		public void s(String A_0)
		{
			otherHeaders = ipm80ca.i(A_0);
		}
		public String bi()
		{
			return articleHeaders == null ? ipm80cr.ny : articleHeaders.b();
		}

		public String bg()
		{
			return articleText != null ? articleText.a() : ipm80cr.ny;
		}
		internal void w(String A_0)
		{
			articleHeaders = new nsoftware.core.j2cs.ipm80h(A_0);
		}
		internal String bj()
		{
			return bi();
		}

		internal void b(byte[] A_0)
		{
			articleText = new ipm80f2().a(A_0);
		}
		internal byte[] a4()
		{
			return articleText == null ? ipm80cr.b : articleText.f();
		}
		public void y(String A_0)
		{
			if (A_0 == null)
			{
				articleText = null;
			}
			else
			{
				articleText = new ipm80f2().e(((ipm80cr)this).t.b(A_0));
				articleText.b(((ipm80cr)this).t.e());
			}
		}

		public String bl()
		{
			return newGroupsSince;
		}
		public void k(String A_0)
		{
			newGroupsSince = A_0 != null ? A_0 : ipm80cr.ny;
		}
		public String w()
		{
			return currentGroup;
		}
		public void v(String A_0)
		{
			currentGroup = A_0 != null ? A_0 : ipm80cr.ny;
			// Setting a non-empty group sends GROUP at once, which refreshes the count, first and
			// last numbers. An empty value only clears the field.
			if (currentGroup.Length > 0) doAction(13);
		}
		public int ai()
		{
			return firstArticle;
		}
		public int a1()
		{
			return lastArticle;
		}
		public int ak()
		{
			return articleCount;
		}
		public String v()
		{
			return currentArticle;
		}
		public void l(String A_0)
		{
			if (A_0 == null)
			{
				A_0 = ipm80cr.ny;
			}

			// Setting the same value again changes nothing.
			if (A_0.Equals(currentArticle))
			{
				return;
			}

			currentArticle = A_0;
		}
		public String bm()
		{
			return overviewRange;
		}
		public void j(String A_0)
		{
			overviewRange = A_0 != null ? A_0 : ipm80cr.ny;
		}
		public int t()
		{
			return maxHeaderLength;
		}
		public void e(int A_0)
		{
			// Negative values are stored as 0.
			maxHeaderLength = A_0 > 0 ? A_0 : 0;
		}
		public void g(String A_0)
		{
			command = A_0 != null ? A_0 : ipm80cr.ny;
			// The command is sent at once. When it is empty, the action runs but nothing is sent.
			doAction(12);
		}
		public int ay()
		{
			return maxLines;
		}
		public void c(int A_0)
		{
			maxLines = A_0;
		}
		public String aq()
		{
			return searchHeader;
		}

		public void e(String A_0)
		{
			searchHeader = A_0 == null ? ipm80cr.ny : A_0;
		}
		public String y()
		{
			return searchPattern;
		}
		public void f(String A_0)
		{
			searchPattern = A_0 != null ? A_0 : ipm80cr.ny;
		}
		public String be()
		{
			return searchRange;
		}
		public void q(String A_0)
		{
			searchRange = A_0 != null ? A_0 : ipm80cr.ny;
		}

		public String bd()
		{
			return articleDate;
		}
		public String av()
		{
			return articleMessageId;
		}

		public nsoftware.core.j2cs.ipm80j bb()
		{
			return headers;
		}
		public nsoftware.core.j2cs.ipm80j an()
		{
			return overviews;
		}
		public nsoftware.core.j2cs.ipm80j ao()
		{
			return groups;
		}
		public override void dv(String A_0, int A_1, String A_2, String A_3)
		{
			if (events != null)
			{
				events.a(A_0, A_1, A_2);
			}
		}
		public override void dw(int A_0, String A_1)
		{
			if (A_0 == 0)
			{
				d2(2, "Connected.");
			}
			else
			{
				g(new ipm80go(182, "Error communicating with server."));
			}
		}
		public override void dx(int A_0, String A_1)
		{
			if (A_0 == 0)
			{
				d2(2, "Disconnected.");
			}
			else
			{
				g(new ipm80go(182, "Error communicating with server."));
			}
		}
		/// <summary>
		/// Handles one received chunk. A_1 is true when the chunk ended a line. In state 0 the
		/// chunk goes to the base class.
		/// </summary>
		public override void di(byte[] A_0, bool A_1)
		{
			switch (receiveState)
			{
				case 0:
					base.di(A_0, A_1);
					break;
				case 1:
					if (A_1)
					{
						// An empty line ends the headers and switches to body mode. A lone "."
						// ends a HEAD reply.
						if (A_0.Length == 0)
						{
							if (base.g.Length > 0)
							{
								try
								{
									((ipm80gf)this).a(0L);
								}
								catch (ipm80go bs)
								{
									d(bs);
									g(bs);
								}
							}
							atLineStart = true;
							receiveState = 2;
						}
						else if (A_0.Length == 1 && A_0[0] == '.')
						{
							receiveState = 0;
						}
						else
						{
							String line = ipm80ca.a(A_0);
							String name = ipm80h9.b(line);
							// Folded continuation lines give an empty name. lastHeaderName keeps
							// the earlier name, so the continuation's value is appended to the
							// same field with +=.
							String value = ipm80h9.a(line);

							a(name, value);
							if (name.Length > 0)
							{
								lastHeaderName = name;
							}

							if (articleHeaders != null)
							{
								if (name.Length > 0)
								{
									articleHeaders.a(name).a(":");
								}
								articleHeaders.a(" ").a(value).a(ipm80cr.oa);
							}

							// A Content-Type header updates the charset used by t and by
							// articleText. Subject, From and Reply-To values are decoded before
							// they are appended.
							if (ipm80ca.b(lastHeaderName, "Content-Type"))
							{
								((ipm80cr)this).t.a(value);
								if (articleText != null)
								{
									articleText.b(((ipm80cr)this).t.b());
								}
							}
							else if (ipm80ca.b(lastHeaderName, "Subject") || ipm80ca.b(lastHeaderName, "From") ||
									ipm80ca.b(lastHeaderName, "Reply-To"))
							{
								value = ((ipm80cr)this).t.d(value);
							}

							if (ipm80ca.b(lastHeaderName, "from"))
							{
								from += value;
							}
							else if (ipm80ca.b(lastHeaderName, "reply-to"))
							{
								replyTo += value;
							}
							else if (ipm80ca.b(lastHeaderName, "newsgroups"))
							{
								newsgroups += value;
							}
							else if (ipm80ca.b(lastHeaderName, "references"))
							{
								references += value;
							}
							else if (ipm80ca.b(lastHeaderName, "organization"))
							{
								organization += value;
							}
							else if (ipm80ca.b(lastHeaderName, "subject"))
							{
								subject += value;
							}
							else if (ipm80ca.b(lastHeaderName, "message-id"))
							{
								articleMessageId += value;
							}
							else if (ipm80ca.b(lastHeaderName, "date"))
							{
								articleDate += value;
							}
						}
					}
					break;
				case 2:
				case 3:
					// The first body chunk raises the start event (dy(1)) and resets
					// linesReceived. If that chunk is an empty line, it is dropped.
					if (receiveState == 2)
					{
						dy(1);
						receiveState = 3;
						linesReceived = 0;
						if (A_0.Length == 0)
						{
							break;
						}
					}

					// A lone "." at line start ends the body and raises the end event (d0(1)). Any
					// other leading dot is dot-stuffing and is stripped, so "..x" becomes ".x".
					if ((atLineStart && A_0.Length > 0) && A_0[0] == '.')
					{
						if (A_0.Length == 1)
						{
							cd();
							d0(1);
							receiveState = 0;
							break;
						}
						A_0 = ipm80ca.h(A_0, 1, A_0.Length - 1);
					}

					atLineStart = A_1;
					try
					{
						a(A_0, A_1 ? ipm80cr.l : ipm80cr.b);
					}
					catch (ipm80go ex)
					{
						d(ex);
						g(ex);
					}

					if (A_1) linesReceived++;
					// maxLines 0 keeps every line. Otherwise only the first maxLines lines are
					// stored in articleText; later lines still reach a(...) and the events.
					if (articleText != null && (maxLines == 0 || linesReceived <= maxLines))
					{
						articleText.c(A_0);
						if (A_1) articleText.e(ipm80cr.l);
					}

					// Each complete line adds its length plus 2 for the terminator, so a complete
					// line "abc" adds 5.
					bytesTransferred += A_0.Length + (A_1 ? 2 : 0);
					a(1, bytesTransferred, A_0, A_1);
					break;
				default:
					// In list modes, partial chunks build up in lineBuffer until a line ends. An
					// empty line or a lone "." ends the reply. A line that fails to parse goes to
					// g(bg), and reading continues.
					lineBuffer.c(A_0);
					if (lineBuffer.b() == 0 || (lineBuffer.b() == 1 && lineBuffer.e()[0] == '.'))
					{
						receiveState = 0;
					}
					else if (A_1)
					{
						try
						{
							switch (receiveState)
							{
								case 4:
									parseGroupLine(lineBuffer.d());
									break;
								case 5:
									parseOverviewLine(lineBuffer.d());
									break;
								case 6:
									parseSearchLine(lineBuffer.d());
									break;
							}
						}
						catch (ipm80go bg)
						{
							g(bg);
						}
						lineBuffer.c();
					}
					break;
			}
		}
		public override void dy(int A_0)
		{
			if (events != null)
			{
				events.a(A_0);
			}
		}
		public override void d0(int A_0)
		{
			if (events != null)
			{
				events.b(A_0);
			}
		}
		public void a(int A_0, int A_1, byte[] A_2, bool A_3)
		{
			if (events != null)
			{
				events.a(A_0, A_1, base.n[A_0].a(A_1), A_2, A_3);
			}
		}
		public override void dz(int A_0, long A_1, byte[] A_2)
		{
			if (events != null)
			{
				events.a(A_0, A_1, base.n[A_0].a(A_1), A_2, false);
			}
		}
		public override void d1(int A_0, String A_1)
		{
			if (events != null)
			{
				events.c(A_0, A_1);
			}
		}
		public virtual void a(String A_0, String A_1)
		{
			// An empty name marks a folded continuation, whose value is appended to an existing
			// entry. A new header is stored only while the count is below headerLimit. For
			// example, with a limit of 2, a third header is dropped, but a continuation of the
			// second one is still appended. A limit of 0 stores nothing.
			if (A_0.Length == 0 && headerLimit != 0 && (headerLimit == -1 || headers.c() <= headerLimit))
			{
				((ipm80ff)headers.a()).a(A_1);
			}
			else if (headerLimit == -1 || headers.c() < headerLimit)
			{
				headers.a(new ipm80ff(A_0, A_1));
			}

			if (events != null)
			{
				events.a(A_0, A_1);
			}
		}
		public virtual void a(String A_0, int A_1, int A_2, bool A_3)
		{
			// A groupInfoLimit of -1 stores every group. Otherwise storing stops at the limit, and
			// the event still fires for every group.
			if (groupInfoLimit == -1 || groups.c() < groupInfoLimit)
			{
				ipm80s group = new ipm80s(A_0, A_1, A_2, A_3);
				groups.a(group);
			}

			if (events != null)
			{
				events.a(A_0, A_1, A_2, A_3);
			}
		}
		public virtual void a(int A_0, String A_1, String A_2, String A_3, String A_4, String A_5, int A_6, int A_7, String A_8)
		{
			// Overview entries are capped by articleInfoLimit in the same way, with -1 meaning
			// unlimited.
			if (articleInfoLimit == -1 || overviews.c() < articleInfoLimit)
			{
				ipm80io overview = new ipm80io(A_0, A_1, A_2, A_3, A_4, A_5, A_6, A_7, A_8);
				overviews.a(overview);
			}

			if (events != null)
			{
				events.a(A_0, A_1, A_2, A_3, A_4, A_5, A_6, A_7, A_8);
			}
		}
		public virtual void a(int A_0, String A_1)
		{
			if (events != null)
			{
				events.a(A_0, A_1);
			}
		}

		public override void d2(int A_0, String A_1)
		{
			if (events != null)
			{
				events.b(A_0, A_1);
			}
		}
	}
}
