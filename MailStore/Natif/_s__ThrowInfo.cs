using System.Runtime.CompilerServices;

// Type natif du moteur MailStore (C++) : description d'exception MSVC (_ThrowInfo), opaque, manipulé par pointeur seulement.
[NativeCppClass]
internal struct _s__ThrowInfo
{
}
