// Stand-in for two other IP*Works! products (nsoftware, not in the first commit): the POP/SSL
// component that MainWindow's designer creates (IP*Works! SSL) and the event arguments of the HTTP
// component that ApiJournalViewer's handler takes (IP*Works!). Only what those files use.
using System;
using System.ComponentModel;

namespace nsoftware.IPWorksSSL {
	public class Pops : Component {
		public Pops(IContainer container) { if (container != null) container.Add(this); }
		public string About { get { return "IP*Works! SSL V8 [Build 3477]"; } set {} }
	}
}

namespace nsoftware.IPWorks {
	public class HttpEndTransferEventArgs : EventArgs {}
}
