using System.Runtime.CompilerServices;

// Type natif du moteur MailStore (C++) : enveloppe PKCS#11 (CWrapper_pkcs11), opaque, manipulé par pointeur seulement.
[NativeCppClass]
internal struct CWrapper_pkcs11
{
}
