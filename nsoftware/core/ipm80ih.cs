/*
 * Design-time type editor that reports a modal edit style only when it has a context with an
 * instance; its helper method builds a web address from a status letter, a node value and a serial
 * string, opens it, and returns a fixed label.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Drawing.Design;
using System.Diagnostics;
using nsoftware;

namespace nsoftware.core {
    [ComVisible(false)]
    public class ipm80ih : UITypeEditor {
        public object a(int A_0, ITypeDescriptorContext A_1, IServiceProvider A_2, object A_3) {
            int l = 0;
            String sn = null;
            try {
                // Any exception is ignored, so the page still opens with whatever l and sn hold.
                sn = ipm80x.a(A_0, null, ref l, ref sn, false);
            } catch (Exception) {}
            // Shifts l into capital letters: 0 gives 'A' and 2 gives 'C'.
            char code = (char)(65 + l);
            String url = "http://www.vendor.example/about/?prod=IMN8A";
            url += "&code=" + code + "&bld=3477&nodeid=" + ipm80cm.a() + "&sno=" + sn;
            Process.Start(url);
            return "IP*Works! S/MIME V8 [Build 3477]";
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) {
            // Without a context or instance, the base class decides, which by default offers no
            // editing UI.
            if (context != null && (context.Instance != null)) {
                return UITypeEditorEditStyle.Modal;
            }

            return base.GetEditStyle(context);
        }
    }
}
