// Stand-in for the IP*Works! S/MIME runtime (nsoftware, not in the first commit): the event arguments
// of Simap, Spop, Ssmtp and Sfilemailer, in the shape of SmimeErrorEventArgs (nsoftware/): the component
// writes the internal _X fields, the handler reads X.
using System;

namespace nsoftware.IPWorksSMIME {

	public class SimapConnectionStatusEventArgs : EventArgs {
		internal string _ConnectionEvent; public string ConnectionEvent => _ConnectionEvent;
		internal int _StatusCode; public int StatusCode => _StatusCode;
		internal string _Description; public string Description => _Description;
	}
	public class SimapEndTransferEventArgs : EventArgs {
		internal int _Direction; public int Direction => _Direction;
	}
	public class SimapErrorEventArgs : EventArgs {
		internal int _ErrorCode; public int ErrorCode => _ErrorCode;
		internal string _Description; public string Description => _Description;
	}
	public class SimapHeaderEventArgs : EventArgs {
		internal string _Field; public string Field => _Field;
		internal string _Value; public string Value => _Value;
	}
	public class SimapMailboxACLEventArgs : EventArgs {
		internal string _Mailbox; public string Mailbox => _Mailbox;
		internal string _User; public string User => _User;
		internal string _Rights; public string Rights => _Rights;
	}
	public class SimapMailboxListEventArgs : EventArgs {
		internal string _Mailbox; public string Mailbox => _Mailbox;
		internal string _Separator; public string Separator => _Separator;
		internal string _Flags; public string Flags => _Flags;
	}
	public class SimapMessageInfoEventArgs : EventArgs {
		internal string _MessageId; public string MessageId => _MessageId;
		internal string _Subject; public string Subject => _Subject;
		internal string _MessageDate; public string MessageDate => _MessageDate;
		internal string _From; public string From => _From;
		internal string _Flags; public string Flags => _Flags;
		internal int _Size; public int Size => _Size;
	}
	public class SimapMessagePartEventArgs : EventArgs {
		internal string _PartId; public string PartId => _PartId;
		internal int _Size; public int Size => _Size;
		internal string _ContentType; public string ContentType => _ContentType;
		internal string _Filename; public string Filename => _Filename;
		internal string _ContentEncoding; public string ContentEncoding => _ContentEncoding;
		internal string _Parameters; public string Parameters => _Parameters;
		internal string _MultipartMode; public string MultipartMode => _MultipartMode;
	}
	public class SimapPITrailEventArgs : EventArgs {
		internal int _Direction; public int Direction => _Direction;
		internal string _Message; public string Message => _Message;
	}
	public class SimapStartTransferEventArgs : EventArgs {
		internal int _Direction; public int Direction => _Direction;
	}
	public class SimapTransferEventArgs : EventArgs {
		internal int _Direction; public int Direction => _Direction;
		internal long _BytesTransferred; public long BytesTransferred => _BytesTransferred;
		internal int _PercentDone; public int PercentDone => _PercentDone;
		internal string _Text; public string Text => _Text;
	}

	public class SpopConnectionStatusEventArgs : EventArgs {
		internal string _ConnectionEvent; public string ConnectionEvent => _ConnectionEvent;
		internal int _StatusCode; public int StatusCode => _StatusCode;
		internal string _Description; public string Description => _Description;
	}
	public class SpopEndTransferEventArgs : EventArgs {
		internal int _Direction; public int Direction => _Direction;
	}
	public class SpopErrorEventArgs : EventArgs {
		internal int _ErrorCode; public int ErrorCode => _ErrorCode;
		internal string _Description; public string Description => _Description;
	}
	public class SpopHeaderEventArgs : EventArgs {
		internal string _Field; public string Field => _Field;
		internal string _Value; public string Value => _Value;
	}
	public class SpopMessageListEventArgs : EventArgs {
		internal int _MessageNumber; public int MessageNumber => _MessageNumber;
		internal string _MessageUID; public string MessageUID => _MessageUID;
		internal int _MessageSize; public int MessageSize => _MessageSize;
	}
	public class SpopPITrailEventArgs : EventArgs {
		internal int _Direction; public int Direction => _Direction;
		internal string _Message; public string Message => _Message;
	}
	public class SpopStartTransferEventArgs : EventArgs {
		internal int _Direction; public int Direction => _Direction;
	}
	public class SpopTransferEventArgs : EventArgs {
		internal int _Direction; public int Direction => _Direction;
		internal long _BytesTransferred; public long BytesTransferred => _BytesTransferred;
		internal int _PercentDone; public int PercentDone => _PercentDone;
		internal byte[] _TextB; public byte[] TextB => _TextB;
		internal bool _EOL; public bool EOL => _EOL;
	}

	public class SsmtpConnectionStatusEventArgs : EventArgs {
		internal string _ConnectionEvent; public string ConnectionEvent => _ConnectionEvent;
		internal int _StatusCode; public int StatusCode => _StatusCode;
		internal string _Description; public string Description => _Description;
	}
	public class SsmtpEndTransferEventArgs : EventArgs {
		internal int _Direction; public int Direction => _Direction;
	}
	public class SsmtpErrorEventArgs : EventArgs {
		internal int _ErrorCode; public int ErrorCode => _ErrorCode;
		internal string _Description; public string Description => _Description;
	}
	public class SsmtpExpandEventArgs : EventArgs {
		internal string _Address; public string Address => _Address;
	}
	public class SsmtpPITrailEventArgs : EventArgs {
		internal int _Direction; public int Direction => _Direction;
		internal string _Message; public string Message => _Message;
	}
	public class SsmtpStartTransferEventArgs : EventArgs {
		internal int _Direction; public int Direction => _Direction;
	}
	public class SsmtpTransferEventArgs : EventArgs {
		internal int _Direction; public int Direction => _Direction;
		internal long _BytesTransferred; public long BytesTransferred => _BytesTransferred;
		internal int _PercentDone; public int PercentDone => _PercentDone;
	}

	public class SfilemailerConnectionStatusEventArgs : EventArgs {
		internal string _ConnectionEvent; public string ConnectionEvent => _ConnectionEvent;
		internal int _StatusCode; public int StatusCode => _StatusCode;
		internal string _Description; public string Description => _Description;
	}
	public class SfilemailerEndTransferEventArgs : EventArgs {
		internal int _Direction; public int Direction => _Direction;
	}
	public class SfilemailerErrorEventArgs : EventArgs {
		internal int _ErrorCode; public int ErrorCode => _ErrorCode;
		internal string _Description; public string Description => _Description;
	}
	public class SfilemailerPITrailEventArgs : EventArgs {
		internal int _Direction; public int Direction => _Direction;
		internal string _Message; public string Message => _Message;
	}
	public class SfilemailerStartTransferEventArgs : EventArgs {
		internal int _Direction; public int Direction => _Direction;
	}
	public class SfilemailerTransferEventArgs : EventArgs {
		internal int _Direction; public int Direction => _Direction;
		internal long _BytesTransferred; public long BytesTransferred => _BytesTransferred;
		internal int _PercentDone; public int PercentDone => _PercentDone;
	}
}
