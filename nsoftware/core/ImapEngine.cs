/*
 * Runs an IMAP client session in which each operation is an integer action code. Public methods
 * either set fields or call d(int), and DoAction turns the code into one or more tagged commands
 * through SendCommand. SendCommand writes the command and then reads replies in a loop. It routes
 * untagged "*" lines by currentAction and parseMode to parser methods that fill the message, part,
 * header, mailbox and ACL fields. It returns on the tagged OK and throws on any other tagged
 * reply. Parsed items are stored in lists, subject to the configured limits, and forwarded to
 * owner when the component implements IImapEvents. Only one action can run at a time:
 * currentAction is checked under a lock on x and reset in a finally block.
 */
using System;

namespace nsoftware.core
{
    internal class ImapEngine
        : ipm80gf
    {
        private string aclIdentifier = "";
        private string aclRights = "";
        /// <summary>
        /// Code of the action in progress, with 0 meaning idle (u() tests this). SendCommand uses
        /// it to pick the parser for untagged lines, so it must be set before any command is sent.
        /// </summary>
        private int currentAction = 0;
        /// <summary>
        /// 29 while the search action fetches each hit, 30 while a SORT command runs, and 0
        /// otherwise. SendCommand checks it before currentAction, so a SORT issued inside another
        /// action is parsed as sort output.
        /// </summary>
        private int parseMode = 0;
        private string command = "";
        /// <summary>
        /// Used as the argument of SELECT, EXAMINE, CREATE, DELETE, RENAME, APPEND, COPY, SUBSCRIBE
        /// and the ACL commands. It is also the pattern for LIST and LSUB.
        /// </summary>
        private string mailbox = "Inbox";
        private string mailboxFlags = "";
        private string messageContentParameters = "";
        private string messageContentEncoding = "";
        private string messageContentType = "";
        private int messageCount = 0;
        private string messageDate = "";
        private string messageInternalDate = "";
        private string messageFlags = "";
        private string messageFrom = "";
        /// <summary>
        /// A value of -1 means no limit. See b(name, value) for how the count is compared.
        /// </summary>
        private int headerLimit = -1;
        private nsoftware.core.j2cs.ipm80j messageHeaders = new nsoftware.core.j2cs.ipm80j();
        private string messageNumber = "";
        private string messageInReplyTo = "";
        private string messageId = "";
        private string messageReplyTo = "";
        private string messageSender = "";
        private string messageSet = "";
        private int messageSize = 0;
        private string messageSubject = "";
        private string messageText = "";
        private string newMailboxName = "";
        private string partId = "";
        private string password = "";
        private int recentCount = 0;
        private string searchCriteria = "";
        private string sortCriteria = "";
        /// <summary>
        /// When true, every message-set command uses its "UID" form, so messageSet and the numbers
        /// parsed back are UIDs.
        /// </summary>
        private bool uidMode = false;
        private bool peekMode = false;
        private string user = "";
        /// <summary>
        /// Holds the untagged SEARCH line, or after a sort the untagged SORT line. The search
        /// action sets it to an empty string before sending so that its Length checks never see the
        /// initial null.
        /// </summary>
        private string lastResponse = null;
        /// <summary>
        /// Set to true only after SELECT or EXAMINE returns OK, and cleared when a new connection
        /// is opened. y() throws unless it is true.
        /// </summary>
        private bool mailboxSelected = false;
        /// <summary>
        /// startByte and endByte form an inclusive 1-based range that DoAction turns into an IMAP
        /// partial fetch. For example, 1 and 100 become "&lt;0.100&gt;".
        /// </summary>
        private int startByte = 0;
        private int endByte = 0;
        private bool ignoreEmptyHeaderFields = false;
        private bool autoDecodeParts = false;
        private bool autoDecodeHeaders = true;
        private bool alwaysReturnUIDs = false;
        private string uidValidity = ipm80cr.ny;
        private bool simpleSearch = false;
        private string authorizationIdentity = "";
        /// <summary>
        /// Content-Transfer-Encoding of the part named by partId, filled by ParseMimeHeaderFetch.
        /// ParseBodyFetch prefers it over messageContentEncoding when it is non-empty.
        /// </summary>
        private string partEncoding = ipm80cr.ny;
        /// <summary>
        /// SendCommand increments it before each command and uses its value as the tag.
        /// SendAuthLine compares the reply with the same value without incrementing it.
        /// </summary>
        private int tagCounter = 0;
        private IImapEvents owner = null;
        /// <summary>
        /// For these three limits, -1 stores every item and 0 stores none. A positive value stores
        /// items only while the list count is below it. The owner events fire in every case.
        /// </summary>
        private int messagePartLimit = -1;
        private int messageInfoLimit = -1;
        private int mailboxLimit = -1;
        private nsoftware.core.j2cs.ipm80j messageRecipients = new nsoftware.core.j2cs.ipm80j();
        private nsoftware.core.j2cs.ipm80j messageParts = new nsoftware.core.j2cs.ipm80j();
        private nsoftware.core.j2cs.ipm80j messageInfoList = new nsoftware.core.j2cs.ipm80j();
        private nsoftware.core.j2cs.ipm80j mailboxList = new nsoftware.core.j2cs.ipm80j();

        protected internal static byte[] ug = ipm80ca.e("0 OK");
        protected internal static byte[] uh = ipm80ca.e("0 STARTTLS" + ipm80cr.oa);
        /// <summary>
        /// uk and ul are the list delimiters used by FormatList and by the tests for nested body
        /// structures.
        /// </summary>
        internal static string uk = "(";
        internal static string ul = ")";

        /// <summary>
        /// Binds owner only when the component implements IImapEvents. Any ipm80go thrown by the
        /// setup calls is swallowed, and p is set to 143 either way. The connect action looks for
        /// that same port number when it decides whether to send STARTTLS.
        /// </summary>
        public ImapEngine(object component, object settings)
            : base(component, settings)
        {
            if (component is IImapEvents)
            {
                owner = (IImapEvents)component;
            }
            f(ipm80cr.l);
            try
            {
                r(20000);
                w(143);
            }
            catch (ipm80go)
            {
            }
            ((ipm80gb)this).p = 143;
        }

        /// <summary>
        /// Replaces owner only when the new component implements IImapEvents; otherwise the
        /// previous owner stays bound.
        /// </summary>
        public override void dh(object component)
        {
            if (component is IImapEvents)
            {
                owner = (IImapEvents)component;
            }

            base.dh(component);
        }

        /// <summary>
        /// After the base call, status 0 passes null to t.c and status 1 passes ipm80ca.abz. Any
        /// other status only reaches the base.
        /// </summary>
        public override void ch(int status)
        {
            base.ch(status);
            if (status == 0)
            {
                ((ipm80cr)this).t.c((string)null);
            }
            else if (status == 1)
            {
                ((ipm80cr)this).t.c(ipm80ca.abz);
            }
        }

        /// <summary>
        /// Handles the engine's own configuration names. In each branch, config.a() being true
        /// returns the current value as text, and otherwise the new value is stored and ipm80cr.ny
        /// is returned. Names not listed here go to base.dt.
        /// </summary>
        protected internal override string dt(ipm80w config)
        {
            if (config.a("AlwaysReturnUIDs"))
            {
                if (config.a())
                {
                    return ipm80cr.ny + alwaysReturnUIDs;
                }

                alwaysReturnUIDs = config.d();
            }
            else if (config.a("PrivateSimpleSearch"))
            {
                // Only the read side does anything here: reading this setting runs a search and
                // returns the ids. A write is ignored.
                if (config.a())
                {
                    return RunSimpleSearch();
                }
            }
            else if (config.a("MessagePartLimit"))
            {
                if (config.a())
                {
                    return ipm80cr.ny + messagePartLimit;
                }

                messagePartLimit = config.b();
            }
            else if (config.a("MessageInfoLimit"))
            {
                if (config.a())
                {
                    return ipm80cr.ny + messageInfoLimit;
                }

                messageInfoLimit = config.b();
            }
            else if (config.a("MailboxLimit"))
            {
                if (config.a())
                {
                    return ipm80cr.ny + mailboxLimit;
                }

                mailboxLimit = config.b();
            }
            else if (config.a("HeaderLimit"))
            {
                if (config.a())
                {
                    return ipm80cr.ny + headerLimit;
                }

                headerLimit = config.b();
            }
            else if (config.a("IgnoreEmptyHeaderFields"))
            {
                if (config.a())
                {
                    return ipm80cr.ny + ignoreEmptyHeaderFields;
                }

                ignoreEmptyHeaderFields = config.d();
            }
            else if (config.a("AuthorizationIdentity"))
            {
                if (config.a())
                {
                    return ipm80cr.ny + authorizationIdentity;
                }

                authorizationIdentity = config.c();
            }
            else if (config.a("AutoDecodeHeaders"))
            {
                if (config.a())
                {
                    // Reads and writes go through ax() and a(bool), so this setting and the
                    // accessor pair share the autoDecodeHeaders field.
                    return ipm80cr.ny + ax();
                }

                a(config.d());
            }
            else
            {
                return base.dt(config);
            }
            return ipm80cr.ny;
        }

        /// <summary>
        /// Each parameterless method here starts one action through d(int); the codes are
        /// dispatched in DoAction. They block until the server's tagged reply, and they throw 312
        /// if another action is in progress.
        /// </summary>
        public void at()
        {
            d(10);
        }
        public void bj()
        {
            d(12);
        }
        public void k()
        {
            d(14);
        }
        public void b8()
        {
            d(2);
        }
        public void ay()
        {
            d(11);
        }
        public void bk()
        {
            d(6);
        }
        public void bi()
        {
            d(7);
        }
        public void bw()
        {
            d(27);
        }
        /// <summary>
        /// Stores the identifier first because DoAction reads aclIdentifier when building
        /// DELETEACL.
        /// </summary>
        public void u(string identifier)
        {
            aclIdentifier = identifier;
            d(32);
        }
        public void ca()
        {
            d(31);
        }
        /// <summary>
        /// Both fields must be set before d(33), since SETACL sends them joined by a space as a
        /// single argument.
        /// </summary>
        public void c(string identifier, string rights)
        {
            aclIdentifier = identifier;
            aclRights = rights;
            d(33);
        }

        /// <summary>
        /// Sets simpleSearch so that the search action skips its per-hit FETCH commands. It then
        /// runs the search and returns the text after the second space of the saved untagged line.
        /// For example, "* SEARCH 2 5 9" gives "2 5 9". When sortCriteria is set, the saved line is
        /// the SORT reply, so the ids come back in sorted order.
        /// </summary>
        private string RunSimpleSearch()
        {
            simpleSearch = true;
            try
            {
                n(searchCriteria);
                int position = lastResponse.IndexOf(" ");
                // A reply with fewer than two spaces, for example "* SEARCH" with no hits, yields
                // ipm80cr.ny instead of throwing.
                if (position == -1) return ipm80cr.ny;
                position = lastResponse.IndexOf(" ", position + 1);
                if (position == -1) return ipm80cr.ny;
                return ipm80ca.a(lastResponse, position + 1);
            }
            finally
            {
                simpleSearch = false;
            }
        }

        public void n()
        {
            d(3);
        }
        public void bb()
        {
            d(5);
        }
        public void w()
        {
            d(13);
        }
        public void b9()
        {
            d(20);
        }
        public void bh()
        {
            d(19);
        }
        /// <summary>
        /// With autoDecodeParts set, the part's MIME headers are fetched first (action 50), so
        /// ParseBodyFetch can decode with that part's own transfer encoding. partEncoding is
        /// cleared beforehand so a value from an earlier part cannot carry over.
        /// </summary>
        public void p(string partIdValue)
        {
            y(partIdValue);
            if (autoDecodeParts)
            {
                partEncoding = ipm80cr.ny;
                d(50);
            }

            d(22);
        }
        public void ai()
        {
            d(21);
        }
        public void ak()
        {
            d(15);
        }
        public void bn()
        {
            d(16);
        }
        public string z(string value)
        {
            return ipm80g0.a(value);
        }
        public void bg()
        {
            d(26);
        }
        public void o()
        {
            d(1);
        }
        public void x(string newName)
        {
            newMailboxName = newName;
            d(8);
        }
        public void a6()
        {
            d(23);
        }
        public void n(string criteria)
        {
            searchCriteria = criteria != null ? criteria : ipm80cr.ny;
            d(9);
        }
        public void b2()
        {
            d(4);
        }
        /// <summary>
        /// Unlike t(string), this stores flags as given and then runs action 24, which adds them to
        /// every message in messageSet.
        /// </summary>
        public void o(string flags)
        {
            messageFlags = flags;
            d(24);
        }
        public void al()
        {
            d(17);
        }
        public void v()
        {
            d(25);
        }
        public void bx()
        {
            d(18);
        }
        public void a(nsoftware.core.j2cs.ipm80a stream)
        {
            c(stream);
            if (base.i != null) base.g = ipm80cr.ny;
        }
        public bool aq()
        {
            return peekMode;
        }
        public void b(bool value)
        {
            peekMode = value;
        }
        public void c(int value)
        {
            startByte = value;
        }
        public int bv()
        {
            return startByte;
        }
        public void e(int value)
        {
            endByte = value;
        }
        public int bu()
        {
            return endByte;
        }
        /// <summary>
        /// Any text can be sent this way. Untagged replies are not parsed for action 28; only the
        /// tagged OK or error decides the result.
        /// </summary>
        public void l(string commandText)
        {
            command = commandText != null ? commandText : ipm80cr.ny;
            d(28);
        }
        public string cb()
        {
            return mailbox;
        }
        /// <summary>
        /// These setters replace null with ipm80cr.ny so that later checks on the fields, such as
        /// messageSet.Length in CheckMessageSet, do not throw.
        /// </summary>
        public void aa(string value)
        {
            mailbox = value != null ? value : ipm80cr.ny;
        }
        public string b4()
        {
            return mailboxFlags;
        }
        public nsoftware.core.j2cs.ipm80j au()
        {
            return messageRecipients;
        }
        public nsoftware.core.j2cs.ipm80j bz()
        {
            return messageInfoList;
        }
        /// <summary>
        /// by, bp and a4 give the list counts that the limit checks in the storing methods compare
        /// against.
        /// </summary>
        public int by()
        {
            return messageInfoList.c();
        }
        public nsoftware.core.j2cs.ipm80j a1()
        {
            return messageParts;
        }
        public int bp()
        {
            return messageParts.c();
        }
        public nsoftware.core.j2cs.ipm80j ap()
        {
            return mailboxList;
        }
        public int a4()
        {
            return mailboxList.c();
        }
        public int bl()
        {
            return ct();
        }
        public void b(int port)
        {
            w(port);
        }
        public string bo()
        {
            return ba();
        }
        public void m(string host)
        {
            an(host);
        }
        public string b0()
        {
            return messageContentParameters;
        }
        public string b1()
        {
            return messageContentType;
        }
        public int bm()
        {
            return messageCount;
        }
        public string bt()
        {
            return messageDate;
        }
        public string av()
        {
            return messageInternalDate;
        }
        public string am()
        {
            return messageFlags;
        }
        public void t(string value)
        {
            messageFlags = value != null ? value : ipm80cr.ny;
        }
        public string bf()
        {
            return messageFrom;
        }
        public nsoftware.core.j2cs.ipm80j aw()
        {
            return messageHeaders;
        }
        /// <summary>
        /// Returns the headers unfolded, one "Name: value" line each with CRLF, through e(false).
        /// </summary>
        public string bd()
        {
            return e(false);
        }
        public void k(string headers)
        {
            ipm80h9.b(messageHeaders, headers);
        }
        public string ao()
        {
            return messageNumber;
        }
        public string b7()
        {
            return messageInReplyTo;
        }
        public string a8()
        {
            return messageId;
        }
        public string ar()
        {
            return messageReplyTo;
        }
        public string ah()
        {
            return messageSender;
        }
        public string @as()
        {
            return messageSet;
        }
        /// <summary>
        /// A sort can overwrite this value, because a SORT reply is written into messageSet with
        /// commas.
        /// </summary>
        public void q(string value)
        {
            messageSet = value != null ? value : ipm80cr.ny;
        }
        public int b6()
        {
            return messageSize;
        }
        public string l()
        {
            return messageSubject;
        }
        public string bq()
        {
            return messageText;
        }
        public void r(string value)
        {
            messageText = value != null ? value : ipm80cr.ny;
        }
        public void c(bool value)
        {
            autoDecodeParts = value;
        }
        public bool b5()
        {
            return autoDecodeParts;
        }
        public void a(bool value)
        {
            autoDecodeHeaders = value;
        }
        public bool ax()
        {
            return autoDecodeHeaders;
        }
        public void y(string value)
        {
            partId = value != null ? value : ipm80cr.ny;
        }
        public string an()
        {
            return password;
        }
        public void v(string value)
        {
            password = value != null ? value : ipm80cr.ny;
        }
        public int aj()
        {
            return recentCount;
        }
        public string bs()
        {
            return sortCriteria;
        }
        /// <summary>
        /// A non-empty value makes CheckMessageSet and the search action run SORT first, which
        /// replaces messageSet.
        /// </summary>
        public void w(string value)
        {
            sortCriteria = value != null ? value : ipm80cr.ny;
        }
        public bool b3()
        {
            return uidMode;
        }
        public string m()
        {
            return uidValidity;
        }
        public void d(bool value)
        {
            uidMode = value;
        }
        public string t()
        {
            return user;
        }
        /// <summary>
        /// A name with a space after its first character is wrapped in double quotes, and only a
        /// missing quote is added. For example, john smith becomes "john smith", and "john smith
        /// (already opened) only gains the closing quote. A name that starts with a space is left
        /// as is.
        /// </summary>
        public void s(string value)
        {
            if (value != null && value.IndexOf(' ') > 0)
            {
                if (!value.StartsWith("\"")) value = "\"" + value;
                if (!value.EndsWith("\"")) value += "\"";
            }
            user = value != null ? value : ipm80cr.ny;
        }

        protected internal override string ci(byte[] data, int offset, int length)
        {
            return ((ipm80cr)this).t.a(data, offset, length);
        }
        protected internal override int cj()
        {
            // Always returns 0.
            return 0;
        }

        /// <summary>
        /// Reads one server reply and appends any IMAP literal it carries. While the line read into
        /// rn ends with "}", the count between the last "{" and the "}" is parsed. Exactly that
        /// many characters are then taken from rm, and the next line is read. For example, "* 3
        /// FETCH (BODY[] {5}" followed by five characters and then ")" leaves rn holding all three
        /// pieces joined, with ipm80cr.oa after the first.
        /// </summary>
        internal override void ck()
        {
            nsoftware.core.j2cs.ipm80h response = new nsoftware.core.j2cs.ipm80h();
            while (true)
            {
                base.ck();
                response.a(rn);
                if (!rn.EndsWith("}"))
                {
                    break;
                }

                int start = rn.LastIndexOf("{") + 1;
                // int.Parse throws here if the text between the braces is not a number; no
                // fallback is applied.
                int length = int.Parse(ipm80ca.a(rn, start, rn.Length - 1));
                response.a(ipm80cr.oa);
                // The literal size is recorded on base.n[1] before reading, so the progress events
                // can refer to it.
                base.n[1].wg = length;
                // A zero-length literal skips the read and the notifications, but the loop still
                // reads the line that follows.
                if (length > 0)
                {
                    // dy(1) and d0(1) bracket the literal, so the owner gets a start and an end
                    // notification around the transfer.
                    dy(1);
                    f(ipm80cr.b);
                    lock (((ipm80cr)this).x)
                    {
                        int received = 0;
                        // Each pass takes at most the remaining count from the front of rm and
                        // removes it. The running total is reported through a(1, received, data),
                        // so the owner sees cumulative progress.
                        while (received < length)
                        {
                            int remaining = length - received;
                            qs.e(remaining);
                            p(true);
                            dh();
                            if (rm.b() > 0)
                            {
                                int chunk = Math.Min(remaining, rm.b());
                                received += chunk;
                                string data = rm.a(0, chunk);
                                rm.b(0, chunk);
                                a(1, received, data);
                                response.a(data);
                            }
                        }
                        p(false);
                    }
                    d0(1);
                    qs.e(0);
                    f(ipm80cr.l);
                }
            }
            // rn ends up holding the whole logical reply, so the parsers can treat literal data as
            // an ordinary token.
            rn = response.b();
        }

        /// <summary>
        /// Only FormatException maps to 0. A null argument or an out-of-range number still throws
        /// from int.Parse.
        /// </summary>
        internal static int j(string value)
        {
            try
            {
                return int.Parse(value);
            }
            catch (FormatException)
            {
                return 0;
            }
        }

        /// <summary>
        /// Reads tokens two at a time as key and value and returns the value of the first key
        /// matching NAME. It returns an empty string when no key matches.
        /// </summary>
        private string GetNameParameter(string parameters)
        {
            ipm80gd tokens = new ipm80gd(parameters);
            while (tokens.c())
            {
                string key = tokens.b();
                string value = tokens.b();
                if (ipm80ca.b(key, "NAME"))
                {
                    return value;
                }
            }
            return "";
        }

        /// <summary>
        /// Handles the untagged SELECT and EXAMINE lines after skipping the "*" token: "FLAGS
        /// (...)" gives mailboxFlags, "n EXISTS" gives messageCount, "n RECENT" gives recentCount,
        /// and "OK [UIDVALIDITY n]" gives uidValidity. Other lines leave every field unchanged.
        /// </summary>
        private void ParseSelectResponse()
        {
            ipm80gd tokens = new ipm80gd(rn);
            tokens.b();
            string first = tokens.b();
            string second = tokens.b();
            if (ipm80ca.b(first, "FLAGS"))
            {
                mailboxFlags = second;
            }
            else if (ipm80ca.b(second, "EXISTS"))
            {
                messageCount = j(first);
            }
            else if (ipm80ca.b(second, "RECENT"))
            {
                recentCount = j(first);
            }
            else if (ipm80ca.b(first, "OK"))
            {
                // The keyword is found in a lower-cased copy, but the index is used on rn itself.
                // For example, "* OK [UIDVALIDITY 42] x" yields "42" after the trim.
                int start = rn.ToLower().IndexOf("uidvalidity");
                if (start == -1) return;
                start += "uidvalidity".Length;
                int end = rn.IndexOf("]", start);
                if (end == -1) return;
                uidValidity = ipm80ca.a(rn, start, end).Trim();
            }
        }

        /// <summary>
        /// After skipping "*" and the LIST or LSUB word, the next three tokens are the flags, the
        /// hierarchy delimiter and the name, in that order. Count updates mixed into the reply are
        /// taken out first.
        /// </summary>
        private void ParseListResponse()
        {
            if (UpdateMessageCounts()) return;
            ipm80gd tokens = new ipm80gd(rn);
            tokens.b();
            tokens.b();
            string flags = tokens.b();
            string delimiter = tokens.b();
            string name = tokens.b();
            d(name, delimiter, flags);
        }

        /// <summary>
        /// Reads the four fields of an IMAP address structure: the display name (header-decoded), a
        /// routing field that is skipped, then the mailbox and host joined with "@".
        /// </summary>
        private ipm80bw ParseAddress(string address)
        {
            ipm80gd tokens = new ipm80gd(address, true);
            string name = DecodeHeaderValue(tokens.b());
            tokens.b();
            string email = tokens.b() + "@" + tokens.b();
            return new ipm80bw(name, email, "", 0);
        }

        /// <summary>
        /// Builds a comma-separated text of the addresses. NIL or "()" gives an empty string, and
        /// the loop stops when the tokenizer returns an empty item.
        /// </summary>
        private string FormatAddressList(string list)
        {
            if (ipm80ca.b(list, "NIL") || list.Equals("()"))
            {
                return "";
            }

            ipm80gd tokens = new ipm80gd(list, true);
            string item = tokens.a(false);
            nsoftware.core.j2cs.ipm80h result = new nsoftware.core.j2cs.ipm80h(ParseAddress(item).b());
            while ((item = tokens.a(false)).Length > 0)
            {
                result.a(", ").a(ParseAddress(item).b());
            }
            return result.b();
        }

        /// <summary>
        /// Does the same walk as FormatAddressList but keeps the address objects, so the caller can
        /// tag each one with its recipient kind.
        /// </summary>
        private nsoftware.core.j2cs.ipm80j ParseAddressList(string list)
        {
            nsoftware.core.j2cs.ipm80j result = new nsoftware.core.j2cs.ipm80j();
            if (ipm80ca.b(list, "NIL") || list.Equals("()"))
            {
                return result;
            }

            ipm80gd tokens = new ipm80gd(list, true);
            string item = tokens.a(false);
            result.a(ParseAddress(item));
            while ((item = tokens.a(false)).Length > 0)
            {
                result.a(ParseAddress(item));
            }
            return result;
        }

        /// <summary>
        /// Reads the envelope fields in IMAP order: date, subject, from, sender, reply-to, to, cc,
        /// bcc, in-reply-to and message-id. NIL becomes an empty string for the text fields.
        /// Recipients are appended to messageRecipients, which ParseMessageInfo replaces
        /// beforehand, so the list holds only this message's addresses.
        /// </summary>
        private void ParseEnvelope(string envelope)
        {
            ipm80gd tokens = new ipm80gd(envelope, true);
            messageDate = tokens.b();
            if (messageDate.Equals("NIL"))
            {
                messageDate = "";
            }
            messageSubject = DecodeHeaderValue(tokens.b());
            messageFrom = FormatAddressList(tokens.a(false));
            messageSender = FormatAddressList(tokens.a(false));
            messageReplyTo = FormatAddressList(tokens.a(false));

            nsoftware.core.j2cs.ipm80j to = ParseAddressList(tokens.a(false));
            for (int i = 0; i < to.c(); i++)
            {
                // The values 0, 1 and 2 passed to recipient.a mark To, Cc and Bcc entries, so
                // callers can tell them apart in the single combined list.
                ipm80bw recipient = (ipm80bw)to.b(i);
                recipient.a(0);
                messageRecipients.Add(recipient);
            }

            nsoftware.core.j2cs.ipm80j cc = ParseAddressList(tokens.a(false));
            for (int i = 0; i < cc.c(); i++)
            {
                ipm80bw recipient = (ipm80bw)cc.b(i);
                recipient.a(1);
                messageRecipients.Add(recipient);
            }

            nsoftware.core.j2cs.ipm80j bcc = ParseAddressList(tokens.a(false));
            for (int i = 0; i < bcc.c(); i++)
            {
                ipm80bw recipient = (ipm80bw)bcc.b(i);
                recipient.a(2);
                messageRecipients.Add(recipient);
            }

            messageInReplyTo = tokens.b();
            if (messageInReplyTo.Equals("NIL"))
            {
                messageInReplyTo = "";
            }
            messageId = tokens.b();
            if (messageId.Equals("NIL"))
            {
                messageId = "";
            }
        }

        /// <summary>
        /// Untagged "n EXISTS" and "n RECENT" lines can arrive during any command. This method
        /// updates the counts and returns true, so the calling parser skips the line instead of
        /// misreading it as its own reply.
        /// </summary>
        private bool UpdateMessageCounts()
        {
            ipm80gd tokens = new ipm80gd(rn);
            tokens.b();
            string count = tokens.b();
            string kind = tokens.b();
            if (ipm80ca.b(kind, "EXISTS"))
            {
                messageCount = j(count);
                return true;
            }
            else if (ipm80ca.b(kind, "RECENT"))
            {
                recentCount = j(count);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Clears messageParts and then parses a BODY or BODYSTRUCTURE value. A value whose first
        /// element is parenthesised is multipart: its subtype sets messageContentType to
        /// "multipart/subtype", and the top-level parts are numbered 1, 2, 3 in order. Otherwise
        /// the fields are read in IMAP order (type, subtype, parameters, id, description, encoding,
        /// size), with id and description skipped.
        /// </summary>
        private void ParseBodyStructure(string structure)
        {
            ipm80gd tokens = new ipm80gd(structure, true);
            messageParts.Clear();
            string part = tokens.a(false);
            if (part.StartsWith(uk))
            {
                nsoftware.core.j2cs.ipm80h subtype = new nsoftware.core.j2cs.ipm80h();
                ipm80gd.a(tokens.a(), 0, subtype);
                string multipartType = subtype.b();
                messageContentType = "multipart/" + multipartType;
                int index = 1;
                // The loop ends at the first element that does not start with "(", which is where
                // the part list stops.
                while (part.StartsWith(uk))
                {
                    ParseBodyPart(part, "" + index++, multipartType);
                    part = tokens.a(false);
                }
            }
            else
            {
                messageContentType = part + "/" + tokens.b();
                messageContentParameters = tokens.b();
                tokens.b();
                tokens.b();
                messageContentEncoding = tokens.b();
                messageSize = j(tokens.b());
            }
        }

        /// <summary>
        /// Parses one part under the given dotted id and reports it through a(...). For a nested
        /// multipart, each child gets id plus "." plus its index, for example "2.1" and "2.2". With
        /// an empty id no dot is added. The subtype is passed down so that each child records which
        /// multipart contains it.
        /// </summary>
        private void ParseBodyPart(string part, string id, string multipartType)
        {
            ipm80gd tokens = new ipm80gd(part, true);
            string first = tokens.a(false);
            if (first.StartsWith(uk))
            {
                string subtype = tokens.a();
                int index = 1;
                while (first.StartsWith(uk))
                {
                    string prefix = id.Length != 0 ? id + "." : id;
                    ParseBodyPart(first, prefix + index++, subtype);
                    first = tokens.a(false);
                }
            }
            else
            {
                // Content type and subtype are lower-cased here, unlike the top-level type stored
                // by ParseBodyStructure.
                string contentType = first.ToLower() + "/" + tokens.b().ToLower();
                string parameters = tokens.b();
                tokens.b();
                tokens.b();
                string encoding = tokens.b();
                int size = j(tokens.b());
                // An embedded message is reported as a part with no file name. Its envelope token
                // is skipped, and then its own body is parsed. A single-part inner body gets id +
                // ".1". A multipart inner body keeps the same id, so its children become id.1,
                // id.2, as IMAP part numbering requires.
                if (ipm80ca.b(contentType, "message/rfc822"))
                {
                    a(id, size, contentType, "", encoding, parameters, multipartType);
                    tokens.b();
                    string inner = tokens.a(false);
                    if (inner.Length == 0)
                    {
                        return;
                    }

                    string innerId;
                    if (inner.Length > 1 && inner[1] != uk[0])
                    {
                        innerId = id + ".1";
                    }
                    else
                    {
                        innerId = id;
                    }
                    ParseBodyPart(inner, innerId, "");
                }
                else
                {
                    // Drops the first and last characters of the parameter list, its parentheses,
                    // before looking for NAME. Any exception leaves the text empty, so the part
                    // simply has no file name.
                    string parameterText = "";
                    try
                    {
                        parameterText = ipm80ca.a(parameters, 1, parameters.Length - 1);
                    }
                    catch (Exception)
                    {
                    }
                    string fileName = GetNameParameter(parameterText);
                    a(id, size, contentType, fileName, encoding, parameters, multipartType);
                }
            }
        }

        /// <summary>
        /// For "* n FETCH (...)", this skips "*", keeps n, skips FETCH and tokenizes the
        /// parenthesised item list. Action 50 only wants the MIME header of one part; every other
        /// action builds a message summary.
        /// </summary>
        private void ParseFetchResponse()
        {
            if (!UpdateMessageCounts())
            {
                ipm80gd tokens = new ipm80gd(rn);
                tokens.b();
                string id = tokens.b();
                tokens.b();
                ipm80gd items = new ipm80gd(tokens.a(false), true);
                if (currentAction == 50)
                {
                    ParseMimeHeaderFetch(items);
                }
                else
                {
                    ParseMessageInfo(id, items);
                }
            }
        }

        /// <summary>
        /// Walks the name/value items until the name comes back empty. Only the BODY[partId.MIME]
        /// item is parsed, and only with autoDecodeParts set. If the header repeats
        /// Content-Transfer-Encoding, the last value wins.
        /// </summary>
        private void ParseMimeHeaderFetch(ipm80gd items)
        {
            string name;
            while ((name = items.b()).Length > 0)
            {
                string value = items.a(false);
                if (autoDecodeParts && ipm80ca.b(name, "BODY[" + partId + ".MIME]"))
                {
                    ipm80h9 headers = new ipm80h9(value);
                    for (int i = 0; i < headers.c(); i++)
                    {
                        if (ipm80ca.b(headers.a(i), "Content-Transfer-Encoding"))
                        {
                            partEncoding = headers.b(i);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Resets every per-message field first, so an item missing from this FETCH cannot keep the
        /// value of the previous message. messageRecipients gets a new list rather than being
        /// cleared, so a list obtained earlier from au() keeps the old recipients. messageParts is
        /// only replaced when a BODY or BODYSTRUCTURE item is present.
        /// </summary>
        private void ParseMessageInfo(string id, ipm80gd items)
        {
            messageNumber = id;
            messageSubject = "";
            messageContentType = "";
            messageContentParameters = "";
            messageInReplyTo = "";
            messageId = "";
            messageFlags = "";
            messageFrom = "";
            messageSender = "";
            messageReplyTo = "";
            messageDate = "";
            messageInternalDate = "";
            messageText = "";
            messageHeaders.Clear();
            messageSize = 0;
            messageRecipients = new nsoftware.core.j2cs.ipm80j();
            string name;
            while ((name = items.b()).Length > 0)
            {
                string value = items.a(false);
                if (ipm80ca.b(name, "UID"))
                {
                    // A UID item replaces the sequence number taken from the line prefix, so the
                    // stored number is the UID whenever the server sends one.
                    messageNumber = value;
                }
                else if (ipm80ca.b(name, "FLAGS"))
                {
                    messageFlags = value.Equals("NIL") ? ipm80cr.ny : value;
                }
                else if (ipm80ca.b(name, "INTERNALDATE"))
                {
                    messageInternalDate = value.Equals("NIL") ? ipm80cr.ny : value;
                }
                else if (ipm80ca.b(name, "RFC822.SIZE"))
                {
                    messageSize = j(value);
                }
                else if (ipm80ca.b(name, "ENVELOPE"))
                {
                    ParseEnvelope(value);
                }
                else if (ipm80ca.b(name, "BODY") || ipm80ca.b(name, "BODYSTRUCTURE"))
                {
                    ParseBodyStructure(value);
                }
            }
            a(messageNumber, messageSubject, messageDate, messageFrom, messageFlags, messageSize);
        }

        /// <summary>
        /// Rebuilds messageHeaders from the BODY or RFC822 item of a header fetch. The text is
        /// split on CRLF. A line whose first character is not whitespace and contains a colon after
        /// position 0 starts a new header. Any other line goes to b with an empty name, which
        /// appends it to the previous header. For example, "Subject: Hi" followed by "\tthere"
        /// gives one Subject header.
        /// </summary>
        private void ParseHeaderFetch()
        {
            if (UpdateMessageCounts()) return;
            messageHeaders.Clear();
            ipm80gd tokens = new ipm80gd(rn);
            tokens.b();
            tokens.b();
            tokens.b();
            tokens = new ipm80gd(tokens.a(false), true);
            string name;
            while ((name = tokens.b().ToUpper()).Length > 0)
            {
                string value = tokens.a(false);
                if (name.Equals("UID"))
                {
                    messageNumber = value;
                }
                else if (name.StartsWith("BODY") || name.StartsWith("RFC822"))
                {
                    string text = ipm80ca.i(value);
                    string[] lines = ipm80ca.c(text, "\r\n");
                    for (int i = 0; i < lines.Length; i++)
                    {
                        string key = "";
                        string line = lines[i];
                        if (!char.IsWhiteSpace(lines[i][0]))
                        {
                            int colon = lines[i].IndexOf(":");
                            if (colon > 0)
                            {
                                key = ipm80ca.a(line, 0, colon);
                                line = ipm80ca.a(line, colon + 1);
                            }
                            else if (colon == 0 && ignoreEmptyHeaderFields)
                            {
                                key = ipm80ca.a(line, colon + 1).Trim();
                                line = "";
                            }
                        }
                        line = DecodeHeaderValue(line);
                        b(key, line);
                    }
                }
            }
        }

        /// <summary>
        /// Takes the data of the BODY or RFC822 item, with ipm80cr.oa appended, and converts it
        /// through t.b. With autoDecodeParts set, it decodes using partEncoding, or
        /// messageContentEncoding when that is empty. The bytes can then go to the output path, and
        /// they end up in messageText.
        /// </summary>
        private void ParseBodyFetch()
        {
            if (UpdateMessageCounts()) return;
            ipm80gd tokens = new ipm80gd(rn);
            tokens.b();
            tokens.b();
            tokens.b();
            tokens = new ipm80gd(tokens.a(false), true);
            byte[] data = ipm80cr.b;
            string name;
            while ((name = tokens.b().ToUpper()).Length > 0)
            {
                string value = tokens.a(false);
                if (name.Equals("UID"))
                {
                    messageNumber = value;
                }
                else if (name.StartsWith("BODY") || name.StartsWith("RFC822"))
                {
                    data = ((ipm80cr)this).t.b(value + ipm80cr.oa);
                }
            }
            // messageText is set before decoding, so an early return from the error handler leaves
            // it at ipm80cr.ny and not at the previous message's text.
            messageText = ipm80cr.ny;
            try
            {
                if (autoDecodeParts)
                {
                    string encoding = partEncoding;
                    if (encoding == null || encoding.Length == 0)
                    {
                        encoding = messageContentEncoding;
                    }
                    if (ipm80ca.b(encoding, "quoted-printable"))
                    {
                        data = ipm80ca.b(2, data);
                    }
                    else if (ipm80ca.b(encoding, "base64"))
                    {
                        data = ipm80ca.b(1, data);
                    }
                    else if (!ipm80ca.b(encoding, "7bit") && !ipm80ca.b(encoding, "8bit") && !ipm80ca.b(encoding, "binary"))
                    {
                        d1(317, "Unknown content encoding \"" + encoding + "\".");
                    }
                }
            }
            catch (ipm80go ex)
            {
                ((ipm80gb)this).g(ex);
                ((ipm80cr)this).d(ex);
                return;
            }
            // When cl() is true, the decoded bytes are written through a(data, ipm80cr.b),
            // preceded by a(0L) when base.g is non-empty. An ipm80go raised here is reported, but
            // messageText is still filled below.
            if (cl())
            {
                try
                {
                    if (base.g.Length != 0)
                    {
                        ((ipm80gf)this).a(0L);
                    }
                    a(data, ipm80cr.b);
                }
                catch (ipm80go ex)
                {
                    ((ipm80cr)this).d(ex);
                    ((ipm80gb)this).g(ex);
                }
            }
            messageText = ((ipm80cr)this).t.a(data);
            cd();
        }

        /// <summary>
        /// For "* ACL mailbox id rights id rights ...", each identifier and rights pair is reported
        /// separately with the same mailbox name.
        /// </summary>
        private void ParseAclResponse()
        {
            if (UpdateMessageCounts()) return;
            ipm80gd tokens = new ipm80gd(rn);
            tokens.b();
            tokens.b();
            string mailboxName = tokens.b();
            while (tokens.c())
            {
                string identifier = tokens.b();
                string rights = tokens.b();
                c(mailboxName, identifier, rights);
            }
        }

        /// <summary>
        /// Sends one line of an AUTHENTICATE exchange. The log gets asterisks in place of the line,
        /// so credentials never reach the owner's log event. The check uses the current tagCounter
        /// because the AUTHENTICATE command already consumed it. With expectOk false, the server's
        /// next challenge is left in rn for the caller.
        /// </summary>
        private void SendAuthLine(string line, bool expectOk)
        {
            d2(0, "********");
            d(line, ipm80cr.oa);
            d2(1, rn);
            if (expectOk && !rn.StartsWith(tagCounter + " OK "))
            {
                throw new ipm80go(311, "IMAP protocol error. " + rn + ".");
            }
        }

        /// <summary>
        /// Builds "tag command [arg1] [arg2] [{n}]". A null argument is omitted and an empty one is
        /// sent as a quoted empty string. A non-null literal adds its length in braces and is sent
        /// after the command line. The loop then processes each reply until the tagged one. The
        /// first pass handles the rn present after sending, and ck() at the bottom reads each later
        /// reply, literals included.
        /// </summary>
        private void SendCommand(string command, string arg1, string arg2, string literal)
        {
            nsoftware.core.j2cs.ipm80h builder = new nsoftware.core.j2cs.ipm80h();
            string tag = ipm80ca.b(tagCounter = tagCounter + 1);
            builder.a(tag).a(' ');
            builder.a(command);
            if (arg1 != null)
            {
                builder.a(" ").a(arg1.Length > 0 ? arg1 : "\"\"");
            }
            if (arg2 != null)
            {
                builder.a(" ").a(arg2.Length > 0 ? arg2 : "\"\"");
            }
            if (literal != null)
            {
                builder.a(" {").a((object)literal.Length).a("}");
            }
            string line = builder.b();
            // For LOGIN with a password, the logged line keeps the user name but replaces the
            // password with asterisks.
            d2(0, "LOGIN".Equals(command) && arg2 != null ? tag + " LOGIN " + arg1 + " ********" : line);
            d(line, ipm80cr.oa);
            if (literal != null)
            {
                d2(1, rn);
                d2(0, literal);
                aj(literal);
                d(ipm80cr.l);
            }
            while (true)
            {
                d2(1, rn);
                x(0);
                if (rn.StartsWith("*"))
                {
                    // During a SORT, a search keeps the whole untagged line. Other actions get the
                    // ids as a comma list in messageSet, for example "* SORT 3 1 2" gives "3,1,2".
                    // In this mode any other untagged line sets messageSet to an empty string.
                    if (parseMode == 30)
                    {
                        if (currentAction == 9)
                        {
                            lastResponse = rn;
                        }
                        else
                        {
                            q(rn.StartsWith("* SORT ") ? ipm80ca.a(rn, 7).Replace(' ', ',') : "");
                        }
                    }
                    else
                    {
                        switch (currentAction)
                        {
                            case 1:
                            case 4:
                            case 5:
                                ParseSelectResponse();
                                break;
                            case 9:
                                // parseMode 29 marks the per-hit FETCH commands of a search. Their
                                // replies become message summaries, while the SEARCH reply itself
                                // is only saved.
                                if (parseMode == 29)
                                {
                                    ParseFetchResponse();
                                }
                                else
                                {
                                    lastResponse = rn;
                                }
                                break;
                            case 15:
                            case 16:
                                ParseListResponse();
                                break;
                            case 19:
                            case 50:
                                ParseFetchResponse();
                                break;
                            case 20:
                                ParseHeaderFetch();
                                break;
                            case 21:
                            case 22:
                                ParseBodyFetch();
                                break;
                            case 31:
                                ParseAclResponse();
                                break;
                        }
                    }
                }
                else if (rn.StartsWith("+"))
                {
                    // A continuation request ends the loop only during the connect action, where
                    // the AUTHENTICATE code reads the challenge from rn. Otherwise it is skipped
                    // and reading goes on.
                    if (currentAction == 2)
                    {
                        return;
                    }
                }
                else if (rn.StartsWith(tag))
                {
                    // Only the reply carrying this command's tag ends the loop: OK returns, and NO
                    // or BAD throws 311 with the server's text.
                    if (rn.StartsWith(tag + " OK "))
                    {
                        return;
                    }
                    throw new ipm80go(311, "IMAP protocol error. " + rn + ".");
                }
                ck();
            }
        }
        private void SendCommand(string command)
        {
            SendCommand(command, null, null, null);
        }
        private void SendCommand(string command, string arg1)
        {
            SendCommand(command, arg1, null, null);
        }
        private void SendCommand(string command, string arg1, string arg2)
        {
            SendCommand(command, arg1, arg2, null);
        }

        /// <summary>
        /// Guards the commands that need a selected mailbox, throwing 314 before anything is sent.
        /// </summary>
        internal void y()
        {
            if (!mailboxSelected)
            {
                throw new ipm80go(314, "Please select a mailbox first.");
            }
        }
        /// <summary>
        /// Sort runs first because it can replace messageSet with the server's sorted list. The
        /// emptiness check therefore applies to the final set.
        /// </summary>
        private void CheckMessageSet()
        {
            Sort();
            if (messageSet.Length == 0)
            {
                throw new ipm80go(315, "MessageSet cannot be empty for this Action.");
            }
        }
        /// <summary>
        /// Adds the parentheses only when the list does not already start with one. For example,
        /// \Seen becomes (\Seen), and "(\Seen \Draft)" is sent as is.
        /// </summary>
        private string FormatList(string list)
        {
            if (list.StartsWith(uk))
            {
                return list;
            }
            else
            {
                return uk + list + ul;
            }
        }

        public bool u()
        {
            return currentAction == 0;
        }
        public void d(int action)
        {
            DoAction(action);
        }
        internal override void du()
        {
            base.at = 3;
        }

        /// <summary>
        /// Action 0 only calls dp() and returns, and it does so without the lock, so it can run
        /// while another action is in progress. Any other action takes the lock on x, throws 312 if
        /// one is already running, and opens a session first through the connect action when c0()
        /// is false. The finally block always returns the engine to idle.
        /// </summary>
        private void DoAction(int action)
        {
            if (action == 0)
            {
                dp();
                return;
            }

            lock (((ipm80cr)this).x)
            {
                if (currentAction != 0)
                {
                    throw new ipm80go(312, "Busy performing current action.");
                }
                x();
                if (!c0() && action != 2 && action != 3)
                {
                    // This runs before currentAction is set, so the nested connect passes the busy
                    // check. It re-enters the lock on the same thread and leaves currentAction at
                    // 0 when it finishes.
                    DoAction(2);
                }
                currentAction = action;
                parseMode = 0;
            }
            try
            {
                string id = "";
                string item;
                switch (action)
                {
                    case 1:
                        /* "NOOP" [IMAP4rev1, RFC 3501] */
                        SendCommand("NOOP");
                        break;
                    // When c0() is false, this connects and reads the greeting. STARTTLS is sent
                    // when c3() returns 2, or when it returns 0 with port 143 in use; in that case
                    // the greeting is read before STARTTLS. Then this authenticates according to
                    // base.l. When c0() is already true, only the authentication step runs.
                    case 2:
                        if (!c0())
                        {
                            d2(2, "Connecting to IMAP server.");
                            mailboxSelected = false;
                            cm();
                            bool greeted = false;
                            int state = c3();
                            if (state == 2 || (state == 0 && ct() == 143))
                            {
                                ck();
                                greeted = true;
                                d2(1, rn);
                                SendCommand("STARTTLS");
                                dc();
                            }
                            else if (state == 0 || state == 1)
                            {
                                dc();
                            }

                            if (!greeted)
                            {
                                ck();
                                d2(1, rn);
                            }
                        }
                        switch (base.l)
                        {
                            case 0:
                                SendCommand("LOGIN", user, password);
                                break;
                            case 1:
                                {
                                    SendCommand("AUTHENTICATE CRAM-MD5");
                                    // The challenge is the text after the first space of the "+"
                                    // continuation line. The computed reply is sent and must be
                                    // answered with the tagged OK.
                                    string challenge = ipm80ca.a(rn, rn.IndexOf(" ") + 1);
                                    string response = ipm80ca.a(a(ipm80ca.f(challenge), user, password));
                                    SendAuthLine(response, true);
                                    break;
                                }
                            case 2:
                                SendCommand("AUTHENTICATE NTLM");
                                // NTLM takes two rounds. The first message does not expect OK
                                // because the server answers with a challenge. The second message
                                // is computed from the text of rn starting at its first space.
                                SendAuthLine(a("NTLM", user, password, ba(), ""), false);
                                SendAuthLine(a("NTLM", user, password, ba(), ipm80ca.a(rn, rn.IndexOf(" "))), true);
                                break;
                            case 3:
                            case 4:
                                {
                                    SendCommand("AUTHENTICATE PLAIN");
                                    ipm80e5 plain = new ipm80e5();
                                    plain.a(1);
                                    SendAuthLine(plain.aq(user, password, authorizationIdentity), true);
                                    break;
                                }
                            case 5:
                                {
                                    // The digest URI is "imap/" followed by bo(). The server
                                    // challenge is loaded before the response is computed. The
                                    // response is sent with CRLF removed, and an empty line then
                                    // finishes the exchange and must be answered with OK.
                                    ipm80bs digest = new ipm80bs();
                                    ((ipm80d8)digest).a(1);
                                    digest.c("imap/" + bo());
                                    SendCommand("AUTHENTICATE DIGEST-MD5");
                                    digest.b(ipm80ca.a(rn, rn.IndexOf(" ") + 1));
                                    string response = digest.aq(user, password, authorizationIdentity);
                                    SendAuthLine(response.Replace("\r\n", ""), false);
                                    SendAuthLine("", true);
                                    break;
                                }
                        }

                        break;
                    case 3:
                        // LOGOUT is sent only on a live connection, and j(false) follows it; with
                        // no connection the action does nothing.
                        if (c0())
                        {
                            SendCommand("LOGOUT");
                            d2(2, "Forcing disconnection from IMAP server.");
                            this.j(false);
                        }

                        break;
                    case 4:
                        // Flags, counts and uidValidity are cleared before SELECT so that values
                        // from the previous mailbox cannot survive if the reply lacks them.
                        // mailboxSelected becomes true only after the tagged OK.
                        mailboxFlags = "";
                        messageCount = recentCount = 0;
                        uidValidity = ipm80cr.ny;
                        SendCommand("SELECT", ipm80gd.a(mailbox));
                        mailboxSelected = true;
                        break;
                    case 5:
                        // Unlike SELECT, EXAMINE does not reset uidValidity, so the previous value
                        // stays unless the reply carries a new one.
                        mailboxFlags = "";
                        messageCount = recentCount = 0;
                        SendCommand("EXAMINE", ipm80gd.a(mailbox));
                        mailboxSelected = true;
                        break;
                    case 6:
                        /* "CREATE" SP mailbox */
                        SendCommand("CREATE", ipm80gd.a(mailbox));
                        break;
                    case 7:
                        /* "DELETE" SP mailbox */
                        SendCommand("DELETE", ipm80gd.a(mailbox));
                        break;
                    case 8:
                        /* "RENAME" SP mailbox SP mailbox */
                        SendCommand("RENAME", ipm80gd.a(mailbox), ipm80gd.a(newMailboxName));
                        break;
                    case 9:
                        y();
                        lastResponse = "";
                        SendCommand(uidMode ? "UID SEARCH" : "SEARCH", searchCriteria);
                        // "* SEARCH " is nine characters long, so a longer line has at least one
                        // hit. The hits become a comma list in messageSet and are re-ordered by
                        // SORT, which also replaces lastResponse with the SORT line.
                        if (sortCriteria.Length > 0 && lastResponse.Length > 9)
                        {
                            q(ipm80ca.a(lastResponse, 9).Replace(' ', ','));
                            Sort();
                        }

                        if (!simpleSearch)
                        {
                            // Skips the "*" token and the SEARCH or SORT word. Then one FETCH ...
                            // FULL is sent per hit, and each reply is added to messageInfoList.
                            // That list is not cleared by this action.
                            ipm80gd results = new ipm80gd(lastResponse);
                            results.b();
                            results.b();
                            parseMode = 29;
                            string fetch = uidMode ? "UID FETCH" : "FETCH";
                            while ((id = results.b()).Length > 0)
                            {
                                SendCommand(fetch, id, "FULL");
                            }
                        }

                        break;
                    case 10:
                        {
                            y();
                            // Appends the folded headers and a separator in front of messageText
                            // only when headers exist. The flags go in parentheses, and the
                            // message is sent as a literal.
                            string message = (messageHeaders.c() > 0 ? e(true) + ipm80cr.oa : ipm80cr.ny) + messageText;
                            SendCommand("APPEND", ipm80gd.a(mailbox), messageFlags.Length > 0 ? FormatList(messageFlags) : null, message);
                            break;
                        }
                    case 11:
                        /* "COPY" SP sequence-set SP mailbox */
                        y();
                        CheckMessageSet();
                        SendCommand(uidMode ? "UID COPY" : "COPY", messageSet, ipm80gd.a(mailbox));
                        break;
                    // Copies messageSet to mailbox and then marks the originals \Deleted. They are
                    // removed only by a later EXPUNGE or CLOSE.
                    case 26:
                        y();
                        CheckMessageSet();
                        SendCommand(uidMode ? "UID COPY" : "COPY", messageSet, ipm80gd.a(mailbox));
                        SendCommand(uidMode ? "UID STORE" : "STORE", messageSet, "+FLAGS (\\Deleted)");
                        break;
                    case 27:
                        y();
                        CheckMessageSet();
                        SendCommand(uidMode ? "UID STORE" : "STORE", messageSet, "+FLAGS (\\Deleted)");
                        break;
                    case 12:
                        y();
                        SendCommand("CHECK");
                        break;
                    case 13:
                        y();
                        SendCommand("EXPUNGE");
                        break;
                    case 14:
                        y();
                        SendCommand("CLOSE");
                        break;
                    case 15:
                        mailboxList.Clear();
                        // The reference name is empty and mailbox is the pattern. The list is
                        // cleared first, but LSUB below does not clear it, so its entries add to
                        // what is already there.
                        SendCommand("LIST \"\"", ipm80gd.a(mailbox));
                        break;
                    case 16:
                        SendCommand("LSUB \"\"", ipm80gd.a(mailbox));
                        break;
                    case 17:
                        SendCommand("SUBSCRIBE", ipm80gd.a(mailbox));
                        break;
                    case 18:
                        SendCommand("UNSUBSCRIBE", ipm80gd.a(mailbox));
                        break;
                    case 19:
                        messageInfoList.Clear();
                        y();
                        CheckMessageSet();
                        // FULL asks the server for flags, internal date, size and envelope. When
                        // UIDs are wanted, the same items are listed explicitly along with UID and
                        // BODY.
                        item = alwaysReturnUIDs ? "(FLAGS INTERNALDATE RFC822.SIZE ENVELOPE BODY UID)" : "FULL";
                        SendCommand(uidMode ? "UID FETCH" : "FETCH", messageSet, item);
                        break;
                    case 20:
                        y();
                        CheckMessageSet();
                        // The BODY.PEEK form fetches without setting \Seen, which RFC822.HEADER
                        // would set.
                        item = peekMode ? "BODY.PEEK[HEADER]" : "RFC822.HEADER";
                        if (alwaysReturnUIDs)
                        {
                            item = "(" + item + " UID)";
                        }

                        SendCommand(uidMode ? "UID FETCH" : "FETCH", messageSet, item);
                        break;
                    case 21:
                        y();
                        CheckMessageSet();
                        // A byte range always fetches from the whole message with BODY.PEEK[],
                        // whatever peekMode is. For example, startByte 10 and endByte 19 give
                        // "BODY.PEEK[]<9.10>".
                        if (startByte > 0 || endByte > 0)
                        {
                            item = "BODY.PEEK[]<" + (startByte == 0 ? 0 : startByte - 1) + "." + (endByte > 0 ? endByte - startByte + 1 : 0) + ">";
                        }
                        else
                        {
                            item = peekMode ? "BODY.PEEK[TEXT]" : "RFC822.TEXT";
                        }

                        if (alwaysReturnUIDs)
                        {
                            item = "(" + item + " UID)";
                        }

                        SendCommand(uidMode ? "UID FETCH" : "FETCH", messageSet, item);
                        break;
                    case 50:
                        y();
                        // These part fetches need a part id and an ordered range. They do not call
                        // CheckMessageSet, so no sort runs and messageSet is used as it stands.
                        if (partId.Length == 0 || endByte < startByte)
                        {
                            throw new ipm80go(315, "A valid PartId is required for this Action.");
                        }

                        item = "BODY[" + partId + ".MIME]";
                        SendCommand(uidMode ? "UID FETCH" : "FETCH", messageSet, item);
                        break;
                    case 22:
                        y();
                        if (partId.Length == 0 || endByte < startByte)
                        {
                            throw new ipm80go(315, "A valid PartId is required for this Action.");
                        }

                        // For example, partId "2.1" with peekMode on and no range gives
                        // "BODY.PEEK[2.1]". With startByte 1 and endByte 50 it becomes
                        // "BODY.PEEK[2.1]<0.50>".
                        item = "BODY" + (peekMode ? ".PEEK" : "") + "[" + partId + "]";
                        if (startByte > 0 || endByte > 0)
                        {
                            item = item + "<" + (startByte == 0 ? 0 : startByte - 1) + "." + (endByte > 0 ? endByte - startByte + 1 : 0) + ">";
                        }

                        SendCommand(uidMode ? "UID FETCH" : "FETCH", messageSet, item);
                        break;
                    case 23:
                        y();
                        CheckMessageSet();
                        // Cases 23, 24 and 25 replace, add and remove messageFlags on every
                        // message in messageSet.
                        SendCommand(uidMode ? "UID STORE" : "STORE", messageSet, "FLAGS " + FormatList(messageFlags));
                        break;
                    case 24:
                        y();
                        CheckMessageSet();
                        SendCommand(uidMode ? "UID STORE" : "STORE", messageSet, "+FLAGS " + FormatList(messageFlags));
                        break;
                    case 25:
                        y();
                        CheckMessageSet();
                        SendCommand(uidMode ? "UID STORE" : "STORE", messageSet, "-FLAGS " + FormatList(messageFlags));
                        break;
                    case 31:
                        SendCommand("GETACL", ipm80gd.a(mailbox));
                        break;
                    case 32:
                        SendCommand("DELETEACL", ipm80gd.a(mailbox), aclIdentifier);
                        break;
                    case 33:
                        SendCommand("SETACL", ipm80gd.a(mailbox), aclIdentifier + " " + aclRights);
                        break;
                    case 28:
                        SendCommand(command);
                        break;
                }

            }
            finally
            {
                // Resets the engine to idle under the lock even when a command threw, so the next
                // action is not rejected as busy. When u reports 201, a(false, false) is tried and
                // any ipm80go it raises is swallowed before dw().
                lock (((ipm80cr)this).x)
                {
                    currentAction = 0;
                    br();
                    parseMode = 0;
                    if (((ipm80cr)this).u != null)
                    {
                        if (((ipm80cr)this).u.b() == 201)
                        {
                            try
                            {
                                ((ipm80gb)this).a(false, false);
                            }
                            catch (ipm80go)
                            {
                            }
                        }

                        dw();
                    }
                }
            }
        }

        /// <summary>
        /// Runs SORT only when sortCriteria is set and a mailbox is selected. The criteria get
        /// parentheses where missing, the charset is dv() or "UTF-8", and the keys are messageSet,
        /// else searchCriteria, else ALL. For example, DATE with nothing else set sends "SORT
        /// (DATE) UTF-8 ALL".
        /// </summary>
        private void Sort()
        {
            if (sortCriteria.Length > 0)
            {
                y();
                lastResponse = "";
                string criteria = (bs().StartsWith("(") ? "" : "(") + sortCriteria + (bs().EndsWith(")") ? "" : ")");
                string charset = dv().Length > 0 ? dv() : "UTF-8";
                string searchKeys = @as().Length > 0 ? messageSet : searchCriteria.Length > 0 ? searchCriteria : "ALL";
                // parseMode 30 makes SendCommand treat the replies as SORT output. If the command
                // throws, the value stays until the finally block of DoAction clears it.
                parseMode = 30;
                SendCommand(uidMode ? "UID SORT" : "SORT", criteria + " " + charset + " " + searchKeys);
                parseMode = 0;
            }
        }

        /// <summary>
        /// Builds one "Name: value" line with CRLF per stored header. With fold true, each line
        /// goes through t.a with the prefix, the value and 72, and that form is used for APPEND.
        /// </summary>
        internal string e(bool fold)
        {
            string text = "";
            for (int i = 0; i < messageHeaders.c(); i++)
            {
                ipm80ff header = (ipm80ff)messageHeaders.b(i);
                if (fold)
                {
                    text = text + ((ipm80cr)this).t.a(header.b() + ": ", header.a(), 72) + "\r\n";
                }
                else
                {
                    text = text + header.b() + ": " + header.a() + "\r\n";
                }
            }
            return text;
        }
        /// <summary>
        /// A NIL value becomes an empty string. Otherwise the value goes through t.d only when
        /// autoDecodeHeaders is set.
        /// </summary>
        private string DecodeHeaderValue(string value)
        {
            if (ipm80ca.b(value, "NIL"))
            {
                return "";
            }
            else if (autoDecodeHeaders)
            {
                return ((ipm80cr)this).t.d(value);
            }
            else
            {
                return value;
            }
        }
        internal void a(byte[] message)
        {
            messageText = ipm80ca.a(message);
        }
        internal byte[] be()
        {
            return ipm80ca.e(messageText);
        }
        /// <summary>
        /// Only the first three arguments reach the owner; extra is not forwarded.
        /// </summary>
        public override void dv(string data, int type, string text, string extra)
        {
            if (owner != null)
            {
                owner.a(data, type, text);
            }
        }
        public override void dy(int direction)
        {
            if (owner != null)
            {
                owner.a(direction);
            }
        }
        public override void d0(int direction)
        {
            if (owner != null)
            {
                owner.b(direction);
            }
        }
        /// <summary>
        /// An empty name appends the value to the last stored header, as for a folded line. A new
        /// header is stored only while the count is below headerLimit, but a continuation is still
        /// accepted when the count equals the limit. With a limit of 2, a third header is dropped
        /// but its folded lines can still extend the second. The owner sees every line either way.
        /// </summary>
        public virtual void b(string name, string value)
        {
            if (name.Length == 0 && !(headerLimit != -1 && messageHeaders.c() > headerLimit))
            {
                ((ipm80ff)messageHeaders.a()).a(value);
            }
            else if (headerLimit == -1 || messageHeaders.c() < headerLimit)
            {
                messageHeaders.a(new ipm80ff(name, value));
            }

            if (owner != null)
            {
                owner.a(name, value);
            }
        }
        public override void d2(int direction, string text)
        {
            if (owner != null)
            {
                owner.a(direction, text);
            }
        }
        public void c(string mailboxName, string identifier, string rights)
        {
            if (owner != null)
            {
                owner.a(mailboxName, identifier, rights);
            }
        }
        /// <summary>
        /// The mailbox is stored only within the mailbox limit, but the owner is told about every
        /// mailbox.
        /// </summary>
        public virtual void d(string name, string delimiter, string flags)
        {
            if (mailboxLimit == -1 || (mailboxLimit > 0 && a4() < mailboxLimit))
            {
                ipm80ip info = new ipm80ip(name, delimiter, flags);
                mailboxList.a(info);
            }

            if (owner != null)
            {
                owner.b(name, delimiter, flags);
            }
        }
        /// <summary>
        /// The summary is stored only within the message-info limit, but every message is still
        /// reported to the owner.
        /// </summary>
        public virtual void a(string number, string subject, string date, string from, string flags, int size)
        {
            if (messageInfoLimit == -1 || (messageInfoLimit > 0 && by() < messageInfoLimit))
            {
                ipm80b9 info = new ipm80b9(number, subject, date, from, flags, size);
                messageInfoList.a(info);
            }

            if (owner != null)
            {
                owner.a(number, subject, date, from, flags, size);
            }
        }
        /// <summary>
        /// The part is stored only within the part limit, but the owner is told about every part,
        /// including nested ones.
        /// </summary>
        public virtual void a(string id, int size, string contentType, string fileName, string encoding, string parameters, string multipartMode)
        {
            if (messagePartLimit == -1 || (messagePartLimit > 0 && bp() < messagePartLimit))
            {
                ipm80ej part = new ipm80ej(id, size, contentType, fileName, encoding, parameters, multipartMode);
                messageParts.a(part);
            }

            if (owner != null)
            {
                owner.a(id, size, contentType, fileName, encoding, parameters, multipartMode);
            }
        }
        /// <summary>
        /// bytesTransferred is the running total from ck(). base.n[direction].a derives the third
        /// argument from it before the event is forwarded.
        /// </summary>
        public virtual void a(int direction, int bytesTransferred, string text)
        {
            if (owner != null) owner.a(direction, (long)bytesTransferred, base.n[direction].a(bytesTransferred), text);
        }
    }
}
