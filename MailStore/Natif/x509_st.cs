using System.Runtime.CompilerServices;

// Type natif du moteur MailStore (C++) : certificat OpenSSL (X509), opaque, manipulé par pointeur seulement.
[NativeCppClass]
internal struct x509_st
{
}
