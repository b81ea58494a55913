using System.Runtime.CompilerServices;

// Type natif du moteur MailStore (C++) : mutex (ApiMutex), opaque, manipulé par pointeur seulement (DESIGN.md, décision 1).
[NativeCppClass]
internal struct ApiMutex
{
}
