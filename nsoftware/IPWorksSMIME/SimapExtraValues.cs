/*
 * License provider for Simap. A null context yields null. At runtime, a saved key is wrapped in an
 * ipm80e and also copied into the Simap instance's RuntimeLicense. Otherwise the key from
 * ipm80x.a, if any, is saved into the context, and an ipm80e built from null is returned.
 */
using System;
using System.ComponentModel;

namespace nsoftware.IPWorksSMIME {
internal class SimapExtraValues : LicenseProvider {
  public override License GetLicense(LicenseContext context, Type type,
      object instance, bool allowExceptions) {

    int errorCode = 0;
    nsoftware.core.ipm80e lic = null;
    String runtimeLicense;

    if (null == context)
      return null;

    if (context.UsageMode == LicenseUsageMode.Runtime) {
      runtimeLicense = context.GetSavedLicenseKey(type, null);
      if (null != runtimeLicense) {
        // The key is encoded with the system default encoding plus a trailing NUL; the cast to
        // Simap throws if instance is not a Simap.
        lic = new nsoftware.core.ipm80e(System.Text.Encoding.Default.GetBytes(runtimeLicense + "\0"));
        ((Simap)instance).RuntimeLicense = runtimeLicense;
      }
      if (null != lic) {
        return lic;
      }
    }

    if (null == lic) {
      runtimeLicense = null;
      try {
        runtimeLicense = nsoftware.core.ipm80x.a(31, type, ref errorCode);
      }
      catch (Exception) {
      }
      if (null != runtimeLicense) {
        context.SetSavedLicenseKey(type, runtimeLicense);
      }
    }

    return new nsoftware.core.ipm80e(null);
  }
}
}
