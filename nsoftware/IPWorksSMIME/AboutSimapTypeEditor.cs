/*
 * Type editor that forwards the context, provider and value from EditValue to the inherited method
 * a, passing 31.
 */
using System;
using System.ComponentModel;

namespace nsoftware.IPWorksSMIME {
[System.Runtime.InteropServices.ComVisible(false)]
public class AboutSimapTypeEditor : nsoftware.core.ipm80ih  {
  public override Object EditValue(ITypeDescriptorContext context, System.IServiceProvider provider, Object value) {
    return a(31, context, provider, value);
  }
}
}
