/*
 * Type editor attached to Smime.About; EditValue forwards the context, provider and value to the
 * inherited method a with 79.
 */
using System;
using System.ComponentModel;

namespace nsoftware.IPWorksSMIME {
[System.Runtime.InteropServices.ComVisible(false)]
public class AboutSmimeTypeEditor : nsoftware.core.ipm80ih  {
  public override Object EditValue(ITypeDescriptorContext context, System.IServiceProvider provider, Object value) {
    return a(79, context, provider, value);
  }
}
}
