using System.Runtime.CompilerServices;

// Type natif du moteur MailStore (C++) : mutex (ApiMutex), opaque, manipulé par pointeur seulement.
[NativeCppClass]
internal struct ApiMutex
{
}
