using System.Runtime.CompilerServices;

// Type natif du moteur MailStore (C++) : contexte d'exception Win32 (EXCEPTION_POINTERS), opaque, manipulé par pointeur seulement.
[NativeCppClass]
internal struct _EXCEPTION_POINTERS
{
}
